/*
 * Shows the create-guild window, instantiating its prefab under UI Root/Resolution once and
 * reusing it while it exists.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Common.Guild
{
    public class Window_CreateGuildPanel : Window_Abs
    {
        private static GameObject instance = null;

        public static void Show()
        {
            // Unity's overloaded == treats a destroyed GameObject as null, so a panel destroyed
            // elsewhere is rebuilt on the next call.
            if (instance == null)
            {
                instance = (GameObject)GameObject.Instantiate(ResManager.getOne().Load(ResKey.Common_Window_CreateGuildPanel, string.Empty));
                instance.transform.parent = Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty).transform;
                instance.transform.localScale = Vector3.one;
            }
            // Runs on every call, so reopening the window recentres it.
            instance.transform.localPosition = Vector3.zero;
        }
    }
}
