/*
 * Holds one level-gift activity, with its tiers taken from the detail config and the user's
 * progress taken from server JSON. SetData parses the config's "config" array into rewardMap and
 * desc, both keyed by requirNum. SetUserData, also reached through SetProgressData, stores
 * TargetNum and the set of tiers already claimed. GetTaskState combines the two to rate a tier,
 * and CheckRedDot scans every tier with it. UserOperationCallBack handles the server's reply to a
 * claim by requesting user-side data again and showing the rewards.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using SOLMEREN.Bag;
using SOLMEREN.ChangeCannon;
using SOLMEREN.UserInfo;
using SOLMEREN.MonthCard;
namespace SOLMEREN.Activity
{
    /// <summary>
    /// 用户等级礼包
    /// </summary>
	public class UserLevelGiftModel : ActivityBaseModel
    {
        //开本身需要的鱼种
        private List<int> NeedFishIdList = new List<int>();
        //不同类型档次——/奖励列表
        private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
        //不同类型档次是否已中奖
        private Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
        //描述
        private Dictionary<int, string> desc = new Dictionary<int, string>();
        [HideInInspector]
        public List<GameObject> SortAList;
        [HideInInspector]
        public List<GameObject> SortBList;
        [HideInInspector]
        public List<GameObject> SortCList;
        /// <summary>
        /// Progress value from the server's TargetNum. A tier counts as reached when this value is
        /// at least the tier's requirNum key.
        /// </summary>
        private int targetNum = 0;
        //类型
        private const ActivitiesType type = ActivitiesType.UserLevelGiftPanel;
        public UserLevelGiftModel()
        {
        }
        /// <summary>
        /// 根据activity id ，直接取得对象
        /// </summary>
        /// <param name="id"></param>
        public static UserLevelGiftModel GetOne(int id)
        {
            // Throws if no model is stored under id. The cast fails if the stored model is of
            // another type.
            return (UserLevelGiftModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        /// <summary>
        /// 自身静态表发生变化
        /// </summary>
        public override void SetData()
        {
            // The tier maps are rebuilt from scratch, so tiers dropped from the config disappear.
            // Claimed state in rewardGetted is left untouched here and is only reset by
            // SetUserData.
            NeedFishIdList.Clear();
            rewardMap.Clear();
            desc.Clear();
            detailConfig = GetDetailConfig();
            JsonData ret = JsonMapper.ToObject(detailConfig);
            JsonData retList = ret["config"];
            foreach (JsonData jd in retList)
            {
                int requirNum = int.Parse(jd["requirNum"].ToString());
                // The requirNum threshold is the key for both maps, so a repeated requirNum keeps
                // only the last entry's reward and description.
                rewardMap[requirNum] = jd["rewardList"].ToString();
                desc[requirNum] = jd["description"].ToString();
            }
        }
        /// <summary>
        /// 解析后台消息数据
        /// </summary>
        /// <param name="json"></param>
        public void SetUserData(string json)
        {
            // Cleared first so that a tier missing from the new status string reads as unclaimed.
            rewardGetted.Clear();
            JsonData data = JsonMapper.ToObject(json);
            targetNum = int.Parse(data["TargetNum"].ToString());
            
            string rewardGetStatus = data["RewardGetStatus"].ToString();
            // RewardGetStatus is a '|'-separated list of claimed tier keys; for example "10|20"
            // marks tiers 10 and 20. An empty string means nothing is claimed and skips the split,
            // which would otherwise yield one empty entry that int.Parse rejects.
            if (rewardGetStatus != string.Empty)
            {
                string[] rewardArray = rewardGetStatus.Split('|');
                for (int i = 0; i < rewardArray.Length; i++)
                {
                    rewardGetted[int.Parse(rewardArray[i])] = true;
                }
            }
            CheckRedDot();
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }
        /// <summary>
        /// 计算是否有红点
        /// </summary>
        public override void CheckRedDot()
        {
            canShowRedDot = false;
            var data = GetItemListData();
            foreach (int itemId in data.Keys)
            {
                // One claimable tier is enough to show the dot, so the scan stops at the first one
                // found.
                if (GetTaskState(itemId) == RewardState.finish)
                {
                    canShowRedDot = true;
                    break;
                }
            }
            base.CheckRedDot();
        }

        public void SetProgressData(string json)
        {
            SetUserData(json);
        }
        public int GetTargetNum()
        {
            return targetNum;
        }
        /// <summary>
        /// 根据类型获奖情况 （是否开启）
        /// </summary>
        /// <param name="itemId"></param>
        public bool GetRewardGetted(int itemId)
        {
            return rewardGetted.ContainsKey(itemId) && rewardGetted[itemId];
        }
        /// <summary>
        /// 某个档位的状态
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public RewardState GetTaskState(int itemId)
        {
            // Claimed is checked before reached, so a claimed tier never shows as finish again.
            // Example: targetNum 30, tiers 10, 20 and 50, and "10" claimed give 10 getted, 20
            // finish and 50 tasking.
            if (GetRewardGetted(itemId))
            {
                return RewardState.getted;
            }
            if (GetTargetNum() >= itemId)
            {
                return RewardState.finish;
            }
            return RewardState.tasking;
        }
        /// <summary>
        /// 档位列表（达标数 /奖励）
        /// </summary>
        /// <returns></returns>
        public Dictionary<int,string> GetItemListData()
        {
            return rewardMap;
        }
        /// <summary>
        /// 某个段位的描述
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public string GetTaskName(int itemId)
        {
            // itemId must be a requirNum key loaded by SetData. An unknown key throws
            // KeyNotFoundException here and in GetTaskRewardList.
            return desc[itemId];
        }
        /// <summary>
        /// 某个段位的奖励
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public List<CommonItemNum> GetTaskRewardList(int itemId)
        {
            return ArrayUtil.GetItemList(rewardMap[itemId]);
        }


        public void UserOperationCallBack(string json)
        {
            JsonData jsonData = JsonMapper.ToObject(json);
            int MsgID = int.Parse(jsonData["MsgID"].ToString());
            int Tag = int.Parse(jsonData["Tag"].ToString());
            // Tag 1 means the claim succeeded. Activity progress, bag, cannon and wing skins, user
            // info and month card are then all requested again, since granted rewards may touch
            // any of them.
            if (Tag == 1)
            {
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(id);
                Singleton<BagNet>.Instance.Send_GetUserBagReq();
                Singleton<ChangeCannonNet>.Instance.SendUserCannonSkinReq();
                Singleton<ChangeCannonNet>.Instance.SendUserWingSkinReq();
                Singleton<UserInfoNet>.Instance.Send();
                Singleton<MonthCardNet>.Instance.SendMothCardInfoReq();
                string RewardList = jsonData["RewardList"].ToString();
                // The reward popup is queued through GlobalTaskQueue with a 0.3 delay instead of
                // being shown at once. RewardList is captured in the closure.
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate ()
                {
                    OpenGift.Show(RewardList);
                }), 0.3f);
            }
            else
            {
                // Any Tag other than 1 shows the error text configured for MsgID.
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(MsgID));
            }
        }
    } 
}
