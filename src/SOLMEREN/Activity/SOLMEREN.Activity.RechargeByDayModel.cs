/*
 * Tracks a cumulative-recharge milestone activity. SetData parses the detail config as a top-level
 * JSON array, keyed by requirNum, into descriptions and reward strings. SetUserData stores the
 * server's recharge total and claimed keys in a fresh ChargeRewardUserInfo and derives each
 * milestone's state from them. UserOperation sends a claim request whose answer arrives in
 * UserOperationCallBack, and UserInfoDataChange applies pushed updates as a full snapshot. SetData
 * must run before CheckRedDot and GetItemListData, and SetUserData before GetTaskState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    public class RechargeByDayModel : ActivityBaseModel
    {
        [HideInInspector]
        public List<GameObject> SortAList;
        [HideInInspector]
        public List<GameObject> SortBList;
        [HideInInspector]
        public List<GameObject> SortCList;
        //存放可以领取物品的列表信息
        private Dictionary<int, string> ItemListDic;
        //存放活动详情数据
        public Dictionary<int, LeiChongAgainConfig> leiChongConfigDic;
        //用户在该活动中的数据
        public ChargeRewardUserInfo userInfo;
        //活动类型
        const ActivitiesType type = ActivitiesType.RechargeByDay;
        //存放该玩家已领取的活动信息  存放的key为充值物品ID
        Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();               //key为 ActivityConfig表ID;

        public RechargeByDayModel()
        {
		    
        }

        public static RechargeByDayModel GetOne(int id)
        {
            return (RechargeByDayModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public Dictionary<int, string> GetItemListData()
        {
            return ItemListDic;
        }

        public bool GetRewardGetted(int itemId)
        {
            return rewardGetted.ContainsKey(itemId) && rewardGetted[itemId];
        }

        /// <summary>
        /// Needs SetUserData to have run first, because userInfo is null until then. A key counts
        /// as reached when the recharge total is at least that key; for example, a total of 300
        /// reaches keys 100 and 300 but not 500.
        /// </summary>
        public RewardState GetTaskState(int itemId)
        {
            if (GetRewardGetted(itemId))
            {
                return RewardState.getted;
            }
            //当充值达到对应的 累计额度时
            if (userInfo.targetNum >= itemId)
            {
                return RewardState.finish;
            }
            return RewardState.tasking;
        }

        public override void CheckRedDot()
        {
            canShowRedDot = false;
            // Checks every key without stopping early; the dot shows if any milestone is reached
            // and still unclaimed.
            foreach (int tedId in GetItemListData().Keys)
            {
                if (GetTaskState(tedId) == RewardState.finish)
                {
                    canShowRedDot = true;
                }
            }
            base.CheckRedDot();
        }

        public override void SetData()
        {
            // New dictionaries are created on every call instead of clearing the old ones, so a
            // reference handed out earlier by GetItemListData keeps the old contents.
            ItemListDic = new Dictionary<int, string>();
            leiChongConfigDic = new Dictionary<int, LeiChongAgainConfig>();
            this.detailConfig = GetDetailConfig();
            JsonData json = JsonMapper.ToObject(detailConfig);
            for (int i = 0; i < json.Count; i++)
            {
                LeiChongAgainConfig info = new LeiChongAgainConfig();
                info.requirNum = int.Parse(json[i]["requirNum"].ToString());
                info.description = json[i]["description"].ToString();
                info.rewardList = json[i]["rewardList"].ToString();
                // Written through the indexer, so a repeated requirNum replaces the earlier entry.
                leiChongConfigDic[info.requirNum] = info;
                ItemListDic[info.requirNum] = info.rewardList;
            }
        }

        public void SetUserData(string data)
        {
            rewardGetted.Clear();
            userInfo = new ChargeRewardUserInfo();
            JsonData json = JsonMapper.ToObject(data);
            string getStatus = json["RewardGetStatus"].ToString();
            //用户活动类型 如果是1所有人用同一活动
            userInfo.activityType = int.Parse(json["ActivityType"].ToString());
            //活动ID
            userInfo.id = int.Parse(json["ActivityID"].ToString());
            //累计充值额度
            userInfo.targetNum = int.Parse(json["TargetNum"].ToString());
            userInfo.TodayGetStatus = int.Parse(json["TodayGetStatus"].ToString());
            //玩家已领取过的物品
            userInfo.rewardGetStatus = getStatus;
            //记录该玩家已领的对应项
            if (getStatus != string.Empty)
            {
                string[] statusArr = getStatus.Split('|');
                for (int i = 0; i < statusArr.Length; i++)
                {
                    rewardGetted[int.Parse(statusArr[i])] = true;
                }
            }
            CheckRedDot();
            // The panel is refreshed only while it is open, after the red dot has been recomputed.
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }

        public List<CommonItemNum> GetTaskRewardList(int item)
        {
            return ArrayUtil.GetItemList(ItemListDic[item]);
        }

        //获取任务需求描述
        public string GetTaskName(int itemId)
        {
            return leiChongConfigDic[itemId].description;
        }

        //文档上得操作的活动参数
        public void UserOperation(int actType, string otherRequir)
        {
            // Passes this activity's id along with the action type and extra parameters; the
            // result comes back through UserOperationCallBack.
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(id, actType, otherRequir);
        }

        //用户操作的活动回调
        public void UserOperationCallBack(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            int msgId = int.Parse(data["MsgID"].ToString());
            int tag = int.Parse(data["Tag"].ToString());
            // On success it asks the server for fresh data and shows the reward popup 0.3 seconds
            // later; any other tag shows the error text for MsgID.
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
                SOLMEREN.Common.View.MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(msgId), Common.View.MessageToast.speed.normal, "FFFFFF");//提示消息
            }
        }

        //用户动态变化数据更新
        public void UserInfoDataChange(string json)
        {
            // Pushed changes are applied as a full snapshot, so claims and the total are replaced
            // rather than merged.
            SetUserData(json);
        }
    }
}
