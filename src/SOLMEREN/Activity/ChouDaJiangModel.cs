/*
 * Models one points-based lottery wheel activity. SetData reads the fixed settings and the prize
 * table from the activity config. SetUserData stores the player's points, reset count and
 * collected prizes, then updates the red dot and the open panel. UserOperationCallBack handles a
 * draw reply: on success it requests fresh bag, skin, user and card data and spins the panel's
 * wheel to the prize; otherwise it shows the error and re-enables the buttons. The cost of the
 * next draw depends on how many prizes are already collected.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Activity;
using SOLMEREN.Bag;
using SOLMEREN.ChangeCannon;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Main;
using SOLMEREN.MonthCard;
using SOLMEREN.UserInfo;
using LitJson;
using UnityEngine;
namespace SOLMEREN.Activity
{
    public class ChouDaJiangModel : ActivityBaseModel
    {
        public int CurrentJifen = 0; //当前拥有积分 //一个档次只能领奖一次
        public int AlreadyResetTimes = 0; //当天已重置次数
        public int MoneyItemID; //1元红包ID (兑换比例)
        public int CannonOrWingID; //炮或翅膀ID，1 炮， 3翅膀
        public int JiFenMultiple; // 积分倍率
        public int[] ChouJiangCost; //抽奖消耗
        public int DayResetTimes; //重置次数
        public int[] alreadyGetPrizeID = new int[0]; //玩家已领取的奖品ID
        /// <summary>
        /// Cost of the next draw, chosen by how many prizes the player holds; ChouJiangCost needs
        /// at least 8 entries. Example: with costs 1|2|3|4|5|6|7|8 and 3 prizes collected, index 3
        /// gives a cost of 4.
        /// </summary>
        public int CurrentCost
        {
            //玩家每次消耗积分
            get { return ChouJiangCost[(alreadyGetPrizeID.Length) % 8]; }
        }

        public override void CheckRedDot()
        {
            this.canShowRedDot = IsCanChouJiang();
            base.CheckRedDot();
        }
        /// <summary>
        /// A draw is allowed while points cover the current cost and fewer than 8 prizes are
        /// collected. Example: 5 points, 3 prizes and cost 4 give true.
        /// </summary>
        public bool IsCanChouJiang()
        {
            return CurrentJifen >= CurrentCost && alreadyGetPrizeID.Length < 8;
        }
        public Dictionary<int, ChouDaJiangZhuanPanItem> dicJZZhuanPan;

        public static ChouDaJiangModel GetOne(int id)
        {
            return Singleton<ActivityBaseModel>.Instance.activityModelMap[id] as ChouDaJiangModel;
        }

        public void SetUserData(string json)
        {
            JsonData jsondata = JsonMapper.ToObject(json);
            CurrentJifen = int.Parse(jsondata["CurJiFen"].ToString());
            AlreadyResetTimes = int.Parse(jsondata["AlreadyResetTimes"].ToString());
            string prizeStr = jsondata["AlreadyGetPrizeID"].ToString();
            // Prize ids arrive as a pipe-separated string, and an empty string means none yet.
            // Example: "2|5" gives [2, 5].
            if (prizeStr != string.Empty)
            {
                alreadyGetPrizeID = Array.ConvertAll<string, int>(prizeStr.Split('|'), int.Parse);
            }
            else
            {
                alreadyGetPrizeID = new int[0];
            }

            CheckRedDot();
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }

        public void UserOperationCallBack(string json)
        {
            JsonData jsondata = JsonMapper.ToObject(json);
            int MsgID = int.Parse(jsondata["MsgID"].ToString());
            string MsgParam = jsondata["MsgParam"].ToString();
            int Tag = int.Parse(jsondata["Tag"].ToString());
            // Tag 1 is the success case; any other value shows the server's error message.
            if (Tag == 1)
            {
                //传统方式加载
                Singleton<BagNet>.Instance.Send_GetUserBagReq();
                Singleton<ChangeCannonNet>.Instance.SendUserCannonSkinReq();
                Singleton<ChangeCannonNet>.Instance.SendUserWingSkinReq();
                Singleton<UserInfoNet>.Instance.Send();
                Singleton<MonthCardNet>.Instance.SendMothCardInfoReq();

                // Re-requests this activity's user data so points and collected prizes reflect the
                // draw.
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(this.id);

                //抽奖的返回值
                int opType = int.Parse(jsondata["OperationType"].ToString()); // 0 : 领取； 3  探宝返回的
                JsonData arrayJsonData = jsondata["ArrayInfo"];

                Debug.Log(arrayJsonData);

                int prizeID = 0;

                // Only the first ArrayInfo element is used as the prize id, so the array must hold
                // at least one element.
                prizeID = int.Parse(arrayJsonData[0].ToString());

                foreach (var item in arrayJsonData)
                {
                    prizeID = int.Parse(item.ToString());
                    break;
                }

                string RewardList = jsondata["RewardList"].ToString();
                List<CommonItemNum> listItemNum = new List<CommonItemNum>();
                int[] array =
                    System.Array.ConvertAll<string, int>(RewardList.Split(':'), int.Parse);
                // RewardList alternates item id and count, separated by colons. Example:
                // "102:10:103:5" gives 102 x10 and 103 x5; an odd trailing value is dropped by
                // Length / 2.
                for (int i = 0; i < array.Length / 2; i++)
                {
                    CommonItemNum activiteBaseGiftItemNum = new CommonItemNum();
                    activiteBaseGiftItemNum.itemId = array[i * 2];
                    activiteBaseGiftItemNum.itemNum = array[i * 2 + 1];
                    listItemNum.Add(activiteBaseGiftItemNum);
                }

                ActivityBasePanel uIBase = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
                if (null != uIBase)
                {
                    // The cast assumes the panel registered for this id is a ChouDaJiangPanel and
                    // throws InvalidCastException otherwise.
                    ChouDaJiangPanel chouDaJiangPanel = (ChouDaJiangPanel)uIBase;
                    chouDaJiangPanel.StartZhuanPan(prizeID, listItemNum);
                }
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(MsgID, MsgParam), MessageToast.speed.normal);

                //抽奖不成功，启用按钮
                ActivityBasePanel uIBase = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
                if (null != uIBase)
                {
                    ChouDaJiangPanel chouDaJiangPanel = (ChouDaJiangPanel)uIBase;
                    chouDaJiangPanel.EnableBtns(); //抽奖不成功，启用按钮
                }
            }
        }

        public override void SetData()
        {
            // The table is rebuilt on every SetData, so prizes from an earlier config do not
            // linger.
            dicJZZhuanPan = new Dictionary<int, ChouDaJiangZhuanPanItem>();
            detailConfig = GetDetailConfig();
            JsonData data = JsonMapper.ToObject(detailConfig);
            //        "MoneyItemID":101, 
            //        "CannonOrWingID":1, 
            //        "JiFenMultiple":100, 
            //        "ChouJiangCostJiFen":"1|2|3|4|5|6|7|8", 
            //        "DayResetTimes":10,
            MoneyItemID = int.Parse(data["MoneyItemID"].ToString());
            CannonOrWingID = int.Parse(data["CannonOrWingID"].ToString());
            JiFenMultiple = int.Parse(data["JiFenMultiple"].ToString());
            string strCost = data["ChouJiangCostJiFen"].ToString();
            ChouJiangCost = Array.ConvertAll<string, int>(strCost.Split('|'), int.Parse);
            DayResetTimes = int.Parse(data["DayResetTimes"].ToString());


            //        {"PrizeID":1,"ItemID":102, "ItemNum":10},
            JsonData jd_PrizeConfig = data["PrizeConfig"];
            // Keyed by PrizeID; a repeated PrizeID keeps the last entry.
            foreach (JsonData item in jd_PrizeConfig)
            {
                int PrizeID = int.Parse(item["PrizeID"].ToString());
                int ItemID = int.Parse(item["ItemID"].ToString());
                int ItemNum = int.Parse(item["ItemNum"].ToString());
                ChouDaJiangZhuanPanItem itemModel = new ChouDaJiangZhuanPanItem();
                itemModel.id = PrizeID;
                itemModel.itemID = ItemID;
                itemModel.itemNum = ItemNum;
                dicJZZhuanPan[PrizeID] = itemModel;
            }
        }

        #region 活动状态修改请求

        public void SetProgressData(string json)
        {
            SetUserData(json);
        }

        #endregion 活动状态修改请求
    }
}
