// Stands in for the game server: the world boss of the fishing rooms (notice, arrival, shield, kill or escape, ranking).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Google.Protobuf;
using Msg;

partial class Session
{
    /// <summary>
    /// The boss comes Every seconds after the server starts or after the last boss left, is announced Notice seconds before,
    /// stays Stay seconds; while its shield (HP) lasts hits wear it down, then each hit kills it with odds 1 in Kill.
    /// </summary>
    static long bossAt = -1, bossEnd, bossHp;
    static int bossCount;
    static bool bossLive, bossNoticed;
    static readonly Dictionary<Account, long> bossHits = new Dictionary<Account, long>();
    static readonly List<WorldBossRankInfo> bossRank = new List<WorldBossRankInfo>();
    static string bossTime = "";

    static JsonElement Boss
    {
        get { return Cfg.Root.GetProperty("WorldBoss"); }
    }

    static bool BossScene(Room r)
    {
        return r != null && Boss.Str("Scenes").Split('|').Contains(r.SceneId.ToString());
    }

    static void ToBoss(PCK cmd, IMessage msg)
    {
        foreach (Session s in all.Where(x => BossScene(x.Acc?.Room)))
        {
            s.Send(cmd, msg);
        }
    }

    static WorldBossComeNotifyRep BossNotice()
    {
        return new WorldBossComeNotifyRep { IsHasBoss = bossLive ? 1 : 0, TTLForIn = Boss.Long("Stay"), IsFirstCome = bossCount == 0 ? 1 : 0, Seconds = Math.Max(0, bossAt - Now) };
    }

    static WorldBossComeRep BossCome()
    {
        return new WorldBossComeRep { Seconds = Math.Max(0, bossEnd - Now), RewardRate = Boss.Long("RewardRate"), CurHP = bossHp, TotalHP = Boss.Long("HP") };
    }

    static void BossTick()
    {
        if (bossAt < 0)
        {
            bossAt = Now + Boss.Long("Every");
        }
        if (!bossLive && !bossNoticed && Now >= bossAt - Boss.Long("Notice"))
        {
            bossNoticed = true;
            ToBoss(PCK.WorldBossComeNotifyRepId, BossNotice());
        }
        if (!bossLive && Now >= bossAt)
        {
            bossLive = true;
            bossHp = Boss.Long("HP");
            bossEnd = Now + Boss.Long("Stay");
            bossHits.Clear();
            ToBoss(PCK.WorldBossComeRepId, BossCome());
        }
        else if (bossLive && Now >= bossEnd)
        {
            BossLeave(3, null, 0);
        }
    }

    /// <summary>
    /// Leave type 3: escaped; 5: killed (the ranking of the hitters follows, the killer's reward in it).
    /// </summary>
    static void BossLeave(int type, Account killer, long reward)
    {
        bossLive = bossNoticed = false;
        bossCount++;
        bossAt = Now + Boss.Long("Every");
        ToBoss(PCK.ReportWorldBossLeaveId, new ReportWorldBossLeave { Type = type, WaitCountTime = Boss.Long("Wait") });
        bossRank.Clear();
        bossTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        bossRank.AddRange(bossHits.OrderByDescending(h => h.Key == killer).ThenByDescending(h => h.Value).Select(h => new WorldBossRankInfo
        {
            UserID = h.Key.Id, Nick = h.Key.Nick, VipLevel = h.Key.Vip, AvatarID = h.Key.AvatarId, RewardGold = h.Key == killer ? reward : 0, TimeStamp = bossTime
        }));
        if (killer != null)
        {
            ReportWorldBossFinalCount final = new ReportWorldBossFinalCount { Tag = 1 };
            final.LstWorldBossRankInfo.AddRange(bossRank);
            ToBoss(PCK.ReportWorldBossFinalCountId, final);
        }
    }

    static void WorldBoss()
    {
        On(PCK.WorldBossInfoReqId, (s, b) =>
        {
            long next = bossLive ? bossEnd + Boss.Long("Every") : Math.Max(bossAt, Now);
            s.Send(PCK.WorldBossInfoRepId, new WorldBossInfoRep
            {
                TimeStamp = bossTime, RewardRate = Boss.Int("RewardRate"),
                RefreshTime = string.Join("|", Enumerable.Range(0, 3).Select(i => DateTime.Now.AddSeconds(next - Now + i * (Boss.Long("Every") + Boss.Long("Stay"))).ToString("HH:mm")))
            });
        });
        On(PCK.WorldBossLastRankInfoReqId, (s, b) =>
        {
            WorldBossLastRankInfoRep rep = new WorldBossLastRankInfoRep();
            rep.LstWorldBossRankInfo.AddRange(bossRank);
            s.Send(PCK.WorldBossLastRankInfoRepId, rep);
        });
        On(PCK.WorldBossComeNotifyReqId, (s, b) =>
        {
            if (BossScene(s.Acc.Room) && bossAt >= 0 && (bossLive || Now >= bossAt - Boss.Long("Notice")))
            {
                s.Send(PCK.WorldBossComeNotifyRepId, BossNotice());
            }
        });
        On(PCK.WorldBossComeReqId, (s, b) =>
        {
            if (BossScene(s.Acc.Room) && bossLive)
            {
                s.Send(PCK.WorldBossComeRepId, BossCome());
            }
        });
        On(PCK.CollisionWorldBossReqId, (s, b) =>
        {
            CollisionWorldBossReq q = CollisionWorldBossReq.Parser.ParseFrom(b);
            Room r = s.Acc.Room;
            if (!bossLive || !BossScene(r) || !r.Bullets.Remove((s.Acc.Id, q.BulletId), out int mul))
            {
                return;
            }
            bossHits[s.Acc] = bossHits.GetValueOrDefault(s.Acc) + mul;
            if (bossHp > 0)
            {
                bossHp = Math.Max(0, bossHp - mul);
                ToBoss(PCK.ReportWorldBossHpId, new ReportWorldBossHP { CurHP = bossHp });
                if (bossHp == 0)
                {
                    long gold = Boss.Long("ShieldRate") * mul;
                    s.Acc[1] += gold;
                    ToBoss(PCK.ReportWorldBossHitHpId, new ReportWorldBossHitHP { UserID = s.Acc.Id, CurGold = gold });
                }
            }
            else if (r.Rng.Next(Boss.Int("Kill")) == 0)
            {
                long reward = Boss.Long("RewardRate") * mul;
                s.Acc[1] += reward;
                BossLeave(5, s.Acc, reward);
            }
        });
    }
}
