using System;
using System.Linq;
using Msg;
using SOLMEREN;
using SOLMEREN.GameBuyu;
using SOLMEREN.UserInfo;
using UnityEngine;
using Xunit;

[Collection("game")]
public class RaceTests
{
    const string UI = "UI Root/Resolution/";

    /// <summary>
    /// Shoots at the screen's middle (what a click on the water does) at the player's pace while more than left bullets
    /// remain, until done: each shot once the server has counted the ones before, as its count (ReportFire) replaces the
    /// client's, so shots fired ahead go past.
    /// </summary>
    static void ShootDown(Func<int> remain, int left, Func<bool> done)
    {
        bool first = true;
        GameFixture.Play(() =>
        {
            int now = remain();
            if (now > left && (first || SOLMEREN.GameBuyu.Model.User.Role.BulletCounts == now) && Cannon.GetRolePao()?.SendFireCMD(new Vector3(900, 500)) == true)
            {
                first = false;
            }
            return done();
        }, 30);
    }

    /// <summary>Shoots until the prize race has left bullets.</summary>
    static void ShootDownTo(int left)
    {
        ShootDown(() => DaJiangSaiUserModel.Instance.DaJiaSaiUserInfo.RemainBullet, left,
            () => GameFixture.Text(UI + "2DUI/MainUI/BuyuDaJiangSaiScene/CurrentBulletNum") == left.ToString());
    }

    /// <summary>
    /// One of the six newest fish the player sees: the server stand-in keeps twelve a room and drops the oldest at each new
    /// one, so an older fish still swimming here may be gone on the server, and shots at it catch nothing.
    /// </summary>
    static bool Newest(FishBase fish)
    {
        return Singleton<FishManager>.Instance.fishMap.Keys.OrderByDescending(id => id).Take(6).Contains(fish.Data.id);
    }

    static int infos;

    static RaceTests()
    {
        MessageCenter.Instance.addObsever(PCK.GetUserInfoRepId, d => infos++);
    }

    /// <summary>The player's gold as the server tells it now (the user info request that panels send after a change).</summary>
    static long Gold()
    {
        int before = infos;
        UserInfoNet.Instance.Send();
        GameFixture.Until(() => infos > before);
        return UserInfoModel.Instance.UserInfo.Money1;
    }

    [Fact]
    public void PrizeRaceIsFreeOnceADayResetsForGoldAndRanksTheFinalScore()
    {
        GameFixture.Lobby();
        GameFixture.Click(UI + "LobbyPanel/JingJiChang");
        Assert.NotNull(GameFixture.Shown(UI + "DaJiangSaiPanel/Btn_Start/Label1"));
        GameFixture.Click(UI + "DaJiangSaiPanel/Btn_Start");
        const string Hud = UI + "2DUI/MainUI/BuyuDaJiangSaiScene/";
        GameFixture.Until(() => Cannon.GetRolePao() != null && Engine.Find(Hud + "CurrentBulletNum") != null && GameFixture.Text(Hud + "CurrentBulletNum") == "100");
        Assert.Equal("300", GameFixture.Text(Hud + "TargetScore"));
        ShootDownTo(60);
        long gold = UserInfoModel.Instance.UserInfo.Money1;
        GameFixture.Click(Hud + "ChongZhi");
        GameFixture.Until(() => GameFixture.Text(UI + "ResetDaJiangSaiPanel/mNeedGold") == "10000");
        GameFixture.Click(UI + "ResetDaJiangSaiPanel/mChongZhiBtu");
        GameFixture.Click(UI + "ResetDaJiangSaiPanel/mQueDing");
        GameFixture.Until(() => GameFixture.Text(Hud + "CurrentBulletNum") == "100" && GameFixture.Text(Hud + "CurrentScore") == "0");
        GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Money1 == gold - 10000);
        // The server ranks only a final score above 0: aimed shots until a catch scores, then the rest.
        FishingTests.Shoot(Newest, () => GameFixture.Text(Hud + "CurrentScore") != "0", 60);
        ShootDownTo(0);
        const string End = UI + "DaJiangSaiRewardPanel/";
        GameFixture.Shown(End + "FinalScore");
        // The bullets still flying land, and the server's answers to their hits come before its answer to a later request.
        GameFixture.Play(() => Bullet.bulletMap.Count == 0);
        Gold();
        int score = int.Parse(GameFixture.Text(Hud + "CurrentScore"));
        Assert.Equal(score.ToString(), GameFixture.Text(End + "BaseScore"));
        Assert.Equal("1%", GameFixture.Text(End + "ResetBuff"));
        Assert.Equal((score + score / 100).ToString(), GameFixture.Text(End + "FinalScore"));
        Assert.Equal("1", GameFixture.Text(End + "Rank"));
        Assert.Equal("+100", GameFixture.Text(End + "RewardItemNum"));
        gold = UserInfoModel.Instance.UserInfo.Money1;
        GameFixture.Click(End + "Btn_Match");
        GameFixture.Until(() => Engine.Find(End + "FinalScore") == null && Cannon.GetRolePao() != null && Engine.Find(Hud + "CurrentBulletNum") != null && GameFixture.Text(Hud + "CurrentBulletNum") == "100");
        Engine.Step();
        Assert.Equal((gold - 20000).ToString(), Cannon.GetRolePao().labelCurrGold.text);
        Assert.Equal(gold - 20000, Gold());
    }

    /// <summary>Shoots until the deep-sea race has left bullets (none: until it ends).</summary>
    static void ShootDeepSeaTo(int left)
    {
        var race = SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoModel.Instance;
        ShootDown(() => race.GameStartInfoData.RemainBullet, left,
            () => left > 0 ? GameFixture.Text(UI + "2DUI/SHXBScenePanel/UILabelCurrentBulletNum") == left.ToString() : race.GameEndInfoData != null);
    }

    [Fact]
    public void DeepSeaRaceResetsForGoldEndsWithItsBulletsAndItsWheelAddsToTheFinalScore()
    {
        GameFixture.Lobby();
        var race = SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoModel.Instance;
        race.GameEndInfoData = null;
        race.ZhuanPanRepData = null;
        long gold = Gold();
        GameFixture.Click(UI + "LobbyPanel/SmallGame");
        GameFixture.Click(UI + "SeletSmallGamePanel/mShenHaiXunBaoSai");
        const string Room = UI + "SHXBChooseRoomPanel/", Hud = UI + "2DUI/SHXBScenePanel/";
        GameFixture.Shown(Room + "UILabelScore");
        long cost = Engine.Find(Room + "UILabelChallengeAgain") != null ? long.Parse(GameFixture.Text(Room + "UILabelChallengeAgain/num")) : 0;
        GameFixture.Click(Room + "BtnStart");
        GameFixture.Until(() => Engine.Find(Hud + "UILabelCurrentBulletNum") != null && GameFixture.Text(Hud + "UILabelCurrentBulletNum") == "100");
        ShootDeepSeaTo(70);
        GameFixture.Click(UI + "2DUI/MainUI/ActivePanel/ButtonChongZhi");
        GameFixture.Until(() => GameFixture.Text(Hud + "costItemNum") == "10000");
        GameFixture.Click(Hud + "BtnChongZhiOperation");
        GameFixture.Click(Hud + "BtnMessageConfirm");
        GameFixture.Until(() => GameFixture.Text(Hud + "UILabelCurrentBulletNum") == "100" && GameFixture.Text(Hud + "UILabelCurrentScore") == "0");
        Assert.Equal(gold - cost - 10000, Gold());
        long diamonds = UserInfoModel.Instance.UserInfo.Money2;
        FishingTests.Shoot(Newest, () => GameFixture.Text(Hud + "UILabelCurrentScore") != "0", 60);
        ShootDeepSeaTo(0);
        int score = int.Parse(GameFixture.Text(Hud + "UILabelCurrentScore")), final = race.GameEndInfoData.FinalScore;
        GameFixture.Until(() => GameFixture.Text(Hud + "UILabelEndScore") == final.ToString());
        Assert.Equal(score.ToString(), GameFixture.Text(Hud + "UILabelEndChallengeScore"));
        Assert.Equal("1%", GameFixture.Text(Hud + "UILabelResetAdd"));
        Assert.Equal(score + score / 100 + score * race.GameEndInfoData.VipRate / 100, final);
        Assert.Equal("第 1 名", GameFixture.Text(Hud + "UILabelRank"));
        Assert.Equal("20000", GameFixture.Text(Hud + "BtnReChallenge/LabPrice"));
        GameFixture.Until(() => GameFixture.Shown(Hud + "BtnChouJiang").GetComponent<BoxCollider>().enabled);
        GameFixture.Click(Hud + "BtnChouJiang");
        GameFixture.Until(() => race.ZhuanPanRepData != null && GameFixture.Text(Hud + "UILabelEndScore") == race.ZhuanPanRepData.NewScore.ToString(), 10);
        int slot = Enumerable.Range(0, 8).Single(i => Engine.Find(Hud + "JiFenGrid/LalItem" + i + "/glow") != null);
        Assert.Equal(race.ZhuanPanRepData.NewScore - final + "积分", GameFixture.Text(Hud + "JiFenGrid/LalItem" + slot));
        GameFixture.Until(() => UserInfoModel.Instance.UserInfo.Money2 == diamonds - 10);
        GameFixture.Click(Hud + "BtnLeaveGame");
        GameFixture.Until(() => SOLMEREN.Lib.SceneManager.GetCurrentScene() == "main" && Engine.Find(Room + "UILabelScore") != null && GameFixture.Text(Room + "UILabelScore") == race.ZhuanPanRepData.NewScore.ToString());
        Assert.Equal("20000", GameFixture.Text(Room + "UILabelChallengeAgain/num"));
        GameFixture.Click(Room + "BtnClose");
    }

    [Fact]
    public void FriendlyMatchFormRefusesPrizesNotHeldAndAPlayerJoinsByTheRoomNumberIsPaidByScoreKeptAfterTheEndAndPlaysASecondMatch()
    {
        GameFixture.Lobby();
        const string Panel = UI + "FriendlyMatchPanel/", Form = Panel + "RoomConfigPanel(Clone)/", Team = Panel + "TeamInfoPanel(Clone)/";
        const string Found = Panel + "RoomSearchInfoPanel(Clone)/";
        int held;
        float wait = 0;
        using (Peer owner = new Peer())
        {
            // The owner buys two gold missiles in the shop (gold first, for its diamonds) and offers them as the prizes of a
            // match of two.
            Func<int, int> create = target =>
            {
                foreach (int goods in new[] { 1001, 1010 })
                {
                    owner.Send(PCK.BuyMallGoodsReqId, new BuyMallGoodsReq { GoodsId = goods, Count = 2 });
                    Assert.Equal(1, owner.Wait<BuyMallGoodsRep>(PCK.BuyMallGoodsRepId).Tag);
                }
                owner.Send(PCK.YouYiSaiCreateRoomReqId, new YouYiSaiCreateRoomReq { RewardItemID = 306, PlayMinute = 3, TargetScore = target, PlayerNum = 2, RewardNum = "1|1" });
                return owner.Wait<YouYiSaiEnterRoomRep>(PCK.YouYiSaiEnterRoomRepId).RoomID;
            };
            int room = create(500);

            GameFixture.Click(UI + "LobbyPanel/functionMenu/FriendlyMatch/Icon");
            held = int.Parse(GameFixture.Text(Panel + "HuangJinNum"));
            // The form checks that each prize is filled in, and the server that the player holds them.
            GameFixture.Click(Panel + "BtnCreateRoom");
            GameFixture.Click(Form + "BtnSumbitCreateRoom");
            GameFixture.Until(() => GameFixture.Toast("奖励数量有误"));
            Commands.Run("type " + Form + "RewardList/Reward1/Input " + (held + 1), ref wait);
            Commands.Run("type " + Form + "RewardList/Reward2/Input 1", ref wait);
            GameFixture.Click(Form + "BtnSumbitCreateRoom");
            GameFixture.Until(() => GameFixture.Toast("黄金导弹不足"));
            GameFixture.Click(Form + "BtnCloseRoomConfigPanel");
            // The keypad: a number with no room, then the owner's.
            KeyIn(Panel, 999999);
            GameFixture.Until(() => GameFixture.Toast("房间不存在"));
            GameFixture.Until(() => GameFixture.Text(Panel + "ShowNums/Num6/label") == "");
            KeyIn(Panel, room);
            GameFixture.Until(() => GameFixture.Text(Found + "RoomId") == room.ToString());
            Assert.Equal("2人", GameFixture.Text(Found + "PlayerNum"));
            Assert.Equal("x1", GameFixture.Text(Found + "RewardList/Reward2/Num"));
            GameFixture.Click(Found + "BtnEnterRoom");
            GameFixture.Until(() => GameFixture.Text(Team + "TeamInfo/Member1/Nick/NickSprite/Name") == owner.Nick);
            Assert.Equal(UserInfoModel.Instance.UserInfo.Nick, GameFixture.Text(Team + "TeamInfo/Member2/Nick/NickSprite/Name"));
            Assert.Null(Engine.Find(Team + "BtnStartGame"));

            // The owner starts; both sit at the match's table at once, the owner being ready between the player's seat and
            // the player's ready: each one sees the other's seat with no exception. The owner fires a shot.
            Action start = () => Assert.DoesNotContain("[Exception]", GameFixture.ErrorsOf(() =>
            {
                // Once the player has asked for its seat (observers run in the order they came, this one after the game's),
                // the owner reports ready until its table list holds the player.
                Action ready = () => System.Threading.SpinWait.SpinUntil(() =>
                {
                    owner.Send(PCK.SceneReadyReqId, new SceneReadyReq());
                    return owner.Wait<ReportTableUserList>(PCK.ReportTableUserListId, frames: false).Tablelist.Any(u => u.UserId == UserInfoModel.Instance.Id);
                }, 20000);
                MessageCenter.Instance.addObsever(PCK.SelectGameSvrRepId, d => { ready?.Invoke(); ready = null; });
                owner.Send(PCK.YouYiSaiStartGameReqId, new YouYiSaiStartGameReq { RoomID = room });
                owner.Send(PCK.EnterTableReqId, new EnterTableReq());
                owner.Wait<ReportTableUser>(PCK.ReportTableNewUserId, u => u.User.UserId == UserInfoModel.Instance.Id);
                GameFixture.Until(() => SOLMEREN.Lib.SceneManager.GetCurrentScene() == "BuyuFriendlyMatch" && Cannon.GetRolePao() != null);
                owner.Send(PCK.FireReqId, new FireReq { Id = 1, Angle = 90 });
                GameFixture.Until(() => UnityEngine.Object.FindObjectsOfType<Cannon>().Any(c => c.labelNick.text == owner.Nick));
            }));
            // The player plays to the target score (or while more holds): both are ranked.
            Action<Func<bool>> play = more =>
            {
                GameFixture.Until(() =>
                {
                    Cannon.GetRolePao().SendFireCMD(new Vector3(900, 500));
                    return Engine.Find(UI + "FMClearingPanel") != null || !more();
                }, 60);
                if (!more())
                {
                    return;
                }
                YouYiSaiEndReport end = owner.Wait<YouYiSaiEndReport>(PCK.YouYiSaiEndReportId);
                Assert.Equal((UserInfoModel.Instance.UserInfo.Nick, 1), (end.Info[0].Nick, end.Info[0].RewardItemNum));
                Assert.Equal((owner.Nick, 1), (end.Info[1].Nick, end.Info[1].RewardItemNum));
            };
            start();
            // The owner fires a hundred bullets and lands them on the fish (the lowest multiple of the six newest that the
            // player sees): until it scores, then the rest after the end.
            Cannon[] seats = { Cannon.GetRolePao(), UnityEngine.Object.FindObjectsOfType<Cannon>().First(c => c.labelNick.text == owner.Nick) };
            for (int shot = 2; shot < 102; shot++)
            {
                owner.Send(PCK.FireReqId, new FireReq { Id = shot, Angle = 90 });
            }
            int landed = 2;
            Func<bool> land = () =>
            {
                FishBase fish = Singleton<FishManager>.Instance.fishMap.Values.Where(f => f.Data.DeadInfo == null).OrderByDescending(f => f.Data.id).Take(6).OrderBy(f => f.Data.fishMultiple).First();
                owner.Send(PCK.CollisionFishReqId, new CollisionFishReq { BulletId = landed++, FishId = fish.Data.id });
                return landed == 102;
            };
            GameFixture.Until(() => land() || seats[1].labelCurrGold.text != "0");
            play(() => true);
            // Bullets that land after the end score nothing: both seats keep their last scores.
            string[] last = Array.ConvertAll(seats, c => c.labelCurrGold.text);
            Assert.True(int.Parse(last[0]) >= 500 && last[1] != "0");
            GameFixture.Until(land);
            var clock = System.Diagnostics.Stopwatch.StartNew();
            GameFixture.Play(() => clock.Elapsed.TotalSeconds > 2);
            Assert.Equal(last, Array.ConvertAll(seats, c => c.labelCurrGold.text));
            // Back in the hall the friendly match screen opens again, with the prize won.
            GameFixture.Click(UI + "FMClearingPanel/mQueDing");
            GameFixture.Until(() => GameFixture.Text(Panel + "HuangJinNum") == (held + 1).ToString());

            // A second match in the same session (the owner takes its welcome mail's diamonds for the prizes): the match
            // room's ranking lists both players, a shot scores and the match ends at its target score.
            owner.Send(PCK.GetMailAttachmentReqId, new GetMailAttachmentReq());
            Assert.Equal(1, owner.Wait<GetMailAttachmentRep>(PCK.GetMailAttachmentRepId).Tag);
            room = create(100);
            KeyIn(Panel, room);
            GameFixture.Click(Found + "BtnEnterRoom");
            GameFixture.Until(() => GameFixture.Text(Team + "TeamInfo/Member2/Nick/NickSprite/Name") == UserInfoModel.Instance.UserInfo.Nick);
            start();
            play(() => Cannon.GetRolePao().labelCurrGold.text == "0");
            const string Rank = UI + "2DUI/MainUI/FriendyMatchRankPanel/MGrid/";
            Assert.Equal((UserInfoModel.Instance.UserInfo.Nick, owner.Nick), (GameFixture.Text(Rank + "a/Name"), GameFixture.Text(Rank + "b/Name")));
            play(() => true);
        }
    }

    /// <summary>Types a room number on the friendly match's keypad.</summary>
    static void KeyIn(string panel, int number)
    {
        foreach (char digit in number.ToString())
        {
            GameFixture.Click(panel + "InputNums/Key" + digit);
        }
    }

}
