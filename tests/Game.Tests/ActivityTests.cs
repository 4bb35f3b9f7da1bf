/*
 * Tests the activity centre's pages: login rewards, the magic store, the egg smash, the lottery,
 * character collecting, the super coupon, treasure pictures, point draws, prizes, redeem codes and
 * DouEBa. Most tests begin with SocialTests.NewPlayer, so balances and daily limits start from a
 * fresh account, then reach a page with Open, which closes the centre, returns to the lobby and
 * waits for the activity config. Gold and item counts are read from the models. NoToasts clears
 * the screen before an action, so GameFixture.Toast can only match a toast that action raised.
 * Tests that change shared state undo it in finally.
 */
using System;
using System.Linq;
using SOLMEREN.Activity;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.DouEBa;
using SOLMEREN.UserInfo;
using UnityEngine;
using Xunit;

/// <summary>Jobs 39-42: the activity centre, its draws and stores, redeem codes and DouEBa.</summary>
[Collection("game")]
public class ActivityTests
{
    /// <summary>
    /// Right is the centre's content area, where each page is instantiated as
    /// "&lt;Page&gt;(Clone)".
    /// </summary>
    const string Panels = "UI Root/Resolution/", Right = Panels + "ActivitiesPanel/RightContentBg/";

    static long Gold
    {
        get { return UserInfoModel.Instance.UserInfo.Money1; }
    }

    /// <summary>
    /// Reads the bag's count of an item id, such as 301 and 602, which the tests check before and
    /// after use.
    /// </summary>
    static long Count(int item)
    {
        return UserItemsModel.Instance.GetCountById(item);
    }

    /// <summary>Removes the toasts on screen, so that a later check sees only new ones.</summary>
    static void NoToasts()
    {
        foreach (MessageToast t in UnityEngine.Object.FindObjectsOfType<MessageToast>())
        {
            // Destroy takes effect at the end of a frame, so the Step below is needed before any
            // toast search.
            UnityEngine.Object.Destroy(t.gameObject);
        }
        Engine.Step();
    }

    static void Confirm(string text)
    {
        MessageBox box = null;
        // Waits for a box whose text contains the given text, lets it run one frame, then confirms
        // it.
        GameFixture.Until(() => (box = UnityEngine.Object.FindObjectsOfType<MessageBox>().FirstOrDefault(b => b.labelContent.GetComponent<UILabel>().text.Contains(text))) != null);
        Engine.Step();
        Commands.Click(box.BtnConfirm);
    }

    /// <summary>Opens the activity centre from the lobby and picks the activity by its button's title.</summary>
    static void Open(string title)
    {
        // Closing first makes the centre rebuild its pages, so the page reflects the current
        // player.
        Close();
        GameFixture.Lobby();
        ActivityBaseModel m = ActivityBaseModel.Instance;
        // The list is built from config that arrives in several replies, so clicking earlier could
        // show a list without the activity.
        GameFixture.Until(() => m.CfgListMap.Count > 0 && m.configMap.Count == m.needWaitNum && m.currentCollectionNum >= m.needWaitNum);
        GameFixture.Click(Panels + "LobbyPanel/functionMenu/Acticity/Icon");
        // The activities' buttons share one name: the n-th of the list is "activityItemPrefab(Clone)#n".
        string button = null;
        // Tries "#1" to "#40" and takes the first button whose label equals the title; a title
        // further down the list is never found.
        GameFixture.Until(() => (button = Enumerable.Range(1, 40).Select(n => Panels + "ActivitiesPanel/activityItemPrefab(Clone)#" + n)
            .FirstOrDefault(p => Engine.Find(p + "/Label")?.GetComponent<UILabel>().text == title)) != null);
        GameFixture.Click(button);
        Engine.Step();
    }

    /// <summary>Closes the activity centre with its close button (which also forgets its pages).</summary>
    static void Close()
    {
        // Can be called when the centre is not open, as Open and the tests' ends do.
        if (GameObject.Find(Panels + "ActivitiesPanel") != null)
        {
            GameFixture.Click(Panels + "ActivitiesPanel/BtnClose");
        }
    }

    [Fact]
    public void LoginRewardIsClaimedOnce()
    {
        SocialTests.NewPlayer();
        Open("连续登录");
        long gold = Gold;
        GameFixture.Click(Right + "LoginRewardPanel(Clone)/0a11/TaskSubmit");
        // The first day's reward gives 2000 gold and opens the gift panel.
        GameFixture.Until(() => Gold == gold + 2000 && GameObject.Find(Panels + "OpenGift") != null);
        GameFixture.Shown(Right + "LoginRewardPanel(Clone)/0c11/Geted");
        NoToasts();
        // Calling UserOperation on the claimed item directly, instead of clicking, must be refused
        // as already claimed.
        GameObject.Find(Right + "LoginRewardPanel(Clone)/0c11").GetComponent<LoginRewardItem>().UserOperation(null);
        GameFixture.Until(() => GameFixture.Toast("奖励已领取"));
        NoToasts();
        // A day not yet reached is refused, and gold keeps only the single 2000 gain.
        GameObject.Find(Right + "LoginRewardPanel(Clone)/0b12").GetComponent<LoginRewardItem>().UserOperation(null);
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
        Assert.Equal(gold + 2000, Gold);
        Close();
    }

    [Fact]
    public void MagicStoreSellsEachGoodsOncePerDay()
    {
        SocialTests.NewPlayer();
        Open("超值礼包");
        GameObject goods = null;
        // The goods object is the label's grandparent; the wait covers the page filling its list
        // after opening.
        GameFixture.Until(() => (goods = GameObject.Find(Right + "MagicStorePanel(Clone)").GetComponentsInChildren<UILabel>().FirstOrDefault(l => l.text == "锁定卡x5")?.transform.parent.parent.gameObject) != null);
        long gold = Gold, cards = Count(301);
        Engine.Step();
        Commands.Click(goods.transform.Find("Pay").gameObject);
        Confirm("确定花费5000金币购买锁定卡x5吗?");
        // One purchase costs 5000 gold and adds five of item 301.
        GameFixture.Until(() => Gold == gold - 5000 && Count(301) == cards + 5);
        // The goods must then carry an AlreadyBuy marker.
        GameFixture.Until(() => GameObject.Find(Right + "MagicStorePanel(Clone)").GetComponentsInChildren<UILabel>().First(l => l.text == "锁定卡x5").transform.parent.parent.Find("AlreadyBuy") != null);
        // A second purchase through the panel's own operation must not change the counts; the test
        // waits for the gold box instead.
        GameObject.Find(Right + "MagicStorePanel(Clone)").GetComponent<MagicStorePanel>().UserOperation(null);
        Confirm("锁定卡x5");
        GameFixture.Until(() => UnityEngine.Object.FindObjectsOfType<MessageBox>().Any(b => b.labelContent.GetComponent<UILabel>().text.Contains("金币不足, 是否前往商城购买?")));
        Assert.Equal(cards + 5, Count(301));
        Assert.Equal(gold - 5000, Gold);
        Close();
    }

    [Fact]
    public void ZaJinDanFreeHammerSmashesTheSilverEgg()
    {
        SocialTests.NewPlayer();
        Open("砸金蛋");
        GameFixture.Click(Right + "ZaJinDanPanel(Clone)/FreeGetXiaoYinChuiBtn");
        string free = Panels + "ZaJinDan_GetChuiZiPanel/";
        long hammers = Count(602);
        // A new player can take one free silver hammer (item 602).
        Assert.Equal("1", GameFixture.Shown(free + "userCanGetItem2").GetComponent<UILabel>().text);
        GameFixture.Click(free + "silverBtnGet");
        // Claiming adds the hammer and greys the silver button.
        GameFixture.Until(() => Count(602) == hammers + 1 && GameObject.Find(free + "silverBtnGray") != null);
        // The hammer comes as a gift; the smash's gift shows once its animation has played.
        GameFixture.Click(Panels + "OpenGift/ButtonSubmit");
        GameFixture.Until(() => Engine.Find(Panels + "OpenGift") == null);
        NoToasts();
        // A second claim through the panel's operation is refused.
        GameObject.Find(Panels + "ZaJinDan_GetChuiZiPanel").GetComponent<ZaJinDanGetXiaoYinChuiPanel>().UserOperation_GetSilver(null);
        GameFixture.Until(() => GameFixture.Toast("奖励已领取"));
        GameFixture.Click(free + "CloseBtn");
        GameFixture.Click(Right + "ZaJinDanPanel(Clone)/BtnZaYinDan");
        // Smashing the silver egg uses the hammer, bringing the count back to its value before
        // claiming.
        GameFixture.Until(() => Count(602) == hammers);
        // The eggs' buttons come back once the smash has shown.
        GameFixture.Until(() => !GameFixture.Shown(Right + "ZaJinDanPanel(Clone)").GetComponent<ZaJinDanPanel>().InZaDanState);
        GameFixture.Click(Panels + "OpenGift/ButtonSubmit");
        GameFixture.Until(() => Engine.Find(Panels + "OpenGift") == null);
        // The idle animation starts 0.2 s (wall clock) after the smash and loops every second; its loops show no reward.
        System.Threading.Thread.Sleep(300);
        Engine.Run(3);
        Assert.Null(Engine.Find(Panels + "OpenGift"));
        Close();
    }

    [Fact]
    public void LotteryTenDrawsCountTowardsTheDailyLimit()
    {
        SocialTests.NewPlayer();
        Open("幸运转盘");
        string lottery = Right + "LotteryPanel(Clone)/";
        // A new player starts at 0 of 20 draws today.
        Assert.Equal("今日已使用次数: 0/20", GameFixture.Shown(lottery + "UILabelLimitTime").GetComponent<UILabel>().text);
        Assert.Equal("金币", GameFixture.Text(lottery + "zhuanPan/Slot1/Name"));
        GameFixture.Click(lottery + "CJBtn10Times");
        // One ten-draw press counts as ten towards the limit.
        GameFixture.Until(() => GameFixture.Text(lottery + "UILabelLimitTime") == "今日已使用次数: 10/20");
        GameFixture.Shown(lottery + "RewardPrefab(Clone)");
        Close();
    }

    [Fact]
    public void LotteryDrawShortOfDiamondsSaysSo()
    {
        SocialTests.NewPlayer();
        // The new player's 20 diamonds go on two purchases of 10万金币 (10 diamonds each) in the shop that the bag opens.
        GameFixture.Click(Panels + "LobbyPanel/functionMenu/Bag/Icon");
        GameFixture.Click(Panels + "UserInfoPanel/glod/AddGlod");
        // Two passes: after the first purchase diamonds must read 10, after the second 0.
        for (int diamonds = 10; diamonds >= 0; diamonds -= 10)
        {
            SOLMEREN.ShoppingMall.MallGoodsItemPanel goods = null;
            // Goods 1001 is looked for again on each pass, since the shop may rebuild its items
            // after a purchase.
            GameFixture.Until(() => (goods = GameFixture.Shown(Panels + "ShoppingMallPanel").GetComponentsInChildren<SOLMEREN.ShoppingMall.MallGoodsItemPanel>().FirstOrDefault(m => m.itemData.GoodsId == 1001)) != null);
            Engine.Step();
            Commands.Click(goods.gameObject);
            Confirm("确定购买10万金币吗?");
            GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Money2 == diamonds);
        }
        Open("幸运转盘");
        string lottery = Right + "LotteryPanel(Clone)/";
        NoToasts();
        GameFixture.Click(lottery + "CJBtn1Time");
        // With no diamonds the draw is refused and the day's count stays at 0.
        GameFixture.Until(() => GameFixture.Toast("钻石不足"));
        Assert.Equal("今日已使用次数: 0/20", GameFixture.Text(lottery + "UILabelLimitTime"));
        Close();
    }

    [Fact]
    public void JiZiDrawsOnceAllCharactersAreBought()
    {
        SocialTests.NewPlayer();
        Open("集字有礼");
        string jizi = Right + "JiZiPanel(Clone)/";
        NoToasts();
        GameFixture.Click(jizi + "btnChouJiang");
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
        GameObject[] zi = null;
        // The page must show exactly three characters before buying them.
        GameFixture.Until(() => (zi = GameObject.Find(Right + "JiZiPanel(Clone)").GetComponentsInChildren<Transform>().Where(t => t.name == "ziItem(Clone)").Select(t => t.gameObject).ToArray()).Length == 3);
        foreach (GameObject one in zi)
        {
            // Each character object carries its item id in GameObjectData.
            int id = ((CommonItemNum)SOLMEREN.Lib.GameObjectData.Get(one).GetValue()).itemId;
            long gold = Gold;
            NoToasts();
            Engine.Step();
            // Clicking a character selects it for the exchange button.
            Commands.Click(one);
            GameFixture.Click(jizi + "btnDuiHuan");
            GameFixture.Until(() => GameFixture.Toast("兑换成功"));
            // Each character costs 5000 gold and raises both its count and label to 1.
            GameFixture.Until(() => Gold == gold - 5000 && Count(id) == 1 && one.transform.Find("Num").GetComponent<UILabel>().text == "1");
        }
        GameFixture.Click(jizi + "btnChouJiang");
        // Drawing consumes one of each character, bringing every count and label to 0, and opens
        // the gift panel.
        GameFixture.Until(() => zi.All(one => Count(((CommonItemNum)SOLMEREN.Lib.GameObjectData.Get(one).GetValue()).itemId) == 0 && one.transform.Find("Num").GetComponent<UILabel>().text == "0"));
        GameFixture.Shown(Panels + "OpenGift");
        Close();
    }

    [Fact]
    public void SuperCouponIsBoughtWithDiamondsAndDiscountsTheShop()
    {
        SocialTests.NewPlayer();
        try
        {
            Open("超级优惠券");
            string coupon = Right + "SuperCoupon(Clone)/";
            // The first goods of mall type 18 is the coupon the page sells; its title is what the
            // confirm box shows.
            Cfg_Mall goods = SOLMEREN.ShoppingMall.ShoppingMallModel.Instance.GetGoodsSortByMallType(18).First();
            long diamonds = UserInfoModel.Instance.UserInfo.Money2;
            Assert.Equal("Bth_goumai", GameFixture.Shown(coupon + "Btn").GetComponent<UISprite>().spriteName);
            GameFixture.Click(coupon + "Btn");
            Confirm(goods.GoodsTitle);
            GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Money2 == diamonds - goods.CostItemNum);
            // Once bought, the button sprite changes from buy to use.
            GameFixture.Until(() => GameObject.Find(coupon + "Btn").GetComponent<UISprite>().spriteName == "Bth_shiyong");
            GameFixture.Click(coupon + "Btn");
            GameFixture.Shown(Panels + "ShoppingMallPanel/BtnZheKouQuan");
            // The shop's prices show the coupon's discount (80 in the data) beside the full price.
            SOLMEREN.ShoppingMall.MallGoodsItemPanel gold = null;
            GameFixture.Until(() => (gold = UnityEngine.Object.FindObjectsOfType<SOLMEREN.ShoppingMall.MallGoodsItemPanel>().FirstOrDefault(m => m.itemData.GoodsId == 1001)) != null);
            GameFixture.Until(() => gold.allPrice.gameObject.activeSelf);
            // Integer arithmetic: a cost of 10 diamonds gives 10 × 80 / 100 = 8, and any fraction
            // is dropped.
            long price = (long)CfgModel.Instance.GetCfgMall(1001).CostItemNum * 80 / 100;
            Assert.Equal(price.ToString(), gold.price.text);
            // Buying it takes the price shown.
            diamonds = UserInfoModel.Instance.UserInfo.Money2;
            Commands.Click(gold.gameObject);
            Confirm(gold.itemData.GoodsTitle);
            GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Money2 != diamonds);
            // The diamonds taken must equal the discounted price, not the full cost.
            Assert.Equal(diamonds - price, UserInfoModel.Instance.UserInfo.Money2);
        }
        finally
        {
            // Runs whether or not the checks pass.
            ItemsTests.OwnPlayer();
        }
    }

    [Fact]
    public void BaiJinXunBaoShowsItsPictureAndOpensTheMall()
    {
        Open("百金寻宝");
        // The picture has loaded once the waiting text is gone; clicking it opens the shop.
        GameFixture.Until(() => GameObject.Find(Right + "BaiJinXunBaoPanel(Clone)/WaitingText") == null);
        GameFixture.Click(Right + "BaiJinXunBaoPanel(Clone)/BaiJinXunBaoTexture");
        GameFixture.Shown(Panels + "ShoppingMallPanel");
        Close();
    }

    [Fact]
    public void FishCaughtInARoomEarnTheGrandDrawPoints()
    {
        SocialTests.NewPlayer();
        // Draw 109 tracks the points; a new player starts at 0.
        ChouDaJiangModel draw = ChouDaJiangModel.GetOne(109);
        Assert.Equal(0, draw.CurrentJifen);
        GameFixture.Click(Panels + "LobbyPanel/StartGame");
        // Waits until the own cannon exists and fish are present.
        GameFixture.Play(() => SOLMEREN.GameBuyu.Cannon.GetRolePao() != null && SOLMEREN.GameBuyu.FishManager.Instance.fishMap.Count > 0, 30);
        GameFixture.Play(() =>
        {
            GameObject guide = Engine.Find(Panels + "2DUI/NewbieGuide(Clone)/step1Button");
            // Picks the live fish with the lowest multiple that is more than 50 units from the
            // lower-left edges.
            SOLMEREN.GameBuyu.FishBase fish = SOLMEREN.GameBuyu.FishManager.Instance.fishMap.Values.Where(f => f.Data.DeadInfo == null && f.GetFishPos().x > 50 && f.GetFishPos().y > 50)
                .OrderBy(f => f.Data.fishMultiple).FirstOrDefault();
            // A newbie guide step blocks play, so it is clicked away before firing.
            if (guide != null)
            {
                Commands.Click(guide);
            }
            else if (fish != null && SOLMEREN.GameBuyu.Bullet.bulletMap.Count < 4)
            {
                SOLMEREN.GameBuyu.Cannon.GetRolePao().SendFireCMD(fish.GetFishPos());
            }
            // Play ends once at least 5 points are earned.
            return draw.CurrentJifen >= 5;
        }, 30);
        Open("抽大奖");
        Assert.Equal(draw.CurrentJifen.ToString(), GameFixture.Text(Right + "ChouDaJiangPanel(Clone)/Label_Score"));
        int points = draw.CurrentJifen;
        GameFixture.Click(Right + "ChouDaJiangPanel(Clone)/Btn_ChouJiang");
        // One draw records one prize and takes 5 points.
        GameFixture.Until(() => draw.alreadyGetPrizeID.Length == 1 && draw.CurrentJifen == points - 5);
        GameFixture.Play(() => GameObject.Find(Panels + "OpenGift") != null, 15);
        Close();
    }

    [Fact]
    public void PrizesOutOfReachAreRefused()
    {
        SocialTests.NewPlayer();
        Open("开心赢大奖");
        KaiXinYingDaJiangItem prize = null;
        GameFixture.Until(() => (prize = GameObject.Find(Right + "KaiXinYingDaJiangPanel(Clone)").GetComponentsInChildren<KaiXinYingDaJiangItem>().FirstOrDefault()) != null);
        // A new player's prize shows as not yet earned.
        Assert.NotNull(GameObject.Find(Right + "KaiXinYingDaJiangPanel(Clone)/0b550000/UngetedLable"));
        long gold = Gold;
        NoToasts();
        prize.UserOperation(null);
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
        Close();
        NoToasts();
        Open("抽大奖");
        // With no points, the draw is refused.
        Assert.Equal("0", GameFixture.Shown(Right + "ChouDaJiangPanel(Clone)/Label_Score").GetComponent<UILabel>().text);
        GameFixture.Click(Right + "ChouDaJiangPanel(Clone)/Btn_ChouJiang");
        // The draw button's collider is enabled again after the refusal, and gold is unchanged.
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成") && GameObject.Find(Right + "ChouDaJiangPanel(Clone)/Btn_ChouJiang").GetComponent<BoxCollider>().enabled);
        Assert.Equal(gold, Gold);
        Close();
    }

    [Fact]
    public void RedeemCodeGivesItsGiftOnce()
    {
        SocialTests.NewPlayer();
        Open("兑换码");
        string panel = Right + "DuiHuanMaPanel(Clone)/";
        // An unknown code must be refused as invalid.
        GameFixture.Shown(panel + "inputExchangeKey").GetComponent<UIInput>().value = "NOSUCHCODE";
        NoToasts();
        GameFixture.Click(panel + "sendKeyBtn");
        GameFixture.Until(() => GameFixture.Toast("兑换码无效"));
        long gold = Gold;
        GameFixture.Shown(panel + "inputExchangeKey").GetComponent<UIInput>().value = "WELCOME2024";
        GameFixture.Click(panel + "sendKeyBtn");
        // The valid code gives 20000 gold and the gift panel.
        GameFixture.Until(() => Gold == gold + 20000 && GameObject.Find(Panels + "OpenGift") != null);
        NoToasts();
        // Sending it again is refused, so gold rises only once.
        GameFixture.Click(panel + "sendKeyBtn");
        GameFixture.Until(() => GameFixture.Toast("奖励已领取"));
        Assert.Equal(gold + 20000, Gold);
        Close();
    }

    [Fact]
    public void DouEBaHitsAndExchangesPoints()
    {
        SocialTests.NewPlayer();
        GameFixture.Click(Panels + "LobbyPanel/functionMenu/ACTIconsBtnGrid/DouEBa/Icon");
        string p = Panels + "DouEBaPanel/";
        try
        {
            GameFixture.Shown(p + "BtnExchange");
            // The lobby is hidden while DouEBa is open.
            Assert.Null(GameObject.Find(Panels + "LobbyPanel"));
            long fists = Count(621), points = UserInfoModel.Instance.Money12;
            // Reporting the code "DOUEBA" gives two fists (item 621) and 100 points.
            ActivityNet.Instance.Send_Activity_Report_CDKey(0, "DOUEBA");
            GameFixture.Until(() => Count(621) == fists + 2);
            // Points are money type 12, requested explicitly, since the test waits for the model
            // to hold the new value.
            UserInfoNet.Instance.GetUserMoneyReq(12);
            GameFixture.Until(() => UserInfoModel.Instance.Money12 == points + 100);
            points = UserInfoModel.Instance.Money12;
            GameFixture.Click(p + "BtnRedQuanTao");
            // One hit uses a fist and adds 5, 10 or 20 points.
            GameFixture.Until(() => Count(621) == fists + 1 && UserInfoModel.Instance.Money12 > points);
            Assert.Contains(UserInfoModel.Instance.Money12 - points, new long[] { 5, 10, 20 });

            points = UserInfoModel.Instance.Money12;
            GameFixture.Click(p + "BtnExchange");
            AwardItemPanel award = null;
            // The "5万金币" award is found by its name in the points shop and shows a stock of 20.
            GameFixture.Until(() => (award = GameObject.Find(p + "jifenPanel")?.GetComponentsInChildren<AwardItemPanel>().FirstOrDefault(a => a.labName.text == "5万金币")) != null);
            Assert.Equal("库存：20", award.labKuCunNum.text);
            NoToasts();
            Commands.Click(award.BtnGetClick);
            GameFixture.Until(() => GameFixture.Toast("兑换成功"));
            // The exchange costs 100 points and then appears in the record.
            GameFixture.Until(() => UserInfoModel.Instance.Money12 == points - 100);
            GameFixture.Click(p + "jifenPanel/BtnGetRecord");
            GameFixture.Until(() => GameObject.Find(p + "getRecordPanel")?.GetComponentsInChildren<UILabel>().Any(l => l.text.Contains("5万金币")) == true);
        }
        finally
        {
            // Closing brings the lobby back even when a check fails, so later tests start from the
            // lobby.
            GameFixture.Click(p + "BtnClose");
            GameFixture.Shown(Panels + "LobbyPanel");
        }
    }
}
