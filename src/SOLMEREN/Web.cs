using UnityEngine;

namespace SOLMEREN
{
    /// <summary>Pages the game shows: this player opens them in the system browser.</summary>
    public static class Web
    {
        private static string openUrl;

        public static void Open(string url)
        {
            openUrl = url;
            Application.OpenURL(url);
        }

        /// <summary>Forgets the page opened last (the browser is not the game's to close).</summary>
        public static void Close()
        {
            openUrl = null;
        }
    }
}
