// Stands in for the game server: prize race, deep-sea treasure race, bounties and friendly match (played in the fishing rooms).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;
using Msg;

/// <summary>
/// The match of one account in one race scene (data file "Races": 8 prize race, 14 to 16 deep-sea treasure race).
/// </summary>
class Race
{
    public Account Acc;
    public int Scene, Score, Bullets, Resets, Final;
    public bool Playing, Ended;
    /// <summary>
    /// Second (server clock) at which a match with no bullets left ends; 0 while bullets remain.
    /// </summary>
    public long EndAt;
    public Bounty Bounty;
}

/// <summary>
/// A bounty: fish type to count needed, counts caught per user id, end second.
/// </summary>
class Bounty
{
    public Dictionary<int, int> Need;
    public readonly Dictionary<int, Dictionary<int, int>> Got = new Dictionary<int, Dictionary<int, int>>();
    public long End;
}

class Match
{
    public int Id;
    public YouYiSaiCreateRoomReq Req;
    public readonly List<Account> Players = new List<Account>();
    public readonly Dictionary<int, int> Score = new Dictionary<int, int>();
    public Room Room;
    public long End;
}

partial class Session
{
    /// <summary>
    /// The friendly match scene (client GameType.FriendlyMatch).
    /// </summary>
    const int FmScene = 18;
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static readonly Dictionary<(int, int), Race> races = new Dictionary<(int, int), Race>();
    static readonly Dictionary<Room, Bounty> bounties = new Dictionary<Room, Bounty>();
    static readonly Dictionary<int, Match> matches = new Dictionary<int, Match>();
    static System.Threading.Timer ticker;
    static int matchSeq = 100000;

    /// <summary>
    /// Seconds since the server started: the clock of timed events (race ends, match ends, world boss).
    /// </summary>
    static long Now
    {
        get { return clock.ElapsedMilliseconds / 1000; }
    }

    /// <summary>
    /// Puts h in front of the handler of id (registered before); h calls next to run that handler.
    /// </summary>
    static void Wrap(PCK id, Action<Session, byte[], Action<Session, byte[]>> h)
    {
        Action<Session, byte[]> next = table[id];
        table[id] = (s, b) => h(s, b, next);
    }

    static bool IsRace(int scene)
    {
        return Cfg.Root.GetProperty("Races").TryGetProperty(scene.ToString(), out _);
    }

    static JsonElement RaceCfg(int scene)
    {
        return Cfg.Root.GetProperty("Races").GetProperty(scene.ToString());
    }

    Race MyRace(int scene)
    {
        if (!races.TryGetValue((Acc.Id, scene), out Race r))
        {
            races[(Acc.Id, scene)] = r = new Race { Acc = Acc, Scene = scene };
        }
        return r;
    }

    /// <summary>
    /// The price of a new match: the first of the day is free.
    /// </summary>
    (int id, long num) RaceCost(int scene)
    {
        var c = Cfg.Pairs(RaceCfg(scene).Str("Cost"))[0];
        return Acc.Counted("d" + Account.Day() + "race" + scene) == 0 ? (c.id, 0) : c;
    }

    static void Best(Account a, int scene, int score)
    {
        foreach (string key in new[] { "d" + Account.Day() + "best" + scene, "w" + Account.Week() + "best" + scene, "best" + scene })
        {
            a.Counts[key] = Math.Max(a.Counted(key), score);
        }
    }

    static List<Account> RaceRank(string key)
    {
        return Account.All.Where(a => a.Counted(key) > 0).OrderByDescending(a => a.Counted(key)).ThenBy(a => a.Id).ToList();
    }

    /// <summary>
    /// Rank tiers "begin-end:itemId:num|...".
    /// </summary>
    static List<(int b, int e, int item, int num)> Tiers(int scene)
    {
        return RaceCfg(scene).Str("Rank").Split('|').Select(t => t.Split(':')).Select(t => (int.Parse(t[0].Split('-')[0]), int.Parse(t[0].Split('-')[1]), int.Parse(t[1]), int.Parse(t[2]))).ToList();
    }

    /// <summary>
    /// Today's rank of the account (0: none) and its tier reward.
    /// </summary>
    static (int rank, int item, int num) RaceRankOf(Account a, int scene)
    {
        int rank = RaceRank("d" + Account.Day() + "best" + scene).IndexOf(a) + 1;
        var t = Tiers(scene).FirstOrDefault(x => rank >= x.b && rank <= x.e);
        return t.e == 0 ? (0, 0, 0) : (rank, t.item, t.num);
    }

    void RaceSendStart(Race race)
    {
        JsonElement c = RaceCfg(race.Scene);
        if (race.Scene == 8)
        {
            Send(PCK.BigRaceGameStartInfoId, new BigRaceGameStartInfo
            {
                CurScore = race.Score, RemainBullet = race.Bullets, RewardZuanshiScore = c.Int("ZuanshiScore"), RewardZuanshiNum = c.Int("Zuanshi"),
                TodayZuanshiGet = Acc.Claimed.Contains("zuanshi" + race.Scene + Account.Day()) ? 1 : 0
            });
        }
        else
        {
            Send(PCK.ShenHaiXunBaoGameStartInfoId, new ShenHaiXunBaoGameStartInfo { CurScore = race.Score, RemainBullet = race.Bullets });
        }
    }

    /// <summary>
    /// Final score = base + VipRate% per VIP level + 1% per reset; the best scores of the day, week and all time are kept in the account's counts.
    /// </summary>
    static void RaceEnd(Race race)
    {
        JsonElement c = RaceCfg(race.Scene);
        int vipRate = race.Acc.Vip * c.Int("VipRate"), resetRate = race.Resets, resetScore = race.Score * resetRate / 100;
        race.Final = race.Score + resetScore + race.Score * vipRate / 100;
        race.Playing = false;
        race.Ended = true;
        race.EndAt = 0;
        race.Bounty = null;
        Best(race.Acc, race.Scene, race.Final);
        var rank = RaceRankOf(race.Acc, race.Scene);
        Session s = all.FirstOrDefault(x => x.Acc == race.Acc);
        if (s == null || s.Acc.Room?.SceneId != race.Scene)
        {
            return;
        }
        if (race.Scene == 8)
        {
            BigRaceGameEndInfo end = new BigRaceGameEndInfo
            {
                FinalScore = race.Final, BaseScore = race.Score, HighScore = (int)s.Acc.Counted("best8"), VipRate = vipRate, ResetRate = resetRate,
                NewMatchResetRate = vipRate + resetRate, EndTime = c.Str("End"), Rank = rank.rank, RewardItemId = rank.item, RewardItemNum = rank.num
            };
            if (race.Final >= c.Int("ZuanshiScore") && s.Claim("zuanshi" + race.Scene + Account.Day(), "2:" + c.Int("Zuanshi")) == 0)
            {
                end.NewMatchZuanshi = c.Int("Zuanshi");
            }
            s.Send(PCK.BigRaceGameEndInfoId, end);
            return;
        }
        var cost = s.RaceCost(race.Scene);
        var wheel = Cfg.Pairs(c.Str("WheelCost"))[0];
        ShenHaiXunBaoGameEndInfo info = new ShenHaiXunBaoGameEndInfo
        {
            NewMatchCostItem = cost.id, NewMatchCostNum = cost.num, BaseScore = race.Score, ResetRate = resetRate, VipRate = vipRate, ResetScore = resetScore,
            FinalScore = race.Final, ZhuanPanCostItemID = wheel.id, ZhuanPanCostItemNum = (int)wheel.num, Rank = rank.rank, RewardItemId = rank.item, RewardItemNum = rank.num
        };
        info.ZhuanPanLst.AddRange(Cfg.Pairs(c.Str("Wheel")).Select(w => new ShenHaiXunBaoZhuanPanInfo { Score = w.id, PrizeID = (int)w.num }));
        s.Send(PCK.ShenHaiXunBaoGameEndInfoId, info);
    }

    /// <summary>
    /// A reset starts the match again with full bullets and no score; each reset adds 1% to the final score (ResetFullCount 1 clears that count).
    /// </summary>
    (int err, Race race) RaceReset(int scene, int full)
    {
        Race race = MyRace(scene);
        var cost = Cfg.Pairs(RaceCfg(scene).Str("Reset"))[0];
        int err = !race.Playing || Acc.Room?.SceneId != scene ? E.NotYet : Acc[cost.id] < cost.num ? E.Lack : 0;
        if (err == 0)
        {
            Acc[cost.id] -= cost.num;
            race.Resets = full == 1 ? 0 : race.Resets + 1;
            race.Score = 0;
            race.Bullets = RaceCfg(scene).Int("Bullets");
            race.EndAt = 0;
        }
        return (err, race);
    }

    /// <summary>
    /// A bounty on fish types of the scene's refresh list: Fish types, Num of each, in Sec seconds (after the client's 9 s of countdown).
    /// </summary>
    static Bounty NewBounty(Room r, JsonElement c)
    {
        int[] types = Cfg.Rows("Cfg_FishRefresh").Where(x => x.Int("SceneId") == r.SceneId).SelectMany(x => x.Str("FishIds").Split(',').Select(int.Parse))
            .Where(t => Cfg.Row("Cfg_Fish", "FishType", t)?.Int("IsBoss") == 0).Distinct().ToArray();
        return new Bounty { Need = types.OrderBy(t => r.Rng.Next()).Take(c.Int("Fish")).ToDictionary(t => t, t => c.Int("Num")), End = Now + 9 + c.Int("Sec") };
    }

    static string NeedText(Bounty b)
    {
        return string.Join("|", b.Need.Select(n => n.Key + ":" + n.Value));
    }

    /// <summary>
    /// Counts a caught fish for the account; true when the bounty is complete.
    /// </summary>
    bool BountyCount(Bounty b, int type)
    {
        if (b == null || b.End <= Now || !b.Need.ContainsKey(type))
        {
            return false;
        }
        if (!b.Got.TryGetValue(Acc.Id, out Dictionary<int, int> mine))
        {
            b.Got[Acc.Id] = mine = b.Need.Keys.ToDictionary(k => k, k => 0);
        }
        mine[type] = Math.Min(mine[type] + 1, b.Need[type]);
        return mine.All(m => m.Value >= b.Need[m.Key]);
    }

    /// <summary>
    /// After a shot in an ordinary room: every Shots room shots a public bounty starts when none runs.
    /// </summary>
    static void BountyStart(Room r)
    {
        JsonElement c = Cfg.Root.GetProperty("Bounty");
        if (r.Shots % c.Int("Shots") != 0 || (bounties.TryGetValue(r, out Bounty old) && old.End > Now))
        {
            return;
        }
        Bounty b = bounties[r] = NewBounty(r, c);
        Broadcast(r, PCK.PublicXuanShangStartReportId, new PublicXuanShangStartReport { RequirFish = NeedText(b), LimitSec = c.Int("Sec") });
    }

    /// <summary>
    /// A fish caught in an ordinary room: per-type count, public bounty progress, activity progress.
    /// </summary>
    void Caught(Room r, int type)
    {
        Acc.Count("fish" + type);
        if (bounties.TryGetValue(r, out Bounty b) && b.End > Now && b.Need.ContainsKey(type))
        {
            bool done = BountyCount(b, type);
            PublicXuanShangUpdateReport upd = new PublicXuanShangUpdateReport { UserID = Acc.Id };
            upd.Detail.AddRange(b.Got[Acc.Id].Select(g => new XuanShangFishInfo { FishType = g.Key, CompleteNum = g.Value }));
            upd.UserRank.AddRange(b.Got.OrderByDescending(g => g.Value.Values.Sum()).Select(g => new XuanShangRankInfo { UserID = g.Key, KillFishNum = g.Value.Values.Sum() }));
            Broadcast(r, PCK.PublicXuanShangUpdateReportId, upd);
            if (done)
            {
                var reward = Cfg.Pairs(Cfg.Root.GetProperty("Bounty").Str("Reward"))[0];
                Acc[reward.id] += reward.num;
                bounties.Remove(r);
                Broadcast(r, PCK.PublicXuanShangEndReportId, new PublicXuanShangEndReport { UserID = Acc.Id, ItemID = reward.id, ItemNum = reward.num });
            }
        }
        Progress();
    }

    static Match MatchOf(Account a)
    {
        return matches.Values.FirstOrDefault(m => m.Players.Contains(a));
    }

    static YouYiSaiEnterRoomRep MatchInfo(Match m)
    {
        YouYiSaiEnterRoomRep rep = new YouYiSaiEnterRoomRep
        {
            Tag = 1, RoomID = m.Id, PlayMinute = m.Req.PlayMinute, TargetScore = m.Req.TargetScore, PlayerNum = m.Req.PlayerNum, RewardItemID = m.Req.RewardItemID, RewardNum = m.Req.RewardNum
        };
        rep.PlayerInfos.AddRange(m.Players.Select((a, i) => new YouYiSaiRoomPlayerInfo { IsOwner = i == 0, UserID = a.Id, AvatarID = a.AvatarId, Nick = a.Nick }));
        return rep;
    }

    static void ToPlayers(Match m, PCK cmd, Google.Protobuf.IMessage msg, Account except = null)
    {
        foreach (Session s in all.Where(x => x.Acc != null && x.Acc != except && m.Players.Contains(x.Acc)))
        {
            s.Send(cmd, msg);
        }
    }

    static long[] MatchRewards(Match m)
    {
        return m.Req.RewardNum.Split('|', StringSplitOptions.RemoveEmptyEntries).Select(long.Parse).ToArray();
    }

    /// <summary>
    /// Ranks the players by score and pays the owner's rewards (taken at creation) in rank order.
    /// </summary>
    static void MatchEnd(Match m)
    {
        matches.Remove(m.Id);
        long[] rewards = MatchRewards(m);
        YouYiSaiEndReport end = new YouYiSaiEndReport { Tag = 1 };
        foreach (var p in m.Players.OrderByDescending(a => m.Score.GetValueOrDefault(a.Id)).ThenBy(a => m.Players.IndexOf(a)).Select((a, i) => (a, i)))
        {
            long num = p.i < rewards.Length ? rewards[p.i] : 0;
            p.a[m.Req.RewardItemID] += num;
            end.Info.Add(new YouYiSaiEndRewardInfo { Rank = p.i + 1, RewardItemId = m.Req.RewardItemID, RewardItemNum = (int)num, AvatarID = p.a.AvatarId, Nick = p.a.Nick });
        }
        ToPlayers(m, PCK.YouYiSaiEndReportId, end);
    }

    /// <summary>
    /// A shot in a race or friendly match room: race bullets instead of gold (the friendly match sends multiple 0 and has no bullet limit).
    /// </summary>
    void PlayFire(Room r, FireReq q)
    {
        Race race = IsRace(r.SceneId) ? MyRace(r.SceneId) : null;
        if (race != null && (!race.Playing || race.Bullets <= 0))
        {
            Send(PCK.FireRepId, Res<FireRep>(E.NotYet));
            return;
        }
        r.Bullets[(Acc.Id, q.Id)] = Math.Max(1, q.Mul);
        if (race != null && --race.Bullets == 0)
        {
            race.EndAt = Now + 2;
        }
        Broadcast(r, PCK.ReportFireId, new ReportFire { UserId = Acc.Id, Money = Acc[1], Mul = q.Mul, Angle = q.Angle, LockFishId = q.LockFishId, RemainBullet = race?.Bullets ?? 0 });
        if (++r.Shots % 5 == 0)
        {
            Spawn(r, 1);
        }
        if (race == null || race.Scene != 8)
        {
            return;
        }
        JsonElement c = RaceCfg(8).GetProperty("Bounty");
        int used = RaceCfg(8).Int("Bullets") - race.Bullets;
        if (used % c.Int("Shots") == 0 && (race.Bounty == null || race.Bounty.End <= Now))
        {
            race.Bounty = NewBounty(r, c);
            Send(PCK.BigRaceXuanShangStartId, new BigRaceXuanShangStart { FishList = NeedText(race.Bounty), RewardJifen = c.Int("Score"), LimitSec = c.Int("Sec") });
        }
    }

    /// <summary>
    /// A hit in a race or friendly match room: a catch (same odds as an ordinary room) scores the fish's multiple instead of paying gold.
    /// </summary>
    void PlayCatch(Room r, CollisionFishReq q)
    {
        // A race counts catches only while it plays, a friendly match only while it is in this room: a bullet that lands
        // after the end scores nothing.
        Race race = IsRace(r.SceneId) ? MyRace(r.SceneId) : null;
        Match m = race == null ? MatchOf(Acc) : null;
        if (!r.Bullets.Remove((Acc.Id, q.BulletId), out int mul) || race?.Playing == false || (race == null && m?.Room != r) || !r.Fish.TryGetValue(q.FishId, out int type))
        {
            return;
        }
        int fishMul = FishMul(r, type);
        if (r.Rng.Next(fishMul) != 0)
        {
            return;
        }
        r.Fish.Remove(q.FishId);
        int score = race != null ? race.Score += fishMul : m.Score[Acc.Id] = m.Score.GetValueOrDefault(Acc.Id) + fishMul;
        Broadcast(r, PCK.ReportCatchFishId, new ReportCatchFish { FishId = q.FishId, UserId = Acc.Id, Gold = Acc[1], Mul = fishMul, RealDie = 1, Drop = "", SpecialStr = "", Score1 = score });
        Spawn(r, 1);
        if (race?.Bounty != null && race.Bounty.End > Now && race.Bounty.Need.ContainsKey(type))
        {
            bool done = BountyCount(race.Bounty, type);
            Send(PCK.BigRaceXuanShangUpdateId, new BigRaceXuanShangUpdate { FishType = type, FishNum = race.Bounty.Got[Acc.Id][type] });
            if (done)
            {
                int add = RaceCfg(8).GetProperty("Bounty").Int("Score");
                race.Score += add;
                race.Bounty = null;
                Send(PCK.BigRaceXuanShangEndId, new BigRaceXuanShangEnd { AddScore = add, CurScore = race.Score });
            }
        }
        if (m != null && m.Room == r && score >= m.Req.TargetScore)
        {
            MatchEnd(m);
        }
    }

    /// <summary>
    /// Once a second: races out of bullets end, friendly matches out of time end, the world boss moves on, fish swim off and new ones come.
    /// </summary>
    static void Tick()
    {
        foreach (Race race in races.Values.Where(x => x.Playing && x.EndAt > 0 && x.EndAt <= Now).ToList())
        {
            RaceEnd(race);
        }
        foreach (Match m in matches.Values.Where(x => x.Room != null && x.End <= Now).ToList())
        {
            MatchEnd(m);
        }
        BossTick();
        FishTick();
    }

    static void Races()
    {
        ticker = new System.Threading.Timer(_ =>
        {
            lock (Lock)
            {
                try
                {
                    Tick();
                }
                catch (Exception e)
                {
                    Console.WriteLine("tick: " + e.Message);
                }
            }
        }, null, 1000, 1000);
        Wrap(PCK.SelectGameSvrReqId, (s, b, next) =>
        {
            int scene = SelectGameSvrReq.Parser.ParseFrom(b).GameServerType;
            if (scene == FmScene && MatchOf(s.Acc)?.Room == null)
            {
                // The friendly match hall: the server is chosen now, the room is entered when the owner starts the match.
                s.sceneId = FmScene;
                return;
            }
            var cost = IsRace(scene) && !s.MyRace(scene).Playing ? s.RaceCost(scene) : (0, 0);
            if (cost.Item2 > 0 && s.Acc[cost.Item1] < cost.Item2)
            {
                SelectGameSvrRep rep = Res<SelectGameSvrRep>(E.Lack, Cfg.Row("Cfg_Item", "ID", cost.Item1)?.Str("ItemName"));
                rep.GameServerType = scene;
                s.Send(PCK.SelectGameSvrRepId, rep);
                return;
            }
            next(s, b);
        });
        Wrap(PCK.EnterTableReqId, (s, b, next) =>
        {
            Match m = MatchOf(s.Acc);
            if (m?.Room == null || s.sceneId != FmScene)
            {
                next(s, b);
                return;
            }
            s.Leave();
            EnterTableRep rep = Res<EnterTableRep>(s.Enter(m.Room.TableId, m.Room.Pwd));
            rep.Pos = s.Acc.Room == null ? -1 : Array.IndexOf(s.Acc.Room.Seats, s);
            s.Send(PCK.EnterTableRepId, rep);
        });
        // A new match's cost is taken before the table is answered, so that the seat shows the gold left.
        Wrap(PCK.SceneReadyReqId, (s, b, next) =>
        {
            Room r = s.Acc.Room;
            if (r == null || !IsRace(r.SceneId))
            {
                next(s, b);
                return;
            }
            Race race = s.MyRace(r.SceneId);
            if (!race.Playing)
            {
                var cost = s.RaceCost(r.SceneId);
                s.Acc[cost.id] -= cost.num;
                s.Acc.Count("race" + r.SceneId);
                race.Playing = true;
                race.Ended = false;
                race.Score = race.Resets = 0;
                race.Bullets = RaceCfg(r.SceneId).Int("Bullets");
            }
            next(s, b);
            s.RaceSendStart(race);
        });
        Wrap(PCK.FireReqId, (s, b, next) =>
        {
            Room r = s.Acc.Room;
            if (r != null && (IsRace(r.SceneId) || r.SceneId == FmScene))
            {
                s.PlayFire(r, FireReq.Parser.ParseFrom(b));
                return;
            }
            int shots = r?.Shots ?? 0;
            next(s, b);
            if (r != null && r.Shots > shots)
            {
                BountyStart(r);
            }
        });
        Wrap(PCK.CollisionFishReqId, (s, b, next) =>
        {
            CollisionFishReq q = CollisionFishReq.Parser.ParseFrom(b);
            Room r = s.Acc.Room;
            if (r != null && (IsRace(r.SceneId) || r.SceneId == FmScene))
            {
                s.PlayCatch(r, q);
                return;
            }
            int type = r != null && r.Fish.TryGetValue(q.FishId, out int t) ? t : 0;
            long caught = s.Acc.Counted("catch");
            next(s, b);
            if (type != 0 && s.Acc.Counted("catch") > caught)
            {
                s.Caught(r, type);
            }
        });
        On(PCK.BigRaceStartInfoReqId, (s, b) =>
        {
            JsonElement c = RaceCfg(8);
            string day = "d" + Account.Day() + "best8";
            List<Account> rank = RaceRank(day);
            BigRaceStartInfoRep rep = new BigRaceStartInfoRep
            {
                NewMatch = s.MyRace(8).Playing ? 0 : 1, MatchCost = s.MyRace(8).Playing ? 0 : (int)s.RaceCost(8).num, StartTime = c.Str("Start"), EndTime = c.Str("End"),
                Score = (int)s.Acc.Counted(day), Rank = rank.IndexOf(s.Acc) + 1, TimeUnix = (int)DateTimeOffset.Now.ToUnixTimeSeconds()
            };
            rep.WeekWinnerList.AddRange(RaceRank("w" + Account.Week() + "best8").Take(3).Select(a => new BigRaceWinnerInfo { Nick = a.Nick, Score = (int)a.Counted("w" + Account.Week() + "best8") }));
            rep.DayRankList.AddRange(Tiers(8).Select(t => new BigRaceDayRankInfo
            {
                RankBegin = t.b, RankEnd = t.e, RewardItemId = t.item, RewardItemNum = t.num, Nick = rank.ElementAtOrDefault(t.b - 1)?.Nick ?? "", Score = (int)(rank.ElementAtOrDefault(t.b - 1)?.Counted(day) ?? 0)
            }));
            s.Send(PCK.BigRaceStartInfoRepId, rep);
        });
        On(PCK.BigRaceResetInfoReqId, (s, b) =>
        {
            var cost = Cfg.Pairs(RaceCfg(8).Str("Reset"))[0];
            s.Send(PCK.BigRaceResetInfoRepId, new BigRaceResetInfoRep { AlreadyResetCount = s.MyRace(8).Resets, ResetCostItemID = cost.id, ResetCostItemNum = (int)cost.num });
        });
        On(PCK.BigRaceUserResetReqId, (s, b) =>
        {
            var res = s.RaceReset(8, BigRaceUserResetReq.Parser.ParseFrom(b).ResetFullCount);
            BigRaceUserResetRep rep = Res<BigRaceUserResetRep>(res.err, res.err == E.Lack ? Cfg.Row("Cfg_Item", "ID", Cfg.Pairs(RaceCfg(8).Str("Reset"))[0].id)?.Str("ItemName") : null);
            rep.Score = res.race.Score;
            rep.BulletNum = res.race.Bullets;
            s.Send(PCK.BigRaceUserResetRepId, rep);
        });
        On(PCK.ShenHaiXunBaoStartTimeReqId, (s, b) => s.Send(PCK.ShenHaiXunBaoStartTimeRepId, new ShenHaiXunBaoStartTimeRep { OpenType = 1, DelaySec = RaceCfg(14).Int("Bubble") }));
        On(PCK.ShenHaiXunBaoStartInfoReqId, (s, b) =>
        {
            int scene = ShenHaiXunBaoStartInfoReq.Parser.ParseFrom(b).SceneID;
            scene = IsRace(scene) && scene != 8 ? scene : 14;
            string day = "d" + Account.Day() + "best" + scene;
            List<Account> rank = RaceRank(day);
            var cost = s.RaceCost(scene);
            ShenHaiXunBaoStartInfoRep rep = new ShenHaiXunBaoStartInfoRep
            {
                SceneID = scene, NewMatch = s.MyRace(scene).Playing ? 0 : 1, MatchCostItem = cost.id, MatchCostNum = cost.num, Score = (int)s.Acc.Counted(day),
                Rank = rank.IndexOf(s.Acc) + 1, OpenTime = RaceCfg(scene).Str("Open")
            };
            rep.DayRankList.AddRange(Tiers(scene).Select(t => new ShenHaiXunBaoDayRankInfo
            {
                RankBegin = t.b, RankEnd = t.e, RewardItemId = t.item, RewardItemNum = t.num, Nick = rank.ElementAtOrDefault(t.b - 1)?.Nick ?? "", Score = (int)(rank.ElementAtOrDefault(t.b - 1)?.Counted(day) ?? 0)
            }));
            s.Send(PCK.ShenHaiXunBaoStartInfoRepId, rep);
        });
        On(PCK.ShenHaiXunBaoResetInfoReqId, (s, b) =>
        {
            int scene = s.Acc.Room != null && IsRace(s.Acc.Room.SceneId) ? s.Acc.Room.SceneId : 14;
            var cost = Cfg.Pairs(RaceCfg(scene).Str("Reset"))[0];
            s.Send(PCK.ShenHaiXunBaoResetInfoRepId, new ShenHaiXunBaoResetInfoRep { AlreadyResetCount = s.MyRace(scene).Resets, ResetCostItemID = cost.id, ResetCostItemNum = cost.num });
        });
        On(PCK.ShenHaiXunBaoUserResetReqId, (s, b) =>
        {
            int scene = s.Acc.Room != null && IsRace(s.Acc.Room.SceneId) ? s.Acc.Room.SceneId : 14;
            var res = s.RaceReset(scene, ShenHaiXunBaoUserResetReq.Parser.ParseFrom(b).ResetFullCount);
            ShenHaiXunBaoUserResetRep rep = Res<ShenHaiXunBaoUserResetRep>(res.err, res.err == E.Lack ? Cfg.Row("Cfg_Item", "ID", Cfg.Pairs(RaceCfg(scene).Str("Reset"))[0].id)?.Str("ItemName") : null);
            rep.Score = res.race.Score;
            rep.BulletNum = res.race.Bullets;
            s.Send(PCK.ShenHaiXunBaoUserResetRepId, rep);
        });
        On(PCK.ShenHaiXunBaoZhuanPanReqId, (s, b) =>
        {
            int scene = ShenHaiXunBaoZhuanPanReq.Parser.ParseFrom(b).SceneID;
            Race race = IsRace(scene) && scene != 8 ? s.MyRace(scene) : null;
            var cost = race == null ? (0, 0) : Cfg.Pairs(RaceCfg(scene).Str("WheelCost"))[0];
            int err = race == null || !race.Ended ? E.NotYet : s.Acc[cost.Item1] < cost.Item2 ? E.Lack : 0;
            ShenHaiXunBaoZhuanPanRep rep = Res<ShenHaiXunBaoZhuanPanRep>(err, err == E.Lack ? Cfg.Row("Cfg_Item", "ID", cost.Item1)?.Str("ItemName") : null);
            if (err == 0)
            {
                s.Acc[cost.Item1] -= cost.Item2;
                var wheel = Cfg.Pairs(RaceCfg(scene).Str("Wheel"));
                var w = wheel[s.Acc.Rng.Next(wheel.Count)];
                race.Final += w.id;
                Best(s.Acc, scene, race.Final);
                var rank = RaceRankOf(s.Acc, scene);
                rep.PrizeID = (int)w.num;
                rep.NewScore = race.Final;
                rep.Rank = rank.rank;
                rep.RewardItemId = rank.item;
                rep.RewardItemNum = rank.num;
            }
            s.Send(PCK.ShenHaiXunBaoZhuanPanRepId, rep);
        });
        On(PCK.YouYiSaiCreateRoomReqId, (s, b) =>
        {
            YouYiSaiCreateRoomReq q = YouYiSaiCreateRoomReq.Parser.ParseFrom(b);
            Match m = new Match { Id = ++matchSeq, Req = q };
            long[] rewards = MatchRewards(m);
            int err = MatchOf(s.Acc) != null || q.PlayerNum < 2 || q.PlayerNum > 4 || rewards.Length != q.PlayerNum || rewards.Any(n => n <= 0) ? E.NotYet
                : s.Acc[q.RewardItemID] < rewards.Sum() ? E.Lack : 0;
            s.Send(PCK.YouYiSaiCreateRoomRepId, Res<YouYiSaiCreateRoomRep>(err, err == E.Lack ? Cfg.Row("Cfg_Item", "ID", q.RewardItemID)?.Str("ItemName") : null));
            if (err == 0)
            {
                s.Acc[q.RewardItemID] -= rewards.Sum();
                m.Players.Add(s.Acc);
                matches[m.Id] = m;
                s.Send(PCK.YouYiSaiEnterRoomRepId, MatchInfo(m));
            }
        });
        On(PCK.YouYiSaiSearchRoomReqId, (s, b) =>
        {
            Match m = matches.GetValueOrDefault(YouYiSaiSearchRoomReq.Parser.ParseFrom(b).RoomID);
            YouYiSaiSearchRoomRep rep = Res<YouYiSaiSearchRoomRep>(m == null || m.Room != null ? E.NoRoom : 0);
            if (rep.Tag == 1)
            {
                rep.RoomID = m.Id;
                rep.PlayerNum = m.Req.PlayerNum;
                rep.PlayMinute = m.Req.PlayMinute;
                rep.TargetScore = m.Req.TargetScore;
                rep.RewardItemID = m.Req.RewardItemID;
                rep.RewardNum = m.Req.RewardNum;
            }
            s.Send(PCK.YouYiSaiSearchRoomRepId, rep);
        });
        On(PCK.YouYiSaiEnterRoomReqId, (s, b) =>
        {
            Match m = matches.GetValueOrDefault(YouYiSaiEnterRoomReq.Parser.ParseFrom(b).RoomID);
            Match mine = MatchOf(s.Acc);
            int err = m == null || m.Room != null ? E.NoRoom : mine != null && mine != m ? E.NotYet : mine == null && m.Players.Count >= m.Req.PlayerNum ? E.Full : 0;
            if (err != 0)
            {
                s.Send(PCK.YouYiSaiEnterRoomRepId, Res<YouYiSaiEnterRoomRep>(err));
                return;
            }
            if (mine == null)
            {
                m.Players.Add(s.Acc);
                ToPlayers(m, PCK.YouYiSaiRoomInfoUpdId, new YouYiSaiRoomInfoUpd { UserID = s.Acc.Id, UpdType = 1, AvatarID = s.Acc.AvatarId, Nick = s.Acc.Nick }, s.Acc);
            }
            s.Send(PCK.YouYiSaiEnterRoomRepId, MatchInfo(m));
        });
        On(PCK.YouYiSaiExitRoomReqId, (s, b) =>
        {
            Match m = matches.GetValueOrDefault(YouYiSaiExitRoomReq.Parser.ParseFrom(b).RoomID);
            int err = m == null || !m.Players.Contains(s.Acc) ? E.NoRoom : m.Room != null ? E.NotYet : 0;
            s.Send(PCK.YouYiSaiExitRoomRepId, Res<YouYiSaiExitRoomRep>(err));
            if (err != 0)
            {
                return;
            }
            ToPlayers(m, PCK.YouYiSaiRoomInfoUpdId, new YouYiSaiRoomInfoUpd { UserID = s.Acc.Id, UpdType = 2, AvatarID = s.Acc.AvatarId, Nick = s.Acc.Nick }, s.Acc);
            if (m.Players[0] == s.Acc)
            {
                s.Acc[m.Req.RewardItemID] += MatchRewards(m).Sum();
                matches.Remove(m.Id);
            }
            m.Players.Remove(s.Acc);
        });
        On(PCK.YouYiSaiStartGameReqId, (s, b) =>
        {
            Match m = matches.GetValueOrDefault(YouYiSaiStartGameReq.Parser.ParseFrom(b).RoomID);
            int err = m == null || m.Players[0] != s.Acc || m.Room != null ? E.NoRoom : m.Players.Count < m.Req.PlayerNum ? E.NotYet : 0;
            s.Send(PCK.YouYiSaiStartGameRepId, Res<YouYiSaiStartGameRep>(err));
            if (err != 0)
            {
                return;
            }
            m.Room = NewRoom(FmScene);
            m.Room.Pwd = "match" + m.Id;
            m.End = Now + m.Req.PlayMinute * 60;
            foreach (Session p in all.Where(x => x.Acc != null && m.Players.Contains(x.Acc)))
            {
                p.sceneId = FmScene;
                p.lastMul = 1;
                p.Send(PCK.SelectGameSvrRepId, new SelectGameSvrRep { Tag = 1, GameServerType = FmScene });
            }
        });
    }
}
