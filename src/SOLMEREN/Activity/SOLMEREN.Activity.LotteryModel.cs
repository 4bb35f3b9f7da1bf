/*
 * Keeps the client-side state of a lottery-wheel activity. SetData parses the detail config into
 * wheel slots, tasks and the draw-cost settings, and SetUserData and SetProgressData lay the
 * server's per-user task progress over those tasks. UserOperationCallBack handles a draw result:
 * it drives the open LotteryPanel's spin, asks the server for fresh bag, activity, skin, user and
 * month-card data, and for a single draw queues the reward popup to appear after the spin. The
 * number shown as draws left lives in jacostItemNum, which SetData sets first and the bag listener
 * and SetStrNum later overwrite. Cost item ids 1 to 4 skip that counting path entirely, and the
 * bag listener added in the constructor must be removed in OnMyDestroy.
 */
using SOLMEREN.Activity;
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using GalveDor;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;
using SOLMEREN.MonthCard;
using SOLMEREN.ShoppingMall;
using SOLMEREN.ChangeCannon;

namespace SOLMEREN.Activity
{
    public class LotteryModel : ActivityBaseModel {
        //活动类型
        const ActivitiesType type = ActivitiesType.Lottery;
        /// <summary>
        /// Task definitions keyed by taskId. SetData fills them with zero progress, and the
        /// user-data methods replace entries with new objects that carry the server's progress.
        /// </summary>
        Dictionary<int, LuckyTaskInfo> dicLuckyTaskInfo = new Dictionary<int, LuckyTaskInfo>();
        //转盘数据表
        Dictionary<int, SOLMEREN.Activity.LuckyZhuanInfo> dicLuckyZhuanInfo = new Dictionary<int, SOLMEREN.Activity.LuckyZhuanInfo>();
        //转盘配置
        List<SOLMEREN.Activity.LuckyZhuanInfo> luckyZhuanInfo = new List<SOLMEREN.Activity.LuckyZhuanInfo>();

        private JsonData config;            //活动配置
        /// <summary>
        /// Starts as the configured per-draw cost from SetData. For cost items other than ids 1 to
        /// 4, GetCJNums overwrites it with the held item count and SetStrNum decrements it after a
        /// draw, so the panel reads it as the draw counter.
        /// </summary>
        public int jacostItemNum;           //消耗道具个数
        public int costItemId;              //消耗道具ID
        public int IsLimit;                 //是否有抽奖次数限制  
        public int LimitNum;                //每日最大抽奖限制次数
        /// <summary>
        /// Filled from the user data's "LimitNum" key, not from the config key of the same name
        /// that sets LimitNum.
        /// </summary>
        public int UserUsedNums;            //当天已经消耗的抽奖次数
        //剩余抽奖次数
        string StrChouJiang = " ";

        /// <summary>
        /// The listener keeps the held count and the red dot in step with bag updates, and
        /// OnMyDestroy removes it again.
        /// </summary>
        public LotteryModel()
        {
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.BackBagInfo, BagItemsChange);
        }
        public void BagItemsChange(object o)
        {
            // The count is refreshed before the red-dot check, although CheckRedDot reads the bag
            // count itself as well.
            GetCJNums();//获取当前的奖劵数量
            CheckRedDot();
        }
        public override void OnMyDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.BackBagInfo, BagItemsChange);
        }
        public static LotteryModel GetOne(int id)
        {
            // The explicit cast throws InvalidCastException if the model registered under this id
            // is not a LotteryModel.
            return (LotteryModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }
        public override void SetData()
        {
            this.detailConfig = GetDetailConfig();
            config = JsonMapper.ToObject(detailConfig);
            JsonData itemlist = config["zhuanpan"];
            // The four settings are parsed before anything is cleared, so a missing or non-numeric
            // key throws here and leaves the previous wheel and task data intact.
            IsLimit = int.Parse(config["Islimit"].ToString());
            LimitNum = int.Parse(config["LimitNum"].ToString());
            costItemId = int.Parse(config["costItemId"].ToString());
            jacostItemNum = int.Parse(config["costItemNum"].ToString());
            // The list and the dictionary are cleared together so they always hold the same slots.
            // Dictionary.Add throws on a duplicate slot Id, which leaves the list one entry ahead
            // of the dictionary.
            luckyZhuanInfo.Clear();
            dicLuckyZhuanInfo.Clear();
            for (int i = 0; i < itemlist.Count; i++)
            {
                SOLMEREN.Activity.LuckyZhuanInfo tmpData = new SOLMEREN.Activity.LuckyZhuanInfo();
                tmpData.id = int.Parse(itemlist[i]["Id"].ToString());
                tmpData.itemId = int.Parse(itemlist[i]["itemId"].ToString());
                tmpData.itemNum = int.Parse(itemlist[i]["Num"].ToString());
                luckyZhuanInfo.Add(tmpData);
                dicLuckyZhuanInfo.Add(tmpData.id, tmpData);
            }

            JsonData taskList = config["task"];
            dicLuckyTaskInfo.Clear();
            for (int i = 0; i < taskList.Count; i++)
            {
                SOLMEREN.Activity.LuckyTaskInfo tmpData = new SOLMEREN.Activity.LuckyTaskInfo();
                tmpData.taskId = int.Parse(taskList[i]["taskId"].ToString());
                tmpData.taskDescription = taskList[i]["taskDescription"].ToString();
                tmpData.requirNum = int.Parse(taskList[i]["requirNum"].ToString());
                tmpData.rewardList = taskList[i]["rewardList"].ToString();
                // Tasks start with no progress and an unclaimed status until SetUserData or
                // SetProgressData supplies server values.
                tmpData.targetNum = 0;
                tmpData.rewardGetStatus = 0;
                dicLuckyTaskInfo.Add(tmpData.taskId, tmpData);
            }
        }
        //设置用户数据
        public void SetUserData(string  data)
        {
      
            JsonData userData = JsonMapper.ToObject(data);
            UserUsedNums = int.Parse(userData["LimitNum"].ToString());
            JsonData dataList = userData["Config"];
            // Each server entry is matched against a copy of the task dictionary, so the loop can
            // write into dicLuckyTaskInfo without disturbing its own enumeration. Server entries
            // whose TaskId is not configured are ignored, and configured tasks that are absent
            // from the server list keep their earlier values.
            for (int i = 0; i < dataList.Count; i++)
            {

                foreach (KeyValuePair<int, LuckyTaskInfo> kv in new Dictionary<int, LuckyTaskInfo>(dicLuckyTaskInfo))
                {
                    if (int.Parse(dataList[i]["TaskId"].ToString()) == kv.Key)
                    {
                        // The entry is replaced by a new object that copies the static fields from
                        // the config entry and takes TargetNum and RewardGetStatus from the
                        // server.
                        LuckyTaskInfo info = new LuckyTaskInfo();
                        info.targetNum = int.Parse(dataList[i]["TargetNum"].ToString());
                        info.rewardGetStatus = int.Parse(dataList[i]["RewardGetStatus"].ToString());
                        info.taskId = dicLuckyTaskInfo[int.Parse(dataList[i]["TaskId"].ToString())].taskId;
                        info.taskDescription = dicLuckyTaskInfo[int.Parse(dataList[i]["TaskId"].ToString())].taskDescription;
                        info.requirNum = dicLuckyTaskInfo[int.Parse(dataList[i]["TaskId"].ToString())].requirNum;
                        info.rewardList = dicLuckyTaskInfo[int.Parse(dataList[i]["TaskId"].ToString())].rewardList;
                        dicLuckyTaskInfo[info.taskId] = info;
                    }
                    

                }
            }
        
           
            CheckRedDot();
            // GetChildActivityPanel gives null while this activity's panel is not open; otherwise
            // the panel is assumed to be a LotteryPanel.
            SOLMEREN.Activity.ActivityBasePanel panel1 = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
            if (null != panel1)
            {
                LotteryPanel tmpPanel = (LotteryPanel)panel1;
                tmpPanel.Refresh();
            }
        }
        //设置用户进度数据
        //{"ActivityID":20204,"Type":"login","TaskId":0,"TargetNum":1,"RewardGetStatus":0}
        public void SetProgressData(string data)
        {
            // A bag request is sent before the single-task update is applied.
            Singleton<BagNet>.Instance.Send_GetUserBagReq();//更新背包
            JsonData tmpJson = JsonMapper.ToObject(data);

            // Uses the same copy-and-replace step as SetUserData, but for one task object; unlike
            // SetUserData it neither rechecks the red dot nor refreshes the panel.
            foreach (KeyValuePair<int, LuckyTaskInfo> kv in new Dictionary<int, LuckyTaskInfo>(dicLuckyTaskInfo))
            {
                if (int.Parse(tmpJson["TaskId"].ToString()) == kv.Key)
                {
                    LuckyTaskInfo info = new LuckyTaskInfo();
                    info.taskId = dicLuckyTaskInfo[int.Parse(tmpJson["TaskId"].ToString())].taskId;
                    info.taskDescription = dicLuckyTaskInfo[int.Parse(tmpJson["TaskId"].ToString())].taskDescription;
                    info.requirNum = dicLuckyTaskInfo[int.Parse(tmpJson["TaskId"].ToString())].requirNum;
                    info.rewardList = dicLuckyTaskInfo[int.Parse(tmpJson["TaskId"].ToString())].rewardList;
                    info.targetNum = int.Parse(tmpJson["TargetNum"].ToString());
                    info.rewardGetStatus = int.Parse(tmpJson["RewardGetStatus"].ToString());
                    dicLuckyTaskInfo[info.taskId] = info;
                }
            }

        }
        public override void CheckRedDot()
        {
            this.canShowRedDot = false;
            // The red dot shows only when the cost item id is outside 1 to 4 and the player holds
            // at least one of that item; for ids 1 to 4 it stays false.
            if(costItemId !=1 && costItemId !=2 && costItemId !=3 && costItemId !=4){
                int num = Singleton<UserItemsModel>.Instance.GetCountById(costItemId);
                if (num > 0)
                {
                    this.canShowRedDot = true;
                }
            }
            base.CheckRedDot();
        }
        public List<SOLMEREN.Activity.LuckyZhuanInfo> GetZhuanInfo()
        {
            return luckyZhuanInfo;
        }
        public Dictionary<int, LuckyTaskInfo> GetDicTaskInfo()
        {
            return dicLuckyTaskInfo;
        }
        public Dictionary<int, LuckyZhuanInfo> GetDicZhuanInfo()
        {
            return dicLuckyZhuanInfo;
        }
        public string GetStrCJ()
        {
            // The configured item name is compared with three fixed names, each of which yields a
            // per-draw cost label; any other item yields the remaining-draws label.
            if ("钻石" == Singleton<CfgModel>.Instance.GetCfgItem(costItemId).ItemName)
            {
                StrChouJiang = " 每次抽奖消耗             钻石";
                               
            }
            else if ("金币" == Singleton<CfgModel>.Instance.GetCfgItem(costItemId).ItemName)
            {
                StrChouJiang = " 每次抽奖消耗             金币";
            }
            else if ("元宝" == Singleton<CfgModel>.Instance.GetCfgItem(costItemId).ItemName)
            {
                StrChouJiang = " 每次抽奖消耗             元宝";
            }
            else
            {
                StrChouJiang = "剩余抽奖次数:             次";
            }
            return StrChouJiang;
        }
        public int GetCJNums()
        {
            // For ids 1 to 4 nothing is read from the bag, and the method returns jacostItemNum
            // unchanged, which is the configured cost from SetData unless SetStrNum has already
            // lowered it.
            if (costItemId != 1 && costItemId != 2 && costItemId != 3 && costItemId != 4)
            {
                int Num = Singleton<UserItemsModel>.Instance.GetCountById(costItemId);
                jacostItemNum = Num;
                SOLMEREN.Activity.ActivityBasePanel panel1 = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
                if (null != panel1)
                {
                    SOLMEREN.Activity.LotteryPanel rpotPanel = (SOLMEREN.Activity.LotteryPanel)panel1;
                    // The count is written straight into the open panel's CJNums label.
                    TextAddFunc.SetText(rpotPanel.CJNums.GetComponent<UILabel>(), jacostItemNum.ToString());
                }
               
            }
            return jacostItemNum;
        }

        public void SetStrNum(int actionType)
        {
            // 计算单抽还是十抽物品
            int count = 1;
            // Action type 2 is a ten-draw and any other value is one draw. For example, holding 7
            // items, a ten-draw gives -3, which is clamped to 0.
            if (actionType == 2)
            {
                count = 10;
            }
            jacostItemNum -= count;

            if (jacostItemNum < 0)
            {
                jacostItemNum = 0;
            }
        }

        /********  玩家操作回调  **************/
        public void UserOperationCallBack(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            int msgId = int.Parse(data["MsgID"].ToString());
            int tag = int.Parse(data["Tag"].ToString());
            // Tag 1 means the draw succeeded. Any other tag re-enables the panel buttons and shows
            // the error text looked up by MsgID.
            if (tag == 1)
            {
                string strReward = data["RewardList"].ToString();
                int type = int.Parse(data["Type"].ToString());
                // Holds the slot ids of a ten-draw, taken from the colon-separated "ID" field. For
                // example, "3:5:1" gives {3,5,1,0,...}, and unused entries stay 0.
                int[] index = new int[10];
                int itemId = 0;
                if (type == 1)
                {
                     itemId = int.Parse(data["ID"].ToString()); 
                }
                else if (type == 2)
                {
                   string ss =   data["ID"].ToString();
                    string[] str;//定义一个数组，是string类
                    str = ss.Split(':');//将string类按冒号分割,并将它们赋值给str这个数组类

                    for (int i = 0; i < str.Length; i++)
                    {
                        index[i] = int.Parse(str[i]);
                    }

                }
                if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
                {
                    LotteryPanel tmpPanel = (LotteryPanel)Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
                    if(type == 1){
                        // The single-draw spin lasts 3.0 seconds, and the popup task below is
                        // queued with a 3.3-second delay so that it follows the spin and then
                        // re-enables the buttons. A ten-draw queues no popup here and passes the
                        // parsed reward list to the panel instead.
                        tmpPanel.OnRotation(itemId, 3.0f);
                    }else if(type == 2){
                        List<CommonItemNum> cmnItemNum =   ArrayUtil.GetItemList(strReward);
                        tmpPanel.OnRotation10Times(index, cmnItemNum);
                    }
                }
                // These refresh requests go out on every successful draw, whether or not the panel
                // is open.
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();//更新背包
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(id);//对该活动，更新活动数据
                Singleton<ChangeCannonNet>.Instance.SendUserCannonSkinReq();
                Singleton<ChangeCannonNet>.Instance.SendUserWingSkinReq();
                Singleton<UserInfoNet>.Instance.Send();
                Singleton<MonthCardNet>.Instance.SendMothCardInfoReq();
                if (type == 1)
                {
                    GlobalTaskQueue.AddTask(() =>
                    {
                        SOLMEREN.OpenGift.Show(strReward, Vector3.zero, OpenGift.TitleType.normol, string.Empty, 0, null, "领取", false, 0, false, false);
                        var panel2 = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
                        if (null != panel2)
                        {
                            SOLMEREN.Activity.LotteryPanel tmpPanel = (Activity.LotteryPanel)panel2;
                            tmpPanel.EnableBtns();
                        }

                    }, 3.3f, String.Empty);
                }
                // For counted cost items, the shown count is lowered locally by SetStrNum and the
                // panel is redrawn, but only while the panel is open.
                if(costItemId !=1 && costItemId !=2 && costItemId !=3 && costItemId !=4){
                    //计算抽奖的次数;
                  
                   var panel1 = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
                    if (null != panel1)
                    {
                        SOLMEREN.Activity.LotteryPanel tmpPanel = (Activity.LotteryPanel)panel1;
                        SetStrNum(type);
                        tmpPanel.Refresh();
                    }
                }
                
            }
            else
            {
                var panel3 = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
                if (null != panel3)
                {
                    SOLMEREN.Activity.LotteryPanel tmpPanel = (Activity.LotteryPanel)panel3;
                    tmpPanel.EnableBtns();
                }
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(msgId), MessageToast.speed.normal, "FFFFFF");//提示消息
            }
        }
    }
}
