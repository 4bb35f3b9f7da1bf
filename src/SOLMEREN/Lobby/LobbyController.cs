/*
 * Drives the game lobby: it opens the lobby panel through UIManager, keeps references to it and to
 * the panels it opens on top, and turns lobby button presses into calls on other feature
 * controllers and network senders. Show must run first, because it stores the panel that most
 * other methods read; CancelPanel clears that reference. Nearly every button handler calls
 * Init(null) first to fold the function menu, then opens its feature, and many record the press
 * with ClickMonitor. A few methods also read PlayerPrefs, user data and switch settings to decide
 * whether an optional popup should appear.
 */
using System;
using UnityEngine;
using SOLMEREN;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.UserInfo;
using SOLMEREN.Main;
using SOLMEREN.Common;
using SOLMEREN.Mail;
using SOLMEREN.Newbie;

namespace SOLMEREN.Lobby
{
    /// <summary>大厅控制层</summary>
    public class LobbyController : Singleton<LobbyController>
    {
        /// <summary>
        /// Assigned by Show and cleared by CancelPanel; methods that check it for null do nothing
        /// while it is empty, but SetActive, OnExchange and OnFriend (through GetFunctionMenu) use
        /// it without a check, so they need Show to have run first.
        /// </summary>
        public LobbyPanel panel;  //大厅面板
        /// <summary>
        /// Assigned by ShowJingDian and reset to null by CancelJingDianPanel.
        /// </summary>
        public JingDianPanel jingDianpanel; //淮安精典炮台模式选择面板
        /// <summary>
        /// Assigned by ShowSeletSmallGame each time that panel is pushed.
        /// </summary>
        public SeletSmallGamePanel SeletSmallGame;//小游戏面板
        /// <summary>
        /// Set to true only by OpenJuLong and reset to false on every Show, so it is true only
        /// after an OpenJuLong call that no Show has followed.
        /// </summary>
        public bool FastJULong;//快速开始是否点击了聚龙湾
        /// <summary>
        /// Server name recorded by OpenJuLong alongside FastJULong; nothing else in this class
        /// writes it.
        /// </summary>
        public string ServerName;
  
        /// <summary>
        /// bCollder defaults to false and is handed to the panel's full-screen collider setting
        /// after the panel's UI has been filled.
        /// </summary>
        public  void Show(bool bCollder = false)
        {
            // PushPanel returns the panel object, which is cast to LobbyPanel and kept; SetUI must
            // come after this assignment because it reads panel.
            panel = (LobbyPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.LobbyPanel, true, true);
            SetUI();
            panel.SetFullScreenCollider(bCollder);
            // Clearing the flag here means a fresh lobby display never carries an OpenJuLong
            // request from before.
            FastJULong = false;
        }
    
        /// <summary>设置UI</summary>
        void SetUI()
        {
            // Guards against PushPanel having produced no panel, so Show does not fail inside
            // SetUI.
            if (panel != null)
            {
                panel.SetUI();
            }
        }

        /// <summary>
        /// Stores the flag and server name on the controller before asking the panel to open, so
        /// both values are already set while panel.OpenJuLong runs; panel is used without a null
        /// check, so Show must have run.
        /// </summary>
        public void OpenJuLong(string name)
        {
            FastJULong = true;
            ServerName = name;
            panel.OpenJuLong();
        }

        #region 界面管理
        /// <summary>取消界面</summary>
        public void CancelPanel()
        {
            // Only drops the reference and does not destroy the panel object; afterwards the
            // null-guarded methods become no-ops.
            panel = null;
        }
        #endregion
        #region 弹出框
        //输赢榜弹出框
        //检测是否有输赢榜弹出框
        public bool IsShowLoginSHXBXinWanFa()
        {
            // Starts as true and is cleared if either stored preference equals 1; missing keys
            // read as 0, so on a first run both checks fail and the method returns true.
            bool flag = true;
            // Example: login key 0 and exit-round key 1 gives false; both 0 gives true. The two
            // keys are read from PlayerPrefs, so they persist on the device across sessions.
            if (PlayerPrefs.GetInt("ShowLoginSHXBXinWanFa", 0)==1|| PlayerPrefs.GetInt("ShowExitRoundSHXBXinWanFa", 0) == 1)
            {
                flag = false;
            }
            
            return flag;
        }
        /// <summary>
        /// Does nothing when no lobby panel is held, so calling it after CancelPanel is harmless.
        /// </summary>
        public void ShowLoginSHXBXinWanFa()
        {
            if (panel != null)
            {
                panel.ShowLoginSHXBXinWanFa();
            }
        }
        /// <summary>
        /// 是否打开退出输赢榜弹出框
        /// </summary>
        /// <returns></returns>
        public bool IsShowExitRoundSHXBXinWanFa()
        {
            // Scene configuration 50 supplies the minimum cannon multiple checked below; its
            // EnterMinCannon field is read directly.
            Cfg_Scene Sence = CfgModel.Instance.GetCfgScene(50);
            bool flag = true;
            // The preference key ends with the current user's Id, so the setting is kept per
            // account: for Id 1001 the key is "ShowExitRoundNewPaTaXinWanFaWithID1001". Example:
            // stored value 0, CurMultiple 50 and EnterMinCannon 100 still gives false, because 50
            // < 100.
            if (PlayerPrefs.GetInt("ShowExitRoundNewPaTaXinWanFaWithID" + UserInfoModel.Instance.Id, 0)==1 || UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple < Sence.EnterMinCannon)
            {
                flag = false;
            }
            // All three conditions must pass for true: key not set to 1, multiple at least the
            // scene minimum, and the PaTa small game switched on.
            if (!SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.PaTa))
            {
                flag = false;
            }
            return flag;
        }
        public void ShowExitRoundSHXBXinWanFa()
        {
            if (panel != null)
            {
                panel.ShowExitRoundSHXBXinWanFa();
            }
        }

        /// <summary>显示淮安精典炮台模式界面</summary>
        public void ShowJingDian()
        {
            // The lobby widgets are hidden before the new panel is pushed; if no lobby panel is
            // held, the new panel is still pushed.
            if (panel != null)
            {
                panel.HideWiget();
            }
            // Unlike the lobby and small-game pushes, this call passes false as the third
            // argument; the result is kept so CancelJingDianPanel can destroy it.
            jingDianpanel = (JingDianPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.JingDianPanel, true, false);
        }

        /// <summary>显示小游戏界面</summary>
        public void ShowSeletSmallGame()
        {
            // Hides both the widgets and the start-game element before the small-game panel goes
            // on top.
            if (panel!=null)
            {
                panel.HideWiget();
                panel.HideStartGame();
            }
            SeletSmallGame = (SeletSmallGamePanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.SeletSmallGamePanel, true, true);
            // Runs after the push so SeletSmallGame already holds the newly pushed panel when Show
            // is called on it.
            SetSmallGameUI();
        }

        void SetSmallGameUI()
        {
            // If the push returned nothing, the panel's Show is skipped.
            if (SeletSmallGame!=null)
            {
                SeletSmallGame.Show();
            }
        }

        /// <summary>取消淮安精典炮台模式界面</summary>
        public void CancelJingDianPanel()
        {

            // Reads jingDianpanel without a null check, so it expects ShowJingDian to have run
            // since the last cancel; the reference is cleared right after the GameObject is
            // destroyed.
            GameObject.Destroy(jingDianpanel.gameObject);
            jingDianpanel = null;
        }
        #endregion

        #region 按钮事件
        //退出游戏前把功能界面收缩回去
        public void Init(GameObject go)
        {
            // The go argument is never read; every handler here passes null. It only folds the
            // function menu's widgets, and only when a lobby panel is held.
            if (panel != null)
            {
                panel.functionMenu.HideAllWiget();
            }
        }
        /// <summary>
        /// 更新首充时间
        /// </summary>
        public void UpdataFirstBuyRechargeTime()
        {
            // Refresh calls that rely on the function menu; with no lobby panel they do nothing.
            if (panel != null)
            {
                panel.functionMenu.SetFirstChargeTimes();
            }
        }

        /// <summary>
        /// 更新玩家急速炮卡礼包的剩余时间
        /// </summary>
        public void UpdataLuckyBagRemainTime()
        {
            if (panel != null)
            {
                panel.functionMenu.SetLuckBagTimes();
            }
        }

        /// <summary>
        /// Toggles the whole lobby panel GameObject; panel is dereferenced without a check.
        /// </summary>
        public void SetActive(bool isActive)
        {
            panel.gameObject.SetActive(isActive);
        }
        /// <summary>
        /// 开始游戏
        /// </summary>
        /// <param name="go"></param>
        public void OnStartGame(GameObject go)
        {
            // While the newbie guide state is on, the press is ignored entirely: no collider
            // change, loading screen or request.
            if (NewbieGuide.GetNewbieState())
            {
                return;
            }

            // The start button's collider is switched off before loading begins, so further taps
            // on it are not received while the game starts.
            SetStartGameBoxCollider(false);
            // Random.Range with int arguments excludes the upper bound, so the first value passed
            // to the loading panel is between 20 and 39.
            SOLMEREN.Common.View.LoadingPanel.Show(UnityEngine.Random.Range(20, 40), 5, string.Empty, LoadingSkin.Normal);
            Init(null);
            FastStart.StartGame();
            // Cleared after FastStart.StartGame has been called, so HallController is left with no
            // pending panel to show.
            HallController.needShowPanel = ShowPanel.None;
            //快速开始按钮计数统计器
            ClickMonitor.recordClick(ClickMonitorType.gameHall_FastStart);
        }
        /// <summary>
        /// 设置开始游戏碰撞盒
        /// </summary>
        /// <param name="isTrue"></param>
        public void SetStartGameBoxCollider(bool isTrue)
        {
            // Uses Unity's implicit bool on the object, which is false for null and for a
            // destroyed panel, so the collider is touched only on a live panel; it assumes the
            // StartGame object carries a BoxCollider.
            if (panel)
                panel.StartGame.GetComponent<BoxCollider>().enabled = isTrue;
        }
        /// <summary>
        /// 聚龙湾
        /// </summary>
        /// <param name="go"></param>
        public void OnJulong(GameObject go)
        {
            Init(null);
            // Passes 7 to SendSelectGameSvr; OnBoss passes 5 through the same call.
            GamePuTongController.Instance.SendSelectGameSvr(7);
        }
        /// <summary>
        /// 大机器人BOSS
        /// </summary>
        /// <param name="go"></param>
        public void OnBoss(GameObject go)
        {
            Init(null);
            GamePuTongController.Instance.SendSelectGameSvr(5);
        }
        /// <summary>
        /// 个人信息
        /// </summary>
        /// <param name="go"></param>
        public void OnSelfInfo(GameObject go)
        {
            Init(null);
            UserInfoController.Instance.Show();
        }
        /// <summary>
        /// 血战到底
        /// </summary>
        /// <param name="go"></param>
        public void OnPaTa(GameObject go)
        {
            Init(null);
            // Only folds the menu and shows a toast; no request is sent.
            MessageToast.Show("制作中",MessageToast.speed.normal);
        }

        /// <summary>
        /// 小游戏
        /// </summary>
        /// <param name="go"></param>
        public void OnSmallGame(GameObject go)
        {
            Init(null);
            // Opens the small-game panel through ShowSeletSmallGame, which also hides the lobby
            // widgets and start-game element.
            ShowSeletSmallGame();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_SmallGame);
        }

        /// <summary>
        /// 活动
        /// </summary>
        /// <param name="go"></param>
        public void OnActicity(GameObject go)
        {
            Init(null);
            // Opens the activity panel with argument 0, the same call OpenActivity makes.
            SOLMEREN.Activity.ActivityController.Instance.DoOpenActivityPanel(0);
            // The extra panel appears at most once while isHaveShowInActivity stays true, and only
            // if it has a red point; the flag is set before ShowPanel is called.
            if (!TelephoneBillActivityCtrl.Instance.isHaveShowInActivity)
            {
                if (TelephoneBillActivityCtrl.Instance.IsHaveRedPoint())
                {
                    TelephoneBillActivityCtrl.Instance.isHaveShowInActivity = true;
                    TelephoneBillActivityCtrl.Instance.ShowPanel();
                }
            }

            ClickMonitor.recordClick(ClickMonitorType.gameHall_Activity);
        }

        /// <summary>
        /// Same activity opening as OnActicity, without the extra panel check and without recording
        /// a click.
        /// </summary>
        public void OpenActivity()
        {
            Init(null);
            SOLMEREN.Activity.ActivityController.Instance.DoOpenActivityPanel(0);
        }

        /// <summary>
        /// 摇一摇
        /// </summary>
        /// <param name="go"></param>
        public void OnYaoYiYao(GameObject go)
        {
            Init(null);
            SOLMEREN.ShakeYourPhone.ShakeYourPhoneController.Instance.DoOpenShakePanel();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Shake);
        }
        /// <summary>
        /// 邮件
        /// </summary>
        /// <param name="go"></param>
        public void OnMail(GameObject go)
        {
            Init(null);
            MailController.Instance.ShowBag();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Email);
        }
        /// <summary>
        /// 排行榜
        /// </summary>
        /// <param name="go"></param>
        public void OnRank(GameObject go)
        {
            Init(null);
            RankController.Instance.ShowRankPanel();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Ranking);
        }
        /// <summary>
        /// 大白鲨活动排行
        /// </summary>
        /// <param name="obj"></param>
        public void OnGiantSharkRank(GameObject obj)
        {
            // Unlike most handlers this neither folds the menu nor records a click; it logs and
            // requests data with argument 0.
            Debug.Log("--------------OnGiantSharkRank----------------");
            SOLMEREN.Activity.ActivityNet.Instance. GetGiantSharkData(0);
        }
        
        /// <summary>
        /// 任务
        /// </summary>
        /// <param name="go"></param>
        public void OnTask(GameObject go)
        {
            Init(null);
            TaskController.Instance.Show();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_task);
        }
        /// <summary>
        /// 锻造炮
        /// </summary>
        /// <param name="go"></param>
        public void OnForgePao(GameObject go)
        {
            Init(null);
            SOLMEREN.Forge.ForgeController.Instance.ShowforgePanel();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Forge);
        }
        /// <summary>
        /// Room 18 is checked first; if ChooseSence rejects it, the method returns before any
        /// request is sent or any UI changes.
        /// </summary>
        public void OnFriendlyMatch(GameObject go)
        {
            int roomId = 18;
            if (!GamePuTongController.Instance.ChooseSence(roomId))
            {
                return;
            }
            // Server selection is sent before the menu is folded and the friendly-match panel is
            // shown.
            GamePuTongNet.Instance.SendSelectServer(roomId);
            Init(null);

            if (panel != null)
            {
                panel.HideWiget();
            }

            SOLMEREN.FriendlyMatch.FriendlyMatchController.Instance.ShowFriendlyMatchPanel();
        }
        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="go"></param>
        public void OnExit(GameObject go)
        {
            Init(null);
            ManagerRoot.Instance.Exit();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Exit);

        }
        /// <summary>
        /// 限购礼包
        /// </summary>
        /// <param name="go"></param>
        public void OnFirstGift(GameObject go)
        {
            Init(null);
            FirstBuySpecial.FirstBuySpecialController.Instance.Show();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_firstBuySpecialPanel);
        }
        /// <summary>
        /// 首充礼包
        /// </summary>
        /// <param name="go"></param>
        public void OnFirstRecharge(GameObject go)
        {
            Init(null);
            FirstBuyRecharge.FirstBuyRechargeController.Instance.Show();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_FirstBuyRechargePanel);
        }
        /// <summary>
        /// 好友系统
        /// </summary>
        /// <param name="go"></param>
        public void OnFriend(GameObject go)
        {
            Init(null);
            // Passes the function menu's Friend member; GetFunctionMenu returns null without a
            // lobby panel, so this needs Show to have run.
            Friend.FriendAndChatController.Instance.showFriend(GetFunctionMenu().Friend);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Friend);
        }
        /// <summary>
        /// 金猪
        /// </summary>
        /// <param name="go"></param>
        public void OnGoldPig(GameObject go)
        {
            Init(null);
            GoldPigController.Instance.Show();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_GoldPig);
        }

        /// <summary>
        /// YY大厅
        /// </summary>
        /// <param name="go"></param>
        public void OnYYLobby(GameObject go)
        {
            Init(null);
            YY.YYController.Instance.Show();
        }
        
        /// <summary>
        /// YY微聊
        /// </summary>
        /// <param name="go"></param>
        public void OnYYWeChat(GameObject go)
        {
            Init(null);
            YY.YYController.Instance.ShowWx();
        }
        /// <summary>
        /// 月签到
        /// </summary>
        /// <param name="go"></param>
        public void OnMonthSignIn(GameObject go)
        {
            Init(null);
            MonthSignIn.MonthSignInController.Instance.ShowMonthSignIn();
        }

        public void OnDouEBa(GameObject go)
        {
            Init(null);
            DouEBa.DouEBaController.Instance.ShowDouEBaPanel();
        }
        public void OnHongBaoShare(GameObject go)
        {
            // Sends the share request directly, without folding the function menu.
            SOLMEREN.Share.HonBaoShareNet.Instance.SendShare();
        }

        public void OnDaoDanDuoBao(GameObject go)
        {
            Init(null);
            DaoDanDuoBao.DaoDanDuoBaoNet.Instance.SendSelectGameSvr();
        }

        public void OnLuckBag(GameObject go)
        {
            Init(null);
            // The static state is assigned before ShowUIPanel, so anything that reads it during
            // that call sees 2.
            ZhiShengLiBaoCtrl.GoPanelState=2;
            ZhiShengLiBaoCtrl.Instance.ShowUIPanel();
        }

        public void OnTouZiPlan(GameObject go)
        {
            Init(null);
            TouZiPlan.TouZiPlanController.Instance.Show();
        }
        /// <summary>
        /// 每日礼包
        /// </summary>
        /// <param name="go"></param>
        public void OnDailyLiBao(GameObject go)
        {
            Init(null);
            DailyLiBao.DailyLiBaoController.Instance.Show();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_DailyLibao);
        }

        /// <summary>
        /// 月卡
        /// </summary>
        /// <param name="go"></param>
        public void OnMonthcard(GameObject go)
        {
            Init(null);
            MonthCard.MonthCardController.Instance.ShowMonthCard();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_MonthCard);
        }
        /// <summary>
        /// 周卡
        /// </summary>
        /// <param name="go"></param>
        public void OnWeekcard(GameObject go)
        {
            Init(null);
            // A burying-point message is recorded before the week-card panel is opened, in
            // addition to the click count after it.
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.WeekCard_Click,"");
            MonthCard.WeekCardController.Instance.ShowMonthCard();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_WeekCard);
        }
        public void OnTehui(GameObject go)
        {
            Init(null);
            SOLMEREN.FirstBuySpecial.FirstBuySpecialController.Instance.Show();

        }
        /// <summary>
        /// 欢乐玩买礼包
        /// </summary>
        /// <param name="go"></param>
        public void OnPlayGift(GameObject go)
        {
            Init(null);
            HappyPlayBuyBags.HappyPlayBuyBagsController.Instance.Show();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_HappyPlayBuyBagsPanel);
        }
        /// <summary>
        /// VIP
        /// </summary>
        /// <param name="go"></param>
        public void OnVIP(GameObject go)
        {
            Init(null);
            VIP.VIPController.Instance.Show();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_VIP);
        }

        public void OnChat(GameObject go)
        {
            Init(null);
            Friend.FriendAndChatController.Instance.showChat(Friend.ChatType.service,go );
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Chat);
        }
        /// <summary>
        /// 兑换话费
        /// </summary>
        /// <param name="go"></param>
        public void OnExchange(GameObject go)
        {
            Init(null);
            ExchangeGift.ExchangeGiftController.Instance.ShowExchangeGiftPanel();
            // The exchange red point is hidden through panel.functionMenu with no null check on
            // panel.
            panel.functionMenu.HideExchangeRedPoint();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Exchange);
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Lobby_DuiHuanClick);
        }

        /// <summary>
        /// 背包
        /// </summary>
        /// <param name="go"></param>
        public void OnBag(GameObject go)
        {
            Init(null);
            UserInfoController.Instance.Show();
            // StartCoroutine is given the coroutine by name, so "HideBagTip" must match a
            // coroutine method on the function menu; it only runs when a lobby panel is held.
            if (panel != null) {
                panel.functionMenu.StartCoroutine("HideBagTip");
            }
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Bag);
        }
        /// <summary>
        /// 锦旗
        /// </summary>
        /// <param name="go"></param>
        public void OnJingdian(GameObject go)
        {
            Init(null);
            ShowJingDian();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_JingDian);
        }
        /// <summary>
        /// Pushes the panel directly through UIManager and keeps no reference to it, unlike the
        /// JingDian and small-game panels.
        /// </summary>
        public void OnJingJiChang(GameObject go)
        {
            Init(null);
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DaJiangSaiPanel,true,true);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_DaJiangSai);
        }
        /// <summary>
        /// 商城
        /// </summary>
        /// <param name="go"></param>
        public void OnMall(GameObject go)
        {
            Init(null);
            ShoppingMall.ShoppingMallController.Instance.ShowNormalMallPanel(ShoppingMall.MallType.Gold);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_ShoppingMall);
        }

        public void OnContinuitySeven(GameObject obj)
        {
            Init(null);
            // The VIP level is turned into a string because the burying-point call takes it as its
            // second argument.
            string vip = UserInfoModel.Instance.UserInfo.Vip.ToString();
            TelephoneBillActivityCtrl.Instance.BuryIngPointEvent(BuryingPointType.RechargeSeven_ShowActivity, vip);
            TelephoneBillActivityCtrl.Instance.ShowPanel();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_ContinuitySeven);
        }
        public void OnSeaGoldActivity(GameObject obj)
        {
            Init(null);
            SeaGoldActivityCtrl.Instance.ShowPanel();
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="go"></param>
        public void OnSet(GameObject go)
        {
            Init(null);
            SOLMEREN.Set.SetController.Instance.Show();
        }
        /// <summary>
        /// 公告
        /// </summary>
        /// <param name="go"></param>
        public void OnAnno(GameObject go)
        {
            Init(null);
            SOLMEREN.Login.LoginController.Instance.ShowAnnouncement(1);
        }
        /// <summary>
        /// 注销
        /// </summary>
        /// <param name="go"></param>
        public void OnZhuXiao(GameObject go)
        {
            Init(null);
            ManagerRoot.Instance.ZhuXiao(true);
        }
        /// <summary>
        /// 客服微信
        /// </summary>
        /// <param name="go"></param>
        public void OnService(GameObject go)
        {
            Init(null);
            // With the share switch off, the service chat opens with the pressed GameObject; with
            // it on, a share request is sent instead.
            if (SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.ShareStates) == false)
            {
                Friend.FriendAndChatController.Instance.showChat(Friend.ChatType.service, go);
            }
            else Share.ShareNet.Instance.SendShare();
        }
        /// <summary>
        /// 每日福利
        /// </summary>
        /// <param name="go"></param>
        public void OnTomorrow(GameObject go)
        {
            Init(null);
            TomorrowGift.TomorrowGiftController.Instance.ShowPanel();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Tomorrow);
        }
        /// <summary>
        /// 七日大礼
        /// </summary>
        /// <param name="go"></param>
        public void OnHappy7(GameObject go)
        {
            Init(null);
            SevenDays.SevenDaysController.Instance.ShowPanel();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_SevenDays);
        }
       
        /// <summary>
        /// 公会
        /// </summary>
        /// <param name="go"></param>
        public void OnGuild(GameObject go)
        {
            // The guild button stays locked while the configured unlock multiple is above the
            // player's current multiple; example: ShowGuildMul 100 and CurMultiple 50 shows the
            // toast with 100 and returns, while equal values pass. This handler does not call
            // Init.
            if (SOLMEREN.Guild.GuildModel.Instance.GetGuildConfig().ShowGuildMul > SOLMEREN.UserInfo.UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple)      //公会按钮的解锁倍数判断
            {
                Common.View.MessageToast.Show(SOLMEREN.Lib.YLanguage.Format("需要解锁{0}炮倍才能加入公会哦~",
                        SOLMEREN.Guild.GuildModel.Instance.GetGuildConfig().ShowGuildMul));
                return;
            }
            // The guild info request is sent and the click is recorded only when the unlock check
            // passes.
            SOLMEREN.Guild.GuildNet.Instance.Send_CMD_GUILD_INFO_REQ(true);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Guild);
        }
        #endregion
        /// <summary>获取功能菜单脚本</summary>
        public FunctionMenu GetFunctionMenu()
        {
            // Returns null when no lobby panel is held, so callers must check the result before
            // using it.
            if (panel != null)
                return panel.functionMenu;
            return null;
        }
    }
}
