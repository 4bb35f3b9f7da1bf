/*
 * Drives the running client through its bag, shop, top-up, exchange, relief gold, cannon multiple
 * unlock and cannon skin and wing screens by clicking UI paths and waiting on model state, then
 * checks balances, item counts and shown texts against what the server sends back. The helpers
 * build on each other: OpenBag and OpenMall reach a screen, Cell finds a bag item by the Cfg_Item
 * attached to its icon, and Give, Buy and Confirm drive the dialogs. FreshBag waits for a new bag
 * reply, so a "nothing changed" assertion is not read from stale data. Tests that need known
 * starting balances switch to a named fresh guest with NewPlayer and go back through OwnPlayer in
 * a finally block, so later tests in the shared "game" collection find the fixture's account
 * again.
 */
using System.Linq;
using Msg;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN;
using SOLMEREN.ExchangeGift;
using SOLMEREN.Forge;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.JiuJiJin;
using SOLMEREN.Login;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using UnityEngine;
using Xunit;

/// <summary>Jobs 8-14: bag, shop, top-up, exchange, cannon multiples, skins and wings, relief gold.</summary>
[Collection("game")]
public class ItemsTests
{
    /// <summary>
    /// Prefix of every panel path used here; each suffix starts with the panel name and is appended
    /// directly.
    /// </summary>
    const string Ui = "UI Root/Resolution/";

    /// <summary>
    /// Read on every use, so after a logout or a server reply it reflects whichever account and
    /// balances the client holds now.
    /// </summary>
    static UserInfoRep Me
    {
        get { return UserInfoModel.Instance.UserInfo; }
    }

    /// <summary>
    /// Reads the client's cached bag, not the server. Where an unchanged count must be proven, call
    /// FreshBag first.
    /// </summary>
    static int Count(int item)
    {
        return UserItemsModel.Instance.GetCountById(item);
    }

    static void OpenBag()
    {
        GameFixture.Lobby();
        GameFixture.Click(Ui + "LobbyPanel/functionMenu/Bag/Icon");
    }

    /// <summary>
    /// The path of the bag cell's icon that UserInfoPanel.ShowBag filled with the item: the cells share one name, the
    /// n-th is "BagItem(Clone)#n".
    /// </summary>
    static string Cell(int item)
    {
        string icon = null;
        // Tries cells #1 to #50 and takes the first whose icon carries a Cfg_Item with this ID.
        // The assignment inside the predicate keeps the path, and Until retries until the bag has
        // been filled. An item past the 50th cell is not found.
        GameFixture.Until(() => (icon = Enumerable.Range(1, 50).Select(n => Ui + "UserInfoPanel/BagItem(Clone)#" + n + "/Icon")
            .FirstOrDefault(p => Engine.Find(p) is GameObject g && GameObjectData.Get(g).GetValue() is Cfg_Item c && c.ID == item)) != null);
        return icon;
    }

    /// <summary>
    /// Looks the panel up again on every retry, so list entries that appear after the panel opens
    /// are still found. The predicate picks one child component of type T.
    /// </summary>
    static T Shown<T>(string panel, System.Func<T, bool> which) where T : Component
    {
        T found = null;
        GameFixture.Until(() => (found = GameFixture.Shown(Ui + panel).GetComponentsInChildren<T>().FirstOrDefault(which)) != null);
        return found;
    }

    static void Toasted(string text)
    {
        // Any toast on screen whose label contains the text counts, so an older toast with the
        // same words also satisfies it.
        GameFixture.Until(() => Object.FindObjectsOfType<MessageToast>().Any(t => t.labelContent.GetComponent<UILabel>().text.Contains(text)));
    }

    static MessageBox Box(string text)
    {
        MessageBox box = null;
        GameFixture.Until(() => (box = Object.FindObjectsOfType<MessageBox>().FirstOrDefault(b => b.labelContent.GetComponent<UILabel>().text.Contains(text))) != null);
        return box;
    }

    /// <summary>Clicks the confirm button of the message box that says text.</summary>
    static void Confirm(string text)
    {
        MessageBox box = Box(text);
        // The box gets its confirm handler after it shows. A click before onClick is set would do
        // nothing, so this waits for the handler first.
        GameFixture.Until(() => UIEventListener.Get(box.BtnConfirm).onClick != null);
        Commands.Click(box.BtnConfirm);
    }

    static void Give(int item, string nick)
    {
        GameFixture.Click(Cell(item));
        GameFixture.Click(Ui + "ItemInfo/BtnSong");
        // Commands.Run takes this by reference; the value it sets is not read afterwards.
        float wait = 0;
        // Waits until the nick input is shown before typing into it.
        GameFixture.Shown(Ui + "ItemConform/SongConform/InputId");
        Commands.Run("type " + Ui + "ItemConform/SongConform/InputId " + nick, ref wait);
        GameFixture.Click(Ui + "ItemConform/SongConform/BtnSong");
    }

    static void OpenMall(string add)
    {
        OpenBag();
        GameFixture.Click(Ui + "UserInfoPanel/" + add);
    }

    static void Buy(int goods)
    {
        // Picks the shop entry by its GoodsId rather than by its position, so the order of the
        // tabs' goods does not matter.
        Commands.Click(Shown<MallGoodsItemPanel>("ShoppingMallPanel", m => m.itemData.GoodsId == goods).gameObject);
    }

    [Fact]
    public void BagUsesAGiftBoxAndGivesACard()
    {
        OpenBag();
        string friend;
        // The peer only supplies a second real account's nick. It is disposed at once, and only
        // the nick is kept for the gift.
        using (Peer peer = new Peer())
        {
            friend = peer.Nick;
        }
        long gold = Me.Money1;
        int boxes = Count(501), cards = Count(301);
        GameFixture.Click(Cell(501));
        GameFixture.Click(Ui + "ItemInfo/BtnUse");
        GameFixture.Click(Ui + "ItemConform/UseConform/BtnUse");
        // Opening item 501 must add exactly 20000 gold, and the confirm panel must have closed
        // before the counts are compared.
        GameFixture.Until(() => Engine.Find(Ui + "ItemConform") == null && Me.Money1 == gold + 20000);
        Assert.Equal(boxes - 1, Count(501));
        // The first reward row of the OpenGift panel names what the box gave.
        Assert.Equal("20000金币", GameFixture.Shown(Ui + "OpenGift/thingsPrefab(Clone)/name").GetComponent<UILabel>().text);

        Give(301, friend);
        Toasted("赠送成功");
        GameFixture.Until(() => Count(301) == cards - 1);
        // After a successful gift the client offers to add the receiver as a friend, and the box
        // text includes the nick.
        Box("您向" + friend + "赠送了礼物, 是否加为好友?");
    }

    [Fact]
    public void BagRefusesAGiftToAnUnknownNick()
    {
        OpenBag();
        int cards = Count(301);
        Give(301, "no such player");
        Toasted("用户不存在");
        // A fresh bag from the server makes the unchanged count meaningful: it shows the server
        // kept the card, not that the client had yet to update.
        FreshBag();
        Assert.Equal(cards, Count(301));
        // A refused gift leaves the confirm panel open, so the player can correct the nick.
        Assert.NotNull(Engine.Find(Ui + "ItemConform"));
    }

    /// <summary>Waits for a fresh bag from the server.</summary>
    static void FreshBag()
    {
        bool got = false;
        // The observer is registered before the request is sent, so even a fast reply sets the
        // flag.
        MessageCenter.Instance.addObsever(PCK.GetUserBagRepId, b => got = true);
        BagNet.Instance.Send_GetUserBagReq();
        GameFixture.Until(() => got);
    }

    [Fact]
    public void ShopSellsGoldForDiamonds()
    {
        // A new guest gives fixed balances: 50000 gold and 20 diamonds.
        NewPlayer("items-shop");
        try
        {
            OpenMall("glod/AddGlod");
            Assert.Equal(20, Me.Money2);
            Buy(1001);
            Confirm("确定购买10万金币吗?");
            // Goods 1001 costs 10 diamonds for 100000 gold: 50000 + 100000 = 150000 gold, and 20 −
            // 10 = 10 diamonds.
            GameFixture.Until(() => Me.Money1 == 150000 && Me.Money2 == 10);
            Toasted("购买成功");
        }
        finally
        {
            OwnPlayer();
        }
    }

    [Fact]
    public void ShopShortOfDiamondsLeadsToTheDiamondPage()
    {
        OpenMall("glod/AddGlod");
        long gold = Me.Money1, diamonds = Me.Money2;
        Buy(1006);
        Confirm("确定购买1000万金币吗?");
        // The second box is the shortage prompt; confirming it switches the mall to its diamond
        // tab, where goods 2001 is checked below.
        Confirm("钻石不足,是否前往商城购买?");
        Assert.Equal("60钻石", Shown<MallGoodsItemPanel>("ShoppingMallPanel", m => m.itemData.GoodsId == 2001).goodsName.text);
        Assert.Equal("6", Shown<MallGoodsItemPanel>("ShoppingMallPanel", m => m.itemData.GoodsId == 2001).price.text);
        // Only cannon skins carry the hours badge.
        Assert.Equal("", Shown<MallGoodsItemPanel>("ShoppingMallPanel", m => m.itemData.GoodsId == 2001).CannonTime.text);
        // A refused purchase charges nothing in either currency.
        Assert.Equal(gold, Me.Money1);
        Assert.Equal(diamonds, Me.Money2);
    }

    [Fact]
    public void TopUpEndsUnpaid()
    {
        OpenMall("shell/AddShell");
        long diamonds = Me.Money2;
        int paid = Me.DepRMB;
        Buy(2002);
        Toasted("支付未完成");
        // Waits for one server round trip before the balances are compared.
        FreshBag();
        Assert.Equal(diamonds, Me.Money2);
        Assert.Equal(paid, Me.DepRMB);
    }

    static void OpenExchange()
    {
        GameFixture.Lobby();
        GameFixture.Click(Ui + "LobbyPanel/functionMenu/Exchange/Icon");
    }

    static void Exchange(int goods)
    {
        Commands.Click(Shown<GiftItemPanel>("ExchangeGiftPanel", g => g.itemData.GoodsId == goods).gameObject);
    }

    /// <summary>
    /// An unbound player who picks a prize gets the phone binding panel instead; binds there with the code
    /// the server stand-in sends (it prints it: (sum of the number's chars * 7919) % 90000 + 10000).
    /// </summary>
    static void BindPhoneFirst(int goods)
    {
        // Binding happens once per account. An already bound account returns here without clicking
        // anything.
        if (UserInfoModel.Instance.BindingPhoneStates)
        {
            return;
        }
        // An unbound account that picks any prize gets the binding panel. Callers pass 3001.
        Exchange(goods);
        const string phone = "13912340011";
        GameFixture.Shown(Ui + "BindingPhonePanel/InputPhoneNum").GetComponent<UIInput>().value = phone;
        GameFixture.Click(Ui + "BindingPhonePanel/BtnGetCode");
        // Worked example for this number: the digit characters of 13912340011 sum to 25 + 11 × 48
        // = 553, then 553 × 7919 = 4379207, 4379207 % 90000 = 59207, and + 10000 gives 69207. Any
        // phone number yields a five-digit code from 10000 to 99999.
        GameFixture.Shown(Ui + "BindingPhonePanel/InputCode").GetComponent<UIInput>().value = (phone.Sum(c => c) * 7919 % 90000 + 10000).ToString();
        GameFixture.Click(Ui + "BindingPhonePanel/BtnBinding");
        // The binding state flips only when the server accepts the code.
        GameFixture.Until(() => UserInfoModel.Instance.BindingPhoneStates);
    }

    [Fact]
    public void ExchangeOrdersAPrizeAndCancelsTheOrder()
    {
        OpenExchange();
        BindPhoneFirst(3001);
        long points = Me.Money4;
        Exchange(3003);
        GameFixture.Click(Ui + "ExchangeInfoPanel/BtnConfirm");
        // Prize 3003 costs 90 points (Money4), which the confirm text states.
        Confirm("确定花费90购买兑换实物: 钥匙扣吗?");
        GameFixture.Until(() => Me.Money4 == points - 90);
        UILabel shown = GameFixture.Shown(Ui + "ExchangeGiftPanel/LabelJiFen").GetComponent<UILabel>();
        // The points label updates separately from the model, so it gets its own wait.
        GameFixture.Until(() => shown.text == (points - 90).ToString());
        GameFixture.Click(Ui + "ExchangeGiftPanel/BtnRecord");
        // Only an order still under review is matched, so older cancelled orders for the same
        // prize are skipped.
        RecordItemPanel order = Shown<RecordItemPanel>("ExchangeRecordPanel", r => r.itemData.GoodsTitle == "兑换实物: 钥匙扣" && r.underReview.activeSelf);
        Assert.Equal("待发货", order.underReview.GetComponent<UILabel>().text);
        Commands.Click(order.btnOrderOperation);
        // Cancelling refunds the 90 points. Both the model and the label must return to the old
        // value, and the row must switch to its cancelled marker.
        GameFixture.Until(() => order.cancleOrder.activeSelf && Me.Money4 == points && shown.text == points.ToString());
        Assert.Equal("已取消", order.cancleOrder.GetComponent<UILabel>().text);
        Assert.False(order.btnOrderOperation.activeSelf);
    }

    [Fact]
    public void ExchangeRefusesShortPointsAndPaysVirtualGoodsAtOnce()
    {
        OpenExchange();
        BindPhoneFirst(3001);
        long points = Me.Money4;
        Exchange(3004);
        // Prize 3004 costs more points than the account holds. It is refused with a toast and no
        // info panel opens.
        Toasted("奖券不足");
        Assert.Null(Engine.Find(Ui + "ExchangeInfoPanel"));

        long gold = Me.Money1;
        Exchange(3001);
        // Prize 3001 costs 50 points and pays 100000 gold at once. It skips the info panel and
        // records a completed order with no cancel button.
        Confirm("确定花费50购买兑换10万金币吗?");
        GameFixture.Until(() => Me.Money4 == points - 50 && Me.Money1 == gold + 100000);
        Assert.Null(Engine.Find(Ui + "ExchangeInfoPanel"));
        GameFixture.Click(Ui + "ExchangeGiftPanel/BtnRecord");
        RecordItemPanel order = Shown<RecordItemPanel>("ExchangeRecordPanel", r => r.itemData.GoodsTitle == "兑换10万金币");
        Assert.True(order.completed.activeSelf);
        Assert.False(order.btnOrderOperation.activeSelf);
    }

    /// <summary>Logs out and back in as a new guest account (50000 gold), so the test can spend all its gold.</summary>
    internal static void NewPlayer(string name)
    {
        GameFixture.Lobby();
        // The null callback is passed to DoLogout as it stands. The lobby disappearing marks the
        // logout as done.
        ManagerRoot.Instance.DoLogout(null);
        GameFixture.Until(() => Engine.Find(Ui + "LobbyPanel") == null);
        GameFixture.Shown(Ui + "FastLoginPanel");
        // The same string is passed as both credential arguments, so a given name always returns
        // to the same guest account.
        LoginController.Instance.DoLogin(name, name, LoginModel.LoginTypeGuest);
        // Waiting for a filled nick and a guest login type makes Me belong to the new account and
        // not to the previous session.
        GameFixture.Until(() => Engine.Find(Ui + "LobbyPanel") != null && Me.Nick != "" && LoginModel.Instance.LastLoginType == LoginModel.LoginTypeGuest);
        GameFixture.Lobby();
    }

    /// <summary>Back to the fixture's own guest account.</summary>
    internal static void OwnPlayer()
    {
        GameFixture.Lobby();
        ManagerRoot.Instance.DoLogout(null);
        // Waits for the lobby to go before GameFixture.Lobby, so Lobby starts from the logged-out
        // state.
        GameFixture.Until(() => Engine.Find(Ui + "LobbyPanel") == null);
        GameFixture.Lobby();
    }

    /// <summary>Buys lock cards (1000 gold each) in the bag until the gold is spent.</summary>
    static void SpendAllGold()
    {
        OpenBag();
        long gold = Me.Money1;
        GameFixture.Click(Cell(301));
        GameFixture.Click(Ui + "ItemInfo/BtnBuy");
        // The buy dialog starts at quantity 1, so this clicks add gold/1000 − 1 times. For
        // example, 50000 gold gives 49 clicks and 50 cards. Money1 reaches 0 only when gold is a
        // multiple of 1000, as 50000 and the 3000 relief are.
        for (long n = 1; n < gold / 1000; n++)
        {
            GameFixture.Click(Ui + "ItemConform/BuyConform/BtnAdd");
        }
        GameFixture.Click(Ui + "ItemConform/BuyConform/BtnBuy");
        Confirm("确定购买" + gold / 1000 + "*锁定卡吗?");
        GameFixture.Until(() => Me.Money1 == 0);
        GameFixture.Lobby();
    }

    static GameObject Relief
    {
        // Looked up again on each use, because the relief panel can be rebuilt between claims.
        get { return GameFixture.Shown(Ui + "LobbyPanel/JiuJiJinPanel"); }
    }

    static void ClaimRelief()
    {
        GameObject button = null;
        // The button being active is not enough; the controller must also allow a claim.
        GameFixture.Until(() => (button = Relief.GetComponent<JiuJiJinPanel>().JiuJiJin).activeSelf && JiuJiJinController.Instance.CanGet);
        Commands.Click(button);
        // The relief payment is the only thing here that raises gold from 0.
        GameFixture.Until(() => Me.Money1 > 0);
    }

    [Fact]
    public void ReliefGoldForABrokePlayer()
    {
        NewPlayer("items-broke-1");
        try
        {
            Assert.Equal(50000, Me.Money1);
            SpendAllGold();
            ClaimRelief();
            // One claim pays 3000 gold, and afterwards the relief button hides.
            Assert.Equal(3000, Me.Money1);
            Assert.NotNull(Box("恭喜领取了3000金币哦! 赶快进入游戏吧"));
            Assert.False(Relief.GetComponent<JiuJiJinPanel>().JiuJiJin.activeSelf);
        }
        finally
        {
            OwnPlayer();
        }
    }

    [Fact]
    public void ReliefGoldRunsOutAfterThreeClaimsADay()
    {
        NewPlayer("items-broke-2");
        try
        {
            // Three spend-and-claim cycles use up the day's claims. The fourth spend must show the
            // end tip and leave the player at 0 gold.
            for (int i = 0; i < 3; i++)
            {
                SpendAllGold();
                ClaimRelief();
            }
            SpendAllGold();
            GameObject tips = Relief.GetComponent<JiuJiJinPanel>().tipsEnd;
            GameFixture.Until(() => tips.activeInHierarchy);
            Assert.Equal("今日救济金已领完", tips.GetComponent<UILabel>().text);
            Assert.False(JiuJiJinController.Instance.CanGet);
            Assert.Equal(0, Me.Money1);
        }
        finally
        {
            OwnPlayer();
        }
    }

    const string Unlock = "2DUI/MainUI/GameSenceUnlock";

    /// <summary>
    /// The server's unlocked cannon multiple for the account, which each badge click raises one
    /// step.
    /// </summary>
    static int Multiple
    {
        get { return UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple; }
    }

    static void EnterRoom()
    {
        // Besides the room, waits for the unlock badge and the player's own cannon, which the
        // unlock and skin tests need.
        FishingTests.QuickStart();
        GameFixture.Shown(Ui + Unlock + "/Info");
        GameFixture.Until(() => Cannon.GetRolePao() != null);
    }

    /// <summary>
    /// What a free player does to reach a multiple: claims the welcome mail, then unlocks multiples on a room's badge
    /// with the welcome diamonds and the mail's; back in the lobby.
    /// </summary>
    internal static void PlayUpTo(int multiple)
    {
        GameFixture.Lobby();
        GameFixture.Click(Ui + "LobbyPanel/functionMenu/Mail/Icon");
        // The welcome mail must be selected before its claim button refers to it.
        GameFixture.Until(() => GameFixture.Text(Ui + "MailPanel/contentMailTitle") == "欢迎");
        long diamonds = Me.Money2;
        GameFixture.Click(Ui + "MailPanel/singleBtnSp/BtnGetOne-1");
        GameFixture.Until(() => Me.Money2 > diamonds);
        GameFixture.Lobby();
        EnterRoom();
        while (Multiple < multiple)
        {
            // Worked example for a fresh guest: one badge click reaches multiple 10 and the badge
            // then shows 20, so PlayUpTo(20) clicks twice. The loop waits for both the model and
            // the badge label to name the following step, so the next click targets the right
            // multiple.
            int next = CfgModel.Instance.GetCfgMultiple(Multiple).Next;
            GameFixture.Click(Ui + Unlock + "/Info");
            GameFixture.Until(() => Multiple == next && GameFixture.Shown(Ui + Unlock + "/Info/NeedHide/LabelNextBeishu").GetComponent<UILabel>().text == CfgModel.Instance.GetCfgMultiple(next).Next.ToString());
        }
        GameFixture.Lobby();
    }

    [Fact]
    public void UnlockingTheNextCannonMultipleInARoom()
    {
        NewPlayer("items-unlock-1");
        try
        {
            EnterRoom();
            // The first unlock takes 10 diamonds and pays 300 gold.
            long gold = Me.Money1, diamonds = Me.Money2;
            GameFixture.Click(Ui + Unlock + "/Info");
            // The reward shows for 3 s from the unlock's answer, before the balances that it asks for come.
            GameFixture.Until(() => Object.FindObjectsOfType<UnlockPaoRewardPanel>().Any());
            Assert.Equal("300金币", Object.FindObjectsOfType<UnlockPaoRewardPanel>().Single().labelRewardNum.text);
            GameFixture.Until(() => Multiple == 10 && Me.Money2 == diamonds - 10 && Me.Money1 == gold + 300);
            // The in-room cannon shows its own diamond label, which must follow the server's
            // balance.
            GameFixture.Until(() => Cannon.GetRolePao().labelCurrZuan.text == (diamonds - 10).ToString());
            GameFixture.Until(() => GameFixture.Shown(Ui + Unlock + "/Info/NeedHide/LabelNextBeishu").GetComponent<UILabel>().text == "20");
        }
        finally
        {
            OwnPlayer();
        }
    }

    [Fact]
    public void UnlockShortOfDiamondsLeadsToTheDiamondShop()
    {
        NewPlayer("items-unlock-2");
        try
        {
            EnterRoom();
            // The 20 starting diamonds pay for exactly two unlocks at 10 each, leaving 0 at
            // multiple 20.
            Assert.Equal(20, Me.Money2);
            GameFixture.Click(Ui + Unlock + "/Info");
            GameFixture.Until(() => Multiple == 10 && Me.Money2 == 10);
            GameFixture.Click(Ui + Unlock + "/Info");
            GameFixture.Until(() => Multiple == 20 && Me.Money2 == 0);
            long diamonds = Me.Money2;
            GameFixture.Click(Ui + Unlock + "/Info");
            // The highlighted entry of the unlock list is the one the next click would take.
            CannonItem next = Shown<CannonItem>("UnlockPanel", c => c.Choose.activeSelf);
            Assert.Equal("50", next.Normal.text);
            Commands.Click(next.gameObject);
            Confirm("钻石不足,是否前往商城购买?");
            Shown<MallGoodsItemPanel>("ShoppingMallPanel", m => m.itemData.GoodsId == 2001);
            // The shortage prompt opens the diamond shop and closes the unlock panel. The multiple
            // and the diamonds stay as they were.
            GameFixture.Until(() => Engine.Find(Ui + "UnlockPanel") == null);
            Assert.Equal(20, Multiple);
            Assert.Equal(diamonds, Me.Money2);
        }
        finally
        {
            OwnPlayer();
        }
    }

    /// <summary>The gift screen's bag (Window_BagPanel), which the activity panels open through BagController.ShowBag.</summary>
    [Fact]
    public void GiftScreenBagBuysCardsInSteps()
    {
        GameFixture.Lobby();
        BagController.Instance.ShowBag();
        GameObject panel = GameFixture.Shown(Ui + "BagPanel");
        GameObject icon = null;
        // All descendants of the bag panel are scanned for an "ItemIcon" that carries Cfg_Item
        // 301. Until retries while the panel fills.
        GameFixture.Until(() => (icon = panel.GetComponentsInChildren<Transform>().Select(t => t.gameObject)
            .FirstOrDefault(g => g.name == "ItemIcon" && GameObjectData.Get(g).GetValue() is Cfg_Item c && c.ID == 301)) != null);
        Commands.Click(icon);
        long gold = Me.Money1;
        int cards = Count(301);
        GameFixture.Click(Ui + "BagPanel/ButtonBuy");
        GameFixture.Click(Ui + "BagPanel/BuyConformBtn2");
        GameFixture.Click(Ui + "BagPanel/BuyConformBtn2");
        // The quantity starts at 1, and two presses of Btn2 give 3.
        Assert.Equal("3 个", GameFixture.Shown(Ui + "BagPanel/BuyConformNum").GetComponent<UnityEngine.UI.Text>().text);
        GameFixture.Click(Ui + "BagPanel/BuyConformBtn1");
        Assert.Equal("2 个", GameFixture.Shown(Ui + "BagPanel/BuyConformNum").GetComponent<UnityEngine.UI.Text>().text);
        // One press of Btn1 brings it back to 2, and the price follows: 2 × 1000 = 2000.
        Assert.Equal("2000 金币", GameFixture.Shown(Ui + "BagPanel/BuyConformPrice").GetComponent<UnityEngine.UI.Text>().text);
        GameFixture.Click(Ui + "BagPanel/BuyConformButtonBuy");
        // Only the box's opening text is matched, since the rest of the message follows the count.
        Confirm("确定购买2*");
        GameFixture.Until(() => Me.Money1 == gold - 2000 && Count(301) == cards + 2);
    }

    /// <summary>The row of the skin or wing panel that names item.</summary>
    static Transform Row(string item)
    {
        // Only Name labels active in the hierarchy count, so a hidden row with the same text is
        // not picked. The row is the label's parent.
        return Shown<UILabel>("ChangeCannonPanel", l => l.name == "Name" && l.text == item && l.gameObject.activeInHierarchy).transform.parent;
    }

    [Fact]
    public void ChangeCannonSkinAndWingInARoom()
    {
        NewPlayer("items-cannon");
        try
        {
            EnterRoom();
            GameFixture.Click(Ui + "2DUI/MainUI/Pao0/panelPaoMenu/changePao");
            // Picks whichever of 201 and 202 is not current, so the click is always a real change.
            int skin = UserInfoMoreModel.Instance.UserMoreInfo.CurCannon == 201 ? 202 : 201;
            // A skin the account does not own shows no use button.
            Assert.False(Row("玲珑炮台").Find("BtnUse").gameObject.activeSelf);
            Commands.Click(Row(skin == 201 ? "黄金炮台" : "冰霜炮台").Find("BtnUse").gameObject);
            // Both the info model and the room's role must take the new skin.
            GameFixture.Until(() => UserInfoMoreModel.Instance.UserMoreInfo.CurCannon == skin && User.Role.CannonSkin == skin);
            // The Used marker moves to the new skin's row and leaves the starting skin's row.
            GameFixture.Until(() => Row(skin == 201 ? "黄金炮台" : "冰霜炮台").Find("Used").gameObject.activeSelf && !Row("初始炮台").Find("Used").gameObject.activeSelf);

            GameFixture.Click(Ui + "ChangeCannonPanel/BtnWing");
            // Picks the wing that is not current, as with the skin.
            int wing = SOLMEREN.ChangeCannon.ChangeCannonModel.Instance.CurWing == 502 ? 501 : 502;
            Commands.Click(Row(wing == 502 ? "恶魔之翼" : "天使之翼").Find("BtnUse").gameObject);
            GameFixture.Until(() => SOLMEREN.ChangeCannon.ChangeCannonModel.Instance.CurWing == wing && User.Role.wingId == wing);
            GameFixture.Until(() => Row(wing == 502 ? "恶魔之翼" : "天使之翼").Find("Used").gameObject.activeSelf);
            GameFixture.Click(Ui + "ChangeCannonPanel/BtnCannon");
            // Switching back to the cannon tab keeps the chosen skin marked as used.
            Assert.True(Row(skin == 201 ? "黄金炮台" : "冰霜炮台").Find("Used").gameObject.activeSelf);

            // The unowned skin is sold by its item's goods (20000 gold); once bought it can be used.
            Commands.Click(Row("玲珑炮台").Find("BtnBuy").gameObject);
            Assert.Equal("玲珑炮台", GameFixture.Text(Ui + "FastBuyPanel/name"));
            long gold = Me.Money1;
            GameFixture.Click(Ui + "FastBuyPanel/btnBuy");
            Confirm("确定购买玲珑炮台吗?");
            GameFixture.Until(() => Me.Money1 == gold - 20000);
            GameFixture.Click(Ui + "FastBuyPanel/btnClose");
            // Once bought, the skin's row swaps its buy button for a use button.
            GameFixture.Until(() => Row("玲珑炮台").Find("BtnUse").gameObject.activeSelf && !Row("玲珑炮台").Find("BtnBuy").gameObject.activeSelf);
        }
        finally
        {
            OwnPlayer();
        }
    }
}
