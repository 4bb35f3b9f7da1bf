/*
 * Drives the game's account flows through its UI and controllers: registering by nick, phone or
 * the full form with real name and id card, logging in and out, settings and announcements, avatar
 * and title, binding a phone or mail, the real-name check with its play-time notice, and the VIP
 * panel and gifts. All tests sit in the "game" collection, so xUnit runs them one after another
 * against one running game. Most begin with GameFixture.Lobby plus LogOut or NewAccount to reach a
 * known screen. The helpers wrap GameFixture's waits, and Code works out the texted code from the
 * number.
 */
using System.Diagnostics;
using System.Linq;
using Msg;
using SOLMEREN;
using SOLMEREN.BindingPhone;
using SOLMEREN.Common.View;
using SOLMEREN.Login;
using SOLMEREN.Register;
using SOLMEREN.Set;
using SOLMEREN.UserInfo;
using SOLMEREN.VIP;
using UnityEngine;
using Xunit;

[Collection("game")]
public class AccountTests
{
    /// <summary>
    /// Paths are built by concatenation, so Menu ends in "/" and takes a child name directly, while
    /// Lobby has no trailing slash and is followed by "/SelfInfo" and the like.
    /// </summary>
    const string Root = "UI Root/Resolution/", Lobby = Root + "LobbyPanel", Menu = Lobby + "/functionMenu/", Info = Root + "UserInfoPanel/";
    /// <summary>
    /// The tests pass Adult where no play-time notice may show and Minor where it must show. Pwd is
    /// typed in both password fields, so the two always match.
    /// </summary>
    const string Adult = "110105199003071239", Minor = "110105201503071235", Pwd = "pw1234";
    /// <summary>An id number with a right check digit and no such birth date (1990-13-45).</summary>
    const string NoDate = "320102199013450013";
    /// <summary>
    /// Counter shared by Unique and the phone numbers below, so two values made within one clock
    /// tick still differ.
    /// </summary>
    static int seq;

    static string Unique(string head)
    {
        // Concatenates the tick remainder and the incremented counter as text. For example, tick
        // 123456789 gives 56789 and seq 2 becomes 3, so Unique("玩家") is "玩家567893".
        return head + (System.Environment.TickCount64 % 100000) + ++seq;
    }

    /// <summary>The stand-in sends no text message: its code is made from the number (stubs/GameServer Accounts.cs).</summary>
    static string Code(string to)
    {
        // Adds up the characters' codes, multiplies by 7919, takes the remainder by 90000 and adds
        // 10000, giving a five-digit code from 10000 to 99999. For "1": 49 × 7919 = 388031,
        // remainder 28031, so the code is "38031".
        return (to.Sum(c => (int)c) * 7919 % 90000 + 10000).ToString();
    }

    static void Type(string path, string text)
    {
        GameFixture.Shown(path).GetComponent<UIInput>().value = text;
    }

    /// <summary>A label's text once it shows and a frame has run (a panel pushed by a click sets its labels in Start).</summary>
    static string Label(string path)
    {
        GameFixture.Shown(path);
        // The first Shown only waits for the object. The frame lets the panel's Start fill the
        // label before it is read.
        Engine.Step();
        return GameFixture.Shown(path).GetComponent<UILabel>().text;
    }

    /// <summary>Runs the action and waits for a new toast with the text.</summary>
    static void Toast(string text, System.Action act)
    {
        // Snapshots the toasts already on screen, so that one left over from an earlier step with
        // the same text cannot satisfy the wait.
        MessageToast[] old = Object.FindObjectsOfType<MessageToast>();
        act();
        GameFixture.Until(() => Object.FindObjectsOfType<MessageToast>().Except(old).Any(t => t.labelContent.GetComponent<UILabel>().text.Contains(text)));
    }

    static void Click(GameObject go)
    {
        // One frame first, so that a box that has just appeared has run its Start before its
        // button is clicked.
        Engine.Step();
        Commands.Click(go);
    }

    static MessageBox Box(string text)
    {
        MessageBox box = null;
        // Polls until some message box's label contains the text, then runs one frame so its
        // buttons are ready for Click.
        GameFixture.Until(() => (box = Object.FindObjectsOfType<MessageBox>().FirstOrDefault(b => b.labelContent.GetComponent<UILabel>().text.Contains(text))) != null);
        Engine.Step();
        return box;
    }

    static void Frames(float seconds)
    {
        // Waits on wall-clock time rather than a frame count; GameFixture.Until keeps running
        // frames until the seconds have passed.
        var clock = Stopwatch.StartNew();
        GameFixture.Until(() => clock.Elapsed.TotalSeconds > seconds);
    }

    /// <summary>Clicks a button of the lobby's "more" group, opening the group first when it is closed.</summary>
    static void More(string button)
    {
        // The menu's Start wires its buttons and closes the group (the placeholder art shows them all before).
        GameFixture.Until(() => UIEventListener.Get(GameFixture.Shown(Menu + "More")).onClick != null);
        // GameObject.Find sees only active objects, so a missing Icon means the group is closed
        // and "More" must be clicked to open it.
        if (GameObject.Find(Menu + button + "/Icon") == null)
        {
            GameFixture.Click(Menu + "More");
        }
        GameFixture.Click(Menu + button + "/Icon");
    }

    static void LogOut()
    {
        // Logs out in code rather than through the menu, then waits for the log-in panel and for
        // the lobby to be gone.
        ManagerRoot.Instance.DoLogout(null);
        GameFixture.Shown(Root + "FastLoginPanel");
        GameFixture.Until(() => GameObject.Find(Lobby) == null);
    }

    static void Entered(string nick)
    {
        GameFixture.Shown(Lobby);
        // Waiting for the nick as well as the lobby keeps a lobby still showing the previous
        // account from passing the check.
        GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Nick == nick);
    }

    /// <summary>A new account of the register form with real name and id card, in the lobby.</summary>
    static string NewAccount(string idCard = Adult)
    {
        // LogOut needs the lobby's game state, so every new account starts from the lobby.
        GameFixture.Lobby();
        LogOut();
        string nick = Unique("玩家");
        // Registers through the controller with name and id card, so the account starts real-name
        // verified and the form is not touched.
        RegisterController.Instance.DoComplexModelNickRegister(nick, Pwd, Pwd, "张三", idCard);
        Entered(nick);
        return nick;
    }

    [Fact]
    public void RegisterByNickEntersTheLobbyAndAsksForTheRealName()
    {
        GameFixture.Lobby();
        LogOut();
        // Goes through the log-in panel to the register form, so the form's own checks and confirm
        // button are exercised.
        GameFixture.Click(Root + "FastLoginPanel/BtnLogin");
        GameFixture.Click(Root + "LoginPanel/BtnRegister");
        string nick = Unique("新人");
        Type(Root + "RegisterPanel/FastModeNickInputNick", nick);
        Type(Root + "RegisterPanel/FastModeNickInputPwd", Pwd);
        Type(Root + "RegisterPanel/FastModeNickInputPwd2", Pwd);
        GameFixture.Click(Root + "RegisterPanel/FastModelBtnConfirm");
        Entered(nick);
        Assert.Null(GameObject.Find(Root + "RegisterPanel"));
        // The registered nick becomes the default user name remembered for the next log-in.
        Assert.Equal(nick, LoginModel.Instance.GetDefaultUserName());
        // No real name given: MsgId 410 forces the real-name check (no close button), and the play-time notice shows.
        GameFixture.Shown(Root + "RealName/BtnOk");
        Assert.Null(GameObject.Find(Root + "RealName/BtnClose"));
        Assert.Contains("1.5小时", Label(Root + "FangChenMi/Times"));
    }

    [Fact]
    public void RegisterByPhoneNeedsTheTextedCodeAndANickFreeOfLettersAndNotTaken()
    {
        GameFixture.Lobby();
        LogOut();
        // Builds an 11-digit number: "137" plus an 8-digit value from 10000000 upward. Tick
        // remainder 1234567 and seq 2 give "13711234569". Postfix seq++ uses the value before
        // adding one.
        string phone = "137" + (10000000 + System.Environment.TickCount64 % 9000000 + seq++);
        Toast("验证码已发送", () => RegisterNet.Instance.SendSendPhoneCodeReq(new SendPhoneCodeReq { Phone = phone, Type = 1 }));
        // "10000" is a fixed code the test expects to be refused; with it no account is made and
        // the lobby stays absent.
        Toast("验证码错误", () => RegisterController.Instance.DoFastModelPhoneRegister(phone, "10000", Pwd, Pwd));
        Assert.Null(GameObject.Find(Lobby));
        // The right code registers the account, whose nick is the phone number itself and whose
        // phone counts as bound.
        RegisterController.Instance.DoFastModelPhoneRegister(phone, Code(phone), Pwd, Pwd);
        Entered(phone);
        Assert.Equal(phone, UserInfoModel.Instance.UserInfo.PhoneNum);
        Assert.True(UserInfoModel.Instance.BindingPhoneStates);

        LogOut();
        GameFixture.Click(Root + "FastLoginPanel/BtnLogin");
        GameFixture.Click(Root + "LoginPanel/BtnRegister");
        // The test expects a nick with letters to be refused and the letters to be stripped from
        // the input, leaving "张三".
        Type(Root + "RegisterPanel/FastModeNickInputNick", "ab张三");
        Type(Root + "RegisterPanel/FastModeNickInputPwd", Pwd);
        Type(Root + "RegisterPanel/FastModeNickInputPwd2", Pwd);
        Toast("昵称不允许输入英文", () => GameFixture.Click(Root + "RegisterPanel/FastModelBtnConfirm"));
        Assert.Equal("张三", GameFixture.Shown(Root + "RegisterPanel/FastModeNickInputNick").GetComponent<UIInput>().value);
        // The phone account above already uses the phone number as its nick, so reusing it must be
        // refused as taken, with the form still open and no lobby.
        Type(Root + "RegisterPanel/FastModeNickInputNick", phone);
        Toast("该名称已被使用", () => GameFixture.Click(Root + "RegisterPanel/FastModelBtnConfirm"));
        Assert.NotNull(GameObject.Find(Root + "RegisterPanel"));
        Assert.Null(GameObject.Find(Lobby));
    }

    [Fact]
    public void SettingsAreStoredAndNoticesComeFromTheServer()
    {
        GameFixture.Lobby();
        More("Set");
        // Reads the current switches first, so the checks hold whichever way an earlier test left
        // them.
        bool music = SetPanel.GetMusicSwith(), sound = SetPanel.GetSoundSwith();
        GameFixture.Click(Root + "SetPanel/BtnMusic");
        GameFixture.Click(Root + "SetPanel/BtnSound");
        // One click each flips the switches; the stored int is 0 when the switch was on before and
        // 1 when it was off.
        Assert.Equal(music ? 0 : 1, PlayerPrefs.GetInt("musicSwith"));
        Assert.Equal(sound ? 0 : 1, PlayerPrefs.GetInt("soundSwith"));
        // The sound switch also drives NGUI's global sound volume, which goes to 0 or 1 with it.
        Assert.Equal(sound ? 0f : 1f, NGUITools.soundVolume);
        GameFixture.Click(Root + "SetPanel/BtnClose");
        GameFixture.Until(() => GameObject.Find(Root + "SetPanel") == null);
        More("Set");
        Engine.Step();
        // After closing and reopening, the music button must show the stored, flipped state.
        Assert.Equal(!music, GameFixture.Shown(Root + "SetPanel/BtnMusic").GetComponent<ControlButtonOnOff>().m_bon);
        GameFixture.Click(Root + "SetPanel/BtnClose");

        // The first announcement tab shows on opening; Btn2 switches the content and marks its own
        // "current" child as active.
        More("Anno");
        GameFixture.Until(() => Label(Root + "AnnouncementPanel/Content").Contains("欢迎来到捕鱼大厅"));
        GameFixture.Click(Root + "AnnouncementPanel/Btn2");
        GameFixture.Until(() => Label(Root + "AnnouncementPanel/Content").Contains("版本更新"));
        Assert.True(GameFixture.Shown(Root + "AnnouncementPanel/Btn2/current").activeSelf);
    }

    [Fact]
    public void LogOutForgetsTheAccountAndExitAsksFirst()
    {
        string nick = NewAccount();
        // ZhuXiao asks for confirmation first; after confirming, the nick is removed from the
        // remembered user names.
        More("ZhuXiao");
        Click(Box("确定注销当前账号吗").BtnConfirm);
        GameFixture.Shown(Root + "FastLoginPanel");
        GameFixture.Until(() => GameObject.Find(Lobby) == null);
        Assert.DoesNotContain(nick, LoginModel.Instance.GetUserNameList());

        Singleton<LoginController>.Instance.DoNickLogin(nick, Pwd);
        Entered(nick);
        More("Exit");
        // Exit's box offers a way back: BtnBack returns to the log-in panel but keeps the nick in
        // the remembered list.
        Click(Box("也可以马上开始游戏").BtnBack);
        GameFixture.Shown(Root + "FastLoginPanel");
        Assert.Contains(nick, LoginModel.Instance.GetUserNameList());
        // On the log-in screen Esc asks to quit, and confirming quits.
        Engine.PressKey(KeyCode.Escape);
        // The same quit box also appears on the log-in screen, and nothing quits before it is
        // confirmed.
        MessageBox box = Box("确定要退出游戏吗?[-]");
        Assert.False(Engine.QuitRequested);
        Click(box.BtnConfirm);
        Assert.True(Engine.QuitRequested);
        // The quit request is undone once QuitRequested has been checked.
        Application.CancelQuit();
    }

    [Fact]
    public void ProfileChangesAvatarAndTitle()
    {
        NewAccount();
        GameFixture.Click(Lobby + "/SelfInfo");
        // A new account has no title, so the profile shows the no-title text.
        Assert.Equal("暂无称号", Label(Info + "UserTitleText"));
        GameFixture.Click(Info + "BtnChangeAvatar");
        GameFixture.Click(Root + "ChangeAvatar/Normal/Avatar5");
        // Choosing avatar 5 updates the profile sprite, the stored AvatarId and the Choose marker
        // on that avatar.
        GameFixture.Until(() => GameFixture.Shown(Info + "UserAvatar").GetComponent<UISprite>().spriteName == "5");
        Assert.Equal(5, UserInfoModel.Instance.UserInfo.AvatarId);
        Assert.True(GameFixture.Shown(Root + "ChangeAvatar/Normal/Avatar5/Choose").activeSelf);
        GameFixture.Click(Root + "ChangeAvatar/BtnClose");

        GameFixture.Click(Info + "BtnChangeTitle");
        // The first title item's change button is replaced by a use button once the title is worn;
        // TitleId 1 then drives the sprite name "userTitle_1".
        GameFixture.Click(Root + "UserTitle/UserTitleItem(Clone)/BtnChange");
        GameFixture.Until(() => GameObject.Find(Root + "UserTitle/UserTitleItem(Clone)/BtnUse") != null);
        Assert.Equal(1, UserInfoModel.Instance.UserInfo.TitleId);
        Assert.Equal("userTitle_1", GameFixture.Shown(Info + "UserTitleImage").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void VipAvatarsAndTitlesNotOwnedCannotBeChosen()
    {
        NewAccount();
        GameFixture.Click(Lobby + "/SelfInfo");
        GameFixture.Click(Info + "BtnChangeAvatar");
        // VIP avatars need noble rank, so a new account is refused with a box.
        GameFixture.Click(Root + "ChangeAvatar/BtnVIP");
        GameFixture.Click(Root + "ChangeAvatar/VIP/Avatar14");
        Box("只有贵族用户才能使用这些头像");
        // Half a second lets any late reply arrive before checking that the avatar is still the
        // default 1.
        Frames(0.5f);
        Assert.Equal(1, UserInfoModel.Instance.UserInfo.AvatarId);

        GameFixture.Click(Info + "BtnChangeTitle");
        // The limited titles tab shows its item as unavailable (BtnEnabled without BtnChange),
        // with a duration of "3天".
        GameFixture.Click(Root + "UserTitle/BtnLimit");
        GameFixture.Shown(Root + "UserTitle/UserTitleItem(Clone)/BtnEnabled");
        Assert.Null(GameObject.Find(Root + "UserTitle/UserTitleItem(Clone)/BtnChange"));
        Assert.Equal("3天", Label(Root + "UserTitle/UserTitleItem(Clone)/LabelTime"));
    }

    [Fact]
    public void BindPhoneWithTheTextedCode()
    {
        NewAccount();
        GameFixture.Click(Lobby + "/SelfInfo");
        GameFixture.Click(Info + "BtnPhone");
        const string B = Root + "BindingPhonePanel/";
        string phone = "139" + (10000000 + System.Environment.TickCount64 % 9000000 + seq++);
        Type(B + "InputPhoneNum", phone);
        Toast("验证码已发送", () => GameFixture.Click(B + "BtnGetCode"));
        // After the code is sent, the countdown label shows the resend wait.
        Assert.Contains("秒后重新发送", Label(B + "TextTimes"));
        Type(B + "InputCode", Code(phone));
        GameFixture.Click(B + "BtnBinding");
        GameFixture.Until(() => GameObject.Find(Root + "BindingPhonePanel") == null);
        Assert.Equal(phone, UserInfoModel.Instance.UserInfo.PhoneNum);
        // Once a phone is bound, the profile no longer offers the bind button.
        GameFixture.Until(() => GameObject.Find(Info + "BtnPhone") == null);
    }

    [Fact]
    public void BindingChecksNumberAndCodeAndTakesMailWhenTheServerAsksForIt()
    {
        NewAccount();
        const string B = Root + "BindingPhonePanel/";
        GameFixture.Click(Lobby + "/SelfInfo");
        GameFixture.Click(Info + "BtnPhone");
        // Ten digits are refused before any request is sent.
        Type(B + "InputPhoneNum", "1390000000");
        Toast("请输入11位手机号", () => GameFixture.Click(B + "BtnGetCode"));
        Type(B + "InputPhoneNum", "13900000000");
        // A four-character code is refused locally; Code always gives five digits.
        Type(B + "InputCode", "1234");
        Toast("请输入5位验证码", () => GameFixture.Click(B + "BtnBinding"));
        // A well-formed code, but one made for a different number, 13900000001 (Code gives
        // "72098"), so the binding must fail.
        Type(B + "InputCode", Code("13900000001"));
        Toast("验证码错误", () => GameFixture.Click(B + "BtnBinding"));
        // After the failed binding the phone number stays empty.
        Assert.Equal("", UserInfoModel.Instance.UserInfo.PhoneNum);
        GameFixture.Click(B + "BtnClose");

        // BindTypeRep.Type 1 (no channel here sends it) makes the same panel bind a mail address.
        BindingPhoneController.Instance.isYouXiang = true;
        try
        {
            // The panel must be fully gone before reopening, so that the reopened panel reads
            // isYouXiang and switches its label and checks to mail.
            GameFixture.Until(() => GameObject.Find(Root + "BindingPhonePanel") == null);
            GameFixture.Click(Info + "BtnPhone");
            Assert.Equal("邮箱号:", Label(B + "PhoneOrMail"));
            string mail = Unique("p") + "@example.com";
            // An address without a dot after the @ is refused as badly formed.
            Type(B + "InputPhoneNum", "p@mail");
            Toast("邮件格式不正确", () => GameFixture.Click(B + "BtnGetCode"));
            Type(B + "InputPhoneNum", mail);
            Toast("验证码已发送", () => GameFixture.Click(B + "BtnGetCode"));
            Type(B + "InputCode", Code(mail));
            GameFixture.Click(B + "BtnBinding");
            GameFixture.Until(() => GameObject.Find(Root + "BindingPhonePanel") == null);
        }
        finally
        {
            // The controller is one shared instance, so the flag is reset even when a check fails;
            // otherwise later tests would see the mail form.
            BindingPhoneController.Instance.isYouXiang = false;
        }
    }

    [Fact]
    public void ForcedRealNameCheckRefusesNoSuchBirthDateAndVerifiesTheAccount()
    {
        GameFixture.Lobby();
        LogOut();
        // The full form with NoDate passes the id format but is refused, so no account is entered.
        Toast("身份信息有误", () => RegisterController.Instance.DoComplexModelNickRegister(Unique("玩家"), Pwd, Pwd, "张三", NoDate));
        Assert.Null(GameObject.Find(Lobby));
        string nick = Unique("新人");
        RegisterController.Instance.DoFastModelNickRegister(nick, Pwd, Pwd);
        Entered(nick);
        const string R = Root + "RealName/";
        Type(R + "InputRealName", "张三");
        // Replaces the last character of Adult with "0", which the form refuses as a wrong id
        // number before anything is sent.
        Type(R + "InputIdCardNum", Adult.Substring(0, 17) + "0");
        Toast("请输入正确的身份证号", () => GameFixture.Click(R + "BtnOk"));
        // NoDate passes the form's own check, so this refusal comes back from the request, and the
        // forced panel stays open.
        Type(R + "InputIdCardNum", NoDate);
        Toast("身份信息有误", () => GameFixture.Click(R + "BtnOk"));
        Assert.NotNull(GameObject.Find(R + "BtnOk"));
        // Returning to the lobby removes the real-name panel; the next log-in of the unverified
        // account must raise it again.
        GameFixture.Lobby();
        Assert.Null(GameObject.Find(Root + "RealName"));
        LogOut();
        Singleton<LoginController>.Instance.DoNickLogin(nick, Pwd);
        Entered(nick);
        Type(R + "InputRealName", "张三");
        Type(R + "InputIdCardNum", Adult);
        GameFixture.Click(R + "BtnOk");
        GameFixture.Until(() => GameObject.Find(Root + "RealName") == null && GameObject.Find(Root + "FangChenMi") == null);
        // The test expects 2 as the verified value of ShiMingRenZheng, after which the profile
        // shows the finished state instead of the not-verified one.
        Assert.Equal(2, UserInfoModel.Instance.UserInfo.ShiMingRenZheng);
        GameFixture.Click(Lobby + "/SelfInfo");
        GameFixture.Shown(Info + "RealName/StateFinish");
        Assert.Null(GameObject.Find(Info + "RealName/StateNot"));
    }

    [Fact]
    public void AccountLoginsWithoutRealNameAreAskedAgainAndMinorsGetThePlayTimeNotice()
    {
        GameFixture.Lobby();
        LogOut();
        string nick = Unique("新人");
        // A nick-only registration gives no real name, so logging in again must bring back the
        // forced check without a close button.
        RegisterController.Instance.DoFastModelNickRegister(nick, Pwd, Pwd);
        Entered(nick);
        GameFixture.Lobby();
        LogOut();
        Singleton<LoginController>.Instance.DoNickLogin(nick, Pwd);
        Entered(nick);
        GameFixture.Shown(Root + "RealName/BtnOk");
        Assert.Null(GameObject.Find(Root + "RealName/BtnClose"));

        NewAccount(Adult);
        Assert.Null(GameObject.Find(Root + "RealName"));
        Assert.Null(GameObject.Find(Root + "FangChenMi"));
        // A verified account with Minor's id gets the play-time notice but no real-name panel.
        NewAccount(Minor);
        Assert.Null(GameObject.Find(Root + "RealName"));
        Assert.Contains("1.5小时", Label(Root + "FangChenMi/Times"));
        // Approving the notice opens the real-name panel with a close button, so here it is not
        // forced.
        GameFixture.Click(Root + "FangChenMi/BtnApprove");
        GameFixture.Shown(Root + "RealName/BtnClose");
    }

    [Fact]
    public void VipPanelShowsTheNextLevelAndEachLevelsPrivileges()
    {
        GameFixture.Lobby();
        GameFixture.Click(Menu + "VIP/Icon");
        const string V = Root + "VIPPanel/";
        // A new player is below level 1, so the panel shows level 1 as the next: 6 to pay and
        // progress 0/6.
        Assert.Equal("贵族1", Label(V + "NormalText/Viplevel"));
        Assert.Equal("6", Label(V + "NormalText/Money"));
        Assert.Equal("0/6", Label(V + "ProgressText"));
        Assert.Equal("贵族1特权", Label(V + "VipItem/VIPLevel"));
        // Reads only active description rows, joining each name label with its value label, markup
        // included.
        string[] Privileges() => GameObject.Find(V + "SecondPanel").GetComponentsInChildren<VIPDescItem>().Where(d => d.gameObject.activeInHierarchy).Select(d => d.VipDesc.text + d.VIpDescData.text).ToArray();
        Assert.Equal(new[] { "[00a55a]救济金加成[-]20%", "[f541a3]每日幸运抽奖[-]1次" }, Privileges());
        // BtnRight pages to the next level's privileges; level 2 adds room chat.
        GameFixture.Click(V + "BtnRight");
        Assert.Equal("贵族2特权", Label(V + "VipItem/VIPLevel"));
        Assert.Contains("[227ce1]开启[-]房间聊天", Privileges());
        GameFixture.Click(V + "VipItem");
        GameFixture.Shown(V + "ScrollViewSpringPanel");
        VIPPanel1 panel = GameObject.Find(Root + "VIPPanel").GetComponent<VIPPanel1>();
        // Clicking the item opens the full list; its active siblings must be exactly levels 1 to
        // 10 in order.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => "贵族" + i + "特权"), panel.vipItem.transform.parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.Find("VIPLevel").GetComponent<UILabel>().text));
    }

    [Fact]
    public void VipGiftsAreRefusedBelowVip1()
    {
        GameFixture.Lobby();
        long gold = UserInfoModel.Instance.UserInfo.Money1;
        int replies = 0;
        // Counts queue-window events, used here as a sign that both requests have been answered.
        Callback_GameLogic_Handle counted = o => replies++;
        MessageCenter.Instance.AddEventListener(eGameLogicEventType.QueueWindowEvent, counted);
        try
        {
            Singleton<VIPNet>.Instance.SendGetVipFreeGoldReqId();
            Singleton<VIPNet>.Instance.SendVipDailyRewardListReq();
            // Both requests must be answered before checking that nothing was given.
            GameFixture.Until(() => replies == 2);
        }
        finally
        {
            // Removed in finally so the counter never stays registered on the shared MessageCenter
            // after this test.
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.QueueWindowEvent, counted);
        }
        // No congratulation box, no gift panel and unchanged gold show that both gifts were
        // refused.
        Assert.DoesNotContain(Object.FindObjectsOfType<MessageBox>(), b => b.labelContent.GetComponent<UILabel>().text.Contains("恭喜获得"));
        Assert.Null(GameObject.Find(Root + "OpenGift"));
        Assert.Equal(gold, UserInfoModel.Instance.UserInfo.Money1);
    }
}
