/*
 * Shows the current stage's task and, for the NewPaTa_JuQing game type, a kill-progress bar.
 * SetData hides both task layouts and fills one from the level or boss config. SetJunDuTiao adds
 * kills, redraws the bar and counter, and sets StoryModeController.IsSettleAccounts once the goal
 * is reached.
 */
using SOLMEREN.Common;
using UnityEngine;
using GalveDor;


public class MissionPanel : MonoBehaviour
{
    public UISprite FishSprite;
    public UILabel FishNameLabel;
    public UISprite JinDuTiao;
    public UILabel JinDuNum;

    public GameObject MissionTypeA;
    public GameObject MissionTypeB;

    /// <summary>
    /// Kept as a float so that KillFishNum / NeedKillFishNum divides to a fraction instead of an
    /// integer.
    /// </summary>
    private float KillFishNum;
    private int NeedKillFishNum;

    /// <summary>
    /// 设置UI数据
    /// </summary>
    public void SetData(int StageID)
    {
        gameObject.SetActive(true);
        MissionTypeA.SetActive(false);
        MissionTypeB.SetActive(false);

        if (SOLMEREN.Game.GetOne().GetGameType() == SOLMEREN.GameType.NewPaTa_JuQing)
        {
            MissionTypeA.SetActive(true);
            Cfg_NPLevelConfig cfg = Singleton<CfgModel>.Instance.GetCfg_NPLevelConfig(StageID);
            // FishTask is read as "fishId:count": "1001:30" means fish 1001 and a goal of 30. A
            // fish id of -1 shows the haimashengong sprite instead of a fish image.
            Cfg_Fish Fish = Singleton<CfgModel>.Instance.GetCfgFish(int.Parse(cfg.FishTask.Split(':')[0]));
            FishSprite.spriteName = int.Parse(cfg.FishTask.Split(':')[0]) == -1 ? "haimashengong" : Fish.FishImage;
            FishNameLabel.text = cfg.Task;
            NeedKillFishNum = int.Parse(cfg.FishTask.Split(':')[1]);
            KillFishNum = 0;
            JinDuNum.text = KillFishNum + "/" + NeedKillFishNum;
            // The width scales a maximum of 378 by progress: 12 of 30 gives 378 × 0.4 = 151.2,
            // which truncates to 151.
            JinDuTiao.width = (int)(378f * (KillFishNum / NeedKillFishNum));
        }
        else
        {
            MissionTypeB.SetActive(true);
            Cfg_NPBossConfig cfg = Singleton<CfgModel>.Instance.GetCfg_NPBossConfig(StageID);
            Cfg_Fish Fish = Singleton<CfgModel>.Instance.GetCfgFish(int.Parse(cfg.FishTask.Split(':')[0]));
            FishSprite.spriteName = Fish.FishImage;
            MissionTypeB.GetComponent<UILabel>().SetText(cfg.Task);
        }
    }

    /// <summary>
    /// 设置进度条
    /// </summary>
    public void SetJunDuTiao(int num)
    {
        KillFishNum += num;
        // Progress is capped at the goal, so the bar never grows past 378. IsSettleAccounts is
        // only ever set to true here.
        if (KillFishNum >= NeedKillFishNum)
        {
            KillFishNum = NeedKillFishNum;
            JinDuTiao.width = 378;
            JinDuNum.text = KillFishNum + "/" + NeedKillFishNum;
            JinDuTiao.width = (int)(378f * (KillFishNum / NeedKillFishNum));
            if (!SingletonMonoBehaviour<StoryModeController>.Instance.IsSettleAccounts)
            {
                SingletonMonoBehaviour<StoryModeController>.Instance.IsSettleAccounts = true;
            }
        }
        else
        {
            JinDuNum.text = KillFishNum + "/" + NeedKillFishNum;
            JinDuTiao.width = (int)(378f * (KillFishNum / NeedKillFishNum));
        }
        
    }
}
