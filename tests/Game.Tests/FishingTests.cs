using System;
using System.Diagnostics;
using System.Linq;
using Msg;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.UserInfo;
using UnityEngine;
using Xunit;

[Collection("game")]
public class FishingTests
{
    const string Guide = "UI Root/Resolution/2DUI/NewbieGuide(Clone)/step1Button";
    const string Menu = "UI Root/Resolution/2DUI/MainUI/MenuPanel/";
    static ReportCatchFish lastCatch;
    static ChangeTableRep lastChange;
    static GetTicketRep lastTicket;
    static ReceiveShipwreckTreasureRep lastBox;
    static NewPlayerXuanShangGetRewardRep lastBounty;
    static ReportUseSkill lastSkill;

    static FishingTests()
    {
        MessageCenter.Instance.addObsever(PCK.ReportCatchFishId, d => lastCatch = ReportCatchFish.Parser.ParseFrom(d));
        MessageCenter.Instance.addObsever(PCK.ChangeTableRepId, d => lastChange = ChangeTableRep.Parser.ParseFrom(d));
        MessageCenter.Instance.addObsever(PCK.GetTicketRepId, d => lastTicket = GetTicketRep.Parser.ParseFrom(d));
        MessageCenter.Instance.addObsever(PCK.ReceiveShipwreckTreasureRepId, d => lastBox = ReceiveShipwreckTreasureRep.Parser.ParseFrom(d));
        MessageCenter.Instance.addObsever(PCK.NewPlayerXuanShangGetRewardRepId, d => lastBounty = NewPlayerXuanShangGetRewardRep.Parser.ParseFrom(d));
        MessageCenter.Instance.addObsever(PCK.ReportUseSkillItemId, d => lastSkill = ReportUseSkill.Parser.ParseFrom(d));
    }

    /// <summary>Lobby → quick start (or another way in) → the room's table with fish; a new player's first shot is the beginner guide's.</summary>
    static void EnterRoom(Action enter = null)
    {
        GameFixture.Lobby();
        (enter ?? QuickStart)();
        GameFixture.Play(() => Cannon.GetRolePao() != null && Singleton<FishManager>.Instance.fishMap.Count > 0);
        float t = Time.time;
        GameFixture.Play(() => Engine.Find(Guide) != null || Time.time > t + 1.5f);
        if (Engine.Find(Guide) != null)
        {
            GameFixture.Click(Guide);
        }
    }

    /// <summary>
    /// The lobby's quick start, once what a player's room load outlasts is over (both on the wall clock): the last room's
    /// catch gold leaves OutsideGold 3 s after the catch (GlobalTaskQueue, on whichever seat is the player's then), and
    /// FastStart ignores a start within 0.5 s of the last one.
    /// </summary>
    internal static void QuickStart()
    {
        long[] due = GlobalTaskQueue.TaskIdList.Where(t => t <= DateTime.Now.AddSeconds(3.1).Ticks).ToArray();
        DateTime next = (DateTime)typeof(FastStart).GetField("nextClikTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        GameFixture.Until(() => DateTime.Now > next && !due.Any(GlobalTaskQueue.TaskIdList.Contains));
        GameFixture.Click("UI Root/Resolution/LobbyPanel/StartGame");
    }

    static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        GameFixture.Play(() => clock.Elapsed.TotalSeconds > seconds, seconds + 5);
    }

    /// <summary>
    /// Shoots (as the held mouse does: Cannon.SendFireCMD at the fish's place) at the fish that match, a few bullets
    /// in flight at a time, until done.
    /// </summary>
    internal static void Shoot(Func<FishBase, bool> target, Func<bool> done, float seconds = 20f)
    {
        GameFixture.Play(() =>
        {
            FishBase fish = Singleton<FishManager>.Instance.fishMap.Values.Where(f => target(f) && f.Data.DeadInfo == null && f.GetFishPos().x > 50 && f.GetFishPos().y > 50)
                .OrderBy(f => f.Data.fishMultiple).FirstOrDefault();
            if (fish != null && Bullet.bulletMap.Count < 4)
            {
                Cannon.GetRolePao().SendFireCMD(fish.GetFishPos());
            }
            return done();
        }, seconds);
    }

    /// <summary>
    /// Catches a bonus fish (彩金鱼): it counts for the draw and gives a shipwreck play. When the last bullets have
    /// landed, the seat's gold is the server's.
    /// </summary>
    static void CatchBonusFish()
    {
        int plays = Singleton<ChenChuanModel>.Instance.playCount;
        Shoot(f => f.Data.config.IsCaiJinYu == 1, () => Singleton<ChenChuanModel>.Instance.playCount > plays);
        GameFixture.Play(() => Bullet.bulletMap.Count == 0);
        Wait(0.3f);
    }

    /// <summary>
    /// The jackpot's info, once a tier is reached: it slid out with the bonus fish's ticket info and slides back after 5 s
    /// (the last bullets may take longer), when the button brings it out again.
    /// </summary>
    static void Jackpot()
    {
        const string button = "UI Root/Resolution/2DUI/MainUI/ChouJiangButton/";
        GameFixture.Play(() => ChouJiangModel.Instance.caiJinType > 0);
        if (Engine.Find(button + "info") == null)
        {
            GameFixture.Click(button + "btnChouJiang");
        }
        GameFixture.Play(() => Engine.Find(button + "info") != null);
    }

    /// <summary>The jackpot's info slides out: its draw, confirmed when a higher tier is still to come.</summary>
    static void Draw()
    {
        GameFixture.Click("UI Root/Resolution/2DUI/MainUI/ChouJiangButton/info");
        GameFixture.Click("UI Root/Resolution/ChouJiangPanel/btnChouJiang");
        if (ChouJiangModel.Instance.caiJinType < ChouJiangModel.Instance.caiJinTypeMax)
        {
            Confirm("奖金，确定现在抽奖吗？");
        }
    }

    /// <summary>What the player holds of an item: the currencies from the user info, the rest from the bag.</summary>
    static long Owned(int item)
    {
        UserInfoRep u = UserInfoModel.Instance.UserInfo;
        return item == 1 ? u.Money1 : item == 2 ? u.Money2 : item == 3 ? u.Money3 : item == 4 ? u.Money4 : SOLMEREN.Bag.UserItemsModel.Instance.GetCountById(item);
    }

    static void Confirm(string text)
    {
        GameFixture.Until(() => Box(text));
        Engine.Step();
        Commands.Click(UnityEngine.Object.FindObjectsOfType<MessageBox>().First(b => b.labelContent.GetComponent<UILabel>().text.Contains(text)).BtnConfirm);
    }

    static bool Box(string text)
    {
        return UnityEngine.Object.FindObjectsOfType<MessageBox>().Any(b => b.labelContent.GetComponent<UILabel>().text.Contains(text));
    }

    [Fact]
    public void TheRoomListSeatsThePlayerAtThePickedTable()
    {
        const string rooms = "UI Root/Resolution/RoomPanel/";
        ItemsTests.NewPlayer("rooms-300");
        try
        {
            // The hall's 聚龙 button opens from multiple 300: 神秘海域 (scene 7) has tables to pick.
            ItemsTests.PlayUpTo(300);
            GameFixture.Click("UI Root/Resolution/LobbyPanel/Julong");
            GameFixture.Shown(rooms + "contentTable/table2_0003");
            Assert.Equal(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgScene(7).TableCount, RoomCreateModel.Instance.tableData.Count);
            GameFixture.Click(rooms + "btnCreate");
            GameFixture.Until(() => GameFixture.Toast("VIP6才能创建房间"));
            GameFixture.Click(rooms + "contentTable/table2_0003");
            GameFixture.Play(() => Cannon.GetRolePao() != null && Singleton<FishManager>.Instance.fishMap.Count > 0);
            Assert.Equal("BuyuPet", SOLMEREN.Lib.SceneManager.GetCurrentScene());
            Assert.Equal(GameType.ShenMi, Game.GetOne().GetGameType());
            GameFixture.Click(Menu + "Btn_Leave");
            Confirm("是否退出游戏？");
            GameFixture.Shown("UI Root/Resolution/LobbyPanel");
            Assert.Equal("main", SOLMEREN.Lib.SceneManager.GetCurrentScene());
        }
        finally
        {
            ItemsTests.OwnPlayer();
        }
    }

    [Fact]
    public void APasswordRoomIsRefusedBelowVip6ByTheServerToo()
    {
        const string rooms = "UI Root/Resolution/RoomPanel/", pwd = "UI Root/Resolution/RoomCreatePwdPanel/";
        GameFixture.Lobby();
        GamePuTongController.Instance.SendSelectGameSvr(7, false);
        GameFixture.Shown(rooms + "contentTable/table2_0003");
        // VIP levels come from top-ups (unpaid here): the create button refuses (TheRoomListSeats...); the dialog that it
        // opens past its check asks for a password, then meets the server's own check.
        RoomCreateController.Instance.ShowPwd(0);
        GameFixture.Shown(pwd + "InputName").GetComponent<UIInput>().value = "vip room";
        GameFixture.Click(pwd + "BtnConfirm");
        GameFixture.Until(() => GameFixture.Toast("请输入密码"));
        GameFixture.Shown(pwd + "InputPwd").GetComponent<UIInput>().value = "1234";
        GameFixture.Click(pwd + "BtnConfirm");
        GameFixture.Until(() => GameFixture.Toast("VIP等级不足"));
        Assert.Equal("main", SOLMEREN.Lib.SceneManager.GetCurrentScene());
        GameFixture.Click(rooms + "BtnClose");
    }

    [Fact]
    public void QuickStartSeatsThePlayerAtATableWithFish()
    {
        EnterRoom();
        Assert.Equal("Buyu", SOLMEREN.Lib.SceneManager.GetCurrentScene());
        Assert.Equal(WhereAmI.Gaming, ManagerRoot.Instance.whereAmI);
        Cannon seat = Cannon.GetRolePao();
        Assert.Equal(0, User.Role.Pit);
        GameFixture.Play(() => seat.labelNick.text == UserInfoModel.Instance.UserInfo.Nick);
        Assert.Equal(User.Role.GetShowGold().ToString(), seat.labelCurrGold.text);
    }

    /// <summary>
    /// Clicks an icon of the mode list: a side icon turns to the middle (the carousel takes 0.3 s a turn), where a click
    /// enters its scene.
    /// </summary>
    static void ModeIcon(string name)
    {
        const string modes = "UI Root/Resolution/JingDianPanel/";
        GameFixture.Shown(modes + name);
        Wait(0.4f);
        if (Engine.Find(modes + name).GetComponent<SOLMEREN.Lobby.GameIconAnim>().CurrentPlace != SOLMEREN.Lobby.GameIconAnim.Place.Center)
        {
            GameFixture.Click(modes + name);
        }
        GameFixture.Click(modes + name);
    }

    [Fact]
    public void RoomEntryRulesRefuseWithTheConfigText()
    {
        GameFixture.Lobby();
        // The hall's 聚龙 and 首领 buttons need cannon multiple 300.
        GameFixture.Click("UI Root/Resolution/LobbyPanel/Julong");
        GameFixture.Until(() => Box("炮倍达到300才能进入"));
        // The mode list's 富饶场 (scene 3) needs cannon multiple 10: the client refuses before asking the server.
        GameFixture.Click("UI Root/Resolution/LobbyPanel/Jingdian");
        ModeIcon("Btn_300");
        GameFixture.Until(() => Box("炮倍达到10才能进入"));
        Assert.Equal("main", SOLMEREN.Lib.SceneManager.GetCurrentScene());
        ModeIcon("Btn_30");
        GameFixture.Play(() => Cannon.GetRolePao() != null);
        Assert.Equal(GameType.JingDian_30, Game.GetOne().GetGameType());
    }

    [Fact]
    public void ShootingPaysTheFireAndACatchPaysGold()
    {
        EnterRoom();
        Cannon seat = Cannon.GetRolePao();
        int mul = User.Role.CurrCannonMul;
        long before = User.Role.Money1;
        lastCatch = null;
        Assert.True(seat.SendFireCMD(Singleton<FishManager>.Instance.fishMap.Values.First().GetFishPos()));
        Assert.Equal(before - mul, User.Role.Money1);
        Shoot(f => true, () => lastCatch != null && lastCatch.UserId == User.Role.Id);
        ReportCatchFish c = lastCatch;
        Assert.True(c.AddGold > 0);
        Assert.True(Singleton<FishManager>.Instance.GetFish(c.FishId) == null || Singleton<FishManager>.Instance.GetFish(c.FishId).Data.DeadInfo != null);
        GameFixture.Until(() => User.Role.OutsideGold == 0 && seat.labelCurrGold.text == User.Role.Money1.ToString());
    }

    [Fact]
    public void TheFishGuideListsTheRoomsFishFromTheConfig()
    {
        EnterRoom();
        GameFixture.Click(Menu + "Btn_Chongzhi");
        SOLMEREN.FishKind.FishKindPanel panel = GameFixture.Shown("UI Root/Resolution/FishKindPanel").GetComponent<SOLMEREN.FishKind.FishKindPanel>();
        var kinds = Singleton<SOLMEREN.Common.CfgData>.Instance.Cfg_FishKinds.Where(k => k.SceneId == (int)Game.GetOne().GetGameType()).ToList();
        Assert.NotEmpty(kinds);
        foreach (var (item, group) in new[] { (panel.BossItem, kinds.Where(k => k.IsBoss == 1)), (panel.GoldFishItem, kinds.Where(k => k.IsBoss == 0 && k.IsCaiJinYu == 1)), (panel.NormalFishItem, kinds.Where(k => k.IsBoss == 0 && k.IsCaiJinYu == 0)) })
        {
            var shown = item.transform.parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.Find("TexMultiple").GetComponent<UILabel>().text);
            Assert.Equal(group.Select(k => k.FishMultiple.Replace('|', '~')), shown);
        }
    }

    [Fact]
    public void LockAndFreezeCardsActOnTheFishForTheirTimeAndCostOneCardEach()
    {
        EnterRoom();
        // The lock card waits for a fish: a press on a swimming one (no other fish near) sends the lock for it (request
        // 50026 with its id), and the next shot flies at it.
        int locks = SOLMEREN.Bag.UserItemsModel.Instance.GetCountById(301);
        Assert.True(locks > 0);
        GameFixture.Click("UI Root/Resolution/2DUI/MainUI/SkillPanel/SkillSuoDing");
        GameFixture.Play(() => Singleton<SkillModel>.Instance.isSuoDingReady && Bullet.bulletMap.Count == 0);
        var fishes = Singleton<FishManager>.Instance.fishMap.Values;
        FishBase fish = null;
        GameFixture.Play(() => (fish = fishes.FirstOrDefault(f => f.Data.DeadInfo == null && PositionUtil.InRange(f.GetFishPos(), new Rect(100, 300, 1720, 680))
            && fishes.All(o => o == f || Vector3.Distance(o.GetFishPos(), f.GetFishPos()) > 80))) != null);
        Vector3 at = PositionUtil.Default2RealPos(fish.GetFishPos());
        GameFixture.Press("UI Root/Resolution/2DUI/MainUI/MousePos", at.x, at.y);
        GameFixture.Play(() => User.Role.lockFishId == fish.Data.id);
        Bullet shot = null;
        GameFixture.Play(() => (shot = Bullet.bulletMap.Values.Select(b => b.GetComponent<Bullet>()).FirstOrDefault(b => b.ownerId == User.Role.Id)) != null);
        Vector3 to = fish.GetFishPos() - shot.startPos;
        Assert.InRange(shot.rotationHudu - Math.Atan2(to.y, to.x), -0.05, 0.05);
        GameFixture.Play(() => SOLMEREN.Bag.UserItemsModel.Instance.GetCountById(301) == locks - 1);

        int cards = SOLMEREN.Bag.UserItemsModel.Instance.GetCountById(302);
        Assert.True(cards > 1);
        Cfg_Item card = CfgModel.Instance.GetCfgItem(302);
        Assert.True(card.LastTime > 1 && card.CDTime >= card.LastTime);
        string skill = "UI Root/Resolution/2DUI/MainUI/SkillPanel/SkillFreeze";
        GameFixture.Click(skill);
        GameFixture.Play(() => Singleton<SkillModel>.Instance.isBingDong);
        float used = Time.time;
        GameFixture.Play(() => Engine.Find(skill + "/txtNum").GetComponent<UILabel>().text == (cards - 1).ToString());
        Assert.Contains(Singleton<FishManager>.Instance.fishMap.Values, f => f.Data.freezeState);
        // Within the cool-down the button sends nothing; the fish stay frozen for the card's LastTime.
        GameFixture.Click(skill);
        GameFixture.Play(() => Time.time > used + card.LastTime - 1, card.LastTime + 5);
        Assert.True(Singleton<SkillModel>.Instance.isBingDong);
        Assert.Contains(Singleton<FishManager>.Instance.fishMap.Values, f => f.Data.freezeState);
        GameFixture.Play(() => !Singleton<SkillModel>.Instance.isBingDong && !Singleton<FishManager>.Instance.fishMap.Values.Any(f => f.Data.freezeState));
        Assert.Equal(cards - 1, SOLMEREN.Bag.UserItemsModel.Instance.GetCountById(302));
        GameFixture.Play(() => Time.time > used + card.CDTime, card.CDTime + 5);
        GameFixture.Click(skill);
        GameFixture.Play(() => Singleton<SkillModel>.Instance.isBingDong && SOLMEREN.Bag.UserItemsModel.Instance.GetCountById(302) == cards - 2);
    }

    [Fact]
    public void AWarheadFromTheShopHitsABigFishAndPaysItsGold()
    {
        const string warheads = "UI Root/Resolution/2DUI/MainUI/DanTouPanel/";
        ItemsTests.NewPlayer("warhead");
        try
        {
            GameFixture.Click("UI Root/Resolution/LobbyPanel/functionMenu/Bag/Icon");
            GameFixture.Click("UI Root/Resolution/UserInfoPanel/glod/AddGlod");
            GameFixture.Click("UI Root/Resolution/ShoppingMallPanel/LeftBtns/SkillCard");
            SOLMEREN.ShoppingMall.MallGoodsItemPanel goods = null;
            GameFixture.Until(() => (goods = UnityEngine.Object.FindObjectsOfType<SOLMEREN.ShoppingMall.MallGoodsItemPanel>().FirstOrDefault(m => m.itemData.GoodsId == 1008)) != null
                && UIEventListener.Get(goods.gameObject).onClick != null);
            Commands.Click(goods.gameObject);
            Confirm("青铜导弹");
            GameFixture.Until(() => Owned(304) == 1);
            // The newbie room's fish are too small for a warhead (Cfg_Fish.LockSign2): it says so and keeps the missile.
            EnterRoom(() => { GameFixture.Click("UI Root/Resolution/LobbyPanel/Jingdian"); ModeIcon("Btn_XinShou"); });
            GameFixture.Click(warheads + "danTou");
            GameFixture.Click(warheads + "DanTou304");
            GameFixture.Play(() => GameFixture.Toast("场上没有导弹可以攻击的鱼"));
            // In the quick start's room it hits a big fish on the screen, pays its gold and is spent.
            EnterRoom();
            Assert.Equal(1, Owned(304));
            GameFixture.Play(() => Singleton<FishManager>.Instance.fishMap.Values.Any(f => f.Data.config.LockSign2 == 1 && PositionUtil.InRange(f.GetFishPos(), new Rect(200, 200, 1520, 680))), 60);
            long gold = Owned(1);
            lastSkill = null;
            string errors = GameFixture.ErrorsOf(() =>
            {
                GameFixture.Click(warheads + "danTou");
                GameFixture.Click(warheads + "DanTou304");
                GameFixture.Play(() => lastSkill != null && lastSkill.UserId == User.Role.Id);
                FishBase fish = Singleton<FishManager>.Instance.GetFish(lastSkill.FishIds.Single());
                Assert.Equal(1, fish.Data.config.LockSign2);
                Assert.True(lastSkill.DaoDanMul > 1 && lastSkill.GetGold == lastSkill.DaoDanMul * User.Role.CurrCannonMul);
                GameFixture.Play(() => Owned(304) == 0 && Owned(1) == gold + lastSkill.GetGold && fish.Data.DeadInfo != null);
                // The hit's popup shows (in the player's tree) the warhead's multiple, counts up to its gold and leaves by itself.
                const string Popup = "BuyuCanvas/Skill/Fx_DanTouFanBei(Clone)";
                GameFixture.Shown(Popup);
                GameFixture.Play(() =>
                {
                    string tree = GameFixture.Tree(Popup);
                    return tree.Contains("txtMuti \"" + lastSkill.DaoDanMul + "\"") && tree.Contains("txtGold \"" + lastSkill.GetGold + "\"");
                });
                GameFixture.Play(() => Engine.Find(Popup) == null);
            });
            Assert.DoesNotContain("[Exception]", errors);
        }
        finally
        {
            ItemsTests.OwnPlayer();
        }
    }

    [Fact]
    public void SkillsWithoutCardsAreRefused()
    {
        EnterRoom();
        Assert.Equal(0, SOLMEREN.Bag.UserItemsModel.Instance.GetCountById(303));
        GameFixture.Click("UI Root/Resolution/2DUI/MainUI/SkillPanel/SkillZhaoHuan");
        GameFixture.Play(() => GameFixture.Toast("你还没有这个道具哦~"));
        Assert.False(Singleton<SkillModel>.Instance.isZhaoHuan);
    }

    [Fact]
    public void RoomChatReachesTheTable()
    {
        EnterRoom();
        string chat = "UI Root/Resolution/2DUI/MainUI/Pao0/panelPaoMenu/Chat";
        if (Engine.Find(chat) == null)
        {
            GameFixture.Click("UI Root/Resolution/2DUI/MainUI/Pao0/FunctionButton");
        }
        GameFixture.Click(chat);
        string text = "hello " + Environment.TickCount;
        GameFixture.Shown("UI Root/Resolution/ChatPanel/inputMsg").GetComponent<UIInput>().value = text;
        GameFixture.Click("UI Root/Resolution/ChatPanel/btnSubmit");
        GameFixture.Play(() => SOLMEREN.Friend.FriendAndChatModel.Instance.lstRoomChat.Any(m => m.ChatMsg == text && m.StartUserID == User.Role.Id));
        GameFixture.Play(() => Engine.Find("UI Root/Resolution/RoomChatPanel(Clone)/RoomChatBg1/Text")?.GetComponent<UILabel>().text == text);
    }

    [Fact]
    public void ABonusFishOpensThePrizeDrawThatPaysThePickedCard()
    {
        const string button = "UI Root/Resolution/2DUI/MainUI/ChouJiangButton/", anim = "UI Root/Resolution/ChouJiangAnim/";
        EnterRoom();
        CatchBonusFish();
        Jackpot();
        Assert.Equal(ChouJiangModel.Instance.caiJin.ToString(), Engine.Find(button + "info/needHide/LabelJiangChi").GetComponent<UILabel>().text);
        Draw();
        GameFixture.Until(() => Engine.Find(anim + "lingQuDesc") != null);
        lastTicket = null;
        // What the player holds of each prize of the tier, before the pick (the bag's refresh may come with the reply).
        var held = ChouJiangModel.Instance.getCfgByType(ChouJiangModel.Instance.caiJinType).Select(t => t.ItemId).Distinct().ToDictionary(i => i, Owned);
        GameFixture.Click(anim + "transPai/pai2");
        GameFixture.Until(() => lastTicket != null);
        Assert.Equal(1, lastTicket.Tag);
        Cfg_Ticket prize = ChouJiangModel.Instance.getCfgByType(ChouJiangModel.Instance.caiJinType).Single(t => t.PrizeId == lastTicket.PrizeId);
        Assert.Equal(prize.ItemId + ":" + prize.ItemNum, lastTicket.RewardList);
        long had = held[prize.ItemId];
        GameFixture.Until(() => Engine.Find(anim + "btnLingQu") != null);
        Assert.Equal(prize.ItemId == 1 || prize.ItemId == 2 ? NumberUtil.ToWan(prize.ItemNum, 1) : prize.ItemNum.ToString(), UnityEngine.Object.FindObjectsOfType<ChouJiangAnimPanel>()[0].selectBg.Find("txtNum").GetComponent<UILabel>().text);
        // (a beginner bounty finished meanwhile may pay on top)
        GameFixture.Until(() => Owned(prize.ItemId) >= had + prize.ItemNum);
    }

    [Fact]
    public void ThePrizeDrawBeforeABonusFishShowsItsTiersAndWhatUnlocksThem()
    {
        const string button = "UI Root/Resolution/2DUI/MainUI/ChouJiangButton/", panel = "UI Root/Resolution/ChouJiangPanel/";
        EnterRoom();
        GameFixture.Play(() => ChouJiangModel.Instance.fishNeed > 0);
        // The bonus fish that earlier tests caught are drawn first (the request that a draw's card sends), then the tier asked again.
        while (ChouJiangModel.Instance.caiJinType > 0)
        {
            int fish = ChouJiangModel.Instance.fish;
            ChouJiangNet.Instance.GetTicketReq();
            ChouJiangNet.Instance.GetTicketInfoReq();
            GameFixture.Play(() => ChouJiangModel.Instance.fish < fish);
        }
        if (Engine.Find(button + "info") == null)
        {
            GameFixture.Click(button + "btnChouJiang");
        }
        GameFixture.Click(button + "info");
        // The first tier's menu opens, and the six tiers show their names.
        Assert.True(GameFixture.Shown(panel + "transMenu/menu1/select").activeSelf);
        Assert.Equal("捕获彩金鱼即可抽奖", GameFixture.Text(panel + "transDesc/txtDesc"));
        GameFixture.Play(() => GameFixture.Text(panel + "transMenu/menu6/txtName") != "");
        Assert.Equal(Enumerable.Range(1, 6).Select(i => ChouJiangModel.Instance.getCfgTypeName(i)), Enumerable.Range(1, 6).Select(i => GameFixture.Text(panel + "transMenu/menu" + i + "/txtName")));
        Assert.Null(Engine.Find(panel + "btnChouJiang"));
    }

    [Fact]
    public void ABonusFishGivesAShipwreckPlayWhoseBoxesPay()
    {
        const string panel = "UI Root/Resolution/ChenChuanPanel/";
        EnterRoom();
        CatchBonusFish();
        int plays = ChenChuanModel.Instance.playCount;
        GameFixture.Click("UI Root/Resolution/2DUI/MainUI/ChenChuanButton");
        GameFixture.Shown(panel + "BtnClose");
        Assert.Equal(ChenChuanModel.MAX_HEART, ChenChuanModel.Instance.heart);
        long gold = User.Role.Money1;
        lastBox = null;
        GameFixture.Click(panel + "boxParent/box1");
        GameFixture.Until(() => lastBox != null && ChenChuanModel.Instance.dicChenChuan[1].type != ChenChuanBoxType.NULL);
        Assert.Equal(1, lastBox.Tag);
        ChenChuanBox box = ChenChuanModel.Instance.dicChenChuan[1];
        Assert.Equal(lastBox.GoldNum, box.gold);
        Assert.Equal(box.gold.ToString(), Engine.Find(panel + "txtGold").GetComponent<UILabel>().text);
        if (box.type == ChenChuanBoxType.ZHA_DAN)
        {
            Assert.Equal(ChenChuanModel.MAX_HEART - 1, ChenChuanModel.Instance.heart);
        }
        else
        {
            Assert.Equal(box.gold.ToString(), Engine.Find(panel + "boxParent/box1/gift/gold").GetComponent<UILabel>().text);
        }
        GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Money1 >= gold + box.gold);
    }

    [Fact]
    public void TheWorldBossIconShowsTheBossTimesAndReward()
    {
        EnterRoom();
        GameFixture.Click("UI Root/Resolution/2DUI/MainUI/WorldBossTitle/WorldBossIcon");
        SOLMEREN.WorldBoss.WorldBossPanel panel = GameFixture.Shown("UI Root/Resolution/WorldBossPanel").GetComponent<SOLMEREN.WorldBoss.WorldBossPanel>();
        WorldBossInfoRep info = SOLMEREN.WorldBoss.WorldBossModel.Instance.WorldBossInfo;
        Assert.True(info.RewardRate > 0);
        Assert.Equal(info.RewardRate.ToString(), panel.MultipleNum.GetComponent<UILabel>().text);
        Assert.Equal(info.RefreshTime.Split('|'), panel.TimeItem.transform.parent.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<UILabel>().text));
        Assert.Matches("^[0-2][0-9]:[0-5][0-9]$", info.RefreshTime.Split('|')[0]);
    }

    [Fact]
    public void TheBeginnerBountysTasksPayInTurnAndThenThePublicBountyShows()
    {
        const string anim = "UI Root/Resolution/ChouJiangAnim/";
        ItemsTests.NewPlayer("bounty");
        try
        {
            // A new player's welcome panel posts the guide's start, which holds the bounty back until a guide's end; a
            // guest has no guide to end, so its end is posted here.
            MessageCenter.Instance.PostEvent(eGameLogicEventType.NewbieGuideFinish);
            EnterRoom();
            while (true)
            {
                // The first shots in a classic room bring up the next beginner bounty the server hands out.
                Shoot(f => true, () => SOLMEREN.Wanted.WantedController.Instance.XSBTasking || SOLMEREN.Wanted.WantedModel.Instance.XSBData.TaskID == 0);
                Cfg_NewPlayerXuanShang task = SOLMEREN.Wanted.WantedModel.Instance.GetXSBData();
                if (task.TaskID == 0)
                {
                    break;
                }
                lastBounty = null;
                if (task.TaskType == 1)
                {
                    Shoot(f => true, () => lastBounty != null);
                }
                else if (task.TaskType == 5)
                {
                    CatchBonusFish();
                    Jackpot();
                    Draw();
                    GameFixture.Until(() => Engine.Find(anim + "lingQuDesc") != null);
                    GameFixture.Click(anim + "transPai/pai1");
                    GameFixture.Click(anim + "btnLingQu");
                    GameFixture.Click("UI Root/Resolution/OpenGift/ButtonSubmit");
                    GameFixture.Until(() => lastBounty != null);
                }
                else
                {
                    // The next cannon multiple, on the room's unlock badge with the welcome diamonds.
                    Assert.Equal(3, task.TaskType);
                    GameFixture.Click("UI Root/Resolution/2DUI/MainUI/GameSenceUnlock/Info");
                    GameFixture.Until(() => lastBounty != null);
                }
                Assert.Equal(1, lastBounty.Tag);
                Assert.Equal(task.Next, lastBounty.NextId);
                Assert.Equal(task.RequirNum + "/" + task.RequirNum, Engine.Find("UI Root/Resolution/2DUI/Scene").GetComponentInChildren<SOLMEREN.Wanted.Wanted_BeginnerPanel>().progress.text);
            }
            // With the beginner bounty done, the public bounties show: at another table (this one's may be running
            // since the beginner tasks), the one that its shots bring.
            lastChange = null;
            GameFixture.Click(Menu + "Btn_HuanFang");
            GameFixture.Until(() => lastChange != null && Cannon.GetRolePao() != null && Singleton<FishManager>.Instance.fishMap.Count > 0);
            Shoot(f => true, () => SOLMEREN.Wanted.WantedController.Instance.XSTTasking, 40);
            // Its panel shows the fish it asks for, and a catch of one counts on it and on the player's seat.
            var panel = UnityEngine.Object.FindObjectsOfType<SOLMEREN.Wanted.Wanted_TaskPanel>().Single();
            var need = SOLMEREN.Wanted.WantedModel.Instance.XSTNeedFish;
            GameFixture.Play(() => panel.catchingFishNum[0].text != "");
            Assert.Equal(need.Select(n => CfgModel.Instance.GetCfgFish(n.Key).FishImage), panel.catchingFishImg.Take(need.Count).Select(i => i.spriteName));
            Assert.Equal(need.Select(n => "0/" + n.Value), panel.catchingFishNum.Take(need.Count).Select(l => l.text));
            Shoot(f => need.ContainsKey(f.Data.type), () => panel.catchingFishNum.Take(need.Count).Any(l => l.text.StartsWith("1/")), 60);
            Assert.Equal("1", panel.catchingSite[User.Role.Pit].transform.Find("Label").GetComponent<UILabel>().text);
        }
        finally
        {
            ItemsTests.OwnPlayer();
        }
    }

    [Fact]
    public void TheMenuChangesTableAndLeavesToTheLobby()
    {
        EnterRoom();
        lastChange = null;
        GameFixture.Click(Menu + "Btn_HuanFang");
        GameFixture.Until(() => lastChange != null);
        Assert.Equal(1, lastChange.Tag);
        GameFixture.Until(() => Cannon.GetRolePao() != null && Singleton<FishManager>.Instance.fishMap.Count > 0);
        long gold = User.Role.Money1;
        GameFixture.Click(Menu + "Btn_Leave");
        GameFixture.Click("UI Root/Resolution/LeaveBuyuScenePanel/Btn_Leave");
        GameFixture.Shown("UI Root/Resolution/LobbyPanel");
        Assert.Equal("main", SOLMEREN.Lib.SceneManager.GetCurrentScene());
        Assert.Equal(GameType.NULL, Game.GetOne().GetGameType());
        GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Money1 == gold);
    }
}
