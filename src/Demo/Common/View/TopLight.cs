/*
 * Sets the top light once at start. Below level 3 it clears the cookie texture and drops intensity
 * to 0.3; otherwise it applies the assigned cookie at intensity 3.5. Start sets the level to 1, so
 * the first branch runs.
 */
using Demo.Lib;
using UnityEngine;

namespace Demo.Common.View
{
    /// <summary>
    /// 顶部灯光;
    /// </summary>
    public class TopLight : MonoBehaviour
    {
        public Texture cookie;

        // Use this for initialization
        void Start()
        {
            int graphicsLevel = 1;
            if (graphicsLevel < 3)
            {
                CloseCookie();
            }
            else
            {
                OpenCookie();
            }
        }

        private void CloseCookie()
        {
            DebugLog.Info("渲染质量太低,关闭顶部灯的文理");
            gameObject.GetComponent<Light>().cookie = null;
            gameObject.GetComponent<Light>().intensity = 0.3f;
        }

        private void OpenCookie()
        {
            DebugLog.Info("渲染质量高,打开顶部灯的文理");
            gameObject.GetComponent<Light>().cookie = cookie;
            gameObject.GetComponent<Light>().intensity = 3.5f;
        }
    }
}
