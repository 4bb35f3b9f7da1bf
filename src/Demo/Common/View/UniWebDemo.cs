/*
 * A Unity MonoBehaviour whose three static methods have empty bodies, plus a WebViewConfig.getUrl
 * that returns string.Empty for any type.
 */
using UnityEngine;

namespace Demo.Common.View
{
    public class UniWebDemo : MonoBehaviour
    {
        public static void show(string url, string title)
        {
        }

        public static void enappear()
        {
        }

        public static void OnOutClose()
        {
        }
    }

    public class WebViewConfig
    {
        public static string getUrl(int type)
        {
            return string.Empty;
        }
    }
}
