/***************************************************
文件名: TotalRechargeModel.cs
描述: 累计充值

date: 2017.07.17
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
    /// Tracks cumulative recharge tiers. SetData keys each config entry's reward string and
    /// description by its requirNum threshold. SetUserData stores the player's current total and
    /// the claimed thresholds from the server. A threshold is claimable once the total reaches it
    /// and it isn't claimed, and the red dot stays on while any threshold is claimable. Progress
    /// pushes go through SetProgressData into SetUserData, and claim responses go through
    /// UserOperationCallBack.
    /// </summary>
    public class TotalRechargeModel : ActivityBaseModel
    {
        //界面奖励列表
        [HideInInspector]
        public List<GameObject> SortAList;

        //界面进度条列表
        [HideInInspector]
        public List<GameObject> SortBList;

        //补给列表
        [HideInInspector]
        public List<GameObject> SortCList;

        private const ActivitiesType type = ActivitiesType.TotalRecharge;
        private int targetNum;
        /// <summary>
        /// Keyed by threshold; a repeated requirNum in the config keeps only the last entry.
        /// </summary>
        private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
        /// <summary>
        /// Contains only claimed thresholds, each mapped to true.
        /// </summary>
        private Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
        private Dictionary<int, string> desc = new Dictionary<int, string>();

        public static TotalRechargeModel GetOne(int id)
        {
            return (TotalRechargeModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public override void SetData()
        {
            // Cleared before reparsing so that thresholds from an older config are dropped.
            rewardMap.Clear();
            desc.Clear();
            detailConfig = GetDetailConfig();
            JsonData items = JsonMapper.ToObject(detailConfig);
            foreach (JsonData js in items)
            {
                int requirNum = int.Parse(js["requirNum"].ToString());
                rewardMap[requirNum] = js["rewardList"].ToString();
                desc[requirNum] = js["description"].ToString();
            }
        }

        public void SetUserData(string json)
        {
            // Rebuilt each time from the status string rather than merged.
            rewardGetted.Clear();
            JsonData js = JsonMapper.ToObject(json);
            targetNum = int.Parse(js["TargetNum"].ToString());
            string rewardStatus = js["RewardGetStatus"].ToString();
            // An empty string means nothing is claimed and is skipped, since its single empty
            // token would fail int.Parse.
            if (rewardStatus != string.Empty)
            {
                string[] status = rewardStatus.Split('|');
                for (int i = 0; i < status.Length; i++)
                {
                    // Example: "100|500" marks thresholds 100 and 500 as claimed.
                    rewardGetted[int.Parse(status[i])] = true;
                }
            }
            CheckRedDot();
            // The panel refresh happens after the red dot is recomputed, and only when
            // GetChildActivityPanel returns a panel for this id.
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }

        public override void CheckRedDot()
        {
            canShowRedDot = false;
            // There is no early exit, but the result is the same: one claimable threshold is
            // enough. Example: total 300, thresholds 100 and 500, and "100" claimed give no dot; a
            // total of 500 turns it on.
            foreach (int key in GetItemListData().Keys)
            {
                if (GetTaskState(key) == RewardState.finish)
                {
                    canShowRedDot = true;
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
            if (GetRewardGetted(itemId))
            {
                return RewardState.getted;
            }
            // Reaching a threshold exactly counts as finish.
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

        public string GetItemData(int itemId)
        {
            // Throws KeyNotFoundException if the threshold isn't in the loaded config.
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
            // Tag 1 is a successful claim; the requests reload progress and account-side data, and
            // the popup is queued with the reward string from this response.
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
                GlobalTaskQueue.AddTask(delegate
                {
                    OpenGift.Show(RewardList, new UnityEngine.Vector3(0, 0, 0), OpenGift.TitleType.normol, string.Empty, 0, null, "领 取");
                }, 0.3f);
            }
            else
            {
                // Any other tag shows the error message configured for MsgID.
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(msgId));
            }
        }
    }
}
