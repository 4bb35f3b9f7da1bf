// Stands in for the game server: the activity centre (list, settings, player state, claims, draws, stores, DouEBa) and the gold piggy bank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Msg;

partial class Session
{
    /// <summary>
    /// Activity types whose state follows the fish caught, pushed (30008) after each catch.
    /// </summary>
    static readonly int[] progressTypes = { 1, 13, 27, 30, 33 };
    /// <summary>
    /// What the target of a task-like activity counts, by type: 1 target fish caught, 3 login days, 13 and 27 gold won today, 30 gold won.
    /// </summary>
    static readonly Dictionary<int, Func<Account, JsonElement, long>> targets = new Dictionary<int, Func<Account, JsonElement, long>>
    {
        { 1, (a, c) => c.Str("targetFishId").Split('|').Sum(t => a.Counted("fish" + t)) },
        { 3, (a, c) => a.Counted("actlogin") },
        { 13, (a, c) => a.Counted("d" + Account.Day() + "gold") },
        { 27, (a, c) => a.Counted("d" + Account.Day() + "gold") },
        { 30, (a, c) => a.Counted("gold") },
    };
    /// <summary>
    /// Claims of stocked prizes and goods by all players, by (activity id, prize or goods id).
    /// </summary>
    static readonly Dictionary<(int, int), int> stock = new Dictionary<(int, int), int>();
    static readonly List<(int act, FinalRewardInfo info)> finals = new List<(int, FinalRewardInfo)>();
    static readonly Dictionary<Account, List<string>> douRecords = new Dictionary<Account, List<string>>();
    static readonly Dictionary<Account, string> douSites = new Dictionary<Account, string>();

    static IEnumerable<JsonElement> Acts()
    {
        return Cfg.Root.GetProperty("Activities").EnumerateArray();
    }

    static JsonElement? Act(int id)
    {
        return Acts().Cast<JsonElement?>().FirstOrDefault(a => a.Value.Int("ID") == id);
    }

    /// <summary>
    /// The prefix of the account's claims and counts for an activity (with the day when it resets daily).
    /// </summary>
    static string ActKey(JsonElement act)
    {
        return "act" + act.Int("ID") + (act.Int("DayReset") == 1 ? "d" + Account.Day() : "") + ":";
    }

    List<string> ActGot(string key)
    {
        return Acc.Claimed.Where(c => c.StartsWith(key)).Select(c => c.Substring(key.Length)).ToList();
    }

    static string Json(JsonElement act, Dictionary<string, object> d)
    {
        d["ActivityID"] = act.Int("ID");
        d["ActivityType"] = act.Int("ActivityType");
        return JsonSerializer.Serialize(d);
    }

    static JsonElement Pick(Random rng, JsonElement list)
    {
        return list[rng.Next(list.GetArrayLength())];
    }

    long Silver(JsonElement act)
    {
        JsonElement vip = act.GetProperty("Config").GetProperty("VipGetNum").EnumerateArray().Last(v => v.Int("Vip") <= Acc.Vip);
        return Math.Max(0, vip.Int("Num") - Acc.Counted(ActKey(act) + "silver"));
    }

    long JiFen(JsonElement act)
    {
        return Acc.Counted("d" + Account.Day() + "catch") * act.GetProperty("Config").Int("JiFenMultiple") - Acc.Counted(ActKey(act) + "spent");
    }

    /// <summary>
    /// The player state of an activity, in the fields its client model reads.
    /// </summary>
    Dictionary<string, object> ActInfo(JsonElement act)
    {
        JsonElement c = act.GetProperty("Config");
        string key = ActKey(act);
        int type = act.Int("ActivityType");
        long target = targets.TryGetValue(type, out var t) ? t(Acc, c) : 0;
        string got = string.Join("|", ActGot(key));
        switch (type)
        {
            case 1:
            case 13:
                return new Dictionary<string, object> { ["TargetNum"] = target, ["RewardGetStatus"] = got };
            case 3:
                return new Dictionary<string, object> { ["day"] = target, ["RewardGetStatus"] = got };
            case 4:
                return new Dictionary<string, object> { ["Config"] = c.GetProperty("Goods"), ["UserBuyInfo"] = ActGot(key).Select(g => new Dictionary<string, object> { ["GoodsId"] = int.Parse(g) }) };
            case 11:
                return new Dictionary<string, object> { ["LimitNum"] = Acc.Counted(key + "draws"), ["Config"] = new object[0] };
            case 20:
                return new Dictionary<string, object> { ["GoldNum"] = 0, ["SilverNum"] = Silver(act), ["RewardGetSilverStatus"] = Acc.Counted(key + "silver") > 0 ? 1 : 0, ["ChargeRMB"] = Acc.DepRmb };
            case 26:
                return new Dictionary<string, object>
                {
                    ["JiangChiPlayerNum"] = Account.All.Count(a => a.Counted(key + "big") > 0), ["ChouJiangTimesDay"] = Acc.Counted("d" + Account.Day() + key + "draws"),
                    ["ChouJiangTimesAll"] = Acc.Counted(key + "draws"), ["AlreadyGetPrizeID"] = got
                };
            case 27:
                return new Dictionary<string, object> { ["TaskFreeFishGold"] = target, ["TaskFreeAlreadyGet"] = Acc.Claimed.Contains(key + "free") ? 1 : 0, ["TaskChargeNum"] = 0, ["TaskChargeAlreadyGet"] = 0 };
            case 30:
                return new Dictionary<string, object>
                {
                    ["SelfScore"] = target, ["PrizeGetStatus"] = c.GetProperty("config").EnumerateArray().Select(p => new Dictionary<string, object>
                    {
                        ["ID"] = p.Int("id"), ["PlayerGetStatus"] = Acc.Claimed.Contains(key + p.Int("id")) ? 1 : 0, ["AlreadyGetNum"] = stock.GetValueOrDefault((act.Int("ID"), p.Int("id")))
                    })
                };
            case 33:
                return new Dictionary<string, object> { ["CurJiFen"] = JiFen(act), ["AlreadyResetTimes"] = 0, ["AlreadyGetPrizeID"] = got };
        }
        return new Dictionary<string, object>();
    }

    /// <summary>
    /// Pays the price if the account holds it; if not, the shortage of gold, diamonds or an item as an error whose text stands
    /// whole (the draw screens show the text alone).
    /// </summary>
    int Pay(int item, long num)
    {
        if (Acc[item] < num)
        {
            return item == 1 ? E.Gold : item == 2 ? E.Diamond : E.NoItem;
        }
        Acc[item] -= num;
        return 0;
    }

    string Gain(int item, long num)
    {
        Acc[item] += num;
        return item + ":" + num;
    }

    /// <summary>
    /// An operation on an activity (30004): claims, purchases, draws and exchanges, by activity type and operation type.
    /// </summary>
    Dictionary<string, object> ActOp(JsonElement act, ActivityUserOperationReq q)
    {
        JsonElement c = act.GetProperty("Config");
        string key = ActKey(act), reward = "";
        int type = act.Int("ActivityType"), op = q.OperationType, err = 0;
        int.TryParse(q.OtherReqiur, out int n);
        long target = targets.TryGetValue(type, out var t) ? t(Acc, c) : 0;
        Dictionary<string, object> d = new Dictionary<string, object>();
        List<int> ids = new List<int>();
        switch (type)
        {
            case 1:
            case 3:
            case 13:
            {
                string col = type == 3 ? "requirDay" : "requirNum";
                JsonElement? row = (type == 1 ? c.GetProperty("config") : c).EnumerateArray().Cast<JsonElement?>().FirstOrDefault(r => r.Value.Int(col) == n);
                reward = row?.Str("rewardList") ?? "";
                err = row == null || (type == 3 ? target != n : target < n) ? E.NotYet : Claim(key + n, reward);
                break;
            }
            case 4:
            {
                JsonElement? g = c.GetProperty("Goods").EnumerateArray().Cast<JsonElement?>().FirstOrDefault(r => r.Value.Int("GoodsId") == n);
                err = g == null ? E.NoGoods : Acc.Claimed.Contains(key + n) ? E.Claimed : Acc[1] < g.Value.Long("CostJinbi") ? E.Gold : 0;
                if (err == 0)
                {
                    Acc[1] -= g.Value.Long("CostJinbi");
                    reward = g.Value.Int("ItemID") + ":" + g.Value.Int("ItemNum");
                    Claim(key + n, reward);
                }
                break;
            }
            case 11:
            {
                int times = op == 2 ? 10 : 1;
                err = c.Int("Islimit") == 1 && Acc.Counted(key + "draws") + times > c.Int("LimitNum") ? E.NotYet : Pay(c.Int("costItemId"), c.Long("costItemNum") * times);
                for (int i = 0; i < (err == 0 ? times : 0); i++)
                {
                    JsonElement p = Pick(Acc.Rng, c.GetProperty("zhuanpan"));
                    ids.Add(p.Int("Id"));
                    reward += "|" + Gain(p.Int("itemId"), p.Int("Num"));
                }
                Acc.Count(key + "draws", ids.Count);
                d["Type"] = op;
                d["ID"] = op == 1 ? ids.FirstOrDefault() : (object)string.Join(":", ids);
                break;
            }
            case 20:
            {
                if (op == 3 || op == 4)
                {
                    long silver = op == 3 ? Silver(act) : 0;
                    err = op == 4 ? E.NeedPay : silver <= 0 ? E.Claimed : 0;
                    reward = err == 0 ? c.Int("cost2ItemId") + ":" + silver : "";
                    Acc.Count(key + "silver", err == 0 ? silver : 0);
                    Acc.Add(reward);
                    break;
                }
                int times = op == 5 ? 10 : 1;
                bool gold = op != 2;
                err = Pay(c.Int(gold ? "cost1ItemId" : "cost2ItemId"), c.Long(gold ? "cost1ItemNum" : "cost2ItemNum") * times);
                for (int i = 0; i < (err == 0 ? times : 0); i++)
                {
                    JsonElement p = Pick(Acc.Rng, c.GetProperty(gold ? "GoldList" : "SilverList"));
                    reward += "|" + Gain(p.Int("itemId"), p.Int("itemNum"));
                    if (gold && p.Int("itemId") == c.Int("FinaRewardItemId") && p.Int("itemNum") == c.Int("FinaRewardItemNum"))
                    {
                        finals.Add((act.Int("ID"), new FinalRewardInfo
                        {
                            AvatarId = Acc.AvatarId, Nick = Acc.Nick, Exp = Acc.Exp, Vip = Acc.Vip, CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm"), FinalItemID = p.Int("itemId"), FinalItemNum = p.Int("itemNum")
                        }));
                        Notice(act, p.Int("itemId"), p.Int("itemNum"));
                    }
                }
                break;
            }
            case 26:
            {
                int[] zi = c.Str("ziList").Split('|').Select(int.Parse).ToArray();
                int times = 0;
                if (op == 1)
                {
                    err = zi.Any(z => Acc[z] < 1) ? E.NotYet : 0;
                    times = 1;
                    foreach (int z in err == 0 ? zi : new int[0])
                    {
                        Acc[z]--;
                    }
                }
                else if (op == 2)
                {
                    JsonElement? e = c.GetProperty("itemExchangeTimes").EnumerateArray().Cast<JsonElement?>().FirstOrDefault(x => x.Value.Int("itemID") == n);
                    err = e == null ? E.NotYet : Pay(n, 1);
                    times = e?.Int("times") ?? 0;
                }
                else
                {
                    var cost = Cfg.Pairs(c.Str("ziCost"))[0];
                    err = !zi.Contains(n) ? E.NotYet : Pay(cost.id, cost.num);
                    reward = err == 0 ? Gain(n, 1) : "";
                }
                for (int i = 0; i < (err == 0 ? times : 0); i++)
                {
                    JsonElement p = Pick(Acc.Rng, c.GetProperty("zhuanPanList"));
                    ids.Add(p.Int("id"));
                    reward += "|" + Gain(p.Int("itemID"), p.Int("itemNum"));
                    Acc.Claimed.Add(key + p.Int("id"));
                    Acc.Count(key + "big", p.Str("tag") == c.Str("bigTag") ? 1 : 0);
                    if (p.Str("tag") == c.Str("bigTag"))
                    {
                        Notice(act, p.Int("itemID"), p.Int("itemNum"));
                    }
                }
                Acc.Count(key + "draws", ids.Count);
                d["PrizeIDs"] = ids.Count == 0 ? "0" : string.Join("|", ids);
                d["OtherReqiur"] = q.OtherReqiur;
                break;
            }
            case 27:
                err = DouEBa(act, q, d, ref reward);
                break;
            case 30:
            {
                JsonElement? p = c.GetProperty("config").EnumerateArray().Cast<JsonElement?>().FirstOrDefault(r => r.Value.Int("id") == n);
                err = p == null || target < p.Value.Long("targetFishGold") || stock.GetValueOrDefault((act.Int("ID"), n)) >= p.Value.Int("stockNum") ? E.NotYet
                    : Claim(key + n, reward = p.Value.Str("rewardList"));
                stock[(act.Int("ID"), n)] = stock.GetValueOrDefault((act.Int("ID"), n)) + (err == 0 ? 1 : 0);
                break;
            }
            case 33:
            {
                List<string> got = ActGot(key);
                JsonElement[] left = c.GetProperty("PrizeConfig").EnumerateArray().Where(p => !got.Contains(p.Int("PrizeID").ToString())).ToArray();
                int[] costs = c.Str("ChouJiangCostJiFen").Split('|').Select(int.Parse).ToArray();
                int cost = costs[got.Count % costs.Length];
                err = left.Length == 0 ? E.Claimed : JiFen(act) < cost ? E.NotYet : 0;
                if (err == 0)
                {
                    JsonElement p = left[Acc.Rng.Next(left.Length)];
                    ids.Add(p.Int("PrizeID"));
                    Claim(key + p.Int("PrizeID"), reward = p.Int("ItemID") + ":" + p.Int("ItemNum"));
                    Acc.Count(key + "spent", cost);
                }
                d["ArrayInfo"] = ids;
                break;
            }
            default:
                err = E.NotYet;
                break;
        }
        d["Tag"] = err == 0 ? 1 : 0;
        d["MsgID"] = err == 0 && d.ContainsKey("MsgID") ? d["MsgID"] : err;
        d["MsgParam"] = "";
        d["OperationType"] = op;
        d["RewardList"] = err == 0 ? string.Join("|", reward.Split('|', StringSplitOptions.RemoveEmptyEntries)) : "";
        return d;
    }

    /// <summary>
    /// DouEBa: 1 hit with a fist, 2 with a bomb (points, item 12), 3 the free task (fists for gold won today), 4 the top-up task,
    /// 5 the exchange list, 6 the exchange records, 7 the saved address, 8 save the address, 9 and 10 exchange points for goods.
    /// </summary>
    int DouEBa(JsonElement act, ActivityUserOperationReq q, Dictionary<string, object> d, ref string reward)
    {
        JsonElement c = act.GetProperty("Config");
        string key = ActKey(act);
        int op = q.OperationType, err = 0, fist = c.Int("QuanTouItemID");
        int[] points = c.Str("QuanTouReward").Split('|', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        Func<JsonElement, int> left = g => g.Int("StockNum") - stock.GetValueOrDefault((act.Int("ID"), g.Int("GoodsID")));
        switch (op)
        {
            case 1:
            case 2:
                err = Pay(op == 1 ? fist : c.Int("DaoDanItemID"), 1);
                reward = err == 0 ? "12:" + points[Acc.Rng.Next(points.Length)] * (op == 2 ? c.Int("BombTimes") : 1) : "";
                Acc.Add(reward);
                break;
            case 3:
                reward = fist + ":" + c.Int("TaskFreeReward");
                err = targets[27](Acc, c) < c.Long("TaskFreeReqGold") ? E.NotYet : Claim(key + "free", reward);
                break;
            case 4:
                err = E.NeedPay;
                break;
            case 5:
                d["ArrayInfo"] = c.GetProperty("DuiHuanConfig").EnumerateArray().Select(g => g.Int("GoodsID") + ":" + left(g) + ":" + left(g)).ToList();
                break;
            case 6:
                d["ArrayInfo"] = douRecords.GetValueOrDefault(Acc) ?? new List<string>();
                break;
            case 7:
                reward = douSites.GetValueOrDefault(Acc) ?? "";
                break;
            case 8:
                douSites[Acc] = q.OtherReqiur;
                d["MsgID"] = E.Done;
                break;
            default:
            {
                int.TryParse(q.OtherReqiur, out int id);
                JsonElement? g = c.GetProperty("DuiHuanConfig").EnumerateArray().Cast<JsonElement?>().FirstOrDefault(x => x.Value.Int("GoodsID") == id);
                JsonElement? mall = Cfg.Row("Cfg_Mall", "GoodsId", id);
                err = g == null || mall == null ? E.NoGoods : left(g.Value) <= 0 ? E.NotYet : Pay(mall.Value.Int("CostItemId"), mall.Value.Long("CostItemNum"));
                if (err == 0)
                {
                    stock[(act.Int("ID"), id)] = stock.GetValueOrDefault((act.Int("ID"), id)) + 1;
                    reward = mall.Value.Int("GiveItemId") + ":" + mall.Value.Long("GiveItemNum");
                    Acc.Add(reward);
                    if (!douRecords.ContainsKey(Acc))
                    {
                        douRecords[Acc] = new List<string>();
                    }
                    douRecords[Acc].Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "|" + mall.Value.Str("GoodsTitle"));
                }
                break;
            }
        }
        return err;
    }

    /// <summary>
    /// Tells every player online (game notice 20024, all scenes) that this player won an activity's grand prize.
    /// </summary>
    void Notice(JsonElement act, int item, int num)
    {
        string text = "恭喜" + Acc.Nick + "在" + act.Str("Title") + "中获得" + (Cfg.Row("Cfg_Item", "ID", item)?.Str("ItemName") ?? "") + "x" + num;
        foreach (Session t in all.Where(x => x.Acc != null))
        {
            t.Send(PCK.ReportGameNoticeId, new ReportGameNotice { NoticeMsg = text, Type = 1, Level = 1 });
        }
    }

    /// <summary>
    /// Pushes the state of the activities that follow the fish caught.
    /// </summary>
    void Progress()
    {
        foreach (JsonElement act in Acts().Where(a => progressTypes.Contains(a.Int("ActivityType"))))
        {
            Send(PCK.ActivityUserProgressUpdId, new ActivityUserProgressUpd { JsonData = Json(act, ActInfo(act)) });
        }
    }

    /// <summary>
    /// The gold pig holds Rate% of the gold won since it was last broken. A round costs Cost fragments (item 64, one given a day);
    /// each hit either raises the pig one level (odds 1 in 2, up to the last name) or breaks it, paying its gold times its level.
    /// </summary>
    ZaJinZhuInfoRep Pig()
    {
        JsonElement c = Cfg.Root.GetProperty("GoldPig");
        int played = (int)Acc.Counted("d" + Account.Day() + "pig");
        return new ZaJinZhuInfoRep
        {
            RewardList = "", Money = (Acc.Counted("gold") - Acc.Counted("pigbase")) * c.Int("Rate") / 100, Status = played >= c.Int("Times") ? -1 : 0,
            CurType = (int)Math.Max(1, Acc.Counted("pigtype")), PlayedCount = played, TotalCount = c.Int("Times"), CostItemNum = c.Int("Cost")
        };
    }

    static void Activities()
    {
        On(PCK.ActivityAvailableListReqId, (s, b) =>
        {
            if (s.Acc.Claimed.Add("actlogin" + Account.Day()))
            {
                s.Acc.Count("actlogin");
            }
            string list = JsonSerializer.Serialize(Acts().Select(a => new Dictionary<string, int> { ["ID"] = a.Int("ID"), ["ActivityType"] = a.Int("ActivityType") }));
            s.Send(PCK.ActivityAvailableListRepId, new ActivityAvailableListRep { JsonData = list });
        });
        On(PCK.ActivityAvailableListSingleReqId, (s, b) =>
        {
            JsonElement? a = Act(ActivityAvailableListSingleReq.Parser.ParseFrom(b).ActivityId);
            if (a != null)
            {
                Dictionary<string, object> d = a.Value.EnumerateObject().ToDictionary(p => p.Name, p => p.Name == "Config" ? p.Value.GetRawText() : (object)p.Value);
                s.Send(PCK.ActivityAvailableListSingleRepId, new ActivityAvailableListSingleRep { JsonData = JsonSerializer.Serialize(d) });
            }
        });
        On(PCK.ActivityUserInfoReqId, (s, b) =>
        {
            JsonElement? a = Act(ActivityUserInfoReq.Parser.ParseFrom(b).ActivityID);
            if (a != null)
            {
                s.Send(PCK.ActivityUserInfoRepId, new ActivityUserInfoRep { JsonData = Json(a.Value, s.ActInfo(a.Value)) });
            }
        });
        On(PCK.ActivityUserOperationReqId, (s, b) =>
        {
            ActivityUserOperationReq q = ActivityUserOperationReq.Parser.ParseFrom(b);
            JsonElement? a = Act(q.ActivityID);
            if (a != null)
            {
                s.Send(PCK.ActivityUserOperationRepId, new ActivityUserOperationRep { JsonData = Json(a.Value, s.ActOp(a.Value, q)) });
            }
        });
        On(PCK.ActivityReportFinalRewardReqId, (s, b) =>
        {
            int id = FinalRewardReq.Parser.ParseFrom(b).ActivityID;
            FinalRewardRep rep = new FinalRewardRep { ActivityID = id };
            rep.List.AddRange(finals.Where(f => f.act == id).Select(f => f.info));
            s.Send(PCK.ActivityReportFinalRewardRepId, rep);
        });
        On(PCK.ZaJinZhuInfoReqId, (s, b) =>
        {
            ZaJinZhuInfoRep rep = s.Pig();
            string gift = Cfg.Root.GetProperty("GoldPig").Str("Gift");
            rep.RewardList = s.Claim("piggift" + Account.Day(), gift) == 0 ? gift : "";
            s.Send(PCK.ZaJinZhuInfoRepId, rep);
        });
        On(PCK.ZaJinZhuOperationReqId, (s, b) =>
        {
            JsonElement c = Cfg.Root.GetProperty("GoldPig");
            string[] names = c.Str("Names").Split('|');
            ZaJinZhuInfoRep pig = s.Pig();
            string param = null;
            int err = pig.Status < 0 || pig.Money <= 0 ? E.NotYet : pig.CurType == 1 && s.Acc[64] < pig.CostItemNum ? E.Lack : 0;
            if (err == E.Lack)
            {
                param = Cfg.Row("Cfg_Item", "ID", 64)?.Str("ItemName");
            }
            ZaJinZhuOperationRep rep = Res<ZaJinZhuOperationRep>(err, param);
            rep.CurType = pig.CurType;
            if (err == 0)
            {
                s.Acc[64] -= pig.CurType == 1 ? pig.CostItemNum : 0;
                bool up = pig.CurType < names.Length && s.Acc.Rng.Next(2) == 0;
                rep.OperationType = up ? 2 : 1;
                rep.NextType = up ? pig.CurType + 1 : -1;
                rep.TypeName = names[up ? pig.CurType : pig.CurType - 1];
                s.Acc.Counts["pigtype"] = up ? pig.CurType + 1 : 1;
                if (!up)
                {
                    rep.RewardList = "1:" + pig.Money * pig.CurType;
                    s.Acc.Add(rep.RewardList);
                    s.Acc.Counts["pigbase"] = s.Acc.Counted("gold");
                    s.Acc.Count("pig");
                }
            }
            s.Send(PCK.ZaJinZhuOperationRepId, rep);
        });
    }
}
