/***************************************************
文件名: TimeLimitedGiftBagModel.cs
描述: 限时礼包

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
    /// Models a set of gift packs. SetData loads each pack's reward, description, required count
    /// and required item from the config array, keyed by the entry's id. SetUserData stores the
    /// server's target id and the pipe-separated list of claimed ids. GetTaskState ranks packs
    /// against that target: claimed packs stay claimed, the one pack equal to the target is
    /// claimable, packs below it are past and packs above it are still pending. CheckRedDot lights
    /// the dot only when the target pack is unclaimed, and UserOperationCallBack refetches account
    /// data and queues the reward popup after a claim.
    /// </summary>
    public class TimeLimitedGiftBagModel : ActivityBaseModel
    {
        //界面奖励列表
        [HideInInspector]
        public List<GameObject> SortAList;

        //界面进度条列表
        [HideInInspector]
        public List<GameObject> SortBList;

        private const ActivitiesType type = ActivitiesType.TimeLimitedGiftBag;
        private int targetNum;
        /// <summary>
        /// rewardMap, desc, requirNum and requirItemId share the pack id as key and are cleared and
        /// refilled together in SetData; rewardGetted is filled only by SetUserData.
        /// </summary>
        private Dictionary<int, string> rewardMap = new Dictionary<int, string>();
        private Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
        private Dictionary<int, string> desc = new Dictionary<int, string>();
        private Dictionary<int, int> requirNum = new Dictionary<int, int>();
        private Dictionary<int, int> requirItemId = new Dictionary<int, int>();

        public static TimeLimitedGiftBagModel GetOne(int id)
        {
            return (TimeLimitedGiftBagModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }
        public override void CheckRedDot()
        {
            canShowRedDot = false;
            foreach (int key in GetItemListData().Keys)
            {
                // The match in GetTaskState is exact and keys are unique, so at most one pack is
                // finish and the loop can stop at the first hit.
                if (GetTaskState(key) == RewardState.finish)
                {
                    canShowRedDot = true;
                    break;
                }
            }
            base.CheckRedDot();
        }
        public override void SetData()
        {
            // All config maps are cleared first so that packs dropped from a new config disappear.
            rewardMap.Clear();
            desc.Clear();
            requirNum.Clear();
            requirItemId.Clear();
            detailConfig = GetDetailConfig();
            JsonData items = JsonMapper.ToObject(detailConfig);
            foreach (JsonData js in items)
            {
                int itemId = int.Parse(js["id"].ToString());
                string rewardList = js["rewardList"].ToString();
                string description = js["description"].ToString();

                int requirNums = int.Parse(js["requirNum"].ToString());
                int requirItem = int.Parse(js["requirItem"].ToString());
                rewardMap[itemId] = rewardList;
                desc[itemId] = description;


                this.requirNum[itemId] = requirNums;
                this.requirItemId[itemId] = requirItem;

            }
        }

        public Dictionary<int, string> GetItemListData()
        {
            return rewardMap;
        }

        public string GetTaskName(int itemId)
        {
            return desc[itemId];
        }

        public bool GetRewardGetted(int itemId)
        {
            return rewardGetted.ContainsKey(itemId) && rewardGetted[itemId];
        }

        public RewardState GetTaskState(int itemId)
        {
            // Example: targetNum 3, packs 1 to 5 and status "1" give pack 1 getted, 2 notGet, 3
            // finish, and 4 and 5 tasking.
            if (GetRewardGetted(itemId))
            {
                return RewardState.getted;
            }
            else if (GetTargetNum() == itemId)
            {
                // Only an exact match is claimable; a pack below the target becomes notGet, not
                // finish.
                return RewardState.finish;
            }
            else if (GetTargetNum() > itemId)
            {
                return RewardState.notGet;
            }
            return RewardState.tasking;
        }

        public int GetTargetNum()
        {
            return targetNum;
        }

        public List<CommonItemNum> GetTaskRewardList(int itemId)
        {
            return ArrayUtil.GetItemList(rewardMap[itemId]);
        }

        /// <summary>
        /// Reads the target pack id from TargetNum and the claimed packs from RewardGetStatus.
        /// </summary>
        public void SetUserData(string json)
        {
            // Claims are rebuilt on every update, so a pack absent from the new status string
            // becomes unclaimed.
            rewardGetted.Clear();
            JsonData js = JsonMapper.ToObject(json);
            targetNum = int.Parse(js["TargetNum"].ToString());
            string rewardStatus = js["RewardGetStatus"].ToString();
            // An empty status means no claims; an empty string would split into one empty token,
            // which int.Parse rejects.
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
        public string GetItemData(int itemId)
        {
            return rewardMap[itemId];
        }
        /// <summary>
        /// Throws KeyNotFoundException for an id not present in the loaded config, as does
        /// GetItemrequirItemId.
        /// </summary>
        public int GetItemrequirNum(int itemId)
        {
            return requirNum[itemId];
        }

        public int GetItemrequirItemId(int itemId)
        {
            return requirItemId[itemId];
        }
        public void UserOperationCallBack(string json)
        {
            JsonData js = JsonMapper.ToObject(json);
            int msgId = int.Parse(js["MsgID"].ToString());
            int tag = int.Parse(js["Tag"].ToString());
            // Tag 1 is a successful claim: activity progress, bag, cannon and wing skins, user
            // info and month card are requested again, then the popup is queued with this
            // response's RewardList.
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
                // Other tags show the configured error text for MsgID.
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(msgId));
            }
        }
    }
}
