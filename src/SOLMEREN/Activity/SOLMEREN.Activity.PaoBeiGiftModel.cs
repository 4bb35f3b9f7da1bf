/*
 * Tracks a milestone reward activity in which every reward is keyed by the number required to
 * unlock it. SetData maps each config entry's requirNum to its reward string and description.
 * SetUserData reads one progress number, TargetNum, and a pipe-separated list of claimed keys. The
 * state of each key is derived from these: claimed gives getted, progress at or above the key
 * gives finish, and anything else is tasking. The red dot and the panel refresh follow every
 * user-data update, and a successful claim asks the server for fresh data and shows the reward
 * popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;
using SOLMEREN.MonthCard;
using SOLMEREN.ChangeCannon;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    //炮倍礼包
    public class PaoBeiGiftModel : ActivityBaseModel
    {
        [HideInInspector]
        public List<GameObject> SortAList;
        [HideInInspector]
        public List<GameObject> SortBList;
        [HideInInspector]
        public List<GameObject> SortCList;
        //活动类型
        const ActivitiesType type = ActivitiesType.PaoBeiGiftPanel;

        List<int> NeedFishIdList = new List<int>();
        /// <summary>
        /// Keyed by each config entry's requirNum, which is also the threshold compared with
        /// targetNum.
        /// </summary>
        Dictionary<int, string> rewardMap = new Dictionary<int, string>();              //key为 FishConfig表ID;
        Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();               //key为 FishConfig表ID;
        Dictionary<int, string> desc = new Dictionary<int, string>();               //key为 FishConfig表ID;
        int targetNum;

        public PaoBeiGiftModel()
        {
        }

        public static PaoBeiGiftModel GetOne(int id)
        {
            return (PaoBeiGiftModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public override void SetData()
        {
            NeedFishIdList.Clear();
            rewardMap.Clear();
            desc.Clear();
            this.detailConfig = GetDetailConfig();
            JsonData json = JsonMapper.ToObject(detailConfig);
            JsonData dataList = json["config"];

            // Entries are stored through the indexer, so a repeated requirNum overwrites the
            // earlier reward and description instead of throwing.
            foreach (JsonData obj in dataList)
            {
                int fid = int.Parse(obj["requirNum"].ToString());
                rewardMap[fid] = obj["rewardList"].ToString();
                desc[fid] = obj["description"].ToString();
            }
        }

        // 7106 计算获取物品的
        public void SetUserData(string json)
        {
            // Clearing first means a claim that is missing from the new snapshot no longer counts
            // as claimed.
            rewardGetted.Clear();
            JsonData dataObj = JsonMapper.ToObject(json);
            targetNum = int.Parse(dataObj["TargetNum"].ToString());
            string rewardStatus = dataObj["RewardGetStatus"].ToString();
            // An empty status means nothing has been claimed yet, and "5|10" marks keys 5 and 10.
            // A part that is not numeric, such as the empty part left by a trailing '|', makes
            // int.Parse throw.
            if (rewardStatus != string.Empty)
            {
                string[] statusArr = rewardStatus.Split('|');
                for (int i = 0; i < statusArr.Length; i++)
                {
                    rewardGetted[int.Parse(statusArr[i])] = true;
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
            // Stops at the first reward that is ready to claim, since one is enough to show the
            // dot.
            foreach (int tedId in GetItemListData().Keys)
            {
                if (GetTaskState(tedId) == RewardState.finish)
                {
                    canShowRedDot = true;
                    break;
                }
            }
            base.CheckRedDot();
        }

        // 更新用户鱼 进度时
        public void SetProgressData(string json)
        {
            // Progress messages have the same shape as user data and replace the whole state.
            SetUserData(json);
        }

        // 任务数据
        #region 
        public int GetTargetNum()
        {
            return targetNum;
        }

        public bool GetRewardGetted(int itemId)
        {
            return rewardGetted.ContainsKey(itemId) && rewardGetted[itemId];
        }

        /// <summary>
        /// The claimed check comes first, so a claimed reward never shows as finish again. For
        /// example, with targetNum 12, keys 5, 10 and 20, and 5 claimed: 5 is getted, 10 is finish
        /// and 20 is tasking.
        /// </summary>
        public RewardState GetTaskState(int itemId)
        {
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

        public string GetTaskName(int itemId)
        {
            // The indexer throws KeyNotFoundException for a key that has no config entry, and so
            // does GetTaskRewardList below.
            return desc[itemId];
        }

        public List<CommonItemNum> GetTaskRewardList(int itemId)
        {
            return ArrayUtil.GetItemList(rewardMap[itemId]);
        }
        #endregion

        //7108
        public void UserOperationCallBack(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            int msgId = int.Parse(data["MsgID"].ToString());
            int tag = int.Parse(data["Tag"].ToString());
            // On success it asks the server for fresh data and queues the reward popup 0.3 seconds
            // later; on failure it shows the error text for MsgID.
            if (tag == 1)
            {
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(id);//对该活动，更新活动数据
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();//更新背包
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserCannonSkinReq();
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserWingSkinReq();
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
                Singleton<SOLMEREN.MonthCard.MonthCardNet>.Instance.SendMothCardInfoReq();
                string strReward = data["RewardList"].ToString();
                SOLMEREN.Lib.GlobalTaskQueue.AddTask(() =>
                {
                    SOLMEREN.OpenGift.Show(strReward, default(Vector3), SOLMEREN.OpenGift.TitleType.normol, string.Empty, 0, null, "领 取", false, 0, true, false);
                }, 0.3f, string.Empty);
            }
            else
            {
                SOLMEREN.Common.View.MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(msgId), MessageToast.speed.normal, "FFFFFF");//提示消息
            }
        }
    }
}
