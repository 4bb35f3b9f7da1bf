/*
 * Drives the lobby's button panel. Start hides the grouped gift buttons and maps each button's
 * TiShi child to a Btns red-dot key. It then runs, with null data, the handlers that later answer
 * MessageCenter events, binds clicks (mostly to LobbyController) and subscribes; OnDestroy removes
 * those subscriptions. FreeGift and ChaoZhi each keep a per-child flag dictionary: the parent
 * shows while any flag is true, and OnToggle lays the children out in a row. The More area
 * alternates between two MoreGroup lists with height tweens, and red dots mirror
 * LobbyModel.RedShowStatus, with each group's dot computed as an OR.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.FirstBuyRecharge;
using SOLMEREN.FirstBuySpecial;
using SOLMEREN.Guild;
using SOLMEREN.HappyPlayBuyBags;
using SOLMEREN.Lib;
using SOLMEREN.LuckyBag;
using SOLMEREN.MonthCard;
using SOLMEREN.UserInfo;
using SOLMEREN.DailyLiBao;
using SOLMEREN.ShakeYourPhone;
using SOLMEREN.TomorrowGift;
using SOLMEREN.TouZiPlan;
using SOLMEREN.Activity;
using SOLMEREN.MonthSignIn;
using SOLMEREN.SevenDays;
using SOLMEREN.Newbie;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Share;
using GalveDor;

namespace SOLMEREN.Lobby
{
    /// <summary>
    /// Every public GameObject field must be assigned, and each button needs the child paths that
    /// Start looks up (Icon, TiShi, and TipJianTou on Bag and Exchange); a missing child makes
    /// Transform.Find return null and the following .gameObject access throws.
    /// </summary>
    public class FunctionMenu : BasePanel
    {
        /// <summary>
        /// Slide-in tweens used only by IOSTweenInit and PlayBottomTween, which snap each target to
        /// its from position and later play them forward.
        /// </summary>
        public TweenPosition BottomTween;
        public TweenPosition LeftTween;
        public TweenPosition RightTween;
        public TweenPosition StartGameTween;
        public TweenPosition TopTween;

        public GameObject Acticity;
        public GameObject Mail;
        public GameObject Bag;
        public GameObject Rank;
        public GameObject RankIcon;
        public GameObject RankJuSha;
        /// <summary>
        /// Scales the rank choice panel in with PlayForward and out with PlayReverse.
        /// </summary>
        public TweenScale RankScale;
        public GameObject RankPanelBgBox;
        public GameObject Exchange;
        public GameObject Task;
        public GameObject ForgePao;
        public GameObject FriendlyMatch;
        public GameObject VIP;

        public UIGrid BottomButtonGrid;

        public GameObject ChaoZhi;
        public GameObject Weekcard;
        public GameObject Monthcard;
        public GameObject FirstChargeGift;
        public GameObject FirstChargeRecharge;
        public GameObject PlayGift;
        public GameObject LuckBag;
        public GameObject TouZiPlan;
        public GameObject DailyLibao;
        public GameObject YaoYiYao;
        public GameObject FreeGift;
        public GameObject Happy7;
        public GameObject Tomorrow;
        public GameObject GoldPig;
        public GameObject MonthSignIn;
        public GameObject More;
        public GameObject Share;
        public GameObject Set;
        public GameObject Anno;
        public GameObject Service;
        public GameObject ZhuXiao;
        public GameObject Exit;
        public GameObject Sanjiao;
        public GameObject Friend;
        public GameObject Chat;
        public GameObject BtnGuild;
        public GameObject DouEBa;
        public GameObject HongBaoShare;
        public GameObject BtnDaoDanDuoBao;

        /// <summary>
        /// Each child carries ACTIconData and an Icon child; ProcessACTIconsShow and
        /// ProcessACTIconsOnClick both walk these children.
        /// </summary>
        public UIGrid ACTIconsBtnGrid;
        //悠悠推广入口
        public GameObject YYLobby;
        public GameObject YYWeChat;

        public GameObject ContinuitySeven;
        public GameObject SeaGoldActivity;
        /// <summary>
        /// Arrow objects whose TweenHeight runs between 0 and 46 as the More area opens or closes;
        /// bb leaves only one of them active afterwards.
        /// </summary>
        public GameObject open;
        public GameObject close;
        public GameObject ShareRedObj;

        /// <summary>
        /// Per-button visibility overrides written by SetCanShowBtn; SetMore applies an entry when
        /// that button's group is shown, and a button with no entry defaults to visible.
        /// </summary>
        private Dictionary<GameObject, bool> CanShowBtn = new Dictionary<GameObject, bool>();
        /// <summary>
        /// Null until GetMoreGroup runs from GetSwitchShow; index 0 holds the activity icons and
        /// index 1 the settings buttons, and CurrMoreGroup indexes into it.
        /// </summary>
        private List<GameObject>[] MoreGroup;
        /// <summary>
        /// Copy of the open arrow's original curve, taken before SetMore swaps in a linear curve,
        /// so the growing tween can reuse it.
        /// </summary>
        private AnimationCurve moreAnimationCurve;
        /// <summary>
        /// GoldPig starts true and nothing in this class changes its entry, so once
        /// ChangeFreeGiftShow runs FreeGift is shown.
        /// </summary>
        private Dictionary<GameObject, bool> FreeGiftGroup = new Dictionary<GameObject, bool>();
        /// <summary>
        /// Weekcard starts true and nothing in this class changes its entry, so ChangeChaoZhiShow
        /// shows ChaoZhi and OnToggle never hides it for lack of entries.
        /// </summary>
        private Dictionary<GameObject, bool> ChaoZhiGroup = new Dictionary<GameObject, bool>();
        public float timer = 3;
        /// <summary>
        /// OnMore increments it and SetMore wraps any value at or past MoreGroup.Length back to 0,
        /// so with two groups clicks alternate between them.
        /// </summary>
        private int CurrMoreGroup = 0;
        /// <summary>
        /// Btns key to that button's TiShi dot, filled in Start; keys with no entry here are
        /// ignored by FixRedShow and SetRedShow.
        /// </summary>
        private Dictionary<Btns, GameObject> RedGameObject = new Dictionary<Btns, GameObject>();
        /// <summary>
        /// This same list instance becomes MoreGroup[0], so clearing and refilling it in
        /// ProcessACTIconsShow updates that group without rebuilding MoreGroup.
        /// </summary>
        List<GameObject> lstActivityBtns = new List<GameObject>();
        private static bool isHaveLoad = false;


        /// <summary>
        /// Returns false only when ProductSetting.cpsId is 26; Start and SetMore use it to hide
        /// Chat and Service.
        /// </summary>
        public static bool isOpenChat()
        {
            return !(ProductSetting.cpsId == 26);
        }

        /// <summary>
        /// Order matters: both group dictionaries are built before FixBtnShow because its handlers
        /// write into them, RedGameObject is filled before FixRedShow reads it, and HideAllWiget
        /// runs after both so the groups start collapsed with their parents' visibility already
        /// decided.
        /// </summary>
        public void Start()
        {
            Service.SetActive(isOpenChat());
            Chat.SetActive(isOpenChat());

            // Read before FixBtnShow, whose GetSwitchShow call reaches SetMore and overwrites this
            // tween's curve.
            moreAnimationCurve = open.GetComponent<TweenHeight>().animationCurve;

            // Initial flags; the handlers run by FixBtnShow overwrite every entry except Weekcard
            // and Monthcard.
            ChaoZhiGroup = new Dictionary<GameObject, bool>
            {
                {Weekcard, true},
                {Monthcard, false},
                {YaoYiYao, false},
                {FirstChargeGift, false},
                {PlayGift, false},
                {FirstChargeRecharge, false},
                {LuckBag, true},
                {TouZiPlan, false},
                {DailyLibao, false},
            };

			FreeGiftGroup = new Dictionary<GameObject, bool>
			{
			    {MonthSignIn, false},
				{Happy7, false},
				{Tomorrow, false},

				{GoldPig, true},
            };
			// Everything starts hidden; FixBtnShow's handlers and the group toggles then turn on
			// what applies.
			FreeGift.SetActive(false);
			Happy7.SetActive(false);
			Tomorrow.SetActive(false);
			GoldPig.SetActive(false);
			MonthSignIn.SetActive(false);

            ChaoZhi.SetActive(false);
            Weekcard.SetActive(false);
            Monthcard.SetActive(false);
            FirstChargeGift.SetActive(false);
            PlayGift.SetActive(false);
            FirstChargeRecharge.SetActive(false);
            TouZiPlan.SetActive(false);
            DailyLibao.SetActive(false);
            YaoYiYao.SetActive(false);
            DouEBa.SetActive(false);
            BtnDaoDanDuoBao.SetActive(false);

            // Follows SeaGoldActivityCtrl's flag now and again on every SeaGodActivityRedDotChange
            // event.
            SeaGoldActivity.SetActive(SeaGoldActivityCtrl.Instance.isOpenSeaGold);
            //背包按钮是否显示提示
            Bag.transform.Find("TipJianTou").gameObject.SetActive(false);

            // Each TiShi child is the dot for that key; Btns.Share maps to HongBaoShare's dot, not
            // to the Share field.
            RedGameObject[Btns.Friend] = Friend.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.BtnGuild] = BtnGuild.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.Bag] = Bag.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.Task] = Task.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.Mail] = Mail.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.Chat] = Chat.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.Acticity] = Acticity.transform.Find("TiShi").gameObject;

            RedGameObject[Btns.LuckBag] = LuckBag.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.PlayGift] = PlayGift.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.FirstChargeGift] = FirstChargeGift.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.FirstChargeRecharge] = FirstChargeRecharge.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.Happy7] = Happy7.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.Tomorrow] = Tomorrow.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.Weekcard] = Weekcard.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.Monthcard] = Monthcard.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.YaoYiYao] = YaoYiYao.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.MonthSignIn] = MonthSignIn.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.TouZi] = TouZiPlan.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.DailyLiBao] = DailyLibao.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.GoldPig] = GoldPig.transform.Find("TiShi").gameObject;
            RedGameObject[Btns.Share] = HongBaoShare.transform.Find("TiShi").gameObject;


            RedGameObject[Btns.continuitySeven] = ContinuitySeven.transform.Find("TiShi").gameObject;

            RedGameObject[Btns.seaGoldActivity] = SeaGoldActivity.transform.Find("TiShi").gameObject;
            // FixBtnShow runs every visibility handler once, as if each event had just fired.
            FixBtnShow();
            FixRedShow();

            HideAllWiget();
            // Most clicks go straight to LobbyController; the Rank icon instead opens a local
            // choice panel, which RankIcon, RankJuSha and the background box close again.
            UIEventListener.Get(Acticity.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnActicity;
            UIEventListener.Get(Mail.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnMail;
            UIEventListener.Get(Bag.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnBag;
            UIEventListener.Get(Rank.transform.Find("Icon").gameObject).onClick = OnShowRankPanel;
            UIEventListener.Get(this.RankIcon).onClick = OnRank;
            UIEventListener.Get(this.RankJuSha).onClick = OnGiantSharkRank;
            UIEventListener.Get(this.RankPanelBgBox).onClick = OnRankPanelBgBoxClick;
            UIEventListener.Get(Exchange.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnExchange;
            UIEventListener.Get(Task.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnTask;
            UIEventListener.Get(ForgePao.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnForgePao;
            UIEventListener.Get(FriendlyMatch.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnFriendlyMatch;
            UIEventListener.Get(VIP.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnVIP;

            UIEventListener.Get(Weekcard.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnWeekcard;
            UIEventListener.Get(Monthcard.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnMonthcard;
            UIEventListener.Get(FirstChargeRecharge.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnFirstRecharge;
            UIEventListener.Get(FirstChargeGift.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnFirstGift;
            UIEventListener.Get(PlayGift.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnPlayGift;
            UIEventListener.Get(LuckBag.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnLuckBag;
            UIEventListener.Get(TouZiPlan.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnTouZiPlan;
            UIEventListener.Get(DailyLibao.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnDailyLiBao;

            UIEventListener.Get(YaoYiYao.transform.Find("yaoyi/Icon").gameObject).onClick = LobbyController.Instance.OnYaoYiYao;
            UIEventListener.Get(Tomorrow.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnTomorrow;
            UIEventListener.Get(Happy7.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnHappy7;
            UIEventListener.Get(GoldPig.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnGoldPig;

            UIEventListener.Get(MonthSignIn.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnMonthSignIn;
            UIEventListener.Get(Set.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnSet;
            UIEventListener.Get(Anno.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnAnno;
            UIEventListener.Get(ZhuXiao.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnZhuXiao;
            UIEventListener.Get(Service.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnService;
            UIEventListener.Get(Exit.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnExit;
            // Bound on the button root rather than an Icon child, and with +=, so it adds to any
            // existing onClick instead of replacing it.
            UIEventListener.Get(BtnGuild.transform.gameObject).onClick += LobbyController.Instance.OnGuild;
            UIEventListener.Get(Chat.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnChat;
            UIEventListener.Get(Friend.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnFriend;
            UIEventListener.Get(DouEBa.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnDouEBa;
            UIEventListener.Get(HongBaoShare.gameObject).onClick = LobbyController.Instance.OnHongBaoShare;
            UIEventListener.Get(BtnDaoDanDuoBao.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnDaoDanDuoBao;
            UIEventListener.Get(ContinuitySeven).onClick = LobbyController.Instance.OnContinuitySeven;
            UIEventListener.Get(SeaGoldActivity).onClick = LobbyController.Instance.OnSeaGoldActivity;





            // The YY entries are shown and bound only when the SDK's cps id equals
            // YY.YYModel.YYCpsId; a null YYLobby skips the whole block, YYWeChat included.
            if(YYLobby != null)
            {
                if(SdkConnect.UNITY2SDK.instance.GetCpsID() == YY.YYModel.YYCpsId)
                {
                    YYLobby.SetActive(true);
                    YYWeChat.SetActive(true);
                    UIEventListener.Get(YYLobby.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnYYLobby;
                    UIEventListener.Get(YYWeChat.transform.Find("Icon").gameObject).onClick = LobbyController.Instance.OnYYWeChat;
                }
                else
                {
                    YYLobby.SetActive(false);
                    YYWeChat.SetActive(false);
                }
            }

            // These icons sit at TeXiao/Icon, two levels below the group root, which OnFreeGift
            // and OnChaoZhi rely on when walking up to SecondBg.
            UIEventListener.Get(FreeGift.transform.Find("TeXiao/Icon").gameObject).onClick = this.OnFreeGift;

            UIEventListener.Get(ChaoZhi.transform.Find("TeXiao/Icon").gameObject).onClick = this.OnChaoZhi;

            // Each listener added here is removed in OnDestroy with the same handler, so a new
            // subscription needs its removal added there too.
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.TomorrowGiftStatusChange, this.ChangeTomorrowShow);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.Happy7GiftStatusChange, ChangeHappy7Show);

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.GoldPig, ChangeGoldPig);



            MessageCenter.Instance.AddEventListener(eGameLogicEventType.FirstChargeGiftStatusChange, this.ChangeFirstChargeGiftShow);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.FirstChargeBackStatusChange, this.ChangeFirstChargeBackShow);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.PlayGiftStatusChange, this.ChangePlayGiftShow);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.LuckyBagStatusChange, this.ChangeLuckBagShow);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.TouZiStatusChange, this.TouZiShow);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.DailyLibaoStatusChange, this.DailyLiBaoShow);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ForgePaoStatusChange, ChangeForgePaoShow);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.GuildStatusChange, this.ChangeGuildShow);

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ContinuitySevenStatusChange, ChangeContinuitySeven);

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.SeaGodActivityRedDotChange, ChaneSeaGodActivity);

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserSwitchStatusByVip, GetSwitchShow);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ShareReadDotStatusChange, ShareRedDotStatusChange);

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ActivityCollect, ProcessACTIconsShow);
            // Runs once; icons added to the grid later, or whose IsOpenActWindow changes
            // afterwards, are not rebound.
            ProcessACTIconsOnClick();

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.BagTip, ChangeBagTip);

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.DuiHuanJianTou, ShowExchangeTip); //兑换动态引导设置是否显示兑换箭头标记

            // The one-second delay lets controllers that load asynchronously be ready before their
            // red-dot states are broadcast.
            StartCoroutine(latePostRedDotStatus());
            ShareRedObj.SetActive(HongBaoShareModel.Instance.isShow);

            // Keys are the user id followed by a suffix. DouEBa holds the exchange-arrow state (0
            // never shown, 1 shown, 2 dismissed) and Duihuan becomes 1 once Exchange is clicked.
            // The bag arrow was hidden earlier in Start, so this shows the exchange arrow whenever
            // DouEBa is 1.
            int umId = SocketManager.Instance.GetUserId();
            if (YStorage.GetInt(umId.ToString() + "DouEBa") == 1 && Bag.transform.Find("TipJianTou").gameObject.activeSelf == false)
            {
                Exchange.transform.Find("TipJianTou").gameObject.SetActive(true);
            }

            if (YStorage.GetInt(umId.ToString() + "Duihuan") == 0)//如果兑换按钮还没点击过，则显示红点
            {
                Exchange.transform.Find("TiShi").gameObject.SetActive(true);//点击兑换按钮后隐藏，永久化保存
            }
        }

        /// <summary>
        /// Ignores the payload and rereads HongBaoShareModel.Instance.isShow.
        /// </summary>
        private void ShareRedDotStatusChange(object _data)
        {
            ShareRedObj.SetActive(HongBaoShareModel.Instance.isShow);
        }


        /// <summary>
        /// Posts eight red-dot events, each with 1 or 0, except MonthCard, whose event carries
        /// IconCanShowRedDot()'s value as returned.
        /// </summary>
        IEnumerator latePostRedDotStatus()
        {
            yield return new WaitForSeconds(1.0f);

            //一些类一些异步加载的类，排在这运行会出问题，所以延时一步运行
            MessageCenter.Instance.PostEvent(eGameLogicEventType.LuckyBagRedDotStatusChange, LuckyBagController.Instance.IsShowRedDot() ? 1 : 0);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.PlayGiftRedDotStatusChange, HappyPlayBuyBagsController.Instance.IsShowRedDot() ? 1 : 0);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.FirstChargeBackRedDotStatusChange, FirstBuyRechargeController.Instance.IsShowRedDot() ? 1 : 0);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.FirstChargeGiftRedDotStatusChange, FirstBuySpecialController.Instance.IsShowRedDot() ? 1 : 0);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.DailyLibaoRedDotStatusChange, DailyLiBaoController.Instance.IsShowRedDot() ? 1 : 0);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.ShakeRedDotStatusChange, ShakeYourPhoneModel.Instance.IconCanShowRedDot ? 1 : 0);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.MonthCardRedDotStatusChange, MonthCardModel.Instance.IconCanShowRedDot());
            MessageCenter.Instance.PostEvent(eGameLogicEventType.SignInRedDotStatusChange, MonthSignInModel.Instance.IsRedDot() ? 1 : 0);

        }

        /// <summary>
        /// ORs the ChaoZhi children's flags into the group's TeXiao/TiShi dot. The first six keys
        /// count only when all six exist; e.g. if TouZi has no entry yet, a true LuckBag still
        /// leaves isShow false unless Monthcard, YaoYiYao or Weekcard, each checked on its own, is
        /// true.
        /// </summary>
        private void ChaoZhiChangeRedStatus()
        {
            bool isShow = false;
            if (LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.LuckBag) && LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.PlayGift) && LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.FirstChargeGift) && LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.DailyLiBao) && LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.TouZi) && LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.FirstChargeRecharge))
            {
                isShow = LobbyModel.Instance.RedShowStatus[Btns.LuckBag] || LobbyModel.Instance.RedShowStatus[Btns.PlayGift] || LobbyModel.Instance.RedShowStatus[Btns.FirstChargeGift] || LobbyModel.Instance.RedShowStatus[Btns.DailyLiBao] || LobbyModel.Instance.RedShowStatus[Btns.TouZi] || LobbyModel.Instance.RedShowStatus[Btns.FirstChargeRecharge];
            }

            if (LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.Monthcard))
            {
                isShow = isShow || LobbyModel.Instance.RedShowStatus[Btns.Monthcard];
            }

            if (LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.YaoYiYao))
            {
                isShow = isShow || LobbyModel.Instance.RedShowStatus[Btns.YaoYiYao];
            }

            if (LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.Weekcard))
            {
                isShow = isShow || LobbyModel.Instance.RedShowStatus[Btns.Weekcard];
            }

            ChaoZhi.transform.Find("TeXiao/TiShi").gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Same pattern for FreeGift: Tomorrow and Happy7 count only when both keys exist,
        /// MonthSignIn counts alone, and GoldPig's flag is not part of the group dot.
        /// </summary>
        public void FreeGiftChangeRedStatus()
        {
            bool isShow = false;
            if (LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.Tomorrow) && LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.Happy7))
            {
                isShow = LobbyModel.Instance.RedShowStatus[Btns.Tomorrow] || LobbyModel.Instance.RedShowStatus[Btns.Happy7];
            }
            if (LobbyModel.Instance.RedShowStatus.ContainsKey(Btns.MonthSignIn))
            {
                isShow = isShow || LobbyModel.Instance.RedShowStatus[Btns.MonthSignIn];
            }

            FreeGift.transform.Find("TeXiao/TiShi").gameObject.SetActive(isShow);
        }

        /// <summary>
        /// None of these handlers read their payload, so null is accepted. GetSwitchShow builds
        /// MoreGroup and runs SetMore before ProcessACTIconsShow refills the activity list, so that
        /// list is still empty when SetMore first shows group 0.
        /// </summary>
        private void FixBtnShow()
        {
            this.ChangeTomorrowShow(null);
			this.ChangeHappy7Show(null);
            ChangeFirstChargeGiftShow(null);
            this.ChangeFirstChargeBackShow(null);
            this.ChangePlayGiftShow(null);
            this.ChangeLuckBagShow(null);
            this.ChangeForgePaoShow(null);
            this.ChangeGuildShow(null);
            this.TouZiShow(null);
            this.DailyLiBaoShow(null);
            this.ChangeGoldPig(null);
            this.GetSwitchShow(null);
            ProcessACTIconsShow(null);
            ChangeContinuitySeven(null);
        }

        /// <summary>
        /// Copies every RedShowStatus entry that has a dot object here, then recomputes both group
        /// dots.
        /// </summary>
        private void FixRedShow()
        {
            foreach (KeyValuePair<Btns, bool> item in LobbyModel.Instance.RedShowStatus)
            {
                if (RedGameObject.ContainsKey(item.Key))
                {
                    RedGameObject[item.Key].SetActive(item.Value);
                }
            }
            FreeGiftChangeRedStatus();
            ChaoZhiChangeRedStatus();
        }

        /// <summary>
        /// Sets one dot if the key is known, then recomputes only the ChaoZhi group dot; FreeGift's
        /// is left as it was.
        /// </summary>
        public void SetRedShow(Btns btn, bool b)
        {
            if (RedGameObject.ContainsKey(btn))
            {
                RedGameObject[btn].SetActive(b);
            }
            //检测限时礼包是也是需要红点
            ChaoZhiChangeRedStatus();
        }

        /// <summary>
        /// With two groups, clicks move the index 0 to 1 to 2, and SetMore wraps 2 to 0, so each
        /// click swaps the shown group.
        /// </summary>
        public void OnMore(GameObject go)
        {
            CurrMoreGroup++;
            SetMore();
            ClickMonitor.recordClick(ClickMonitorType.gameHall_xiaLa);
        }

        /// <summary>
        /// Shows every button of the current group (honouring CanShowBtn), hides the rest, counts
        /// the visible ones for sizing, replays each one's TweenScale and swaps the arrow heights.
        /// It needs MoreGroup, so it can only run after GetMoreGroup.
        /// </summary>
        public void SetMore()
        {
            GameObject SecondBg = More.transform.Find("SecondBg").gameObject;
            // Wraps the index: with Length 2, a value of 2 becomes 0 and 1 stays 1.
            CurrMoreGroup = CurrMoreGroup < MoreGroup.Length ? CurrMoreGroup : CurrMoreGroup = 0;
            int count = 0;
            for (int i = 0; i < MoreGroup.Length; i++)
            {
                for (int j = 0; j < MoreGroup[i].Count; j++)
                {
                    if (i == CurrMoreGroup)
                    {
                        if (CanShowBtn.ContainsKey(MoreGroup[i][j]))
                        {
                            MoreGroup[i][j].SetActive(CanShowBtn[MoreGroup[i][j]]);
                        }
                        else
                        {
                            MoreGroup[i][j].SetActive(true);
                        }

                        if (MoreGroup[i][j].activeSelf)
                        {
                            count++;
                        }

                        // Service was counted above while active, so each branch that hides it
                        // takes one back off count; the share switch decides between Service and
                        // HongBaoShare.
                        if (MoreGroup[i][j] == Service)
                        {
                            if (SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.ShareStates) == false)
                            {
                                Service.transform.Find("Label").GetComponent<UILabel>().text = "客服";
                                HongBaoShare.SetActive(false);
                                if (isOpenChat() == false)
                                {
                                    Service.SetActive(false);
                                    count--;
                                }
                            }
                            else
                            {
                                Service.transform.Find("Label").GetComponent<UILabel>().text = "分享";
                                Service.SetActive(false);
                                count--;
                                HongBaoShare.SetActive(true);
                            }
                        }

                        TweenScale scale = MoreGroup[i][j].GetComponent<TweenScale>();
                        if (scale != null)
                        {
                            scale.ResetToBeginning();
                            scale.PlayForward();
                        }
                    }
                    else
                    {
                        MoreGroup[i][j].SetActive(false);
                    }
                }
            }

            TweenHeight openTweenHeight = open.GetComponent<TweenHeight>();
            TweenHeight closeTweenHeight = close.GetComponent<TweenHeight>();

            // Group 1, the settings list, unfolds SecondBg; e.g. 4 visible buttons give a height
            // of 100*3+130 = 430 over 0.1+0.05*4 = 0.3 s.
            if (CurrMoreGroup == 1)
            {
                TweenHeight param = SecondBg.GetComponent<TweenHeight>();
                param.from = 0;
                param.to = 100 * (count - 1) + 130;
                param.duration = (0.1f + (0.05f) * count);
                SecondBg.SetActive(true);
                param.ResetToBeginning();
                param.PlayForward();

                // The open arrow shrinks linearly while the close arrow grows with the saved
                // curve; bb then fixes which arrow stays active once the open tween finishes.
                openTweenHeight.from = 46;
                openTweenHeight.to = 0;
                openTweenHeight.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
                openTweenHeight.ResetToBeginning();
                openTweenHeight.PlayForward();
                EventDelegate.Add(openTweenHeight.onFinished, bb);

                close.SetActive(true);
                closeTweenHeight.from = 0;
                closeTweenHeight.to = 46;
                closeTweenHeight.animationCurve = moreAnimationCurve;
                closeTweenHeight.ResetToBeginning();
                closeTweenHeight.PlayForward();
            }
            else
            {
                // Any other group folds SecondBg away and reverses the arrows, with bb called when
                // the close tween finishes.
                SecondBg.SetActive(false);
                open.SetActive(true);
                openTweenHeight.from = 0;
                openTweenHeight.to = 46;
                openTweenHeight.animationCurve = moreAnimationCurve;
                openTweenHeight.ResetToBeginning();
                openTweenHeight.PlayForward();

                closeTweenHeight.from = 46;
                closeTweenHeight.to = 0;
                closeTweenHeight.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
                closeTweenHeight.ResetToBeginning();
                closeTweenHeight.PlayForward();
                EventDelegate.Add(closeTweenHeight.onFinished, bb);
            }
            // Buttons changed their active state, so the More grid is told to lay out again.
            More.transform.Find("Grid").gameObject.GetComponent<UIGrid>().repositionNow = true;
        }

        /// <summary>
        /// Tween-finished callback: open stays active unless group 1 is showing, and close only
        /// while it is.
        /// </summary>
        void bb()
        {
            open.SetActive(CurrMoreGroup != 1);
            close.SetActive(CurrMoreGroup == 1);
        }

        /// <summary>
        /// go is the TeXiao/Icon child, so parent.parent is FreeGift; an active SecondBg means the
        /// group is open, so the click closes it, and otherwise opens it.
        /// </summary>
        public void OnFreeGift(GameObject go)
        {
            GameObject SecondBg = go.transform.parent.parent.Find("SecondBg").gameObject;
            bool isOpen = !SecondBg.activeSelf;
            OnToggle(FreeGift, FreeGiftGroup, isOpen);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Gift);
        }

        public void OnChaoZhi(GameObject go)
        {
            GameObject SecondBg = go.transform.parent.parent.Find("SecondBg").gameObject;
            bool isOpen = !SecondBg.activeSelf;
            OnToggle(ChaoZhi, ChaoZhiGroup, isOpen);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_TeHui);
        }

        /// <summary>
        /// Collapses both groups; a group whose dictionary has no true entry also hides its parent
        /// button.
        /// </summary>
        public void HideAllWiget()
        {
            OnToggle(FreeGift, FreeGiftGroup, false);
            OnToggle(ChaoZhi, ChaoZhiGroup, false);
        }

        /// <summary>
        /// When isOpen, shows the true entries, reparents them under go and places them in a row;
        /// SecondBg is sized to fit and go is hidden when no entry is true. count grows for every
        /// true entry, open or not. Two true entries: the first at x 80 with no scale delay, the
        /// second at x 240 with 0.1 s, SecondBg width 160*2+70 = 390. Returns whether any entry was
        /// true; callers here ignore it.
        /// </summary>
        private bool OnToggle(GameObject go, Dictionary<GameObject, bool> dic, bool isOpen)
        {
            GameObject SecondBg = go.transform.Find("SecondBg").gameObject;


            int count = 0;

            foreach (KeyValuePair<GameObject, bool> item in dic)
            {
                bool canShow = isOpen && item.Value;

                item.Key.SetActive(canShow);
                if (canShow)
                {
                    TweenScale scale = item.Key.GetComponent<TweenScale>();
                    if (scale != null)
                    {
                        scale.delay = 0.1f * count;
                        scale.ResetToBeginning();
                        scale.PlayForward();
                    }

                    // Reparenting before setting localPosition makes the x offset relative to the
                    // group button; y keeps the child's current local y.
                    item.Key.transform.SetParent(go.transform);
                    item.Key.transform.localPosition = new Vector3(count * 160 + 80, item.Key.transform.localPosition.y);
                }

                if (item.Value)
                {
                    count++;
                }
            }

            SecondBg.GetComponent<UISprite>().width = 160 * count + 70;
            SecondBg.SetActive(isOpen);

            if (count == 0)
            {
                go.SetActive(false);
            }

            return count > 0;
        }

        private void ChangeTomorrowShow(object o)
        {
            // Any status other than 0 counts as visible.
            FreeGiftGroup[Tomorrow] = TomorrowGiftModel.Instance.status == 0 ? false : true;

            ChangeFreeGiftShow();
        }


        public void SetTomorrowTimes()
        {
            // Only status 2 shows the remaining time from TomorrowGiftModel.Instance.times; every
            // other status shows a zeroed timer.
            if (TomorrowGiftModel.Instance.status == 2)
            {
                Tomorrow.transform.Find("Timer").GetComponent<UILabel>().SetText(TimeUtil.seconds2FormatStr2(TomorrowGiftModel.Instance.times));
            }
            else
            {
                Tomorrow.transform.Find("Timer").GetComponent<UILabel>().SetText("00:00:00");
            }
        }

        private void ChangeHappy7Show(object o)
        {
			// Visible only when SevenDaysModel's states is exactly 1.
			FreeGiftGroup[Happy7] = SevenDaysModel.Instance.states==1;
			ChangeFreeGiftShow();
        }


        private void ChangeFirstChargeGiftShow(object o)
        {
            ChaoZhiGroup[FirstChargeGift] = FirstBuySpecialModel.Instance.ShowIcon == 1;
            ChangeChaoZhiShow();
        }

        /// <summary>
        /// The entry is true while rest seconds remain; in that case LobbyModel's Get and then Set
        /// first-buy recharge time calls run before the group is refreshed.
        /// </summary>
        private void ChangeFirstChargeBackShow(object o)
        {
            long restSeconds = FirstBuyRechargeModel.Instance.FirstBuyRechargeRestSeconds;

            ChaoZhiGroup[FirstChargeRecharge] = (restSeconds > 0);
            if (restSeconds > 0)
            {
                LobbyModel.Instance.GetFirstBuyRechargeTime();
                LobbyModel.Instance.SetFirstBuyRechargeTime();
            }

            ChangeChaoZhiShow();
        }

        public void SetFirstChargeTimes()
        {
            // Shows LobbyModel.Instance.FirstBuyRechargeTime formatted by
            // TimeUtil.seconds2FormatStr2.
            FirstChargeRecharge.transform.Find("Timer").GetComponent<UILabel>().SetText(TimeUtil.seconds2FormatStr2(LobbyModel.Instance.FirstBuyRechargeTime));
        }

        private void ChangePlayGiftShow(object o)
        {
            // Visible while fewer than three goods have been bought: 2 bought keeps it, 3 hides
            // it.
            ChaoZhiGroup[PlayGift] = HappyPlayBuyBagsModel.Instance.GetAlreadyBuyGoodsIds().Count < 3;

            ChangeChaoZhiShow();
        }


        private void ChangeLuckBagShow(object o)
        {
            // The LuckBag entry follows ZhiShengLiBaoCtrl rather than a lucky-bag model.
            ChaoZhiGroup[LuckBag] = ZhiShengLiBaoCtrl.Instance.IsHaveZhiShengPag();
            ChangeChaoZhiShow();
        }


        public void TouZiShow(object o)
        {
            // TouZiPlanModel's ShowIcon is used directly as a bool, unlike the integer checks in
            // the other handlers.
            ChaoZhiGroup[TouZiPlan] = TouZiPlanModel.Instance.ShowIcon;
            ChangeChaoZhiShow();
        }

        public void DailyLiBaoShow(object o)
        {
            // ShowIcon must equal 1; any other value hides the entry.
            ChaoZhiGroup[DailyLibao] = DailyLiBaoModel.Instance.ShowIcon == 1;
            ChangeChaoZhiShow();
        }

        /// <summary>
        /// Reapplies every switch-driven state: FriendlyMatch and Rank visibility, the
        /// Service/HongBaoShare swap, a fresh MoreGroup with SetMore, the More click and the
        /// YaoYiYao and MonthSignIn group entries. Each UserSwitchStatusByVip event therefore also
        /// lays the More area out again at the current group.
        /// </summary>
        public void GetSwitchShow(object o)
        {
            FriendlyMatch.SetActive(SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.FriendlyMatch));
                // The bottom grid is repositioned only when the button is visible; hiding it
                // triggers no relayout here.
                if (SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.FriendlyMatch))
                {
                    BottomButtonGrid.enabled = true;
                    BottomButtonGrid.repositionNow = true;
                }
            Rank.SetActive(SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.Ranking));

            // With the share switch on, HongBaoShare replaces Service; with it off, the Service
            // label is restored and HongBaoShare hidden.
            if (SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.ShareStates) == false)
            {
                Service.transform.Find("Label").GetComponent<UILabel>().text = "客服";
                HongBaoShare.SetActive(false);
            }
            else
            {
                Service.transform.Find("Label").GetComponent<UILabel>().text = "分享";
                Service.SetActive(false);
                HongBaoShare.SetActive(true);
            }
            Rank.transform.parent.GetComponent<UIGrid>().enabled = true;
            Rank.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            GetMoreGroup();
            SetMore();
            // Assignment, not +=, so repeated calls keep a single OnMore handler.
            UIEventListener.Get(More).onClick = OnMore;

            // YaoYiYao joins the ChaoZhi row only while its maximum buy count is above zero.
            ChaoZhiGroup[YaoYiYao] = ShakeYourPhoneModel.Instance.GetMaxBuyNum() > 0;
            ChangeChaoZhiShow();

            // MonthSignIn's FreeGift entry follows the MonthSignIn switch.
            FreeGiftGroup[MonthSignIn] = SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.MonthSignIn);
            ChangeFreeGiftShow();
        }

        /// <summary>
        /// MoreGroup[0] is lstActivityBtns itself, not a copy. ZhuXiao is suppressed through
        /// SetCanShowBtn unless Define.isShowZxBtn is "1"; MoreGroup is assigned first, so that
        /// call records the override and applies it only if ZhuXiao is in the current group.
        /// </summary>
        private void GetMoreGroup()
        {
            MoreGroup = new List<GameObject>[]
            {
                lstActivityBtns, new List<GameObject>()
                {
                    Set, Anno, ZhuXiao, Service, Exit,Share
                }
            };

            if (Define.isShowZxBtn != "1")
            {
                SetCanShowBtn(ZhuXiao, false);
            }
        }

        /// <summary>
        /// Shows each grid child whose ACTIconData type maps to a nonzero activity ID, stores that
        /// ID on the component for OpenActWindow, and rebuilds lstActivityBtns from the shown ones.
        /// Children without ACTIconData are left as they are and never listed.
        /// </summary>
        private void ProcessACTIconsShow(object o)
        {
            lstActivityBtns.Clear();
            foreach (Transform tm in ACTIconsBtnGrid.transform)
            {
                ACTIconData actData = tm.GetComponent<ACTIconData>();
                if (actData)
                {
                    // An ID of 0 hides the icon and keeps it out of the More list.
                    int actID = ActivityBaseModel.Instance.GetIdByType((int)actData.ActType);
                    actData.ActID = actID;

                    bool active = false;
                    if (actID == 0)
                    {
                        active = false;
                    }
                    else
                    {
                        active = true;
                    }
                    tm.gameObject.SetActive(active);

                    if (actData.ActType == ActivitiesType.DouEBa)
                    {
                        Debug.Log("doueba is show " + active);
                    }
                    if (active)
                    {
                        lstActivityBtns.Add(tm.gameObject);
                    }
                }
            }

            //刷新更多按钮
            ACTIconsBtnGrid.enabled = true;
        }

        //显示兑换动态引导设置是否显示兑换箭头标记
        public void ShowExchangeTip(object arg = null)
        {
            // Shows the arrow only while the stored state is 0 and records 1, so later events
            // leave the arrow alone.
            if (YStorage.GetInt(UserInfoModel.Instance.Id + "DouEBa") == 0)
            {
                Exchange.transform.Find("TipJianTou").gameObject.SetActive(true);
                YStorage.SetInt(UserInfoModel.Instance.Id + "DouEBa", 1);   //显示过了，设为1     
            }
        }

        //隐藏红点
        public void HideExchangeRedPoint()
        {
            // The dot hides on click; if the arrow state is 1 the arrow hides too and the state
            // moves to 2, after which neither ShowExchangeTip nor HideBagTip shows it again.
            Exchange.transform.Find("TiShi").gameObject.SetActive(false);
            if (YStorage.GetInt(UserInfoModel.Instance.Id + "DouEBa") == 1)
            {
                Exchange.transform.Find("TipJianTou").gameObject.SetActive(false);
                YStorage.SetInt(UserInfoModel.Instance.Id + "DouEBa", 2);

            }
            YStorage.SetInt(UserInfoModel.Instance.Id + "Duihuan", 1);   //已经点过兑换按钮
        }

        private void ProcessACTIconsOnClick()
        {
            // Binds only icons marked IsOpenActWindow; the others keep whatever handler they had.
            foreach (Transform tm in ACTIconsBtnGrid.transform)
            {
                ACTIconData actData = tm.GetComponent<ACTIconData>();
                if (actData && actData.IsOpenActWindow)
                {
                    UIEventListener.Get(tm.Find("Icon").gameObject).onClick = OpenActWindow;
                }
            }
        }

        private void OpenActWindow(GameObject go)
        {
            // go is the Icon child, so its parent is the grid child holding ACTIconData; the ID
            // used is whatever ProcessACTIconsShow stored last, 0 if the activity type was not
            // found.
            ACTIconData actData = go.transform.parent.GetComponent<ACTIconData>();
            if (actData)
            {
                int actID = actData.ActID;
                ActivityController.Instance.DoOpenActivityPanel(actID);
            }
        }

        public void SetLuckBagTimes()
        {
        }

        private void ChangeForgePaoShow(object o)
        {
            // Shown only once UserMoreInfo exists and its CurMultiple is at least 1000; e.g. 999
            // hides the button.
            if (UserInfoMoreModel.Instance.UserMoreInfo != null && UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple >= 1000)
            {
                ForgePao.SetActive(true);
                BottomButtonGrid.enabled = true;
                BottomButtonGrid.repositionNow = true;
            }
            else
            {
                ForgePao.SetActive(false);
            }
        }

        public void ChangeMonthSignIn(object _data)
        {
        }

        public void ChangeGuildShow(object _data)
        {
            // When ProductSetting.cpsId is 1072 the guild button stays hidden whatever the guild
            // config says.
            if (ProductSetting.cpsId == 1072)
            {
                BtnGuild.SetActive(false);
            }
            else
            {
                BtnGuild.SetActive(GuildModel.Instance.guildConfigRep.ShowIcon);
            }
        }

        public void ChangeContinuitySeven(object _data)
        {
            Debug.Log("---------------------------ChangeContinuitySeven----------------isOpenActivity --> -----------" + TelephoneBillActivityCtrl.Instance.isOpenActivity);
            // Shows the button from TelephoneBillActivityCtrl's flag and writes RewardHFNum into
            // the label between its fixed prefix and suffix.
            ContinuitySeven.SetActive(TelephoneBillActivityCtrl.Instance.isOpenActivity);
            ContinuitySeven.transform.Find("Label").GetComponent<UILabel>().text = "白送" + TelephoneBillActivityCtrl.Instance.RewardHFNum + "元";
        }

        public void ChaneSeaGodActivity(object _data)
        {
            SeaGoldActivity.SetActive(SeaGoldActivityCtrl.Instance.isOpenSeaGold);
        }


        /// <summary>
        /// Shows FreeGift when any entry is true; it only toggles the parent and neither lays out
        /// nor shows the children.
        /// </summary>
        private void ChangeFreeGiftShow()
        {
            bool b = false;
            foreach (KeyValuePair<GameObject, bool> item in FreeGiftGroup)
            {
                if (item.Value)
                {
                    b = true;
                    break;
                }
            }

            FreeGift.SetActive(b);
        }

        private void ChangeChaoZhiShow()
        {
            bool b = false;
            foreach (KeyValuePair<GameObject, bool> item in ChaoZhiGroup)
            {
                if (item.Value)
                {
                    b = true;
                    break;
                }
            }
            // Unity's overloaded bool check skips an unassigned or destroyed ChaoZhi.
            if (ChaoZhi)
            {
                ChaoZhi.SetActive(b);
            }
        }

        /// <summary>
        /// Records the override and applies it at once unless the button sits in a More group that
        /// is not shown; SetMore then applies it when that group comes up. Before MoreGroup exists
        /// the override is applied directly.
        /// </summary>
        public void SetCanShowBtn(GameObject go, bool b)
        {
            CanShowBtn[go] = b;
            bool isHave = false;
            bool isCurrGro = false;
            if (MoreGroup == null)
            {
                go.SetActive(b);
                return;
            }
            for (int i = 0; i < MoreGroup.Length; i++)
            {
                for (int j = 0; j < MoreGroup[i].Count; j++)
                {
                    if (MoreGroup[i][j] == go)
                    {
                        isHave = true;
                        if (i == CurrMoreGroup)
                        {
                            isCurrGro = true;
                        }
                    }
                }
            }

            if (isHave)
            {
                if (isCurrGro)
                {
                    go.SetActive(b);
                }
            }
            else
            {
                go.SetActive(b);
            }
        }

		public void ChangeGoldPig(object _data)
		{
			// Only refreshes the coin count text, via NumberUtil.ToWan with 1 as its second
			// argument; GoldPig's visibility comes from its FreeGiftGroup entry.
			GoldPig.transform.Find("count").GetComponent<UILabel>().text = NumberUtil.ToWan(GoldPigModel.Instance.goldCount, 1);
		}

        /// <summary>
        /// During the newbie guide the payload is ignored and only the exchange-arrow logic runs.
        /// Otherwise _data must be an int[] of item id then count, which become the two arguments
        /// of message 15000042 in the order count, item name; e.g. {id, 5} gives "5" and that
        /// item's name.
        /// </summary>
        public void ChangeBagTip(object _data)
        {
            if (NewbieGuide.GetNewbieState())
            {
                ShowExchangeTip();
                return;
            }
            int[] arr = (int[])_data;
            int id = arr[0];
            int num = arr[1];
            string itemName = CfgModel.Instance.GetCfgItem(id).ItemName;
            Bag.transform.Find("TipJianTou/Label").GetComponent<UILabel>().text = CfgModel.Instance.GetErrMsg(15000042, new string[] { num + "", itemName });

            // The bag arrow takes over from the exchange arrow, which is hidden.
            Bag.transform.Find("TipJianTou").gameObject.SetActive(true);
            Exchange.transform.Find("TipJianTou").gameObject.SetActive(false);
        }

        /// <summary>
        /// After 0.1 s hides the bag arrow and hands back to the exchange arrow: ShowExchangeTip
        /// moves a stored 0 to 1, a stored 1 shows the arrow, and 2 leaves it hidden.
        /// </summary>
        IEnumerator HideBagTip()
        {
            yield return new WaitForSeconds(0.1f);
            Bag.transform.Find("TipJianTou").gameObject.SetActive(false);
            ShowExchangeTip();
            if (YStorage.GetInt(UserInfoModel.Instance.Id + "DouEBa") == 1)
            {
                Exchange.transform.Find("TipJianTou").gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Invoke finds PlayBottomTween by name, so renaming that method silently stops the tweens
        /// from playing after the 1.2 s delay.
        /// </summary>
        private void IOSTweenInit()
        {
            BottomTween.transform.localPosition = this.BottomTween.from;
            LeftTween.transform.localPosition = this.LeftTween.from;
            RightTween.transform.localPosition = this.RightTween.from;
            StartGameTween.transform.localPosition = this.StartGameTween.from;
            TopTween.transform.localPosition = this.TopTween.from;
            Invoke("PlayBottomTween", 1.2f);
        }
        private void PlayBottomTween()
        {
            BottomTween.PlayForward();
            LeftTween.PlayForward();
            RightTween.PlayForward();
            StartGameTween.PlayForward();
            TopTween.PlayForward();
        }
        public void OnRank(GameObject go)
        {
            // Opens the normal rank and plays RankScale backward to close the choice panel.
            LobbyController.Instance.OnRank(go);
            RankScale.PlayReverse();
        }

        public void OnShowRankPanel(GameObject obj)
        {
            // With no GiantShark activity ID (0) there is nothing to choose, so the normal rank
            // opens directly; otherwise the choice panel scales in.
            if (ActivityBaseModel.Instance.GetIdByType((int)ActivitiesType.GiantShark) == 0)
            {
                OnRank(obj);
            }
            else
            {
                RankScale.ResetToBeginning();
                RankScale.PlayForward();
            }
        }

        public void OnGiantSharkRank(GameObject obj)
        {
            LobbyController.Instance.OnGiantSharkRank(obj);
            RankScale.PlayReverse();
        }

        public void OnRankPanelBgBoxClick(GameObject obj)
        {
            RankScale.PlayReverse();
        }

        /// <summary>
        /// Removes each listener Start added, with the same handler it was added with.
        /// </summary>
        void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.TomorrowGiftStatusChange, this.ChangeTomorrowShow);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.Happy7GiftStatusChange, ChangeHappy7Show);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.FirstChargeGiftStatusChange, this.ChangeFirstChargeGiftShow);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.PlayGiftStatusChange, this.ChangePlayGiftShow);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.LuckyBagStatusChange, this.ChangeLuckBagShow);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.FirstChargeBackStatusChange, this.ChangeFirstChargeBackShow);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.ForgePaoStatusChange, ChangeForgePaoShow);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.GuildStatusChange, this.ChangeGuildShow);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.GoldPig, ChangeGoldPig);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.BagTip, ChangeBagTip);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.DuiHuanJianTou, ShowExchangeTip);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.TouZiStatusChange, this.TouZiShow);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.DailyLibaoStatusChange, DailyLiBaoShow);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UserSwitchStatusByVip, GetSwitchShow);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.ActivityCollect, ProcessACTIconsShow);

            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.ShareReadDotStatusChange, ShareRedDotStatusChange);

			MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.ContinuitySevenStatusChange, ChangeContinuitySeven);


            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.SeaGodActivityRedDotChange, ChaneSeaGodActivity);

        }
    }
}
