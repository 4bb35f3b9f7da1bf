/*
 * Runs a count-target reward activity. The config maps each required count to a reward string and
 * a description. User data supplies the player's current count and the counts already claimed. A
 * tier is claimable once the count reaches its key and it is still unclaimed. The red dot is on if
 * any tier is claimable, and successful claim replies trigger refresh requests and a reward popup.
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

    public class KillFishModel : ActivityBaseModel
    {
        private const ActivitiesType type = ActivitiesType.KillFish;
        [HideInInspector]
        public List<GameObject> SortAList;
        [HideInInspector]
        public List<GameObject> SortBList;
        [HideInInspector]
        public List<GameObject> SortCList;
        private List<int> NeedFishIdList = new List<int>();
        private int targetNum;
        private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
        /// <summary>
        /// Keyed by required count. A missing key means the tier is unclaimed.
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

        public static KillFishModel GetOne(int id)
        {
            return (KillFishModel) Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public bool GetRewardGetted(int itemId)
        {
            return (this.rewardGetted.ContainsKey(itemId) && this.rewardGetted[itemId]);
        }

        /// <summary>
        /// Tiers here never reach notGet. With a count of 30 and tiers 10 and 50, tier 10 is finish
        /// (or getted once claimed) and tier 50 is tasking.
        /// </summary>
        public RewardState GetTaskState(int itemId)
        {
            if (this.GetRewardGetted(itemId))
            {
                return RewardState.getted;
            }
            if (this.GetTargetNum() >= itemId)
            {
                return RewardState.finish;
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

        public string GetTaskName(int itemId)
        {
            // The dictionary indexer throws for a key that is not configured.
            return this.desc[itemId];
        }

        public List<CommonItemNum> GetTaskRewardList(int itemId)
        {
            return ArrayUtil.GetItemList(this.rewardMap[itemId]);
        }

        public override void SetData()
        {
            this.NeedFishIdList.Clear();
            this.rewardMap.Clear();
            this.desc.Clear();
            this.detailConfig = this.GetDetailConfig();
            JsonData data = JsonMapper.ToObject(this.detailConfig);
            string str = data["targetFishId"].ToString();
            // targetFishId is a pipe-separated id list, and an empty segment makes int.Parse
            // throw.
            string[] strArray = str.Split(new char[] { '|' });
            for (int i = 0; i < strArray.Length; i++)
            {
                this.NeedFishIdList.Add(int.Parse(strArray[i]));
            }
            JsonData data2 = data["config"];
            foreach (JsonData data3 in data2)
            {
                // The required count is the dictionary key, so a repeated requirNum overwrites the
                // earlier tier.
                int num2 = int.Parse(data3["requirNum"].ToString());
                this.rewardMap[num2] = data3["rewardList"].ToString();
                this.desc[num2] = data3["description"].ToString();
            }
        }

        public void SetProgressData(string json)
        {
            this.SetUserData(json);
        }

        public void SetUserData(string json)
        {
            // Cleared on each call, so the claim flags are fully replaced by the server's list. An
            // empty status string means nothing has been claimed.
            this.rewardGetted.Clear();
            JsonData data = JsonMapper.ToObject(json);
            this.targetNum = int.Parse(data["TargetNum"].ToString());
            string str = data["RewardGetStatus"].ToString();
            if (str != string.Empty)
            {
                string[] strArray = str.Split(new char[] { '|' });
                for (int i = 0; i < strArray.Length; i++)
                {
                    // "10|20" marks tiers 10 and 20 as claimed.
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
                // Only the success path requests this activity's state again. A failure just shows
                // the error toast.
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(this.id);
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserCannonSkinReq();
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
