// Stands in for the game server: mail, friends, chat, rankings, redeem codes.
using System;
using System.Linq;
using Msg;

partial class Session
{
    static RankingModel Rank(Account a, int rank, long gold)
    {
        return new RankingModel { UserId = a.Id, Nick = a.Nick, Rank = rank, VipLevel = a.Vip, Gold = gold };
    }

    static FriendsCommon Friend(Account a)
    {
        return new FriendsCommon { UserID = a.Id, Nick = a.Nick, TitleId = a.TitleId, AvatarId = a.AvatarId, Vip = a.Vip, OnlineStatus = all.Any(x => x.Acc == a) ? 1 : 0 };
    }

    /// <summary>
    /// Friend actions by type: 1 apply, 2 accept, 3 refuse, 4 remove, 5 block, 6 unblock; the other player is told by FriendsAnswerReport.
    /// </summary>
    int Befriend(int type, Account to)
    {
        Account me = Acc;
        if (to == null || to == me)
        {
            return E.NoUser;
        }
        switch (type)
        {
            case 1:
                if (me.Friends.Contains(to.Id) || to.Black.Contains(me.Id))
                {
                    return E.NotYet;
                }
                to.Applies.Add(me.Id);
                break;
            case 2:
            case 3:
                if (!me.Applies.Remove(to.Id))
                {
                    return E.NotYet;
                }
                if (type == 2)
                {
                    me.Friends.Add(to.Id);
                    to.Friends.Add(me.Id);
                }
                break;
            case 4:
            case 5:
                me.Friends.Remove(to.Id);
                to.Friends.Remove(me.Id);
                if (type == 5)
                {
                    me.Black.Add(to.Id);
                }
                break;
            case 6:
                me.Black.Remove(to.Id);
                break;
            default:
                return E.NotYet;
        }
        foreach (Session t in all.Where(x => x.Acc == to))
        {
            t.Send(PCK.FriendsAnswerReportId, new FriendsAnswerReport { Tag = 1, Type = type, ActionUserId = me.Id, Friend = Friend(me), MsgID = E.Done });
        }
        return 0;
    }

    static void Social()
    {
        On(PCK.FriendsListReqId, (s, b) =>
        {
            FriendsListRep rep = new FriendsListRep { Tag = 1 };
            rep.FirendList.AddRange(s.Acc.Friends.Select(Account.ById).Select(Friend));
            s.Send(PCK.FriendsListRepId, rep);
        });
        On(PCK.ApplyFriendsListReqId, (s, b) =>
        {
            ApplyFriendsListRep rep = new ApplyFriendsListRep { Tag = 1 };
            rep.ApplyFriendsList.AddRange(s.Acc.Applies.Select(Account.ById).Select(Friend));
            s.Send(PCK.ApplyFriendsListRepId, rep);
        });
        On(PCK.BlackFriendsListReqId, (s, b) =>
        {
            BlackFriendsListRep rep = new BlackFriendsListRep { Tag = 1 };
            rep.BlackFriendsList.AddRange(s.Acc.Black.Select(Account.ById).Select(Friend));
            s.Send(PCK.BlackFriendsListRepId, rep);
        });
        On(PCK.FriendsActionReqId, (s, b) =>
        {
            FriendsActionReq q = FriendsActionReq.Parser.ParseFrom(b);
            int err = s.Befriend(q.Type, Account.ById(q.TargetUserID));
            s.Send(PCK.FriendsActionRepId, Res<FriendsActionRep>(err, null, E.Done));
        });
        On(PCK.GetRankingListReqId, (s, b) =>
        {
            string day = "d" + Account.Day() + "gold";
            GetRankingListRep rep = new GetRankingListRep();
            rep.GoldList.AddRange(Account.All.OrderByDescending(a => a[1]).ThenBy(a => a.Id).Take(20).Select((a, i) => Rank(a, i + 1, a[1])));
            rep.CatchFishList.AddRange(Account.All.OrderByDescending(a => a.Counted(day)).ThenBy(a => a.Id).Take(20).Select((a, i) => Rank(a, i + 1, a.Counted(day))));
            s.Send(PCK.GetRankingListRepId, rep);
        });
        On(PCK.SmallGameWeekStatusReqId, (s, b) =>
        {
            string[] h = Cfg.Root.GetProperty("SmallGameHours").GetString().Split('|');
            s.Send(PCK.SmallGameWeekStatusRepId, new SmallGameWeekStatusRep { TimeUnix = DateTimeOffset.Now.ToUnixTimeSeconds(), StartTime = h[0], EndTime = h[1] });
        });
        On(PCK.SmallGameWeekInfoReqId, (s, b) =>
        {
            string[] h = Cfg.Root.GetProperty("SmallGameHours").GetString().Split('|');
            s.Send(PCK.SmallGameWeekInfoRepId, new SmallGameWeekInfoRep { TimeUnix = DateTimeOffset.Now.ToUnixTimeSeconds(), StartTime = h[0], EndTime = h[1] });
        });
        On(PCK.UserFishGoldReqId, (s, b) => s.Send(PCK.UserFishGoldRepId, new UserFishGoldRep { Tag = 1, FishGold = s.Acc.Counted("d" + Account.Day() + "gold") }));
        On(PCK.UserRedeemCodeReqId, (s, b) =>
        {
            string code = RedeemCodeReq.Parser.ParseFrom(b).Cdkey.Trim();
            string gift = Cfg.Root.GetProperty("Codes").TryGetProperty(code, out System.Text.Json.JsonElement g) ? g.GetString() : null;
            RedeemCodeRep rep = Res<RedeemCodeRep>(gift == null ? E.NoCode : s.Claim("code" + code, gift));
            rep.RewardList = rep.Tag == 1 ? gift : "";
            s.Send(PCK.UserRedeemCodeRepId, rep);
        });
        On(PCK.ChatPersonalReqId, (s, b) =>
        {
            ChatPersonalReq q = ChatPersonalReq.Parser.ParseFrom(b);
            Account to = Account.ById(q.UserID);
            ChatPersonalRep rep = Res<ChatPersonalRep>(to == null ? E.NoUser : 0);
            rep.StartUserID = s.Acc.Id;
            rep.TargetUserID = q.UserID;
            rep.ChatMsg = q.ChatMsg;
            rep.CreateTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            s.Send(PCK.ChatPersonalRepId, rep);
            foreach (Session t in all.Where(x => x.Acc == to && x != s))
            {
                t.Send(PCK.ChatPersonalRepId, rep);
            }
        });
        On(PCK.CustomerServiceChatReqId, (s, b) =>
        {
            string text = CustomerServiceChatReq.Parser.ParseFrom(b).ChatMsg;
            string time = DateTimeOffset.Now.ToUnixTimeSeconds().ToString();
            s.Acc.ServiceChat.Add((text, time));
            s.Send(PCK.CustomerServiceChatRepId, new CustomerServiceChatRep { Tag = 1, ChatMsg = text, CreateTime = time });
        });
        On(PCK.CustomerServiceChatListReqId, (s, b) =>
        {
            CustomerServiceChatListRep rep = new CustomerServiceChatListRep { Tag = 1 };
            rep.List.AddRange(s.Acc.ServiceChat.Select(c => new CustomerServiceChat { ChatMsg = c.text, CreateTime = c.time, ReceiveID = s.Acc.Id }));
            s.Send(PCK.CustomerServiceChatListRepId, rep);
        });
        On(PCK.GetMailListReqId, (s, b) =>
        {
            GetMailListRep rep = new GetMailListRep();
            rep.MailList.AddRange(s.Acc.Mails.Select(m => new MailInfo
            {
                MailId = m.Id, MailType = 0, Title = m.Title, IsRead = m.Read ? 1 : 0, IsReceive = m.Attachment == "" ? 0 : m.Received ? 2 : 1, LeftTime = 30
            }));
            s.Send(PCK.GetMailListRepId, rep);
        });
        On(PCK.GetMailDetailReqId, (s, b) =>
        {
            Mail m = s.Acc.Mails.FirstOrDefault(x => x.Id == GetMailDetailReq.Parser.ParseFrom(b).MailId);
            if (m == null)
            {
                return;
            }
            m.Read = true;
            MailDetailInfo d = new MailDetailInfo { MailId = m.Id, Title = m.Title, MailContent = m.Content, SendTime = m.Time };
            d.AttachmentList.AddRange(Cfg.Pairs(m.Attachment).Select(p => new MailAttachmentInfo { ItemId = p.id, ItemNum = (int)p.num }));
            s.Send(PCK.GetMailDetailRepId, new GetMailDetailRep { Mail = d });
        });
        On(PCK.GetMailAttachmentReqId, (s, b) =>
        {
            int id = GetMailAttachmentReq.Parser.ParseFrom(b).MailId;
            Mail[] ms = s.Acc.Mails.Where(x => (id == 0 || x.Id == id) && x.Attachment != "" && !x.Received).ToArray();
            GetMailAttachmentRep rep = Res<GetMailAttachmentRep>(ms.Length == 0 ? E.NoMail : 0);
            foreach (Mail m in ms)
            {
                m.Received = m.Read = true;
                s.Acc.Add(m.Attachment);
            }
            rep.RewardList = string.Join("|", ms.Select(m => m.Attachment));
            s.Send(PCK.GetMailAttachmentRepId, rep);
        });
        On(PCK.DelMailReqId, (s, b) =>
        {
            int id = DelMailReq.Parser.ParseFrom(b).MailId;
            int n = s.Acc.Mails.RemoveAll(x => (id == 0 || x.Id == id) && (x.Attachment == "" || x.Received));
            s.Send(PCK.DelMailRepId, Res<DelMailRep>(n == 0 ? E.NoMail : 0));
        });
    }
}
