using System;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;

/// <summary>
/// Shared state for story and boss stages, filled from the server's config replies.
/// </summary>
public class StoryModeModel : Singleton<StoryModeModel>
{
    public int _RewardCannon = 0;
    /// <summary>
    /// 剧情 关卡 剧情第几个
    /// </summary>
    private List<JuQingAward> _JuQingAwards = new List<JuQingAward>();

    public List<JuQingAward> JuQingAwards
    {
        get
        {
            return _JuQingAwards;
        }

        set
        {
            _JuQingAwards = value;
        }
    }
    /// <summary>
    /// Builds one award per '|' entry in NeedStarNum; rewards are matched by index, so a shorter
    /// reward list leaves ItemID at its default. "3|6" with "101:1" gives (3,101) and (6,0).
    /// </summary>
    public void SetJuQingAwards(string NeedStarNum, string StarRewardList)
    {
        string[] NeedStars = NeedStarNum.Split('|');
        string[] StarReward = StarRewardList.Split('|');
        List<JuQingAward> mJuQingAwards = new List<JuQingAward>();
        for (int i = 0; i < NeedStars.Length; i++)
        {
            JuQingAward mJuQingAward = new JuQingAward();
            mJuQingAward.NeedStarNum = int.Parse(NeedStars[i]);
            if (i < StarReward.Length)
            {
                mJuQingAward.ItemID = int.Parse(StarReward[i].Split(':')[0]);
            }
            mJuQingAwards.Add(mJuQingAward);
        }
        // Replaced as a whole list, so readers never see it half built.
        JuQingAwards = mJuQingAwards;
    }
    /// <summary>
    ///    获取碎片需要的鱼 type/num|type/num
    /// </summary>
    public string NeedPieceList = string.Empty;
    /// <summary>
    /// 每一关卡星数
    /// </summary>
    public List<int> EverStageStar = new List<int>();
    /// <summary>
    /// 封顶 关卡 ID
    /// </summary>
    public int HitTopStageID = 0;
    /// <summary>
    /// boss 试炼 封顶关卡 ID
    /// </summary>
    public int HitTopBossStageID = 0;
    /// <summary>
    /// 总星数
    /// </summary>
    public int TotalStarNum = 0;
    /// <summary>
    /// 已经 领取的星星奖励  星数:档位|星数:档位
    /// </summary>
    public string GetStarReward = string.Empty;

    /// <summary>
    /// 当前 关卡  ID 如果是-1 那就是 剧情副本了
    /// </summary>
    public int CurrectStageID = 0;
}
