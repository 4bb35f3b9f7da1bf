/*
 * Runs a daily login reward activity. The config is a JSON array of tiers keyed by required day,
 * each with a reward string and a description. User data supplies the current day and the days
 * already claimed. Only the tier equal to the current day is claimable. Earlier unclaimed days
 * become notGet and later days stay tasking. The red dot and the claim-reply handling follow the
 * same pattern as the other reward models.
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

    public class LoginRewardModel : ActivityBaseModel
    {
        private const ActivitiesType type = ActivitiesType.LoginReward;
        [HideInInspector]
        public List<GameObject> SortAList;
        [HideInInspector]
        public List<GameObject> SortBList;
        [HideInInspector]
        public List<GameObject> SortCList;
        [HideInInspector]
        public List<GameObject> SortDList;
        private int targetNum;
        private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
        /// <summary>
        /// Keyed by required day. A missing key means that day is unclaimed.
        /// </summary>
        private Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
        private Dictionary<int, string> desc = new Dictionary<int, string>();

        public override void CheckRedDot()
        {
            this.canShowRedDot = false;
            foreach (int num in this.GetItemListData().Keys)
            {
                if (this.GetTaskState(num) == RewardState.finish)
                {
                    this.canShowRedDot = true;
                    break;
                }
            }
            base.CheckRedDot();
        }

        public static LoginRewardModel GetOne(int id)
        {
            return (LoginRewardModel) Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public bool GetRewardGetted(int itemId)
        {
            return (this.rewardGetted.ContainsKey(itemId) && this.rewardGetted[itemId]);
        }

        /// <summary>
        /// Exact equality is required here. With day 3, an unclaimed day 3 is finish, an unclaimed
        /// day 1 is notGet, day 5 is tasking, and any claimed day is getted.
        /// </summary>
        public RewardState GetTaskState(int itemId)
        {
            if (this.GetRewardGetted(itemId))
            {
                return RewardState.getted;
            }
            if (this.GetTargetNum() == itemId)
            {
                return RewardState.finish;
            }
            if (this.GetTargetNum() > itemId)
            {
                return RewardState.notGet;
            }
            return RewardState.tasking;
        }

        public int GetTargetNum()
        {
            return this.targetNum;
        }

        public Dictionary<int, string> GetItemListData()
        {
            return this.rewardMap;
        }

        /// <summary>
        /// Returns the raw reward string. The indexer throws for a day that is not configured.
        /// </summary>
        public string GetItemData(int itemId)
        {
            return this.rewardMap[itemId];
        }

        public string GetTaskName(int itemId)
        {
            return this.desc[itemId];
        }

        public List<CommonItemNum> GetTaskRewardList(int itemId)
        {
            return ArrayUtil.GetItemList(this.rewardMap[itemId]);
        }

        public override void SetData()
        {
            this.desc.Clear();
            this.rewardMap.Clear();
            this.detailConfig = this.GetDetailConfig();
            JsonData data = JsonMapper.ToObject(this.detailConfig);
            // The config's top level is the tier array itself, with no wrapping key. A repeated
            // requirDay overwrites the earlier tier.
            foreach (JsonData data2 in data)
            {
                int key = int.Parse(data2["requirDay"].ToString());
                string str2 = data2["rewardList"].ToString();
                string str3 = data2["description"].ToString();
                this.desc[key] = str3;
                this.rewardMap[key] = str2;
            }
        }

        public void SetProgressData(string json)
        {
            this.SetUserData(json);
        }

        public void SetUserData(string json)
        {
            // Cleared first, so the claim flags always match the latest server list. An empty
            // status string means nothing has been claimed.
            this.rewardGetted.Clear();
            JsonData data = JsonMapper.ToObject(json);
            // The current day comes from the "day" field and is compared against tier keys in
            // GetTaskState.
            this.targetNum = int.Parse(data["day"].ToString());
            string str = data["RewardGetStatus"].ToString();
            if (str != string.Empty)
            {
                string[] strArray = str.Split(new char[] { '|' });
                for (int i = 0; i < strArray.Length; i++)
                {
                    this.rewardGetted[int.Parse(strArray[i])] = true;
                }
            }
            this.CheckRedDot();
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(this.id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(this.id).Refresh();
            }
        }

        public void UserOperationCallBack(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            int msgId = int.Parse(data["MsgID"].ToString());
            int num2 = int.Parse(data["Tag"].ToString());
            if (num2 == 1)
            {
                // On success this activity's state, bag, skins, user info and month card are
                // requested again, and the reward popup is queued with a 0.3 delay.
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(this.id);
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserCannonSkinReq();
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserWingSkinReq();
                Singleton<UserInfoNet>.Instance.Send();
                Singleton<SOLMEREN.MonthCard.MonthCardNet>.Instance.SendMothCardInfoReq();
                string rewardList = data["RewardList"].ToString();
                GlobalTaskQueue.AddTask(delegate {
                    OpenGift.Show(rewardList, new Vector3(), OpenGift.TitleType.normol, string.Empty, 0, null, "领 取", false, 0, true, false);
                }, 0.3f, string.Empty);
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(msgId), MessageToast.speed.normal, "FFFFFF");
            }
        }
    }
}
