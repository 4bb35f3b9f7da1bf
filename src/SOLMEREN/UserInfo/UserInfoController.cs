/*
 * Opens and fills the user-info, change-avatar, item, item-confirm, anti-addiction and real-name
 * panels through UIManager, and keeps one reference per panel so later refresh and close calls can
 * reach it. Each Show method pushes a panel and then calls a private Set helper, which does
 * nothing if the cast left the reference null. The Cancel methods only drop references, so later
 * Refresh or Close calls for that panel do nothing. The network callback writes currency amounts
 * into UserInfoModel and forwards some currency types to game controllers or open game panels.
 */
using System;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using UnityEngine;
using SOLMEREN.LongJing;

namespace SOLMEREN.UserInfo
{

    /// <summary>
    /// Singleton that owns the panel references. Each field is null until its Show method runs, and
    /// becomes null again after the matching Cancel method.
    /// </summary>
    public class UserInfoController : Singleton<UserInfoController>
    {
        //用户登录信息面板
        private UserInfoPanel Userinfopanel;
        private ChangeAvatar changeAvatarpanel;
        //道具信息面板
        private ItemInfo itemInfopanel;

        private ItemConform itemConformpanel;
        //防沉迷面板
        private FcmPlane fcmPlane;
        //实名认证面板
        private RealNamePlane realNamePlane;
        public void Show()
        {
            // The as cast yields null if the pushed panel is not a UserInfoPanel, and SetUI checks
            // for that before filling it.
            Userinfopanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.UserInfoPanel, true, false) as UserInfoPanel;
            SetUI();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_UserInfoPanel);
        }
        public void ShowChangeAvatar()
        {
            changeAvatarpanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ChangeAvatar, true, true) as ChangeAvatar;
            SetChangeAvatarUI();

        }
        /// <summary>
        /// Same as the three-argument overload with isNoButton false and count 0, which come from
        /// SetItemInfoUI's defaults.
        /// </summary>
        public void ShowItemInfo(Cfg_Item itemInfo)
        {
            itemInfopanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ItemInfo, true, true) as ItemInfo;
            SetItemInfoUI(itemInfo);
        }
        public void ShowItemInfo(Cfg_Item itemInfo, bool isNoButton, int count)
        {
            itemInfopanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ItemInfo, true, true) as ItemInfo;
            SetItemInfoUI(itemInfo, isNoButton, count);
        }
        public void ShowItemConform(Cfg_Item itemInfo, ConformType type)
        {
            itemConformpanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ItemConform, true, true) as ItemConform;
            SetItemConformUI(itemInfo, type);
        }

        //刷新用户信息
        public void RefreshUserinfoUI(object o)
        {
            // Does nothing while no user-info panel is held, so callers need no check of their
            // own.
            if (Userinfopanel != null)
            {
                Userinfopanel.SetUserInfo();
            }
        }
        public void RefreshBag()
        {
            if (Userinfopanel != null)
            {
                Userinfopanel.SetEmptyGird();
            }
        }

        //防沉迷
        public void ShowFcm()
        {
            fcmPlane = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.FangChenMi, true, true) as FcmPlane;
            SetFcmUI();
        }

        /// <summary>
        /// Refreshes the avatar on whichever of the user-info and change-avatar panels is held.
        /// Either panel, or both, may be absent.
        /// </summary>
        public void ChangeUserAvatar()
        {
            if (Userinfopanel != null)
            {
                Userinfopanel.changeUserAvatar();
            }
            if (changeAvatarpanel != null)
            {
                changeAvatarpanel.setInfo();
            }
        }

        //实名认证
        public void ShowRealName(bool qiangZhi = false)
        {
            // When the SDK reports CPS id 211, the real-name panel is never opened.
            if (SdkConnect.UNITY2SDK.instance.GetCpsID() == 211)
            {
                return;
            }
            // A panel that is already held is reused rather than pushed again. SetRealNameUI still
            // runs, so a new qiangZhi value reaches it.
            if (realNamePlane == null)
            {
                realNamePlane = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.RealName, true, true) as RealNamePlane;
            }
            SetRealNameUI(qiangZhi);
        }

        /// <summary>
        /// Decides whether the anti-addiction warning is needed before onConfirm runs. Every path
        /// ends up invoking onConfirm, so it has to be non-null.
        /// </summary>
        public void ShowFcmMessageBox(UIEventListener.VoidDelegate onConfirm, UIEventListener.VoidDelegate onConfirmRealName = null)
        {
            // Play is allowed, or the anti-addiction switch is off (the getter then returns true),
            // so the method continues without a prompt.
            if (Singleton<UserInfoModel>.Instance.FcmStates)   //判断防沉迷时间
            {
                onConfirm(null);
                return;
            }
            // A full reward of 1 or more needs no warning either.
            if (Singleton<UserInfoModel>.Instance.FcmReward >= 1)    //判断防沉迷时间
            {
                onConfirm(null);
                return;
            }

            float num = Singleton<UserInfoModel>.Instance.FcmReward;
            string fcmMsg = string.Empty;
            // Picks the word inserted into message 13000016. A reward of 0 or less gives 为零
            // (zero), and any value between 0 and 1, such as 0.5, gives 减半 (halved).
            if (num <= 0.0f)
            {
                fcmMsg = "为零";
            }
            else
            {
                fcmMsg = "减半";
            }
            string msg = Singleton<CfgModel>.Instance.GetErrMsg(13000016, fcmMsg);
            // Confirm opens the real-name panel, then runs onConfirmRealName if one was given.
            // Closing runs onConfirm, so the caller's action still happens after the warning.
            MessageBox.Show(msg, MessageBox.ButtonType.Back_Confirm, MessageBox.Skin.Normal, null, null, null, null,
              delegate (GameObject go)
              {
                  ShowRealName();
                  if (onConfirmRealName != null)
                  {
                      onConfirmRealName(null);
                  }
                  ClickMonitor.recordClick(ClickMonitorType.FangChenMi_confirm);
              }, null, null,
              delegate (GameObject go)
              {
                  onConfirm(null);
                  ClickMonitor.recordClick(ClickMonitorType.FangChenMi_close);
              }
              , null);

        }

        public void CancelPanel()
        {
            // Only valid while a user-info panel is held, because its gameObject is read directly
            // before the reference is cleared.
            UnityEngine.Object.Destroy(Userinfopanel.gameObject);
            Userinfopanel = null;
        }
        /// <summary>
        /// These Cancel methods only forget the reference. The panel object itself is not closed
        /// here.
        /// </summary>
        public void CancelFcmPanel()
        {
            fcmPlane = null;
        }
        public void CancelRealNamePanel()
        {
            realNamePlane = null;
        }
        public void CancelChangeAvatarPanel()
        {
            changeAvatarpanel = null;
        }
        public void CancelItemInfoPanel()
        {
            itemInfopanel = null;
        }
        public void CancelItemConformPanel()
        {
            itemConformpanel = null;
        }

        private void SetUI()
        {
            if (Userinfopanel != null)
            {
                Userinfopanel.SetInfo();
            }
        }
        //防沉迷
        private void SetFcmUI()
        {
            if (fcmPlane != null)
            {
                fcmPlane.SetInfo();
            }
        }
        private void SetRealNameUI(bool qiangZhi)
        {
            if (realNamePlane != null)
            {
                realNamePlane.SetInfo(qiangZhi);
            }
        }
        private void SetChangeAvatarUI()
        {
            if (changeAvatarpanel != null)
            {
                changeAvatarpanel.setInfo();
            }
        }

        /// <summary>
        /// The defaults, isNoButton false and count 0, serve the one-argument ShowItemInfo.
        /// </summary>
        private void SetItemInfoUI(Cfg_Item itemInfo, bool isNoButton = false, int count = 0)
        {
            if (itemInfopanel != null)
            {
                itemInfopanel.SetInfo(itemInfo, isNoButton, count);
            }
        }
        private void SetItemConformUI(Cfg_Item itemInfo, ConformType type)
        {
            if (itemConformpanel != null)
            {
                itemConformpanel.SetInfo(itemInfo, type);
            }
        }

        /// <summary>
        /// The anti-addiction panel is closed only inside the real-name check, so if no real-name
        /// panel is held, neither panel is closed.
        /// </summary>
        public void CloseFcm()
        {
            if (realNamePlane != null)
            {
                realNamePlane.OnClose(null);
                if (fcmPlane != null)
                {
                    fcmPlane.OnClose(null);
                }
            }
        }

        public void CloseItemConform()
        {
            if (itemConformpanel != null)
            {
                itemConformpanel.OnClose(null);
            }
        }

        #region 网络回调 刷新
        /// <summary>
        /// Routes a currency reply by data.Type, and types without a case are ignored. Types 1 to 4
        /// overwrite Money1 to Money4 on the stored user info, and of these only type 2 also posts
        /// UserMoney2Change.
        /// </summary>
        public void CallBackGetUserMoney(Msg.GetMoneyRep data)
        {
            switch (data.Type)
            {
                case 1:
                    Singleton<UserInfoModel>.Instance.UserInfo.Money1 = data.Number;
                    break;
                case 2:
                    Singleton<UserInfoModel>.Instance.UserInfo.Money2 = data.Number;
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserMoney2Change, null);
                    break;
                case 3:
                    Singleton<UserInfoModel>.Instance.UserInfo.Money3 = data.Number;
                    break;
                case 4:
                    Singleton<UserInfoModel>.Instance.UserInfo.Money4 = data.Number;
                    break;
                case 7:   //龙晶 古镜
                    // Type 7 is forwarded only while the JuLong game is running.
                    if (Game.GetOne().isPlayingJuLong(GameType.NULL))
                    {
                        Singleton<LongJingController>.Instance.BackLongJingNum(data);
                    }
                    break;
                case 8:   //龙晶 古镜
                    // Type 8 goes to LongJingController in the ShenMi game or in either BingJing
                    // mode. Its amount also updates an open BaoShiMiCheng or DaNaoLongGong panel
                    // when the matching mode is active.
                    if (Game.GetOne().isPlayingShenMi(GameType.NULL) || Game.instance.isPlayingBaoShiMiCheng_BingJing() || Game.instance.isPlayingDaNaoLongGong_BingJing())
                    {
                        Singleton<LongJingController>.Instance.BackLongJingNum(data);
                    }
                    if (Singleton<BaoShiMiCheng.BaoShiMiChengController>.Instance.baoshiPanel && Game.GetOne().isPlayingBaoShiMiCheng_BingJing())
                    {
                        Singleton<BaoShiMiCheng.BaoShiMiChengController>.Instance.baoshiPanel.SetUserBingJing(data.Number);
                    }
                    if (Singleton<DaNaoLongGong.DaNaoLongGongController>.Instance.DaNaoLongGongMainPanelInstance && Game.GetOne().isPlayingDaNaoLongGong_BingJing())
                    {
                        Singleton<DaNaoLongGong.DaNaoLongGongController>.Instance.DaNaoLongGongMainPanelInstance.SetUserBingJing(data.Number);
                    }
                    break;
                case 12:  //钻石
                    // Type 12 is stored on the model itself rather than in UserInfo, and
                    // UserMoney12Change lets listeners read it again.
                    Singleton<UserInfoModel>.Instance.Money12 = data.Number;
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserMoney12Change, null);
                    break;
            }
        }
        #endregion
    }


}
