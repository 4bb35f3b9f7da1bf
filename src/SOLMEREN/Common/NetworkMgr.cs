/*
 * Brings up the client's per-feature network handlers in one pass when the NetworkMgr singleton is
 * constructed. The constructor calls Init on each feature's network singleton in the fixed order
 * listed, then logs how many seconds the whole pass took. One handler, the YY network, is added
 * only when the product's cps id matches the YY model's id. The Buyu property is declared here but
 * is not assigned anywhere in this file.
 */
using UnityEngine;
using SOLMEREN.Common.Model;
using System;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using SOLMEREN.LongJing;

namespace SOLMEREN.Common
{
    /// <summary>
    /// 网络网络连接服务初始化
    /// </summary>
    public class NetworkMgr : Singleton<NetworkMgr>
    {
        /// <summary>
        /// 捕鱼相关的网络连接
        /// </summary>
        public object Buyu { get; private set; }

        /// <summary>
        /// All the work happens in the constructor, so the registration pass runs once, when the
        /// NetworkMgr singleton is first created.
        /// </summary>
        public NetworkMgr()
        {
            // The start time is taken before the first Init, so the logged duration covers every
            // call below, including the conditional YY one.
            DateTime startDateTime = DateTime.Now;

            Singleton<SOLMEREN.GuideScene.GuideSceneNet>.Init();
            Singleton<SOLMEREN.Set.SetNet>.Init();
            Singleton<SOLMEREN.Login.LoginNet>.Init();
            Singleton<SOLMEREN.Register.RegisterNet>.Init();
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Init();
            Singleton<SOLMEREN.SmallGameWeekRank.SmallGameWeekRankNet>.Init();
            Singleton<SOLMEREN.ShakeYourPhone.ShakeYourPhoneNet>.Init();
            Singleton<SOLMEREN.Activity.ActivityNet>.Init();
            Singleton<SOLMEREN.Bag.BagNet>.Init();
            Singleton<SOLMEREN.Wanted.WantedNet>.Init();
            Singleton<SOLMEREN.ChangeNick.ChangeNickNet>.Init();
            Singleton<SOLMEREN.Main.RankNet>.Init();
            Singleton<SOLMEREN.Mail.MailNet>.Init();
            Singleton<SOLMEREN.Friend.FriendAndChatNet>.Init();
            // 第二天好礼
            Singleton<SOLMEREN.TomorrowGift.TomorrowGiftNet>.Init();
            // 救济金
            Singleton<SOLMEREN.JiuJiJin.JiuJiJinNet>.Init();
            // 七日签到
            Singleton<SOLMEREN.SevenDays.SevenDaysNet>.Init();
            // 捕鱼相关
            Singleton<SOLMEREN.GameBuyu.GamePuTongNet>.Init();
            Singleton<SOLMEREN.GameBuyu.JiJiaShouNet>.Init();
            // 称号相关
            Singleton<SOLMEREN.UserTitle.UserTitleNet>.Init();
            // 切换炮台相关
            Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Init();
            Singleton<SOLMEREN.ExchangeGift.ExchangeGiftNet>.Init();
            // 礼包相关
            Singleton<SOLMEREN.FirstBuyRecharge.FirstBuyRechargeNet>.Init();
            Singleton<SOLMEREN.FirstBuySpecial.FirstBuySpecialNet>.Init();
            Singleton<SOLMEREN.HappyPlayBuyBags.HappyPlayBuyBagsNet>.Init();
            Singleton<SOLMEREN.LuckyBag.LuckyBagNet>.Init();
            Singleton<SOLMEREN.DailyLiBao.DailyLiBaoNet>.Init();
            Singleton<SOLMEREN.MonthCard.MonthCardNet>.Init();
            Singleton<SOLMEREN.MonthCard.WeekCardNet>.Init();
            Singleton<ShoppingMall.ShoppingMallNet>.Init();
            Singleton<SOLMEREN.Forge.ForgeNet>.Init();

            //VIP相关
            Singleton<VIP.VIPNet>.Init();

            Singleton<LongJingNet>.Init();

            // 转盘相关
            Singleton<ZhuanPanNet>.Init();

            // 任务相关
            Singleton<TaskNet>.Init();
            // 金猪破浪活动
            Singleton<GoldPigNet>.Init();
            // 自定义房间
            Singleton<SOLMEREN.GameBuyu.RoomCreateNet>.Init();
            // 排队场景
            Singleton<QueueWindowNet>.Init();

			Singleton<SOLMEREN.Guild.GuildNet>.Init();

			Singleton<SOLMEREN.WorldBoss.WorldBossNet>.Init();

			Singleton<SOLMEREN.GameBuyu.DaJiangSaiNet>.Init();

            Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoNet>.Init();

            Singleton<SOLMEREN.BaoShiMiCheng.BaoShiMiChengNet>.Init();
            Singleton<SOLMEREN.DaNaoLongGong.DaNaoLongGongNet>.Init();

            Singleton<SOLMEREN.PaTa.PaTaNet>.Init();

            Singleton<SOLMEREN.Newbie.NewbieNet>.Init();
            // This is the only entry in the list that goes through SingletonMonoBehaviour rather
            // than Singleton.
            SingletonMonoBehaviour<GetSmallGameData>.Init();

            Singleton<SOLMEREN.MonthSignIn.MonthSignInNet>.Init();
            Singleton<SOLMEREN.BindingPhone.BindingPhoneNet>.Init();
            Singleton<SOLMEREN.TouZiPlan.TouZiPlanNet>.Init();

            Singleton<SkillNet>.Init();
            Singleton<ChenChuanNet>.Init();

            Singleton<NewPaTa.NewPaTaNet>.Init();
            Singleton<StoryModeNet>.Init();
            Singleton<NewPaTa.SkillNet>.Init();
            Singleton<NewPaTa.NewPaTaActivityNet>.Init();
            Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoNet>.Init();




            Singleton<SOLMEREN.Share.HonBaoShareNet>.Init();
            Singleton<TelephoneBillActivityNet>.Init();
            Singleton<SeaGoldActivityNet>.Init();
            Singleton<ZhiShengLiBaoNet>.Init();





            // Builds whose cps id differs from YYModel.YYCpsId skip the YY network entirely.
            if (ProductSetting.cpsId == YY.YYModel.YYCpsId)
            {
                Singleton<YY.YYNet>.Init();
            }
            // Subtracting gives a TimeSpan whose TotalSeconds is fractional, so a 1500 ms pass is
            // logged as 1.5.
            TimeSpan endDateTime = DateTime.Now.Subtract(startDateTime);
            YLog.Log(string.Format("网络监听初始化完毕！总共花费{0}秒",endDateTime.TotalSeconds));
        }
    }
}
