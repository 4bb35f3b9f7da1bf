/*
 * Keeps one window object made from the Window_BingJingTransform prefab. Show creates it once
 * under "UI Root/Resolution" at unit scale and recentres it on every call. GetOne returns its
 * component, or null before the first Show.
 */
using UnityEngine;

namespace Demo.Lib
{
    public class Window_BingJingTransform : Window_Abs
    {
        private static GameObject instance = null;

        public static void Show()
        {
            if (instance == null)
            {
                instance = (GameObject)GameObject.Instantiate(ResManager.getOne().Load("Window_BingJingTransform"));
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty).transform;
                instance.transform.localScale = Vector3.one;
            }
            instance.transform.localPosition = Vector3.zero;
        }

        public static Window_BingJingTransform GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<Window_BingJingTransform>();
        }

        public void SetBtuStart(GameObject go)
        {
        }
    }
}
