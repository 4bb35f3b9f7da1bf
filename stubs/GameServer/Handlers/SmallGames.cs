// Stands in for the game server: the mini games of the hall (gem city, DaNaoLongGong, missile treasure).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Msg;

/// <summary>
/// The mini-game state of an account.
/// </summary>
class Play
{
    public static readonly Dictionary<int, Play> Of = new Dictionary<int, Play>();
    public int GemMission = 1, GemBricks = 15, GemRound, DnRound, DnHp = -1, DnRoundId, MsEggs, MsBullets, MsType;
    public long DnBet, MsScore;
    public bool MsOn, MsFired;
    public readonly List<int> MsPicks = new List<int>();
    public int[] DnShow;
    public readonly List<BaoShiMiChengRemoveLogInfo> GemLog = new List<BaoShiMiChengRemoveLogInfo>();
    public readonly List<DaNaoLongGongRemoveLogInfo> DnLog = new List<DaNaoLongGongRemoveLogInfo>();
}

partial class Session
{
    static readonly string[] gemColumn = { "", "Green_1", "Blue_2", "Yellow_3", "Red_4", "Purple_5" };
    static readonly List<string> missileLog = new List<string>();

    Play P
    {
        get { return Play.Of.TryGetValue(Acc.Id, out Play p) ? p : Play.Of[Acc.Id] = new Play(); }
    }

    static JsonElement Game(string name)
    {
        return Cfg.Root.GetProperty(name);
    }

    /// <summary>
    /// The item name that an E.Lack error ("{0}不足") names; other errors take no parameter.
    /// </summary>
    static string Lacks(int err, int item)
    {
        return err == E.Lack ? Cfg.Row("Cfg_Item", "ID", item)?.Str("ItemName") : null;
    }

    static long[] Bets(string game)
    {
        return Game(game).Str("Bets").Split('|').Select(long.Parse).ToArray();
    }

    /// <summary>
    /// The currency of a mini-game scene: the ice-crystal halls (13, 25) play with item 8, the others with gold.
    /// </summary>
    int Stake
    {
        get { return sceneId == 13 || sceneId == 25 ? 8 : 1; }
    }

    static T Log<T>(List<T> log, T entry)
    {
        log.Insert(0, entry);
        if (log.Count > 20)
        {
            log.RemoveAt(20);
        }
        return entry;
    }

    /// <summary>
    /// Plays a gem city board as the client does: the bombs (9) of the first size x size cells burst, then groups of
    /// four or more same gems (side by side in the columns closed up from below) are removed until none is left.
    /// </summary>
    static (long gold, int bombs, int combos, int max) GemPlay(IList<int> list, int size, long bet)
    {
        int rows = list.Count / size;
        int[,] g = new int[size, rows];
        for (int i = 0; i < rows * size; i++)
        {
            g[i % size, i / size] = list[i];
        }
        List<int>[] Cols()
        {
            return Enumerable.Range(0, size).Select(c => Enumerable.Range(0, rows).Where(r => g[c, r] != 0).Take(size).ToList()).ToArray();
        }
        List<int>[] cols = Cols();
        int bombs = 0, combos = 0, max = 0;
        long gold = 0;
        for (int c = 0; c < size; c++)
        {
            foreach (int r in cols[c].Where(r => g[c, r] == 9))
            {
                g[c, r] = 0;
                bombs++;
            }
        }
        while (true)
        {
            cols = Cols();
            HashSet<(int, int)> seen = new HashSet<(int, int)>();
            List<List<(int c, int j)>> groups = new List<List<(int, int)>>();
            for (int c = 0; c < size; c++)
            {
                for (int j = 0; j < cols[c].Count; j++)
                {
                    int v = g[c, cols[c][j]];
                    List<(int c, int j)> group = new List<(int, int)>();
                    Stack<(int c, int j)> todo = new Stack<(int, int)>();
                    todo.Push((c, j));
                    while (todo.Count > 0)
                    {
                        var (x, y) = todo.Pop();
                        if (x < 0 || x >= size || y < 0 || y >= size || y >= cols[x].Count || g[x, cols[x][y]] != v || !seen.Add((x, y)))
                        {
                            continue;
                        }
                        group.Add((x, y));
                        todo.Push((x - 1, y));
                        todo.Push((x + 1, y));
                        todo.Push((x, y - 1));
                        todo.Push((x, y + 1));
                    }
                    if (group.Count >= 4)
                    {
                        groups.Add(group);
                    }
                }
            }
            if (groups.Count == 0)
            {
                return (gold, bombs, combos, max);
            }
            foreach (var group in groups)
            {
                int color = g[group[0].c, cols[group[0].c][group[0].j]];
                JsonElement? mul = Cfg.Row("Cfg_BSMC_Mul", "RemoveNum", Math.Min(group.Count, 15));
                gold += color < gemColumn.Length && mul != null ? (long)((double)mul.Value.Int(gemColumn[color]) * 0.0001 * bet) : 0;
                combos++;
                max = Math.Max(max, group.Count);
                group.ForEach(p => g[p.c, cols[p.c][p.j]] = 0);
            }
        }
    }

    /// <summary>
    /// Plays a DaNaoLongGong row as the client does: from the left, a run of two or more same skills is removed, pays
    /// bet * Skill_n / 10000, hurts the boss by the skill's DecBossHP, and the row is refilled from the list; the
    /// search then goes on from the cell before the run. The list grows from the generator as far as the play reads it.
    /// </summary>
    (long gold, int hp, int removes, int[] show) DnPlay(List<int> list, long bet, int hp)
    {
        int Get(int i)
        {
            while (list.Count <= i)
            {
                list.Add(1 + Acc.Rng.Next(6));
            }
            return list[i];
        }
        int[] show = Enumerable.Range(0, 8).Select(Get).ToArray();
        int removed = 0, removes = 0;
        long gold = 0;
        int start = 0;
        while (start < 7)
        {
            int cur = show[start], n = 1;
            while (start + n < 8 && show[start + n] == cur)
            {
                n++;
            }
            if (n < 2)
            {
                start++;
                continue;
            }
            float mul = (Cfg.Row("Cfg_DNLG_Mul", "RemoveNum", n)?.Int("Skill_" + cur) ?? 0) / 10000f;
            gold += (int)(bet * mul);
            removed += n;
            removes++;
            for (int i = 0; i < 8 - start; i++)
            {
                show[start + i] = Get(start + removed + i);
            }
            hp = Math.Max(0, hp - (Cfg.Row("Cfg_DNLG_Skill", "SkillID", cur)?.Int("DecBossHP") ?? 0));
            start = Math.Max(start - 1, 0);
        }
        return (gold, hp, removes, show);
    }

    void MissileEnd()
    {
        Play p = P;
        JsonElement? tier = Cfg.Rows("Cfg_DaoDanDuoBao_Score").Where(t => t.Long("TargetScore") <= p.MsScore).OrderBy(t => t.Long("TargetScore")).Cast<JsonElement?>().LastOrDefault();
        string reward = tier == null ? "" : p.MsType + ":" + tier.Value.Int("RewardNum");
        Acc.Add(reward);
        p.MsOn = false;
        if (reward != "")
        {
            Log(missileLog, Acc.Nick + " 获得 " + Cfg.Row("Cfg_Item", "ID", p.MsType)?.Str("ItemName") + "x" + tier.Value.Int("RewardNum"));
        }
        Send(PCK.DaoDanDuoBaoEndReportId, new DaoDanDuoBaoEndReport { RewardList = reward });
    }

    static void SmallGames()
    {
        On(PCK.BaoShiMiChengStartInfoReqId, (s, b) =>
        {
            BaoShiMiChengStartInfoRep rep = new BaoShiMiChengStartInfoRep { MissionID = s.P.GemMission, RemainBrickNum = s.P.GemBricks };
            rep.BetNum.AddRange(Bets("Gem"));
            s.Send(PCK.BaoShiMiChengStartInfoRepId, rep);
        });
        On(PCK.BaoShiMiChengBeginGameReqId, (s, b) =>
        {
            long bet = BaoShiMiChengBeginGameReq.Parser.ParseFrom(b).BetNum;
            Play p = s.P;
            int err = p.GemMission > 3 || !Bets("Gem").Contains(bet) ? E.NotYet : s.Acc[s.Stake] < bet ? (s.Stake == 1 ? E.Gold : E.Lack) : 0;
            BaoShiMiChengBeginGameRep rep = Res<BaoShiMiChengBeginGameRep>(err, Lacks(err, s.Stake));
            if (err == 0)
            {
                int size = p.GemMission + 3;
                for (int i = 0; i < size * (size + Game("Gem").Int("ExtraRows")); i++)
                {
                    rep.GewList.Add(1 + s.Acc.Rng.Next(5));
                }
                for (int i = 0; i < Game("Gem").Int("Bombs"); i++)
                {
                    int cell = s.Acc.Rng.Next(size * size);
                    rep.GewList[cell] = s.Acc.Rng.Next(100) < Game("Gem").Int("BombRate") ? 9 : rep.GewList[cell];
                }
                var r = GemPlay(rep.GewList, size, bet);
                s.Acc[s.Stake] += r.gold - bet;
                s.Acc.Count("bsmc");
                rep.MissionID = p.GemMission;
                rep.RoundID = ++p.GemRound;
                if (r.gold > 0)
                {
                    Log(p.GemLog, new BaoShiMiChengRemoveLogInfo { PrizeTimeStamp = DateTimeOffset.Now.ToUnixTimeSeconds(), ComboNum = r.combos, MaxRemoveNum = r.max, Score = (int)r.gold, RoundID = p.GemRound });
                }
                p.GemBricks -= r.bombs;
                if (p.GemBricks <= 0)
                {
                    p.GemMission++;
                    p.GemBricks = 15;
                }
            }
            s.Send(PCK.BaoShiMiChengBeginGameRepId, rep);
        });
        On(PCK.BaoShiMiChengRemoveLogReqId, (s, b) =>
        {
            BaoShiMiChengRemoveLogRep rep = new BaoShiMiChengRemoveLogRep();
            rep.Logs.AddRange(s.P.GemLog);
            s.Send(PCK.BaoShiMiChengRemoveLogRepId, rep);
        });
        On(PCK.BaoShiMiChengFinalRewardListReqId, (s, b) =>
        {
            string[] display = Game("Gem").Str("FinalDisplay").Split(':');
            BaoShiMiChengFinalRewardListRep rep = Res<BaoShiMiChengFinalRewardListRep>(s.P.GemMission > 3 ? 0 : E.NotYet);
            rep.DisplayItemID = int.Parse(display[0]);
            rep.DisplayItemNum = int.Parse(display[1]);
            rep.FinalPrizeList.AddRange(Game("Gem").Str("Final").Split('|').Select(x => x.Split(':').Select(int.Parse).ToArray())
                .Select(x => new BaoShiMiChengFinalPrizeInfo { PrizeID = x[0], ItemID = x[1], ItemNum = x[2] }));
            s.Send(PCK.BaoShiMiChengFinalRewardListRepId, rep);
        });
        On(PCK.BaoShiMiChengFinalRewardGetReqId, (s, b) =>
        {
            Play p = s.P;
            string[] prizes = Game("Gem").Str("Final").Split('|');
            BaoShiMiChengFinalRewardGetRep rep = Res<BaoShiMiChengFinalRewardGetRep>(p.GemMission > 3 ? 0 : E.NotYet);
            if (rep.Tag == 1)
            {
                int[] x = prizes[s.Acc.Rng.Next(prizes.Length)].Split(':').Select(int.Parse).ToArray();
                s.Acc[x[1]] += x[2];
                rep.PrizeID = x[0];
                p.GemMission = 1;
                p.GemBricks = 15;
            }
            s.Send(PCK.BaoShiMiChengFinalRewardGetRepId, rep);
        });
        On(PCK.BaoShiMiChengEndGameReqId, (s, b) => { });
        DaNaoLongGong();
        Missiles();
    }

    static void DaNaoLongGong()
    {
        JsonElement Dn()
        {
            return Cfg.Rows("Cfg_DNLG").First();
        }
        On(PCK.DaNaoLongGongStartInfoReqId, (s, b) =>
        {
            Play p = s.P;
            p.DnHp = p.DnHp < 0 ? Dn().Int("BossMaxHP") : p.DnHp;
            p.DnShow = p.DnShow ?? Enumerable.Range(0, 8).Select(i => 1 + s.Acc.Rng.Next(6)).ToArray();
            DaNaoLongGongStartInfoRep rep = new DaNaoLongGongStartInfoRep { RoundID = p.DnRound, BossRemainHP = p.DnHp, CurBetNum = p.DnBet > 0 ? p.DnBet : Bets("Dnlg")[0] };
            rep.BetNumList.AddRange(Bets("Dnlg"));
            rep.SkillList.AddRange(p.DnShow);
            s.Send(PCK.DaNaoLongGongStartInfoRepId, rep);
        });
        On(PCK.DaNaoLongGongBeginGameReqId, (s, b) =>
        {
            long bet = DaNaoLongGongBeginGameReq.Parser.ParseFrom(b).BetNum;
            Play p = s.P;
            bet = p.DnRound > 0 ? p.DnBet : bet;
            p.DnHp = p.DnHp < 0 ? Dn().Int("BossMaxHP") : p.DnHp;
            int err = p.DnHp <= 0 || p.DnRound >= Dn().Int("MaxRound") || !Bets("Dnlg").Contains(bet) ? E.NotYet : s.Acc[s.Stake] < bet ? (s.Stake == 1 ? E.Gold : E.Lack) : 0;
            DaNaoLongGongBeginGameRep rep = Res<DaNaoLongGongBeginGameRep>(err, Lacks(err, s.Stake));
            if (err == 0)
            {
                List<int> list = new List<int>();
                var r = s.DnPlay(list, bet, p.DnHp);
                s.Acc[s.Stake] += r.gold - bet;
                s.Acc.Count("dnlg");
                p.DnBet = bet;
                p.DnHp = r.hp;
                p.DnShow = r.show;
                rep.RoundID = p.DnRound = p.DnRound + 1;
                rep.BossRemainHP = r.hp;
                rep.SkillList.AddRange(list);
                Log(p.DnLog, new DaNaoLongGongRemoveLogInfo { PrizeTimeStamp = DateTimeOffset.Now.ToUnixTimeSeconds(), ComboNum = r.removes, Score = (int)r.gold, RoundID = ++p.DnRoundId });
            }
            s.Send(PCK.DaNaoLongGongBeginGameRepId, rep);
        });
        On(PCK.DaNaoLongGongGameFinishReqId, (s, b) =>
        {
            Play p = s.P;
            bool dead = p.DnHp == 0;
            DaNaoLongGongGameFinishRep rep = Res<DaNaoLongGongGameFinishRep>(dead || p.DnRound >= Dn().Int("MaxRound") ? 0 : E.NotYet);
            if (rep.Tag == 1)
            {
                string[] muls = Game("Dnlg").Str("BossMul").Split('|');
                rep.BossIsDead = dead ? 1 : 0;
                rep.BossMul = dead ? int.Parse(muls[s.Acc.Rng.Next(muls.Length)]) : 0;
                rep.RewardGold = p.DnBet * rep.BossMul;
                s.Acc[s.Stake] += rep.RewardGold;
                p.DnRound = 0;
                p.DnHp = Dn().Int("BossMaxHP");
            }
            s.Send(PCK.DaNaoLongGongGameFinishRepId, rep);
        });
        On(PCK.DaNaoLongGongResetGameReqId, (s, b) =>
        {
            Play p = s.P;
            int err = p.DnHp == 0 ? E.NotYet : !s.Pay(Dn().Str("ResetCost")) ? E.Lack : 0;
            if (err == 0)
            {
                p.DnRound = 0;
                p.DnHp = Dn().Int("BossMaxHP");
            }
            s.Send(PCK.DaNaoLongGongResetGameRepId, Res<DaNaoLongGongResetGameRep>(err, Lacks(err, Cfg.Pairs(Dn().Str("ResetCost"))[0].id)));
        });
        On(PCK.DaNaoLongGongRemoveLogReqId, (s, b) =>
        {
            DaNaoLongGongRemoveLogRep rep = new DaNaoLongGongRemoveLogRep();
            rep.LogList.AddRange(s.P.DnLog);
            s.Send(PCK.DaNaoLongGongRemoveLogRepId, rep);
        });
        On(PCK.DaNaoLongGongEndGameReqId, (s, b) => { });
    }

    /// <summary>
    /// Missile treasure (scene 26): a missile item buys a table with a bullet budget; before the first shot up to 5 of
    /// its eggs may be smashed (three of one kind raise the start bullets and score by the kind's ExtraRate / 10000),
    /// ZaDanTimes paid replays start the eggs over; shots cost no gold and catches score; the score's tier pays
    /// missiles when the bullets are spent.
    /// </summary>
    static void Missiles()
    {
        JsonElement Ms()
        {
            return Cfg.Rows("Cfg_DaoDanDuoBao").First();
        }
        On(PCK.DaoDanDuoBaoGetLogReqId, (s, b) =>
        {
            DaoDanDuoBaoGetLogRep rep = new DaoDanDuoBaoGetLogRep();
            rep.Logs.AddRange(missileLog.Take(10));
            s.Send(PCK.DaoDanDuoBaoGetLogRepId, rep);
        });
        On(PCK.DaoDanDuoBaoStartReqId, (s, b) =>
        {
            DaoDanDuoBaoStartReq q = DaoDanDuoBaoStartReq.Parser.ParseFrom(b);
            JsonElement? c = Cfg.Row("Cfg_DaoDanDuoBao_Scene", "CostItemID", q.CostDaoDanID);
            string cost = q.CostDaoDanID + ":" + (c?.Int("CostItemNum") ?? 0);
            int err = c == null || s.sceneId != 26 ? E.NoRoom : !q.EnsureCostDaoDan ? E.NotYet : !s.Pay(cost) ? E.Lack : 0;
            DaoDanDuoBaoStartRep rep = Res<DaoDanDuoBaoStartRep>(err, Lacks(err, q.CostDaoDanID));
            rep.CostDaoDanID = q.CostDaoDanID;
            rep.NeedCostDaoDan = c != null && !q.EnsureCostDaoDan;
            if (err == 0)
            {
                Play p = s.P;
                p.MsOn = true;
                p.MsType = q.CostDaoDanID;
                p.MsEggs = Ms().Int("ZaDanTimes");
                (p.MsBullets, p.MsScore, p.MsFired) = (Ms().Int("StartBullet"), Ms().Int("StartScore"), false);
                p.MsPicks.Clear();
                s.Leave();
                int enter = s.Enter(0, "");
                s.Send(PCK.EnterTableRepId, new EnterTableRep { Tag = enter == 0 ? 1 : 0, MsgId = enter, Pos = s.Acc.Room == null ? -1 : Array.IndexOf(s.Acc.Room.Seats, s) });
            }
            s.Send(PCK.DaoDanDuoBaoStartRepId, rep);
        });
        On(PCK.DaoDanDuoBaoZaDanInfoReqId, (s, b) => s.Send(PCK.DaoDanDuoBaoZaDanInfoRepId, new DaoDanDuoBaoZaDanInfoRep { RemainTimes = s.P.MsOn && !s.P.MsFired ? s.P.MsEggs : 0, Score = s.P.MsScore, Bullet = s.P.MsBullets }));
        On(PCK.DaoDanDuoBaoZaDanReqId, (s, b) =>
        {
            Play p = s.P;
            bool triple = p.MsPicks.GroupBy(x => x).Any(g => g.Count() >= 3);
            DaoDanDuoBaoZaDanRep rep = Res<DaoDanDuoBaoZaDanRep>(p.MsOn && !p.MsFired && p.MsPicks.Count < 5 && !triple ? 0 : E.NotYet);
            rep.Position = DaoDanDuoBaoZaDanReq.Parser.ParseFrom(b).Position;
            if (rep.Tag == 1)
            {
                JsonElement[] eggs = Cfg.Rows("Cfg_DaoDanDuoBao_ZaDan").ToArray();
                JsonElement egg = eggs[s.Acc.Rng.Next(eggs.Length)];
                p.MsPicks.Add(rep.ID = egg.Int("ID"));
                if (p.MsPicks.Count(x => x == rep.ID) == 3)
                {
                    p.MsBullets += Ms().Int("StartBullet") * egg.Int("ExtraRate") / 10000;
                    p.MsScore += Ms().Long("StartScore") * egg.Int("ExtraRate") / 10000;
                }
            }
            rep.NewScore = p.MsScore;
            rep.NewBullet = p.MsBullets;
            s.Send(PCK.DaoDanDuoBaoZaDanRepId, rep);
        });
        On(PCK.DaoDanDuoBaoZaDanResetReqId, (s, b) =>
        {
            Play p = s.P;
            int err = !p.MsOn || p.MsFired || p.MsEggs <= 0 || p.MsPicks.Count == 0 ? E.NotYet : !s.Pay(Ms().Str("ResetZaDanCost")) ? E.Lack : 0;
            if (err == 0)
            {
                p.MsEggs--;
                p.MsPicks.Clear();
                (p.MsBullets, p.MsScore) = (Ms().Int("StartBullet"), Ms().Int("StartScore"));
            }
            DaoDanDuoBaoZaDanResetRep rep = Res<DaoDanDuoBaoZaDanResetRep>(err, Lacks(err, Cfg.Pairs(Ms().Str("ResetZaDanCost"))[0].id));
            rep.RemainTimes = p.MsEggs;
            s.Send(PCK.DaoDanDuoBaoZaDanResetRepId, rep);
        });
        On(PCK.DaoDanDuoBaoGiveUpReqId, (s, b) =>
        {
            if (s.P.MsOn)
            {
                s.MissileEnd();
            }
        });
        Wrap(PCK.FireReqId, (s, b, next) =>
        {
            Play p = s.P;
            Room r = s.Acc.Room;
            if (!p.MsOn || r == null || r.SceneId != 26)
            {
                next(s, b);
                return;
            }
            FireReq q = FireReq.Parser.ParseFrom(b);
            if (p.MsBullets <= 0)
            {
                return;
            }
            p.MsFired = true;
            p.MsBullets--;
            r.Bullets[(s.Acc.Id, q.Id)] = q.Mul;
            Broadcast(r, PCK.ReportFireId, new ReportFire { UserId = s.Acc.Id, Money = s.Acc[1], Mul = q.Mul, Angle = q.Angle, LockFishId = q.LockFishId, RemainBullet = p.MsBullets, Score = p.MsScore });
            if (++r.Shots % 5 == 0)
            {
                Spawn(r, 1);
            }
        });
        Wrap(PCK.CollisionFishReqId, (s, b, next) =>
        {
            Play p = s.P;
            Room r = s.Acc.Room;
            if (!p.MsOn || r == null || r.SceneId != 26)
            {
                next(s, b);
                return;
            }
            CollisionFishReq q = CollisionFishReq.Parser.ParseFrom(b);
            if (r.Bullets.Remove((s.Acc.Id, q.BulletId), out int mul) && r.Fish.TryGetValue(q.FishId, out int type))
            {
                int fishMul = FishMul(r, type);
                if (r.Rng.Next(fishMul) == 0)
                {
                    p.MsScore += (long)fishMul * mul;
                    r.Fish.Remove(q.FishId);
                    Broadcast(r, PCK.ReportCatchFishId, new ReportCatchFish
                    {
                        FishId = q.FishId, UserId = s.Acc.Id, Gold = s.Acc[1], AddGold = (long)fishMul * mul, Mul = fishMul, RealDie = 1, Score1 = (int)p.MsScore, Drop = "", SpecialStr = ""
                    });
                    Spawn(r, 1);
                }
            }
            if (p.MsBullets <= 0 && !r.Bullets.Keys.Any(k => k.Item1 == s.Acc.Id))
            {
                s.MissileEnd();
            }
        });
    }
}
