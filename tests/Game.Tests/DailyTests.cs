/*
 * Tests that drive the running game through its UI paths and its network and model singletons to
 * check daily features: the daily tasks, month sign-in, lucky wheel, ranking, shake offer,
 * tomorrow gift and seven days, gold pig, paid cards and packs, and the newbie guide. Small
 * helpers wrap GameFixture clicks and waits: Open clicks a bar's icon and then one of its buttons,
 * Claim reads and dismisses the reward dialog, Held reads a balance, and Row finds a list row by
 * its label. Tests that need a clean player call Fresh or Register, which log out and register a
 * new nick and set the per-instance registered flag, so Dispose logs out once more afterwards. The
 * static constructor subscribes two message observers once per run; they store the latest newbie
 * gold replies in static fields, which FollowTheGuide clears before it waits on them.
 */
using System;
using System.Linq;
using SOLMEREN;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;
using UnityEngine;
using Xunit;

[Collection("game")]
public class DailyTests : IDisposable
{
    /// <summary>
    /// Paths are built by concatenation, so Menu + "Task/Icon" yields "UI
    /// Root/Resolution/LobbyPanel/functionMenu/Task/Icon".
    /// </summary>
    const string UI = "UI Root/Resolution/", Menu = UI + "LobbyPanel/functionMenu/";

    /// <summary>
    /// Read afresh on every use, so after a relogin it reflects the new account; tests copy values
    /// into locals before an action and compare against them afterwards.
    /// </summary>
    static Msg.UserInfoRep Me
    {
        get { return UserInfoModel.Instance.UserInfo; }
    }

    /// <summary>Opens a lobby button of the free-gift (FreeGift) or offer (ChaoZhi) bar.</summary>
    static void Open(string bar, string button)
    {
        GameFixture.Click(Menu + bar + "/TeXiao/Icon");
        GameFixture.Click(Menu + bar + "/" + button);
    }

    /// <summary>Confirms the reward dialog and waits until it is gone.</summary>
    static string Claim()
    {
        // The reward name is read before the submit click, because Claim then waits until the
        // whole OpenGift dialog is gone and its label can no longer be found.
        string got = GameFixture.Text(UI + "OpenGift/thingsPrefab(Clone)/name");
        GameFixture.Click(UI + "OpenGift/ButtonSubmit");
        // Waiting for the dialog to vanish keeps the next click or Claim from landing on this same
        // dialog.
        GameFixture.Until(() => Engine.Find(UI + "OpenGift") == null);
        return got;
    }

    /// <summary>
    /// Static, so it counts registrations across all tests in the process and no two nicks collide
    /// within a run; registered is per instance, and xUnit builds a new instance for each test.
    /// </summary>
    static int accounts;
    bool registered;

    /// <summary>A test that played as a new player hands the session back to the stored guest.</summary>
    public void Dispose()
    {
        // Only a test that switched player logs out: the first Lobby brings the game back to the
        // lobby before DoLogout, and the second Lobby is what enters a session again after the
        // logout.
        if (registered)
        {
            GameFixture.Lobby();
            LogOut();
            GameFixture.Lobby();
        }
    }

    static void LogOut()
    {
        ManagerRoot.Instance.DoLogout(null);
        // Both conditions must hold, the lobby gone and the fast-login panel shown, so
        // registration or login starts from the login screen and not from a half-closed lobby.
        GameFixture.Until(() => Engine.Find(UI + "LobbyPanel") == null && Engine.Find(UI + "FastLoginPanel") != null);
    }

    /// <summary>Registers a new player by nick; the lobby and its welcome panels open.</summary>
    string Register(string prefix)
    {
        GameFixture.Lobby();
        LogOut();
        // Set before registering, so Dispose still logs out if the registration or any later
        // assert fails.
        registered = true;
        // The process id's last three digits separate runs and the pre-incremented counter
        // separates registrations within a run: with process id 12345 and two earlier
        // registrations, "daily" gives "daily345x3".
        string nick = prefix + Environment.ProcessId % 1000 + "x" + ++accounts;
        SOLMEREN.Register.RegisterController.Instance.DoFastModelNickRegister(nick, "pw1234", "pw1234");
        return nick;
    }

    /// <summary>
    /// The lobby as a new player (registered by nick, its welcome panels closed): today's daily rewards and
    /// balances start from the config's new-player values whatever ran before.
    /// </summary>
    void Fresh()
    {
        string nick = Register("daily");
        GameFixture.Shown(UI + "LobbyPanel");
        // Registration finishes asynchronously; waiting for Me.Nick to match ensures later balance
        // reads come from the new account, not the previous one.
        GameFixture.Until(() => Me.Nick == nick);
        GameFixture.Lobby();
    }

    /// <summary>Clicks a real-money buy button: the pay stand-in answers unpaid.</summary>
    static void EndsUnpaid(string button)
    {
        // Wait until no earlier unpaid toast is still showing, so the wait after the click can
        // only be satisfied by this click's toast.
        GameFixture.Until(() => !GameFixture.Toast("支付未完成"));
        GameFixture.Click(button);
        GameFixture.Until(() => GameFixture.Toast("支付未完成"));
    }

    /// <summary>What the player holds of an item: gold and diamonds from the user info, others from the bag.</summary>
    static long Held(int item)
    {
        // Held(301), for example, returns the bag count of item 301, while 1 and 2 read Money1 and
        // Money2 directly.
        return item == 1 ? Me.Money1 : item == 2 ? Me.Money2 : SOLMEREN.Bag.UserItemsModel.Instance.GetCountById(item);
    }

    /// <summary>The shown row (a template clone) whose label child "label" reads text.</summary>
    static Transform Row(string text, string label = "Name")
    {
        // activeInHierarchy leaves out hidden template labels; when several labels match, First
        // returns the first one, and its parent is the row whose siblings (BtnGet, Got, Progress)
        // callers then find.
        GameFixture.Until(() => UnityEngine.Object.FindObjectsOfType<UILabel>().Any(l => l.name == label && l.text == text && l.gameObject.activeInHierarchy));
        return UnityEngine.Object.FindObjectsOfType<UILabel>().First(l => l.name == label && l.text == text && l.gameObject.activeInHierarchy).transform.parent;
    }

    [Fact]
    public void DailyTaskOpensFromMultiple100AndPaysADoneTaskOnce()
    {
        ItemsTests.NewPlayer("daily-tasks");
        // NewPlayer has switched the account, so Dispose must log out as well.
        registered = true;
        GameFixture.Click(Menu + "Task/Icon");
        GameFixture.Until(() => GameFixture.Toast("炮倍达到100才能开启任务"));
        // Below multiple 100 the task icon only toasts; the panel must not open.
        Assert.Null(Engine.Find(UI + "TaskPanel"));
        ItemsTests.PlayUpTo(100);
        GameFixture.Click(Menu + "Task/Icon");
        GameFixture.Shown(UI + "TaskPanel");
        Transform row = Row("购买1次商品");
        // Before the condition is met the claim button is hidden, and a direct reward request with
        // the same arguments used after the claim is refused by the server.
        Assert.False(row.Find("BtnGet").gameObject.activeSelf);
        TaskNet.Instance.DailyTaskGetRewardReq(1, 4);
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
        long before = Me.Money1;
        SOLMEREN.ShoppingMall.ShoppingMallController.Instance.ToDoBuy(1001);
        // A change in gold shows that the purchase went through; the list is then requested again
        // so the row's progress and button update.
        GameFixture.Until(() => Me.Money1 != before);
        TaskNet.Instance.DailyTaskGetListReq(true);
        GameFixture.Until(() => Row("购买1次商品").Find("BtnGet").gameObject.activeSelf);
        Assert.Equal("1/1", Row("购买1次商品").Find("Progress").GetComponent<UILabel>().text);
        // Snapshot before claiming, so the later waits can check the exact gain.
        long cards = Held(301), gold = Me.Money1;
        Commands.Click(Row("购买1次商品").Find("BtnGet").gameObject);
        Assert.Equal("2锁定卡", Claim());
        // The row must show Got and the bag must gain exactly the two cards named in the dialog.
        GameFixture.Until(() => Row("购买1次商品").Find("Got").gameObject.activeSelf && Held(301) == cards + 2);
        Assert.False(Row("购买1次商品").Find("BtnGet").gameObject.activeSelf);
        // Repeating the same request after the claim must be refused with the already-claimed
        // toast, proving the task pays only once.
        TaskNet.Instance.DailyTaskGetRewardReq(1, 4);
        GameFixture.Until(() => GameFixture.Toast("奖励已领取"));
        // The one finished task gives 25 activity points; the row whose Num label reads "25" can
        // then be claimed for gold, while the "50" row stays unclaimable.
        Assert.Equal("25", GameFixture.Text(UI + "TaskPanel/ActiveNum"));
        Commands.Click(Row("25", "Num").Find("BtnGet").gameObject);
        Assert.Equal("5000金币", Claim());
        GameFixture.Until(() => Me.Money1 == gold + 5000 && Row("25", "Num").Find("Got").gameObject.activeSelf);
        Assert.False(Row("50", "Num").Find("BtnGet").gameObject.activeSelf);
    }

    [Fact]
    public void MonthSignInSignsTodayOnceAndMakesUpMissedDaysForDiamonds()
    {
        Fresh();
        const string Panel = UI + "MonthSignInPanel/";
        Open("FreeGift", "MonthSignIn/Icon");
        // The counter embeds colour tags and the current month's day count, so in a 30-day month
        // it reads the tagged "0/30".
        Assert.Equal("[CCFAFFFF]本月累计签到次数：[FFD200FF]0/" + DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month), GameFixture.Text(Panel + "LeiJiTimes"));
        long gold = Me.Money1, diamonds = Me.Money2;
        GameFixture.Click(Panel + "BtnSignIn");
        Assert.Equal("1000金币", Claim());
        GameFixture.Until(() => GameFixture.Text(Panel + "LeiJiTimes").Contains("1/") && Me.Money1 == gold + 1000);
        // After signing, the button shows its Label2 child, and a second click is refused with the
        // already-claimed toast.
        Assert.NotNull(Engine.Find(Panel + "BtnSignIn/Label2"));
        GameFixture.Click(Panel + "BtnSignIn");
        GameFixture.Until(() => GameFixture.Toast("奖励已领取"));
        GameFixture.Click(Panel + "BtnCheckIn");
        // On the first of the month there is no missed day to make up, so the make-up click is
        // refused and the test ends there.
        if (DateTime.Today.Day == 1)
        {
            GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
            return;
        }
        Assert.Equal("2000金币", Claim());
        // A make-up sign-in pays 2000 gold and costs 10 diamonds, and the monthly count goes from
        // 1 to 2.
        GameFixture.Until(() => GameFixture.Text(Panel + "LeiJiTimes").Contains("2/") && Me.Money2 == diamonds - 10);
        Assert.Contains("补签次数：[FFD200FF]2", GameFixture.Text(Panel + "RestTimes"));
        GameFixture.Click(Panel + "BtnCheckIn");
        // A second make-up is refused either way: on the 2nd only one day was missed, and on later
        // days the new player's diamonds do not cover another one; the count stays at 2.
        GameFixture.Until(() => GameFixture.Toast(DateTime.Today.Day == 2 ? "条件尚未达成" : "钻石不足"));
        Assert.Contains("2/", GameFixture.Text(Panel + "LeiJiTimes"));
    }

    [Fact]
    public void LuckyWheelGivesOneFreeSpinADayAndRefusesASecond()
    {
        Fresh();
        ZhuanPanController.Instance.Show();
        GameFixture.Shown(UI + "ZhuanPanPanel/content/free");
        ZhuanPanModel model = ZhuanPanModel.Instance;
        // Snapshot of gold, diamonds and items 301 and 302; the prize must be one of these four,
        // or held[item] throws.
        var held = new[] { 1, 2, 301, 302 }.ToDictionary(i => i, Held);
        // The spin makes the wheel's sound sources (the panel's art has none) and plays them with no exception.
        string spin = GameFixture.ErrorsOf(() =>
        {
            GameFixture.Click(UI + "ZhuanPanPanel/btnZhuanFree");
            GameFixture.Until(() => model.prizeRewardList != null);
            // Runs frames until the panel holds three AudioSource components, with 2 passed as the
            // limit; errors logged during the whole spin are collected into spin.
            GameFixture.Play(() => Engine.Find(UI + "ZhuanPanPanel").GetComponents<AudioSource>().Length == 3, 2);
        });
        Assert.DoesNotContain("ZhuanPanPanel", spin);
        // prizeRewardList is "item:num": "301:2" gives item 301 and num 2, so the dialog must read
        // "2" followed by that item's name.
        int item = int.Parse(model.prizeRewardList.Split(':')[0]), num = int.Parse(model.prizeRewardList.Split(':')[1]);
        Assert.Equal(num + SOLMEREN.Common.CfgModel.Instance.GetCfgItem(item).ItemName, Claim());
        GameFixture.Until(() => Held(item) == held[item] + num);
        GameFixture.Until(() => Engine.Find(UI + "ZhuanPanPanel") == null);
        ZhuanPanController.Instance.Show();
        // After the free spin is used, the model's isFree flag drops to 0; a direct spin request
        // is then refused and the panel stays closed.
        GameFixture.Until(() => model.isFree == 0);
        ZhuanPanNet.Instance.GetTurntableReq();
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
        Assert.Null(Engine.Find(UI + "ZhuanPanPanel"));
    }

    [Fact]
    public void RankingListsEveryRankedPlayerWithTheServersRanks()
    {
        // Uses whichever player the run is on, since the ranks compared come from the server's own
        // lists.
        GameFixture.Lobby();
        GameFixture.Click(Menu + "Rank/Icon");
        const string Panel = UI + "RankingPanel/";
        GameFixture.Shown(Panel + "myInfo");
        var gold = SOLMEREN.Main.RankModel.Instance.GetLevelRankList();
        Msg.RankingModel mine = gold.First(r => r.UserId == UserInfoModel.Instance.Id);
        Assert.Equal(mine.Rank.ToString(), GameFixture.Text(Panel + "myInfo/Rank"));
        Assert.Equal(mine.Gold.ToString(), GameFixture.Text(Panel + "myInfo/Score"));
        // Both name lists are sorted before comparing, so the on-screen row order does not matter,
        // but every ranked nick must appear once for each time it is listed.
        Assert.Equal(gold.Select(r => r.Nick).OrderBy(n => n), RankRows().OrderBy(n => n));
        GameFixture.Click(Panel + "Btn_BuyuRank");
        var fish = SOLMEREN.Main.RankModel.Instance.GetBuyuRankList();
        // The Until re-reads fish.Count on each pass, so the check holds once the rows and the
        // list agree in size.
        GameFixture.Until(() => RankRows().Length == fish.Count);
        Assert.Equal(fish.First(r => r.UserId == UserInfoModel.Instance.Id).Rank.ToString(), GameFixture.Text(Panel + "myInfo/Rank"));
    }

    static string[] RankRows()
    {
        // Only active Nick labels under rows named "rankingItem…" count, leaving out the player's
        // own myInfo entry and hidden templates.
        return UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.name == "Nick" && l.gameObject.activeInHierarchy && l.transform.parent.name.StartsWith("rankingItem")).Select(l => l.text).ToArray();
    }

    [Fact]
    public void ShakeWinsABoxOfferThatEndsUnpaidAndCountsTheDaysShakes()
    {
        Fresh();
        const string Panel = UI + "ShakePanel/";
        Open("ChaoZhi", "YaoYiYao/yaoyi/Icon");
        int left = int.Parse(GameFixture.Text(Panel + "UILabelPlayerShakeTimes"));
        // A fresh player starts the day with three shakes.
        Assert.Equal(3, left);
        for (int shake = 1; shake <= left; shake++)
        {
            GameFixture.Click(Panel + "BtnYao");
            GameFixture.Shown(Panel + "RechargeGiftPanel");
            Msg.NewShakeRep won = SOLMEREN.ShakeYourPhone.ShakeYourPhoneModel.Instance.UserDoShakeRep;
            // The won box leads to a shake config entry, whose GoodsId leads to the mall goods
            // offered; amount and price are checked against that goods entry.
            var goods = SOLMEREN.Common.CfgModel.Instance.GetCfgMall(SOLMEREN.Common.CfgModel.Instance.GetCfgNewShake(won.BoxID).GoodsId);
            Assert.Equal(goods.GiveItemNum.ToString(), GameFixture.Text(Panel + "UILabelRewardNum"));
            // CostItemNum is in hundredths and divided as integers: 600 shows "6"元, and 650 would
            // show 6 as well.
            Assert.Equal("现价：" + goods.CostItemNum / 100 + "元", GameFixture.Text(Panel + "UILabelNowPrice"));
            long before = Held(goods.GiveItemId);
            GameFixture.Click(Panel + "BtnBuy");
            GameFixture.Until(() => GameFixture.Toast("支付未完成"));
            // The purchase ends unpaid, so the offered item's count must not change.
            Assert.Equal(before, Held(goods.GiveItemId));
            GameFixture.Click(Panel + "GiveUpBtn");
            // After each shake but the last, the offer closes and the counter drops, e.g. to 2
            // after the first of three; after the last, the whole ShakePanel closes instead.
            if (shake < left)
            {
                GameFixture.Until(() => Engine.Find(Panel + "RechargeGiftPanel") == null && GameFixture.Text(Panel + "UILabelPlayerShakeTimes") == (left - shake).ToString());
            }
        }
        GameFixture.Until(() => Engine.Find(UI + "ShakePanel") == null);
        Open("ChaoZhi", "YaoYiYao/yaoyi/Icon");
        GameFixture.Until(() => GameFixture.Toast("今日摇一摇次数已用完"));
        // A direct shake request after the day's shakes are used up must be refused and must not
        // reopen the panel.
        SOLMEREN.ShakeYourPhone.ShakeYourPhoneNet.Instance.Send_UserDoShake();
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
        Assert.Null(Engine.Find(UI + "ShakePanel"));
    }

    [Fact]
    public void TomorrowGiftAndSevenDaysShowTheirRewardsAndRefuseEarlyClaims()
    {
        Fresh();
        Open("FreeGift", "Tomorrow/Icon");
        const string Gift = UI + "TomorrowGiftPanel/";
        Assert.Equal("10000金币", GameFixture.Text(Gift + "ContentGoods/Goods1/Num"));
        Assert.Equal("2冰冻卡", GameFixture.Text(Gift + "ContentGoods/Goods2/Num"));
        Assert.Equal("明日登录即可领取以下奖励哦！", GameFixture.Text(Gift + "Tips/Tips1"));
        long gold = Me.Money1;
        SOLMEREN.TomorrowGift.TomorrowGiftNet.Instance.SendReceive();
        // Claiming on the day itself is refused, and the refusal also closes the gift panel.
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成") && Engine.Find(UI + "TomorrowGiftPanel") == null);
        GameFixture.Lobby();
        Open("FreeGift", "Happy7/Icon");
        // The day card is found from its task's Desc label through the enclosing TaskItem; its
        // date label uses the "M月d日" format, e.g. "3月5" plus 日 on 5 March.
        Transform today = Row("开炮50次", "Desc").GetComponentInParent<SOLMEREN.SevenDays.TaskItem>().transform;
        Assert.Equal("今天 " + DateTime.Today.ToString("M月d日"), today.Find("Title/Dates").GetComponent<UILabel>().text);
        Assert.Equal("0/50", today.Find("Task/Progress/Text").GetComponent<UILabel>().text);
        Assert.True(today.Find("Status/Todo").gameObject.activeSelf);
        // The next day's task shows its NotDo state, and claiming day 1 now is refused without any
        // change to gold.
        Assert.True(Row("开炮100次", "Desc").GetComponentInParent<SOLMEREN.SevenDays.TaskItem>().transform.Find("Status/NotDo").gameObject.activeSelf);
        SOLMEREN.SevenDays.SevenDaysNet.Instance.SendReceive(1);
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
        Assert.Equal(gold, Me.Money1);
    }

    [Fact]
    public void GoldPigShowsTheDaysFragmentAndAnEmptyBankCannotBeHit()
    {
        Fresh();
        Open("FreeGift", "GoldPig/Icon");
        const string Bank = UI + "GoldPigPanel/pigBank/";
        Assert.Equal("0", GameFixture.Text(Bank + "txtGoldBg/txtGold"));
        // A new player's bank is empty and shows one fragment of one, and both the hit button and
        // a direct hit request are refused.
        Assert.Equal("1/1", GameFixture.Text(Bank + "txtCount"));
        GameFixture.Click(Bank + "btnHitStart");
        GameFixture.Until(() => GameFixture.Toast("金猪里还没有金币"));
        GoldPigNet.Instance.ZaJinZhuOperationReq();
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
        // Item 64's count stays at 1, matching the 1/1 the bank shows.
        Assert.Equal(1, Held(64));
    }

    [Fact]
    public void CardsAndInvestmentPlansAreBoughtWithRealMoneyAndEndUnpaid()
    {
        GameFixture.Lobby();
        // Diamonds are compared at the end: no refused or unpaid purchase may spend any.
        long diamonds = Me.Money2;
        Open("ChaoZhi", "Weekcard/Icon");
        Assert.Equal("购买周卡", GameFixture.Text(UI + "WeekCardPanel/btnBuy/Label"));
        Assert.Equal("12", GameFixture.Text(UI + "WeekCardPanel/TitleUseRmbNum"));
        EndsUnpaid(UI + "WeekCardPanel/btnBuy");
        // The month card is reached through its shop tile; Single throws unless exactly one pack
        // is named 月卡.
        Commands.Click(ShopPacks().Single(p => p.liBaoName.text == "月卡").liBaoIcon.gameObject);
        Assert.Equal("购买月卡", GameFixture.Text(UI + "MonthCardPanel/btnBuy/Label"));
        // A player without a month card counts as overdue, which is why the panel offers to buy
        // one.
        Assert.True(SOLMEREN.MonthCard.MonthCardModel.Instance.IsOverDue());
        EndsUnpaid(UI + "MonthCardPanel/btnBuy");
        // The plan icon reads the plan switches, which a run's first login gets after the plan states (the icon then waits for
        // the next states): a second login has both.
        GameFixture.Lobby();
        LogOut();
        GameFixture.Lobby();
        Open("ChaoZhi", "TouZiPlan/Icon");
        GameFixture.Until(() => GameFixture.Text(UI + "TouZiPlanPanel/btnLabelBuyGold") == "马上投资");
        Assert.Equal("10炮倍", GameFixture.Text(UI + "TouZiPlanPanel/cannonMultBtnPrefab(Clone)/GoodsName"));
        EndsUnpaid(UI + "TouZiPlanPanel/btnBuyGold");
        SOLMEREN.MonthCard.MonthCardNet.Instance.SendMonthCardReceiveReq();
        // Both receive requests must be refused; the wait checks for the buy-with-recharge toast.
        SOLMEREN.TouZiPlan.TouZiPlanNet.Instance.Send_ReceiveInvestmentReq(SOLMEREN.TouZiPlan.TouZiType.GoldTouZi, 1);
        GameFixture.Until(() => GameFixture.Toast("请使用充值购买"));
        Assert.Equal(diamonds, Me.Money2);
    }

    [Fact]
    public void GiftPacksShowTheirGoodsAndEveryPurchaseEndsUnpaid()
    {
        // A run's first lobby is a new guest's first session: the phone-credit icon shows there too, as its state comes
        // after the lobby has started.
        GameFixture.Lobby();
        Assert.Equal("白送40元", GameFixture.Text(Menu + "ContinuitySeven/Label"));
        long diamonds = Me.Money2, gold = Me.Money1;
        Open("ChaoZhi", "FirstChargeGift/Icon");
        Assert.Equal("钻石100", GameFixture.Text(UI + "FirstBuySpecialPanel/Goods1/Num"));
        SOLMEREN.FirstBuySpecial.FirstBuySpecialNet.Instance.SendFirstChargeLiBaoGetRewardReq();
        GameFixture.Until(() => GameFixture.Toast("请使用充值购买"));
        GameFixture.Lobby();
        Open("ChaoZhi", "FirstChargeRecharge/Icon");
        Assert.Equal("仅需6元", GameFixture.Text(UI + "FirstBuyRechargePanel/nowPrice"));
        EndsUnpaid(UI + "FirstBuyRechargePanel/btnBuy");
        GameFixture.Lobby();
        Open("ChaoZhi", "PlayGift/Icon");
        // Replace strips the 原价 prefix, so only the amount "30元" is compared.
        Assert.Equal("30元", GameFixture.Text(UI + "HappyPlayBuyBagsPanel/BtnBuy1/FullPrice").Replace("原价", ""));
        EndsUnpaid(UI + "HappyPlayBuyBagsPanel/BtnBuy3");
        GameFixture.Lobby();
        Open("ChaoZhi", "DailyLibao/Icon");
        Assert.Equal("价值30元大礼包", GameFixture.Text(UI + "DailyLiBaoPanel/fullPrice"));
        EndsUnpaid(UI + "DailyLiBaoPanel/btnBuy");
        GameFixture.Lobby();
        // Opens the lucky-bag panel through the lobby controller's own click handler rather than a
        // path.
        LobbyOpen("OnLuckBag");
        EndsUnpaid(UI + "ZhiShengLiBaoUIPanel/LeftViewItem/BuyItemBtn");
        GameFixture.Lobby();
        GameFixture.Click(Menu + "ContinuitySeven");
        Assert.Equal("6元可购买", GameFixture.Text(UI + "TelephoneBillActivityPanel/label_buyBtn"));
        EndsUnpaid(UI + "TelephoneBillActivityPanel/Btn_DayBuy");
        GameFixture.Lobby();
        GameFixture.Click(Menu + "SeaGoldActivity");
        EndsUnpaid(UI + "SeaGodActivityPanel/DwonBuyBtn");
        // The shop's gift-pack tab lists the data's packs: links to the investment plan and the month card, and the lucky bag on
        // offer until midnight, bought from its tile or from its own panel that its icon opens.
        SOLMEREN.ShoppingMall.MallGoodsItemPanel[] packs = ShopPacks();
        // The tile order is the data's order, and only the lucky bag, offered until midnight,
        // shows a remaining-time label.
        Assert.Equal(new[] { "金币投资计划", "幸运福袋", "月卡" }, packs.Select(p => p.liBaoName.text));
        Assert.Equal(new[] { false, true, false }, packs.Select(p => p.remainSec.gameObject.activeSelf));
        Assert.Equal("10", packs[1].price_LB.text);
        GameFixture.Until(() => !GameFixture.Toast("支付未完成"));
        // After any earlier unpaid toast is gone, one frame is stepped before the tile click, so
        // that the wait that follows sees this click's toast.
        Engine.Step();
        Commands.Click(packs[1].liBaoItem);
        GameFixture.Until(() => GameFixture.Toast("支付未完成"));
        Commands.Click(packs[1].liBaoIcon.gameObject);
        Assert.Equal("现价10元", GameFixture.Text(UI + "LuckyBagPanel/nowPrice"));
        EndsUnpaid(UI + "LuckyBagPanel/btnBuy");
        GameFixture.Click(UI + "LuckyBagPanel/btnClose");
        // The investment tile does not buy; it opens the plan panel with its invest button.
        Commands.Click(packs[0].liBaoItem);
        GameFixture.Until(() => Engine.Find(UI + "TouZiPlanPanel") != null && GameFixture.Text(UI + "TouZiPlanPanel/btnLabelBuyGold") == "马上投资");
        // Neither diamonds nor gold may change after all the refused and unpaid purchases.
        Assert.Equal((diamonds, gold), (Me.Money2, Me.Money1));
    }

    /// <summary>The shop's gift-pack tiles: the bag's add-gold button opens the shop, then its gift-pack tab.</summary>
    static SOLMEREN.ShoppingMall.MallGoodsItemPanel[] ShopPacks()
    {
        GameFixture.Lobby();
        GameFixture.Click(Menu + "Bag/Icon");
        GameFixture.Click(UI + "UserInfoPanel/glod/AddGlod");
        // The shop opens on its gold page; once that shows, the tab switches the page.
        GameFixture.Shown(UI + "ShoppingMallPanel/scrollViewContent/mallItemPrefab(Clone)");
        GameFixture.Click(UI + "ShoppingMallPanel/LeftBtns/LiBao");
        SOLMEREN.ShoppingMall.MallGoodsItemPanel[] packs = null;
        // packs is assigned inside the lambda, so the array from the last pass, the first that is
        // non-empty, is returned.
        GameFixture.Until(() => (packs = GameFixture.Shown(UI + "ShoppingMallPanel").GetComponentsInChildren<SOLMEREN.ShoppingMall.MallGoodsItemPanel>().Where(m => m.isLiBao).ToArray()).Length > 0);
        return packs;
    }

    static void LobbyOpen(string handler)
    {
        // Reflection finds the public handler by name and passes one null argument; a missing
        // handler name makes GetMethod return null and the Invoke throw.
        typeof(SOLMEREN.Lobby.LobbyController).GetMethod(handler).Invoke(SOLMEREN.Lobby.LobbyController.Instance, new object[] { null });
    }

    const string Guide = UI + "2DUI/NewbieGuide(Clone)/", Badge = UI + "2DUI/MainUI/GameSenceUnlock/Info";
    /// <summary>
    /// Latest replies to the two newbie gold requests, set by the observers registered below and
    /// null until one arrives.
    /// </summary>
    static Msg.NewPlayerGetGoldFishRep goldFish;
    static Msg.NewPlayerGetBossGoldRep bossGold;

    /// <summary>
    /// A static constructor runs once per run, before first use, so each observer is added only
    /// once; every reply is parsed from its bytes and replaces the stored one.
    /// </summary>
    static DailyTests()
    {
        Msg.MessageCenter.Instance.addObsever(Msg.PCK.NewPlayerGetGoldFishRepId, d => goldFish = Msg.NewPlayerGetGoldFishRep.Parser.ParseFrom(d));
        Msg.MessageCenter.Instance.addObsever(Msg.PCK.NewPlayerGetBossGoldRepId, d => bossGold = Msg.NewPlayerGetBossGoldRep.Parser.ParseFrom(d));
    }

    /// <summary>Waits for the guide's step panel, reads it a second (the guide's own timers go on meanwhile), clicks its button.</summary>
    static void GuideStep(int step)
    {
        // Waits up to 30 for the step panel, then about one second of game time, so the click
        // comes after the guide has shown the step.
        GameFixture.Play(() => Engine.Find(Guide + "step" + step) != null, 30);
        float shown = Time.time;
        GameFixture.Play(() => Time.time > shown + 1);
        GameFixture.Click(Guide + "step" + step + "Button");
    }

    [Fact]
    public void NewPlayerGetsTheWelcomeGiftAndFollowsTheGuideToItsEndByPlay()
    {
        // All errors logged during the guide are collected, and none may contain an exception.
        Assert.DoesNotContain("[Exception]", GameFixture.ErrorsOf(FollowTheGuide));
    }

    void FollowTheGuide()
    {
        Register("newbie");
        // The first-login reward panel is closed by clicking its mask, after which the welcome
        // panel shows the configured rewards.
        GameFixture.Click(UI + "FirstLoginRewardPanel/zhezhao");
        // The config string is "id:num|id:num…", so "2:10|301:2" gives two pairs, and slot 1 must
        // read the name of item 2 followed by "x10".
        var rewards = SOLMEREN.Common.CfgData.Instance.Cfg_NewPlayerRewards[0].ClientShowRewards.Split('|').Select(r => r.Split(':')).ToArray();
        int slots = GameFixture.Shown(UI + "QiHangPanel").GetComponent<SOLMEREN.Newbie.QiHangPanel>().ItemGOList.Length;
        Assert.True(slots > 0 && slots <= rewards.Length);
        for (int i = 0; i < slots; i++)
        {
            Assert.Equal(SOLMEREN.Common.CfgModel.Instance.GetCfgItem(int.Parse(rewards[i][0])).ItemName + "x" + rewards[i][1], GameFixture.Text(UI + "QiHangPanel/Item" + (i + 1) + "/Label"));
        }
        Assert.Null(Engine.Find(UI + "FirstLoginRewardPanel"));
        // Cleared so the waits below can only be satisfied by replies that arrive during this
        // guide run.
        goldFish = null;
        bossGold = null;
        GameFixture.Click(UI + "QiHangPanel/button");
        GameFixture.Play(() => Engine.Find(Guide + "tipsLabel") != null && GameFixture.Text(Guide + "tipsLabel").Contains("开炮"));
        GuideStep(1);
        // The first catch drops the diamonds of the server's Newbie table, and tip 2 asks to unlock with them.
        long diamonds = Held(2);
        // Shoots at any fish until the guide's second step appears.
        FishingTests.Shoot(f => true, () => Engine.Find(Guide + "step2") != null);
        Assert.Contains("钻石奖励", GameFixture.Text(Guide + "tipsLabel"));
        GameFixture.Until(() => Held(2) == diamonds + 10);
        // The room's unlock badge offers what the guide shows: multiple 10 for diamonds, paying 300 gold.
        Assert.Equal("10", GameFixture.Text(Badge + "/NeedHide/LabelNextBeishu"));
        Assert.Equal("300", GameFixture.Text(Badge + "/NeedHide/HideUnlock/GlodNum"));
        GuideStep(2);
        GameFixture.Play(() => GameFixture.Text(Guide + "tipsLabel").Contains("恭喜你成功升级炮倍"));
        GuideStep(3);
        GuideStep(4);
        // The guide's volley catches its golden shark, whose gold it asks for.
        GameFixture.Play(() => goldFish != null);
        // The guide's golden shark pays 5000 gold.
        Assert.Equal(5000, goldFish.Gold);
        GuideStep(5);
        GameFixture.Click(UI + "ChouJiangPanel/btnChouJiang");
        GameFixture.Play(() => Engine.Find(UI + "ChouJiangAnim/lingQuDesc") != null);
        // The lottery's first card is picked, then claimed, and the reward dialog confirmed,
        // ending the guide's first part.
        GameFixture.Click(UI + "ChouJiangAnim/transPai/pai1");
        GameFixture.Click(UI + "ChouJiangAnim/btnLingQu");
        GameFixture.Click(UI + "OpenGift/ButtonSubmit");
        GameFixture.Play(() => Engine.Find(Guide + "tipsLabel") != null && GameFixture.Text(Guide + "tipsLabel").Contains("完成了首次抽奖"));
        GameFixture.Play(() => Engine.Find(UI + "2DUI/NewbieGuide(Clone)") == null);
        // The guide's end runs once for each guide window made in this run (each adds its listeners again), a few a frame;
        // one that ran after the boss's part began would stop it. A player reads on a second before the next click.
        float ended = Time.time;
        GameFixture.Play(() => Time.time > ended + 1);
        // Multiple 20 brings the guide's boss, and the missile that it drops finishes it.
        GameFixture.Click(Badge);
        // Clicking the unlock badge raises the multiple to 20, which starts the boss part of the
        // guide.
        GameFixture.Play(() => UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple == 20);
        GuideStep(3);
        GuideStep(4);
        GuideStep(6);
        GuideStep(7);
        GuideStep(8);
        GameFixture.Play(() => bossGold != null);
        // The guide's boss pays 20000 gold.
        Assert.Equal(20000, bossGold.Gold);
        GameFixture.Play(() => Engine.Find(UI + "2DUI/NewbieGuide(Clone)") == null, 10);
        SOLMEREN.Newbie.NewbieNet.Instance.SendGetGoldFishReq();
        SOLMEREN.Newbie.NewbieNet.Instance.SendGetBossGoldReq();
        // Asked again after the guide, both requests must reply with 0 gold, so neither reward
        // pays twice; this needs fresh replies to replace the stored ones.
        GameFixture.Play(() => goldFish.Gold == 0 && bossGold.Gold == 0);
        GameFixture.Click(UI + "2DUI/MainUI/MenuPanel/Btn_Leave");
        GameFixture.Click(UI + "LeaveBuyuScenePanel/Btn_Leave");
        GameFixture.Shown(UI + "LobbyPanel");
        // The guide over, Space fires in the prize race.
        GameFixture.Click(UI + "LobbyPanel/JingJiChang");
        GameFixture.Click(UI + "DaJiangSaiPanel/Btn_Start");
        const string Hud = UI + "2DUI/MainUI/BuyuDaJiangSaiScene/";
        // Firing needs the player's cannon and the race's bullet counter, starting at 100; any
        // change after Space shows that a shot was fired.
        GameFixture.Until(() => SOLMEREN.GameBuyu.Cannon.GetRolePao() != null && Engine.Find(Hud + "CurrentBulletNum") != null && GameFixture.Text(Hud + "CurrentBulletNum") == "100");
        GameFixture.Space();
        GameFixture.Until(() => GameFixture.Text(Hud + "CurrentBulletNum") != "100");
    }
}
