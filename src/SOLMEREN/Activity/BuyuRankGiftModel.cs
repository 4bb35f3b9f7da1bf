/*
 * Holds one ranking activity's per-user data: the player's own score and the ordered list of
 * ranked players from the server reply. SetProgressData and SetUserData parse that reply, rebuild
 * the list, update the shared red-dot state and refresh this activity's panel if it is open.
 */
using System.Collections.Generic;
using SOLMEREN.Activity;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using LitJson;

namespace SOLMEREN.Activity
{
    public class BuyuRankGiftModel : ActivityBaseModel
    {
        public List<RankInfo> rankInfoslist = new List<RankInfo>();

        private const ActivitiesType type = ActivitiesType.KillFish;

        public static BuyuRankGiftModel GetOne(int id)
        {
            return Singleton<ActivityBaseModel>.Instance.activityModelMap[id] as BuyuRankGiftModel;
        }

        public override void SetData()
        {
            detailConfig = GetDetailConfig();
            JsonData data = JsonMapper.ToObject(detailConfig);
        }
        public void SetUserData(string json)
        {
            JsonData jsondata = JsonMapper.ToObject(json);
            SelfScore = long.Parse(jsondata["SelfScore"].ToString());
            JsonData personListJsonData = jsondata["RankInfo"];
            // Keyed by RankIndex, so a later entry with the same rank replaces an earlier one.
            Dictionary<int, RankInfo> dic = new Dictionary<int, RankInfo>();
            for (int i = 0; i < personListJsonData.Count; i++)
            {
                RankInfo rankInfo = new RankInfo();
                rankInfo.UserID = int.Parse(personListJsonData[i]["UserID"].ToString());
                rankInfo.AvatarID = int.Parse(personListJsonData[i]["AvatarID"].ToString());
                rankInfo.RankIndex = int.Parse(personListJsonData[i]["RankIndex"].ToString());
                rankInfo.VipLevel = int.Parse(personListJsonData[i]["VipLevel"].ToString());
                rankInfo.Nick = personListJsonData[i]["Nick"].ToString();
                rankInfo.Score = long.Parse(personListJsonData[i]["Score"].ToString());
                rankInfo.RewardList = personListJsonData[i]["RewardList"].ToString();
                dic[rankInfo.RankIndex] = rankInfo;
            }
            // Only consecutive ranks from 1 are kept, walking the dictionary in its enumeration
            // order. Example: ranks 1, 2, 4 listed in that order keep 1 and 2, and 4 is skipped
            // because 3 is missing.
            int nextrankIndex = 1;
            rankInfoslist = new List<RankInfo>();
            foreach (var item in dic)
            {
                if (item.Key == nextrankIndex)
                {
                    rankInfoslist.Add(item.Value);
                    nextrankIndex++;
                }
            }

            CheckRedDot();
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }
        /// <summary>
        /// This activity never asks for a red dot itself; the base check still runs so the shared
        /// state reflects the other activities.
        /// </summary>
        public override void CheckRedDot()
        {
            this.canShowRedDot = false;
            base.CheckRedDot();
        }

        public long SelfScore;
        public struct RankInfo
        {
            public int UserID;       //玩家UID
            public int RankIndex;    //排名
            public int AvatarID;       //头像
            public int VipLevel; //vip等级
            public string Nick;     //昵称
            public long Score;     //积分（分值）
            public string RewardList;//奖励内容
        }
        #region 活动状态修改请求
        public void SetProgressData(string json)
        {
            SetUserData(json);
        }

        public void UserOperationCallBack(string json)
        {

        }
        #endregion
    }
}
