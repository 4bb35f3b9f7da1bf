/*
 * Parses ranking user data into RankInfo structs sorted by RankIndex and stores the player's own
 * score, then refreshes the activity's child panel when one exists. SetProgressData uses the same
 * parse, and CheckRedDot forces the red dot off before the base check runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using SOLMEREN.Activity;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
public class HuanXinQuBuYuModel : ActivityBaseModel {
    public HuanXinQuBuYuModel() { }

    public long SelfScore;
    /// <summary>
    /// Null until SetUserData has run once.
    /// </summary>
    public List<RankInfo> rankInfoslist;
    public static HuanXinQuBuYuModel GetOne(int id)
    {
        return (HuanXinQuBuYuModel)Instance.activityModelMap[id];
    }

    //解析用户数据
    public void SetUserData(string json)
    {
        JsonData jd = JsonMapper.ToObject(json);
        SelfScore = long.Parse(jd["SelfScore"].ToString());
        JsonData rankInfo = jd["RankInfo"];
        List<RankInfo> list = new List<RankInfo>();
        for (int i = 0; i < rankInfo.Count; i++)
        {
            // UserID and AvatarID are not read, so they keep the struct default of 0.
            RankInfo s=new RankInfo();
            s.RankIndex = int.Parse(rankInfo[i]["RankIndex"].ToString());
            s.VipLevel = int.Parse(rankInfo[i]["VipLevel"].ToString());
            s.Nick = rankInfo[i]["Nick"].ToString();
            s.Score = long.Parse(rankInfo[i]["Score"].ToString());
            s.RewardList = rankInfo[i]["RewardList"].ToString();
            list.Add(s);
        }
        rankInfoslist = list;
        // Sorts ascending by RankIndex, so indexes 3, 1, 2 become 1, 2, 3; List.Sort gives no
        // fixed order for equal indexes.
        rankInfoslist.Sort(new RankInfoCompear());
        CheckRedDot();

        // The panel is looked up twice, and it is refreshed only when one exists for this id.
        if (null != ActivityController.Instance.GetChildActivityPanel(id))
        {
            ActivityController.Instance.GetChildActivityPanel(id).Refresh();
        }
    }
    public override void CheckRedDot()
    {
        canShowRedDot = false;
        base.CheckRedDot();
    }
    public void SetProgressData(string json)
    {
        SetUserData(json);
    }
    public struct RankInfo
    {
        public int UserID;//用户ID
        public int RankIndex;//排名(数值越小排名越靠前，请以该数值作为排序依据)
        public int AvatarID;//头像ID
        public int VipLevel;//Vip等级
        public string Nick;//昵称
        public long Score;//分数
        public string RewardList;//物品ID:物品数量|……
    }
    public class RankInfoCompear : IComparer<RankInfo>
    {
        public RankInfoCompear()
        {
        }

        public int Compare(RankInfo p1, RankInfo p2)
        {

            return p1.RankIndex.CompareTo(p2.RankIndex);
        }
    }
}
}
