/*
 * Runs a lobby menu bar built from NGUI buttons. Start wires click, press and hover handlers,
 * sends the first status requests, and sets initial visibility from the channel ID returned by
 * SdkOthers.getCpsID. Update then polls static flags and singletons every frame. It compares each
 * value with a cached boolean and only touches the UI (red dots, sprites, button visibility) when
 * the value changes. Every tenth frame it refreshes two countdown labels. Click handlers open
 * windows or send requests, and many also report the click through UserCommitBtn.CommitCheckBtn.
 * Coroutines delay showing, hiding and collider re-enabling so the "more" panel opens and closes
 * in timed steps.
 */
using UnityEngine;
using SdkConnect;
using System.Collections.Generic;
using SOLMEREN.Activity;
using DevelopEngine;
using System.Collections;
using Demo.Buyu.View;
using Demo.Common.Controller;
using Demo.Common.Guild;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.MailBox;

namespace Demo.Common.View
{
    /// <summary>
    /// Every public GameObject below must be assigned in the scene, because Start dereferences each
    /// one without a null check.
    /// </summary>
    public class FunctionMenu : MonoBehaviour
    {

        /// <summary>
        /// The initial value only lasts until Start runs; Start overwrites it with the bag button's
        /// world position multiplied by 540.
        /// </summary>
        public static Vector3 BagIconPosition = new Vector3(-530f, -450f);//背包未展开时的坐标
        public GameObject ButtonVipDesc;
        public GameObject ButtonFriendAndChat;
        public GameObject ButtonGuild;
        public GameObject ButtonYueKa;
        public GameObject ButtonQiRiKuangHuan;
        public GameObject ButtonQQlanzuan;
        public GameObject ButtonQQhuangzuan;
        public GameObject ButtonShouChong;
        public GameObject ButtonEverydayMall;
        public GameObject ButtonKeFu;
        public GameObject ButtonCdkey;
        public GameObject ButtonSeting;
        public GameObject ButtonMore;
        public GameObject ButtonActive;
        public GameObject ButtonFestivalActivity;
        public GameObject ButtonMail;
        public GameObject ButtonBag;
        public GameObject ButtonRank;//兑换排行
        public GameObject ButtonDuiHuan;//兑换商城
        public GameObject ButtonTask;//日常任务
        public GameObject ButtonChouJiang;//天天抽奖
        public GameObject ButtonForgePao;//炮倍打造
        public GameObject ButtonStartGame;//快速开始
        public GameObject ButtonSign;
        public GameObject ButtonShare;
        public GameObject ButtonLuckyBag;
        public GameObject ButtonYYLobby;
        public GameObject ButtonYYWeChat;
        public GameObject ButtonYYGift;
        public GameObject ButtonChongZhiTuanGou;//拼团购买
        public GameObject ButtonShouChongTeHui;//首充特惠
        public GameObject ButtonHuiMeiLiBao;//会美礼包
        public GameObject ButtonFirstBuy;//大富翁礼包
        public GameObject ButtonTeHuiLiBao;//v2礼包
        public GameObject ButtonNoobLiBao;//新手礼包

        /// <summary>
        /// Cached copies of outside state. Update compares each one with its source and refreshes
        /// the matching button only when they differ, so the UI work is done once per change rather
        /// than every frame.
        /// </summary>
        private bool alertFriendChat;
        private bool alertMail;
        private bool alertBag;
        private bool alertYueKa;
        private bool alertShouChong;
        private bool showEverydayMall = false;
        private bool alertEverydayMall = true;
        private bool alertQiRiKuangHuan;
        private bool alertTask;
        private bool alertActive;
        private bool alertLanZuan;
        private bool alertGuild;
        private bool isLanZuan;
        private bool alertHuangZuan;
        private bool isHuangZuan;
        /// <summary>
        /// Starts true, so the first Update that finds the forge materials insufficient flips it to
        /// false and hides the red dot. If materials are already sufficient, no change is seen and
        /// the red dot keeps its scene state.
        /// </summary>
        private bool alertForgePao = true;
        private bool showButtonForgePao = false;
        private bool showButtonQQlanzuan = false;
        /// <summary>
        /// Set once in Start from the channel ID. Update copies each Tmp flag into its showButton
        /// partner and calls SetActive. Because the partners start false, that happens on the first
        /// frame only when the Tmp flag is true.
        /// </summary>
        private bool showButtonQQlanzuanTmp = false;
        private bool showButtonQQhuangzuan = false;
        private bool showButtonQQhuangzuanTmp = false;
        /// <summary>
        /// Starts true, so the Share slot is hidden on the first frame only if Window_Share.canShow
        /// is false at that point.
        /// </summary>
        private bool showButtonShare = true;
        private bool showButtonLuckyBag = false;
        /// <summary>
        /// Starts true, so the YY gift slot changes only once the status flag differs from true.
        /// For a channel other than the one Start shows it for, the slot stays hidden until the
        /// status goes false and then true again.
        /// </summary>
        private bool showYYGift = true;
        private bool showGuild = true;

        /// <summary>
        /// Last red-dot states that were pushed to the screen. The noob and TeHui entries are
        /// flipped rather than assigned, which is correct only because the flip happens exactly
        /// when the stored value differs from the new one.
        /// </summary>
        private bool lastShowTaskRedDot = false;
        private bool lastShowActivityRedDot = false;
        private bool lastNoobLiBaoRedDot = false;
        private bool lastTeHuiLiBaoRedDot = false;

        //七日狂欢
        private int QiRiKuangHuanRemainDays = 0; //剩余天数

        /// <summary>
        /// Frame counter that throttles the countdown refresh to one frame in ten.
        /// </summary>
        private int frame = 0;
        /// <summary>
        /// Whether the Setting/KeFu group is currently expanded. onMore reads it to choose a
        /// direction and then inverts it.
        /// </summary>
        private bool isOpenMore = false;
        /// <summary>
        /// Cached forge config for the current cannon multiple. Update fetches it again only when
        /// its Pre field no longer matches UserInfo.MyCurrentMaxPaoBeishu.
        /// </summary>
        private CannonMultiple1000 NextCannonMultiple = new CannonMultiple1000();
        /// <summary>
        /// Update mirrors this static flag into alertActive and the "Sprite" child of ButtonActive.
        /// </summary>
        public static bool showActiveAlert = false;
        /// <summary>
        /// Set to true by OnButtonShouChongTeHui just before it sends the seven-day first-charge
        /// info request.
        /// </summary>
        public static bool NeedTehuiShow = false;

        private Dictionary<GameObject, Vector3> rawPosition = new Dictionary<GameObject, Vector3>();

        /// <summary>
        /// Start must run before any Update work that uses the YY slots or QQ flags. It clears the
        /// daily-task lists, sends four status requests, and sets channel-based visibility.
        /// </summary>
        void Start()
        {
            // Converts the bag button's world position into the scaled value stored in the static
            // BagIconPosition.
            BagIconPosition = ButtonBag.transform.position * 540;
            UIEventListener.Get(ButtonVipDesc).onClick = onVipDesc;
            UIEventListener.Get(ButtonFriendAndChat).onClick = onFriendAndChat;
            UIEventListener.Get(ButtonGuild).onClick = onGuild;
            UIEventListener.Get(ButtonYueKa).onClick = onYueKa;
            UIEventListener.Get(ButtonQiRiKuangHuan).onClick = onQiRiKuangHuan;
            UIEventListener.Get(ButtonQQlanzuan).onClick = onQQlanzuan;
            UIEventListener.Get(ButtonQQhuangzuan).onClick = onQQhuangzuan;
            // NGUI's UIEventListener delegates are assigned with =, so a button holds one hover
            // handler. The two QQ buttons are left out of the scaling hover list below, so they
            // keep the tips handler.
            UIEventListener.Get(ButtonQQlanzuan).onHover = onHoverShowTips;
            UIEventListener.Get(ButtonQQhuangzuan).onHover = onHoverShowTips;
            UIEventListener.Get(ButtonShouChong).onClick = onShouChong;
            UIEventListener.Get(ButtonEverydayMall).onClick = onTeHuiMall;
            UIEventListener.Get(ButtonKeFu).onClick = onKeFu;
            UIEventListener.Get(ButtonCdkey).onClick = onCdkey;
            UIEventListener.Get(ButtonSeting).onClick = onSeting;
            UIEventListener.Get(ButtonMore).onClick = onMore;
            UIEventListener.Get(ButtonActive).onClick = onActive;
            UIEventListener.Get(ButtonFestivalActivity).onClick = onFestivalActivity;
            UIEventListener.Get(ButtonMail).onClick = onMail;
            UIEventListener.Get(ButtonBag).onClick = onBag;
            UIEventListener.Get(ButtonRank).onClick = onRank;
            UIEventListener.Get(ButtonDuiHuan).onClick = onDuiHuan;
            UIEventListener.Get(ButtonTask).onClick = onTask;
            UIEventListener.Get(ButtonChouJiang).onClick = onChouJiang;
            UIEventListener.Get(ButtonForgePao).onClick = onForgePao;
            UIEventListener.Get(ButtonSign).onClick = onSign;
            UIEventListener.Get(ButtonShare).onClick = onShare;
            UIEventListener.Get(ButtonLuckyBag).onClick = onLuckyBag;
            UIEventListener.Get(ButtonYYLobby).onClick = onYYLobby;
            UIEventListener.Get(ButtonYYWeChat).onClick = onYYWeChat;
            UIEventListener.Get(ButtonYYGift).onClick = onYYGift;
            UIEventListener.Get(ButtonStartGame).onClick = onStartGame;
            UIEventListener.Get(ButtonShouChongTeHui).onClick = OnButtonShouChongTeHui;
            UIEventListener.Get(ButtonChongZhiTuanGou).onClick = OnButton_ChongZhiTuanGou;
            UIEventListener.Get(ButtonHuiMeiLiBao).onClick = OnButtonButtonHuiMeiLiBao;
            UIEventListener.Get(ButtonFirstBuy).onClick = OnButtonFirstBuy;

            // Press and hover scaling are wired to most buttons. FriendAndChat, Guild, the QQ
            // buttons, ShouChong, EverydayMall, More and StartGame are excluded. TeHuiLiBao and
            // NoobLiBao get scaling but no click handler in this class.
            UIEventListener.Get(ButtonFirstBuy).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonHuiMeiLiBao).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonTeHuiLiBao).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonNoobLiBao).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonVipDesc).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonYueKa).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonQiRiKuangHuan).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonKeFu).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonCdkey).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonSeting).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonActive).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonFestivalActivity).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonMail).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonBag).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonRank).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonDuiHuan).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonTask).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonChouJiang).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonForgePao).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonSign).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonShare).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonLuckyBag).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonYYLobby).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonYYWeChat).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonYYGift).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonChongZhiTuanGou).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(ButtonShouChongTeHui).onPress = onPressShowXiaoGuo;

            UIEventListener.Get(ButtonFirstBuy).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonHuiMeiLiBao).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonTeHuiLiBao).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonNoobLiBao).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonVipDesc).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonYueKa).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonQiRiKuangHuan).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonKeFu).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonCdkey).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonSeting).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonActive).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonFestivalActivity).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonMail).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonBag).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonRank).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonDuiHuan).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonTask).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonChouJiang).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonForgePao).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonSign).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonShare).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonLuckyBag).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonYYLobby).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonYYWeChat).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonYYGift).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonChongZhiTuanGou).onHover = onHoverShowXiaoGuo;
            UIEventListener.Get(ButtonShouChongTeHui).onHover = onHoverShowXiaoGuo;

            // The task lists are replaced with empty lists before the task-config request goes
            // out.
            Window_TaskMeiRiData.CurrentTask = new List<DailyTaskConfig>();
            Window_TaskMeiRiData.DaBaoXiangConfig = new List<CommonItemNum>();

            PackSender.Send_CMD_TASK_CONFIG_FINISHALL_REQ();
            PackSender.Send_CMD_MULTIPLE_7DAYS_CONFIG_REQ();
            PackSender.Send_CMD_FESTIVAL_STATUS_REQ();
            PackSender.Send_CMD_SHARE_STATUS_REQ();

            // Only these exact channel IDs turn on the matching QQ button; the value is applied
            // later by Update.
            showButtonQQlanzuanTmp = SdkOthers.getCpsID() == 22;
            showButtonQQhuangzuanTmp = SdkOthers.getCpsID() == 24;


            // Cdkey, ShouChong and EverydayMall are always hidden at start, and nothing in this
            // class shows them again.
            ButtonCdkey.SetActive(false);
            ButtonShouChong.SetActive(false);
            ButtonEverydayMall.SetActive(false);
            // The YY buttons are toggled through their parent slot objects, so the whole slot
            // appears or disappears together.
            if (SdkOthers.getCpsID() == 86)
            {
                ButtonYYLobby.transform.parent.gameObject.SetActive(true);
                ButtonYYWeChat.transform.parent.gameObject.SetActive(true);
                ButtonYYGift.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                ButtonYYLobby.transform.parent.gameObject.SetActive(false);
                ButtonYYWeChat.transform.parent.gameObject.SetActive(false);
                ButtonYYGift.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the child "Tips" while the pointer hovers and hides it on exit. Find throws a
        /// NullReferenceException if the child is missing.
        /// </summary>
        private void onHoverShowTips(GameObject go, bool state)
        {
            if (state == true)
            {
                go.transform.Find("Tips").gameObject.SetActive(true);
            }
            else
            {
                go.transform.Find("Tips").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Polls shared state every frame with a compare-then-update pattern. The cached field is
        /// written before the doAlert helper is called, because each helper reads that field.
        /// </summary>
        void Update()
        {
            if (MailBoxModel.hasNewMail != alertMail)
            {
                alertMail = MailBoxModel.hasNewMail;
                doAlertMail();
            }

            if (Window_Bag.HasNewBagItem != alertBag)
            {
                alertBag = Window_Bag.HasNewBagItem;
                doAlertBag();
            }

            if (alertActive != showActiveAlert)
            {
                alertActive = showActiveAlert;
                doAlertActive();
            }

            if (showButtonLuckyBag != Window_bydjsLuckyBagPanel.isShow)
            {
            }


            if (alertQiRiKuangHuan != Window_NoviceSevenDayPanel.hasNew)
            {
                alertQiRiKuangHuan = Window_NoviceSevenDayPanel.hasNew;
                doAlertQiRiKuangHuan();
            }

            if (showButtonQQlanzuan != showButtonQQlanzuanTmp)
            {
                showButtonQQlanzuan = showButtonQQlanzuanTmp;
                ButtonQQlanzuan.SetActive(showButtonQQlanzuan);
            }

            if (showButtonQQhuangzuan != showButtonQQhuangzuanTmp)
            {
                showButtonQQhuangzuan = showButtonQQhuangzuanTmp;
                ButtonQQhuangzuan.SetActive(showButtonQQhuangzuan);
            }

            if (showButtonShare != Window_Share.canShow)
            {
                showButtonShare = Window_Share.canShow;
                ButtonShare.transform.parent.gameObject.SetActive(showButtonShare);
            }

            // The status is read from a static on the YY special-icon reply handler; a change
            // toggles the parent slot.
            if (showYYGift != Handle_CMD_YY_SPECIALICON_STATUS_REP.status)
            {
                showYYGift = Handle_CMD_YY_SPECIALICON_STATUS_REP.status;
                ButtonYYGift.transform.parent.gameObject.SetActive(showYYGift);
            }

            // The guild button's visibility and its red dot come from two separate GuildModel
            // fields and are tracked independently.
            if (showGuild != MonoSingleton<GuildModel>.Instance.guildConfigRep.showIcon)
            {
                showGuild = MonoSingleton<GuildModel>.Instance.guildConfigRep.showIcon;
                ButtonGuild.SetActive(showGuild);
            }

            if (alertGuild != MonoSingleton<GuildModel>.Instance.HasNewApply)
            {
                alertGuild = MonoSingleton<GuildModel>.Instance.HasNewApply;
                ButtonGuild.transform.Find("icon_tishi").gameObject.SetActive(alertGuild);
            }

            // isLanZuan is only consulted in the hasReward block below. A change in it alone does
            // not refresh the sprite until hasReward changes.
            if (isLanZuan != QQlanzuan.isLanzuan)
            {
                isLanZuan = QQlanzuan.isLanzuan;
            }

            // showRedDot() is evaluated up to three times when the value changes; all three calls
            // must agree for the cache to match the screen.
            if (lastShowTaskRedDot != Singleton<TaskModel>.Instance.showRedDot())
            {
                lastShowTaskRedDot = Singleton<TaskModel>.Instance.showRedDot();
                ButtonTask.transform.Find("icon_tishi").gameObject.SetActive(Singleton<TaskModel>.Instance.showRedDot());
            }

            // The noob red dot shows when the noob big icon is visible and either the seven-day
            // panel has news or the tomorrow-reward NextSecond is below 1. For example,
            // IsBigIconShow true, hasNew false and NextSecond 0 gives true; if the stored value
            // was false, it flips to true and the "Sprite" child is shown.
            if (lastNoobLiBaoRedDot != (ProcMenuListBg_NoobIcon.Instance.IsBigIconShow && (alertQiRiKuangHuan || Window_TomorrowReward.configs.NextSecond < 1)))
            {
                lastNoobLiBaoRedDot = !lastNoobLiBaoRedDot;
                ButtonNoobLiBao.transform.Find("Sprite").gameObject.SetActive(lastNoobLiBaoRedDot);
            }

            // Operator precedence groups this as (IsBigIconShow and remainSecTime is -1 or 0) or
            // HuiMeiLiBao active or LuckyBag active or FirstBuy active. Any active one of those
            // three buttons lights the TeHui dot even when the big icon is hidden.
            if (lastTeHuiLiBaoRedDot != (ProcMenuListBg_TeHuiIcon.Instance.IsBigIconShow && (MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime == -1 || MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime == 0) || ButtonHuiMeiLiBao.activeSelf || ButtonLuckyBag.activeSelf || ButtonFirstBuy.activeSelf))
            {
                lastTeHuiLiBaoRedDot = !lastTeHuiLiBaoRedDot;
                ButtonTeHuiLiBao.transform.Find("Sprite").gameObject.SetActive(lastTeHuiLiBaoRedDot);
            }

            if (lastShowActivityRedDot != Singleton<ActivityBaseModel>.Instance.CanShowRedDotOutside())
            {
                lastShowActivityRedDot = Singleton<ActivityBaseModel>.Instance.CanShowRedDotOutside();
                ButtonFestivalActivity.transform.Find("icon_tishi").gameObject.SetActive(lastShowActivityRedDot);
            }

            // The blue-diamond button uses one sprite with red dot and effect when a reward is
            // pending. It uses a second sprite with both off when the player already has the
            // status, and otherwise the first sprite with both off.
            if (alertLanZuan != QQlanzuan.hasReward)
            {
                alertLanZuan = QQlanzuan.hasReward;
                if (alertLanZuan == true)
                {
                    ButtonQQlanzuan.GetComponent<UISprite>().spriteName = "anniu-lanzuantequankaitongqian";
                    ButtonQQlanzuan.transform.Find("icon_tishi").gameObject.SetActive(true);
                    ButtonQQlanzuan.transform.Find("Xiaoguo").gameObject.SetActive(true);
                }
                else
                {
                    if (isLanZuan == true)
                    {
                        ButtonQQlanzuan.GetComponent<UISprite>().spriteName = "anniu-lanzuantequankaitonghou";
                        ButtonQQlanzuan.transform.Find("icon_tishi").gameObject.SetActive(false);
                        ButtonQQlanzuan.transform.Find("Xiaoguo").gameObject.SetActive(false);
                    }
                    else
                    {
                        ButtonQQlanzuan.GetComponent<UISprite>().spriteName = "anniu-lanzuantequankaitongqian";
                        ButtonQQlanzuan.transform.Find("icon_tishi").gameObject.SetActive(false);
                        ButtonQQlanzuan.transform.Find("Xiaoguo").gameObject.SetActive(false);
                    }
                }

            }

            if (isHuangZuan != QQhuangzuan.isHuangZuan)
            {
                isHuangZuan = QQhuangzuan.isHuangZuan;
            }

            // Mirrors the blue-diamond block for the yellow-diamond button, using its own sprite
            // pair and its own cached flags.
            if (alertHuangZuan != QQhuangzuan.hasReward)
            {
                alertHuangZuan = QQhuangzuan.hasReward;
                if (alertHuangZuan == true)
                {
                    ButtonQQhuangzuan.GetComponent<UISprite>().spriteName = "anniu-huangzuantequanweichongzhi";
                    ButtonQQhuangzuan.transform.Find("icon_tishi").gameObject.SetActive(true);
                    ButtonQQhuangzuan.transform.Find("Xiaoguo").gameObject.SetActive(true);
                }
                else
                {
                    if (isHuangZuan == true)
                    {
                        ButtonQQhuangzuan.GetComponent<UISprite>().spriteName = "anniu-huangzuantequanyichongzhi";
                        ButtonQQhuangzuan.transform.Find("icon_tishi").gameObject.SetActive(false);
                        ButtonQQhuangzuan.transform.Find("Xiaoguo").gameObject.SetActive(false);
                    }
                    else
                    {
                        ButtonQQhuangzuan.GetComponent<UISprite>().spriteName = "anniu-huangzuantequanweichongzhi";
                        ButtonQQhuangzuan.transform.Find("icon_tishi").gameObject.SetActive(false);
                        ButtonQQhuangzuan.transform.Find("Xiaoguo").gameObject.SetActive(false);
                    }
                }
            }

            // Forge logic needs a logged-in role, because the storage key below is built from
            // UserInfo.Role.Id.
            if (UserInfo.Role != null)
            {
                // The forge slot is hidden first and then shown by one of two paths. The first
                // time a role reaches multiple 1000, the drop animation plays, the stored per-role
                // flag is set to 1, and the slot appears in kaiqidonghuaCallback. Later crossings
                // show it directly. Falling below 1000 leaves it hidden.
                if (showButtonForgePao != (UserInfo.MyCurrentMaxPaoBeishu >= 1000))
                {
                    showButtonForgePao = UserInfo.MyCurrentMaxPaoBeishu >= 1000;
                    ButtonForgePao.transform.parent.gameObject.SetActive(false);
                    if (showButtonForgePao)
                    {
                        if (LocalStorage.GetInt("_DuanZao_KaiQi_DongHua_" + UserInfo.Role.Id) != 1)
                        {
                            ItemDrops.DuanZaoDrops(kaiqidonghuaCallback);
                            LocalStorage.SetInt("_DuanZao_KaiQi_DongHua_" + UserInfo.Role.Id, 1);
                        }
                        else
                        {
                            ButtonForgePao.transform.parent.gameObject.SetActive(showButtonForgePao);
                        }
                    }
                }

                // Checks whether every material for the next forge step is owned. For example,
                // NeedCaiLiao parsing to items A×5 and B×2 with 5 A and 1 B owned gives isEnough
                // false. A config whose Multiple is not positive also counts as not enough.
                if (UserInfo.MyCurrentMaxPaoBeishu >= 1000)
                {
                    if (NextCannonMultiple.Pre != UserInfo.MyCurrentMaxPaoBeishu)
                    {
                        NextCannonMultiple = Window_ForgePao.GetCurrentConfig();
                    }

                    bool isEnough = true;
                    if (NextCannonMultiple.Multiple > 0)
                    {
                        List<CommonItemNum> arr = ArrayUtil.GetItemList(NextCannonMultiple.NeedCaiLiao);
                        for (int i = 0; i < arr.Count; i++)
                        {
                            if (UserItems.GetCountById(arr[i].itemId) < arr[i].itemNum)
                            {
                                isEnough = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        isEnough = false;
                    }

                    if (isEnough != alertForgePao)
                    {
                        alertForgePao = isEnough;
                        doAlertForgePao();
                    }

                }
            }
            // The two countdown labels change at most once per second, so refreshing every tenth
            // frame keeps them current at lower cost.
            frame++;
            if (frame % 10 == 0)
            {
                showLuckyBagTime();

                showFirstChargeBackTime();
            }
            // DateTime ticks are 100-nanosecond units, compared here with the group-pay start and
            // end values. The slot is shown only while now lies inside that inclusive window, and
            // SetActive is called every frame either way.
            if (System.DateTime.Now.Ticks >= MonoSingleton<GroupPayData>.Instance.startRemaining && System.DateTime.Now.Ticks <= MonoSingleton<GroupPayData>.Instance.timeRemaining)
                ButtonChongZhiTuanGou.transform.parent.gameObject.SetActive(true);
            else
                ButtonChongZhiTuanGou.transform.parent.gameObject.SetActive(false);

            // The first-charge special-offer "Sprite" child is shown when remainSecTime is -1 or
            // 0, and hidden for any other value.
            if (MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime == -1 || MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime == 0)
            {
                Global.FindChild(ButtonShouChongTeHui.transform, "Sprite").SetActive(true);
            }
            else
            {
                Global.FindChild(ButtonShouChongTeHui.transform, "Sprite").SetActive(false);
            }

            // On Android and iOS this stays true on every frame a finger is down. On other
            // platforms it is true only on the frame the left button goes down.
            bool firstPoint = false;
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                firstPoint = Input.touchCount > 0 ? true : false;
            else
                firstPoint = Input.GetMouseButtonDown(0);

            // While either expandable icon list is enabled, a touch that hits one of the three
            // named colliders runs each enabled list's PT.Play(false) once. Clearing IsFirstPoint
            // stops it repeating until that flag is set again.
            if (ProcMenuListBg_NoobIcon.Instance.Enabled || ProcMenuListBg_TeHuiIcon.Instance.Enabled)
            {
                if (firstPoint == true)
                {
                    // The ray is cast from the UI camera at that scene path and uses
                    // Input.mousePosition on every platform. GameObject.Find runs on each such
                    // frame.
                    Ray ray = GameObject.Find("UI Root/Resolution/Camera").GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.transform.gameObject.name == "RaycastHitMy1" || hit.transform.gameObject.name == "RaycastHitMy2" || hit.transform.gameObject.name == "RaycastHitMy3")
                        {
                            if (ProcMenuListBg_TeHuiIcon.Instance.Enabled && ProcMenuListBg_TeHuiIcon.Instance.IsFirstPoint == true)
                            {
                                ProcMenuListBg_TeHuiIcon.Instance.IsFirstPoint = false;
                                ProcMenuListBg_TeHuiIcon.Instance.PT.Play(false);
                            }

                            if (ProcMenuListBg_NoobIcon.Instance.Enabled && ProcMenuListBg_NoobIcon.Instance.IsFirstPoint == true)
                            {
                                ProcMenuListBg_NoobIcon.Instance.IsFirstPoint = false;
                                ProcMenuListBg_NoobIcon.Instance.PT.Play(false);
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Drives the lucky-bag slot (index 3 of the TeHui icon list) from the allowBuyTime tick
        /// deadline. While the deadline is in the future, the slot is kept visible and its "timer"
        /// label shows the remaining time. Once it has passed, the slot is hidden and
        /// Window_bydjsLuckyBagPanel.checkAllowBuyTime is called.
        /// </summary>
        void showLuckyBagTime()
        {
            if (Window_bydjsLuckyBagPanel.allowBuyTime > System.DateTime.Now.Ticks)
            {
                if(ProcMenuListBg_TeHuiIcon.Instance.ChildIconArray[3].activeSelf == false)
                {
                    ProcMenuListBg_TeHuiIcon.Instance.ReSetMenuList(3, true);
                }
                // Ticks divided by 10,000,000 give whole seconds, clamped at zero. For example,
                // 930 seconds left renders as "15:30". Minutes are not wrapped into hours, so 3700
                // seconds renders as "61:40".
                int RemainSece = (int)Mathf.Max(0, ((Window_bydjsLuckyBagPanel.allowBuyTime - System.DateTime.Now.Ticks) / 10000000));
                string str = (RemainSece / 60).ToString().PadLeft(2, '0') + ":" + (RemainSece % 60).ToString().PadLeft(2, '0');
                ButtonLuckyBag.transform.Find("timer").GetComponent<UILabel>().text = str;
            }
            else
            {
                if (ProcMenuListBg_TeHuiIcon.Instance)
                {
                    ProcMenuListBg_TeHuiIcon.Instance.ReSetMenuList(3, false);
                }
                Window_bydjsLuckyBagPanel.checkAllowBuyTime();
            }
        }

        /// <summary>
        /// Counts down to DaFanLiBuyDeadLineTime as hh:mm:ss on the FirstBuy timer. Once the
        /// deadline passes, slot 2 of the TeHui icon list is hidden instead.
        /// </summary>
        void showFirstChargeBackTime()
        {
            // first charge back count down.
            System.TimeSpan timeSpan = MonoSingleton<FirstCharge7DayData>.Instance.DaFanLiBuyDeadLineTime - System.DateTime.Now;

            if (timeSpan.TotalSeconds >= 0)
            {
                // Trace for 5025.7 seconds: Hour = 1, Minute = (5025.7 − 3600) / 60 = 23.76
                // truncated to 23, Second = 1425.7 % 60 = 45.7 truncated to 45, giving "01:23:45".
                // Hours are not capped at 24.
                int Hour = (int)(timeSpan.TotalSeconds / 3600);
                int Minute = (int)((timeSpan.TotalSeconds - Hour * 60 * 60) / 60);
                int Second = (int)((timeSpan.TotalSeconds - Hour * 60 * 60) % 60);
                ButtonFirstBuy.transform.Find("timer").GetComponent<UILabel>().text = Hour.ToString().PadLeft(2, '0') + ":" + Minute.ToString().PadLeft(2, '0') + ":" + Second.ToString().PadLeft(2, '0');
            }
            else
            {
                if (ProcMenuListBg_TeHuiIcon.Instance)
                {
                    ProcMenuListBg_TeHuiIcon.Instance.ReSetMenuList(2, false);
                }
            }
        }

        /// <summary>
        /// Callback for the first-time forge drop animation; it reveals the forge slot that Update
        /// kept hidden while the animation played.
        /// </summary>
        void kaiqidonghuaCallback()
        {
            ButtonForgePao.transform.parent.gameObject.SetActive(true);
        }

        /// <summary>
        /// Each doAlert helper copies its cached flag onto a child of its button. This one also
        /// turns the button's TweenScale on or off, so the pulse follows the red dot.
        /// </summary>
        void doAlertFriendChat()
        {
            ButtonFriendAndChat.GetComponent<TweenScale>().enabled = alertFriendChat;
            ButtonFriendAndChat.transform.Find("icon_tishi").gameObject.SetActive(alertFriendChat);
        }

        void doAlertMail()
        {
            ButtonMail.transform.Find("icon_tishi").gameObject.SetActive(alertMail);
        }

        void doAlertBag()
        {
            ButtonBag.transform.Find("icon_tishi").gameObject.SetActive(alertBag);
        }

        void doAlertYueKa()
        {
            ButtonYueKa.transform.Find("icon_tishi").gameObject.SetActive(alertYueKa);
        }

        void doAlertQiRiKuangHuan()
        {
            ButtonQiRiKuangHuan.transform.Find("icon_tishi").gameObject.SetActive(alertQiRiKuangHuan);
        }

        void doAlertForgePao()
        {
            ButtonForgePao.transform.Find("icon_tishi").gameObject.SetActive(alertForgePao);
        }

        void doAlertShouChong()
        {
        }

        /// <summary>
        /// Uses the "Sprite" child rather than "icon_tishi", unlike the other alert helpers.
        /// </summary>
        void doAlertActive()
        {
            ButtonActive.transform.Find("Sprite").gameObject.SetActive(alertActive);
        }

        void onVipDesc(GameObject go)
        {
            Window_VipDescription.show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.VipBtn);
        }

        /// <summary>
        /// Ignored while the newbie guide is active; otherwise only the click is reported.
        /// </summary>
        void onFriendAndChat(GameObject go)
        {
            if (NewbieGuide.GetNewbieState())
                return;
            UserCommitBtn.CommitCheckBtn(CommitButtonType.FriendAndChat);
        }

        /// <summary>
        /// Shows a toast with the required multiple and stops when the player's max cannon multiple
        /// is below the guild unlock multiple. Otherwise it requests guild info, passing true.
        /// </summary>
        void onGuild(GameObject go)
        {
            if (MonoSingleton<GuildModel>.Instance.guildConfigRep.showGuildMul > UserInfo.MyCurrentMaxPaoBeishu)
            {
                MessageToast.Show("需要解锁" + MonoSingleton<GuildModel>.Instance.guildConfigRep.showGuildMul + "炮倍才能加入公会哦~", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            Guild.RequestSender.Send_CMD_GUILD_INFO_REQ(true);
        }

        void onYueKa(GameObject go)
        {
            UserCommitBtn.CommitCheckBtn(CommitButtonType.NobleBtn);
        }

        void onShouChong(GameObject go)
        {
        }

        void onTeHuiMall(GameObject go)
        {
            UserCommitBtn.CommitCheckBtn(CommitButtonType.PerDayMallBtn);
        }

        void onKeFu(GameObject go)
        {
            if (NewbieGuide.GetNewbieState())
                return;
        }

        void onCdkey(GameObject go)
        {
        }

        void onSeting(GameObject go)
        {
            Window_Setting.show();
        }

        /// <summary>
        /// Toggles the expandable group. Closing: the arrow tween reverses, KeFu hides after 0.2 s
        /// and Setting after 0.4 s, then Sign, and Share if allowed, reappear at 0.5 s. Opening:
        /// Sign and Share hide at once, the arrow plays forward, Setting shows immediately and KeFu
        /// after 0.2 s.
        /// </summary>
        void onMore(GameObject go)
        {
            if (isOpenMore)
            {
                ButtonMore.transform.Find("sanjiao").GetComponent<TweenRotation>().enabled = true;
                ButtonMore.transform.Find("sanjiao").GetComponent<TweenRotation>().PlayReverse();
                StartCoroutine(lateHide(ButtonSeting.transform.parent.gameObject, 0.4f));
                StartCoroutine(lateHide(ButtonKeFu.transform.parent.gameObject, 0.2f));
                StartCoroutine(lateShow(ButtonSign.transform.parent.gameObject, 0.5f));
                if (showButtonShare)
                {
                    StartCoroutine(lateShow(ButtonShare.transform.parent.gameObject, 0.5f));
                }
            }
            else
            {
                ButtonSign.transform.parent.gameObject.SetActive(false);
                ButtonShare.transform.parent.gameObject.SetActive(false);
                ButtonMore.transform.Find("sanjiao").GetComponent<TweenRotation>().enabled = true;
                ButtonMore.transform.Find("sanjiao").GetComponent<TweenRotation>().PlayForward();
                StartCoroutine(lateShow(ButtonSeting.transform.parent.gameObject, 0));
                StartCoroutine(lateShow(ButtonKeFu.transform.parent.gameObject, 0.2f));
            }
            isOpenMore = !isOpenMore;
            // The button's collider stays off for 0.6 s, longer than the longest 0.5 s step above,
            // so a second click cannot start a new toggle while the previous coroutines are still
            // pending.
            StartCoroutine(lateBoxColliderEnable(go, 0.6f));
        }

        void onQiRiKuangHuan(GameObject go)
        {
            Window_NoviceSevenDayPanel.Show(true);
            UserCommitBtn.CommitCheckBtn(CommitButtonType.NoviceSevenBtn);
        }

        void onQQlanzuan(GameObject go)
        {
            QQlanzuan.Show();
        }

        void onQQhuangzuan(GameObject go)
        {
            QQhuangzuan.Show();
        }

        /// <summary>
        /// Opens the activities board with ActivityType.none, then reports the click.
        /// </summary>
        void onActive(GameObject go)
        {
            Window_ActivitiesBoardPanel.Show(ActivityType.none);
            UserCommitBtn.CommitCheckBtn(CommitButtonType.ActivitiesBtn);
        }
        void onFestivalActivity(GameObject go)
        {
            Singleton<ActivityController>.Instance.DoOpenActivityPanel((int)ActivityType.none);
        }
        void onMail(GameObject go)
        {
            Window_MailBoxPanel.Show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.MailBtn);
        }

        void onBag(GameObject go)
        {
            Window_UserInfo.show();
        }

        void onRank(GameObject go)
        {
            PackSender.Send_CMD_RANK_TODAY_REQ();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.RankBtn);
        }

        void onDuiHuan(GameObject go)
        {
            Window_ExchangePanel.Show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.ExchangeBtn);
        }

        /// <summary>
        /// Below multiple 100, a message box is shown and the method returns before the click is
        /// reported. Otherwise the window opens directly if TaskModel allows it, or the daily task
        /// list is requested first.
        /// </summary>
        void onTask(GameObject go)
        {
            if (UserInfo.MyCurrentMaxPaoBeishu < 100)
            {
                MessageBox.Show("提示", "解锁100倍炮开启日常任务");
                return;
            }
            if (Singleton<TaskModel>.Instance.CanClickButton())
            {
                Window_Task.show();
            }
            else
            {
                PackSender.Send_CMD_DAILYTASK_LIST_REQ();
            }
            UserCommitBtn.CommitCheckBtn(CommitButtonType.TaskBtn);
        }

        void onChouJiang(GameObject go)
        {
            chouJiang.Show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.TreasureBtn);
        }
        void onForgePao(GameObject go)
        {
            Window_ForgePao.show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.ForgeBtn);
        }
        void onMall(GameObject go)
        {
            Window_Mall.show();
            UserCommitBtn.CommitCheckBtn(CommitButtonType.MallBtn);
        }
        void onCharge(GameObject go)
        {
            Window_Mall.AutoShow(GoodType.Gift, false);
        }

        void onSign(GameObject go)
        {
            Singleton<ZhuanPanController>.Instance.Show();
        }

        void onShare(GameObject go)
        {
            Window_Share.Show(ShareType.lqhb);
        }

        void onLuckyBag(GameObject go)
        {
            Window_bydjsLuckyBagPanel.Show();
        }

        void onYYLobby(GameObject go)
        {
            Window_YYLobbyPanel.Show(YYLobbyType.newPlayer);
        }

        void onYYWeChat(GameObject go)
        {
            Window_YYWeChatPanel.Show();
        }

        void onYYGift(GameObject go)
        {
            Application.OpenURL("yy://pd-[sid=49&subid=2621945340]");
        }

        /// <summary>
        /// Static, so it can be called without an instance. It clears the last-game markers and
        /// picks a room tier. Multiple ≥ 300 with gold above 100000 enters 3; for example, 500 with
        /// 50000 gold fails the gold test and falls to 2 because 500 ≥ 30; 20 enters 1. Role.Gold
        /// is read only once the multiple test passes.
        /// </summary>
        public static void onStartGame(GameObject go)
        {
            HallController.lastGameType = 0;
            HallController.lastGameId = 0;
            HallController.needShowPanel = ShowPanel.ShowPanel_Main;
            if (UserInfo.MyCurrentMaxPaoBeishu >= 300 && UserInfo.Role.Gold > 100000)
            {
                GameListPanel.enterGame(3);
            }
            else if (UserInfo.MyCurrentMaxPaoBeishu >= 30)
            {
                GameListPanel.enterGame(2);
            }
            else
            {
                GameListPanel.enterGame(1);
            }
            UserCommitBtn.CommitCheckBtn(CommitButtonType.FastStartBtn);
        }

        /// <summary>
        /// Press shrinks the button to 0.93 and plays the click sound; release restores scale 1
        /// even if the pointer is still hovering.
        /// </summary>
        public void onPressShowXiaoGuo(GameObject Button, bool isPressed)
        {
            if (isPressed == true)
            {
                SoundCommon.playButton();
                Button.transform.localScale = new Vector3(0.93f, 0.93f);
            }
            else
            {
                Button.transform.localScale = new Vector3(1f, 1f);
            }
        }

        /// <summary>
        /// Hover grows the button to 1.1 with a sound, and hover exit restores scale 1. These share
        /// localScale with the press handler, so the last event decides the scale.
        /// </summary>
        public void onHoverShowXiaoGuo(GameObject Button, bool isHover)
        {
            if (isHover == true)
            {
                SoundCommon.playButton();
                Button.transform.localScale = new Vector3(1.1f, 1.1f);
            }
            else
            {
                Button.transform.localScale = new Vector3(1f, 1f);
            }
        }

        /// <summary>
        /// Shows the "Click_Texiao" child and hides it again after the fixed 1.5 s delay of the
        /// one-argument lateHide.
        /// </summary>
        private void ShowTeXiao(GameObject go)
        {
            go.transform.Find("Click_Texiao").gameObject.SetActive(true);
            StartCoroutine(lateHide(go.transform.Find("Click_Texiao").gameObject));
        }
        IEnumerator lateHide(GameObject texiao)
        {
            yield return new WaitForSeconds(1.5f);
            texiao.SetActive(false);
        }

        /// <summary>
        /// Overload with a caller-chosen delay, used by onMore for staged hiding.
        /// </summary>
        IEnumerator lateHide(GameObject go, float time)
        {
            yield return new WaitForSeconds(time);
            go.SetActive(false);
        }

        IEnumerator lateShow(GameObject go, float time)
        {
            yield return new WaitForSeconds(time);
            go.SetActive(true);
        }

        /// <summary>
        /// Code before the first yield runs as soon as StartCoroutine is called, so the collider is
        /// disabled in the same frame and re-enabled after the delay.
        /// </summary>
        IEnumerator lateBoxColliderEnable(GameObject go, float time)
        {
            go.GetComponent<BoxCollider>().enabled = false;
            yield return new WaitForSeconds(time);
            go.GetComponent<BoxCollider>().enabled = true;
        }

        /// <summary>
        /// Sends the group-buy info request and opens the panel right away, without waiting for the
        /// reply.
        /// </summary>
        void OnButton_ChongZhiTuanGou(GameObject but)
        {
            PackSender.Send_CMD_GROUPBUY_GET_BUY_INFO_REQUEST();
            Window_ShouChongTuanGouPanel.Show();
        }

        /// <summary>
        /// The flag is set before the request is sent, so it is already true when the reply comes
        /// back.
        /// </summary>
        void OnButtonShouChongTeHui(GameObject but)
        {
            NeedTehuiShow = true;
            PackSender.Send_CMD_FIRSTCHARGE_7DAYS_USERINFO_REQ();
        }

        void OnButtonButtonHuiMeiLiBao(GameObject but)
        {

        }

        void OnButtonFirstBuy(GameObject but)
        {
            Window_bydjsFirstBuyPanel.Show();
        }
    }
}
