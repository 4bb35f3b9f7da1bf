/*
 * MonoBehaviour whose Awake records the latest instance for GetOne. It also offers static queries
 * on the current game and a call to quit the application.
 */
using UnityEngine;
using Demo.Common.Model;

namespace Demo
{
    public class Main : MonoBehaviour
    {
        private static Main instance = null;

        void Awake()
        {
            instance = this;
        }

        public static Main GetOne()
        {
            return instance;
        }

        public static bool IsBuyuGaming()
        {
            return Game.GetOne().isPlayingBuyu();
        }

        public static bool IsPaTaGaming()
        {
            return Game.GetOne().isPlayingPaTa();
        }

        /// <summary>
        /// Depends on the order of GameType: the NiuNiu value and every later one count as small
        /// games.
        /// </summary>
        public static bool IsSmallGaming()
        {
            return Game.GetOne().GetGameType() >= GameType.NiuNiu;
        }

        /// <summary>
        /// The go argument is ignored.
        /// </summary>
        public static void ApplicationQuit(GameObject go)
        {
            Application.Quit();
        }

        public static void GetSystemMemoryInfo(string memInfo)
        {
        }
    }
}
