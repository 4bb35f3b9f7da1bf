// Stands in for the Unity engine: Application, Screen and RuntimePlatform (a desktop player, data under GAME_DATA_DIR).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        static string dataDir;
        static bool quitting;

        internal static string DataDir
        {
            get
            {
                if (dataDir == null)
                {
                    string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                    dataDir = Path.GetFullPath(string.IsNullOrEmpty(d) ? "playerdata" : d);
                    Directory.CreateDirectory(dataDir);
                }
                return dataDir;
            }
        }

        public static RuntimePlatform platform { get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; } }
        public static string dataPath { get { return Path.Combine(DataDir, "Data"); } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Only logs the address; Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        public static void Quit()
        {
            if (quitting)
            {
                return;
            }
            quitting = true;
            Engine.QuitRequested = true;
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
            {
                if (!mb.destroyed && mb.gameObject.activeInHierarchy)
                {
                    Engine.Call(mb, "OnApplicationQuit");
                }
            }
            quitting = false;
        }

        public static void CancelQuit() { Engine.QuitRequested = false; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; in Unity the size follows the window or display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = -2;
    }
}
