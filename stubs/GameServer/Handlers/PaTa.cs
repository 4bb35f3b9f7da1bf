// Stands in for the game server: the towers (PaTa levels, the NewPaTa hub with skills, chests, rank and
// activities) and their modes (story stages, boss trial, multiplayer dungeon).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Msg;

/// <summary>
/// The tower state of an account.
/// </summary>
class Tower
{
    public static readonly Dictionary<int, Tower> Of = new Dictionary<int, Tower>();
    public int Level, Reached = 1, AwardItem, Top, BossTop, Mode, Stage, Progress, Dungeon;
    public long AwardNum, From;
    public bool Awarded;
    /// <summary>
    /// The boss trial's boss and what is left of its shield; the server clock (ms) at which a story or boss run times out.
    /// </summary>
    public int Boss, Shield;
    public long Ends;
    public readonly long[] Exp = new long[5];
    public int Slots = 1;
    /// <summary>
    /// Chest slots 1 to 4: chest item, count and the time it opens.
    /// </summary>
    public readonly (int item, int num, DateTime ready)[] Chests = new (int, int, DateTime)[5];
    public readonly Dictionary<int, int> Stars = new Dictionary<int, int>();
}

partial class Session
{
    int stageAsked;

    Tower T
    {
        get { return Tower.Of.TryGetValue(Acc.Id, out Tower t) ? t : Tower.Of[Acc.Id] = new Tower(); }
    }

    static JsonElement TowerCfg
    {
        get { return Cfg.Root.GetProperty("Tower"); }
    }

    static JsonElement JuQing
    {
        get { return Cfg.Rows("Cfg_PataJuQing").First(); }
    }

    static JsonElement? PaTaLevel(int level)
    {
        return TowerCfg.GetProperty("Levels").EnumerateArray().Cast<JsonElement?>().FirstOrDefault(l => l.Value.Int("LevelId") == level);
    }

    /// <summary>
    /// The skill level of an exp type as the client reads it: the level before the first row whose NeedExp is above the exp.
    /// </summary>
    static JsonElement? SkillRow(int type, long exp)
    {
        JsonElement[] rows = Cfg.Rows("Cfg_PataSkillMore").Where(r => r.Int("SkillID") == type).ToArray();
        int level = rows.Where(r => exp < r.Long("NeedExp")).Select(r => r.Int("Level") - 1).DefaultIfEmpty(20).First();
        return rows.Cast<JsonElement?>().FirstOrDefault(r => r.Value.Int("Level") == level);
    }

    TreasureStatus Chest(int pos)
    {
        Tower t = T;
        JsonElement? unlock = Cfg.Row("Cfg_TreasurePos", "Level", pos);
        var c = t.Chests[pos];
        return new TreasureStatus
        {
            Pos = pos, TreasureLevelStatus = pos <= t.Slots ? 1 : 0, UpTreasureLevelNeedItemID = unlock?.Int("NeedItemID") ?? 0, UpTreasureLevelNeedItemNum = unlock?.Int("NeedItemNum") ?? 0,
            TreasureLevelItemID = c.item, TreasureLevelItemNum = c.num, TreasureLevelTime = c.item == 0 ? 0 : Math.Max(0, (long)(c.ready - DateTime.Now).TotalSeconds)
        };
    }

    /// <summary>
    /// Opens the chests of a slot: each gives PutItemNum1 of one of PutItemID1 and PutItemNum2 of one of PutItemID2.
    /// </summary>
    string OpenChest(int pos)
    {
        JsonElement o = Cfg.Rows("Cfg_PataOut").First();
        List<string> reward = new List<string>();
        for (int i = 0; i < T.Chests[pos].num; i++)
        {
            foreach (string k in new[] { "1", "2" })
            {
                string[] ids = o.Str("PutItemID" + k).Split('|');
                reward.Add(ids[Acc.Rng.Next(ids.Length)] + ":" + o.Int("PutItemNum" + k));
            }
        }
        string text = string.Join("|", reward);
        Acc.Add(text);
        T.Chests[pos] = (0, 0, DateTime.MinValue);
        return text;
    }

    int QuickOpensLeft
    {
        get { return TowerCfg.Int("QuickOpens") - (int)Acc.Counted("d" + Account.Day() + "quickopen"); }
    }

    static string NpActivity(int id, int type, string status)
    {
        return "{\"ActivityID\":" + id + ",\"ActivityType\":" + type + ",\"RewardGetStatus\":\"" + status + "\"}";
    }

    /// <summary>
    /// Boss stages won, as the milestones of the KillBoss activities (their rewards are given when a stage is first won).
    /// </summary>
    string KillBossStatus(JsonElement a)
    {
        return string.Join("|", JsonDocument.Parse(a.Str("Config")).RootElement.GetProperty("config").EnumerateArray()
            .Select(m => m.Int("id")).Where(id => Acc.Claimed.Contains("killboss" + a.Int("ID") + ":" + id)));
    }

    /// <summary>
    /// Ends a story, boss or dungeon run of the account: Tag 1 won, 2 lost (a run out of time: its player falls first, as
    /// the client settles a lost stage on its player's fall).
    /// </summary>
    void StageEnd(int tag)
    {
        Tower t = T;
        ReportJuQingEnd end = new ReportJuQingEnd { Tag = tag, Num = t.Progress, IsGetItem = 1, RewardList = "" };
        if (tag == 2)
        {
            Send(PCK.ReportUserDiedId, new ReportUserDied { UserID = Acc.Id });
        }
        if (tag == 1 && t.Mode == 50)
        {
            JsonElement c = Cfg.Row("Cfg_NPLevelConfig", "StageID", t.Stage).Value;
            long shots = Acc.Counted("fire") - t.From, target = Math.Max(1, Cfg.Pairs(c.Str("FishTask"))[0].num);
            end.StarNum = shots <= target * TowerCfg.Int("ThreeStarShots") ? 3 : shots <= target * TowerCfg.Int("TwoStarShots") ? 2 : 1;
            end.RewardList = c.Str("Award");
            Acc.Add(end.RewardList);
            t.Stars[t.Stage] = Math.Max(end.StarNum, t.Stars.TryGetValue(t.Stage, out int old) ? old : 0);
            t.Top = Math.Max(t.Top, t.Stage);
        }
        if (tag == 1 && t.Mode == 60)
        {
            t.BossTop = Math.Max(t.BossTop, t.Stage);
            foreach (JsonElement a in TowerCfg.GetProperty("Activities").EnumerateArray())
            {
                JsonElement? m = JsonDocument.Parse(a.Str("Config")).RootElement.GetProperty("config").EnumerateArray().Cast<JsonElement?>().FirstOrDefault(x => x.Value.Int("id") == t.Stage);
                if (m != null && Claim("killboss" + a.Int("ID") + ":" + t.Stage, m.Value.Str("rewardList")) == 0)
                {
                    Send(PCK.ActivityForNewPataUserProgressUpdId, new ActivityForNewPataUserProgressUpd { JsonData = NpActivity(a.Int("ID"), a.Int("ActivityType"), KillBossStatus(a)) });
                }
            }
        }
        t.Mode = 0;
        Send(PCK.ReportJuQingEndId, end);
    }

    static System.Threading.Timer stageClock;

    static void Towers()
    {
        On(PCK.GetPataConfigArrayReqId, (s, b) =>
        {
            GetPataConfigArrayRep rep = new GetPataConfigArrayRep();
            rep.List.AddRange(TowerCfg.GetProperty("Levels").EnumerateArray().Select(l => new PaTaConfig { LevelId = l.Int("LevelId"), FishTask = l.Str("FishTask"), Award = l.Str("Award") }));
            s.Send(PCK.GetPataConfigArrayRepId, rep);
        });
        On(PCK.StartPataReqId, (s, b) =>
        {
            int level = StartPataReq.Parser.ParseFrom(b).LevelId;
            Tower t = s.T;
            string cost = level == 1 ? TowerCfg.Str("StartCost") : level >= 15 ? 28 + level + ":1" : "";
            int err = PaTaLevel(level) == null || (cost == "" && level > t.Reached) ? E.NotYet : !s.Pay(cost) ? E.Lack : 0;
            if (err == 0)
            {
                (t.Level, t.AwardItem, t.Awarded) = (level, 0, false);
                s.Acc.Count("pata");
            }
            s.Send(PCK.StartPataRepId, Res<StartPataRep>(err, cost == "" ? null : Lacks(err, Cfg.Pairs(cost)[0].id)));
        });
        On(PCK.SelectPataDoorReqId, (s, b) =>
        {
            Tower t = s.T;
            int err = t.Level == 0 || PaTaLevel(t.Level + 1) == null || t.Level >= 14 ? E.NotYet : 0;
            if (err == 0)
            {
                t.Level++;
                t.Reached = Math.Max(t.Reached, t.Level);
                (t.AwardItem, t.Awarded) = (0, false);
            }
            SelectPataDoorRep rep = Res<SelectPataDoorRep>(err);
            rep.NextLevelId = t.Level;
            s.Send(PCK.SelectPataDoorRepId, rep);
        });
        On(PCK.SelectPataAwardReqId, (s, b) =>
        {
            Tower t = s.T;
            if (t.AwardItem == 0 && !t.Awarded && t.Level > 0)
            {
                var awards = Cfg.Pairs(PaTaLevel(t.Level).Value.Str("Award"));
                (t.AwardItem, t.AwardNum) = awards[s.Acc.Rng.Next(awards.Count)];
            }
            s.Send(PCK.SelectPataAwardRepId, new SelectPataAwardRep { ItemId = t.AwardItem, ItemNum = t.AwardNum });
        });
        On(PCK.BiBeiPataReqId, (s, b) =>
        {
            int type = BiBeiPataReq.Parser.ParseFrom(b).BiBeiType;
            Tower t = s.T;
            BiBeiPataRep rep = new BiBeiPataRep { ShaiZi1 = 1 + s.Acc.Rng.Next(6), ShaiZi2 = 1 + s.Acc.Rng.Next(6) };
            int sum = rep.ShaiZi1 + rep.ShaiZi2;
            rep.CurMutiple = t.AwardItem == 0 ? 0 : type == 1 && sum < 7 || type == 3 && sum > 7 ? 2 : type == 2 && sum == 7 ? 4 : 0;
            t.AwardNum *= rep.CurMutiple;
            t.Awarded |= rep.CurMutiple == 0;
            t.AwardItem = rep.CurMutiple == 0 ? 0 : t.AwardItem;
            s.Send(PCK.BiBeiPataRepId, rep);
        });
        On(PCK.GetPataAwardReqId, (s, b) =>
        {
            Tower t = s.T;
            s.Acc[t.AwardItem] += t.AwardItem == 0 ? 0 : t.AwardNum;
            s.Send(PCK.GetPataAwardRepId, new GetPataAwardRep { Tag = t.AwardItem == 0 ? 0 : 1 });
            (t.AwardItem, t.Awarded) = (0, true);
        });
        Hub();
        Stages();
    }

    static void Hub()
    {
        On(PCK.GetPataUserInfoReqId, (s, b) =>
        {
            Tower t = s.T;
            s.Send(PCK.GetPataUserInfoRepId, new GetPataUserInfoRep
            {
                HuanJinExp = t.Exp[1], HuDunExp = t.Exp[2], JingHuaExp = t.Exp[3], ZhiLiaoExp = t.Exp[4], LeftOpenTreasureQuicklyNum = s.QuickOpensLeft,
                Nick = s.Acc.Nick, AvatarID = s.Acc.AvatarId, VipLevel = s.Acc.Vip, HuanJingJinDu = "第" + t.Top + "层", Money2 = s.Acc[2]
            });
        });
        On(PCK.GetPataUserItemReqId, (s, b) =>
        {
            GetPataUserItemRep rep = new GetPataUserItemRep();
            rep.UserItemList.AddRange(TowerCfg.Str("Items").Split('|').Select(int.Parse).Select(i => new PataItemInfo { ItemId = i, ItemNum = s.Acc[i] }));
            s.Send(PCK.GetPataUserItemRepId, rep);
        });
        On(PCK.UpPataSkillLevelReqId, (s, b) =>
        {
            int type = UpPataSkillLevelReq.Parser.ParseFrom(b).Type;
            Tower t = s.T;
            JsonElement? row = type < 1 || type > 4 ? null : SkillRow(type, t.Exp[type]);
            int err = row == null || row.Value.Int("NextLevel") == 0 ? E.NotYet : !s.Pay(row.Value.Int("NeedItemID") + ":" + row.Value.Int("NeedItemNum")) ? E.Lack : 0;
            UpPataSkillLevelRep rep = Res<UpPataSkillLevelRep>(err, Lacks(err, row?.Int("NeedItemID") ?? 0));
            rep.Type = type;
            if (err == 0)
            {
                string[] exps = TowerCfg.Str("UpExp").Split('|');
                rep.RewardExp = long.Parse(exps[s.Acc.Rng.Next(exps.Length)]);
                t.Exp[type] += rep.RewardExp;
                int level = SkillRow(type, t.Exp[type])?.Int("Level") ?? 20;
                rep.IsUp = level > row.Value.Int("Level") ? 1 : 0;
                rep.Level = level;
            }
            s.Send(PCK.UpPataSkillLevelRepId, rep);
        });
        On(PCK.GetTreasureStatusReqId, (s, b) =>
        {
            GetTreasureStatusRep rep = new GetTreasureStatusRep();
            rep.TreasureStatusList.AddRange(Enumerable.Range(1, 4).Select(s.Chest));
            s.Send(PCK.GetTreasureStatusRepId, rep);
        });
        On(PCK.OpenOrPutInTreasureReqId, (s, b) =>
        {
            OpenOrPutInTreasureReq q = OpenOrPutInTreasureReq.Parser.ParseFrom(b);
            Tower t = s.T;
            int free = Enumerable.Range(1, t.Slots).FirstOrDefault(p => t.Chests[p].item == 0);
            int pos = q.Type == 1 ? free : q.Pos;
            int err = q.Type == 1 ? (q.ItemNum <= 0 || q.ItemNum > 5 ? E.NotYet : free == 0 ? E.Full : !s.Pay(q.ItemID + ":" + q.ItemNum) ? E.Lack : 0)
                : pos < 1 || pos > 4 || t.Chests[pos].item == 0 || s.Chest(pos).TreasureLevelTime > 0 ? E.NotYet : 0;
            OpenOrPutInTreasureRep rep = Res<OpenOrPutInTreasureRep>(err, Lacks(err, q.ItemID), E.Done);
            rep.Type = q.Type;
            if (err == 0 && q.Type == 1)
            {
                t.Chests[pos] = (q.ItemID, q.ItemNum, DateTime.Now.AddSeconds(Cfg.Rows("Cfg_PataOut").First().Int("NeedTime") / 5 * q.ItemNum));
            }
            else if (err == 0)
            {
                rep.ItemID = t.Chests[pos].item;
                rep.ItemNum = t.Chests[pos].num;
                rep.RewardList = s.OpenChest(pos);
            }
            s.Send(PCK.OpenOrPutInTreasureRepId, rep);
        });
        On(PCK.OpenTreasureQuicklyReqId, (s, b) =>
        {
            int pos = OpenTreasureQuicklyReq.Parser.ParseFrom(b).Pos;
            Tower t = s.T;
            int err = pos < 1 || pos > 4 || t.Chests[pos].item == 0 || s.QuickOpensLeft <= 0 ? E.NotYet : !s.Pay("2:" + Cfg.Rows("Cfg_PataOut").First().Int("NeedDiamond")) ? E.Lack : 0;
            OpenTreasureQuicklyRep rep = Res<OpenTreasureQuicklyRep>(err, Lacks(err, 2));
            if (err == 0)
            {
                s.Acc.Count("quickopen");
                rep.ItemID = t.Chests[pos].item;
                rep.ItemNum = t.Chests[pos].num;
                rep.RewardList = s.OpenChest(pos);
            }
            s.Send(PCK.OpenTreasureQuicklyRepId, rep);
        });
        On(PCK.UpTreasureLevelReqId, (s, b) =>
        {
            int pos = UpTreasureLevelReq.Parser.ParseFrom(b).Pos;
            Tower t = s.T;
            JsonElement? c = Cfg.Row("Cfg_TreasurePos", "Level", pos);
            int err = c == null || pos != t.Slots + 1 ? E.NotYet : !s.Pay(c.Value.Int("NeedItemID") + ":" + c.Value.Int("NeedItemNum")) ? E.Lack : 0;
            t.Slots += err == 0 ? 1 : 0;
            UpTreasureLevelRep rep = Res<UpTreasureLevelRep>(err, Lacks(err, c?.Int("NeedItemID") ?? 0));
            rep.Pos = pos;
            s.Send(PCK.UpTreasureLevelRepId, rep);
        });
        On(PCK.GetPataRankReqId, (s, b) =>
        {
            GetPataRankRep rep = new GetPataRankRep();
            rep.PataRankUserInfoList.AddRange(Tower.Of.Select(x => (a: Account.ById(x.Key), t: x.Value)).OrderByDescending(x => x.t.Exp.Sum()).ThenBy(x => x.a.Id).Take(20)
                .Select(x => new PataRankUserInfo
                {
                    Nick = x.a.Nick, AvatarID = x.a.AvatarId, VipLevel = x.a.Vip, HuanJinExp = x.t.Exp[1], HuDunExp = x.t.Exp[2], JingHuaExp = x.t.Exp[3], ZhiLiaoExp = x.t.Exp[4],
                    JinDuForBoss = x.t.BossTop, JinDuForJuQing = x.t.Top
                }));
            s.Send(PCK.GetPataRankRepId, rep);
        });
        On(PCK.ActivityForNewPataAvailableListReqId, (s, b) => s.Send(PCK.ActivityForNewPataAvailableListRepId, new ActivityForNewPataAvailableListRep
        {
            JsonData = "[" + string.Join(",", TowerCfg.GetProperty("Activities").EnumerateArray().Select(a => "{\"ID\":" + a.Int("ID") + ",\"ActivityType\":" + a.Int("ActivityType") + "}")) + "]"
        }));
        On(PCK.ActivityForNewPataAvailableListSingleReqId, (s, b) =>
        {
            int id = ActivityForNewPataAvailableListSingleReq.Parser.ParseFrom(b).ActivityId;
            JsonElement? a = TowerCfg.GetProperty("Activities").EnumerateArray().Cast<JsonElement?>().FirstOrDefault(x => x.Value.Int("ID") == id);
            s.Send(PCK.ActivityForNewPataAvailableListSingleRepId, new ActivityForNewPataAvailableListSingleRep { JsonData = a?.GetRawText() ?? "{}" });
        });
        On(PCK.ActivityForNewPataUserInfoReqId, (s, b) =>
        {
            ActivityForNewPataUserInfoReq q = ActivityForNewPataUserInfoReq.Parser.ParseFrom(b);
            JsonElement? a = TowerCfg.GetProperty("Activities").EnumerateArray().Cast<JsonElement?>().FirstOrDefault(x => x.Value.Int("ID") == q.ActivityID);
            s.Send(PCK.ActivityForNewPataUserInfoRepId, new ActivityForNewPataUserInfoRep { JsonData = NpActivity(q.ActivityID, q.ActivityType, a == null ? "" : s.KillBossStatus(a.Value)) });
        });
        On(PCK.GetJuQingCannonRewardReqId, (s, b) =>
        {
            JsonElement j = JuQing;
            string gift = Cfg.Row("Cfg_Cannon", "ID", j.Int("GiveItemID")).Value.Int("GoodsId") + ":" + j.Int("GiveItemNum");
            int err = s.Acc[Cfg.Row("Cfg_Cannon", "ID", j.Int("GiveItemID")).Value.Int("GoodsId")] > 0 ? E.Claimed : !s.Pay(j.Int("NeedItemID") + ":" + j.Int("NeedItemNum")) ? E.Lack : 0;
            GetJuQingCannonRewardRep rep = Res<GetJuQingCannonRewardRep>(err, Lacks(err, j.Int("NeedItemID")));
            if (err == 0)
            {
                s.Acc.Add(gift);
                rep.RewardList = gift;
            }
            s.Send(PCK.GetJuQingCannonRewardRepId, rep);
        });
    }

    /// <summary>
    /// Story stages (scene 50, Cfg_NPLevelConfig), boss trial (60, Cfg_NPBossConfig, whose start brings its boss) and the
    /// multiplayer dungeon (65, Cfg_NPDRConfig): a run is won when its FishTask ("fishType:num", -1 any fish) is caught at the table.
    /// A story run lasts StageSeconds, a boss run as long as its boss swims (FishLife); the boss comes with its stage's Shield,
    /// which each hit takes the shot's multiple off, and is caught when the shield is gone. A run out of time is lost.
    /// </summary>
    static void Stages()
    {
        stageClock = new System.Threading.Timer(_ =>
        {
            lock (Lock)
            {
                foreach (Session s in all.Where(x => x.Acc?.Room != null && Tower.Of.TryGetValue(x.Acc.Id, out Tower t) && t.Mode == x.Acc.Room.SceneId
                    && (t.Mode == 50 || t.Mode == 60) && t.Ends <= clock.ElapsedMilliseconds).ToList())
                {
                    s.StageEnd(2);
                }
            }
        }, null, 1000, 1000);
        On(PCK.GetJuQingConfigReqId, (s, b) =>
        {
            JsonElement j = JuQing;
            Tower t = s.T;
            s.Send(PCK.GetJuQingConfigRepId, new GetJuQingConfigRep
            {
                NeedStarNum = j.Str("StarNeedNum"), StarRewardList = j.Str("StarRewardList"), RewardCannon = j.Int("GiveItemID") + ":" + j.Int("GiveItemNum"),
                NeedPieceList = j.Int("NeedItemID") + ":" + j.Int("NeedItemNum"), TotalStarNum = t.Stars.Values.Sum(), HitTopStageID = t.Top,
                EverStageStar = string.Join("|", Enumerable.Range(1, t.Top).Select(i => i + ":" + (t.Stars.TryGetValue(i, out int n) ? n : 0))),
                GetStarReward = string.Join("|", j.Str("StarNeedNum").Split('|').Select((n, i) => n + ":" + (i + 1)).Where(x => s.Acc.Claimed.Contains("star" + x.Split(':')[0])))
            });
        });
        On(PCK.GetShouLingConfigReqId, (s, b) => s.Send(PCK.GetShouLingConfigRepId, new GetShouLingConfigRep { HitTopStageID = s.T.BossTop }));
        On(PCK.GetJuQingStarRewardReqId, (s, b) =>
        {
            int stars = GetJuQingStarRewardReq.Parser.ParseFrom(b).StarNum;
            JsonElement j = JuQing;
            int tier = Array.IndexOf(j.Str("StarNeedNum").Split('|'), stars.ToString());
            string reward = tier < 0 ? null : j.Str("StarRewardList").Split('|')[tier];
            int err = reward == null || s.T.Stars.Values.Sum() < stars ? E.NotYet : s.Claim("star" + stars, reward);
            GetJuQingStarRewardRep rep = Res<GetJuQingStarRewardRep>(err);
            if (err == 0)
            {
                rep.RewardList = reward;
                rep.ItemID = Cfg.Pairs(reward)[0].id;
                rep.ItemNum = (int)Cfg.Pairs(reward)[0].num;
            }
            s.Send(PCK.GetJuQingStarRewardRepId, rep);
        });
        Wrap(PCK.EnterTableReqId, (s, b, next) =>
        {
            int stage = EnterTableReq.Parser.ParseFrom(b).StageID;
            Tower t = s.T;
            int top = s.sceneId == 50 ? t.Top : s.sceneId == 60 ? t.BossTop : stage;
            if (stage > top + 1)
            {
                s.Send(PCK.EnterTableRepId, Res<EnterTableRep>(E.NotYet));
                return;
            }
            s.stageAsked = stage;
            (t.Mode, t.Dungeon) = (0, 0);
            next(s, b);
        });
        void Start<T>(PCK id, PCK repId, int scene, string table) where T : Google.Protobuf.IMessage, new()
        {
            On(id, (s, b) =>
            {
                JsonElement? c = Cfg.Row(table, "StageID", s.stageAsked);
                int err = s.Acc.Room == null || s.Acc.Room.SceneId != scene || c == null ? E.NoRoom : s.Acc.Vip < c.Value.Int("NeedVipLevel") ? E.Vip
                    : !s.Pay("1:" + c.Value.Int("CostGold")) ? E.Gold : 0;
                T rep = Res<T>(err);
                if (err == 0)
                {
                    Tower t = s.T;
                    (t.Mode, t.Stage, t.Progress, t.From) = (scene, s.stageAsked, 0, s.Acc.Counted("fire"));
                    long seconds = scene == 60 ? FishLife / 1000 : TowerCfg.Long("StageSeconds");
                    t.Ends = clock.ElapsedMilliseconds + seconds * 1000;
                    rep.Descriptor.FindFieldByName("LeftSec").Accessor.SetValue(rep, seconds);
                    if (scene == 60)
                    {
                        ReportSendFish boss = Spawn(s.Acc.Room, 1, Cfg.Pairs(c.Value.Str("FishTask"))[0].id, false);
                        (t.Boss, t.Shield) = (boss.Fishs[0].FishId, c.Value.Int("Shield"));
                        boss.Fishs[0].NewPataBossShiled = t.Shield;
                        Broadcast(s.Acc.Room, PCK.ReportSendFishId, boss);
                    }
                }
                s.Send(repId, rep);
            });
        }
        Start<StartJuQingRep>(PCK.StartJuQingReqId, PCK.StartJuQingRepId, 50, "Cfg_NPLevelConfig");
        Start<StartBossRep>(PCK.StartBossReqId, PCK.StartBossRepId, 60, "Cfg_NPBossConfig");
        On(PCK.SelectShouLingAwardReqId, (s, b) =>
        {
            string[] awards = TowerCfg.Str("BossAward").Split('|');
            int[] x = awards[s.Acc.Rng.Next(awards.Length)].Split(':').Select(int.Parse).ToArray();
            bool ok = s.Acc.Counted("bosswin") > 0 && s.Claim("bossaward" + s.Acc.Counted("bosswin"), x[0] + ":" + x[1]) == 0;
            s.Send(PCK.SelectShouLingAwardRepId, new SelectShouLingAwardRep { ItemId = ok ? x[0] : 0, ItemNum = ok ? x[1] : 0, Award = string.Join("|", awards) });
        });
        On(PCK.StartDuoRenReqId, (s, b) =>
        {
            int err = s.Acc.Room == null || s.Acc.Room.SceneId != 65 ? E.NoRoom : 0;
            s.T.Mode = err == 0 ? 65 : 0;
            s.Send(PCK.StartDuoRenRepId, Res<StartDuoRenRep>(err));
        });
        // A dungeon's wave that starts or ends clears the sea on its players' screens (BackRoportDuoRenChangeStange,
        // BackReportJuQingEnd): the room's fish go and new ones come.
        void NewSea(Room r)
        {
            r.Fish.Clear();
            r.Swim.Clear();
            Spawn(r, FishMax);
        }
        On(PCK.UseStartDuoRenItemReqId, (s, b) =>
        {
            Room r = s.Acc.Room;
            int err = r == null || r.SceneId != 65 ? E.NoRoom : r.Seats.Any(x => x != null && x.T.Dungeon > 0) ? E.NotYet : !s.Pay(TowerCfg.Str("DungeonTicket")) ? E.Lack : 0;
            s.Send(PCK.UseStartDuoRenItemRepId, Res<UseStartDuoRenItemRep>(err, Lacks(err, Cfg.Pairs(TowerCfg.Str("DungeonTicket"))[0].id)));
            if (err == 0)
            {
                foreach (Session x in r.Seats.Where(x => x != null))
                {
                    (x.T.Dungeon, x.T.Progress, x.T.From) = (1, 0, x.Acc.Counted("catch"));
                }
                Broadcast(r, PCK.RoportDuoRenChangeStangeId, new RoportDuoRenChangeStange { StangeID = 1 });
                NewSea(r);
            }
        });
        On(PCK.ReInitUserStatusReqId, (s, b) =>
        {
            int err = s.Acc.Room == null ? E.NoRoom : !s.Pay("2:" + JuQing.Int("ReInitUserStatusNeedNum")) ? E.Lack : 0;
            ReInitUserStatusRep rep = Res<ReInitUserStatusRep>(err, Lacks(err, 2));
            rep.UserID = s.Acc.Id;
            if (err == 0)
            {
                Broadcast(s.Acc.Room, PCK.ReInitUserStatusRepId, rep);
            }
            else
            {
                s.Send(PCK.ReInitUserStatusRepId, rep);
            }
        });
        On(PCK.UsePataSkillReqId, (s, b) =>
        {
            UsePataSkillReq q = UsePataSkillReq.Parser.ParseFrom(b);
            Tower t = s.T;
            UsePataSkillRep rep = Res<UsePataSkillRep>(s.Acc.Room == null || q.Type < 1 ? E.NoRoom : 0);
            (rep.UserID, rep.Type, rep.FishID, rep.TargetUserID, rep.HitType) = (s.Acc.Id, q.Type, q.FishID, q.UserID, "");
            rep.CurHP = SkillRow(1, t.Exp[1])?.Int("Para") ?? 0;
            rep.HD = SkillRow(2, t.Exp[2])?.Int("Para") ?? 0;
            rep.ZhiLiao = SkillRow(4, t.Exp[4])?.Int("Para") ?? 0;
            if (rep.Tag == 1)
            {
                Broadcast(s.Acc.Room, PCK.UsePataSkillRepId, rep);
            }
            else
            {
                s.Send(PCK.UsePataSkillRepId, rep);
            }
        });
        On(PCK.CancelUserDebuffReqId, (s, b) =>
        {
            CancelUserDebuffRep rep = new CancelUserDebuffRep { HitType = CancelUserDebuffReq.Parser.ParseFrom(b).HitType.ToString(), UserID = s.Acc.Id };
            if (s.Acc.Room != null)
            {
                Broadcast(s.Acc.Room, PCK.CancelUserDebuffRepId, rep);
            }
        });
        Wrap(PCK.CollisionFishReqId, (s, b, next) =>
        {
            Room r = s.Acc.Room;
            CollisionFishReq q = CollisionFishReq.Parser.ParseFrom(b);
            int fish = q.FishId;
            int type = r != null && r.Fish.TryGetValue(fish, out int ft) ? ft : 0;
            long caught = s.Acc.Counted("catch");
            Tower t = s.T;
            if (t.Mode != 60 || fish != t.Boss || type == 0)
            {
                next(s, b);
            }
            else if (r.Bullets.Remove((s.Acc.Id, q.BulletId), out int mul) && (t.Shield -= mul) > 0)
            {
                Broadcast(r, PCK.ReportCatchFishId, new ReportCatchFish { FishId = fish, UserId = s.Acc.Id, Gold = s.Acc[1], DecShield = mul, Drop = "", SpecialStr = "" });
            }
            else if (mul > 0)
            {
                s.Catch(r, fish, FishMul(r, type), mul);
            }
            if (type == 0 || s.Acc.Counted("catch") == caught)
            {
                return;
            }
            if (t.Mode == 50 || t.Mode == 60)
            {
                var task = Cfg.Pairs(Cfg.Row(t.Mode == 50 ? "Cfg_NPLevelConfig" : "Cfg_NPBossConfig", "StageID", t.Stage).Value.Str("FishTask"))[0];
                if (task.id == type || task.id == -1)
                {
                    t.Progress++;
                    s.Send(PCK.ReportJuQingEndId, new ReportJuQingEnd { Tag = 0, FishID = type, Num = 1, RewardList = "" });
                }
                if (t.Progress >= task.num)
                {
                    s.Acc.Count(t.Mode == 60 ? "bosswin" : "storywin");
                    s.StageEnd(1);
                }
            }
            else if (t.Mode == 65 && t.Dungeon > 0)
            {
                JsonElement? c = Cfg.Row("Cfg_NPDRConfig", "StageID", t.Dungeon);
                var task = Cfg.Pairs(c?.Str("FishTask") ?? "-1:1")[0];
                Session[] team = r.Seats.Where(x => x != null && x.T.Dungeon == t.Dungeon).ToArray();
                t.Progress += task.id == type || task.id == -1 ? 1 : 0;
                if (team.Sum(x => x.T.Progress) < task.num)
                {
                    return;
                }
                int stage = Cfg.Row("Cfg_NPDRConfig", "StageID", t.Dungeon + 1) == null ? 0 : t.Dungeon + 1;
                foreach (Session x in team)
                {
                    (x.T.Dungeon, x.T.Progress) = (stage, 0);
                }
                if (stage > 0)
                {
                    Broadcast(r, PCK.RoportDuoRenChangeStangeId, new RoportDuoRenChangeStange { StangeID = stage });
                    NewSea(r);
                    return;
                }
                foreach (Session x in team)
                {
                    string reward = TowerCfg.Str("DungeonReward");
                    x.Acc.Add(reward);
                    x.Send(PCK.ReportUserScoreRewardId, new ReportUserScoreReward { Tag = 2, FishScore = (int)(x.Acc.Counted("catch") - x.T.From), RewardList = reward, IsGetItem = 1 });
                    x.Send(PCK.ReportJuQingEndId, new ReportJuQingEnd { Tag = 1, RewardList = reward, IsGetItem = 1 });
                }
                NewSea(r);
            }
        });
    }
}
