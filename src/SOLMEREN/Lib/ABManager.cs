/*
 * Loads one prefab from the asset bundle held in the static ResLoader and instantiates it under
 * the "UI Root/Resolution" object with zero position and unit scale. loadResource schedules a
 * GlobalTaskQueue task that frees the bundle after 1 second and keeps its id. UnloadNewPaTa
 * cancels that task and frees the bundle at once.
 */
using UnityEngine;
using SOLMEREN.Lib;
namespace SOLMEREN.Lib
{
    class ABManager
    {
        public const bool DEBUGMODE = false;
        public static GameObject LoadedGameObject = new GameObject();
        public static WWW ResLoader;
        public static ABManager instance = null;
        static GlobalTaskQueue.DelegateTask bci;
        /// <summary>
        /// Id of the pending unload task; it stays -1 until loadResource runs.
        /// </summary>
        long woderenwu = -1;
        public static ABManager GetOne()
        {
            if (instance == null)
            {
                instance = new ABManager();
            }
            return instance;
        }

        public GameObject loadResource(string assetName = "")
        {

            // A failed download returns null before any bundle access or unload scheduling.
            if (ResLoader.error != null)
            {
                return null;
            }
            LoadedGameObject = ResLoader.assetBundle.LoadAsset(assetName) as GameObject;
            GameObject newGameObj = (GameObject)MonoBehaviour.Instantiate(LoadedGameObject);
            newGameObj.name = assetName;
            newGameObj.transform.parent = GameObject.Find("UI Root/Resolution").transform;
            newGameObj.transform.localPosition = Vector3.zero;
            newGameObj.transform.localScale = Vector3.one;
            woderenwu = GlobalTaskQueue.AddTask(delegate
            {
                if (ResLoader != null) // 破坏ResLoader
                {
                    
                    // Unload(false) frees the bundle data but keeps objects already loaded from
                    // it, so the new instance stays intact.
                    ResLoader.assetBundle.Unload(false);
                    ResLoader.Dispose();
                    ResLoader = null;
                }

            }
            , 1f, string.Empty);
            LoadedGameObject = null;
            return newGameObj;

        }

        public void UnloadNewPaTa()
        {
            // Acts only while the delayed unload is still queued, so the bundle is never freed
            // twice.
            if (GlobalTaskQueue.TaskQueue.ContainsKey(woderenwu))
            {
                GlobalTaskQueue.RemoveTask(woderenwu);
                if (ResLoader != null) // 破坏ResLoader
                {

                    ResLoader.assetBundle.Unload(false);
                    ResLoader.Dispose();
                    ResLoader = null;
                }
            }
        }
    }
}
