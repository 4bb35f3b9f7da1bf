/*
 * Runs the relief-gold widget when the player's Money1 drops to zero or below. Check asks for the
 * relief status through a delayed panel coroutine, or hides the widget when money is positive.
 * Geted handles the reply. Tag 1 is a granted reward, shown in a message box before user info and
 * today's charge status are refreshed. Any other reply is stored and drives the panel into
 * countdown, claimable or unavailable states. The countdown is a DOTween tween that runs the
 * model's RemailSec down to 0; finishing it sets CanGet, which the panel checks when clicked.
 */
using SOLMEREN.Common;
using DG.Tweening;
using Msg;
using UnityEngine;

namespace SOLMEREN.JiuJiJin
{
    public class JiuJiJinController : Singleton<JiuJiJinController>
    {
        /// <summary>
        /// Set by the panel in its Start; while it is null, ShowUI and Check do nothing to the UI.
        /// </summary>
        public JiuJiJinPanel jiuJiJinPanel = null;
        public bool hasJiuJiJinWaiting = false;
        public bool CanGet = false;
        Tween t = null;
        /// <summary>
        /// When set, the mall opens after the unavailable state is shown.
        /// </summary>
        private bool needOpenMall = false;

        public void Check(bool needOpenMall)
        {
            if (Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Money1 <= 0)
            {
                SetNeedOpenMall(needOpenMall);
                // Only sends when the widget is hidden, so a widget that is already showing does
                // not trigger a new request.
                if (jiuJiJinPanel != null && !jiuJiJinPanel.JiuJiJin.activeSelf)
                {
                    jiuJiJinPanel.StartCoroutine(jiuJiJinPanel.laterSend(0));
                }
            }
            else if (jiuJiJinPanel != null)
            {
                jiuJiJinPanel.onClose();
            }
        }

        public void SetNeedOpenMall(bool needOpenMall)
        {
            this.needOpenMall = needOpenMall;
        }

        public void Geted(Msg.LifeGoldRep lifeGold)
        {
            // Tag 1 is treated as a granted reward. In the lobby, the confirm button of the box
            // starts a game through StartGame.
            if (lifeGold.Tag == 1)
            {
                Close();
                if (ManagerRoot.Instance.whereAmI == WhereAmI.Lobby)
                {
                    SOLMEREN.Common.View.MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(10000040, lifeGold.RewardGold.ToString()), SOLMEREN.Common.View.MessageBox.ButtonType.Back_Confirm, SOLMEREN.Common.View.MessageBox.Skin.Normal, null, null, null, null, null, null, null, StartGame, null);
                }
                else
                {
                    SOLMEREN.Common.View.MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(10000041, lifeGold.RewardGold.ToString()), SOLMEREN.Common.View.MessageBox.ButtonType.Confirm, SOLMEREN.Common.View.MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", null, null);
                }
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
                Singleton<JiuJiJinNet>.Instance.SendLifeGoldChargeTodayReqId();
            }
            else
            {
                // Any other reply becomes the current status, and claiming stays blocked until a
                // countdown ends.
                Singleton<JiuJiJinModel>.Instance.lifeGold = lifeGold;
                CanGet = false;
                if (Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Money1 > 0)
                {
                    if (jiuJiJinPanel != null)
                    {
                        jiuJiJinPanel.onClose();
                    }
                }
                else
                {
                    // The countdown shows when relief uses remain, or when the player charged
                    // today but has not yet claimed the gold.
                    if (Singleton<JiuJiJinModel>.Instance.lifeGold.RemainTimes > 0 || (Singleton<JiuJiJinModel>.Instance.lifeGoldChargeToday.LifeGoldChargeToday && !Singleton<JiuJiJinModel>.Instance.lifeGoldChargeToday.LifeGoldChargeGold))
                    {
                        ShowUI(1, SOLMEREN.Lib.TimeUtil.seconds2FormatStr(Singleton<JiuJiJinModel>.Instance.lifeGold.RemailSec));
                        // Only one tween runs at a time; a later reply during a countdown updates
                        // the label but does not restart the timer.
                        if (t == null)
                        {
                            hasJiuJiJinWaiting = true;
                            //计时器
                            int timer = Singleton<JiuJiJinModel>.Instance.lifeGold.RemailSec;
                            // Runs linearly from RemailSec to 0 over RemailSec seconds, so a value
                            // of 90 ticks down to 0 over 90 seconds. Each update redraws the
                            // label.
                            t = DOTween.To(() => Singleton<JiuJiJinModel>.Instance.lifeGold.RemailSec, x => Singleton<JiuJiJinModel>.Instance.lifeGold.RemailSec = x, 0, timer).SetEase(Ease.Linear);
                            t.OnUpdate(() =>
                            {
                                UpdateTimer(Singleton<JiuJiJinModel>.Instance.lifeGold.RemailSec);
                            });
                            t.onComplete = EndTimer;
                        }
                    }
                    else
                    {
                        if (!Singleton<JiuJiJinModel>.Instance.lifeGoldChargeToday.LifeGoldChargeToday)
                        {
                            // The unavailable text differs by whether the player charged today.
                            ShowUI(3, Singleton<CfgModel>.Instance.GetErrMsg(10000042));
                        }
                        else
                        {
                            ShowUI(3, Singleton<CfgModel>.Instance.GetErrMsg(10000043));
                        }
                        if (needOpenMall)
                        {
                            Singleton<ShoppingMall.ShoppingMallController>.Instance.AutoShow();
                        }
                    }
                }
            }
        }

        public void UpdateTimer(int time)
        {
            //播放倒计时
            ShowUI(1, SOLMEREN.Lib.TimeUtil.seconds2FormatStr(time));
        }

        public void EndTimer()
        {
            // Clearing t lets the next reply start a new countdown.
            t = null;
            hasJiuJiJinWaiting = false;
            CanGet = true;
            ShowUI(2, string.Empty);
        }

        /// <summary>
        /// Status codes follow the panel's SetUI: 1 is the countdown, 2 claimable, 3 unavailable.
        /// </summary>
        private void ShowUI(int status, string tips)
        {
            if (jiuJiJinPanel != null)
            {
                jiuJiJinPanel.SetUI(status, tips);
            }
        }

        /// <summary>
        /// Used after a granted reward and on UserExit. It resets every flag so the next reply
        /// starts from a clean state.
        /// </summary>
        public void Close()
        {
            if (jiuJiJinPanel != null)
            {
                jiuJiJinPanel.onClose();
            }
            // The running tween is killed before lifeGold and t are dropped, so it does not write
            // to the cleared model.
            if (t != null)
            {
                t.Kill();
            }
            Singleton<JiuJiJinModel>.Instance.lifeGold = null;
            hasJiuJiJinWaiting = false;
            CanGet = false;
            t = null;
        }

        void StartGame(GameObject go)
        {
            GameBuyu.FastStart.StartGame();
        }
    }
}
