// Stands in for the game server: the gift packs' states (first top-up, happy-play, daily, lucky bag, level-up, seven-day top-up, sea gold,
// super coupon) and the shop's gift-pack list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Msg;

partial class Session
{
    /// <summary>
    /// Seconds left today: the daily packs and offers end at midnight.
    /// </summary>
    static long TodayLeft()
    {
        return (long)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
    }

    /// <summary>
    /// The super coupon's state (activity type 22): held once the mall's coupon goods (mall type 18) gave its item, it takes the
    /// activity's Discount percent off the shop's prices until the activity ends.
    /// </summary>
    string Coupon(JsonElement act)
    {
        long left = CouponLeft(act);
        return Json(act, new Dictionary<string, object> { ["Tag"] = left > 0 ? 1 : 0, ["LimitTime"] = left, ["Discount"] = act.GetProperty("Config").Int("Discount") });
    }

    /// <summary>
    /// Seconds left of the coupon activity while the account holds the coupon; 0 when it is not held.
    /// </summary>
    long CouponLeft(JsonElement act)
    {
        int item = Cfg.Rows("Cfg_Mall").First(g => g.Int("MallType") == 18).Int("GiveItemId");
        long left = (long)(DateTime.Parse(act.Str("EndTime")) - DateTime.Now).TotalSeconds;
        return Acc[item] > 0 && left > 0 ? left : 0;
    }

    /// <summary>
    /// The percent of a price that a purchase pays: the Discount of a coupon held, else 100.
    /// </summary>
    int PricePercent()
    {
        return Acts().Where(a => a.Int("ActivityType") == 22 && CouponLeft(a) > 0).Select(a => a.GetProperty("Config").Int("Discount")).FirstOrDefault(100);
    }

    /// <summary>
    /// Packs are paid with real money only, so no purchase ever completes here: every pack stays unbought (the level-up packs all
    /// buyable) and
    /// the first top-up rewards stay unclaimable until DepRmb (top-ups made) is above 0.
    /// </summary>
    static void Packs()
    {
        JsonElement c = Cfg.Root.GetProperty("Packs");
        On(PCK.FirstChargeLiBaoStatusReqId, (s, b) => s.Send(PCK.FirstChargeLiBaoStatusRepId, new FirstChargeLiBaoStatusRep
        {
            ShowIcon = s.Acc.Claimed.Contains("firstlibao") ? 0 : 1, CanGet = s.Acc.DepRmb > 0 && !s.Acc.Claimed.Contains("firstlibao") ? 1 : 0
        }));
        On(PCK.FirstChargeLiBaoGetRewardReqId, (s, b) =>
        {
            string reward = Cfg.Rows("Cfg_FirstChargeLibao").First().Str("RewardList");
            int err = s.Acc.DepRmb <= 0 ? E.NeedPay : s.Claim("firstlibao", reward);
            s.Send(PCK.FirstChargeLiBaoGetRewardRepId, new FirstChargeLiBaoGetRewardRep { Tag = err == 0 ? 1 : 0, MsgID = err, RewardList = err == 0 ? reward : "" });
        });
        On(PCK.FirstChargeRewardStatusReqId, (s, b) => s.Send(PCK.FirstChargeRewardStatusRepId, new FirstChargeRewardStatusRep
        {
            RemainSecond = s.Acc.DepRmb > 0 ? 0 : Math.Max(0, (long)(s.Acc.RegDay.AddDays(c.Int("FirstRechargeDays")) - DateTime.Now).TotalSeconds)
        }));
        // The shop's gift packs are the goods that the data marks with MallLiBaoType (1 a pack, 2 a pack on offer until midnight,
        // 3 a link to the pack's own panel); RemainSec -1 is no countdown.
        On(PCK.LimitMallListReqId, (s, b) =>
        {
            LimitMallListRep rep = new LimitMallListRep();
            rep.Lst.AddRange(Cfg.Rows("Cfg_Mall").Where(g => g.Int("MallLiBaoType") > 0)
                .Select(g => new LimitMallInfo { GoodsID = g.Int("GoodsId"), RemainSec = g.Int("MallLiBaoType") == 2 ? TodayLeft() : -1 }));
            s.Send(PCK.LimitMallListRepId, rep);
        });
        On(PCK.GetChangWanAlreadyBuyReqId, (s, b) => s.Send(PCK.GetChangWanAlreadyBuyRepId, new GetChangWanAlreadyBuyRep()));
        On(PCK.DailyLibaoStatusReqId, (s, b) => s.Send(PCK.DailyLibaoStatusRepId, new DailyLibaoStatusRep()));
        On(PCK.XingYunFuDaiRemainTimeReqId, (s, b) => s.Send(PCK.XingYunFuDaiRemainTimeRepId, new XingYunFuDaiRemainTimeRep { RemainTime = TodayLeft() }));
        On(PCK.ZhiShengLiBaoBuyStatusReqId, (s, b) =>
        {
            ZhiShengLiBaoBuyStatusRep rep = new ZhiShengLiBaoBuyStatusRep();
            rep.GoodsId.AddRange(Cfg.Rows("Cfg_Mall").Where(g => g.Int("MallType") == 31).Select(g => g.Int("GoodsId")));
            s.Send(PCK.ZhiShengLiBaoBuyStatusRepId, rep);
        });
        On(PCK.SevenDayChargeGetInfoReqId, (s, b) =>
        {
            JsonElement d = c.GetProperty("SevenDayCharge");
            JsonElement g = Cfg.Row("Cfg_Mall", "GoodsId", d.Int("LiBaoGoodsID")).Value;
            s.Send(PCK.SevenDayChargeGetInfoRepId, new SevenDayChargeGetInfoRep
            {
                RewardHuaFei = d.Int("RewardHuaFei"), NeedChargeDay = d.Int("NeedChargeDay"), DayChargeRMB = d.Int("DayChargeRMB"),
                RemainDuiHuanSec = (long)(s.Acc.RegDay.AddDays(d.Int("Days")) - DateTime.Now).TotalSeconds, LiBaoGoodsID = d.Int("LiBaoGoodsID"),
                LiBaoReward = g.Str("Detail"), DuiHuanQuanReward = d.Str("DuiHuanQuanReward"), DuiHuanGoodsID = d.Str("DuiHuanGoodsID"),
                ExchangeGoldRate = d.Int("ExchangeGoldRate"), ExchangeGoldGoodsID = d.Int("ExchangeGoldGoodsID"), UserDuiHuanQuan = (int)s.Acc[4]
            });
        });
        Wrap(PCK.ActivityUserInfoReqId, (s, b, next) =>
        {
            if (ActivityUserInfoReq.Parser.ParseFrom(b).ActivityType != 36)
            {
                next(s, b);
                return;
            }
            JsonElement sea = c.GetProperty("SeaGold");
            var packs = sea.GetProperty("Packages").EnumerateArray().Select(p => new Dictionary<string, object>
            {
                ["Name"] = p.Str("Name"), ["GoodsId"] = p.Str("GoodsId"), ["Status"] = 0, ["LastTime"] = TodayLeft(), ["OverdueSec"] = p.Int("OverdueSec"), ["GiveItemStr"] = p.Str("GiveItemStr")
            });
            string json = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                ["ActivityType"] = 36, ["StartTime"] = s.Acc.RegDay.ToString("yyyy-MM-dd HH:mm:ss"), ["EndTime"] = s.Acc.RegDay.AddDays(sea.Int("Days")).ToString("yyyy-MM-dd HH:mm:ss"), ["PackageList"] = packs
            });
            s.Send(PCK.ActivityUserInfoRepId, new ActivityUserInfoRep { JsonData = json });
        });
        Wrap(PCK.ActivityUserInfoReqId, (s, b, next) =>
        {
            JsonElement? act = Act(ActivityUserInfoReq.Parser.ParseFrom(b).ActivityID);
            if (act?.Int("ActivityType") != 22)
            {
                next(s, b);
                return;
            }
            s.Send(PCK.ActivityUserInfoRepId, new ActivityUserInfoRep { JsonData = s.Coupon(act.Value) });
        });
        // Buying the coupon changes the coupon activity's state, which is pushed as its progress.
        Wrap(PCK.BuyMallGoodsReqId, (s, b, next) =>
        {
            next(s, b);
            if (Cfg.Row("Cfg_Mall", "GoodsId", BuyMallGoodsReq.Parser.ParseFrom(b).GoodsId)?.Int("MallType") == 18)
            {
                foreach (JsonElement act in Acts().Where(a => a.Int("ActivityType") == 22))
                {
                    s.Send(PCK.ActivityUserProgressUpdId, new ActivityUserProgressUpd { JsonData = s.Coupon(act) });
                }
            }
        });
    }
}
