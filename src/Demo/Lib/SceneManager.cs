/*
 * Lazily created singleton that switches Unity scenes by name. It skips a switch to the scene that
 * is already active unless force is set.
 */
using UnityEngine;
using Demo.Common.View;

namespace Demo.Lib
{
    public class SceneManager
    {
        private static SceneManager instance = null;

        public static SceneManager GetOne()
        {
            if (instance == null)
            {
                instance = new SceneManager();
            }
            return instance;
        }

        public static string GetCurrentScene()
        {
            return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        }

        public static void UIUnusedAssets()
        {
            Resources.UnloadUnusedAssets();
        }

        public void LoadScene(string sceneName, bool force = false)
        {
            if (force || GetCurrentScene() != sceneName)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
            }
        }

        /// <summary>
        /// needShowPanel is set before the load, and it stays set even when the load is skipped
        /// because main is already active and force is false.
        /// </summary>
        public void LoadMainScene(ShowPanel panel = ShowPanel.ShowPanel_None, bool force = false)
        {
            HallController.needShowPanel = panel;
            LoadScene("main", force);
        }
    }
}
