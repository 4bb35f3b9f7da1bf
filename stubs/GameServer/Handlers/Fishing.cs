// Stands in for the game server: fishing rooms (tables, enter, leave, fire, catch, skills, room chat).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Google.Protobuf;
using Msg;

partial class Session
{
    const int FishMax = 12, FishLife = 15600;
    static readonly List<Room> rooms = new List<Room>();
    /// <summary>
    /// The hall's board games (gem city 9 and 25, DaNaoLongGong 12 and 13), which the client plays alone at its table.
    /// </summary>
    static readonly int[] soloScenes = { 9, 12, 13, 25 };
    int sceneId, lastMul = 1;
    /// <summary>
    /// Whether this player had its own table list at its table: only then is it told of the players who come after.
    /// </summary>
    bool listed;

    static void Broadcast(Room r, PCK cmd, IMessage msg, Session except = null)
    {
        foreach (Session s in r.Seats)
        {
            if (s != null && s != except)
            {
                s.Send(cmd, msg);
            }
        }
    }

    TableUserInfo TableUser()
    {
        return new TableUserInfo
        {
            UserId = Acc.Id, Nick = Acc.Nick, AvatarId = Acc.AvatarId, VipLevel = Acc.Vip, WingId = Acc.WingId, TitleId = Acc.TitleId,
            Pos = Array.IndexOf(Acc.Room.Seats, this), Money = Acc[1], Money2 = Acc[2], SkinId = Acc.CurCannon, CannonMul = lastMul, MaxCannonMul = Acc.CurMultiple
        };
    }

    /// <summary>
    /// New fish from the scene's refresh lists; past FishMax the oldest fish is taken to have left. Unless announce is
    /// false, the room is told.
    /// </summary>
    static ReportSendFish Spawn(Room r, int n, int type = 0, bool announce = true)
    {
        int[] types = Cfg.Rows("Cfg_FishRefresh").Where(x => x.Int("SceneId") == r.SceneId)
            .SelectMany(x => x.Str("FishIds").Split(',').Select(int.Parse)).ToArray();
        ReportSendFish rep = new ReportSendFish();
        for (int i = 0; i < n && types.Length > 0; i++)
        {
            if (r.Fish.Count >= FishMax)
            {
                r.Fish.Remove(r.Fish.Keys.Min());
            }
            NewFishInfo f = new NewFishInfo { FishId = Room.NextFishId++, FishType = type != 0 ? type : types[r.Rng.Next(types.Length)], PathId = r.Rng.Next(10) };
            r.Fish[f.FishId] = f.FishType;
            r.Swim[f.FishId] = (f.PathId, clock.ElapsedMilliseconds);
            rep.Fishs.Add(f);
        }
        if (announce)
        {
            Broadcast(r, PCK.ReportSendFishId, rep);
        }
        return rep;
    }

    /// <summary>
    /// Once a second: fish past their swim time (the client's paths: 240 points of 0.065 s) have left, and the rooms
    /// with players get new ones up to FishMax.
    /// </summary>
    static void FishTick()
    {
        foreach (Room r in rooms.Where(x => x.Seats.Any(p => p != null)))
        {
            foreach (int id in r.Swim.Where(x => clock.ElapsedMilliseconds - x.Value.at >= FishLife).Select(x => x.Key).ToList())
            {
                r.Swim.Remove(id);
                r.Fish.Remove(id);
            }
            if (r.Fish.Count < FishMax)
            {
                Spawn(r, FishMax - r.Fish.Count);
            }
        }
    }

    /// <summary>
    /// The fish swimming in the room, each where it is on its path.
    /// </summary>
    static ReportSendFish Swimming(Room r)
    {
        ReportSendFish fish = new ReportSendFish();
        fish.Fishs.AddRange(r.Fish.Where(f => r.Swim.ContainsKey(f.Key)).Select(f => new NewFishInfo
        {
            FishId = f.Key, FishType = f.Value, PathId = r.Swim[f.Key].path, RunTime = (int)(clock.ElapsedMilliseconds - r.Swim[f.Key].at)
        }));
        return fish;
    }

    static Room NewRoom(int scene, int tableId = 0)
    {
        int count = Cfg.Row("Cfg_Scene", "SceneId", scene).Value.Int("TableCount");
        Room r = new Room(scene, tableId > 0 ? tableId : rooms.Where(x => x.SceneId == scene).Select(x => x.TableId).Append(count).Max() + 1);
        rooms.Add(r);
        return r;
    }

    /// <summary>
    /// Seats this session at the table (0 or -1: any open table of the scene without a password).
    /// </summary>
    int Enter(int tableId, string pwd)
    {
        int count = Cfg.Row("Cfg_Scene", "SceneId", sceneId)?.Int("TableCount") ?? 0;
        Room r = rooms.FirstOrDefault(x => x.SceneId == sceneId && (tableId <= 0 ? x.Pwd == "" && (soloScenes.Contains(sceneId) ? x.Seats.All(p => p == null) : x.Seats.Contains(null)) : x.TableId == tableId));
        if (r == null && tableId > 0 && tableId <= count)
        {
            r = NewRoom(sceneId, tableId);
        }
        if (r == null && tableId > 0)
        {
            return E.NoRoom;
        }
        if (r != null && (r.Pwd != pwd || !r.Seats.Contains(null)))
        {
            return r.Pwd != pwd ? E.Pwd : E.Full;
        }
        r = r ?? NewRoom(sceneId);
        r.Seats[Array.IndexOf(r.Seats, null)] = this;
        Acc.Room = r;
        listed = false;
        return 0;
    }

    void Leave()
    {
        Room r = Acc?.Room;
        if (r != null)
        {
            r.Seats[Array.IndexOf(r.Seats, this)] = null;
            Acc.Room = null;
            Broadcast(r, PCK.ReportUserLeaveTableId, new ReportUserLeaveTable { UserId = Acc.Id });
        }
    }

    /// <summary>
    /// The multiple that a fish of the type pays now (a range "a|b" gives a value in it).
    /// </summary>
    static int FishMul(Room r, int type)
    {
        string[] m = Cfg.Row("Cfg_Fish", "FishType", type).Value.Str("FishMultiple").Split('|');
        return r.Rng.Next(int.Parse(m[0]), int.Parse(m[m.Length - 1]) + 1);
    }

    /// <summary>
    /// Removes the fish and pays fishMul * mul gold; the room is told and a new fish comes.
    /// </summary>
    long Catch(Room r, int fishId, int fishMul, int mul, bool report = true)
    {
        int type = r.Fish[fishId];
        long gold = (long)fishMul * mul;
        Acc[1] += gold;
        Acc.Count("catch");
        Acc.Count("gold", gold);
        if (Cfg.Row("Cfg_Fish", "FishType", type).Value.Int("IsCaiJinYu") == 1)
        {
            Acc.Count("goldfish");
            Acc.Count("caijin", gold);
            Acc.Count("wreck");
            Send(PCK.ShipwreckTreasureId, new ShipwreckTreasure { Num = WreckPlays() });
            Send(PCK.GetTicketInfoRepId, Ticket());
        }
        r.Fish.Remove(fishId);
        if (report)
        {
            // A guided player's first catch drops the guide's diamonds (the data file's "Newbie" amount), once.
            string drop = "2:" + Cfg.Root.GetProperty("Newbie").Long("Diamonds");
            drop = Acc.Counted("guide") > 0 && Claim("newbieDiamonds", drop) == 0 ? drop : "";
            Broadcast(r, PCK.ReportCatchFishId, new ReportCatchFish { FishId = fishId, UserId = Acc.Id, Gold = (int)Acc[1], AddGold = gold, Mul = fishMul, RealDie = 1, Drop = drop, SpecialStr = "" });
        }
        Spawn(r, 1);
        return gold;
    }

    static void Fishing()
    {
        On(PCK.SelectGameSvrReqId, (s, b) =>
        {
            SelectGameSvrReq q = SelectGameSvrReq.Parser.ParseFrom(b);
            int scene = q.GameServerType;
            JsonElement? c = Cfg.Row("Cfg_Scene", "SceneId", scene);
            int err = c == null ? E.NoRoom : s.Acc.Vip < c.Value.Int("MinVip") ? E.Vip : s.Acc.CurMultiple < c.Value.Int("EnterMinCannon") ? E.Cannon
                : s.Acc[1] < c.Value.Long("MinGold") ? E.Gold : 0;
            SelectGameSvrRep rep = Res<SelectGameSvrRep>(err);
            rep.GameServerType = scene;
            rep.ServerName = q.ServerName;
            s.sceneId = err == 0 ? scene : s.sceneId;
            s.lastMul = err == 0 ? Math.Max(1, c.Value.Int("MinCannon")) : s.lastMul;
            s.Send(PCK.SelectGameSvrRepId, rep);
        });
        On(PCK.EnterTableReqId, (s, b) =>
        {
            EnterTableReq q = EnterTableReq.Parser.ParseFrom(b);
            s.Leave();
            EnterTableRep rep = Res<EnterTableRep>(s.sceneId == 0 ? E.NoRoom : s.Enter(q.TableId, q.Pwd));
            rep.Pos = s.Acc.Room == null ? -1 : Array.IndexOf(s.Acc.Room.Seats, s);
            rep.StageID = q.StageID;
            s.Send(PCK.EnterTableRepId, rep);
        });
        On(PCK.SceneReadyReqId, (s, b) =>
        {
            Room r = s.Acc.Room;
            if (r == null)
            {
                return;
            }
            ReportTableUserList list = new ReportTableUserList();
            list.Tablelist.AddRange(r.Seats.Where(x => x != null).Select(x => x.TableUser()));
            s.Send(PCK.ReportTableUserListId, list);
            s.listed = true;
            foreach (Session o in r.Seats.Where(x => x != null && x != s && x.listed))
            {
                o.Send(PCK.ReportTableNewUserId, new ReportTableUser { User = s.TableUser() });
            }
            s.Send(PCK.ReportSendFishId, Swimming(r));
            Spawn(r, FishMax - r.Fish.Count);
        });
        On(PCK.FireReqId, (s, b) =>
        {
            FireReq q = FireReq.Parser.ParseFrom(b);
            Room r = s.Acc.Room;
            int err = r == null ? E.NoRoom : q.Mul <= 0 ? E.Cannon : s.Acc[1] < q.Mul ? E.Gold : 0;
            if (err != 0)
            {
                s.Send(PCK.FireRepId, Res<FireRep>(err));
                return;
            }
            s.Acc[1] -= q.Mul;
            s.lastMul = q.Mul;
            s.Acc.Count("fire");
            r.Bullets[(s.Acc.Id, q.Id)] = q.Mul;
            r.Shots++;
            Broadcast(r, PCK.ReportFireId, new ReportFire { UserId = s.Acc.Id, Money = s.Acc[1], Mul = q.Mul, Angle = q.Angle, LockFishId = q.LockFishId });
        });
        On(PCK.CollisionFishReqId, (s, b) =>
        {
            CollisionFishReq q = CollisionFishReq.Parser.ParseFrom(b);
            Room r = s.Acc.Room;
            if (r == null || !r.Bullets.Remove((s.Acc.Id, q.BulletId), out int mul) || !r.Fish.TryGetValue(q.FishId, out int type))
            {
                return;
            }
            int fishMul = FishMul(r, type);
            if (r.Rng.Next(fishMul) == 0)
            {
                s.Catch(r, q.FishId, fishMul, mul);
            }
        });
        On(PCK.UseSkillReqId, (s, b) =>
        {
            UseSkillReq q = UseSkillReq.Parser.ParseFrom(b);
            Room r = s.Acc.Room;
            string allow = r == null ? "" : Cfg.Row("Cfg_Scene", "SceneId", r.SceneId).Value.Str("AllowSkill");
            int err = r == null ? E.NoRoom : allow != "" && !allow.Split('|').Contains(q.ItemId.ToString()) ? E.CantUse : s.Acc[q.ItemId] < 1 ? E.Lack : 0;
            UseSkillRep rep = Res<UseSkillRep>(err, err == E.Lack ? Cfg.Row("Cfg_Item", "ID", q.ItemId)?.Str("ItemName") : null);
            rep.ItemId = q.ItemId;
            s.Send(PCK.UseSkillRepId, rep);
            if (err != 0)
            {
                return;
            }
            s.Acc[q.ItemId]--;
            s.Acc.Count("skill");
            ReportUseSkill report = new ReportUseSkill { ItemId = q.ItemId, UserId = s.Acc.Id };
            // The bomb card (300) and the warheads (304-307) catch the fish asked for; a warhead's multiple is its fish's.
            if (q.ItemId == 300 || q.ItemId >= 304 && q.ItemId <= 307)
            {
                foreach (int id in q.FishId.Where(r.Fish.ContainsKey).ToArray())
                {
                    int fishMul = FishMul(r, r.Fish[id]);
                    report.FishIds.Add(id);
                    report.GetGold += s.Catch(r, id, fishMul, s.lastMul, false);
                    report.DaoDanMul = q.ItemId == 300 ? 0 : fishMul;
                }
            }
            // The summoned fish: the client makes it where the summon lands (ZhaoHuan), so it is not announced.
            foreach (NewFishInfo f in q.ItemId == 303 ? Spawn(r, 1, 0, false).Fishs : new Google.Protobuf.Collections.RepeatedField<NewFishInfo>())
            {
                report.FishIds.Add(f.FishId);
                report.FishType = f.FishType;
                report.PathId = f.PathId;
            }
            Broadcast(r, PCK.ReportUseSkillItemId, report);
        });
        On(PCK.FishSkillAffectReqId, (s, b) =>
        {
            FishSkillAffectReq q = FishSkillAffectReq.Parser.ParseFrom(b);
            Room r = s.Acc.Room;
            if (r == null)
            {
                return;
            }
            FishSkillAffectRep rep = new FishSkillAffectRep { FishSkillId = q.FishSkillId, UserId = s.Acc.Id, PositionX = q.PositionX, PositionY = q.PositionY };
            foreach (int id in q.FishIds.Where(r.Fish.ContainsKey).ToArray())
            {
                rep.FishIds.Add(id);
                rep.Gold += s.Catch(r, id, FishMul(r, r.Fish[id]), s.lastMul, false);
            }
            Broadcast(r, PCK.FishSkillAffectRepId, rep);
        });
        On(PCK.GetGameSvrReqId, (s, b) =>
        {
            int type = GetGameSvrReq.Parser.ParseFrom(b).GameServerType;
            GetGameSvrRep rep = new GetGameSvrRep();
            JsonElement? c = Cfg.Row("Cfg_Scene", "SceneId", type);
            if (c != null)
            {
                rep.List.Add(new GameSvrTypeInfo { GameServerType = type, ServerName = "s" + type, ClientName = c.Value.Str("SceneName") });
            }
            s.Send(PCK.GetGameSvrRepId, rep);
        });
        On(PCK.GetTableInfoListReqId, (s, b) =>
        {
            GetTableInfoListRep rep = new GetTableInfoListRep();
            int count = Cfg.Row("Cfg_Scene", "SceneId", s.sceneId)?.Int("TableCount") ?? 0;
            for (int i = 1; i <= count; i++)
            {
                if (!rooms.Any(x => x.SceneId == s.sceneId && x.TableId == i))
                {
                    NewRoom(s.sceneId, i);
                }
            }
            rep.TableList.AddRange(rooms.Where(x => x.SceneId == s.sceneId).Select(x => new TableInfo
            {
                TableId = x.TableId, MaxCount = x.Seats.Length, TableName = x.Name, PeopleCount = x.Seats.Count(p => p != null), IsPwd = x.Pwd == "" ? 0 : 1
            }));
            s.Send(PCK.GetTableInfoListRepId, rep);
        });
        On(PCK.CreatePwdTableReqId, (s, b) =>
        {
            CreatePwdTableReq q = CreatePwdTableReq.Parser.ParseFrom(b);
            JsonElement? c = Cfg.Row("Cfg_Scene", "SceneId", s.sceneId);
            int err = c == null ? E.NoRoom : s.Acc.Vip < c.Value.Int("PwdVip") ? E.Vip : q.Pwd == "" ? E.Pwd : 0;
            s.Send(PCK.CreatePwdTableRepId, Res<CreatePwdTableRep>(err));
            if (err == 0)
            {
                s.Leave();
                Room r = NewRoom(s.sceneId);
                r.Name = q.TableName;
                r.Pwd = q.Pwd;
                s.Send(PCK.EnterTableRepId, Res<EnterTableRep>(s.Enter(r.TableId, q.Pwd)));
            }
        });
        On(PCK.ChatSceneReqId, (s, b) =>
        {
            ChatSceneReq q = ChatSceneReq.Parser.ParseFrom(b);
            Room r = s.Acc.Room;
            s.Send(PCK.ChatSceneRepId, Res<ChatSceneRep>(r == null ? E.NoRoom : 0));
            if (r != null)
            {
                Broadcast(r, PCK.ReportRoomMsgId, new ReportRoomMsg { StartUserID = s.Acc.Id, ChatMsg = q.ChatMsg, Type = q.Type, StartAvatarId = s.Acc.AvatarId, StartVipLevel = s.Acc.Vip, StartNick = s.Acc.Nick });
            }
        });
        On(PCK.LeaveTableReqId, (s, b) =>
        {
            s.Leave();
            s.Send(PCK.LeaveTableRepId, new LeaveTableRep { Tag = 1, SceneId = s.sceneId });
        });
        On(PCK.LeaveGameSvrReqId, (s, b) =>
        {
            s.Leave();
            s.sceneId = 0;
            s.Send(PCK.LeaveGameSvrRepId, new LeaveGameSvrRep { Tag = 1 });
        });
        On(PCK.ChangeTableReqId, (s, b) =>
        {
            // The player keeps its seat number at the new table (the client keeps its own seat); the old table's
            // players leave its screen, the new table's players and fish come onto it; it comes onto the screens of those that
            // had their own table list (one still loading gets it in its list).
            Room old = s.Acc.Room;
            int seat = old == null ? -1 : Array.IndexOf(old.Seats, s);
            Room r = old == null ? null : rooms.FirstOrDefault(x => x != old && x.SceneId == s.sceneId && x.Pwd == "" && x.Seats[seat] == null) ?? NewRoom(s.sceneId);
            s.Send(PCK.ChangeTableRepId, Res<ChangeTableRep>(r == null ? E.NoRoom : 0));
            if (r == null)
            {
                return;
            }
            foreach (Session o in old.Seats.Where(x => x != null && x != s))
            {
                s.Send(PCK.ReportUserLeaveTableId, new ReportUserLeaveTable { UserId = o.Acc.Id });
            }
            s.Leave();
            r.Seats[seat] = s;
            s.Acc.Room = r;
            foreach (Session o in r.Seats.Where(x => x != null && x != s))
            {
                s.Send(PCK.ReportTableNewUserId, new ReportTableUser { User = o.TableUser() });
                if (o.listed)
                {
                    o.Send(PCK.ReportTableNewUserId, new ReportTableUser { User = s.TableUser() });
                }
            }
            s.Send(PCK.ReportSendFishId, Swimming(r));
            Spawn(r, FishMax - r.Fish.Count);
        });
    }
}
