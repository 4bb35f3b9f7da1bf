/*
 * Runs a score-threshold reward activity. SetData reads the configured tiers (required score,
 * reward string, stock limit) sorted by id. SetUserData reads the player's score and per-tier
 * claim status, also sorted by id, then updates the red dot and the open panel. CheckRedDot pairs
 * the two lists by index, so both must hold matching entries in the same id order. The model also
 * keeps four GameObject lists for a view to fill and merge. It handles claim replies by
 * re-requesting player data and queuing the reward popup.
 */
namespace SOLMEREN.Activity
{
    using SOLMEREN.Common;
    using SOLMEREN.Common.View;
    using SOLMEREN.Lib;
    using SOLMEREN.UserInfo;
    using LitJson;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class KaiXinYingDaJiangModel : ActivityBaseModel
    {
        public List<DetailCfg> detailCfgList;
        [HideInInspector]
        public List<GameObject> SortAList;
        [HideInInspector]
        public List<GameObject> SortBList;
        [HideInInspector]
        public List<GameObject> SortCList;
        [HideInInspector]
        public List<GameObject> SortDList;
        /// <summary>
        /// Score compared against each tier's requireNum in GetTaskState.
        /// </summary>
        public long SelfScore;
        public string ScoreDesTxt = string.Empty;
        public List<PrizeGetStatus> prizeGetStatusList;
        private Dictionary<long, string> rewardMap = new Dictionary<long, string>();
        private Dictionary<long, int> stockNumMap = new Dictionary<long, int>();

        /// <summary>
        /// Appends B, C and D onto A in place and returns A itself, so A grows. A second call
        /// without NewAllSortLists adds the same objects again. The lists are null until
        /// NewAllSortLists runs.
        /// </summary>
        public List<GameObject> AddRangeAllSortList()
        {
            this.SortAList.AddRange(this.SortBList);
            this.SortAList.AddRange(this.SortCList);
            this.SortAList.AddRange(this.SortDList);
            return this.SortAList;
        }

        public override void CheckRedDot()
        {
            this.canShowRedDot = false;
            // Index i links a config tier to a status entry. prizeGetStatusList must hold at least
            // as many entries as detailCfgList, and it is null until SetUserData has run.
            for (int i = 0; i < this.detailCfgList.Count; i++)
            {
                long requireNum = this.detailCfgList[i].requireNum;
                int playerGetStatus = this.prizeGetStatusList[i].PlayerGetStatus;
                int alreadyGetNum = this.prizeGetStatusList[i].AlreadyGetNum;
                int stockNum = this.detailCfgList[i].stockNum;
                RewardState taskState = this.GetTaskState(requireNum, playerGetStatus, alreadyGetNum, stockNum);
                if (taskState == RewardState.finish)
                {
                    this.canShowRedDot = true;
                    break;
                }
            }
            base.CheckRedDot();
        }

        public static KaiXinYingDaJiangModel GetOne(int id)
        {
            return (KaiXinYingDaJiangModel) Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        /// <summary>
        /// Checks run in this order: claimed, then out of stock, then score reached. With getted 0,
        /// AlreadyGetNum 10 and stockNum 10 the result is notGet even if the score is met. With
        /// getted 0, AlreadyGetNum 3, stockNum 10, score 500 and requireNum 300 the result is
        /// finish.
        /// </summary>
        public RewardState GetTaskState(long requireNum, int getted, int AlreadyGetNum, int stockNum)
        {
            if (getted == 1)
            {
                return RewardState.getted;
            }
            if (AlreadyGetNum >= stockNum)
            {
                return RewardState.notGet;
            }
            if (this.SelfScore >= requireNum)
            {
                return RewardState.finish;
            }
            return RewardState.tasking;
        }

        public List<CommonItemNum> GetTaskRewardList(string itemString)
        {
            return ArrayUtil.GetItemList(itemString);
        }

        public void NewAllSortLists()
        {
            this.SortAList = new List<GameObject>();
            this.SortBList = new List<GameObject>();
            this.SortCList = new List<GameObject>();
            this.SortDList = new List<GameObject>();
        }

        public override void SetData()
        {
            this.detailConfig = this.GetDetailConfig();
            JsonData data = JsonMapper.ToObject(this.detailConfig);
            JsonData data2 = data["config"];
            this.ScoreDesTxt = data["ScoreDesTxt"].ToString();
            this.detailCfgList = new List<DetailCfg>();
            foreach (JsonData data3 in data2)
            {
                // The required score comes from the "targetFishGold" field.
                DetailCfg item = new DetailCfg {
                    id = int.Parse(data3["id"].ToString()),
                    description = data3["description"].ToString(),
                    rewardList = data3["rewardList"].ToString(),
                    requireNum = long.Parse(data3["targetFishGold"].ToString()),
                    stockNum = int.Parse(data3["stockNum"].ToString())
                };
                this.detailCfgList.Add(item);
            }
            // Sorting by id keeps the tiers in step with the status list, which is sorted the same
            // way.
            this.detailCfgList.Sort(new DetailCfgCompear());
        }

        public void SetProgressData(string json)
        {
            this.SetUserData(json);
        }

        public void SetUserData(string json)
        {
            // The status list is rebuilt from scratch on each call.
            JsonData data = JsonMapper.ToObject(json);
            this.SelfScore = long.Parse(data["SelfScore"].ToString());
            JsonData data2 = data["PrizeGetStatus"];
            this.prizeGetStatusList = new List<PrizeGetStatus>();
            foreach (JsonData data3 in data2)
            {
                PrizeGetStatus item = new PrizeGetStatus {
                    ID = int.Parse(data3["ID"].ToString()),
                    PlayerGetStatus = int.Parse(data3["PlayerGetStatus"].ToString()),
                    AlreadyGetNum = int.Parse(data3["AlreadyGetNum"].ToString())
                };
                this.prizeGetStatusList.Add(item);
            }
            // The sort must come before CheckRedDot, because CheckRedDot matches the two lists by
            // position.
            this.prizeGetStatusList.Sort(new PrizeGetStatusCompear());
            this.CheckRedDot();
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(this.id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(this.id).Refresh();
            }
        }

        public void UserOperationCallBack(string json)
        {
            // This activity's state is requested again before the reply is parsed, on both the
            // success and the failure path.
            Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(this.id);
            JsonData data = JsonMapper.ToObject(json);
            int msgId = int.Parse(data["MsgID"].ToString());
            int num2 = int.Parse(data["Tag"].ToString());
            if (num2 == 1)
            {
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserCannonSkinReq();
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserWingSkinReq();
                Singleton<UserInfoNet>.Instance.Send();
                Singleton<SOLMEREN.MonthCard.MonthCardNet>.Instance.SendMothCardInfoReq();
                string rewardList = data["RewardList"].ToString();
                // The popup is queued with a 0.3 delay. The lambda captures the reward string
                // parsed above.
                GlobalTaskQueue.AddTask(delegate {
                    OpenGift.Show(rewardList, new Vector3(), OpenGift.TitleType.normol, string.Empty, 0, null, "领 取", false, 0, true, false);
                }, 0.3f, string.Empty);
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(msgId), MessageToast.speed.normal, "FFFFFF");
            }
        }

        public struct DetailCfg
        {
            public int id;
            public string description;
            public string rewardList;
            public long requireNum;
            public int stockNum;
        }

        public struct PrizeGetStatus
        {
            public int ID;
            public int PlayerGetStatus;
            public int AlreadyGetNum;
        }

        /// <summary>
        /// Both comparers sort ascending by id, which gives the two lists a common order.
        /// </summary>
        public class DetailCfgCompear : IComparer<KaiXinYingDaJiangModel.DetailCfg>
        {
            public int Compare(KaiXinYingDaJiangModel.DetailCfg p1, KaiXinYingDaJiangModel.DetailCfg p2)
            {
                return p1.id.CompareTo(p2.id);
            }
        }

        public class PrizeGetStatusCompear : IComparer<KaiXinYingDaJiangModel.PrizeGetStatus>
        {
            public int Compare(KaiXinYingDaJiangModel.PrizeGetStatus p1, KaiXinYingDaJiangModel.PrizeGetStatus p2)
            {
                return p1.ID.CompareTo(p2.ID);
            }
        }
    }
}
