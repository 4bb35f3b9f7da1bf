/*
 * Drives the client through the small-game hall and its games (gem city, DaNaoLongGong, the tower
 * hub with its story, boss and dungeon stages, BaiGuiYeXing and missile treasure), plus the
 * in-room hot keys, and checks what the client shows against what the server reports. A static
 * constructor registers message observers once. They count user-info, bag and config replies, and
 * keep the latest fire, catch, stage-end and skill messages in static fields that the helpers and
 * tests read. Because these fields are shared, a test snapshots a counter or sets the field it
 * waits on to null before the action that should change it. Gold and Held send a request and wait
 * for the matching counter to rise, so their values come from a fresh server reply.
 */
using System;
using System.Linq;
using System.Reflection;
using SOLMEREN;
using SOLMEREN.BaoShiMiCheng;
using SOLMEREN.Common.View;
using SOLMEREN.Lobby;
using SOLMEREN.UserInfo;
using UnityEngine;
using Xunit;

[Collection("game")]
public class MiniGameTests
{
    /// <summary>
    /// Hall is the small-game selection panel. Hub ends in a slash, so child paths are appended
    /// directly.
    /// </summary>
    const string Hall = "UI Root/Resolution/SeletSmallGamePanel", Hub = "UI Root/Resolution/NewPaTaPanel/";
    /// <summary>
    /// These counters only ever increase. Callers compare them with a snapshot taken before their
    /// action.
    /// </summary>
    static int userInfos, bags, configs, fires;
    /// <summary>
    /// money is the account's gold from its latest own fire or catch report. moneyBeforeCatch is
    /// that value as it stood just before the last own catch.
    /// </summary>
    static long money, moneyBeforeCatch;
    static Msg.ReportJuQingEnd lastEnd;
    static Msg.ReportCatchFish lastCatch;
    static Msg.UseSkillRep lastSkill;

    /// <summary>
    /// Runs once, before the class is first used, so the observers stay registered for every test
    /// in the run.
    /// </summary>
    static MiniGameTests()
    {
        Msg.MessageCenter c = Msg.MessageCenter.Instance;
        c.addObsever(Msg.PCK.GetUserInfoRepId, d => userInfos++);
        c.addObsever(Msg.PCK.GetUserBagRepId, d => bags++);
        c.addObsever(Msg.PCK.GetJuQingConfigRepId, d => configs++);
        c.addObsever(Msg.PCK.ReportFireId, d =>
        {
            Msg.ReportFire f = Msg.ReportFire.Parser.ParseFrom(d);
            // Reports of other players' shots at the same table are ignored, so fires counts only
            // this account's shots.
            if (f.UserId == UserInfoModel.Instance.Id)
            {
                fires++;
                money = f.Money;
            }
        });
        // Keeps the latest stage end of any kind; tests clear it and wait for a new one.
        c.addObsever(Msg.PCK.ReportJuQingEndId, d => lastEnd = Msg.ReportJuQingEnd.Parser.ParseFrom(d));
        c.addObsever(Msg.PCK.ReportCatchFishId, d =>
        {
            lastCatch = Msg.ReportCatchFish.Parser.ParseFrom(d);
            // lastCatch is kept for every player's catch, but money moves only on this account's
            // catches, so callers also check UserId.
            if (lastCatch.UserId == UserInfoModel.Instance.Id)
            {
                moneyBeforeCatch = money;
                money = lastCatch.Gold;
            }
        });
        c.addObsever(Msg.PCK.UseSkillRepId, d => lastSkill = Msg.UseSkillRep.Parser.ParseFrom(d));
    }

    /// <summary>The server's gold for the account (a fresh user-info reply).</summary>
    static long Gold()
    {
        int n = userInfos;
        UserInfoNet.Instance.Send();
        GameFixture.Until(() => userInfos > n);
        // After the counter rises, allows one more Until pass so the client's own handling of the
        // reply is done before the model is read.
        GameFixture.Until(() => true);
        return UserInfoModel.Instance.UserInfo.Money1;
    }

    /// <summary>The server's count of an item (a fresh bag).</summary>
    static int Held(int item)
    {
        int n = bags;
        SOLMEREN.Bag.BagNet.Instance.Send_GetUserBagReq();
        GameFixture.Until(() => bags > n);
        GameFixture.Until(() => true);
        // Held(0) refreshes the whole bag; item 0 is just what it returns.
        return Count(item);
    }

    static int Count(int item)
    {
        return SOLMEREN.Bag.UserItemsModel.Instance.GetCountById(item);
    }

    static void Confirm(string text)
    {
        MessageBox box = null;
        GameFixture.Until(() => (box = UnityEngine.Object.FindObjectsOfType<MessageBox>().FirstOrDefault(b => b.labelContent.GetComponent<UILabel>().text.Contains(text))) != null);
        GameFixture.Until(() => UIEventListener.Get(box.BtnConfirm).onClick != null);
        Commands.Click(box.BtnConfirm);
    }

    static void Frames(int n)
    {
        int i = 0;
        // Counts the predicate's evaluations and returns once there have been more than n.
        GameFixture.Until(() => ++i > n);
    }

    /// <summary>Shoots at the fish (as a press on the sea does; fish of the type first) until the condition holds.</summary>
    static void ShootUntil(Func<bool> done, int type = 0)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done())
        {
            // Fails the test after 60 s of shooting.
            Assert.True(clock.Elapsed.TotalSeconds < 60, "shooting took too long");
            SOLMEREN.GameBuyu.Cannon seat = SOLMEREN.GameBuyu.Cannon.GetRolePao();
            // Only fish with positive x and y coordinates are targets. OrderBy keeps the fish
            // map's order among equals and puts fish of the given type first.
            SOLMEREN.GameBuyu.FishBase fish = Singleton<SOLMEREN.GameBuyu.FishManager>.Instance.fishMap.Values.Where(f => f.GetFishPos().x > 0 && f.GetFishPos().y > 0)
                .OrderBy(f => f.Data.type == type ? 0 : 1).FirstOrDefault();
            if (seat != null && fish != null)
            {
                seat.SendFireCMD(fish.GetFishPos());
            }
            // Leaves a gap of six passes between shots.
            Frames(6);
        }
    }

    /// <summary>
    /// A new player's guide shows its first step in the first room that the account enters, and till it ends it holds the
    /// room's shots and its menu's leave (it finishes by play); as in HotKeysWorkInARoomOnly, the account takes
    /// that room from the lobby's start button first, and the guide ends with it.
    /// </summary>
    static void PastTheGuide()
    {
        GameFixture.Lobby();
        // Reads the private static isNewbieStage flag of SOLMEREN.Newbie.NewbieGuide by
        // reflection, finding the type by name in the assembly that holds SOLMEREN.Lib.Define.
        if ((bool)typeof(SOLMEREN.Lib.Define).Assembly.GetType("SOLMEREN.Newbie.NewbieGuide").GetField("isNewbieStage", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))
        {
            GameFixture.Click("UI Root/Resolution/LobbyPanel/StartGame");
            // The guide's first step showing in the room is taken as the guide being reached;
            // returning to the lobby then ends it.
            GameFixture.Shown("UI Root/Resolution/2DUI/NewbieGuide(Clone)/step1Button");
            GameFixture.Lobby();
        }
    }

    static GameObject Enter(string button, string panel)
    {
        GameFixture.Lobby();
        GameFixture.Click("UI Root/Resolution/LobbyPanel/SmallGame");
        GameFixture.Click(Hall + "/" + button);
        // Waits for the game's panel, which appears only after the hall hands over.
        return GameFixture.Shown(panel);
    }

    [Fact]
    public void GemCityPlaysTwoRoundsAsTheServerPlayedAndLeavesForTheHall()
    {
        const string Game = "UI Root/Resolution/GemCityMainPanel/";
        GameFixture.Lobby();
        long gold = Gold();
        GameObject panel = Enter("mBaoShiMiCheng", Game.TrimEnd('/'));
        Assert.Equal("SmallGame", SOLMEREN.Lib.SceneManager.GetCurrentScene());
        BaoShiMiChengModel gem = BaoShiMiChengModel.Instance;
        // The three bet sizes the gem game offers.
        Assert.Equal(new long[] { 100, 1000, 10000 }, gem.ButNums);
        for (int played = 0; played < 2; played++)
        {
            int round = gem.RoundID, bricks = gem.RemainBrickNum;
            GameFixture.Click(Game + "BtnStart");
            // The round number going up shows the server has accepted the start.
            GameFixture.Until(() => gem.RoundID == round + 1);
            if (played == 0)
            {
                // Leaving while the round plays is refused.
                GameFixture.Click(Game + "BtnExit");
                GameFixture.Until(() => UnityEngine.Object.FindObjectsOfType<GemMessageToast>().Any(t => t.labelContent.GetComponent<UILabel>().text.Contains("游戏进行中,无法退出")));
            }
            // Waits up to 60 s for the round to stop playing and be settled.
            GameFixture.Until(() => !gem.isPlay && gem.flag, 60);
            long shown = long.Parse(panel.GetComponent<GemCityMainPanel>().GlodNum.GetComponent<UILabel>().text);
            // Worked example: shown gold = previous gold − bet + award, so 50000 with a 100 bet
            // and a 300 award shows 50200.
            Assert.Equal(gold - gem.userButNum + gem.userAwardGold, shown);
            // Every 9 among the first 16 entries of GewList removes one brick.
            Assert.Equal(bricks - gem.GewList.Take(16).Count(x => x == 9), gem.RemainBrickNum);
            gold = shown;
        }
        // After two rounds the running total in the client must equal the server's gold.
        Assert.Equal(gold, Gold());
        GameFixture.Click(Game + "BtnExit");
        GameFixture.Click("UI Root/Resolution/mGemMessageBox(Clone)/BtnConfirm");
        GameFixture.Until(() => SOLMEREN.Lib.SceneManager.GetCurrentScene() == "main");
        GameFixture.Shown(Hall + "/mBaoShiMiCheng");
    }

    [Fact]
    public void DaNaoLongGongPlaysTwoRoundsBesideAnotherPlayerAndLeavesByItsExitBox()
    {
        PastTheGuide();
        const string Game = "UI Root/Resolution/LongGongMainPanel/";
        var panel = Enter("mDaNaoLongGong", Game.TrimEnd('/')).GetComponent<SOLMEREN.DaNaoLongGong.DaNaoLongGongMainPanel>();
        var dn = SOLMEREN.DaNaoLongGong.DaNaoLongGongModel.Instance;
        // ErrorsOf gathers the log's errors during the body; the test passes only if none contains
        // "[Exception]".
        string errors = GameFixture.ErrorsOf(() =>
        {
            using (Peer other = new Peer())
            {
                // A second player in the game meanwhile plays at a table of its own.
                other.Send(Msg.PCK.SelectGameSvrReqId, new Msg.SelectGameSvrReq { GameServerType = 12 });
                other.Wait<Msg.SelectGameSvrRep>(Msg.PCK.SelectGameSvrRepId);
                other.Send(Msg.PCK.EnterTableReqId, new Msg.EnterTableReq());
                // The peer's table entry must answer with Tag 1 before the peer reports its scene
                // as ready.
                Assert.Equal(1, other.Wait<Msg.EnterTableRep>(Msg.PCK.EnterTableRepId).Tag);
                other.Send(Msg.PCK.SceneReadyReqId, new Msg.SceneReadyReq());
                other.Wait<Msg.ReportTableUserList>(Msg.PCK.ReportTableUserListId);
                for (int played = 0; played < 2; played++)
                {
                    int round = dn.RoundID;
                    long before = panel.CurUserGold;
                    // The start button's collider is enabled only when a new round can begin.
                    GameFixture.Until(() => panel.BtnStartGame.GetComponent<BoxCollider>().enabled);
                    GameFixture.Click(Game + "BtnStartGame");
                    GameFixture.Until(() => dn.RoundID == round + 1);
                    if (played == 0)
                    {
                        // Leaving before the round is settled is refused.
                        GameFixture.Click(Game + "BtnExit");
                        GameFixture.Until(() => GameFixture.Toast("未结算不能退出游戏"));
                    }
                    GameFixture.Until(() => !dn.IsRounding, 60);
                    // After settling, the boss HP equals the round end's value, and the label
                    // shows it out of 1000.
                    Assert.Equal(dn.GameRoundEndBossRemainHP, dn.BossRemainHP);
                    Assert.Equal(dn.BossRemainHP + "/1000", panel.BossHPUILabel.text);
                    // The panel's gold = gold before the round − bet + this round's earnings.
                    Assert.Equal(before - dn.UserBetNum + dn.CurrentRoundEarnMoney, panel.CurUserGold);
                }
                Assert.Equal(panel.CurUserGold, Gold());
                // The peer's cannon must not appear in this player's game.
                Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<SOLMEREN.GameBuyu.Cannon>(), c => c.labelNick.text == other.Nick);
            }
            // Esc shows the exit box too; its submit leaves for the hall.
            Engine.PressKey(KeyCode.Escape);
            GameFixture.Click(Game + "mExitTipPanel/mButtonSubmit");
            GameFixture.Until(() => SOLMEREN.Lib.SceneManager.GetCurrentScene() == "main");
            GameFixture.Shown(Hall + "/mDaNaoLongGong");
        });
        Assert.DoesNotContain("[Exception]", errors);
    }

    [Fact]
    public void TowerHubShowsTheServersTowerAndChestsAndRefusesWhatThePlayerLacks()
    {
        Enter("mPaTa", Hub + "MainMenu");
        SOLMEREN.NewPaTa.PaTaMainPanel main = SOLMEREN.NewPaTa.NewPaTaController.Instance.paTaMainPanel;
        Assert.Equal(UserInfoModel.Instance.UserInfo.Nick, main.nick.GetComponent<UILabel>().text);
        Assert.Equal("1", main.HJLevel.GetComponent<UILabel>().text);
        Assert.Equal("150", main.HP.GetComponent<UILabel>().text);
        GameFixture.Click(Hub + "MainMenu/btnRank");
        GameFixture.Until(() => SOLMEREN.NewPaTa.NewPaTaModel.Instance.PataItemRankInfo.Any(r => r.Nick == UserInfoModel.Instance.UserInfo.Nick));
        GameFixture.Shown(Hub + "RankingListPanel");
        GameFixture.Click(Hub + "MainMenu/btnUpUser1");
        GameFixture.Click(Hub + "UserAttributePanel/upHJBtn");
        GameFixture.Until(() => GameFixture.Toast("幻金石不足"));
        // The top-up cost label reads 0, and the upgrade is refused with a toast.
        Assert.Equal("0", Engine.Find(Hub + "UserAttributePanel/diamond1").GetComponent<UILabel>().text);
        // The chests: the first slot is open and empty, the next one is for sale (Cfg_TreasurePos), and a chest put in
        // needs one held.
        GameFixture.Click(Hub + "MainMenu/btnTreasure");
        GameFixture.Shown(Hub + "DreamlandCase/Site1/UnLock/IsEmpty");
        Assert.Equal("点击购买", GameFixture.Text(Hub + "DreamlandCase/Site2/Locking/Hint"));
        Assert.Equal("50", GameFixture.Text(Hub + "DreamlandCase/Site2/Locking/Price/Label"));
        Assert.Equal("未开启", GameFixture.Text(Hub + "DreamlandCase/Site3/Locking/Hint"));
        Assert.Equal("0", GameFixture.Text(Hub + "DreamlandCase/Chest1/Count"));
        GameFixture.Click(Hub + "DreamlandCase/Chest1");
        GameFixture.Until(() => GameFixture.Toast("幻境宝箱不足"));
        GameFixture.Click(Hub + "DreamlandCase/btnClose");
        GameFixture.Click(Hub + "MainMenu/btnClose");
        GameFixture.Shown(Hall + "/mPaTa");
    }

    const string InGame = "UI Root/Resolution/2DUI/StoryModeInGame/", Seat = InGame + "PaoPanel/pao_JuQing(Clone)/";

    /// <summary>The stage's result panels that show.</summary>
    static string[] Results()
    {
        // Lists which of the six named result panels exist now; an empty array means none is
        // showing.
        return new[] { "ChallengeWin", "ChallengeFail", "CompleteMessage", "DefeateMessage", "BossModelWin", "StoryMode_HaiShen" }
            .Where(r => Engine.Find(InGame + "SettleAccountsPanel/" + r) != null).ToArray();
    }

    /// <summary>The server's counts now of gold (1), diamonds (2) and the bag's items.</summary>
    static Func<int, long> Holdings()
    {
        long gold = Gold();
        Held(0);
        // Every item in the fresh bag is counted. Ids 1 and 2 are then set to gold and diamonds,
        // and any other id missing from the bag reads 0.
        var have = SOLMEREN.Bag.UserItemsModel.Instance.itemMap.Keys.ToDictionary(i => i, i => (long)Count(i));
        (have[1], have[2]) = (gold, UserInfoModel.Instance.UserInfo.Money2);
        return id => have.TryGetValue(id, out long n) ? n : 0;
    }

    /// <summary>Starts the boss trial's first stage from the hub (its locked third one tried first, which asks nothing of the server).</summary>
    static void StartBossStage(bool tryLocked = false)
    {
        Enter("mPaTa", Hub + "MainMenu");
        GameFixture.Click(Hub + "MainMenu/sence3");
        BossModelPanel trial = GameFixture.Shown(Hub + "BossModelPanel").GetComponent<BossModelPanel>();
        BossModelItem[] stages = null;
        // Waits for all three stage entries and for the game type to be the boss trial, so the
        // clicks below reach that screen.
        GameFixture.Until(() => (stages = trial.Grid.GetComponentsInChildren<BossModelItem>()).Length == 3 && Game.GetOne().GetGameType() == GameType.NewPaTa_BossModel);
        if (tryLocked)
        {
            // Clicking the locked third stage shows no toast and stays in the main scene.
            Commands.Click(stages[2].beganGameBtu);
            GameFixture.Settle();
            Assert.False(GameFixture.Toast("条件尚未达成"));
            Assert.Equal("main", SOLMEREN.Lib.SceneManager.GetCurrentScene());
        }
        Commands.Click(stages[0].beganGameBtu);
        GameFixture.Click(InGame + "StoryBosss/BeginBtu");
        // Firing becomes possible only after the begin button has started the stage.
        GameFixture.Until(() => StoryModeController.Instance.IsFire);
    }

    [Fact]
    public void StoryStageFiresOnSpaceAndItsWinRaisesTheTopFloor()
    {
        PastTheGuide();
        Enter("mPaTa", Hub + "MainMenu");
        GameFixture.Click(Hub + "MainMenu/sence1");
        GameFixture.Shown(Hub + "StoryModePanel");
        int top = StoryModeModel.Instance.HitTopStageID;
        GameFixture.Click(Hub + "StoryModePanel/Grid/FloorGameObject(Clone)");
        const string begin = "UI Root/Resolution/2DUI/StoryModeInGame/ChallengeMission/BeginBtu";
        GameFixture.Shown(begin);
        Assert.Equal(GameType.NewPaTa_JuQing, Game.GetOne().GetGameType());
        long gold = Gold();
        GameFixture.Click(begin);
        GameFixture.Until(() => StoryModeController.Instance.IsFire);
        // Entering the story stage costs 500 gold on the server.
        Assert.Equal(gold - 500, Gold());
        // Space fires; no result panel shows while the stage plays.
        int fired = fires;
        GameFixture.Space();
        GameFixture.Until(() => fires > fired);
        Assert.Empty(Results());
        lastEnd = null;
        // Tag 0 is not treated as an end. The stage win checked next is Tag 1, with reward list
        // "1:3000".
        ShootUntil(() => lastEnd != null && lastEnd.Tag != 0);
        Assert.Equal(1, lastEnd.Tag);
        Assert.Equal("1:3000", lastEnd.RewardList);
        const string win = "UI Root/Resolution/2DUI/StoryModeInGame/SettleAccountsPanel/ChallengeWin";
        ChallengeWin panel = GameFixture.Shown(win).GetComponent<ChallengeWin>();
        GameFixture.Until(() => panel.itemNum.text == "X 3000");
        Assert.Equal(new[] { "ChallengeWin" }, Results());
        // The stars lit on the win panel match the server's StarNum.
        Assert.Equal(lastEnd.StarNum, panel.stars.Count(x => x.activeSelf));
        Assert.Equal("3/3", Engine.Find("UI Root/Resolution/2DUI/StoryModeInGame/Mission").GetComponent<MissionPanel>().JinDuNum.text);
        int n = configs;
        // Leaving reopens the hub from its bundle: the stage's load is released first.
        GameFixture.Released();
        GameFixture.Click(win + "/confirmBtu");
        // A new stage config reply and the main scene together mark the hub's return.
        GameFixture.Until(() => configs > n && SOLMEREN.Lib.SceneManager.GetCurrentScene() == "main");
        GameFixture.Shown(Hub + "StoryModePanel");
        // The top floor reached becomes at least 1 after the first stage's win.
        Assert.Equal(Math.Max(top, 1), StoryModeModel.Instance.HitTopStageID);
        Assert.Equal(lastEnd.StarNum, StoryModeModel.Instance.EverStageStar[0]);
        GameFixture.Click(Hub + "StoryModePanel/CloseBtu");
        GameFixture.Click(Hub + "MainMenu/btnClose");
        GameFixture.Shown(Hall + "/mPaTa");
    }

    [Fact]
    public void BaiGuiYeXingPaysItsCatchesRefusesALockedMultipleAndLeavesForTheHall()
    {
        PastTheGuide();
        Enter("mBaiGuiYeXing", "UI Root/Resolution/BaiGuiYeXingPanel");
        Assert.Equal("BuyuBaiGui", SOLMEREN.Lib.SceneManager.GetCurrentScene());
        Assert.Equal(GameType.BaiGuiYeXing, Game.GetOne().GetGameType());
        GameFixture.Until(() => SOLMEREN.GameBuyu.Cannon.GetRolePao() != null);
        for (int caught = 0; caught < 2; caught++)
        {
            lastCatch = null;
            ShootUntil(() => lastCatch != null && lastCatch.UserId == UserInfoModel.Instance.Id);
            // For each own catch, Gold = gold before the catch + AddGold. moneyBeforeCatch holds
            // the gold from the report just before it.
            Assert.Equal(moneyBeforeCatch + lastCatch.AddGold, lastCatch.Gold);
        }
        // Shots still on their way are reported after the catch: once they are in, the room shows the server's last gold.
        GameFixture.Settle();
        // Waits until the room's gold equals the last gold the server reported.
        GameFixture.Until(() => SOLMEREN.GameBuyu.Model.User.Role.Money1 == money);
        // A multiple above the unlocked one shows its unlock prompt and fires nothing.
        var role = SOLMEREN.GameBuyu.Model.User.Role;
        // Presses Up at most 12 times, stopping once the role's multiple is above the unlocked
        // one.
        for (int up = 0; up < 12 && role.CurrCannonMul <= UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple; up++)
        {
            Engine.PressKey(KeyCode.UpArrow);
            Frames(3);
        }
        Assert.True(SOLMEREN.GameBuyu.Cannon.GetRolePao().PaoUnlockSprite.activeSelf);
        int fired = fires;
        Engine.PressKey(KeyCode.Space);
        Frames(10);
        // A shot at a locked multiple sends nothing, so fires stays unchanged.
        Assert.Equal(fired, fires);
        GameFixture.Click("UI Root/Resolution/2DUI/MainUI/MenuPanel/Btn_Leave");
        GameFixture.Click("UI Root/Resolution/LeaveBuyuScenePanel/Btn_Leave");
        GameFixture.Until(() => SOLMEREN.Lib.SceneManager.GetCurrentScene() == "main");
        GameFixture.Shown(Hall + "/mBaiGuiYeXing");
    }

    [Fact]
    public void MissileTreasureSpendsAMissileOnEggsBulletsAndAGiveUp()
    {
        const string hall = "UI Root/Resolution/DaoDanDuoBaoPanel/", eggs = "UI Root/Resolution/DuoBaoZaDanPanel/";
        GameFixture.Lobby();
        int missiles = Held(304);
        // The lobby keeps the missile button hidden (FunctionMenu.Start), so its click handler is called.
        Singleton<LobbyController>.Instance.OnDaoDanDuoBao(null);
        // Without a missile the start is refused. One is then bought as goods 1008 on the shop's
        // skill-card tab, and the panel is reopened.
        if (missiles == 0)
        {
            GameFixture.Click(hall + "btnSubmit");
            Confirm("是否消耗1个青铜导弹开始夺宝?");
            GameFixture.Until(() => GameFixture.Toast("青铜导弹不足"));
            Assert.Equal("main", SOLMEREN.Lib.SceneManager.GetCurrentScene());
            GameFixture.Lobby();
            // The shop (from the bag's gold) sells missiles on its skill-card tab.
            GameFixture.Click("UI Root/Resolution/LobbyPanel/functionMenu/Bag/Icon");
            GameFixture.Click("UI Root/Resolution/UserInfoPanel/glod/AddGlod");
            GameFixture.Click("UI Root/Resolution/ShoppingMallPanel/LeftBtns/SkillCard");
            SOLMEREN.ShoppingMall.MallGoodsItemPanel goods = null;
            GameFixture.Until(() => (goods = UnityEngine.Object.FindObjectsOfType<SOLMEREN.ShoppingMall.MallGoodsItemPanel>().FirstOrDefault(m => m.itemData.GoodsId == 1008)) != null);
            // The shop entry gets its click handler after it shows, so this waits for it as
            // Confirm does.
            GameFixture.Until(() => UIEventListener.Get(goods.gameObject).onClick != null);
            Commands.Click(goods.gameObject);
            Confirm("青铜导弹");
            GameFixture.Until(() => Count(304) == 1);
            missiles = 1;
            GameFixture.Lobby();
            Singleton<LobbyController>.Instance.OnDaoDanDuoBao(null);
        }
        UILabel held = GameFixture.Shown(hall + "DuoBaoBtn1/Num").GetComponent<UILabel>();
        // The held count shows as "x" followed by the number.
        GameFixture.Until(() => held.text == "x" + missiles);
        GameFixture.Click(hall + "btnSubmit");
        Confirm("是否消耗1个青铜导弹开始夺宝?");
        var ms = SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel.Instance;
        GameFixture.Shown(eggs + "btnSubmit");
        Assert.Equal("BuyuDaoDanDuoBao", SOLMEREN.Lib.SceneManager.GetCurrentScene());
        Assert.Equal("剩余重玩次数:3", Engine.Find(eggs + "remainTimes").GetComponent<UILabel>().text);
        Transform board = Engine.Find(eggs.TrimEnd('/')).GetComponent<SOLMEREN.DaoDanDuoBao.DuoBaoZaDanPanel>().jinDanItem.transform.parent;
        // The eggs are listed up front. The loop stops early once the model says picking is over.
        foreach (Transform egg in board.Cast<Transform>().Where(t => t.name == "jinDanItem(Clone)").ToList())
        {
            // Picks are the summed counts of ids 1 to 4, and each click must add exactly one.
            int picks = ms.GetNumByIdInDic(1) + ms.GetNumByIdInDic(2) + ms.GetNumByIdInDic(3) + ms.GetNumByIdInDic(4);
            if (ms.IsStopZaDan())
            {
                break;
            }
            GameFixture.Until(() => egg.GetComponent<BoxCollider>().enabled);
            Commands.Click(egg.gameObject);
            GameFixture.Until(() => ms.GetNumByIdInDic(1) + ms.GetNumByIdInDic(2) + ms.GetNumByIdInDic(3) + ms.GetNumByIdInDic(4) == picks + 1);
        }
        int bonus = ms.GetIsBuffId();
        // Worked example: the bullets are 100, plus 100 × ExtraRate / 10000 with integer division
        // when a bonus egg was found, so an ExtraRate of 5000 gives 150.
        Assert.Equal(100 + (bonus == 0 ? 0 : 100 * SOLMEREN.Common.CfgData.Instance.Cfg_DaoDanDuoBao_ZaDans.First(z => z.ID == bonus).ExtraRate / 10000), ms.curBulletNum);
        int bullets = ms.curBulletNum, fired = fires;
        var role = SOLMEREN.GameBuyu.Model.User.Role;
        Engine.PressKey(KeyCode.Space);
        Frames(10);
        // Space before the submit button starts play fires nothing.
        Assert.Equal(fired, fires);
        GameFixture.Click(eggs + "btnSubmit");
        int mul = role.CurrCannonMul;
        Engine.PressKey(KeyCode.UpArrow);
        Frames(3);
        // During the treasure run the Up key does not change the multiple.
        Assert.Equal(mul, role.CurrCannonMul);
        ShootUntil(() => SOLMEREN.GameBuyu.Model.User.Role.BulletCounts < bullets);
        GameFixture.Click("UI Root/Resolution/2DUI/MainUI/DuoBaoProgressPanel/btnEnd");
        Confirm("是否放弃本次夺宝?");
        GameFixture.Click("UI Root/Resolution/DuoBaoFailPanel/btnEnd");
        GameFixture.Shown("UI Root/Resolution/LobbyPanel");
        // Giving up still costs the one missile.
        Assert.Equal(missiles - 1, Held(304));
    }

    /// <summary>Presses on the stage's boss (a shot at most each 250 ms) until the condition holds or the stage ends.</summary>
    static void ShootTheBoss(Func<bool> done)
    {
        SOLMEREN.GameBuyu.FishBase boss = null;
        // The boss is the fish of type 401 with IsBossHD set.
        GameFixture.Until(() => (boss = Singleton<SOLMEREN.GameBuyu.FishManager>.Instance.fishMap.Values.FirstOrDefault(f => f.Data.type == 401 && f.IsBossHD)) != null);
        // Also stops when the stage has ended with a positive Tag, so a finished stage does not
        // keep the loop waiting.
        while (!done() && !(lastEnd?.Tag > 0))
        {
            // Converts the fish's position for the press on MousePos, which stands in for a
            // player's press.
            Vector3 at = SOLMEREN.Lib.PositionUtil.Default2RealPos(boss.GetFishPos());
            GameFixture.Press("UI Root/Resolution/2DUI/MainUI/MousePos", at.x, at.y);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // Lets the game run for up to 250 ms, or until the stage ends.
            GameFixture.Play(() => clock.ElapsedMilliseconds > 250 || lastEnd?.Tag > 0);
        }
    }

    [Fact]
    public void BossTrialRefusesALockedStageAndItsBossFallsToShotsForTheAward()
    {
        PastTheGuide();
        long gold = Gold();
        StartBossStage(true);
        Assert.Equal("SmallGame", SOLMEREN.Lib.SceneManager.GetCurrentScene());
        // Entering the boss stage costs 1000 gold.
        Assert.Equal(gold - 1000, Gold());
        Assert.Equal("击败赤炎龙", Engine.Find(InGame + "Mission/MissionTypeB").GetComponent<UILabel>().text);
        GameFixture.Until(() => Singleton<SOLMEREN.GameBuyu.FishManager>.Instance.fishMap.Values.Any(f => f.Data.type == 401 && f.IsBossHD));
        // The HUD: the player's gold and HP (Cfg_PataSkillMore), the boss's shield (its stage's Shield).
        UILabel shown = GameFixture.Shown(Seat + "BossModel/BossModel_GoldLabel").GetComponent<UILabel>();
        GameFixture.Until(() => shown.text == (gold - 1000).ToString());
        Assert.Equal("150/150", GameFixture.Text(Seat + "User_PaTaPrefab/XueLabel"));
        UILabel shield = GameFixture.Shown("UI Root/Resolution/2DUI/BossHD_Hp(Clone)/HP").GetComponent<UILabel>();
        // The boss starts with a shield of 10.
        Assert.Equal("10", shield.text);
        // Shots pressed on the boss take their multiple off its shield (the gold shown follows the server's), the last
        // one catches it.
        lastEnd = null;
        ShootTheBoss(() => shield.text != "10");
        Assert.NotEqual("10", shield.text);
        // With a condition that never holds, this shoots until the stage ends.
        ShootTheBoss(() => false);
        Assert.Equal(1, lastEnd.Tag);
        GameFixture.Play(() => shown.text == money.ToString());
        // Its chests: the one picked shows the award, which the server pays; then the hub.
        const string Chest = InGame + "SettleAccountsPanel/BossModelWin/item(Clone)/";
        GameFixture.Shown(Chest + "BaoXiang");
        var had = Holdings();
        GameFixture.Click(Chest + "BaoXiang");
        string got = GameFixture.Text(Chest + "Count");
        // The chest icon's sprite name is the awarded item's id.
        int id = int.Parse(Engine.Find(Chest + "Icon").GetComponent<UISprite>().spriteName);
        GameFixture.Shown(Hub + "BossModelPanel");
        Assert.NotEqual("X 0", got);
        // Count text "X 5" gives 5 after Substring(2), and the server's count for that id must
        // rise by exactly that much.
        Assert.Equal(had(id) + long.Parse(got.Substring(2)), Holdings()(id));
    }

    [Fact]
    public void BossTrialOutOfTimeEndsInItsFailPanel()
    {
        PastTheGuide();
        StartBossStage();
        // No shot: the boss swims off at the stage's time (15 s), the player falls, and the fail panel shows.
        lastEnd = null;
        // Waits up to 25 s for any stage end, and requires Tag 2.
        GameFixture.Play(() => lastEnd != null, 25);
        Assert.Equal(2, lastEnd.Tag);
        GameFixture.Shown(InGame + "SettleAccountsPanel/DefeateMessage");
        GameFixture.Shown(InGame + "SettleAccountsPanel/ChallengeFail");
        Assert.Equal(new[] { "ChallengeFail" }, Results());
        GameFixture.Click(InGame + "SettleAccountsPanel/ChallengeFail/closeBtu");
        GameFixture.Shown(Hub + "BossModelPanel");
    }

    [Fact]
    public void DungeonSeatsItsPlayersFiresAndLeaves()
    {
        PastTheGuide();
        Enter("mPaTa", Hub + "MainMenu");
        const string Dungeon = "UI Root/Resolution/2DUI/DuoRenPanel/";
        string errors = GameFixture.ErrorsOf(() =>
        {
            GameFixture.Click(Hub + "MainMenu/sence2");
            GameObject seats = GameFixture.Shown(Dungeon + "TongYongPanel(Clone)/PaoPanel");
            Assert.Equal(GameType.NewPaTa_DuoRen, Game.GetOne().GetGameType());
            // All four seats count, including inactive ones.
            Assert.Equal(4, seats.GetComponentsInChildren<SOLMEREN.GameBuyu.Cannon>(true).Length);
            GameFixture.Until(() => StoryModeController.Instance.IsFire && SOLMEREN.GameBuyu.Cannon.GetRolePao() != null);
            // Before any wave, the revive button and the scene animations are not shown.
            Assert.All(new[] { "StatusReset", "CloseSceneAnimation", "OpenSceneAnimation" }, part => Assert.Null(Engine.Find(Dungeon + part)));
            int fired = fires;
            GameFixture.Space();
            GameFixture.Until(() => fires > fired);
            Engine.PressKey(KeyCode.Escape);
            // Escape opens the leave box, and confirming it leaves the tower.
            Confirm("是否退出幻境之塔？");
            // The hall reopens the screen that the last story or boss stage named (HallController.needShowPanel), else the lobby.
            GameFixture.Until(() => SOLMEREN.Lib.SceneManager.GetCurrentScene() == "main");
            GameFixture.Shown("UI Root/Resolution/LobbyPanel");
        });
        Assert.DoesNotContain("[Exception]", errors);
    }

    [Fact]
    public void DungeonKeyFromTheBossTrialStartsTheTeamsWaveByItsButtonAndTheRewardIsPaid()
    {
        PastTheGuide();
        const string Dungeon = "UI Root/Resolution/2DUI/DuoRenPanel/", Key = Dungeon + "TongYongPanel(Clone)/MainUI/SkillPanel/FuBenButton";
        // The second player's shots that hit a fish, as the bullets' collisions report them, till the condition holds.
        void Hit(Peer by, Func<SOLMEREN.GameBuyu.FishBase> target, Func<bool> done)
        {
            // Shot ids count up from 2^20 + 1. Each FireReq is paired with a CollisionFishReq that
            // names the same id.
            int shot = 1 << 20;
            GameFixture.Until(() =>
            {
                SOLMEREN.GameBuyu.FishBase fish = target();
                if (fish != null)
                {
                    by.Send(Msg.PCK.FireReqId, new Msg.FireReq { Id = ++shot, Mul = 1 });
                    by.Send(Msg.PCK.CollisionFishReqId, new Msg.CollisionFishReq { BulletId = shot, FishId = fish.Data.id });
                }
                // The condition is checked after each pair of requests, so one extra shot may go
                // out.
                return done();
            });
        }
        System.Collections.Generic.IEnumerable<SOLMEREN.GameBuyu.FishBase> Sea() => Singleton<SOLMEREN.GameBuyu.FishManager>.Instance.fishMap.Values;
        string errors = GameFixture.ErrorsOf(() =>
        {
            // Without key 312, the boss trial is won first, since that win gives the key.
            if (Held(312) == 0)
            {
                // The key (item 312) comes with the boss trial's first win (the hub's boss activity).
                StartBossStage();
                lastEnd = null;
                ShootTheBoss(() => false);
                Assert.Equal(1, lastEnd.Tag);
                Engine.PressKey(KeyCode.Escape);
                Confirm("是否退出幻境之塔？");
                GameFixture.Shown(Hub + "BossModelPanel");
            }
            else
            {
                Enter("mPaTa", Hub + "MainMenu");
            }
            Assert.Equal(1, Held(312));
            // The count of item 58 before the dungeon; the win must add one.
            int chests = Held(58);
            GameFixture.Click(Hub + "MainMenu/sence2");
            GameFixture.Until(() => StoryModeController.Instance.IsFire && SOLMEREN.GameBuyu.Cannon.GetRolePao() != null);
            using (Peer other = new Peer())
            {
                // A second player comes to the dungeon: each sees the other at a seat.
                other.Send(Msg.PCK.SelectGameSvrReqId, new Msg.SelectGameSvrReq { GameServerType = 65 });
                other.Wait<Msg.SelectGameSvrRep>(Msg.PCK.SelectGameSvrRepId);
                other.Send(Msg.PCK.EnterTableReqId, new Msg.EnterTableReq());
                other.Wait<Msg.EnterTableRep>(Msg.PCK.EnterTableRepId);
                other.Send(Msg.PCK.SceneReadyReqId, new Msg.SceneReadyReq());
                Assert.Contains(other.Wait<Msg.ReportTableUserList>(Msg.PCK.ReportTableUserListId).Tablelist, u => u.UserId == UserInfoModel.Instance.Id);
                other.Send(Msg.PCK.StartDuoRenReqId, new Google.Protobuf.WellKnownTypes.Empty());
                var seats = Engine.Find(Dungeon + "TongYongPanel(Clone)/PaoPanel").GetComponentsInChildren<SOLMEREN.GameBuyu.Cannon>(true);
                // Waits until the active seats belong to exactly this account and the peer.
                GameFixture.Until(() => seats.Where(c => c.gameObject.activeSelf).Select(c => c.owner?.Id).OrderBy(id => id).SequenceEqual(new int?[] { UserInfoModel.Instance.Id, other.Id }));
                // The key button starts the wave: the key is spent and both players' status bars show at their seats.
                UILabel count = GameFixture.Shown(Key + "/NumLabel").GetComponent<UILabel>();
                Assert.Equal("1", count.text);
                GameFixture.Click(Key);
                // A status bar counts only if it exists and is active in the hierarchy.
                Func<int, bool> bar = id => SOLMEREN.NewPaTa.PlayerStatus.GetPlayerStatus((uint)id)?.gameObject.activeInHierarchy == true;
                GameFixture.Until(() => bar(UserInfoModel.Instance.Id) && bar(other.Id));
                // Clicking the key button must spend the single key on the server.
                Assert.Equal(0, Held(312));
                int fired = fires;
                GameFixture.Space();
                GameFixture.Until(() => fires > fired);
                // The team plays its three waves (Cfg_NPDRConfig): the other player's shots catch most, the last wave's golden
                // sharks first; then the reward (DungeonReward) shows and is paid.
                Hit(other, () => Sea().OrderBy(f => f.Data.type == 9 && StoryModeModel.Instance.CurrectStageID == 3 ? 0 : f.Data.type).FirstOrDefault(),
                    () => Engine.Find(Dungeon + "mDuoRenMode_Challenge/Win_Title") != null);
                // The reward lists two labels, x50000 and x1.
                Assert.Equal(new[] { "x50000", "x1" }, Engine.Find(Dungeon + "mDuoRenMode_Challenge").GetComponentsInChildren<UILabel>().Where(l => l.name == "Label").Select(l => l.text));
                Assert.Equal(chests + 1, Held(58));
                // Back at the dungeon's main layout the button shows no key left and is refused.
                GameFixture.Until(() => count.gameObject.activeInHierarchy);
                Assert.Equal("0", count.text);
                GameFixture.Click(Key);
                // With no key left the button is refused with a toast.
                GameFixture.Until(() => GameFixture.Toast("副本钥匙不足"));
            }
        });
        Assert.DoesNotContain("[Exception]", errors);
    }

    [Fact]
    public void HotKeysWorkInARoomOnly()
    {
        int ups = 0;
        // Counts every HotKeyDownUp event the client raises during the test.
        Callback_GameLogic_Handle up = o => ups++;
        Msg.MessageCenter.Instance.AddEventListener(eGameLogicEventType.HotKeyDownUp, up);
        try
        {
            GameFixture.Lobby();
            Engine.PressKey(KeyCode.UpArrow);
            Frames(3);
            // In the lobby, Up raises no hot-key event.
            Assert.Equal(0, ups);
            GameFixture.Click("UI Root/Resolution/LobbyPanel/StartGame");
            GameFixture.Until(() => SOLMEREN.GameBuyu.Cannon.GetRolePao() != null && Singleton<SOLMEREN.GameBuyu.FishManager>.Instance.fishMap.Count > 0);
            const string guide = "UI Root/Resolution/2DUI/NewbieGuide(Clone)/step1Button";
            float t = Time.time;
            // The guide may or may not show. This waits up to 2 s of game time and clicks its step
            // if it does.
            GameFixture.Until(() => Engine.Find(guide) != null || Time.time > t + 2);
            if (Engine.Find(guide) != null)
            {
                GameFixture.Click(guide);
            }
            var role = SOLMEREN.GameBuyu.Model.User.Role;
            int mul = role.CurrCannonMul;
            Engine.PressKey(KeyCode.UpArrow);
            // Up moves the multiple to the next one from CannonModel, and Down brings it back.
            // Across both presses exactly one HotKeyDownUp is seen.
            GameFixture.Until(() => role.CurrCannonMul == SOLMEREN.GameBuyu.Model.CannonModel.Instance.GetNextMul(mul));
            Engine.PressKey(KeyCode.DownArrow);
            GameFixture.Until(() => role.CurrCannonMul == mul);
            Assert.Equal(1, ups);
            int fired = fires;
            GameFixture.Space();
            GameFixture.Until(() => fires > fired);
            const string menu = "UI Root/Resolution/2DUI/MainUI/MenuPanel/Btn_Toggle";
            Engine.PressKey(KeyCode.Escape);
            // Escape toggles the menu, which is seen in its button's sprite.
            GameFixture.Until(() => Engine.Find(menu).GetComponent<UISprite>().spriteName == "anxiaanniu-dizuoyoula");
            int cards = Held(302);
            lastSkill = null;
            Engine.PressKey(KeyCode.E);
            GameFixture.Until(() => lastSkill != null);
            // E uses skill card 302. The reply must have Tag 1 for item 302, and the server's bag
            // must hold one card fewer.
            Assert.Equal((1, 302), (lastSkill.Tag, lastSkill.ItemId));
            Assert.Equal(cards - 1, Held(302));
        }
        finally
        {
            // Removing the listener in finally keeps it from counting during later tests.
            Msg.MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.HotKeyDownUp, up);
        }
    }
}
