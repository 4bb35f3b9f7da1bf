/***************************************************
文件名: TreasureGiftModel.cs
描述: 漏炮掉奖(新)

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
    /// Models a threshold reward activity whose config wraps the tiers inside a larger object.
    /// SetData keeps that object and resolves targetItemId through CfgModel to the item's
    /// Application value, exposed as Gowhere. It also keys each tier's rewards and description by
    /// its requirNum. SetUserData stores the server's progress count and claimed thresholds, after
    /// which CheckRedDot and GetTaskState rank each threshold as claimed, claimable or pending.
    /// Claim responses refetch account data and queue the reward popup.
    /// </summary>
    public class TreasureGiftModel : ActivityBaseModel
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

        private const ActivitiesType type = ActivitiesType.UseSKill;
        /// <summary>
        /// The whole parsed config, kept after SetData; the tiers sit under its "config" key.
        /// </summary>
        private JsonData config;
        /// <summary>
        /// The Application value of the configured target item, set in SetData; it stays 0 until
        /// SetData has run.
        /// </summary>
        private int gowhere;
        private int targetNum;
        private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
        private Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
        private Dictionary<int, string> desc = new Dictionary<int, string>();

        public int Gowhere
        {
            get
            {
                return gowhere;
            }
        }

        public static TreasureGiftModel GetOne(int id)
        {
            return (TreasureGiftModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public override void SetData()
        {
            rewardMap.Clear();
            desc.Clear();
            detailConfig = GetDetailConfig();
            config = JsonMapper.ToObject(detailConfig);
            // Needs both targetItemId in the config and a matching item in CfgModel; the tier list
            // is read only after this lookup.
            gowhere = Singleton<CfgModel>.Instance.GetCfgItem(int.Parse(config["targetItemId"].ToString())).Application;
            JsonData items = config["config"];
            foreach (JsonData js in items)
            {
                // Example: tiers 10 and 20 give rewardMap keys 10 and 20; a repeated requirNum
                // overwrites the earlier tier.
                int requirNum = int.Parse(js["requirNum"].ToString());
                rewardMap[requirNum] = js["rewardList"].ToString();
                desc[requirNum] = js["description"].ToString();
            }
        }

        public void SetUserData(string json)
        {
            // Claimed thresholds are replaced, not merged, on each update.
            rewardGetted.Clear();
            JsonData js = JsonMapper.ToObject(json);
            targetNum = int.Parse(js["TargetNum"].ToString());
            string rewardStatus = js["RewardGetStatus"].ToString();
            // An empty status is skipped, since splitting it would yield one empty token, which
            // int.Parse rejects.
            if (rewardStatus != string.Empty)
            {
                string[] status = rewardStatus.Split('|');
                for (int i = 0; i < status.Length; i++)
                {
                    rewardGetted[int.Parse(status[i])] = true;
                }
            }
            CheckRedDot();
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }

        public override void CheckRedDot()
        {
            canShowRedDot = false;
            // Example: targetNum 15, thresholds 10 and 20, and nothing claimed: 10 is finish, so
            // the dot shows.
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
            // A claimed threshold stays getted even after the count has passed it.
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

        public Dictionary<int, string> GetItemListData()
        {
            return rewardMap;
        }

        public string GetItemData(int itemId)
        {
            // Throws KeyNotFoundException for a threshold not in the loaded config, as do
            // GetTaskName and GetTaskRewardList.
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
            // Tag 1 is a successful claim; progress, bag, skins, user info and month card are
            // requested again, and the popup is queued with this response's RewardList.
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
                // Other tags show the error message configured for MsgID.
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(msgId));
            }
        }
    }
}
