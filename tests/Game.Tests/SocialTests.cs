/*
 * Drives the running game client through its UI to test social features end to end. Each test
 * clicks panels found by hierarchy path under one root, polls model state or shown objects with
 * GameFixture.Until, and checks money fields, labels and toasts. Peer objects play other players:
 * they send protocol requests and wait for replies, so the client deals with a real applicant,
 * chat partner, guild member or inviter. NewPlayer gives most tests a fresh guest whose once-only
 * rewards are unclaimed, and NoToasts clears old toasts before a step whose toast is checked. The
 * tests share the "game" collection, so they do not run in parallel, and they share statics such
 * as the login counter and the panels' remembered tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Msg;
using SOLMEREN.Common.View;
using SOLMEREN.Friend;
using SOLMEREN.Lib;
using SOLMEREN.Mail;
using SOLMEREN.UserInfo;
using UnityEngine;
using Xunit;

/// <summary>Jobs 43-48: mail, friends, chat, guild, share/invite and the YY channel.</summary>
[Collection("game")]
public class SocialTests
{
    /// <summary>
    /// Path prefix of the UI root under which every panel looked up here lives.
    /// </summary>
    const string Panels = "UI Root/Resolution/";

    /// <summary>
    /// Counts guests made by this process; with the process id it keeps each NewPlayer login name
    /// distinct.
    /// </summary>
    static int players;

    /// <summary>
    /// Logs out and in as a new guest, so that once-only rewards (welcome mail, codes, invites) are still there; waits until
    /// the new player's activities have come.
    /// </summary>
    internal static void NewPlayer()
    {
        GameFixture.Lobby();
        int old = UserInfoModel.Instance.Id;
        // The wait after login checks that this object has left the map, proving the map was
        // refilled for the new account and does not still hold the old one.
        SOLMEREN.Activity.ActivityBaseModel m = SOLMEREN.Activity.ActivityBaseModel.Instance, act = m.activityModelMap.Values.FirstOrDefault();
        // Logging out returns to the fast-login panel; the next two waits make sure the lobby is
        // gone and that panel is up before logging in again.
        SOLMEREN.ManagerRoot.Instance.DoLogout(null);
        GameFixture.Until(() => Engine.Find(Panels + "LobbyPanel") == null);
        GameFixture.Shown(Panels + "FastLoginPanel");
        // Example: the first call in process 1234 logs in as social1234x1, since the pre-increment
        // starts the counter at 1.
        string name = "social" + Environment.ProcessId + "x" + ++players;
        SOLMEREN.Login.LoginController.Instance.DoLogin(name, name, SOLMEREN.Login.LoginModel.LoginTypeGuest);
        // Login counts as done only when the lobby is back, the id has changed and the nick has
        // the guest form: a fixed prefix followed by the id.
        GameFixture.Until(() => Engine.Find(Panels + "LobbyPanel") != null && UserInfoModel.Instance.Id != old && UserInfoModel.Instance.UserInfo.Nick == "游客" + UserInfoModel.Instance.Id);
        // Activities are ready when the map has new entries, the config count equals needWaitNum
        // and at least that many collections have come.
        GameFixture.Until(() => m.activityModelMap.Count > 0 && !m.activityModelMap.ContainsValue(act) && m.configMap.Count == m.needWaitNum && m.currentCollectionNum >= m.needWaitNum);
        GameFixture.Lobby();
    }

    static long Gold
    {
        get { return UserInfoModel.Instance.UserInfo.Money1; }
    }

    /// <summary>
    /// Destroys every shown toast and steps one frame so the destruction takes effect; a later
    /// GameFixture.Toast check then sees only toasts raised after this call.
    /// </summary>
    static void NoToasts()
    {
        foreach (MessageToast t in UnityEngine.Object.FindObjectsOfType<MessageToast>())
        {
            UnityEngine.Object.Destroy(t.gameObject);
        }
        Engine.Step();
    }

    [Fact]
    public void MailAttachmentIsClaimedOnceThenTheMailIsDeleted()
    {
        // A fresh player is needed because the welcome mail and its attachment are given only
        // once.
        NewPlayer();
        GameFixture.Click(Panels + "LobbyPanel/functionMenu/Mail/Icon");
        string m = Panels + "MailPanel/";
        GameFixture.Until(() => GameFixture.Text(m + "contentMailTitle") == "欢迎");
        // The mail time label uses year-month-day without leading zeros and must match today for a
        // fresh mail.
        Assert.Equal(DateTime.Today.ToString("yyyy-M-d"), GameFixture.Text(m + "mTime"));
        // Kept so the test can claim this mail again directly and later check that it was deleted.
        int id = MailModel.Instance.mailListDic.Values.First(x => x.Title == "欢迎").MailId;
        long gold = Gold;
        GameFixture.Click(m + "singleBtnSp/BtnGetOne-1");
        GameFixture.Until(() => Gold == gold + 10000 && GameObject.Find(Panels + "OpenGift") != null);
        // The reward box flies its items for 1.3 s, then runs its callback, which the mail hands none.
        string printed = GameFixture.ErrorsOf(() =>
        {
            GameFixture.Click(Panels + "OpenGift/ButtonSubmit");
            float closed = Time.time;
            // Waiting past 2 s covers the 1.3 s fly time, so the callback runs inside ErrorsOf,
            // where anything it logs is captured.
            GameFixture.Until(() => Time.time > closed + 2f && GameObject.Find(Panels + "OpenGift") == null);
        });
        Assert.DoesNotContain("Exception", printed);
        GameFixture.Shown(m + "singleBtnSp/BtnGetOne-2");
        NoToasts();
        // Claiming again straight through the net layer, bypassing the changed button, must be
        // refused with a toast.
        MailNet.Instance.Send_GetMailAttachmentReq(new GetMailAttachmentReq { MailId = id });
        GameFixture.Until(() => GameFixture.Toast("没有可领取的邮件"));
        GameFixture.Click(m + "singleBtnSp/BtnGetOne-2");
        // Captures the current notice mail so that the wait after closing can spot a newly listed
        // notice, a sign the list was reloaded.
        MailInfo notice = MailModel.Instance.mailListDic.Values.First(x => x.Title == "公告");
        GameFixture.Click(m + "closeBtn");
        GameFixture.Until(() => MailModel.Instance.mailListDic.Values.Any(x => x.Title == "公告" && x != notice));
        Assert.False(MailModel.Instance.mailListDic.ContainsKey(id));
        // Gold shows a single 10000 reward, so the second claim paid nothing.
        Assert.Equal(gold + 10000, Gold);
    }

    static FriendItem Row(string nick)
    {
        // Returns null when the panel or the row is missing, which lets Until loops poll it.
        return GameObject.Find(Panels + "FriendPanel")?.GetComponentsInChildren<FriendItem>().FirstOrDefault(f => f.txtNick.text == nick);
    }

    /// <summary>Makes the peer a friend as a user does: it applies, the friend panel's request tab shows it, the user agrees.</summary>
    static void Befriend(Peer peer)
    {
        // The peer applies to the current player and waits for the server's answer before the UI
        // is used.
        peer.Send(PCK.FriendsActionReqId, new FriendsActionReq { Type = FriendsAction.FriendsAction_Add, TargetUserID = UserInfoModel.Instance.Id });
        peer.Wait<FriendsActionRep>(PCK.FriendsActionRepId);
        GameFixture.Lobby();
        GameFixture.Click(Panels + "LobbyPanel/functionMenu/Friend/Icon");
        // The panel picks its friend tab 0.1 s after it opens (its Show lays out the tabs); the static FriendPanel.curType
        // may still name the tab of a panel closed without its close button (a re-login clears all panels).
        FriendPanel panel = GameFixture.Shown(Panels + "FriendPanel").GetComponent<FriendPanel>();
        GameFixture.Until(() => panel.arrMenuPos?.Count > 0 && FriendPanel.curType == FriendType.friend);
        GameFixture.Click(Panels + "FriendPanel/btnRequest");
        FriendItem row = null;
        // The assignment inside the lambda keeps the last matching row for the click below.
        GameFixture.Until(() => (row = Row(peer.Nick)) != null && row.btnAgree.activeInHierarchy);
        Engine.Step();
        Commands.Click(row.btnAgree);
        // The test waits for a type 2 report naming the current player as the actor, which it
        // treats as the acceptance.
        peer.Wait<FriendsAnswerReport>(PCK.FriendsAnswerReportId, r => r.Type == 2 && r.ActionUserId == UserInfoModel.Instance.Id);
        GameFixture.Until(() => FriendAndChatModel.Instance.dicFriend.ContainsKey(peer.Id));
    }

    [Fact]
    public void FriendRequestIsAcceptedThenTheFriendRemoved()
    {
        NewPlayer();
        // The using block disposes the peer at the end, even when an assertion fails.
        using (Peer peer = new Peer())
        {
            Befriend(peer);
            GameFixture.Click(Panels + "FriendPanel/btnFriend");
            FriendItem row = null;
            // The row is awaited on the friend tab with its online label shown, since the peer is
            // still connected.
            GameFixture.Until(() => (row = Row(peer.Nick)) != null && row.txtOnLine.gameObject.activeInHierarchy);
            Assert.Equal(FriendType.friend, FriendPanel.curType);
            Assert.Contains("(1/", GameFixture.Text(Panels + "FriendPanel/friendNum"));
            NoToasts();
            // Sends a passFriends action straight to the server for a peer already accepted; the
            // server answers with the toast checked next.
            FriendAndChatNet.Instance.Send_FriendsActionReq(new FriendsActionReq { Type = (int)FriendActionType.passFriends, TargetUserID = peer.Id });
            GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
            Engine.Step();
            // Selecting the row makes it the target of the delete button.
            Commands.Click(row.gameObject);
            GameFixture.Click(Panels + "FriendPanel/btnDel");
            MessageBox box = null;
            GameFixture.Until(() => (box = UnityEngine.Object.FindObjectsOfType<MessageBox>().FirstOrDefault()) != null);
            Engine.Step();
            Commands.Click(box.BtnConfirm);
            // The peer is told with a type 4 report, and the client must then drop the peer from
            // its map and the row from the list.
            peer.Wait<FriendsAnswerReport>(PCK.FriendsAnswerReportId, r => r.Type == 4);
            GameFixture.Until(() => !FriendAndChatModel.Instance.dicFriend.ContainsKey(peer.Id) && Row(peer.Nick) == null);
        }
    }

    static bool Said(string text)
    {
        // False while the chat panel is absent; otherwise true when any item shows the text as
        // either side's message.
        return GameObject.Find(Panels + "ChatPanel")?.GetComponentsInChildren<ChatItem>().Any(c => c.mySelfMsgLabel.text == text || c.friendMsgLabel.text == text) == true;
    }

    [Fact]
    public void PrivateChatReachesTheFriendAndBack()
    {
        NewPlayer();
        using (Peer peer = new Peer())
        {
            Befriend(peer);
            GameFixture.Click(Panels + "FriendPanel/btnFriend");
            FriendItem row = null;
            GameFixture.Until(() => (row = Row(peer.Nick)) != null);
            Engine.Step();
            Commands.Click(row.gameObject);
            GameFixture.Click(Panels + "FriendPanel/btnChat");
            // A message of only spaces is refused with a toast; the peer's first chat received
            // below must therefore be the real one.
            GameFixture.Shown(Panels + "ChatPanel/inputMsg").GetComponent<UIInput>().value = "  ";
            NoToasts();
            GameFixture.Click(Panels + "ChatPanel/btnSubmit");
            GameFixture.Until(() => GameFixture.Toast("请输入聊天内容"));
            GameFixture.Shown(Panels + "ChatPanel/inputMsg").GetComponent<UIInput>().value = "你好";
            GameFixture.Click(Panels + "ChatPanel/btnSubmit");
            Assert.Equal("你好", peer.Wait<ChatPersonalRep>(PCK.ChatPersonalRepId).ChatMsg);
            GameFixture.Until(() => Said("你好"));
            // The peer replies with the client's id as receiver, and the reply must show in the
            // open chat panel.
            peer.Send(PCK.ChatPersonalReqId, new ChatPersonalReq { UserID = UserInfoModel.Instance.Id, ChatMsg = "收到" });
            GameFixture.Until(() => Said("收到"));
            GameFixture.Click(Panels + "ChatPanel/btnClose");
        }
    }

    [Fact]
    public void ChatButtonOpensCustomerService()
    {
        // No fresh player is needed, since the service tab depends on no account state.
        GameFixture.Lobby();
        GameFixture.Click(Panels + "LobbyPanel/functionMenu/Chat/Icon");
        GameFixture.Shown(Panels + "ChatPanel/KeFuObj");
        Assert.Equal(ChatType.service, ChatPanel.curType);
        Assert.Null(GameObject.Find(Panels + "ChatPanel/ChatInputObj"));
        Assert.Equal("400-800-6688", GameFixture.Text(Panels + "ChatPanel/PhoneNumLabel"));
        NoToasts();
        // Clicking the phone entry copies the shown number to the system clipboard and raises a
        // toast.
        GameFixture.Click(Panels + "ChatPanel/PhoneKeFuObj");
        GameFixture.Until(() => GameFixture.Toast("已复制客服电话到粘贴板"));
        Assert.Equal("400-800-6688", GUIUtility.systemCopyBuffer);
        GameFixture.Click(Panels + "ChatPanel/btnClose");
        GameFixture.Until(() => GameObject.Find(Panels + "ChatPanel") == null);
    }

    static void ConfirmBox()
    {
        MessageBox box = null;
        // Polls for the first MessageBox, then steps one frame before clicking its confirm button.
        GameFixture.Until(() => (box = UnityEngine.Object.FindObjectsOfType<MessageBox>().FirstOrDefault()) != null);
        Engine.Step();
        Commands.Click(box.BtnConfirm);
    }

    [Fact]
    public void GuildIsCreatedJoinedAndDissolved()
    {
        NewPlayer();
        using (Peer rival = new Peer())
        using (Peer member = new Peer())
        {
            // Names are built from ids so they differ per player; the rival takes its name first
            // so the client's attempt to use it fails.
            string taken = "公会" + rival.Id, mine = "公会" + UserInfoModel.Instance.Id;
            rival.Send(PCK.GuildCreateReqId, new GuildCreateReq { GuildName = taken });
            Assert.Equal(1, rival.Wait<GuildCreateRep>(PCK.GuildCreateRepId).Tag);
            GameFixture.Click(Panels + "LobbyPanel/functionMenu/BtnGuild");
            GameFixture.Click(Panels + "GuildSelecter/BtnCreate");
            string create = Panels + "GuildCreatePanel/";
            Assert.Equal("10", GameFixture.Text(create + "CostNum"));
            GameFixture.Shown(create + "InputGuildName").GetComponent<UIInput>().value = taken;
            NoToasts();
            GameFixture.Click(create + "BtnCreate");
            GameFixture.Until(() => GameFixture.Toast("该名称已被使用"));
            // Read after the failed attempt, so only the successful creation's cost of 10 is
            // counted.
            long diamonds = UserInfoModel.Instance.UserInfo.Money2;
            GameFixture.Shown(create + "InputGuildName").GetComponent<UIInput>().value = mine;
            GameFixture.Click(create + "BtnCreate");
            string info = Panels + "GuildPanel/ContentInfo/";
            GameFixture.Until(() => GameObject.Find(info + "ContentInfoGuildName")?.GetComponent<UILabel>().text == mine);
            GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Money2 == diamonds - 10);
            Assert.Equal("1/15", GameFixture.Text(info + "ContentInfoMemberCount"));
            Assert.Null(GameObject.Find(Panels + "GuildSelecter"));

            // The second peer applies to the guild using the id the client has just received.
            member.Send(PCK.GuildApplyReqId, new GuildApplyReq { GuildId = SOLMEREN.Guild.GuildModel.Instance.guildInfoRep.GuildId });
            member.Wait<GuildApplyRep>(PCK.GuildApplyRepId);
            GameFixture.Click(info + "ContentInfoBtnApplyList");
            GameObject row = null;
            // The row is found by its nick label; the row object is two levels above the label,
            // and its BtnAgree child accepts.
            GameFixture.Until(() => (row = GameObject.Find(Panels + "GuildApplyList")?.GetComponentsInChildren<UILabel>().FirstOrDefault(l => l.text == member.Nick)?.transform.parent.parent.gameObject) != null);
            Engine.Step();
            Commands.Click(row.transform.Find("BtnAgree").gameObject);
            GameFixture.Until(() => GameObject.Find(info + "ContentInfoMemberCount")?.GetComponent<UILabel>().text == "2/15");

            GameFixture.Click(info + "ContentInfoBtnAllEnd");
            ConfirmBox();
            // Dissolving closes the panel and resets the model's guild id to 0.
            GameFixture.Until(() => GameObject.Find(Panels + "GuildPanel") == null && SOLMEREN.Guild.GuildModel.Instance.guildInfoRep.GuildId == 0);
        }
    }

    [Fact]
    public void InviteCodeOfAFriendGivesTheRedPacketOnce()
    {
        NewPlayer();
        using (Peer inviter = new Peer())
        {
            GameFixture.Click(Panels + "LobbyPanel/functionMenu/HongBaoShare");
            string h = Panels + "HongBaoShare/";
            // The player's own invite code is its user id.
            Assert.Equal(UserInfoModel.Instance.Id.ToString(), GameFixture.Text(h + "Lbl_Myhonbaoworld"));
            GameFixture.Click(h + "Btn_InputHongBaoWord");
            UIInput input = GameFixture.Shown(h + "Input_InputHongbaoWord").GetComponent<UIInput>();
            // Each wrong code gets its own toast: a non-numeric word and the player's own id.
            foreach (var (code, error) in new[] { ("红包", "请输入正确的红包口令"), (UserInfoModel.Instance.Id.ToString(), "兑换码无效") })
            {
                NoToasts();
                input.value = code;
                GameFixture.Click(h + "Btn_GetReward");
                GameFixture.Until(() => GameFixture.Toast(error));
            }
            // A friend's id, here the inviter's, pays 5000 gold and 500 of Money4 and opens the
            // reward box.
            long gold = Gold, tickets = UserInfoModel.Instance.UserInfo.Money4;
            input.value = inviter.Id.ToString();
            GameFixture.Click(h + "Btn_GetReward");
            GameFixture.Until(() => Gold == gold + 5000 && UserInfoModel.Instance.UserInfo.Money4 == tickets + 500 && GameObject.Find(Panels + "OpenGift") != null);
            inviter.Wait<ShareUpdate>(PCK.ShareUpdateId);
            inviter.Send(PCK.ShareStatusReqId, new ShareStatusReq());
            // The inviter's status lists exactly one invited user, and it is this player.
            Assert.Equal(UserInfoModel.Instance.UserInfo.Nick, inviter.Wait<ShareStatusRep>(PCK.ShareStatusRepId).UserInfo.Single().NickName);
            NoToasts();
            // A second claim with the same code still in the input gives a toast and no more gold.
            GameFixture.Click(h + "Btn_GetReward");
            GameFixture.Until(() => GameFixture.Toast("奖励已领取"));
            Assert.Equal(gold + 5000, Gold);
            GameFixture.Click(h + "Btn_Close");
        }
    }

    [Fact]
    public void YYChannelShowsItsPromotionsAndTheNewbieGift()
    {
        GameFixture.Lobby();
        Assert.Null(GameObject.Find(Panels + "LobbyPanel/functionMenu/YYLobby"));
        // The channel preference only takes effect at the next login, which is why NewPlayer
        // follows it.
        PlayerPrefs.SetInt("defaultCpsid", SOLMEREN.YY.YYModel.YYCpsId);
        try
        {
            NewPlayer();
            GameFixture.Click(Panels + "LobbyPanel/functionMenu/YYLobby/Icon");
            string yy = Panels + "YYLobbyPanel/";
            // The panel opens on the tab shown last (static YYPanel.lastType): pick the newbie tab.
            GameFixture.Click(yy + "LeftScroll/LeftBtn1");
            GameFixture.Shown(yy + "contentType1/NewBtn1");
            Assert.Contains("金币", GameFixture.Text(yy + "contentType1/NewIcon1/Name"));
            long gold = Gold;
            GameFixture.Click(yy + "contentType1/NewBtn1");
            GameFixture.Until(() => Gold == gold + 10000 && GameObject.Find(Panels + "OpenGift") != null);
            GameFixture.Shown(yy + "contentType1/NewBtn2");
            NoToasts();
            SOLMEREN.YY.YYNet.Instance.GetYYNewPlayerRewardReq();
            GameFixture.Until(() => GameFixture.Toast("奖励已领取"));
            GameFixture.Click(yy + "LeftScroll/LeftBtn2");
            SOLMEREN.YY.YYItem[] days = null;
            // The lambda reloads days on every call, so after the tab is rebuilt it is reevaluated
            // instead of reading stale rows.
            Func<bool> listed = () => (days = GameObject.Find(Panels + "YYLobbyPanel").GetComponentsInChildren<SOLMEREN.YY.YYItem>().Where(i => i.gameObject.activeInHierarchy).ToArray()).Length == 3;
            GameFixture.Until(listed);
            // Day one can be claimed and day two is grayed.
            Assert.True(days[0].getBtn.activeSelf && days[1].grayBtn.activeSelf);
            gold = Gold;
            Engine.Step();
            Commands.Click(days[0].getBtn);
            GameFixture.Until(() => Gold == gold + 2000);
            // The rows are rebuilt after the claim, so they are read again until the first one
            // shows as already claimed.
            GameFixture.Until(() => listed() && days[0].alreBtn.activeSelf);
            NoToasts();
            Engine.Step();
            Commands.Click(days[1].grayBtn);
            GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
        }
        finally
        {
            PlayerPrefs.DeleteKey("defaultCpsid");
            // Removing the preference and logging in again leaves a default-channel player for
            // later tests.
            NewPlayer();
        }
        Assert.Null(GameObject.Find(Panels + "LobbyPanel/functionMenu/YYLobby"));
    }

    [Fact]
    public void GuildMallSellsACellAndTheTaskPageListsTodaysTasks()
    {
        NewPlayer();
        GameFixture.Click(Panels + "LobbyPanel/functionMenu/BtnGuild");
        GameFixture.Click(Panels + "GuildSelecter/BtnCreate");
        GameFixture.Shown(Panels + "GuildCreatePanel/InputGuildName").GetComponent<UIInput>().value = "商会" + UserInfoModel.Instance.Id;
        GameFixture.Click(Panels + "GuildCreatePanel/BtnCreate");
        GameFixture.Click(Panels + "GuildPanel/BtnChooseMall");
        // Mall cells are clones of one template found by their clone name; each call reads the
        // current ones.
        Func<GameObject[]> cells = () => GameObject.Find(Panels + "GuildPanel").GetComponentsInChildren<Transform>().Where(t => t.name == "ContentMallItem(Clone)").Select(t => t.gameObject).ToArray();
        GameFixture.Until(() => cells().Length == 4);
        GameObject cell = cells()[0];
        long gold = Gold, price = long.Parse(cell.transform.Find("Price").GetComponent<UILabel>().text);
        Engine.Step();
        Commands.Click(cell.transform.Find("BtnBuy").gameObject);
        // Buying takes the price in gold, keeps the mall open and removes the bought cell, so 4
        // cells become 3.
        GameFixture.Until(() => Gold == gold - price && GameObject.Find(Panels + "GuildPanel/ContentMall") != null && cells().Length == 3);
        GameFixture.Click(Panels + "GuildPanel/BtnChooseTask");
        GameFixture.Until(() => GameObject.Find(Panels + "GuildPanel/ContentTask/WeekReward3/txtCount")?.GetComponent<UILabel>().text == "600");
        Assert.Equal("0", GameFixture.Text(Panels + "GuildPanel/ContentTask/GongXian"));
        GameFixture.Click(Panels + "GuildPanel/BtnChooseInfo");
        // Dissolves the guild from the info tab so the player ends the test in no guild.
        GameFixture.Click(Panels + "GuildPanel/ContentInfo/ContentInfoBtnAllEnd");
        ConfirmBox();
        GameFixture.Until(() => GameObject.Find(Panels + "GuildPanel") == null);
    }
}
