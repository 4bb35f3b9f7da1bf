/***************************************************
文件名: RushDaJiangModel.cs
描述: 鸿运当头活动Model

 **************************************************/

using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Bag;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using SOLMEREN.MonthCard;
namespace SOLMEREN.Activity
{
    /// <summary>
    /// Tracks a tiered reward activity. SetData reads the configured JSON array into reward and
    /// description lookups keyed by each entry's requirNum threshold. SetUserData records the
    /// player's current progress and which thresholds are already claimed. GetTaskState combines
    /// the two into claimed, claimable or in-progress for each threshold, and CheckRedDot raises
    /// the red dot when any threshold is claimable. Progress pushes arrive through SetProgressData
    /// and claim responses through UserOperationCallBack, and the red-dot check only sees
    /// thresholds that SetData has already loaded.
    /// </summary>
    public class RushDaJiangModel : ActivityBaseModel
    {
        //界面奖励列表
        [HideInInspector]
        public List<GameObject> SortAList;

        //界面进度条列表
        [HideInInspector]
        public List<GameObject> SortBList;

        [HideInInspector]
        public List<GameObject> SortCList;

        private const ActivitiesType type = ActivitiesType.RushDaJiang;
        private int targetNum;
        /// <summary>
        /// Keyed by threshold; a later config entry with the same requirNum overwrites the earlier
        /// one.
        /// </summary>
        private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
        /// <summary>
        /// Holds only claimed thresholds, each as true; an absent key counts as unclaimed.
        /// </summary>
        private Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
        private Dictionary<int, string> desc = new Dictionary<int, string>();

        public static RushDaJiangModel GetOne(int id)
        {
            // The explicit cast throws InvalidCastException if the shared map holds a different
            // model type under this id.
            return (RushDaJiangModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public override void SetData()
        {
            // Cleared first so thresholds from a previous config don't survive a reload.
            desc.Clear();
            rewardMap.Clear();
            detailConfig = GetDetailConfig();
            JsonData items = JsonMapper.ToObject(detailConfig);
            foreach (JsonData js in items)
            {
                int requirNum = int.Parse(js["requirNum"].ToString());
                string rewardList = js["rewardList"].ToString();
                string description = js["description"].ToString();
                rewardMap[requirNum] = rewardList;
                desc[requirNum] = description;
            }
        }

        public void SetUserData(string json)
        {
            // Claims are rebuilt from scratch on every update, so a threshold missing from the new
            // status string counts as unclaimed again.
            rewardGetted.Clear();
            JsonData js = JsonMapper.ToObject(json);
            targetNum = int.Parse(js["TargetNum"].ToString());
            string rewardStatus = js["RewardGetStatus"].ToString();
            // An empty status means nothing is claimed; splitting it would yield one empty token,
            // which int.Parse rejects.
            if (rewardStatus != string.Empty)
            {
                // Example: "30|50" marks thresholds 30 and 50 as claimed.
                string[] status = rewardStatus.Split('|');
                for (int i = 0; i < status.Length; i++)
                {
                    rewardGetted[int.Parse(status[i])] = true;
                }
            }
            // The red dot is recomputed from the new data first; the panel is then refreshed only
            // when GetChildActivityPanel returns one for this activity id.
            CheckRedDot();
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }

        public override void CheckRedDot()
        {
            canShowRedDot = false;
            // Example: targetNum 50, thresholds 30, 50 and 100, and "30" claimed give getted,
            // finish and tasking, so the dot shows because of 50.
            foreach (int key in GetItemListData().Keys)
            {
                if (GetTaskState(key) == RewardState.finish)
                {
                    canShowRedDot = true;
                    break;
                }
            }
            base.CheckRedDot();
        }

        //进度数据变化
        public void SetProgressData(string json)
        {
            SetUserData(json);
        }

        public int GetTargetNum()
        {
            return targetNum;
        }

        //用户领奖记录
        public bool GetRewardGetted(int itemId)
        {
            return rewardGetted.ContainsKey(itemId) && rewardGetted[itemId];
        }
        //任务领取状态
        public RewardState GetTaskState(int itemId)
        {
            // Claimed wins over progress, so a reached and claimed threshold is never reported as
            // finish.
            if (GetRewardGetted(itemId))
            {
                return RewardState.getted;
            }
            // Reaching a threshold exactly counts: targetNum 50 makes threshold 50 finish.
            if (GetTargetNum() >= itemId)
            {
                return RewardState.finish;
            }
            return RewardState.tasking;
        }

        public Dictionary<int, string> GetItemListData()
        {
            return rewardMap;
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an id not loaded by SetData; GetTaskName and
        /// GetTaskRewardList behave the same.
        /// </summary>
        public string GetItemData(int itemId)
        {
            return rewardMap[itemId];
        }

        public string GetTaskName(int itemId)
        {
            return desc[itemId];
        }

        public List<CommonItemNum> GetTaskRewardList(int itemId)
        {
            return ArrayUtil.GetItemList(rewardMap[itemId]);
        }

        public void UserOperationCallBack(string json)
        {
            JsonData js = JsonMapper.ToObject(json);
            int msgId = int.Parse(js["MsgID"].ToString());
            int tag = int.Parse(js["Tag"].ToString());
            // Tag 1 is a successful claim, so activity progress, bag, cannon and wing skins, user
            // info and month card data are all requested again from their modules.
            if (tag == 1)//领取
            {
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(id);
                Singleton<BagNet>.Instance.Send_GetUserBagReq();
                Singleton<ChangeCannon.ChangeCannonNet>.Instance.SendUserCannonSkinReq();
                Singleton<ChangeCannon.ChangeCannonNet>.Instance.SendUserWingSkinReq();
                Singleton<UserInfoNet>.Instance.Send();
                Singleton<MonthCardNet>.Instance.SendMothCardInfoReq();
                //跳转领取动画
                string RewardList = js["RewardList"].ToString();
                // The delegate captures this response's RewardList and is handed to
                // GlobalTaskQueue with 0.3f instead of showing the popup directly.
                GlobalTaskQueue.AddTask(delegate
                {
                    OpenGift.Show(RewardList, new UnityEngine.Vector3(0, 0, 0), OpenGift.TitleType.normol, string.Empty, 0, null, "领 取");
                }, 0.3f);
            }
            else
            {
                // Any other tag shows the error text looked up from MsgID.
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(msgId));
            }
        }
    }
}
