/*
 * Drives a collapsible bonus-fish button on the game HUD. Update polls the shared
 * JiangJinYuConfig.JiangJinYuUserInfo counters and redraws the pool label, progress bar, tips and
 * glow only when the gold or the fish count has changed. OnToggle slides buttonOpenPanel between
 * local x -320 (open) and -30 (closed) with iTween. Opening starts a 3-second coroutine that
 * closes the panel again through CloseDetail. ShowFirstTips shows a one-time tip per user id once
 * the required fish count is reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Common.Network;

namespace Demo.Buyu
{
    public class JiangJinYuButton : MonoBehaviour
    {
        public GameObject buttonOpenPanel;
        public GameObject buttonToggle;
        public Widget_JinDuTiao widgetJinDuTiao;
        public GameObject labelTips;
        public UILabel labelJiangchi;
        public GameObject needHide;
        public GameObject spriteGuang;

        /// <summary>
        /// When true, the panel refuses to close while it is open and the fish count has reached
        /// the requirement. Start sets it unless storage says otherwise.
        /// </summary>
        public bool cannotClose = false;
        bool isOpen = false;
        /// <summary>
        /// Cached values start at -1, so the first Update differs from any non-negative counter and
        /// forces a redraw.
        /// </summary>
        int lastCaijinFishNum = -1;
        long lastCaiJinFishGold = -1;

        /// <summary>
        /// Looks the button up by name through GOManager. It returns null when no such object is
        /// registered.
        /// </summary>
        public static JiangJinYuButton GetOne()
        {
            var go = GOManager.getOne().Get("JiangJinYuButton");
            if (go != null)
            {
                return go.GetComponent<JiangJinYuButton>();
            }
            return null;
        }

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(buttonToggle).onClick = OnToggle;
            UIEventListener.Get(buttonOpenPanel).onClick = OnOpenPanel;
            // The key is the user id joined to a fixed suffix. Any stored value other than the
            // exact string "false" turns cannotClose on, including whatever GetString returns for
            // an unset key.
            if (YStorage.GetString(UserInfoModel.Instance.Id + "JiangJinYu_Cannont_Close") != "false")
            {
                cannotClose = true;
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (lastCaiJinFishGold != JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold || lastCaijinFishNum != JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum)
            {
                // Without a role, the cache is left untouched, so the change check fires again on
                // later frames until a role exists.
                if (Demo.Buyu.Model.User.Role != null)
                {
                    lastCaiJinFishGold = JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold;
                    lastCaijinFishNum = JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum;
                    labelJiangchi.text = JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold.ToString();
                    // For example, with cur 3 and need 10 the bar shows 3 of 10 and the glow is
                    // off. With cur 10 and need 10 the bar hides and the tips and glow show.
                    if (JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum < JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum)
                    {
                        labelTips.SetActive(false);
                        widgetJinDuTiao.gameObject.SetActive(true);
                        widgetJinDuTiao.SetCurr(JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum);
                        widgetJinDuTiao.SetTotal(JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum);
                        spriteGuang.SetActive(false);
                    }
                    else
                    {
                        labelTips.SetActive(true);
                        widgetJinDuTiao.gameObject.SetActive(false);
                        spriteGuang.SetActive(true);
                    }
                }
            }
        }

        void OnOpenPanel(GameObject go)
        {
            // Blocks the panel while the newbie guide is still running.
            if (NewbieGuide.GetNewbieState())
            {
                Demo.Common.View.MessageToast.Show("请先进行完新手引导~", Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            Window_JiangJinYuPanel.show();
        }

        public void OnToggle(GameObject go)
        {
            // This guard also swallows calls from CloseDetail and the auto-close coroutine, so the
            // panel stays open once the goal is met.
            if (isOpen && cannotClose && JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum >= JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum)
            {
                return;
            }
            isOpen = !isOpen;
            if (isOpen)
            {
                // Every open restarts the 3-second auto-close timer.
                lateCloseDetail();
                needHide.SetActive(true);
                Hashtable hashtable = new Hashtable();
                hashtable.Add("x", -320);
                hashtable.Add("isLocal", true);
                hashtable.Add("time", 0.3f);
                iTween.MoveTo(buttonOpenPanel, hashtable);
            }
            else
            {
                Hashtable hashtable = new Hashtable();
                hashtable.Add("x", -30);
                hashtable.Add("isLocal", true);
                hashtable.Add("time", 0.3f);
                // iTween calls onhide by name on this object once the slide finishes, so needHide
                // disappears only after the closing motion. Renaming onhide breaks this callback.
                hashtable.Add("oncompletetarget", gameObject);
                hashtable.Add("oncomplete", "onhide");
                iTween.MoveTo(buttonOpenPanel, hashtable);
            }
        }

        void onhide()
        {
            needHide.SetActive(false);
        }

        System.Collections.IEnumerator autoCloseDetail()
        {
            yield return new WaitForSeconds(3f);
            CloseDetail();
        }

        public void lateCloseDetail()
        {
            // Stopping by string name works only because the coroutine is also started by string.
            // Together the two calls reset the 3-second countdown rather than stacking timers.
            StopCoroutine("autoCloseDetail");
            StartCoroutine("autoCloseDetail");
        }

        public void OpenDetail()
        {
            if (!isOpen)
            {
                // OnToggle ignores its argument, so null is fine here.
                OnToggle(null);
            }
        }

        public void CloseDetail()
        {
            if (isOpen)
            {
                OnToggle(null);
            }
        }

        /// <summary>
        /// Static so it can run without an instance. The per-user storage flag is written only when
        /// the count has reached the requirement, so earlier calls keep checking on later calls.
        /// </summary>
        public static void ShowFirstTips()
        {
            string _weeklydata = YStorage.GetString(UserInfoModel.Instance.Id + "__YIJING_CHOUGUOJIANGLE__");
            if (_weeklydata != "true")
            {
                if (JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum >= JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum)
                {
                    YStorage.SetString(UserInfoModel.Instance.Id + "__YIJING_CHOUGUOJIANGLE__", "true");
                    GameTipsPanel.Show(6, 3, true);
                }
            }
        }

    }
}
