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

    /// <summary>Shoots at the screen's middle (what a click on the water does) until the race has left bullets.</summary>
    static void ShootDownTo(int left)
    {
        GameFixture.Until(() =>
        {
            if (DaJiangSaiUserModel.Instance.DaJiaSaiUserInfo.RemainBullet > left)
            {
                Cannon.GetRolePao().SendFireCMD(new Vector3(900, 500));
            }
            return GameFixture.Text(UI + "2DUI/MainUI/BuyuDaJiangSaiScene/CurrentBulletNum") == left.ToString();
        }, 30);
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
        ShootDownTo(0);
        const string End = UI + "DaJiangSaiRewardPanel/";
        GameFixture.Shown(End + "FinalScore");
        int score = int.Parse(GameFixture.Text(Hud + "CurrentScore"));
        Assert.Equal(score.ToString(), GameFixture.Text(End + "BaseScore"));
        Assert.Equal("1%", GameFixture.Text(End + "ResetBuff"));
        Assert.Equal((score + score / 100).ToString(), GameFixture.Text(End + "FinalScore"));
        Assert.Equal("1", GameFixture.Text(End + "Rank"));
        Assert.Equal("+100", GameFixture.Text(End + "RewardItemNum"));
        gold = UserInfoModel.Instance.UserInfo.Money1;
        GameFixture.Click(End + "Btn_Match");
        GameFixture.Until(() => Engine.Find(End + "FinalScore") == null && Cannon.GetRolePao() != null && Engine.Find(Hud + "CurrentBulletNum") != null && GameFixture.Text(Hud + "CurrentBulletNum") == "100");
        Assert.Equal(gold - 20000, Gold());
    }

    /// <summary>Shoots at the screen's middle until the deep-sea race has left bullets (none: until it ends).</summary>
    static void ShootDeepSeaTo(int left)
    {
        var race = SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoModel.Instance;
        GameFixture.Until(() =>
        {
            if (race.GameStartInfoData.RemainBullet > left)
            {
                Cannon.GetRolePao()?.SendFireCMD(new Vector3(900, 500));
            }
            return left > 0 ? GameFixture.Text(UI + "2DUI/SHXBScenePanel/UILabelCurrentBulletNum") == left.ToString() : race.GameEndInfoData != null;
        }, 30);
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
    public void FriendlyMatchTakesTheOwnersPrizesAndPaysThemByScoreToTheJoinedPlayers()
    {
        GameFixture.Lobby();
        const string Team = UI + "FriendlyMatchPanel/TeamInfoPanel(Clone)/";
        long gold = Gold();
        GameFixture.Click(UI + "LobbyPanel/functionMenu/FriendlyMatch/Icon");
        GameFixture.Shown(UI + "FriendlyMatchPanel");
        var model = SOLMEREN.FriendlyMatch.FriendlyMatchModel.Instance;
        SOLMEREN.FriendlyMatch.FriendlyMatchController.Instance.Send_RoomCreateReq(new YouYiSaiCreateRoomReq { RewardItemID = 1, PlayMinute = 3, TargetScore = 500, PlayerNum = 2, RewardNum = "3000|1000" });
        GameFixture.Shown(Team + "BtnStartGame");
        int room = model.YouYiSaiEnterRoomRep.RoomID;
        Assert.Equal(gold - 4000, Gold());
        GameFixture.Click(Team + "BtnStartGame");
        GameFixture.Until(() => GameFixture.Toast("条件尚未达成"));
        using (Peer other = new Peer())
        {
            other.Send(PCK.YouYiSaiEnterRoomReqId, new YouYiSaiEnterRoomReq { RoomID = room });
            Assert.Equal(1, other.Wait<YouYiSaiEnterRoomRep>(PCK.YouYiSaiEnterRoomRepId).Tag);
            GameFixture.Until(() => GameFixture.Text(Team + "TeamInfo/Member2/Nick/NickSprite/Name") == other.Nick);
            GameFixture.Click(Team + "BtnStartGame");
            GameFixture.Until(() => SOLMEREN.Lib.SceneManager.GetCurrentScene() == "BuyuFriendlyMatch" && Cannon.GetRolePao() != null);
            GameFixture.Until(() =>
            {
                Cannon.GetRolePao().SendFireCMD(new Vector3(900, 500));
                return Engine.Find(UI + "FMClearingPanel") != null;
            }, 60);
            YouYiSaiEndReport end = other.Wait<YouYiSaiEndReport>(PCK.YouYiSaiEndReportId);
            Assert.Equal(new[] { 3000, 1000 }, new[] { end.Info[0].RewardItemNum, end.Info[1].RewardItemNum });
            Assert.Equal(UserInfoModel.Instance.UserInfo.Nick, end.Info[0].Nick);
        }
        Assert.Equal(gold - 4000 + 3000, Gold());
    }

}
