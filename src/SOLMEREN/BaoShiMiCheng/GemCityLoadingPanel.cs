/*
 * Shows a full-screen loading overlay that slides in from above, fills a progress bar, rotates tip
 * strings and slides out again. On first use Show creates the panel. When the panel is closed,
 * Show also resets progress and starts three coroutines: an auto-close timer, the progress crawl
 * and the tip rotation. UpdateProgress only raises the target the bar crawls towards. Close slides
 * the overlay up, stops those coroutines and posts LoadingPanelClose. The static isOpen flag makes
 * repeated Show and OnClose calls take effect once per open-close cycle.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using SOLMEREN.Common;
using GalveDor;
using SOLMEREN;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using UnityEngine.SceneManagement;

namespace SOLMEREN.BaoShiMiCheng
{
    public class GemCityLoadingPanel : BasePanel
    {
        //游戏提示
        public UILabel Tips;
        public static GemCityLoadingPanel instance = null;
        public ProgressBar progress;
        private float autoCloseTime;
        private static string[] tipsList;
        private static bool isOpen;
        private int displayProgress, targetProgress;

        public static void Init()
        {
            if (tipsList == null)
                tipsList = Singleton<CfgModel>.Instance.GetErrMsg(10000021).Split('|');
            if (instance == null)
            {
                GameObject go = Instantiate(
                    Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.GemCityLoadingPanel)) as GameObject);
                go.transform.parent = ManagerRoot.Instance.transform;
                // 32767 is the highest 16-bit sorting order, which puts the overlay above other
                // panels.
                go.GetComponent<UIPanel>().depth = 32767;
                go.GetComponent<UIPanel>().sortingOrder = 32767;
                instance = go.GetComponent<GemCityLoadingPanel>();
            }
        }

        void Awake()
        {
            instance = this;
            // Stretches the camera in x by the screen's aspect ratio relative to 16:9: 1920x1080
            // gives 1, and 2560x1080 gives about 1.33.
            transform.Find("Camera").localScale =
                new Vector3(Screen.width / 16f * 9f / Screen.height, 1, 1);
        }

        void SetInfo(int progress, string Tips)
        {
            // An empty Tips argument keeps the tip currently shown.
            if (Tips != string.Empty)
                TextAddFunc.SetText(this.Tips, Tips);
            setDisplayProgress(progress);
        }

        string ShowDefaultTips()
        {
            int index = Random.Range(0, tipsList.Length);

            // Rotation starts from the random index: the next tip appears after two seconds, and
            // the index wraps to 0 after the last tip.
            instance.StartCoroutine(ShowDefaultTips(index));
            return tipsList[index];
        }

        IEnumerator ShowDefaultTips(int index)
        {
            while (true)
            {
                yield return new WaitForSeconds(2);
                index = index == tipsList.Length - 1 ? 0 : index + 1;
                TextAddFunc.SetText(Tips, tipsList[index]);
            }
        }

        public static void OnClose(float waitTime = 0)
        {
            if (instance != null)
                instance.StartCoroutine(instance.Close(waitTime));
        }

        IEnumerator Close(float time)
        {
            yield return new WaitForSeconds(time);

            // Several Close coroutines can be pending, e.g. the auto-close and one from OnClose;
            // only the first to get here slides the overlay out.
            if (isOpen == false)
                yield break;
            isOpen = false;
            TweenPosition dotweener = instance.transform.Find("Camera/GameObject").GetComponent<TweenPosition>();
            dotweener.from = Vector3.zero;
            dotweener.to = new Vector3(0, 1080);
            dotweener.ResetToBeginning();
            dotweener.enabled = true;
            dotweener.PlayForward();
            yield return new WaitForSeconds(0.5f);
            // Ends the tip rotation and progress crawl. The current coroutine keeps running to its
            // next yield, so the event below is still posted.
            StopAllCoroutines();

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.LoadingPanelClose);
        }


        private void setDisplayProgress(int toProgress)
        {
            // Anything above 89 snaps to 100, and the target never drops: a call with 30 leaves a
            // target of 50 at 50.
            if (toProgress > 89)
                toProgress = 100;
            targetProgress = toProgress > targetProgress ? toProgress : targetProgress;
        }

        IEnumerator changeDisplayProgress()
        {
            YLog.Error(displayProgress);
            // Advances one percent per wait, so at most about 100 per second, until it reaches
            // 100; the bar therefore lags behind the target.
            while (displayProgress < 100)
            {
                yield return new WaitForSeconds(0.01f);
                if (displayProgress < targetProgress)
                {
                    displayProgress++;
                    progress.SetProgress(displayProgress);
                }
            }
        }

        void Update()
        {
            instance.transform.localEulerAngles = UIManager.GetInstance.CanvasTransform.localEulerAngles;
        }

        public static void Show(int progress = 0, float autoCloseTime = 0, string Tips = "")
        {
            tipsList = Singleton<CfgModel>.Instance.GetErrMsg(10000021).Split('|');
            Init();
            if (!isOpen)
            {
                TweenPosition dotweener = instance.transform.Find("Camera/GameObject").GetComponent<TweenPosition>();
                dotweener.from = new Vector3(0, 1080);
                dotweener.to = Vector3.zero;
                dotweener.ResetToBeginning();
                dotweener.enabled = true;
                dotweener.PlayForward();

                isOpen = true;
                instance.displayProgress = 0;
                instance.targetProgress = 0;
                instance.progress.SetProgress(instance.displayProgress);
                instance.autoCloseTime = autoCloseTime;
                // Clears coroutines from the previous cycle, including a stale Close, before new
                // ones start.
                instance.StopAllCoroutines();
                // With autoCloseTime zero or negative, the overlay closes by itself after 60
                // seconds.
                instance.StartCoroutine(instance.Close(autoCloseTime <= 0 ? 60 : autoCloseTime));
                instance.StartCoroutine(instance.changeDisplayProgress());
                instance.ShowDefaultTips();
            }

            // If the overlay is already open, only the progress and tip change; the new
            // autoCloseTime is ignored.
            instance.SetInfo(progress, Tips);
        }

        public static void UpdateProgress(int progress = 0, string Tips = "")
        {
            // Does nothing until Init or Show has created the panel.
            if (instance != null)
            {
                instance.SetInfo(progress, Tips);
            }
        }
    }
}
