using System;
using System.Collections;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.Common.View
{
    /// <summary>
    /// Sits on a game button's "Loading" child: downloads (or takes from the cache) the asset bundle
    /// of its game (gameType, else the type the caller set) that the gate listed, shows the progress,
    /// and then runs the callback. A game with no bundle runs the callback at once.
    /// </summary>
    public class Downloader : MonoBehaviour
    {
        public static bool isDownloading = false;
        public GameType gameType;
        public ProgressBar ProgressBar;

        public void StartDownloader(Action callBack)
        {
            string name;
            SmallGameABInfo info;
            if (!Game.GameName.TryGetValue(gameType != GameType.NULL ? gameType : Game.GetOne().GetGameType(), out name) || Define.ABInfo == null || !Define.ABInfo.TryGetValue(name, out info))
            {
                callBack();
                return;
            }
            gameObject.SetActive(true);
            StartCoroutine(Download(info, callBack));
        }

        private IEnumerator Download(SmallGameABInfo info, Action callBack)
        {
            isDownloading = true;
            if (ABManager.ResLoader != null && ABManager.ResLoader.assetBundle != null)
            {
                ABManager.ResLoader.assetBundle.Unload(false);
            }
            ABManager.ResLoader = WWW.LoadFromCacheOrDownload(info.downloadUrl, int.Parse(info.version));
            while (!ABManager.ResLoader.isDone)
            {
                ProgressBar.SetProgress(ABManager.ResLoader.progress);
                yield return null;
            }
            ProgressBar.SetProgress(1f);
            isDownloading = false;
            gameObject.SetActive(false);
            if (ABManager.ResLoader.error == null)
            {
                callBack();
            }
            else
            {
                MessageToast.Show(ABManager.ResLoader.error, MessageToast.speed.normal);
            }
        }
    }
}
