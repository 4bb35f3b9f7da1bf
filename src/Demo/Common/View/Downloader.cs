/*
 * Downloads the asset bundle for gameType, reports progress, then opens the game. OnEnable looks
 * up the URL and version for the game's name in SmallGamePanel.ABVerInfoMap and starts the
 * download. A second coroutine polls ABManager.ResLoader every 0.05 seconds to update the progress
 * bar and the static isDownloading flag. On error or disable, the sibling objects named GameObject
 * and Loading return to their idle state; on completion the game is entered, or the LongGong panel
 * is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Model;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Buyu.Network;
namespace Demo.Common.View
{
    public class Downloader : MonoBehaviour
    {

        public Widget_JinDuTiao ProgressBar;
        public GameType gameType;
        public static bool isDownloading = false;
        private string url=string.Empty;

        void OnEnable()
        {
            url = SmallGamePanel.ABVerInfoMap[Demo.Common.Model.Game.GameName[gameType]].downloadUrl;
            StartCoroutine(DownloadNewVersion());
        }

        void OnDisable()
        {
            gameObject.transform.parent.Find("GameObject").gameObject.SetActive(true);
            gameObject.transform.parent.Find("Loading").gameObject.SetActive(false);
            isDownloading = false;
        }
        IEnumerator DownloadNewVersion()
        {
            if (ABManager.ResLoader != null && ABManager.ResLoader.assetBundle != null)
            {
                // Unload(false) frees the previous bundle but keeps assets already loaded from it,
                // before ResLoader is replaced.
                ABManager.ResLoader.assetBundle.Unload(false);
            }
            // When the version number matches a cached copy, that copy is used instead of
            // downloading again.
            ABManager.ResLoader = WWW.LoadFromCacheOrDownload(url, SmallGamePanel.ABVerInfoMap[Demo.Common.Model.Game.GameName[gameType]].version);
            StartCoroutine(OnDownloading());
            yield return ABManager.ResLoader;
        }
        IEnumerator OnDownloading()
        {
            while(true)
            {
                if (!string.IsNullOrEmpty(ABManager.ResLoader.error))
                {
                    isDownloading = false;
                    gameObject.transform.parent.Find("GameObject").gameObject.SetActive(true);
                    gameObject.transform.parent.Find("Loading").gameObject.SetActive(false);
                    break;
                }
                if (ABManager.ResLoader.progress < 1f)
                {
                    // Progress from 0 to 1 becomes a whole percentage, for example 0.375 gives 37.
                    ProgressBar.SetCurr((int)(ABManager.ResLoader.progress * 100));
                    yield return new WaitForSeconds(0.05f);
                    isDownloading = true;
                }
                else
                {
                    isDownloading = false;
                    gameObject.transform.parent.Find("Loading").gameObject.SetActive(false);
                    // The two LongGong types open the LongGong panel and leave the GameObject
                    // sibling hidden; all other types restore it and enter the game by its numeric
                    // type.
                    if (gameType==GameType.LongGong_DaoJu||gameType==GameType.LongGong_JinBi)
                    {
                        HallController.GetOne().ShowLongGongPanel();
                        break;
                    }
                    gameObject.transform.parent.Find("GameObject").gameObject.SetActive(true);
                    GameListPanel.enterGame((int)gameType);
                    break;
                }
            }
           
        }
    }
}
