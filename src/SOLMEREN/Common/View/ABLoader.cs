/*
 * Downloads one asset bundle through a loader panel. Show instantiates the panel under the UI
 * canvas and hands it the url, version and two callbacks. Start clears Unity's download cache once
 * for each local version and cps id, then starts the download coroutine. While the download runs,
 * Update reports its progress every frame. When it finishes, the finish callback receives the WWW
 * object, and the panel then unloads the bundle and destroys itself.
 */
using System.Collections;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.Common.View
{
    public class ABLoader : MonoBehaviour
    {
        private string url;
        private int version;
        private FuncLoading funcLoading;
        private FuncLoadFinish funcLoadFinish;

        private WWW ResLoader;

        public delegate void FuncLoading(float progress);

        public delegate void FuncLoadFinish(WWW assetBundle);

        public static void Show(string url, int version, FuncLoading funcLoading, FuncLoadFinish funcLoadFinish)
        {
            // Start runs after Instantiate returns and before this object's first Update, so the
            // four fields below are set before Start reads them.
            var go = Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.ABLoader))) as GameObject;
            go.transform.SetParent(UIManager.GetInstance.CanvasTransform, false);
            go.GetComponent<ABLoader>().url = url;
            go.GetComponent<ABLoader>().version = version;
            go.GetComponent<ABLoader>().funcLoading = funcLoading;
            go.GetComponent<ABLoader>().funcLoadFinish = funcLoadFinish;
        }

        // Use this for initialization
        private void Start()
        {
            //这里保证版本更新时清空Unity缓存
            var cfgVersion = string.Format("LoadedCfg_{0}_{1}", Define.localVersionInfo, ProductSetting.cpsId);
            // The key holds both the local version and the cps id, so a new version or cps
            // triggers exactly one ClearCache, and the stored flag stops later launches from
            // clearing again.
            if (!PlayerPrefs.HasKey(cfgVersion))
            {
                Caching.ClearCache();
                PlayerPrefs.SetInt(cfgVersion, 1);
            }
            StartCoroutine(DownloadAssetBundle());
        }

        public IEnumerator DownloadAssetBundle()
        {
            // StartCoroutine runs the coroutine's body up to its first yield, so ResLoader is
            // already assigned before Update first reads its progress.
            ResLoader = WWW.LoadFromCacheOrDownload(url, version);

            yield return ResLoader;
            try
            {
                if (funcLoadFinish != null)
                {
                    // Clearing the progress callback stops Update from reporting on the finished
                    // loader during the frames before Destroy takes effect.
                    funcLoading = null;
                    funcLoadFinish(ResLoader);
                }
            }
            finally
            {
                // The finally block makes Close run even if the finish callback throws.
                Close();
            }
        }

        private void Update()
        {
            if (funcLoading != null)
                funcLoading(ResLoader.progress);
        }

        private void Close()
        {
            // Unload(false) frees the bundle but keeps any objects already loaded from it. If the
            // download gave no bundle, the panel is still destroyed.
            if (ResLoader != null && ResLoader.assetBundle != null)
            {
                ResLoader.assetBundle.Unload(false);
                ResLoader = null;
                Resources.UnloadUnusedAssets();
            }
            Destroy(gameObject);
        }
    }
}
