// Stands in for the game server: guilds (info, members, store room, safes, mall, tasks), share/invite rewards and YY-channel promotions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Google.Protobuf;
using Msg;

/// <summary>
/// A guild: members by account id (the leader first), applications, store room and contribution.
/// </summary>
class Clan
{
    public static readonly List<Clan> All = new List<Clan>();
    public static readonly Dictionary<int, Clan> Of = new Dictionary<int, Clan>();
    public int Id, Level = 1, Leader, ApplyMul, ApplyVip;
    public long GongXian;
    public string Name, Xuanyan;
    public bool AllowApply = true;
    public readonly List<int> Members = new List<int>(), Applies = new List<int>();
    public readonly Dictionary<int, long> Store = new Dictionary<int, long>();
    /// <summary>
    /// Contribution of this week: "week" for the guild, "week:accountId" for a member.
    /// </summary>
    public readonly Dictionary<string, long> Week = new Dictionary<string, long>();

    public JsonElement Cfg
    {
        get { return global::Cfg.Row("Cfg_Guild_Level", "GuildLevel", Level).Value; }
    }

    public long Gx(int member = 0)
    {
        return Week.TryGetValue(Account.Week() + (member == 0 ? "" : ":" + member), out long v) ? v : 0;
    }
}

/// <summary>
/// A guild safe: items locked by the owner under a password; whoever gives the number and the password takes them.
/// Status 1 holds items, 2 is locked after three wrong passwords, 3 is emptied.
/// </summary>
class Safe
{
    public static readonly List<Safe> All = new List<Safe>();
    public int Id, Owner, Item, Num, Status = 1, Fails;
    public string Pw, Head;
}

partial class Session
{
    /// <summary>
    /// Guild error and notice ids of the data file's Cfg_Err table.
    /// </summary>
    const int InGuild = 20301, NoGuild = 20302, NotLeader = 20303, BadName = 20304, GuildFull = 20305, NoApply = 20306, Applied = 20307,
        Joined = 20308, SafePw = 20309, SafeLocked = 20310, LeaderStays = 20311, Invited = 20312, Refused = 20313, LevelUp = 20314;

    /// <summary>
    /// What a guild task counts, by its GotoType: 1 shots, 2 tower plays, 3 fish caught, 4 gem city rounds, 5 DaNaoLongGong rounds.
    /// </summary>
    static readonly string[] guildMetric = { "", "fire", "pata", "catch", "bsmc", "dnlg" };
    static readonly Dictionary<int, (int task, long from)[]> guildTasks = new Dictionary<int, (int, long)[]>();
    static readonly Dictionary<int, List<(int item, int num, int price)>> guildMall = new Dictionary<int, List<(int, int, int)>>();
    static readonly Dictionary<int, (int clan, int to)> inviteOf = new Dictionary<int, (int, int)>();
    static readonly Dictionary<int, int> shareParent = new Dictionary<int, int>();
    static readonly Dictionary<int, List<string>> safeLog = new Dictionary<int, List<string>>();
    static int inviteSeq;

    static JsonElement GuildCfg
    {
        get { return Cfg.Root.GetProperty("Guild"); }
    }

    Clan MyClan
    {
        get { return Clan.Of.TryGetValue(Acc.Id, out Clan c) ? c : null; }
    }

    static void Push(int account, PCK cmd, IMessage msg)
    {
        foreach (Session t in all.Where(x => x.Acc != null && x.Acc.Id == account))
        {
            t.Send(cmd, msg);
        }
    }

    /// <summary>
    /// Takes a cost text "itemId:num|..." when the account holds it all; false when it lacks some.
    /// </summary>
    bool Pay(string cost)
    {
        if (Cfg.Pairs(cost).Any(p => Acc[p.id] < p.num))
        {
            return false;
        }
        Acc.Add(Times(cost, -1));
        return true;
    }

    static GuildRankInfo RankInfo(Clan c)
    {
        return new GuildRankInfo
        {
            AllowApply = c.AllowApply, MaxPlayerNum = c.Cfg.Int("MaxPlayerNum"), PlayerNum = c.Members.Count, ApplyMul = c.ApplyMul, ApplyVip = c.ApplyVip,
            GuildLevel = c.Level, GuildName = c.Name, GuildId = c.Id, LeaderNick = Account.ById(c.Leader).Nick, Xuanyan = c.Xuanyan
        };
    }

    static void JoinClan(Clan c, Account a)
    {
        c.Members.Add(a.Id);
        Clan.Of[a.Id] = c;
        foreach (Clan other in Clan.All)
        {
            other.Applies.Remove(a.Id);
        }
        GuildJoinReport report = new GuildJoinReport { MsgId = Joined, MsgParam = a.Nick };
        c.Members.ForEach(m => Push(m, PCK.GuildJoinReportId, report));
    }

    static void LeaveClan(Clan c, int member)
    {
        c.Members.Remove(member);
        Clan.Of.Remove(member);
    }

    /// <summary>
    /// Today's guild tasks of the account (rolled from Cfg_Guild_Task with its generator; a refresh rolls again).
    /// </summary>
    (int task, long from)[] GuildTasks(bool roll = false)
    {
        string key = "gtask" + Account.Day();
        if (roll || !guildTasks.ContainsKey(Acc.Id) || Acc.Counted(key) == 0)
        {
            JsonElement[] rows = Cfg.Rows("Cfg_Guild_Task").OrderBy(t => Acc.Rng.Next()).Take(GuildCfg.Int("TaskNum")).ToArray();
            guildTasks[Acc.Id] = rows.Select(t => (t.Int("TaskID"), Acc.Counted(guildMetric[t.Int("GotoType")]))).ToArray();
            Acc.Counts[key] = 1;
            Acc.Claimed.RemoveWhere(k => k.StartsWith(key + ":"));
        }
        return guildTasks[Acc.Id];
    }

    GuildTaskInfo TaskInfo((int task, long from) t)
    {
        JsonElement c = Cfg.Row("Cfg_Guild_Task", "TaskID", t.task).Value;
        long n = Math.Min(Acc.Counted(guildMetric[c.Int("GotoType")]) - t.from, c.Int("TargetNum"));
        int status = Acc.Claimed.Contains("gtask" + Account.Day() + ":" + t.task) ? 2 : n >= c.Int("TargetNum") ? 1 : 0;
        return new GuildTaskInfo { TaskID = t.task, SortID = c.Int("SortID"), TaskProgress = (int)n, TaskStatus = status };
    }

    /// <summary>
    /// The guild mall of the account: goods rolled from the data file's pool into the open cells.
    /// </summary>
    List<(int item, int num, int price)> Mall(bool roll = false)
    {
        if (roll || !guildMall.ContainsKey(Acc.Id))
        {
            int cells = guildMall.TryGetValue(Acc.Id, out var old) ? old.Count : GuildCfg.Int("MallCells");
            guildMall[Acc.Id] = Enumerable.Range(0, cells).Select(i => Goods()).ToList();
        }
        return guildMall[Acc.Id];
    }

    (int item, int num, int price) Goods()
    {
        string[] pool = GuildCfg.Str("MallGoods").Split('|');
        int[] g = pool[Acc.Rng.Next(pool.Length)].Split(':').Select(int.Parse).ToArray();
        return (g[0], g[1], g[2]);
    }

    void SafeLog(int account, string text)
    {
        if (!safeLog.ContainsKey(account))
        {
            safeLog[account] = new List<string>();
        }
        safeLog[account].Insert(0, DateTime.Now.ToString("MM-dd HH:mm ") + text);
    }

    /// <summary>
    /// A guild request that needs the guild (and, when leader is set, its leadership): the handler gets the guild or the reply gets the error.
    /// </summary>
    static void OnClan<T>(PCK id, PCK rep, bool leader, Func<Session, Clan, byte[], int> handler) where T : IMessage, new()
    {
        On(id, (s, b) =>
        {
            Clan c = s.MyClan;
            int err = c == null ? NoGuild : leader && c.Leader != s.Acc.Id ? NotLeader : handler(s, c, b);
            s.Send(rep, Res<T>(err, null, E.Done));
        });
    }

    static void Guilds()
    {
        On(PCK.GuildConfigReqId, (s, b) => s.Send(PCK.GuildConfigRepId, new GuildConfigRep
        {
            ShowIcon = s.Acc.CurMultiple >= Cfg.Rows("Cfg_Guild").First().Int("ShowGuildMul")
        }));
        On(PCK.GuildInfoReqId, (s, b) =>
        {
            Clan c = s.MyClan;
            GuildInfoRep rep = new GuildInfoRep { MaxSafeNum = GuildCfg.Int("MaxSafeNum"), MinUseSafeVip = GuildCfg.Int("MinUseSafeVip") };
            if (c != null)
            {
                GuildRankInfo r = RankInfo(c);
                rep.GuildId = c.Id;
                rep.GuildLevel = c.Level;
                rep.AllowApply = c.AllowApply;
                rep.LeaderUserId = c.Leader;
                rep.IsOpenVipCtl = true;
                rep.GuildName = c.Name;
                rep.LeaderNick = r.LeaderNick;
                rep.PlayerNum = r.PlayerNum;
                rep.MaxPlayerNum = r.MaxPlayerNum;
                rep.Xuanyan = c.Xuanyan;
                rep.ApplyMul = c.ApplyMul;
                rep.ApplyVip = c.ApplyVip;
            }
            s.Send(PCK.GuildInfoRepId, rep);
        });
        On(PCK.GuildMemberReqId, (s, b) =>
        {
            GuildMemberRep rep = new GuildMemberRep();
            Clan c = s.MyClan;
            rep.GuildMemberList.AddRange((c?.Members ?? new List<int>()).Select(Account.ById)
                .Select(a => new GuildMemberInfo { Honor = a.Id == c.Leader ? 1 : 2, Nick = a.Nick, AvatarId = a.AvatarId, VipLevel = a.Vip }));
            s.Send(PCK.GuildMemberRepId, rep);
        });
        On(PCK.GuildCreateReqId, (s, b) =>
        {
            string name = GuildCreateReq.Parser.ParseFrom(b).GuildName.Trim();
            JsonElement cfg = Cfg.Rows("Cfg_Guild").First();
            string cost = "2:" + cfg.Int("CreateGuildCost");
            int err = s.MyClan != null ? InGuild : name == "" || name.Length > 14 ? BadName : Clan.All.Any(x => x.Name == name) ? E.Taken
                : s.Acc.Vip < cfg.Int("CreateGuildVip") ? E.Vip : !s.Pay(cost) ? E.Lack : 0;
            if (err == 0)
            {
                Clan c = new Clan { Id = 1001 + Clan.All.Count, Name = name, Leader = s.Acc.Id, Xuanyan = cfg.Str("Xuanyan") };
                Clan.All.Add(c);
                JoinClan(c, s.Acc);
            }
            s.Send(PCK.GuildCreateRepId, Res<GuildCreateRep>(err, Lacks(err, 2), E.Done));
        });
        On(PCK.GuildRankReqId, (s, b) =>
        {
            int type = GuildRankReq.Parser.ParseFrom(b).RankType;
            IOrderedEnumerable<Clan> list = type == 1 ? Clan.All.OrderByDescending(c => c.Level).ThenByDescending(c => c.GongXian)
                : Clan.All.OrderByDescending(c => c.AllowApply && c.Members.Count < c.Cfg.Int("MaxPlayerNum")).ThenByDescending(c => c.Members.Count);
            GuildRankRep rep = new GuildRankRep();
            rep.List.AddRange(list.ThenBy(c => c.Id).Take(20).Select(RankInfo));
            s.Send(PCK.GuildRankRepId, rep);
        });
        On(PCK.GuildSearchReqId, (s, b) =>
        {
            string name = GuildSearchReq.Parser.ParseFrom(b).GuildName.Trim();
            Clan c = Clan.All.FirstOrDefault(x => x.Name == name || x.Id.ToString() == name);
            s.Send(PCK.GuildSearchRepId, c == null ? new GuildSearchRep()
                : new GuildSearchRep { GuildId = c.Id, GuildName = c.Name, LeaderNick = Account.ById(c.Leader).Nick, Xuanyan = c.Xuanyan });
        });
        On(PCK.GuildApplyReqId, (s, b) =>
        {
            Clan c = Clan.All.FirstOrDefault(x => x.Id == GuildApplyReq.Parser.ParseFrom(b).GuildId);
            int err = s.MyClan != null ? InGuild : c == null ? NoGuild : !c.AllowApply ? NoApply : c.Members.Count >= c.Cfg.Int("MaxPlayerNum") ? GuildFull
                : s.Acc.CurMultiple < c.ApplyMul ? E.Cannon : s.Acc.Vip < c.ApplyVip ? E.Vip : c.Applies.Contains(s.Acc.Id) ? Applied : 0;
            if (err == 0)
            {
                c.Applies.Add(s.Acc.Id);
                Push(c.Leader, PCK.GuildNewApplyReportId, null);
            }
            s.Send(PCK.GuildApplyRepId, new GuildApplyRep { MsgId = err == 0 ? Applied : err });
        });
        On(PCK.GuildApplyListReqId, (s, b) =>
        {
            GuildApplyListRep rep = new GuildApplyListRep();
            rep.List.AddRange((s.MyClan?.Applies ?? new List<int>()).Select(Account.ById)
                .Select(a => new GuildApplyInfo { ApplyId = a.Id, Mul = a.CurMultiple, Nick = a.Nick, AvatarID = a.AvatarId, VipLevel = a.Vip }));
            s.Send(PCK.GuildApplyListRepId, rep);
        });
        OnClan<GuildProcessApplyRep>(PCK.GuildProcessApplyReqId, PCK.GuildProcessApplyRepId, true, (s, c, b) =>
        {
            GuildProcessApplyReq q = GuildProcessApplyReq.Parser.ParseFrom(b);
            Account a = Account.ById(q.ApplyId);
            if (!c.Applies.Contains(q.ApplyId) || a == null)
            {
                return E.NotYet;
            }
            c.Applies.Remove(q.ApplyId);
            if (q.OptType != 1)
            {
                return 0;
            }
            int err = Clan.Of.ContainsKey(a.Id) ? InGuild : c.Members.Count >= c.Cfg.Int("MaxPlayerNum") ? GuildFull : 0;
            if (err == 0)
            {
                JoinClan(c, a);
            }
            return err;
        });
        OnClan<GuildInviteRep>(PCK.GuildInviteReqId, PCK.GuildInviteRepId, true, (s, c, b) =>
        {
            Account a = Account.Find(GuildInviteReq.Parser.ParseFrom(b).Nick.Trim());
            bool online = a != null && all.Any(x => x.Acc == a);
            int err = a == null || !online ? E.NoUser : Clan.Of.ContainsKey(a.Id) ? InGuild : c.Members.Count >= c.Cfg.Int("MaxPlayerNum") ? GuildFull : 0;
            if (err == 0)
            {
                inviteOf[++inviteSeq] = (c.Id, a.Id);
                Push(a.Id, PCK.GuildInviteReportId, new GuildInviteReport { InviteUserNick = s.Acc.Nick, GuildName = c.Name, InviteId = inviteSeq });
            }
            return err;
        });
        On(PCK.GuildInviteReplyReqId, (s, b) =>
        {
            GuildInviteReplyReq q = GuildInviteReplyReq.Parser.ParseFrom(b);
            Clan c = inviteOf.TryGetValue(q.InviteId, out var v) && v.to == s.Acc.Id ? Clan.All.FirstOrDefault(x => x.Id == v.clan) : null;
            int err = c == null ? NoGuild : !q.Agree ? 0 : s.MyClan != null ? InGuild : c.Members.Count >= c.Cfg.Int("MaxPlayerNum") ? GuildFull : 0;
            inviteOf.Remove(q.InviteId);
            if (c != null)
            {
                Push(c.Leader, PCK.GuildInviteResultReportId, new GuildInviteResultReport { MsgId = err == 0 && q.Agree ? Joined : Refused, MsgParam = s.Acc.Nick });
            }
            if (err == 0 && q.Agree)
            {
                JoinClan(c, s.Acc);
            }
            GuildInviteReplyRep rep = Res<GuildInviteReplyRep>(err == 0 && !q.Agree ? Refused : err, s.Acc.Nick, Joined);
            s.Send(PCK.GuildInviteReplyRepId, rep);
        });
        OnClan<GuildExitRep>(PCK.GuildExitReqId, PCK.GuildExitRepId, false, (s, c, b) =>
        {
            if (c.Leader == s.Acc.Id)
            {
                return LeaderStays;
            }
            LeaveClan(c, s.Acc.Id);
            return 0;
        });
        On(PCK.GuildAllEndReqId, (s, b) =>
        {
            Clan c = s.MyClan;
            int err = c == null ? NoGuild : c.Leader != s.Acc.Id ? NotLeader : 0;
            if (err == 0)
            {
                c.Members.ToList().ForEach(m => LeaveClan(c, m));
                Clan.All.Remove(c);
            }
            s.Send(PCK.GuildAllEndRepId, Res<GuildGoToHellRep>(err, null, E.Done));
        });
        OnClan<GuildXuanyanUpdRep>(PCK.GuildXuanyanUpdReqId, PCK.GuildXuanyanUpdRepId, true, (s, c, b) =>
        {
            c.Xuanyan = GuildXuanyanUpdReq.Parser.ParseFrom(b).Xuanyan;
            return 0;
        });
        OnClan<GuildAllowApplyUpdRep>(PCK.GuildAllowApplyUpdReqId, PCK.GuildAllowApplyUpdRepId, true, (s, c, b) =>
        {
            c.AllowApply = GuildAllowApplyUpdReq.Parser.ParseFrom(b).AllowApply;
            return 0;
        });
        OnClan<GuildApplyMulUpdRep>(PCK.GuildApplyMulUpdReqId, PCK.GuildApplyMulUpdRepId, true, (s, c, b) =>
        {
            c.ApplyMul = Math.Max(0, GuildApplyMulUpdReq.Parser.ParseFrom(b).ApplyMul);
            return 0;
        });
        OnClan<GuildApplyVipUpdRep>(PCK.GuildApplyVipUpdReqId, PCK.GuildApplyVipUpdRepId, true, (s, c, b) =>
        {
            c.ApplyVip = Math.Max(0, GuildApplyVipUpdReq.Parser.ParseFrom(b).ApplyVip);
            return 0;
        });
        On(PCK.GuildCangkuReqId, (s, b) =>
        {
            GuildCangkuRep rep = new GuildCangkuRep();
            rep.GuildCangkuList.AddRange((s.MyClan?.Store ?? new Dictionary<int, long>()).Where(i => i.Value > 0).Select(i => new BagInfo { ItemId = i.Key, ItemNum = (int)i.Value }));
            s.Send(PCK.GuildCangkuRepId, rep);
        });
        OnClan<GuildCangkuItemSaveRep>(PCK.GuildCangkuItemSaveReqId, PCK.GuildCangkuItemSaveRepId, false, (s, c, b) =>
        {
            GuildCangkuItemSaveReq q = GuildCangkuItemSaveReq.Parser.ParseFrom(b);
            if (q.ItemNum <= 0 || !s.Pay(q.ItemId + ":" + q.ItemNum))
            {
                return E.Lack;
            }
            c.Store[q.ItemId] = (c.Store.TryGetValue(q.ItemId, out long n) ? n : 0) + q.ItemNum;
            return 0;
        });
        OnClan<GuildCangkuItemGetRep>(PCK.GuildCangkuItemGetReqId, PCK.GuildCangkuItemGetRepId, false, (s, c, b) =>
        {
            GuildCangkuItemGetReq q = GuildCangkuItemGetReq.Parser.ParseFrom(b);
            if (q.ItemNum <= 0 || !c.Store.TryGetValue(q.ItemId, out long n) || n < q.ItemNum)
            {
                return E.Lack;
            }
            c.Store[q.ItemId] = n - q.ItemNum;
            s.Acc[q.ItemId] += q.ItemNum;
            return 0;
        });
        On(PCK.GuildSafeReqId, (s, b) =>
        {
            GuildSafeRep rep = new GuildSafeRep();
            rep.GuildSafeInfoList.AddRange(Safe.All.Where(x => x.Owner == s.Acc.Id && x.Status != 3)
                .Select(x => new GuildSafeSelfInfo { Id = x.Id, HeadImg = x.Head, Status = x.Status, Pw = x.Pw }));
            rep.TotalSafeNum = rep.GuildSafeInfoList.Count;
            s.Send(PCK.GuildSafeRepId, rep);
        });
        On(PCK.GuildSafeItemSaveReqId, (s, b) =>
        {
            GuildSafeItemSaveReq q = GuildSafeItemSaveReq.Parser.ParseFrom(b);
            int used = Safe.All.Count(x => x.Owner == s.Acc.Id && x.Status != 3);
            int err = s.MyClan == null ? NoGuild : s.Acc.Vip < GuildCfg.Int("MinUseSafeVip") ? E.Vip : used >= GuildCfg.Int("MaxSafeNum") ? E.Full
                : q.ItemNum <= 0 || !s.Pay(q.ItemId + ":" + q.ItemNum) ? E.Lack : 0;
            GuildSafeItemSaveRep rep = Res<GuildSafeItemSaveRep>(err);
            if (err == 0)
            {
                Safe safe = new Safe { Id = 10000001 + Safe.All.Count, Owner = s.Acc.Id, Item = q.ItemId, Num = q.ItemNum, Head = q.HeadImg };
                safe.Pw = q.Password != "" ? q.Password : (safe.Id * 7919 % 900000 + 100000).ToString();
                Safe.All.Add(safe);
                rep.OtherCode = safe.Id;
                rep.MsgParam = safe.Pw;
                s.SafeLog(s.Acc.Id, "存入" + Cfg.Row("Cfg_Item", "ID", q.ItemId)?.Str("ItemName") + "x" + q.ItemNum + " 编号" + safe.Id);
            }
            s.Send(PCK.GuildSafeItemSaveRepId, rep);
        });
        On(PCK.GuildSafeItemGetReqId, (s, b) =>
        {
            GuildSafeItemGetReq q = GuildSafeItemGetReq.Parser.ParseFrom(b);
            Safe safe = Safe.All.FirstOrDefault(x => x.Id == q.SafeId);
            int err = s.MyClan == null ? NoGuild : safe == null || safe.Status == 3 ? E.NotYet : safe.Status == 2 ? SafeLocked : safe.Pw != q.Password ? SafePw : 0;
            if (err == SafePw && ++safe.Fails >= 3)
            {
                safe.Status = 2;
            }
            GuildSafeItemGetRep rep = Res<GuildSafeItemGetRep>(err);
            if (err == 0)
            {
                safe.Status = 3;
                s.Acc[safe.Item] += safe.Num;
                rep.GetItemString = safe.Item + ":" + safe.Num;
                s.SafeLog(s.Acc.Id, "领取保险柜" + safe.Id);
                if (safe.Owner != s.Acc.Id)
                {
                    s.SafeLog(safe.Owner, s.Acc.Nick + "领取了保险柜" + safe.Id);
                }
            }
            s.Send(PCK.GuildSafeItemGetRepId, rep);
        });
        On(PCK.GuildSafeSearchReqId, (s, b) =>
        {
            Safe safe = Safe.All.FirstOrDefault(x => x.Id == GuildSafeSearchReq.Parser.ParseFrom(b).SafeId);
            GuildSafeSearchRep rep = Res<GuildSafeSearchRep>(safe == null ? E.NotYet : 0);
            if (safe != null)
            {
                rep.SafeId = safe.Id;
                rep.HeadImg = safe.Head;
                rep.Nick = Account.ById(safe.Owner).Nick;
                rep.Status = safe.Status;
            }
            s.Send(PCK.GuildSafeSearchRepId, rep);
        });
        On(PCK.GuildSafeRecordReqId, (s, b) =>
        {
            GuildSafeRecordRep rep = new GuildSafeRecordRep { Tag = 1 };
            rep.GuildSafeRecordList.AddRange(safeLog.TryGetValue(s.Acc.Id, out var log) ? log.Take(30) : new string[0]);
            s.Send(PCK.GuildSafeRecordRepId, rep);
        });
        On(PCK.GuildUpdLevelInfoReqId, (s, b) => s.Send(PCK.GuildUpdLevelInfoRepId, new GuildUpdLevelInfoRep { GuildLevel = s.MyClan?.Level ?? 0, CurGongXian = s.MyClan?.GongXian ?? 0 }));
        OnClan<GuildUpdLevelRep>(PCK.GuildUpdLevelReqId, PCK.GuildUpdLevelRepId, true, (s, c, b) =>
        {
            JsonElement lv = c.Cfg;
            if (lv.Int("NextLevel") == 0 || c.GongXian < lv.Long("UpdCostGongXian"))
            {
                return E.NotYet;
            }
            c.GongXian -= lv.Long("UpdCostGongXian");
            c.Level = lv.Int("NextLevel");
            return 0;
        });
        On(PCK.GuildMallGoodsListReqId, (s, b) =>
        {
            GuildMallGoodsListRep rep = new GuildMallGoodsListRep();
            rep.GoodsList.AddRange(s.Mall().Select((g, i) => new GuildMallGoodsInfo { ItemId = g.item, ItemNum = g.num, Price = g.price, CellID = i + 1 })
                .Where(g => g.ItemId != 0));
            s.Send(PCK.GuildMallGoodsListRepId, rep);
        });
        OnClan<GuildMallBuyGoodsRep>(PCK.GuildMallBuyGoodsReqId, PCK.GuildMallBuyGoodsRepId, false, (s, c, b) =>
        {
            int cell = GuildMallBuyGoodsReq.Parser.ParseFrom(b).CellID - 1;
            var mall = s.Mall();
            if (cell < 0 || cell >= mall.Count || mall[cell].item == 0)
            {
                return E.NoGoods;
            }
            if (!s.Pay("1:" + mall[cell].price))
            {
                return E.Gold;
            }
            s.Acc[mall[cell].item] += mall[cell].num;
            mall[cell] = (0, 0, 0);
            return 0;
        });
        OnClan<GuildMallRefreshRep>(PCK.GuildMallRefreshReqId, PCK.GuildMallRefreshRepId, false, (s, c, b) =>
        {
            if (!s.Pay(GuildCfg.Str("MallRefreshCost")))
            {
                return E.Lack;
            }
            s.Mall(true);
            return 0;
        });
        OnClan<GuildMallBuyCellRep>(PCK.GuildMallBuyCellReqId, PCK.GuildMallBuyCellRepId, false, (s, c, b) =>
        {
            int cells = s.Mall().Count;
            if (cells >= c.Cfg.Int("MaxGoodsCell"))
            {
                return E.NotYet;
            }
            if (!s.Pay(GuildCfg.Str("CellCost")))
            {
                return E.Lack;
            }
            s.Mall().Add(s.Goods());
            return 0;
        });
        On(PCK.GuildTaskInfoReqId, (s, b) =>
        {
            Clan c = s.MyClan;
            GuildTaskInfoRep rep = new GuildTaskInfoRep { UserGongXian = (int)(c?.Gx(s.Acc.Id) ?? 0), GGongXian = (int)(c?.Gx() ?? 0), RefreshCost = GuildCfg.Str("TaskRefreshCost") };
            rep.LeijiRewardAlreadyGet = string.Join("|", Cfg.Rows("Cfg_Guild_GXReward").Select(r => r.Int("GongXianNum")).Where(n => s.Acc.Claimed.Contains("gx" + Account.Week() + ":" + n)));
            rep.TaskList.AddRange(s.GuildTasks().Select(s.TaskInfo));
            s.Send(PCK.GuildTaskInfoRepId, rep);
        });
        OnClan<GuildTaskRefreshRep>(PCK.GuildTaskRefreshReqId, PCK.GuildTaskRefreshRepId, false, (s, c, b) =>
        {
            if (!s.Pay(GuildCfg.Str("TaskRefreshCost")))
            {
                return E.Lack;
            }
            s.GuildTasks(true);
            return 0;
        });
        On(PCK.GuildTaskGetRewardReqId, (s, b) =>
        {
            int id = GuildTaskGetRewardReq.Parser.ParseFrom(b).TaskID;
            Clan c = s.MyClan;
            GuildTaskInfo[] ready = c == null ? new GuildTaskInfo[0] : s.GuildTasks().Select(s.TaskInfo).Where(t => t.TaskStatus == 1 && (id == 0 || t.TaskID == id)).ToArray();
            List<string> reward = new List<string>();
            foreach (GuildTaskInfo t in ready)
            {
                JsonElement cfg = Cfg.Row("Cfg_Guild_Task", "TaskID", t.TaskID).Value;
                string other = cfg.Str("OtherReward").Replace('|', ':');
                s.Claim("gtask" + Account.Day() + ":" + t.TaskID, "1:" + cfg.Int("RewardGCoin") + (other == "" ? "" : "|" + other));
                reward.Add("1:" + cfg.Int("RewardGCoin") + (other == "" ? "" : "|" + other));
                long gx = cfg.Long("RewardGongXian");
                c.GongXian += gx;
                foreach (string k in new[] { Account.Week(), Account.Week() + ":" + s.Acc.Id })
                {
                    c.Week[k] = (c.Week.TryGetValue(k, out long w) ? w : 0) + gx;
                }
            }
            if (c != null && ready.Length > 0 && c.Cfg.Int("NextLevel") != 0 && c.GongXian >= c.Cfg.Long("UpdCostGongXian"))
            {
                Push(c.Leader, PCK.GuildLevelUpdReadyReportId, new GuildLevelUpdReadyReport { Type = 1 });
            }
            GuildTaskGetRewardRep rep = Res<GuildTaskGetRewardRep>(c == null ? NoGuild : ready.Length == 0 ? E.NotYet : 0);
            rep.RewardList = string.Join("|", reward);
            s.Send(PCK.GuildTaskGetRewardRepId, rep);
        });
        On(PCK.GuildLeijiGxrewardGetReqId, (s, b) =>
        {
            int n = GuildLeijiGXRewardGetReq.Parser.ParseFrom(b).GongXianNum;
            Clan c = s.MyClan;
            JsonElement? r = Cfg.Row("Cfg_Guild_GXReward", "GongXianNum", n);
            int err = c == null ? NoGuild : r == null || c.Gx() < n || c.Gx(s.Acc.Id) < r.Value.Int("NeedUserGongXian") ? E.NotYet
                : s.Claim("gx" + Account.Week() + ":" + n, r.Value.Str("RewardList"));
            GuildLeijiGXRewardGetRep rep = Res<GuildLeijiGXRewardGetRep>(err);
            rep.RewardList = err == 0 ? r.Value.Str("RewardList") : "";
            s.Send(PCK.GuildLeijiGxrewardGetRepId, rep);
        });
        On(PCK.GuildGongXianWeekRankReqId, (s, b) =>
        {
            Clan c = s.MyClan;
            GuildGongXianWeekRankRep rep = new GuildGongXianWeekRankRep();
            rep.Lst.AddRange((c?.Members ?? new List<int>()).Select(Account.ById).OrderByDescending(a => c.Gx(a.Id)).ThenBy(a => a.Id)
                .Select((a, i) => new GuildGongXianWeekRankInfo { Nick = a.Nick, VipLevel = a.Vip, AvatarID = a.AvatarId, WeekGongXian = (int)c.Gx(a.Id), Rank = i + 1 }));
            s.Send(PCK.GuildGongXianWeekRankRepId, rep);
        });
        Shares();
    }

    static JsonElement ShareCfg
    {
        get { return Cfg.Root.GetProperty("Share"); }
    }

    /// <summary>
    /// Rewards that the invited players earned for the account and it has not claimed: one per player and tier
    /// of the Mul ("multiple:itemId:num") and Vip ("vip:itemId:num") lists that the player reached.
    /// </summary>
    List<(string key, string reward)> FriendRewards()
    {
        List<(string, string)> list = new List<(string, string)>();
        foreach (Account a in shareParent.Where(p => p.Value == Acc.Id).Select(p => Account.ById(p.Key)))
        {
            foreach (string kind in new[] { "Mul", "Vip" })
            {
                foreach (string[] t in ShareCfg.Str(kind).Split('|').Select(x => x.Split(':')))
                {
                    string key = "share" + kind + a.Id + ":" + t[0];
                    if ((kind == "Mul" ? a.CurMultiple : a.Vip) >= int.Parse(t[0]) && !Acc.Claimed.Contains(key))
                    {
                        list.Add((key, t[1] + ":" + t[2]));
                    }
                }
            }
        }
        return list;
    }

    static void Shares()
    {
        On(PCK.ShareStatusReqId, (s, b) =>
        {
            JsonElement c = ShareCfg;
            ShareStatusRep rep = new ShareStatusRep
            {
                MaxShareReward = c.Str("Max"), EachShareReward = c.Str("Each"), RedCodeRewardCfg = c.Str("RedCode"), MulRewardCfg = c.Str("Mul"), VipRewardCfg = c.Str("Vip"),
                MaxMul = c.Int("MaxMul"), OldUserId = c.Int("OldUserId"), RegTimeLimit = c.Int("RegDays"), IsRegTimeOutOfCfg = (DateTime.Today - s.Acc.RegDay).Days >= c.Int("RegDays"),
                ShareReward = string.Join("|", s.FriendRewards().Select(r => r.reward))
            };
            rep.UserInfo.AddRange(shareParent.Where(p => p.Value == s.Acc.Id).Select(p => Account.ById(p.Key)).Select(a => new ShareUserInfo { NickName = a.Nick, Mul = a.CurMultiple, Vip = a.Vip }));
            rep.ShareUserNum = rep.UserInfo.Count;
            s.Send(PCK.ShareStatusRepId, rep);
        });
        On(PCK.GetDailyShareRewardReqId, (s, b) =>
        {
            int id = GetDailyShareRewardReq.Parser.ParseFrom(b).ShareId;
            string each = ShareCfg.Str("Each");
            int err = id < 1 || id > 2 ? E.NotYet : s.Claim("share" + Account.Day() + ":" + id, each);
            GetDailyShareRewardRep rep = new GetDailyShareRewardRep { Tag = err == 0 ? 1 : 0, MsgID = err, RewardList = err == 0 ? each : "" };
            s.Send(PCK.GetDailyShareRewardRepId, rep);
        });
        On(PCK.SetShareParentReqId, (s, b) =>
        {
            int parent = SetShareParentReq.Parser.ParseFrom(b).ParentUID;
            int up = parent;
            while (shareParent.TryGetValue(up, out int next) && up != s.Acc.Id)
            {
                up = next;
            }
            string gift = ShareCfg.Str("RedCode");
            int err = Account.ById(parent) == null || parent == s.Acc.Id || up == s.Acc.Id ? E.NoCode : shareParent.ContainsKey(s.Acc.Id) ? E.Claimed
                : s.Acc.Id < ShareCfg.Int("OldUserId") || (DateTime.Today - s.Acc.RegDay).Days >= ShareCfg.Int("RegDays") ? E.NotYet : s.Claim("sharecode", gift);
            if (err == 0)
            {
                shareParent[s.Acc.Id] = parent;
                Push(parent, PCK.ShareUpdateId, new ShareUpdate());
            }
            SetShareParentRep rep = Res<SetShareParentRep>(err);
            rep.RewardList = err == 0 ? gift : "";
            s.Send(PCK.SetShareParentRepId, rep);
        });
        On(PCK.GetFriendRewardReqId, (s, b) =>
        {
            var list = s.FriendRewards();
            list.ForEach(r => s.Claim(r.key, r.reward));
            s.Send(PCK.GetFriendRewardRepId, new GetFriendRewardRep
            {
                Tag = list.Count > 0 ? 1 : 0, RewardList = string.Join("|", list.Select(r => r.reward)), ChildNum = shareParent.Count(p => p.Value == s.Acc.Id)
            });
        });
        On(PCK.GetShareRewardStatusReqId, (s, b) => s.Send(PCK.GetShareRewardStatusRepId, new GetShareRewardStatusRep { HasReward = s.FriendRewards().Count > 0 ? 1 : 0 }));
        YYs();
    }

    /// <summary>
    /// The YY rows of a type (1 newbie, 2 login days, 3 cannon multiple, 4 level) as requirement and reward.
    /// </summary>
    static IEnumerable<(int need, string reward)> YY(int type)
    {
        return Cfg.Rows("Cfg_YYConfig").Where(r => r.Int("ActivityType") == type).Select(r => (r.Int("RequirNum"), r.Str("RewardList")));
    }

    /// <summary>
    /// The YY level is the account's VIP level (the panel tests it as such); login days count the days on which the lobby asked for YY info.
    /// </summary>
    GetYYUserInfoRep YYInfo()
    {
        Acc.Claimed.Add("yylogin" + Account.Day());
        string Got(int type)
        {
            return string.Join("|", YY(type).Where(r => Acc.Claimed.Contains("yy" + type + ":" + r.need)).Select(r => r.need));
        }
        return new GetYYUserInfoRep
        {
            LeiJiLoginDays = Acc.Claimed.Count(k => k.StartsWith("yylogin")), YYLevel = Acc.Vip, NewPlayerRewardGet = Acc.Claimed.Contains("yy1") ? 2 : 1,
            LeiJiLoginRewardGet = (int)Acc.Counted("yyloginclaimed"), YYMltipleRewardGet = Got(3), YYLevelRewardGet = Got(4)
        };
    }

    /// <summary>
    /// A YY claim: the reward of the row when have reaches it, once per row; the reply is of type T.
    /// </summary>
    static void OnYY<T>(PCK id, PCK rep, int type, Func<Session, byte[], int> need, Func<Session, long> have) where T : IMessage, new()
    {
        On(id, (s, b) =>
        {
            int n = need(s, b);
            string reward = YY(type).Where(r => r.need == n).Select(r => r.reward).FirstOrDefault();
            int err = reward == null || have(s) < n ? E.NotYet : s.Claim("yy" + type + (type == 1 ? "" : ":" + n), reward);
            T m = Res<T>(err);
            m.Descriptor.FindFieldByName("RewardList").Accessor.SetValue(m, err == 0 ? reward : "");
            if (err == 0 && type == 2)
            {
                s.Acc.Counts["yyloginclaimed"] = n;
            }
            s.Send(rep, m);
        });
    }

    static void YYs()
    {
        On(PCK.GetYyuserInfoReqId, (s, b) => s.Send(PCK.GetYyuserInfoRepId, s.YYInfo()));
        OnYY<GetYYNewPlayerRewardRep>(PCK.GetYynewPlayerRewardReqId, PCK.GetYynewPlayerRewardRepId, 1, (s, b) => YY(1).First().need, s => long.MaxValue);
        OnYY<GetYYLoginRewardRep>(PCK.GetYyloginRewardReqId, PCK.GetYyloginRewardRepId, 2, (s, b) => (int)s.Acc.Counted("yyloginclaimed") + 1, s => s.YYInfo().LeiJiLoginDays);
        OnYY<GetYYMultipleRewardRep>(PCK.GetYymultipleRewardReqId, PCK.GetYymultipleRewardRepId, 3, (s, b) => GetYYMultipleRewardReq.Parser.ParseFrom(b).RequirNum, s => s.Acc.CurMultiple);
        OnYY<GetYYLevelRewardRep>(PCK.GetYylevelRewardReqId, PCK.GetYylevelRewardRepId, 4, (s, b) => GetYYLevelRewardReq.Parser.ParseFrom(b).RequirNum, s => s.Acc.Vip);
    }
}
