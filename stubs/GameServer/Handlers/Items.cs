// Stands in for the game server: bag, giving items, shop, cannon multiples, skins and wings.
using System;
using System.Linq;
using System.Text.Json;
using Msg;

partial class Session
{
    /// <summary>
    /// Takes num of item from a and gives it to the account named by id or nick.
    /// </summary>
    int Give(int item, int num, Account to)
    {
        JsonElement? c = Cfg.Row("Cfg_Item", "ID", item);
        int err = to == null || to == Acc ? E.NoUser : c == null || c.Value.Int("AllowTrade") != 1 || Acc.Vip < c.Value.Int("TradeLimitVip") ? E.CantGive
            : num <= 0 || Acc[item] < num ? E.Lack : 0;
        if (err == 0)
        {
            Acc[item] -= num;
            to[item] += num;
        }
        return err;
    }

    /// <summary>
    /// Skins and wings of a table (Cfg_Cannon, Cfg_Wing) that the account owns: those with no unlock item, or whose item it holds.
    /// </summary>
    int[] Owned(string table)
    {
        return Cfg.Rows(table).Where(c => c.Int("GoodsId") == 0 || Acc[c.Int("GoodsId")] > 0).Select(c => c.Int("ID")).ToArray();
    }

    /// <summary>
    /// LimitTime of a skin or wing that never expires (2100-01-01): the client counts one whose LimitTime has passed as expired.
    /// </summary>
    const long Forever = 4102444800;

    static void Items()
    {
        On(PCK.UserCannonSkinReqId, (s, b) =>
        {
            UserCannonSkinRep rep = new UserCannonSkinRep();
            rep.UserCannonSkinList.AddRange(s.Owned("Cfg_Cannon").Select(i => new UserCannonSkinInfo { CannonSkinID = i, LimitTime = Forever }));
            s.Send(PCK.UserCannonSkinRepId, rep);
        });
        On(PCK.ModifyUserCannonSkinOperationReqId, (s, b) =>
        {
            int id = ModifyUserCannonSkinOperationReq.Parser.ParseFrom(b).CannonSkinID;
            bool ok = s.Owned("Cfg_Cannon").Contains(id);
            s.Acc.CurCannon = ok ? id : s.Acc.CurCannon;
            s.Send(PCK.ModifyUserCannonSkinOperationRepId, new ModifyUserCannonSkinOperationRep { Tag = ok ? 1 : 0, CannonSkinID = id });
            if (ok && s.Acc.Room != null)
            {
                Broadcast(s.Acc.Room, PCK.ReportUserCannonSkinId, new ReportUserCannonSkin { UserId = s.Acc.Id, SkinId = id });
            }
        });
        On(PCK.TableUserInfoChangeReqId, (s, b) =>
        {
            // The client asks after its diamonds changed (an unlock, a purchase): the room is told the new balance.
            if (s.Acc.Room != null)
            {
                Broadcast(s.Acc.Room, PCK.ReportTableUserInfoChangeId, new ReportTableUserInfoChange { UserId = s.Acc.Id, Money2 = s.Acc[2] });
            }
        });
        On(PCK.UserWingReqId, (s, b) =>
        {
            UserWingRep rep = new UserWingRep();
            rep.UserWingList.AddRange(s.Owned("Cfg_Wing").Select(i => new UserWingInfo { WingID = i, LimitTime = Forever }));
            s.Send(PCK.UserWingRepId, rep);
        });
        On(PCK.ChangeWingReqId, (s, b) =>
        {
            int id = ChangeWingReq.Parser.ParseFrom(b).WingId;
            bool ok = s.Owned("Cfg_Wing").Contains(id);
            s.Acc.WingId = ok ? id : s.Acc.WingId;
            s.Send(PCK.ChangeWingRepId, new ChangeWingRep { Tag = ok ? 1 : 0, WingId = id, MsgParam = ok ? "" : Cfg.Err(E.NotYet) });
            if (ok && s.Acc.Room != null)
            {
                Broadcast(s.Acc.Room, PCK.ReportUserWingId, new ReportUserWing { UserId = s.Acc.Id, WingId = id });
            }
        });
        On(PCK.UpdMultipleReqId, (s, b) =>
        {
            // UpdType 1 unlocks the next multiple for its diamonds and pays its RewardGold (reply Type 0); 3 forges it for CostGold,
            // 2 for its materials and diamonds (reply Type 1), sure with DefiniteSucCost essence (item 38), else one try in two, a failure returning 1 essence.
            UpdMultipleReq q = UpdMultipleReq.Parser.ParseFrom(b);
            JsonElement? next = Cfg.Row("Cfg_Multiple", "Multiple", Cfg.Row("Cfg_Multiple", "Multiple", s.Acc.CurMultiple)?.Int("Next") ?? 0);
            string cost = next == null ? "" : q.UpdType == 1 ? next.Value.Str("NeedZuanshi") : q.UpdType == 3 ? "1:" + next.Value.Long("CostGold")
                : next.Value.Str("NeedCailiao") + "|" + next.Value.Str("NeedZuanshi") + (q.UseJingHua == 1 ? "|38:" + next.Value.Int("DefiniteSucCost") : "");
            int err = next == null ? E.Cannon : Cfg.Pairs(cost).Any(p => s.Acc[p.id] < p.num) ? (q.UpdType == 1 ? E.Diamond : E.Lack) : 0;
            bool ok = err == 0 && (q.UpdType != 2 || q.UseJingHua == 1 || s.Acc.Rng.Next(2) == 0);
            UpdMultipleRep rep = Res<UpdMultipleRep>(ok ? 0 : err == 0 ? E.NotYet : err);
            rep.Type = q.UpdType == 1 ? 0 : 1;
            if (err == 0)
            {
                s.Acc.Add(cost, -1);
            }
            if (ok)
            {
                s.Acc.CurMultiple = next.Value.Int("Multiple");
                rep.RewardGold = q.UpdType == 1 ? next.Value.Long("RewardGold") : 0;
                s.Acc[1] += rep.RewardGold;
            }
            else if (err == 0)
            {
                rep.RewardJingHua = 1;
                s.Acc[38] += 1;
            }
            rep.NewMultiple = s.Acc.CurMultiple;
            s.Send(PCK.UpdMultipleRepId, rep);
        });
        On(PCK.GetUserBagReqId, (s, b) =>
        {
            // Items spent to 0 are listed with count 0: screens update only the items listed. Id 0 is the "no item" of goods that give none.
            GetUserBagRep rep = new GetUserBagRep();
            rep.BagList.AddRange(s.Acc.Items.Where(i => i.Key > 0).Select(i => new BagInfo { ItemId = i.Key, ItemNum = (int)i.Value }));
            s.Send(PCK.GetUserBagRepId, rep);
        });
        On(PCK.GetUserBagSingleReqId, (s, b) =>
        {
            int item = GetUserBagSingleReq.Parser.ParseFrom(b).ItemId;
            s.Send(PCK.GetUserBagSingleRepId, new GetUserBagSingleRep { ItemId = item, ItemNum = (int)s.Acc[item] });
        });
        On(PCK.OpenItemReqId, (s, b) =>
        {
            OpenItemReq q = OpenItemReq.Parser.ParseFrom(b);
            string gives = Cfg.Row("Cfg_Item", "ID", q.ItemId)?.Str("SaleReward") ?? "";
            int err = gives == "" ? E.CantUse : q.ItemNum <= 0 || s.Acc[q.ItemId] < q.ItemNum ? E.Lack : 0;
            OpenItemRep rep = Res<OpenItemRep>(err);
            if (err == 0)
            {
                s.Acc[q.ItemId] -= q.ItemNum;
                s.Acc.Add(gives, q.ItemNum);
                rep.RewardList = string.Join("|", Cfg.Pairs(gives).Select(p => p.id + ":" + p.num * q.ItemNum));
            }
            s.Send(PCK.OpenItemRepId, rep);
        });
        On(PCK.GiveItemReqId, (s, b) =>
        {
            GiveItemReq q = GiveItemReq.Parser.ParseFrom(b);
            int err = s.Give(q.ItemId, q.ItemNum, Account.ById(q.GiveUserId));
            s.Send(PCK.GiveItemRepId, Res<GiveItemRep>(err, null, E.Given));
        });
        On(PCK.GiveItemByNickReqId, (s, b) =>
        {
            GiveItemByNickReq q = GiveItemByNickReq.Parser.ParseFrom(b);
            Account to = Account.Find(q.GiveUserNick);
            int err = s.Give(q.ItemId, q.ItemNum, to);
            GiveItemByNickRep rep = Res<GiveItemByNickRep>(err, null, E.Given);
            if (err == 0)
            {
                rep.GiveUserID = to.Id;
                rep.GiveUserNick = to.Nick;
            }
            s.Send(PCK.GiveItemByNickRepId, rep);
        });
        On(PCK.BuyMallGoodsReqId, (s, b) =>
        {
            BuyMallGoodsReq q = BuyMallGoodsReq.Parser.ParseFrom(b);
            JsonElement? g = Cfg.Row("Cfg_Mall", "GoodsId", q.GoodsId);
            int count = System.Math.Max(1, q.Count), cost = g == null ? 0 : g.Value.Int("CostItemId");
            // A coupon held takes its discount off each of the goods paid with gold or diamonds, as the shop's tiles price them.
            long price = g == null ? 0 : g.Value.Long("CostItemNum") * (cost == 1 || cost == 2 ? s.PricePercent() : 100) / 100 * count;
            int err = g == null ? E.NoGoods : cost == 6 ? E.NeedPay : s.Acc.Vip < g.Value.Int("BuyVipLimit") ? E.Vip : s.Acc[cost] < price ? E.Lack : 0;
            BuyMallGoodsRep rep = Res<BuyMallGoodsRep>(err, err == E.Lack ? Cfg.Row("Cfg_Item", "ID", cost)?.Str("ItemName") : null, E.Bought);
            rep.GoodsId = q.GoodsId;
            if (err == E.Lack)
            {
                rep.ItemId = cost;
            }
            if (err == 0)
            {
                s.Acc[cost] -= price;
                s.Acc[g.Value.Int("GiveItemId")] += g.Value.Long("GiveItemNum") * count;
                s.Acc[g.Value.Int("SendItemId")] += g.Value.Long("SendItemNum") * count;
                s.Acc.Count("buy", count);
                int type = g.Value.Int("MallType");
                if (type >= 12 && type <= 14)
                {
                    // Order states as the record list shows them: 2 under review (can be cancelled), 5 done, 6 cancelled.
                    DuiHuanLog log = new DuiHuanLog
                    {
                        StatusId = type == 14 ? 2 : 5, StatusDescription = Cfg.Err(type == 14 ? E.Waiting : E.Sent), CreateTime = DateTimeOffset.Now.ToUnixTimeSeconds(),
                        OrderId = s.Acc.Id * 1000L + s.Acc.Exchanges.Count + 1, GoodsTitle = g.Value.Str("GoodsTitle")
                    };
                    s.Acc.Exchanges.Add(log);
                    s.Acc.Refunds[log.OrderId] = cost + ":" + price;
                }
            }
            s.Send(PCK.BuyMallGoodsRepId, rep);
        });
        On(PCK.MallCancelOrderReqId, (s, b) =>
        {
            long id = MallCancelOrderReq.Parser.ParseFrom(b).OrderId;
            DuiHuanLog log = s.Acc.Exchanges.FirstOrDefault(x => x.OrderId == id && x.StatusId == 2);
            MallCancelOrderRep rep = Res<MallCancelOrderRep>(log == null ? E.NotYet : 0);
            rep.OrderId = id;
            if (log != null)
            {
                log.StatusId = 6;
                rep.StatusDescription = log.StatusDescription = Cfg.Err(E.Cancelled);
                s.Acc.Add(s.Acc.Refunds[id]);
            }
            s.Send(PCK.MallCancelOrderRepId, rep);
        });
        On(PCK.GetMallCpsForbidGoodsReqId, (s, b) =>
        {
            int cps = GetMallCpsForbidGoodsReq.Parser.ParseFrom(b).CpsId;
            GetMallCpsForbidGoodsRep rep = new GetMallCpsForbidGoodsRep();
            rep.GoodsID.AddRange(Cfg.Rows("Cfg_MallCpsForbid").Where(f => f.Int("CpsId") == cps).Select(f => f.Int("GoodsId")));
            s.Send(PCK.GetMallCpsForbidGoodsRepId, rep);
        });
        On(PCK.DuiHuanLogReqId, (s, b) =>
        {
            DuiHuanLogRep rep = new DuiHuanLogRep();
            rep.List.AddRange(s.Acc.Exchanges);
            s.Send(PCK.DuiHuanLogRepId, rep);
        });
        On(PCK.GetGoodsStatusByGoodsIdreqId, (s, b) =>
        {
            GetGoodsStatusByGoodsIDReq q = GetGoodsStatusByGoodsIDReq.Parser.ParseFrom(b);
            GetGoodsStatusByGoodsIDRep rep = Res<GetGoodsStatusByGoodsIDRep>(Cfg.Row("Cfg_Mall", "GoodsId", q.GoodsID) == null ? E.NoGoods : 0);
            rep.Status = rep.Tag;
            rep.GoodsID = q.GoodsID;
            rep.ItemNum = q.ItemNum;
            rep.PayMethod = "{\"Res\":0,\"DataDefault\":[]}";
            s.Send(PCK.GetGoodsStatusByGoodsIdrepId, rep);
        });
    }
}
