/*
 * Shows one CompeleteUserInfo window, created once from its prefab under "UI Root/Resolution" at
 * unit scale and recentred on each show. It also declares Handle_CMD_REALNAME_VERIFY_REP as a
 * ProcAbs subclass with no members of its own.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.RealNameVerify
{
    public class CompeleteUserInfo : MonoBehaviour
    {
        private static GameObject instance = null;

        public static void show()
        {
            if (instance == null)
            {
                instance = (GameObject)GameObject.Instantiate(ResManager.getOne().Load("CompeleteUserInfo"));
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty).transform;
                instance.transform.localScale = Vector3.one;
            }
            instance.transform.localPosition = Vector3.zero;
        }
    }

    public class Handle_CMD_REALNAME_VERIFY_REP : Demo.Common.Controller.ProcAbs { }
}
