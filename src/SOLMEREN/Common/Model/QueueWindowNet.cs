/*
 * Drives the game's startup and lobby popups by registering message listeners and filling the two
 * queues in QueueWindows. AddQueueWindowEvent fills dicWindows with login popups. The
 * QueueWindowEvent listener moves that queue forward one window at a time.
 * AddLobbyQueueWindowEvent puts at most one popup into dicLobbyWindows when the newbie guide
 * finishes or the player leaves the Buyu scene. Panels listed in mRecordList are limited to once
 * per day per user: GetPrefsBool reads a date and user stamp from PlayerPrefs, and QueueWindows
 * writes that stamp when it shows the window. The ChangeTopPanelType listener keeps
 * ManagerRoot.isLobbyPanelActive current, and both queues check that flag before they show
 * anything.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using SOLMEREN.Common.Model;
using SOLMEREN.FirstBuySpecial;
using SOLMEREN.HappyPlayBuyBags;
using SOLMEREN.Lib;
using SOLMEREN.Share;
using SOLMEREN.TomorrowGift;
using SOLMEREN.UserInfo;
using SOLMEREN.VIP;

namespace SOLMEREN.Common.Model
{
    /// <summary>
    /// 弹出窗口管理类
    /// </summary>
    public class QueueWindowNet : Singleton<QueueWindowNet>
    {
        /// <summary>
        /// 是否添加活动
        /// </summary>
        public bool IsAddActicity = false;
        /// <summary>
        /// Ids whose "shown today" stamp QueueWindows writes to PlayerPrefs when it reaches a queue
        /// entry with the same key. The Add methods append to it, GetIsSetWindow reads it, and
        /// QueueWindows removes the id again after handling it.
        /// </summary>
        public List<int> mRecordList = new List<int>();
        /// <summary>
        /// 锁定判断是否可以出弹窗
        /// </summary>
        bool IsLock = true;
        /// <summary>
        /// Part of the condition for the deferred ShowLobbyQueueWindows calls below; while it is
        /// false, lobby popups stay queued. Nothing in this file changes it.
        /// </summary>
        public bool isDaJiang = true;
        /// <summary>
        /// 添加PageWindow弹出事件
        /// </summary>
        public QueueWindowNet()
        {

            // This listener is how the login queue moves on. ShowWindow sets the state to Active
            // after showing a window, and ShowQueueWindows does nothing until this handler sets it
            // back to Inactivity.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.QueueWindowEvent, (o) =>
            {
                Singleton<QueueWindows>.Instance.isQueueWindow = QueueWindowCondition.Inactivity;
                if (Singleton<QueueWindows>.Instance.dicWindows.Count > 0)
                {
                    Singleton<QueueWindows>.Instance.ShowQueueWindows();
                }
            });
            // Once the newbie guide is done, the lobby queue is filled. Showing is deferred
            // through DelayedTask behind a condition: the lobby panel must be inactive and
            // isDaJiang must be set.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.NewbieGuideFinish, (o) =>
            {
                AddLobbyQueueWindowEvent();
                if (Singleton<QueueWindows>.Instance.dicLobbyWindows.Count > 0)
                {
                    DelayedTask.Instance.AddDelayedTask(() =>
                    {
                        Singleton<QueueWindows>.Instance.ShowLobbyQueueWindows();
                    }, () =>
                    {
                        return ManagerRoot.Instance.isLobbyPanelActive == LobbyPanelActive.Inactivity && isDaJiang;
                    });
                }
            }); 
            // Same as the newbie-guide handler, but only when the login queue is already empty.
            // This way pending login popups are never mixed with lobby ones.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.GameOutBuyuScene, (o) =>
            {
                AddLobbyQueueWindowEvent();

                if (Singleton<QueueWindows>.Instance.dicWindows.Count <= 0 && Singleton<QueueWindows>.Instance.dicLobbyWindows.Count > 0)
                {
                    DelayedTask.Instance.AddDelayedTask(() =>
                    {
                        Singleton<QueueWindows>.Instance.ShowLobbyQueueWindows();
                    }, () =>
                    {
                        return ManagerRoot.Instance.isLobbyPanelActive == LobbyPanelActive.Inactivity && isDaJiang;
                    });
                }
            });
           
            // Only sets the flag; this file never reads IsAddActicity.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ActivityCollect, (o) =>
            {
                IsAddActicity = true;
            });


            // The payload o is a UIPanelTypeEnum. Each event captures its own aaa and isShow. The
            // first task stores the new panel type after 0.1 s and raises isShow. The second task
            // is conditioned on isShow, so it always sees the updated type.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ChangeTopPanelType, (o) =>
            {
                bool isShow = false;
                UIPanelTypeEnum aaa = UIPanelTypeEnum.None;
                DelayedTask.Instance.AddDelayedTask(() =>
                {
                    if ((UIPanelTypeEnum)o != aaa)
                    {
                        aaa = (UIPanelTypeEnum)o;
                    }
                    isShow = true;
                }, 0.1f);
                DelayedTask.Instance.AddDelayedTask(() =>
                {
                    // When the lobby panel comes to the top, it is marked Active and the login
                    // queue is asked to continue. Any other top panel marks the lobby Inactivity.
                    if (aaa == UIPanelTypeEnum.LobbyPanel)
                    {
                        ManagerRoot.Instance.isLobbyPanelActive = LobbyPanelActive.Active;
                        if (Singleton<QueueWindows>.Instance.dicWindows.Count > 0)
                        {
                            Singleton<QueueWindows>.Instance.ShowQueueWindows();
                        }
                    }
                    else
                    {
                        ManagerRoot.Instance.isLobbyPanelActive = LobbyPanelActive.Inactivity;
                    }
                }, () =>
                {
                    return isShow;
                });
            });
            //退出游戏
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserExit, (o) =>
            {
                // Resets the login-queue state and empties both queues, so the next login starts
                // from nothing.
                Singleton<QueueWindows>.Instance.isQueueWindow = QueueWindowCondition.Inactivity;
                Singleton<QueueWindows>.Instance.DicClore();
            });

        }

        /// <summary>
        /// 添加瀑布流窗口弹出事件
        /// </summary>
        public void AddQueueWindowEvent()
        {
            // Each AddWindow pairs a show action with a condition that ShowWindow checks again at
            // display time, because state can change between queuing and showing. The two VIP
            // entries are queued every time, with conditions that always pass. AddWindow ignores
            // keys already present, so a repeated call does not duplicate entries.
            Singleton<QueueWindows>.Instance.AddWindow(1, Singleton<VIPNet>.Instance.SendGetVipFreeGoldReqId,
                () => { return true; }, Singleton<QueueWindows>.Instance.dicWindows);

            #region Vip相关
            Singleton<QueueWindows>.Instance.AddWindow(2, Singleton<VIPNet>.Instance.SendVipDailyRewardListReq,
              () => { return true; }, Singleton<QueueWindows>.Instance.dicWindows);
            #endregion

            #region 月卡相关

            // Conditional entries are added only when their condition already holds, and the same
            // expression is passed as the display-time check.
            if (!Singleton<MonthCard.MonthCardModel>.Instance.IsOverDue() && Singleton<MonthCard.MonthCardModel>.Instance.IsRecieve == 0)
            {
                Singleton<QueueWindows>.Instance.AddWindow(3, Singleton<MonthCard.MonthCardController>.Instance.LoginReceiveReward,
                () => { return !Singleton<MonthCard.MonthCardModel>.Instance.IsOverDue() && Singleton<MonthCard.MonthCardModel>.Instance.IsRecieve == 0; }, Singleton<QueueWindows>.Instance.dicWindows);
            }

            #endregion
            #region 周卡相关

            if (!Singleton<MonthCard.WeekCardModel>.Instance.IsOverDue() && Singleton<MonthCard.WeekCardModel>.Instance.IsRecieve == 0)
            {
                Singleton<QueueWindows>.Instance.AddWindow(9, Singleton<MonthCard.WeekCardController>.Instance.LoginReceiveReward,
                () => { return !Singleton<MonthCard.WeekCardModel>.Instance.IsOverDue() && Singleton<MonthCard.WeekCardModel>.Instance.IsRecieve == 0; }, Singleton<QueueWindows>.Instance.dicWindows);
            }

            #endregion
            #region 幸运转盘相关

            if (Singleton<ZhuanPanModel>.Instance.isFree == 1)
            {
                Singleton<QueueWindows>.Instance.AddWindow(4, Singleton<ZhuanPanController>.Instance.Show,
                () => { return Singleton<ZhuanPanModel>.Instance.isFree == 1; }, Singleton<QueueWindows>.Instance.dicWindows);
            }

            #endregion

            #region 每月签到
            if (Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SOLMEREN.UserInfo.SwitchType.MonthSignIn) && Singleton<MonthSignIn.MonthSignInModel>.Instance.SignInState == 0)
            {
                Singleton<QueueWindows>.Instance.AddWindow(5, Singleton<MonthSignIn.MonthSignInController>.Instance.ShowMonthSignIn,
                () => { return Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SOLMEREN.UserInfo.SwitchType.MonthSignIn) && Singleton<MonthSignIn.MonthSignInModel>.Instance.SignInState == 0; }, Singleton<QueueWindows>.Instance.dicWindows);
            }
            #endregion

            #region 明日礼物
            if (Singleton<TomorrowGiftModel>.Instance.status == 1)
            {
                Singleton<QueueWindows>.Instance.AddWindow(6, Singleton<TomorrowGiftController>.Instance.ShowPanel,
                () => { return Singleton<TomorrowGiftModel>.Instance.status == 1; }, Singleton<QueueWindows>.Instance.dicWindows);
            }
            #endregion
            #region 活动相关
            // Queued only when the activity switch is on and the panel has not been stamped today
            // for this user. The id is recorded so a stamp can be written once it is shown. The
            // display-time check tests only the PlayerPrefs stamp, not the switch.
            if (GetPrefsBool((int)WhereOpanelType.DownLoadActivityPanel) && Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SOLMEREN.UserInfo.SwitchType.ActivtyStates))
            {
                mRecordList.Add((int)WhereOpanelType.DownLoadActivityPanel);
                Singleton<QueueWindows>.Instance.AddWindow(7, Singleton<Activity.ActivityController>.Instance.DoLoginOpenActivityPanel,
                () => { return GetPrefsBool((int)WhereOpanelType.DownLoadActivityPanel); }, Singleton<QueueWindows>.Instance.dicWindows);
            }
            #endregion
            #region 分享
            // Always queued; the share switch is checked only when the entry reaches the front.
            Singleton<QueueWindows>.Instance.AddWindow(8, Singleton<HonBaoShareNet>.Instance.SendShare,
                () => { return Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SOLMEREN.UserInfo.SwitchType.ShareStates); }, Singleton<QueueWindows>.Instance.dicWindows);
            #endregion

            // Starts the login queue. It shows nothing unless the player is in the lobby, the
            // lobby panel is inactive and no queued window is active.
            Singleton<QueueWindows>.Instance.ShowQueueWindows();
        }

        /// <summary>
        /// Linear scan of mRecordList; returns true if any element equals id. An empty list gives
        /// false, and duplicates change nothing.
        /// </summary>
        public bool GetIsSetWindow(int id)
        {
            bool isSetWindow = false;
            for (int i = 0; i < mRecordList.Count; i++)
            {
                if (mRecordList[i] == id)
                {
                    isSetWindow = true;
                }
            }
            return isSetWindow;
        }

        /// <summary>
        /// 添加大厅中的弹出服务
        /// </summary>
        public void AddLobbyQueueWindowEvent()
        {
            #region
            // Every block in this method first requires dicLobbyWindows.Count < 1. So at most one
            // lobby popup is added per call, only when the lobby queue is empty, and the earlier
            // block wins when several qualify.
            if (Singleton<QueueWindows>.Instance.dicLobbyWindows.Count < 1 && Singleton<SOLMEREN.Lobby.LobbyController>.Instance.IsShowExitRoundSHXBXinWanFa())
            {
                Singleton<QueueWindows>.Instance.AddWindow(47, Singleton<SOLMEREN.Lobby.LobbyController>.Instance.ShowExitRoundSHXBXinWanFa,
                () => { return Singleton<SOLMEREN.Lobby.LobbyController>.Instance.IsShowExitRoundSHXBXinWanFa(); }, Singleton<QueueWindows>.Instance.dicLobbyWindows);
            }
           
            #endregion

            #region 幸运转盘相关
            if (Singleton<QueueWindows>.Instance.dicLobbyWindows.Count < 1 && Singleton<ZhuanPanModel>.Instance.isFree == 1)
            {
                Singleton<QueueWindows>.Instance.AddWindow(48, Singleton<ZhuanPanController>.Instance.Show,
                () => { return Singleton<ZhuanPanModel>.Instance.isFree == 1; }, Singleton<QueueWindows>.Instance.dicLobbyWindows);
            }
            #endregion

            #region 是否打开活动窗口
            if (Singleton<QueueWindows>.Instance.dicLobbyWindows.Count < 1 && Activity.ActivityController.Instance.IsOpenRandomRedDotActivityPanel()
                && Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SOLMEREN.UserInfo.SwitchType.ActivtyStates))
            {
                // The recorded id is the activity-panel enum value, while the queue key is 49.
                mRecordList.Add((int)WhereOpanelType.ReceiedActivityPanel);
                Singleton<QueueWindows>.Instance.AddWindow(49, Singleton<Activity.ActivityController>.Instance.DoOpenRandomRedDotActivityPanel,
                () => { return Activity.ActivityController.Instance.IsOpenRandomRedDotActivityPanel(); }, Singleton<QueueWindows>.Instance.dicLobbyWindows);
            }
            #endregion

            #region 是否显示首次购买窗口
            // The first-purchase offer qualifies only while DepRMB is zero or less and the panel
            // has no stamp for today for this user.
            if (Singleton<QueueWindows>.Instance.dicLobbyWindows.Count < 1 && UserInfoModel.Instance.UserInfo.DepRMB <= 0
                && GetPrefsBool((int)WhereOpanelType.FirstBuySpeciallPanel))
            {
                mRecordList.Add((int)WhereOpanelType.FirstBuySpeciallPanel);
                Singleton<QueueWindows>.Instance.AddWindow(50, Singleton<FirstBuySpecialController>.Instance.Show,
                () => { return UserInfoModel.Instance.UserInfo.DepRMB <= 0 && GetPrefsBool((int)WhereOpanelType.FirstBuySpeciallPanel); }, Singleton<QueueWindows>.Instance.dicLobbyWindows);
            }
            #endregion
            #region 是否开启今日特惠
            // The daily-offer panel qualifies while fewer than 3 goods ids have been bought and it
            // has no stamp for today.
            if (Singleton<QueueWindows>.Instance.dicLobbyWindows.Count < 1 && HappyPlayBuyBagsModel.Instance.GetAlreadyBuyGoodsIds().Count < 3
                && GetPrefsBool((int)WhereOpanelType.HappyPlayBuyBagsPanel))
            {
                mRecordList.Add((int)WhereOpanelType.HappyPlayBuyBagsPanel);
                Singleton<QueueWindows>.Instance.AddWindow(51, HappyPlayBuyBagsController.Instance.Show,
                () => { return HappyPlayBuyBagsModel.Instance.GetAlreadyBuyGoodsIds().Count < 3 && GetPrefsBool((int)WhereOpanelType.HappyPlayBuyBagsPanel); }, Singleton<QueueWindows>.Instance.dicLobbyWindows);
            }
            #endregion
        }
        /// <summary>
        /// Reads the stamp stored under id.ToString() in the form "yy-MM-dd_userId", the same
        /// format QueueWindows writes. Returns true (show the popup) when there is no stamp, when
        /// the stamp belongs to another user, or when its date is not today. Returns false when it
        /// holds today's date for the current user.
        /// </summary>
        private bool GetPrefsBool(int id)
        {
            //获取出弹窗文件
            bool isShowPopup = false;
            // Unity returns an empty string for a missing key, so a never-written id takes the
            // else branch and the popup is allowed.
            if (PlayerPrefs.GetString(id.ToString()) != null && PlayerPrefs.GetString(id.ToString()).Trim() != string.Empty)
            {
                try
                {
                    string[] DateTime = PlayerPrefs.GetString(id.ToString()).Split('_');
                    // Example: a stamp written today for user 1001 gives false when user 1001 logs
                    // in again today. The same string gives true for user 1002, because the id
                    // comparison fails and the date is not checked.
                    isShowPopup = int.Parse(DateTime[1]) == UserInfoModel.Instance.Id ? DateTime[0] != System.DateTime.Now.ToString("yy-MM-dd") : true;
                }
                catch (Exception)
                {
                    // A value with no '_' fails on index 1, and a non-numeric user part fails in
                    // int.Parse. Either way the popup is suppressed instead of the exception
                    // spreading.
                    YLog.Log("存储数据有误！");
                    isShowPopup = false;
                }
            }
            else
            {
                isShowPopup = true;
            }
            return isShowPopup;
        }
    }
}
