// Stands in for the game server: accounts, log-in, register, profile and lobby status requests.
using System;
using System.Linq;
using Msg;

partial class Session
{
    /// <summary>
    /// A new session for the account; another connection logged in to it is told and dropped from it.
    /// </summary>
    void LogIn(Account a)
    {
        foreach (Session old in all.Where(x => x.Acc == a && x != this))
        {
            old.Send(PCK.ReportDuplicateLoginId, new ReportDuplicateLogin { MsgID = E.Elsewhere });
            old.Leave();
            old.Acc = null;
        }
        a.NewSession();
        Acc = a;
    }

    UserInfoRep UserInfo()
    {
        return new UserInfoRep
        {
            Money1 = Acc[1], Money2 = Acc[2], Money3 = Acc[3], Money4 = (int)Acc[4], Vip = Acc.Vip, Nick = Acc.Nick, PhoneNum = Acc.Phone,
            AvatarId = Acc.AvatarId, TitleId = Acc.TitleId, ShiMingRenZheng = Acc.ShiMingRenZheng, IsBindPhone = Acc.Phone == "" ? 0 : 1,
            DepRMB = (int)Acc.DepRmb, Exp = Acc.Exp
        };
    }

    /// <summary>
    /// The stand-in sends no SMS or mail: the code is made from the number and printed here.
    /// </summary>
    static string Code(string to)
    {
        string code = (to.Sum(c => (int)c) * 7919 % 90000 + 10000).ToString();
        Console.WriteLine("verification code for " + to + ": " + code);
        return code;
    }

    /// <summary>
    /// LoginRep/RegRep MsgId that opens the (forced) real-name check.
    /// </summary>
    const int RealName = 410;

    /// <summary>
    /// Whether an id card's digits 7-14 are a birth date (yyyyMMdd): a right check digit can still carry a month 13.
    /// </summary>
    static bool Born(string idCard)
    {
        return idCard.Length == 18 && DateTime.TryParseExact(idCard.Substring(6, 8), "yyyyMMdd", null, System.Globalization.DateTimeStyles.None, out _);
    }

    static bool Minor(string idCard)
    {
        return DateTime.ParseExact(idCard.Substring(6, 8), "yyyyMMdd", null).AddYears(18) > DateTime.Today;
    }

    /// <summary>
    /// The play-time notice for an account that has not passed the real-name check or is a minor.
    /// </summary>
    void Fcm(bool named)
    {
        if (named && (Acc.ShiMingRenZheng != 2 || Acc.Minor))
        {
            Send(PCK.ReportFcmMsgId, new ReportFcmMsg { MsgId = E.Fcm, MsgParam = "1.5", Rate = 1 });
        }
    }

    /// <summary>
    /// A binding sends the 10000 gold that the bind panel promises, by mail.
    /// </summary>
    void BindReward(int err)
    {
        if (err == 0)
        {
            Acc.Mails.Add(new Mail { Id = Acc.Mails.Select(m => m.Id).DefaultIfEmpty().Max() + 1, Title = "绑定奖励", Content = "感谢绑定, 请收下奖励。", Attachment = "1:10000" });
        }
    }

    static void Accounts()
    {
        On(PCK.GetLoginConfigReqId, (s, b) => s.Send(PCK.GetLoginConfigRepId, new GetLoginConfigRep()));
        On(PCK.LoginReqId, (s, b) =>
        {
            LoginReq q = LoginReq.Parser.ParseFrom(b);
            Account a = Account.Find(q.UserName);
            bool isNew = q.Type == 1 && a == null && q.UserName != "";
            if (isNew)
            {
                a = Account.Create(q.UserName, q.Password, "");
                a.Nick = "游客" + a.Id;
            }
            int err = q.Type > 1 ? E.NoSdk : a == null || a.Password != q.Password ? E.Login : 0;
            LoginRep rep = Res<LoginRep>(err);
            if (err == 0)
            {
                s.LogIn(a);
                rep.Nick = a.Nick;
                rep.UserId = a.Id;
                rep.IsNew = isNew ? 1 : 0;
                rep.MsgId = q.Type == 0 && a.ShiMingRenZheng != 2 ? RealName : 0;
            }
            s.Send(PCK.LoginRepId, rep);
            s.Fcm(err == 0 && q.Type == 0);
        });
        On(PCK.RegReqId, (s, b) =>
        {
            RegReq q = RegReq.Parser.ParseFrom(b);
            int err = q.UserName == "" || q.Password == "" ? E.Login : Account.Find(q.UserName) != null || (q.Phone != "" && Account.Find(q.Phone) != null) ? E.Taken
                : q.Phone != "" && q.PhoneCode != Code(q.Phone) ? E.Code : q.IdCard != "" && !Born(q.IdCard) ? E.IdCard : 0;
            RegRep rep = Res<RegRep>(err);
            if (err == 0)
            {
                Account a = Account.Create(q.UserName, q.Password, q.UserName);
                a.Phone = q.Phone;
                a.ShiMingRenZheng = q.IdCard != "" ? 2 : 0;
                a.Minor = q.IdCard != "" && Minor(q.IdCard);
                s.LogIn(a);
                rep.IsNew = rep.IsNeedGuide = 1;
                a.Count("guide");
                rep.MsgId = q.IdCard == "" ? RealName : 0;
                rep.Nick = a.Nick;
                rep.UserId = a.Id;
            }
            s.Send(PCK.RegRepId, rep);
            s.Fcm(err == 0);
        });
        On(PCK.SendPhoneCodeReqId, (s, b) =>
        {
            SendPhoneCodeReq q = SendPhoneCodeReq.Parser.ParseFrom(b);
            Code(q.Phone);
            s.Send(PCK.SendPhoneCodeRepId, new SendPhoneCodeRep { Tag = 1, MsgId = E.CodeSent });
        });
        On(PCK.HeartReqId, (s, b) => s.Send(PCK.HeartRepId));
        On(PCK.LobbyHeartReqId, (s, b) => s.Send(PCK.LobbyHeartRepId));
        On(PCK.GetUserInfoReqId, (s, b) => s.Send(PCK.GetUserInfoRepId, s.UserInfo()));
        On(PCK.GetUserMoreInfoReqId, (s, b) => s.Send(PCK.GetUserMoreInfoRepId, new UserMoreInfoRep { CurMultiple = s.Acc.CurMultiple, CurCannon = s.Acc.CurCannon, MallDoubleGold = "" }));
        On(PCK.GetSystemConfigReqId, (s, b) => s.Send(PCK.GetSystemConfigRepId, new GetSystemConfigRep { CustomerUrl = Cfg.Root.GetProperty("Customer").Str("Url"), CustomerPhoneNum = Cfg.Root.GetProperty("Customer").Str("Phone") }));
        On(PCK.CpsSendItemReqId, (s, b) => s.Send(PCK.CpsSendItemRepId, new CpsSendItemRep { CanSendItem = 1, SendItemVipLimit = 0 }));
        On(PCK.ButtonIdstatusNewReqId, (s, b) => s.Send(PCK.ButtonIdstatusNewRepId, Buttons("Buttons")));
        On(PCK.GetSmallGameDetailStatusReqId, (s, b) => s.Send(PCK.GetSmallGameDetailStatusRepId, new GetSmallGameDetailStatusRep { ButtonIDs = { Buttons("SmallGames").ButtonIDs } }));
        On(PCK.UpdAvatarReqId, (s, b) =>
        {
            int id = UpdAvatarReq.Parser.ParseFrom(b).AvaterId, err = id > 12 && s.Acc.Vip < 1 ? E.Vip : 0;
            s.Acc.AvatarId = err == 0 ? id : s.Acc.AvatarId;
            s.Send(PCK.UpdAvatarRepId, Res<UpdAvatarRep>(err, null, E.Done));
        });
        On(PCK.UserTitleInfoReqId, (s, b) =>
        {
            UserTitleInfoRep rep = new UserTitleInfoRep();
            rep.UserTitleList.AddRange(Cfg.Rows("Cfg_Title").Where(t => t.Str("TitleRequir") == "").Select(t => new UserTitleInfo { TitleID = t.Int("TitleID"), LimitTime = "0" }));
            s.Send(PCK.UserTitleInfoRepId, rep);
        });
        On(PCK.ModifyUserTitleOperationReqId, (s, b) =>
        {
            int id = ModifyUserTitleOperationReq.Parser.ParseFrom(b).TitleID;
            bool ok = Cfg.Rows("Cfg_Title").Any(t => t.Int("TitleID") == id && t.Str("TitleRequir") == "");
            s.Acc.TitleId = ok ? id : s.Acc.TitleId;
            s.Send(PCK.ModifyUserTitleOperationRepId, new ModifyUserTitleOperationRep { MsgID = ok ? E.Done : E.NotYet });
        });
        On(PCK.BindTypeReqId, (s, b) => s.Send(PCK.BindTypeRepId, new BindTypeRep { Type = 0 }));
        On(PCK.SendPhoneNumCodeReqId, (s, b) =>
        {
            Code(SendPhoneNumCodeReq.Parser.ParseFrom(b).Phone);
            s.Send(PCK.SendPhoneNumCodeRepId, new SendPhoneNumCodeRep { Tag = 1, MsgId = E.CodeSent });
        });
        On(PCK.BindPhoneReqId, (s, b) =>
        {
            BindPhoneReq q = BindPhoneReq.Parser.ParseFrom(b);
            int err = s.Acc.Phone != "" ? E.Bound : Account.Find(q.Phone) != null ? E.Taken : q.PhoneCode != Code(q.Phone) ? E.Code : 0;
            s.Acc.Phone = err == 0 ? q.Phone : s.Acc.Phone;
            s.BindReward(err);
            s.Send(PCK.BindPhoneRepId, Res<BindPhoneRep>(err, null, E.Done));
        });
        On(PCK.SendEmailCodeReqId, (s, b) =>
        {
            Code(SendEmailCodeReq.Parser.ParseFrom(b).Email);
            s.Send(PCK.SendEmailCodeRepId, new SendEmailCodeRep { Tag = 1, MsgId = E.CodeSent });
        });
        On(PCK.BindEmailReqId, (s, b) =>
        {
            BindEmailReq q = BindEmailReq.Parser.ParseFrom(b);
            int err = s.Acc.Email != "" ? E.Bound : q.EmailCode != Code(q.Email) ? E.Code : 0;
            s.Acc.Email = err == 0 ? q.Email : s.Acc.Email;
            s.BindReward(err);
            s.Send(PCK.BindEmailRepId, Res<BindEmailRep>(err, null, E.Done));
        });
        On(PCK.IdCardVerifyReqId, (s, b) =>
        {
            IdCardVerifyReq q = IdCardVerifyReq.Parser.ParseFrom(b);
            bool ok = q.Name != "" && Born(q.IdCard);
            s.Acc.ShiMingRenZheng = ok ? 2 : s.Acc.ShiMingRenZheng;
            s.Acc.Minor = ok ? Minor(q.IdCard) : s.Acc.Minor;
            s.Send(PCK.IdCardVerifyRepId, new IdCardVerifyRep { Tag = ok ? 1 : 0, IsAdult = ok && !s.Acc.Minor ? 1 : 0, MsgID = ok ? E.Done : E.IdCard });
        });
        On(PCK.GetUserMoneyReqId, (s, b) =>
        {
            int type = GetMoneyReq.Parser.ParseFrom(b).Type;
            s.Send(PCK.GetUserMoneyRepId, new GetMoneyRep { Type = type, Number = s.Acc[type] });
        });
    }

    /// <summary>
    /// Switches and mini-game states from the data file: "id:status:needVip|...".
    /// </summary>
    static ButtonIDStatusNewRep Buttons(string key)
    {
        ButtonIDStatusNewRep rep = new ButtonIDStatusNewRep();
        foreach (string[] p in Cfg.Root.GetProperty(key).GetString().Split('|').Select(x => x.Split(':')))
        {
            rep.ButtonIDs.Add(new ButtonIDStatus { ButtonID = int.Parse(p[0]), Status = int.Parse(p[1]), NeedVip = int.Parse(p[2]) });
        }
        return rep;
    }
}
