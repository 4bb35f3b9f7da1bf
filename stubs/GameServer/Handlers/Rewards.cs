// Stands in for the game server: daily tasks, sign-in, gifts, wheel, relief gold, VIP rewards and cards.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Msg;

partial class Session
{
    /// <summary>
    /// What a task or seven-day goal counts, by its type column: 1 shots, 2 fish caught, 3 gold won, 4 purchases.
    /// </summary>
    static readonly string[] metric = { "", "fire", "catch", "gold", "buy" };

    /// <summary>
    /// Gives a reward text once per claim key; err is E.Claimed when the key was claimed.
    /// </summary>
    int Claim(string key, string rewards, long times = 1)
    {
        if (!Acc.Claimed.Add(key))
        {
            return E.Claimed;
        }
        Acc.Add(rewards, times);
        return 0;
    }

    static string Times(string rewards, long times)
    {
        return string.Join("|", Cfg.Pairs(rewards).Select(p => p.id + ":" + p.num * times));
    }

    /// <summary>
    /// Task state "taskId:state" (0 running, 1 to claim, 2 claimed) and progress "taskId:count" for day (1) or week (2) tasks.
    /// </summary>
    (string state, string progress, long active) Tasks(int type)
    {
        string period = type == 1 ? "d" + Account.Day() : "w" + Account.Week();
        List<string> state = new List<string>(), progress = new List<string>();
        long active = 0;
        foreach (JsonElement t in Cfg.Rows("Cfg_Task_New").Where(t => t.Int("TaskType") == type))
        {
            long n = Acc.Counted(period + metric[t.Int("GoToType")]);
            bool claimed = Acc.Claimed.Contains("task" + period + t.Int("TaskId"));
            active += claimed ? t.Int("TaskActive") : 0;
            state.Add(t.Int("TaskId") + ":" + (claimed ? 2 : n >= t.Int("RequirNum") ? 1 : 0));
            progress.Add(t.Int("TaskId") + ":" + Math.Min(n, t.Int("RequirNum")));
        }
        return (string.Join("|", state), string.Join("|", progress), active);
    }

    string Actives(int type)
    {
        string period = type == 1 ? "d" + Account.Day() : "w" + Account.Week();
        return string.Join("|", Cfg.Rows("Cfg_TaskActive_New").Where(a => a.Int("Type") == type)
            .Select(a => a.Int("Id") + ":" + (Acc.Claimed.Contains("active" + period + a.Int("Id")) ? 2 : 0)));
    }

    GetMonthSignInStateRep SignState()
    {
        string month = DateTime.Today.ToString("yyyyMM");
        int signed = (int)Acc.Counted("sign" + month), made = (int)Acc.Counted("makeup" + month);
        bool today = Acc.Claimed.Contains("sign" + Account.Day());
        return new GetMonthSignInStateRep
        {
            SignInState = today ? 1 : 0, MonthDay = DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month), SignInDay = signed,
            CheckInNum = Cfg.Rows("Cfg_MonthSignInNum").Count() - made, CheckState = signed < DateTime.Today.Day - (today ? 0 : 1) ? 0 : 1
        };
    }

    TomorrowPackageRep Tomorrow()
    {
        int claimed = (int)Acc.Counted("tomorrow");
        bool today = Acc.Claimed.Contains("tomorrow" + Account.Day());
        bool can = !today && claimed < Cfg.Rows("Cfg_TomorrowPackage").Count() && (DateTime.Today - Acc.RegDay).Days > claimed;
        return new TomorrowPackageRep
        {
            Receive = today ? 2 : can ? 1 : 0, Days = can ? claimed + 1 : claimed, RemainingSecond = (long)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds
        };
    }

    HappySevenDaysRep Seven()
    {
        int day = (DateTime.Today - Acc.RegDay).Days + 1;
        List<string> done = new List<string>(), state = new List<string>();
        foreach (JsonElement d in Cfg.Rows("Cfg_HappySevenDays"))
        {
            long n = Acc.Counted(metric[d.Int("TaskType")]);
            done.Add(d.Int("Days") + ":" + Math.Min(n, d.Int("RequirNum")));
            state.Add(d.Int("Days") + ":" + (Acc.Claimed.Contains("seven" + d.Int("Days")) ? 2 : d.Int("Days") <= day && n >= d.Int("RequirNum") ? 1 : 0));
        }
        return new HappySevenDaysRep
        {
            Tag = 1, Days = day, TaskCompletion = string.Join("|", done), TaskState = string.Join("|", state),
            RegistrationTime = (int)(Acc.RegDay - DateTime.UnixEpoch).TotalSeconds
        };
    }

    GetTurntableInfoRep Wheel()
    {
        JsonElement vip = Cfg.Row("Cfg_Vip", "VipLevel", Acc.Vip).Value;
        return new GetTurntableInfoRep
        {
            IsFree = Acc.Claimed.Contains("wheel" + Account.Day()) ? 0 : 1, VipCount = vip.Int("VipLuckDrawCount") - (int)Acc.Counted("d" + Account.Day() + "wheelpaid"),
            NeedCoin = Cfg.Rows("Cfg_Turntable").First().Int("Need_coin"), PrizeInfo = string.Join("|", Cfg.Rows("Cfg_Turntable").Select(p => p.Int("PrizeId")))
        };
    }

    GetTicketInfoRep Ticket()
    {
        long pool = Acc.Counted("caijin");
        JsonElement? type = Cfg.Rows("Cfg_TicketType").Where(t => t.Long("NeedGold") <= pool).Cast<JsonElement?>().LastOrDefault();
        return new GetTicketInfoRep
        {
            CaiJin = (int)pool, UserHaveGoldFish = (int)Acc.Counted("goldfish"), NeedGoldFish = Cfg.Root.GetProperty("NeedGoldFish").GetInt32(), TicketType = type?.Int("CaijinType") ?? 0
        };
    }

    /// <summary>
    /// The newbie bounty task to do next (0 when all are claimed).
    /// </summary>
    int Bounty()
    {
        return Cfg.Rows("Cfg_NewPlayerXuanShang").Select(t => t.Int("TaskID")).FirstOrDefault(id => !Acc.Claimed.Contains("bounty" + id));
    }

    /// <summary>
    /// The newbie guide's gold (once each, from the data file's "Newbie" amounts); 0 when taken.
    /// </summary>
    long Newbie(string key)
    {
        long gold = Cfg.Root.GetProperty("Newbie").Long(key);
        return Claim("newbie" + key, "1:" + gold) == 0 ? gold : 0;
    }

    /// <summary>
    /// A newbie bounty's progress as the client counts it (TaskType 1 fish caught, 2 golden sharks caught, 3 cannon
    /// multiple, 4 skills used, 5 prize draws).
    /// </summary>
    long BountyDone(int type)
    {
        return type == 3 ? Acc.CurMultiple : Acc.Counted(new[] { "", "catch", "fish302", "", "skill", "draw" }[type]);
    }

    int WreckPlays()
    {
        return (int)(Acc.Counted("wreck") - Acc.Counted("wreckdone"));
    }

    static void Rewards()
    {
        On(PCK.GetShipwreckTreasureReqId, (s, b) =>
        {
            JsonElement w = Cfg.Root.GetProperty("Wreck");
            if (s.Acc.Wreck == null)
            {
                s.Acc.Wreck = Enumerable.Range(0, 12).Select(i => i < w.Int("Bombs") ? 3 : i < w.Int("Bombs") + w.Int("Golds") ? 1 : 2).OrderBy(x => s.Acc.Rng.Next()).ToArray();
                s.Acc.WreckOpened.Clear();
                s.Acc.WreckHp = w.Int("Hearts");
            }
            s.Send(PCK.GetShipwreckTreasureRepId, new GetShipwreckTreasureRep { HP = s.Acc.WreckHp });
        });
        On(PCK.ReceiveShipwreckTreasureReqId, (s, b) =>
        {
            int pos = ReceiveShipwreckTreasureReq.Parser.ParseFrom(b).Position;
            JsonElement w = Cfg.Root.GetProperty("Wreck");
            int[] board = s.Acc.Wreck;
            ReceiveShipwreckTreasureRep rep = Res<ReceiveShipwreckTreasureRep>(s.WreckPlays() <= 0 || board == null || pos < 1 || pos > 12 || s.Acc.WreckOpened.Contains(pos) ? E.NotYet : 0);
            rep.Position = pos;
            if (rep.Tag == 1)
            {
                s.Acc.WreckOpened.Add(pos);
                rep.Type = board[pos - 1];
                rep.GoldNum = rep.Type == 1 ? w.Long("Gold") : rep.Type == 2 ? w.Long("Silver") : 0;
                s.Acc[1] += rep.GoldNum;
                s.Acc.WreckHp -= rep.Type == 3 ? 1 : 0;
                rep.HP = s.Acc.WreckHp;
                rep.Recrive = string.Join("|", s.Acc.WreckOpened);
                if (s.Acc.WreckHp <= 0 || s.Acc.WreckOpened.Count == board.Length)
                {
                    rep.Content = string.Join("|", board.Select(t => t + ":" + (t == 1 ? w.Long("Gold") : t == 2 ? w.Long("Silver") : 0)));
                    s.Acc.Wreck = null;
                    s.Acc.Count("wreckdone");
                    s.Send(PCK.ShipwreckTreasureId, new ShipwreckTreasure { Num = s.WreckPlays() });
                }
            }
            s.Send(PCK.ReceiveShipwreckTreasureRepId, rep);
        });
        On(PCK.NewPlayerGetGoldFishReqId, (s, b) =>
        {
            // The guide's golden shark is a golden fish caught: the guide's next step is its prize draw.
            long gold = s.Newbie("GoldFish");
            if (gold > 0)
            {
                s.Acc.Count("goldfish");
            }
            s.Send(PCK.NewPlayerGetGoldFishRepId, new NewPlayerGetGoldFishRep { Gold = gold });
        });
        On(PCK.NewPlayerGetBossGoldReqId, (s, b) => s.Send(PCK.NewPlayerGetBossGoldRepId, new NewPlayerGetBossGoldRep { Gold = s.Newbie("BossGold") }));
        On(PCK.GetShakeInfoReqId, (s, b) => s.Send(PCK.GetShakeInfoRepId, new GetNewShakeInfoRep
        {
            Status = 0, Num = Cfg.Rows("Cfg_NewShakeBuyNum").First().Int("LimitNum") - (int)s.Acc.Counted("d" + Account.Day() + "shake")
        }));
        On(PCK.NewShakeReqId, (s, b) =>
        {
            int left = Cfg.Rows("Cfg_NewShakeBuyNum").First().Int("LimitNum") - (int)s.Acc.Counted("d" + Account.Day() + "shake");
            JsonElement[] boxes = Cfg.Rows("Cfg_NewShake").ToArray();
            NewShakeRep rep = Res<NewShakeRep>(left <= 0 || boxes.Length == 0 ? E.NotYet : 0);
            if (rep.Tag == 1)
            {
                s.Acc.Count("shake");
                JsonElement box = boxes[s.Acc.Rng.Next(boxes.Length)];
                JsonElement g = Cfg.Row("Cfg_Mall", "GoodsId", box.Int("GoodsId")).Value;
                rep.BoxID = box.Int("BoxID");
                rep.Reward = g.Int("GiveItemId") + ":" + g.Long("GiveItemNum");
                rep.OldMoney = g.Int("FullCostNum");
            }
            s.Send(PCK.NewShakeRepId, rep);
        });
        On(PCK.GetTicketInfoReqId, (s, b) => s.Send(PCK.GetTicketInfoRepId, s.Ticket()));
        On(PCK.GetTicketReqId, (s, b) =>
        {
            GetTicketInfoRep t = s.Ticket();
            JsonElement[] prizes = Cfg.Rows("Cfg_Ticket").Where(p => p.Int("CaijinType") == t.TicketType).ToArray();
            GetTicketRep rep = Res<GetTicketRep>(t.UserHaveGoldFish < t.NeedGoldFish || prizes.Length == 0 ? E.NotYet : 0);
            if (rep.Tag == 1)
            {
                JsonElement p = prizes[s.Acc.Rng.Next(prizes.Length)];
                rep.PrizeId = p.Int("PrizeId");
                rep.RewardList = p.Int("ItemId") + ":" + p.Int("ItemNum");
                s.Acc.Add(rep.RewardList);
                s.Acc.Count("draw");
                s.Acc.Count("goldfish", -t.NeedGoldFish);
                s.Acc.Count("caijin", -t.CaiJin);
            }
            s.Send(PCK.GetTicketRepId, rep);
        });
        On(PCK.NewPlayerXuanShangGetNextReqId, (s, b) => s.Send(PCK.NewPlayerXuanShangGetNextRepId, new NewPlayerXuanShangGetNextRep { NextId = s.Bounty() }));
        On(PCK.NewPlayerXuanShangGetRewardReqId, (s, b) =>
        {
            int id = NewPlayerXuanShangGetRewardReq.Parser.ParseFrom(b).RequirId;
            JsonElement? t = Cfg.Row("Cfg_NewPlayerXuanShang", "TaskID", id);
            int err = t == null || id != s.Bounty() ? E.NotYet : s.BountyDone(t.Value.Int("TaskType")) < t.Value.Int("RequirNum") ? E.NotYet
                : s.Claim("bounty" + id, t.Value.Str("Reward"));
            s.Send(PCK.NewPlayerXuanShangGetRewardRepId, new NewPlayerXuanShangGetRewardRep { Tag = err == 0 ? 1 : 0, NextId = s.Bounty() });
        });
        On(PCK.DailyTaskGetListReqId, (s, b) =>
        {
            var day = s.Tasks(1);
            var week = s.Tasks(2);
            s.Send(PCK.DailyTaskGetListRepId, new DailyTaskGetListRep
            {
                Tag = 1, TaskDayDetail = day.state, TaskDayProgress = day.progress, TaskWeekDetail = week.state, TaskWeekProgress = week.progress,
                ActiveDayNum = (int)day.active, ActiveWeekNum = (int)week.active, ActiveDayDetail = s.Actives(1), ActiveWeekDetail = s.Actives(2)
            });
        });
        On(PCK.DailyTaskGetRewardReqId, (s, b) =>
        {
            DailyTaskGetRewardReq q = DailyTaskGetRewardReq.Parser.ParseFrom(b);
            string period = q.TaskType == 1 ? "d" + Account.Day() : "w" + Account.Week();
            JsonElement? t = q.RewardType == 2 ? null : Cfg.Rows("Cfg_Task_New").Cast<JsonElement?>().FirstOrDefault(x => x.Value.Int("TaskId") == q.TaskId && x.Value.Int("TaskType") == q.TaskType);
            JsonElement? a = t != null ? null : Cfg.Rows("Cfg_TaskActive_New").Cast<JsonElement?>().FirstOrDefault(x => x.Value.Int("Id") == q.TaskId && x.Value.Int("Type") == q.TaskType);
            string reward = t?.Str("TaskReward") ?? a?.Str("Reward");
            int err = reward == null ? E.NotYet : t != null ? (s.Acc.Counted(period + metric[t.Value.Int("GoToType")]) < t.Value.Int("RequirNum") ? E.NotYet : 0)
                : s.Tasks(q.TaskType).active < a.Value.Int("RequirNum") ? E.NotYet : 0;
            err = err != 0 ? err : s.Claim((t != null ? "task" : "active") + period + q.TaskId, reward);
            DailyTaskGetRewardRep rep = Res<DailyTaskGetRewardRep>(err);
            rep.RewardList = err == 0 ? reward : "";
            s.Send(PCK.DailyTaskGetRewardRepId, rep);
        });
        On(PCK.GetMonthSignInStateReqId, (s, b) => s.Send(PCK.GetMonthSignInStateRepId, s.SignState()));
        On(PCK.MonthSignInReqId, (s, b) =>
        {
            int type = MonthSignInReq.Parser.ParseFrom(b).Type;
            GetMonthSignInStateRep st = s.SignState();
            string month = DateTime.Today.ToString("yyyyMM");
            JsonElement? cost = type == 2 ? Cfg.Row("Cfg_MonthSignInNum", "CheckInNum", s.Acc.Counted("makeup" + month) + 1) : null;
            int err = type == 1 ? (st.SignInState == 1 ? E.Claimed : 0) : st.CheckState != 0 || cost == null ? E.NotYet
                : Cfg.Pairs(cost.Value.Str("SignInConsume")).Any(p => s.Acc[p.id] < p.num) ? E.Lack : 0;
            JsonElement day = Cfg.Row("Cfg_MonthSign", "Day", st.SignInDay + 1).Value;
            string reward = Times(day.Str("Reward"), s.Acc.Vip >= day.Int("Vip") ? Math.Max(1, day.Int("Multiple")) : 1);
            if (err == 0)
            {
                if (type == 1)
                {
                    s.Acc.Claimed.Add("sign" + Account.Day());
                }
                else
                {
                    s.Acc.Add(Times(cost.Value.Str("SignInConsume"), -1));
                    s.Acc.Count("makeup" + month);
                }
                s.Acc.Count("sign" + month);
                s.Acc.Add(reward);
            }
            MonthSignInRep rep = Res<MonthSignInRep>(err, err == E.Lack ? Cfg.Row("Cfg_Item", "ID", Cfg.Pairs(cost.Value.Str("SignInConsume"))[0].id)?.Str("ItemName") : null);
            rep.RewardList = err == 0 ? reward : "";
            s.Send(PCK.MonthSignInRepId, rep);
        });
        On(PCK.TomorrowPackageReqId, (s, b) => s.Send(PCK.TomorrowPackageRepId, s.Tomorrow()));
        On(PCK.ReceiveTomorrowPackageReqId, (s, b) =>
        {
            TomorrowPackageRep t = s.Tomorrow();
            int err = t.Receive != 1 ? E.NotYet : s.Claim("tomorrow" + Account.Day(), Cfg.Row("Cfg_TomorrowPackage", "Days", t.Days).Value.Str("Rewards"));
            if (err == 0)
            {
                s.Acc.Count("tomorrow");
            }
            s.Send(PCK.ReceiveTomorrowPackageRepId, Res<ReceiveTomorrowPackageRep>(err));
        });
        On(PCK.HappySevenDaysReqId, (s, b) => s.Send(PCK.HappySevenDaysRepId, s.Seven()));
        On(PCK.ReceiveHappySevenDaysReqId, (s, b) =>
        {
            int day = ReceiveHappySevenDaysReq.Parser.ParseFrom(b).Days;
            bool can = s.Seven().TaskState.Split('|').Contains(day + ":1");
            string reward = Cfg.Row("Cfg_HappySevenDays", "Days", day)?.Str("RewardList") ?? "";
            ReceiveHappySevenDaysRep rep = Res<ReceiveHappySevenDaysRep>(can ? s.Claim("seven" + day, reward) : E.NotYet);
            rep.RewardList = can ? reward : "";
            s.Send(PCK.ReceiveHappySevenDaysRepId, rep);
        });
        On(PCK.GetTurntableInfoReqId, (s, b) => s.Send(PCK.GetTurntableInfoRepId, s.Wheel()));
        On(PCK.GetTurntableReqId, (s, b) =>
        {
            GetTurntableInfoRep w = s.Wheel();
            int err = w.IsFree == 1 ? 0 : w.VipCount <= 0 ? E.NotYet : s.Acc[1] < w.NeedCoin ? E.Gold : 0;
            GetTurntableRep rep = Res<GetTurntableRep>(err);
            if (err == 0)
            {
                if (w.IsFree == 1)
                {
                    s.Acc.Claimed.Add("wheel" + Account.Day());
                }
                else
                {
                    s.Acc[1] -= w.NeedCoin;
                    s.Acc.Count("wheelpaid");
                }
                JsonElement[] prizes = Cfg.Rows("Cfg_Turntable").ToArray();
                JsonElement p = prizes[s.Acc.Rng.Next(prizes.Length)];
                rep.PrizeId = p.Int("PrizeId");
                rep.RewardList = p.Int("ItemId") + ":" + p.Int("ItemNum");
                s.Acc.Add(rep.RewardList);
            }
            s.Send(PCK.GetTurntableRepId, rep);
        });
        On(PCK.LifeGoldReqId, (s, b) =>
        {
            JsonElement life = Cfg.Root.GetProperty("LifeGold");
            int left = life.Int("Times") - (int)s.Acc.Counted("d" + Account.Day() + "life");
            bool give = LifeGoldReq.Parser.ParseFrom(b).Type == 1 && left > 0 && s.Acc[1] == 0;
            LifeGoldRep rep = new LifeGoldRep { Tag = give ? 1 : 0, RemainTimes = left };
            if (give)
            {
                rep.RewardGold = life.Long("Gold") * Cfg.Row("Cfg_Vip", "VipLevel", s.Acc.Vip).Value.Int("LifeGoldRate") / 100;
                rep.RemainTimes = left - 1;
                s.Acc[1] += rep.RewardGold;
                s.Acc.Count("life");
            }
            s.Send(PCK.LifeGoldRepId, rep);
        });
        On(PCK.LifeGoldChargeTodayReqId, (s, b) => s.Send(PCK.LifeGoldChargeTodayRepId, new LifeGoldChargeTodayRep()));
        On(PCK.GetVipFreeGoldReqId, (s, b) =>
        {
            string gold = string.Join("|", Cfg.Pairs(Cfg.Row("Cfg_Vip", "VipLevel", s.Acc.Vip).Value.Str("VipPresents")).Where(p => p.id == 1).Select(p => p.id + ":" + p.num));
            int err = s.Acc.Vip == 0 ? E.Vip : s.Claim("vipgold" + Account.Day(), gold);
            s.Send(PCK.GetVipFreeGoldRepId, Res<GetVipFreeGoldRep>(err, gold.Split(':').Last(), E.Got));
        });
        On(PCK.GetVipDailyRewardListReqId, (s, b) =>
        {
            string gifts = string.Join("|", Cfg.Pairs(Cfg.Row("Cfg_Vip", "VipLevel", s.Acc.Vip).Value.Str("VipPresents")).Where(p => p.id != 1).Select(p => p.id + ":" + p.num));
            int err = s.Acc.Vip == 0 ? E.Vip : s.Claim("vipdaily" + Account.Day(), gifts);
            GetVipDailyRewardListRep rep = Res<GetVipDailyRewardListRep>(err, null, 15000014);
            rep.RewardList = err == 0 ? gifts : "";
            s.Send(PCK.GetVipDailyRewardListRepId, rep);
        });
        On(PCK.MonthCardInfoReqId, (s, b) => s.Send(PCK.MonthCardInfoRepId, new MonthCardReceiveRep { Tag = 1, Days = -1 }));
        On(PCK.MonthCardReceiveReqId, (s, b) => s.Send(PCK.MonthCardReceiveRepId, Res<MonthCardReceiveRep>(E.NeedPay)));
        On(PCK.WeekCardInfoReqId, (s, b) => s.Send(PCK.WeekCardInfoRepId, new WeekCardInfoRep { Tag = 1, Days = -1 }));
        On(PCK.WeekCardReceiveReqId, (s, b) => s.Send(PCK.WeekCardReceiveRepId, Res<WeekCardReceiveRep>(E.NeedPay)));
        On(PCK.GetInvestmentStateReqId, (s, b) => s.Send(PCK.GetInvestmentStateRepId, new GetInvestmentStateRep
        {
            JsonData = "[" + string.Join(",", new[] { 1, 2, 3 }.Select(t => "{\"Type\":" + t + ",\"State\":0,\"Receive\":\"\",\"BuyDate\":\"\",\"Today\":\"" + Account.Day() + "\"}")) + "]"
        }));
        On(PCK.ReceiveInvestmentReqId, (s, b) => s.Send(PCK.ReceiveInvestmentRepId, Res<ReceiveInvestmentRep>(E.NeedPay)));
    }
}
