/*
 * Runs one full-screen loading panel, shared through the static instance, that slides in, counts a
 * progress bar up toward a target, rotates tips and slides out, then posts LoadingPanelClose. Show
 * creates the instance if needed and picks the skin. On first opening it also resets state and
 * starts the auto-close timer, the progress counter and the tip rotation; later calls while open
 * only refresh skin, progress and tips. UpdateProgress raises the target, and OnClose requests
 * closing, after which the counter runs to 100. The panel closes only once the displayed progress
 * passes 98: the slide-out tween plays and, about half a second later, the close event is posted.
 * The static isOpen flag stops a second open cycle from starting over the first.
 */
using SOLMEREN;
using SOLMEREN.Lib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Common.View
{
    /// <summary>
    /// 加载面板
    /// </summary>
    public class LoadingPanel : BasePanel
    {
        #region public   member
        /// <summary>
        /// 小贴士文本
        /// </summary>
        public UILabel Tips;
        /// <summary>
        /// 进度条
        /// </summary>
        public ProgressBar progress;
        /// <summary>
        /// loadingPanel
        /// </summary>
        public static LoadingPanel instance = null;

        #endregion public   member

        #region private  member
        /// <summary>
        /// 皮肤
        /// </summary>
        private LoadingSkin mLoadingSkin;

        /// <summary>
        /// Skin roots; SetSkin activates the one whose name matches the skin, and Show looks up the
        /// tween under Camera/ by that same name.
        /// </summary>
        public List<GameObject> loadings = new List<GameObject>();

        /// <summary>
        /// 自动关闭时间
        /// </summary>
        private float autoCloseTime = 0;
        /// <summary>
        /// 小贴士文本列表
        /// </summary>
        private static string[] tipsList;
        /// <summary>
        /// 是否打开过，防止重复开启
        /// </summary>
        private static bool isOpen = false;

        /// <summary>
        /// True once the slide-out tween has started, so OnLoadingPanelCloseEnd does not start it
        /// again.
        /// </summary>
        private bool isClosePlay = false;
        /// <summary>
        /// 显示进度
        /// </summary>
        private int displayProgress = 0;
        /// <summary>
        /// 目标进度
        /// </summary>
        private int targetProgress = 0;

        /// <summary>
        /// tween position
        /// </summary>
        [HideInInspector]
        public TweenPosition tp;

        /// <summary>
        /// Set by OnClose; while it is true the counter drives progress to 100 and then closes the
        /// panel. It starts true, and Show clears it when opening.
        /// </summary>
        private bool isHaveClose = true;

        [HideInInspector]
        public string tpName = string.Empty;
        #endregion private  member

        #region private  function

        public static void Init()
        {
            if (tipsList == null)
            {
                // Tips come from one config message split on '|'.
                tipsList = Singleton<CfgModel>.Instance.GetErrMsg(10000021).Split('|');
            }
            if (instance == null)
            {
                GameObject panel = GameObject.Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.LoadingPanel))) as GameObject;
                panel.transform.parent = ManagerRoot.Instance.transform;
                // Places this panel in front of other NGUI panels by giving it a very large depth
                // and sorting order.
                panel.GetComponent<UIPanel>().depth = 32767;
                panel.GetComponent<UIPanel>().sortingOrder = 32767;
                instance = panel.GetComponent<LoadingPanel>();
            }
        }

        private void Awake()
        {
            instance = this;

            // Scales the camera's x by the screen aspect relative to 16:9: 1920x1080 gives 1,
            // while 2400x1080 gives 1350 / 1080 = 1.25.
            transform.Find("Camera").localScale =new Vector3((float)Screen.width/16*9/ Screen.height, 1, 1);

        }
        /// <summary>
        /// 立即设置信息
        /// </summary>
        /// <param name="progress">进度</param>
        /// <param name="Tipstext">文本</param>
        private void SetInfo(int progress, string Tipstext)
        {
            // An empty text keeps the tip currently shown.
            if (Tipstext != string.Empty)
            {
                Tips.SetText(Tipstext);
            }
            setDisplayProgress(progress);
        }
        /// <summary>
        /// 显示默认小贴士
        /// </summary>
        private string ShowDefaultTips()
        {
            int currIndex = UnityEngine.Random.Range(0, tipsList.Length);
            // The coroutine advances before it shows anything, so the tip at currIndex is only
            // returned; the first tip displayed is the one after it.
            instance.StartCoroutine(ShowDefaultTips(currIndex));
            return tipsList[currIndex];
        }
        /// <summary>
        /// 显示默认小贴士
        /// </summary>
        /// <param name="index">开始序号</param>
        /// <returns></returns>
        private IEnumerator ShowDefaultTips(int index)
        {
            while (true)
            {
                // Wraps to 0 after the last tip; with a single tip the index stays 0.
                index = index == tipsList.Length - 1 ? 0 : index + 1;

                Tips.SetText(tipsList[index]);
                yield return new WaitForSeconds(2);
            }
        }

       #endregion private  function

        #region public function

        public static void OnClose(float waitTime = 0)
        {
            Debug.Log("loading panel close....");
            if (instance != null)
            {
                instance.isHaveClose = true;
                // Close still finishes only if the counter has passed 98; isHaveClose makes
                // changeDisplayProgress push it there.
                instance.StartCoroutine(instance.Close(waitTime));
            }
        }
        #endregion public function

        #region   private function

        /// <summary>
        /// 关闭加载面板
        /// </summary>
        /// <returns></returns>
        private IEnumerator Close(float time)
        {
            yield return new WaitForSeconds(time);

            // Exits once the slide-out has begun, because OnPlayCloseLoading clears isOpen.
            if (!isOpen)
            {
                yield break;
            }

            // Below 99 this coroutine ends without closing; a close requested through OnClose
            // still completes from changeDisplayProgress when it reaches 100.
            if (displayProgress > 98)
            {
                OnPlayCloseLoading();
            }
            yield return new WaitForSeconds(0.5f);
            if (displayProgress > 98)
            {
                OnLoadingPanelCloseEnd();
            }
        }

        private void OnPlayCloseLoading()
        {
            Debug.Log("-------------OnPlayCloseLoading----------------");
            // Clearing isOpen here lets the next Show start a fresh cycle.
            isOpen = false;
            isClosePlay = true;
            tp.from = Vector3.zero;
            // Slides from the origin to y 1080, the reverse of the slide-in set up in Show.
            tp.to = new Vector3(0, 1080);
            tp.ResetToBeginning();
            tp.enabled = true;
            tp.PlayForward();
        }

        private void OnLoadingPanelCloseEnd()
        {
            Debug.Log("-------------OnLoadingPanelCloseEnd---click-------------");
            // If the tween had not started, it starts now and the event follows 1.5 seconds later;
            // CancelInvoke keeps only one such call pending.
            if (!isClosePlay)
            {
                OnPlayCloseLoading();
                CancelInvoke("DemoOnLoadingPanelCloseEnd");
                Invoke("DemoOnLoadingPanelCloseEnd", 1.5f);
            }
            else
            {
                DemoOnLoadingPanelCloseEnd();
            }
        }

        private void DemoOnLoadingPanelCloseEnd()
        {
            Debug.Log("-------------DemoOnLoadingPanelCloseEnd  ----------------");
            // Stops the tip rotation and progress coroutines before announcing the close.
            StopAllCoroutines();

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.LoadingPanelClose, null);
        }

        private void setDisplayProgress(int toProgress)
        {
            // Keeps the target from decreasing: with a target of 40, a call with 30 leaves it at
            // 40.
            targetProgress = toProgress > targetProgress ? toProgress : targetProgress;
        }
        private IEnumerator changeDisplayProgress()
        {
            YLog.Error(displayProgress);
            // Moves the shown value up by 1 per wait toward the target, so the bar never jumps;
            // the loop ends when it reaches 100.
            while (displayProgress < 100)
            {

                yield return new WaitForSeconds(0.006f);
                if (isHaveClose)
                {
                    targetProgress = 100;
                }

                if (displayProgress < targetProgress)
                {

                    displayProgress++;
                    progress.SetProgress(displayProgress);
                    // Only a close requested through OnClose finishes the panel here; without it
                    // the bar stops at 100 and waits for a Close call.
                    if (displayProgress > 99 && isHaveClose)
                    {
                        OnPlayCloseLoading();
                        yield return new WaitForSeconds(0.5f);
                        OnLoadingPanelCloseEnd();
                    }
                }
            }




        }


        private void Update()
        {
            if (instance != null)
            {
                // Follows the canvas rotation every frame.
                instance.transform.localEulerAngles = UIManager.GetInstance.CanvasTransform.localEulerAngles;
            }
        }



        #endregion   private function

        public static void Show(int progress = 0, float autoCloseTime = 0, string Tips = "", LoadingSkin skin = LoadingSkin.Normal)
        {
            // Reloads the tips on every call, whereas Init loads them only once.
            tipsList = Singleton<CfgModel>.Instance.GetErrMsg(10000021).Split('|');

            Init();
            // Runs on every call, so a Show while the panel is open can switch the skin and rebind
            // Tips and progress.
            instance.SetSkin(skin);

            if (!isOpen)
            {
                // Clears leftovers from a previous cycle, including a pending
                // DemoOnLoadingPanelCloseEnd, before sliding in.
                instance.StopAllCoroutines();
                instance.CancelInvoke("DemoOnLoadingPanelCloseEnd");
                // tpName was just set by SetSkin, so the tween is found under the active skin's
                // name.
                instance.tp = instance.transform.Find("Camera/" + instance.tpName).GetComponent<TweenPosition>();
                instance.tp.from = new Vector3(0, 1080);
                instance.tp.to = Vector3.zero;
                instance.tp.ResetToBeginning();
                instance.tp.enabled = true;
                instance.tp.PlayForward();
                isOpen = true;

                instance.isClosePlay = false;
                instance.isHaveClose = false;
                instance.displayProgress = 0;
                instance.targetProgress = 0;
                instance.progress.SetProgress(instance.displayProgress);
                instance.autoCloseTime = autoCloseTime;

                // Auto-close fires after autoCloseTime, or after 60 seconds when that value is
                // zero or negative; it still closes only above 98.
                instance.StartCoroutine(instance.Close(autoCloseTime <= 0 ? 60 : autoCloseTime));
                instance.StartCoroutine(instance.changeDisplayProgress());
                instance.ShowDefaultTips();
            }

            // Applied on every call, whether or not the panel was already open.
            instance.SetInfo(progress, Tips);
        }

        void SetSkin(LoadingSkin skin)
        {
            //全部设置为false
            for (int i = 0; i < loadings.Count; i++)
            {
                loadings[i].SetActive(false);
            }
            GameObject currEnable = null;
            // Each branch matches by exact GameObject name, a later match replaces an earlier one,
            // and an unknown skin uses PuTongLoading. If no object in loadings has the chosen
            // name, currEnable stays null and the SetActive call below throws.
            switch (skin)
            {
                case LoadingSkin.BaoShiMiCheng:
                    for (int i = 0; i < loadings.Count; i++)
                    {
                        if (loadings[i].name== "BaoShiMiChengLoading"){
                            currEnable = loadings[i];
                            instance.tpName = "BaoShiMiChengLoading";
                        }
                    }

                    break;
                case LoadingSkin.DaNaoLongGong:
                    for (int i = 0; i < loadings.Count; i++)
                    {
                        if (loadings[i].name == "LongGongLoading")
                        {
                            currEnable = loadings[i];
                            instance.tpName = "LongGongLoading";
                        }
                    }
                    break;
                case LoadingSkin.PaTa:
                    for (int i = 0; i < loadings.Count; i++)
                    {
                        if (loadings[i].name == "PaTaLoadingPanel")
                        {
                            currEnable = loadings[i];
                            instance.tpName = "PaTaLoadingPanel";
                        }
                    }
                    break;
                case LoadingSkin.BaiGuiYeXing:
                    for (int i = 0; i < loadings.Count; i++)
                    {
                        if (loadings[i].name == "BaiGuiYeXingLoadingPanel")
                        {
                            currEnable = loadings[i];
                            instance.tpName = "BaiGuiYeXingLoadingPanel";
                        }
                    }
                    break;
                default:
                    for (int i = 0; i < loadings.Count; i++)
                    {
                        if (loadings[i].name == "PuTongLoading")
                        {
                            currEnable = loadings[i];
                            instance.tpName = "PuTongLoading";
                        }
                    }
                    break;
            }
            //设置loading为激活
            currEnable.SetActive(true);
            // Rebinds the label and the bar to the active skin, so SetInfo and
            // changeDisplayProgress write to the visible one.
            Tips = Global.FindChild<UILabel>(currEnable.transform, "LabelTips_Game");
            progress = Global.FindChild<ProgressBar>(currEnable.transform, "Progress");
        }
        /// <summary>
        /// 更新进度
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="Tips"></param>
        public static void UpdateProgress(int progress = 0, string Tips = "")
        {
            // Does nothing until Show or Init has created the panel.
            if (instance != null)
            {
                instance.SetInfo(progress, Tips);
            }
        }
    }
}
