/*
 * Coordinates the story, boss-trial and multiplayer (DuoRen) modes on the client. Server replies
 * enter through the Back_* methods. These store data in the StoryModeModel singleton, open or
 * update the panels held in mStoryModePanel, mStoryModeInGame and mDuoRenPanel, revive or reset
 * each user's PlayerStatus from UserData.UserMap, and switch IsFire. The Show methods set the
 * panel references that later replies use. BackReportJuQingEnd branches on a result Tag to count
 * kills, settle a win or loss, or restart a multiplayer round.
 */
using Msg;
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.NewPaTa;
using SOLMEREN.UserInfo;
using UnityEngine;
using SOLMEREN.Lib;
public class StoryModeController : SingletonMonoBehaviour<StoryModeController>
{
    public StoryModePanel mStoryModePanel;

    public StoryModeInGame mStoryModeInGame;

    public DuoRenPanel mDuoRenPanel;
    private bool _IsFire;
    /// <summary>
    /// A plain wrapper over _IsFire with no side effects; other methods here clear it at entry and
    /// settlement and set it when a stage starts for a living player.
    /// </summary>
    public bool IsFire
    {
        get
        {
            return _IsFire;
        }

        set
        {
            _IsFire = value;
        }
    }
    public bool IsSettleAccounts = false;
    /// <summary>
    /// Filled only from the full-chest confirm callback in BackReportJuQingEnd; nothing here
    /// removes entries, so one stage ID can be added more than once.
    /// </summary>
    public List<int> StageID = new List<int>();
    public List<int> BossStageID = new List<int>();
    public bool IsFuBen = false;
    /// <summary>
    /// 是否已经 对剧情 进行过碰撞检测
    /// </summary>
    public bool JuQing_1 = false;
    public bool JuQing_2 = false;
    public bool Boss_1 = false;
    public bool DuoRen_1 = false;
    /// <summary>
    /// Returns true only while playing NewPaTa in the NewPaTa_DuoRen game type with IsFuBen false;
    /// every other combination gives false.
    /// </summary>
    public bool IsNewPaTaFuBen()
    {
        bool res = false;
        if (Game.GetOne().IsPlayNewPaTa())
        {
            res = false;
            if (Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen)
            {
                if (!IsFuBen)
                {
                    res = true;
                }
            }
        }
        return res;
    }

    public void ShowStoryModePanel()
    {
        // The panel is looked up by child name under the NewPaTa panel on every call, then pushed
        // as the only base panel before SetData and SetNPLevelItem fill it.
        mStoryModePanel = Global.FindChild<StoryModePanel>(SOLMEREN.NewPaTa.NewPaTaController.Instance.mNewPaTaPanel.transform, "StoryModePanel");
        UIManager.GetInstance.OnlyPushBasePanel(mStoryModePanel);
        mStoryModePanel.SetData();
        mStoryModePanel.SetNPLevelItem();
    }
    /// <summary>
    /// 主线打渔
    /// </summary>
    public void ShowStoryModeInGame(Transform parenTransform)
    {
        // Firing starts off; only a successful Back_StartJuQingRep or Back_StartBossRep turns it
        // on.
        IsFire = false;
        mStoryModeInGame = StoryModeInGame.Show(parenTransform);
    }
    /// <summary>
    /// 多人打渔
    /// </summary>
    /// <param name="parenTransform"></param>
    public void ShowDuoRenPanel(Transform parenTransform)
    {
        mDuoRenPanel = DuoRenPanel.Show(parenTransform);
    }
    /// <summary>
    /// 返回 获取剧情 配置表
    /// </summary>
    /// <param name="data"></param>
    public void Back_GetJuQingConfig(GetJuQingConfigRep data)
    {
        // SetJuQingAwards splits both strings on '|' and pairs each needed-star entry with the ID
        // before ':' in the reward entry at the same index; thresholds beyond the reward list keep
        // ItemID unset.
        Singleton<StoryModeModel>.Instance.SetJuQingAwards(data.NeedStarNum, data.StarRewardList);
        // Keeps only the part before the first ':'; for example "12:3" stores 12, and a
        // non-numeric head throws in int.Parse.
        Singleton<StoryModeModel>.Instance._RewardCannon = int.Parse(data.RewardCannon.Split(':')[0]); ;
        Singleton<StoryModeModel>.Instance.NeedPieceList = data.NeedPieceList;
        // Cleared first so stars from an earlier reply don't linger; an empty or null string
        // leaves the list empty.
        Singleton<StoryModeModel>.Instance.EverStageStar.Clear();
        if (!string.IsNullOrEmpty(data.EverStageStar))
        {
            string[] StageStar = data.EverStageStar.Split('|');
            for (int i = 0; i < StageStar.Length; i++)
            {
                // Each '|' entry is read as key:value and only the value is kept, so "1:3|2:2"
                // gives [3, 2]. List position follows entry order, and an entry without ':'
                // throws.
                Singleton<StoryModeModel>.Instance.EverStageStar.Add(int.Parse(StageStar[i].Split(':')[1]));
            }
        }
        Singleton<StoryModeModel>.Instance.TotalStarNum = data.TotalStarNum;
        Singleton<StoryModeModel>.Instance.HitTopStageID = data.HitTopStageID;
        Singleton<StoryModeModel>.Instance.GetStarReward = data.GetStarReward;
        // Shown last so the panel reads the model after every field above is stored.
        ShowStoryModePanel();
    }
    /// <summary>
    /// 返回 获取boss 试炼配置表
    /// </summary>
    /// <param name="data"></param>
    public void Back_GetShouLingConfigRep(GetShouLingConfigRep data)
    {
        Singleton<StoryModeModel>.Instance.HitTopBossStageID = data.HitTopStageID;
        Singleton<GamePuTongNet>.Instance.SendSelectServer(60);
    }
    /// <summary>
    /// 返回 开启 剧情 关卡
    /// </summary>
    /// <param name="data"></param>
    public void Back_StartJuQingRep(StartJuQingRep data)
    {
        // Tag 1 is success; any other tag shows the config error text built from MsgId and
        // MsgParam and changes nothing else.
        if (data.Tag == 1)
        {
            // Without an in-game panel, a successful reply is ignored and IsFire stays false.
            if (mStoryModeInGame) // 设置 剧情 开启
            {
                mStoryModeInGame.time = (int)data.LeftSec;
                // Only stages 1 and 2 raise these flags; any other stage clears both.
                JuQing_1 = Singleton<StoryModeModel>.Instance.CurrectStageID == 1;
                JuQing_2 = Singleton<StoryModeModel>.Instance.CurrectStageID == 2;
                // Revives every user in the map that has a PlayerStatus before firing is enabled.
                foreach (User userData in UserData.UserMap.Values)
                {
                    if (PlayerStatus.GetPlayerStatus((uint)userData.Id))
                    {
                        PlayerStatus.GetPlayerStatus((uint)userData.Id).IsDead = false;
                    }
                }
                mStoryModeInGame.CloseChallengeMission();
                IsFire = true;
            }
        }
        else
        {
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgId, data.MsgParam), MessageToast.speed.normal);
        }
    }
    /// <summary>
    /// 返回 开启 boss 试炼
    /// </summary>
    /// <param name="data"></param>
    public void Back_StartBossRep(StartBossRep data)
    {
        if (data.Tag == 1)
        {
            if (mStoryModeInGame)
            {
                // Mirrors Back_StartJuQingRep, but only Boss_1 is derived from the stage, true
                // just for stage 1.
                Boss_1 = Singleton<StoryModeModel>.Instance.CurrectStageID == 1;
                mStoryModeInGame.time = (int)data.LeftSec;
                foreach (var item in UserData.UserMap.Values)
                {
                    if (PlayerStatus.GetPlayerStatus((uint)item.Id))
                    {
                        PlayerStatus.GetPlayerStatus((uint)item.Id).IsDead = false;
                    }
                }
                mStoryModeInGame.CloseChallengeMission();
                IsFire = true;
            }
        }
        else
        {
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgId, data.MsgParam), MessageToast.speed.normal);
        }
    }
    /// <summary>
    /// 返回 开启 多人模式
    /// </summary>
    /// <param name="data"></param>
    public void Back_StartDuoRenRep(StartDuoRenRep data)
    {
        if (data.Tag == 1)
        {
            if (mDuoRenPanel)
            {
                // Boss HP objects are destroyed inside the loop and the dictionary is cleared
                // afterwards, because changing it during the foreach would throw.
                foreach (var item in BossHD_Hp.BossHdDic.Values)
                {
                    Destroy(item); ;
                }
                BossHD_Hp.BossHdDic.Clear();
                mDuoRenPanel.CloseChallengeMission();
                // IsFire is raised only for a local player whose status exists and is not dead;
                // otherwise it keeps its previous value.
                PlayerStatus playerstatus = PlayerStatus.GetPlayerStatus((uint)Singleton<UserInfoModel>.Instance.Id);
                if (playerstatus)
                {
                    if (playerstatus.IsDead == false)
                    {
                        IsFire = true;
                    }
                }
            }
        }
        else
        {
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgId, data.MsgParam), MessageToast.speed.normal);
        }
    }
    /// <summary>
    /// 报告  内容改变
    /// </summary>
    /// <param name="data"></param>
    public void BackRoportDuoRenChangeStange(RoportDuoRenChangeStange data)
    {
        // Every stage change first wipes fish, skills, the normal aim and all users' bullets, and
        // it records the new stage ID before any branch runs.
        Singleton<FishManager>.Instance.HideAllFish();
        Singleton<SkillModel>.Instance.clear();
        AimManager.HideNormalAim();
        Singleton<StoryModeModel>.Instance.CurrectStageID = data.StangeID;
        // The change sound plays for every stage except 1, including 0; stage 1 plays its own
        // opening sound below.
        if (data.StangeID != 1)
        {
            NewPaTa_SoundList.PlayChangeFuBen();
        }
        foreach (uint item in UserData.UserMap.Keys)
        {
            Bullet.KillByOwnerId((int)item);
        }
        // Stage 0 returns to the main multiplayer UI. IsFire is set with no alive check, and every
        // user with a status is revived and has effects reset.
        if (data.StangeID == 0)
        {
            IsFire = true;
            mDuoRenPanel.SetMainUI();
            foreach (var item in UserData.UserMap.Values)
            {
                // 获取 主角 
                PlayerStatus mPlayerStatus = PlayerStatus.GetPlayerStatus((uint)item.Id);
                if (mPlayerStatus)
                {
                    mPlayerStatus.IsDead = false;
                    mPlayerStatus.ResetFx();
                }
            }
        }
        else
        {

            DuoRen_1 = data.StangeID == 1;
            //新添加的 副本的  波数  加载相关 流程
            #region 第一波数相关
            if (data.StangeID == 1)
            {
                NewPaTa_SoundList.PlayOpenFuBen();
                // Both sortingOrder and depth take the current maximum depth, so the opening
                // animation draws above the other panels.
                mDuoRenPanel.OpenSceneAnimation.SetActive(true);
                {
                    mDuoRenPanel.OpenSceneAnimation.GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
                    mDuoRenPanel.OpenSceneAnimation.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
                }
                foreach (var item in UserData.UserMap.Values)
                {
                    // 获取 主角 
                    PlayerStatus mPlayerStatus = PlayerStatus.GetPlayerStatus((uint)item.Id);
                    if (mPlayerStatus)
                    {
                        // IsDead is cleared before SetStart, so the check below passes unless
                        // SetStart sets it again.
                        mPlayerStatus.IsDead = false;
                        mPlayerStatus.SetStart();

                        if (mPlayerStatus.IsDead == false)
                        {
                            if (item.Id == Singleton<UserInfoModel>.Instance.Id)
                            {
                                IsFire = true;
                            }
                        }
                    }
                }
            }
            #endregion
            #region 其他副本波数
            if (data.StangeID != 1)
            {
                // Later stages run the status-reset coroutine on the panel instead of the opening
                // animation.
                mDuoRenPanel.StartCoroutine(mDuoRenPanel.ShowStatusReset());
            }
            #endregion

            // Runs for every nonzero stage, including stage 1 after SetStart. Effects are reset,
            // the status is re-initialised from the user data, and IsFire is raised again for a
            // living local player.
            foreach (var item in UserData.UserMap.Values)
            {
                // 获取 主角 
                PlayerStatus mPlayerStatus = PlayerStatus.GetPlayerStatus((uint)item.Id);
                if (mPlayerStatus)
                {
                    mPlayerStatus.ResetFx();
                    mPlayerStatus.Init(item, item.Id);
                    if (mPlayerStatus.IsDead == false)
                    {
                        if (item.Id == Singleton<UserInfoModel>.Instance.Id)
                        {
                            IsFire = true;
                        }
                    }
                }
            }
            // The UI step waits 5 for stage 1, letting the opening animation play, and 0 for other
            // stages; hiding an animation that was never shown has no effect.
            DelayedTask.Instance.AddDelayedTask(delegate
            {
                mDuoRenPanel.OpenSceneAnimation.SetActive(false);
                mDuoRenPanel.StartCoroutine(mDuoRenPanel.SetFuBenUI(data));
            }, data.StangeID == 1 ? 5 : 0);
        }
    }
    /// <summary>
    /// Both outcomes re-enable the skill buttons; a failure also shows the config error text.
    /// </summary>
    public void BackUseStartDuoRenItemRep(UseStartDuoRenItemRep data)
    {
        if (data.Tag == 1)
        {
            Global.FindChild<SOLMEREN.GameBuyu.SkillPanel>(mDuoRenPanel.transform, "SkillPanel").SetSkillBtuClick(true);
        }
        else
        {
            Global.FindChild<SOLMEREN.GameBuyu.SkillPanel>(mDuoRenPanel.transform, "SkillPanel").SetSkillBtuClick(true);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal);
        }
    }
    public void BackReportUserScoreReward(ReportUserScoreReward data)
    {
        // Settlement stops all firing: IsFire, auto fire and its lock are turned off, and the
        // skill panel's collider is disabled before the challenge result shows.
        IsFire = false;
        MousePos.SetAutoFire(false);
        MousePos.SetLockAutoFire(false);
        mDuoRenPanel.skillPanel.GetComponent<SOLMEREN.NewPaTa.SkillPanel>().SetBoxCollider(false);
        mDuoRenPanel.mDuoRenMode_Challenge.Show(data);
    }
    public void BackReInitUserStatusRep(ReInitUserStatusRep data)
    {
        if (data.Tag == 1)
        {
            // Only the local user hides the status-reset view and calls GetUserMoneyReq(2); the
            // step below runs for whichever user the reply names.
            if (data.UserID == Singleton<UserInfoModel>.Instance.Id)
            {
                mDuoRenPanel.HideStatusReset();
                Singleton<UserInfoNet>.Instance.GetUserMoneyReq(2);
            }
            // Relies on a PlayerStatus existing for data.UserID; ZhuangTaiQuanMan runs only when
            // that player is not dead.
            PlayerStatus DiedPlayerStatus = PlayerStatus.GetPlayerStatus((uint)data.UserID);
            if (DiedPlayerStatus.IsDead == false)
            {
                DiedPlayerStatus.ZhuangTaiQuanMan();
            }
        }
        else
        {
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal);
        }
    }
    /// <summary>
    /// 报告关卡 结束
    /// </summary>
    /// <param name="data"></param>
    public void BackReportJuQingEnd(ReportJuQingEnd data)
    {
        // Any nonzero tag clears the screen before branching: auto fire and its lock go off, local
        // effects are reset, fish are hidden and every user's bullets are removed.
        if (data.Tag != 0) // 只有大于 0 才进行 清屏
        {
            MousePos.SetAutoFire(false);
            MousePos.SetLockAutoFire(false);
            PlayerStatus mPlayerStatus = PlayerStatus.GetPlayerStatus((uint)Singleton<UserInfoModel>.Instance.Id);
            mPlayerStatus.ResetFx();
            Singleton<FishManager>.Instance.HideAllFish();
            foreach (var item in UserData.UserMap.Keys)
            {
                Bullet.KillByOwnerId((int)item);
            }
        }

        if (data.Tag == 0)// 刷新 数量
        {
            // Tag 0 counts kills toward the stage task. The part of FishTask before ':' picks a
            // fish config, so "1005:20" selects config 1005. The kill counts when the reported
            // FishID equals that config's FishType, or when the task ID is -1.
            Cfg_NPLevelConfig mlevelConfig = Singleton<CfgModel>.Instance.GetCfg_NPLevelConfig(Singleton<StoryModeModel>.Instance.CurrectStageID);
            Cfg_Fish mFish = Singleton<CfgModel>.Instance.GetCfgFish(int.Parse(mlevelConfig.FishTask.Split(':')[0]));
            if (data.FishID == mFish.FishType || int.Parse(mlevelConfig.FishTask.Split(':')[0]) == -1)
            {
                mStoryModeInGame.UpdataKillFishNum(data.Num);
            }
        }
        else if (data.Tag == 1) // 胜利
        {
            // In multiplayer, a win and a loss take the same path, the SetMainUIPanel coroutine;
            // in other modes the result goes to the settlement panel.
            if (Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen)
            {
                StartCoroutine(SetMainUIPanel());
            }
            else
            {
                mStoryModeInGame.UpdataKillFishNum(data.Num);
                NewPaTa_SoundList.PlayResult();
                // The settlement panel opens when the reply grants an item or in boss mode;
                // otherwise a message box replaces it and firing stops.
                if (data.IsGetItem == 1 || Game.GetOne().GetGameType() == GameType.NewPaTa_BossModel)
                {
                    mStoryModeInGame.SettleAccountsPanel.GetComponent<SettleAccountsPanel>().StartCoroutine(
                    mStoryModeInGame.SettleAccountsPanel.GetComponent<SettleAccountsPanel>().Show(true, data));
                }
                else
                {
                    IsFire = false;
                    MessageBox.Show("提示", "您的宝箱过多不能获取宝箱！", string.Empty, MessageBox.ButtonType.Confirm, MessageBox.TitleType.Normal, MessageBox.Skin.PaTa, -1, string.Empty,
                       null, null, string.Empty,
                   null, null, "确定"
                       , delegate (GameObject go)
                       {
                           // On confirm, a stage other than -1 that equals HitTopStageID is
                           // recorded in StageID. The player then either moves to the reward stage
                           // or leaves the table, as IsHasRewardStage decides.
                           if (Singleton<StoryModeModel>.Instance.CurrectStageID != -1)
                           {
                               if (Singleton<StoryModeModel>.Instance.HitTopStageID == Singleton<StoryModeModel>.Instance.CurrectStageID)
                               {
                                   StageID.Add(Singleton<StoryModeModel>.Instance.CurrectStageID);
                               }
                           }
                           if (data.IsHasRewardStage == 1)
                           {
                               mStoryModeInGame.SettleAccountsPanel.GetComponent<SettleAccountsPanel>().OnClick_HasRewardStage(null);
                           }
                           else
                           {
                               Singleton<GamePuTongController>.Instance.SendLeaveTabel();
                           }
                       }
                   , null);
                }
            }

        }
        else if (data.Tag == 2) // 失败
        {
            if (Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen)
            {
                StartCoroutine(SetMainUIPanel());
            }
            else
            {
                mStoryModeInGame.SettleAccountsPanel.GetComponent<SettleAccountsPanel>().StartCoroutine(mStoryModeInGame.SettleAccountsPanel.GetComponent<SettleAccountsPanel>().Show(false, data));
            }
        }
        else if (data.Tag == 3)
        {
            // Tag 3 calls Kuaidianpao and requests a new multiplayer start after a delay of 2.
            Singleton<FishManager>.Instance.Kuaidianpao();
            DelayedTask.Instance.AddDelayedTask(() =>
            {
                Singleton<StoryModeNet>.Instance.Send_StartDuoRenReq();
            }, 2f);
        }
    }

    /// <summary>
    /// Runs on this controller. The closing animation is raised to the top depth, shown for 5
    /// seconds and hidden; only then is a new multiplayer start requested and the main UI restored.
    /// Deactivating or destroying this object before then stops the sequence.
    /// </summary>
    IEnumerator SetMainUIPanel()
    {
        mDuoRenPanel.CloseSceneAnimation.SetActive(true);
        {
            mDuoRenPanel.CloseSceneAnimation.GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
            mDuoRenPanel.CloseSceneAnimation.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
        }

        yield return new WaitForSeconds(5.0f);
        mDuoRenPanel.CloseSceneAnimation.SetActive(false);
        Singleton<StoryModeNet>.Instance.Send_StartDuoRenReq();
        mDuoRenPanel.SetMainUI();
        // 释放 炮台
        Director.Start(false);
        mDuoRenPanel.mDuoRenMode_Challenge.gameObject.SetActive(false);
    }

    public void BackSelectShouLingAwardRep(SelectShouLingAwardRep data)
    {
        // The reply is forwarded only while a BossModelWin instance exists; otherwise it is
        // dropped.
        if (BossModelWin.Instance)
        {
            BossModelWin.Instance.ClickCallBack(data);
        }
    }

    /// <summary>
    /// 清除所有内容
    /// </summary>
    public void ClearAll()
    {
        // In-game data is cleared only when that panel exists, while the buff fish and animator
        // lists are cleared in every case.
        if (mStoryModeInGame)
        {
            mStoryModeInGame.ClearData();
        }
        Singleton<SOLMEREN.NewPaTa.FishController>.Instance.BuffFishDic.Clear();
        Singleton<FishAnimatorController>.Instance.FishList.Clear();
    }
}
