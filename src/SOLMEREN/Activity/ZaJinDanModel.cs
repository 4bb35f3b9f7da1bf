/*
 * Holds one egg-smashing activity. The config supplies the cost items, the final reward and the
 * gold, silver and VIP tables, while server JSON supplies the user's counts and the final-reward
 * records. The constructor asks the server for the final-reward records, which are stored by
 * SetFinalRewardData. SetUserData, also reached through UserInfoDataChange, replaces userInfo,
 * refreshes any open panels and recomputes both red dots. UserOperation sends a user action, and
 * UserOperationCallBack handles the result of that action. CheckRedDot reads userInfo, so it
 * relies on SetUserData having filled it.
 */
using SOLMEREN.Common;
using System;
using System.Collections.Generic;
using LitJson;
using SOLMEREN.Bag;
using SOLMEREN.MonthCard;
using SOLMEREN.UserInfo;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    /// <summary>
    /// 砸金蛋模型
    /// </summary>
    public class ZaJinDanModel : ActivityBaseModel
    {
        /// <summary>
        /// Set only by CheckFreeGetRedDot. It is true while the user holds any gold or silver count
        /// and is exposed through FreeGetRedDotShow.
        /// </summary>
        private bool freeGetRedDotShow = false;
        public bool FreeGetRedDotShow
        {
            get
            {
                return freeGetRedDotShow;
            }
        }

        /// <summary>
        /// Replaced as a whole on each SetUserData call and null until the first one arrives.
        /// </summary>
        public ZaDanUserInfo userInfo;
        //活动最终大奖(信息集)
        public Google.Protobuf.Collections.RepeatedField<Msg.FinalRewardInfo> finalRewardInfoList;

        public int cost1ItemId = 0; //砸一下道具Id
        public int cost1ItemNum = 0; //砸一下需要数量
        public int cost2ItemId = 0; //砸一下道具Id
        public int cost2ItemNum = 0; //砸一下需要数量
        public int FinaRewardItemId = 0;
        public int FinaRewardItemNum = 0;

        /// <summary>
        /// The gold and silver tables map each config Id to an item and its amount. dicVipGetNum
        /// maps a Vip level to its Num.
        /// </summary>
        public Dictionary<int, CommonItemNum> dicGoldList = new Dictionary<int, CommonItemNum>();
        public Dictionary<int, CommonItemNum> dicSilverList = new Dictionary<int, CommonItemNum>();
        public Dictionary<int, int> dicVipGetNum = new Dictionary<int, int>();

        //类型
        private const ActivitiesType type = ActivitiesType.ZaJinDan;

        public ZaJinDanModel(int initId)
        {
            // Final-reward records are requested for initId as soon as the model is built.
            Singleton<ActivityNet>.Instance.Send_Activity_Report_FinalReward(initId);//请求最终大奖信息;
        }

        /// <summary>
        /// 根据activity id ，直接取得对象
        /// </summary>
        /// <param name="id"></param>
        public static ZaJinDanModel GetOne(int id)
        {
            return (ZaJinDanModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }


        public void UserInfoDataChange(string json)
        {
            SetUserData(json);
        }

        public void SetFinalRewardData(Google.Protobuf.Collections.RepeatedField<Msg.FinalRewardInfo> tempList)
        {
            finalRewardInfoList = tempList;
            // The record panel is updated only if it is currently open. Otherwise the list simply
            // waits in finalRewardInfoList.
            if (null != ZaJinDanZhongJiDaJiangJiLuPanel.instance)
            {
                ZaJinDanZhongJiDaJiangJiLuPanel.instance.SetInfo(id);
            }
        }

        /// <summary>
        /// 开启的时候，confi静态数据会过来
        /// </summary>
        public override void SetData()
        {
            // All three tables are rebuilt from the new config, so ids dropped from it no longer
            // appear.
            dicGoldList.Clear();
            dicSilverList.Clear();
            dicVipGetNum.Clear();

            detailConfig = GetDetailConfig();
            JsonData ret = JsonMapper.ToObject(detailConfig);

            //默认消耗道具配置
            cost1ItemId = int.Parse(ret["cost1ItemId"].ToString());
            cost1ItemNum = int.Parse(ret["cost1ItemNum"].ToString());
            cost2ItemId = int.Parse(ret["cost2ItemId"].ToString());
            cost2ItemNum = int.Parse(ret["cost2ItemNum"].ToString());
            FinaRewardItemId = int.Parse(ret["FinaRewardItemId"].ToString());
            FinaRewardItemNum = int.Parse(ret["FinaRewardItemNum"].ToString());

            // Each array entry is keyed by its Id, or by Vip for the VIP table, so a repeated key
            // keeps only the last entry.
            JsonData goldList = ret["GoldList"];
            JsonData silverList = ret["SilverList"];
            JsonData vipNum = ret["VipGetNum"];
            //金蛋列表
            for (int i = 0; i < goldList.Count; i++)
            {
                int Id = int.Parse(goldList[i]["Id"].ToString());
                CommonItemNum item = new CommonItemNum();
                item.itemId = int.Parse(goldList[i]["itemId"].ToString());
                item.itemNum = int.Parse(goldList[i]["itemNum"].ToString());
                dicGoldList[Id] = item;
            }

            //银蛋列表
            for (int i = 0; i < silverList.Count; i++)
            {
                int Id = int.Parse(silverList[i]["Id"].ToString());
                CommonItemNum item = new CommonItemNum();
                item.itemId = int.Parse(silverList[i]["itemId"].ToString());
                item.itemNum = int.Parse(silverList[i]["itemNum"].ToString());
                dicSilverList[Id] = item;
            }

            for (int i = 0; i < vipNum.Count; i++)
            {
                int vip = int.Parse(vipNum[i]["Vip"].ToString());
                int num = int.Parse(vipNum[i]["Num"].ToString());
                dicVipGetNum[vip] = num;
            }
        }

        public void SetUserData(string data)
        {
            // A new object replaces the old one, so every field comes from this message alone.
            userInfo = new ZaDanUserInfo();
            JsonData json = JsonMapper.ToObject(data);

            userInfo.activityType = int.Parse(json["ActivityType"].ToString());
            userInfo.id = int.Parse(json["ActivityID"].ToString());
            userInfo.goldNum = int.Parse(json["GoldNum"].ToString());
            userInfo.silverNum = int.Parse(json["SilverNum"].ToString());
            userInfo.rewardGetSilverStatus = int.Parse(json["RewardGetSilverStatus"].ToString());
            userInfo.chargeRMB = float.Parse(json["ChargeRMB"].ToString());
            ActivityBasePanel panel = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
            if (null != panel)
            {
                // The open panel for this activity is cast to ZaJinDanPanel, and the cast throws
                // if it is another panel type.
                ZaJinDanPanel zaJinDanPanel = (ZaJinDanPanel)panel;
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
                // If a smash is in progress, the state is cleared and the buttons are enabled
                // again only after a 2.5 delay through DelayedTask.
                if (zaJinDanPanel.InZaDanState)
                {
                    DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(() =>
                    {
                        zaJinDanPanel.InZaDanState = false;
                        zaJinDanPanel.EnableButton();
                    }), 2.5f);
                }
            }
            if (null != ZaJinDanGetXiaoYinChuiPanel.instance)
            {
                ZaJinDanGetXiaoYinChuiPanel.instance.SetInfo(id);
            }
            // Runs after userInfo has been replaced, because CheckRedDot reads it.
            CheckRedDot();
        }

        /// <summary>
        /// 用户操作（砸一下，领取免费）
        /// </summary>
        public void UserOperation(int actType,string otherRequir)
        {
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(id, actType,otherRequir);
        }

        public void UserOperationCallBack(string json)
        {
            JsonData jsonData = JsonMapper.ToObject(json);
            int MsgID = int.Parse(jsonData["MsgID"].ToString());
            int Tag = int.Parse(jsonData["Tag"].ToString());
            // RewardList is read before Tag is checked, so the reply must carry it even on
            // failure.
            string RewardList = jsonData["RewardList"].ToString();
            if (Tag == 1)
            {
                int OperationType = int.Parse(jsonData["OperationType"].ToString());

                Singleton<BagNet>.Instance.Send_GetUserBagReq();
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(id);
                Singleton<UserInfoNet>.Instance.Send();
                Singleton<MonthCardNet>.Instance.SendMothCardInfoReq();

                // OperationType 3 or 4 shows the reward popup. Types 1 and 5 call JinDanDong and
                // type 2 calls YinDanDong on the panel. Both calls need an open panel and a
                // RewardList that is not blank.
                if (OperationType == 3 || OperationType == 4)
                {
                    OpenGift.Show(RewardList);
                }
                else
                {
                    ActivityBasePanel panel = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
                    if (null == panel)
                    {
                        // With no open panel the reply ends here. The data requests above have
                        // already been sent.
                        return;
                    }
                    if (OperationType == 1 || OperationType == 5)
                    {
                        // Trim makes a whitespace-only list count as empty, so no call is made for
                        // it.
                        if (RewardList.Trim() != string.Empty)
                        {
                            ZaJinDanPanel zaJinDanPanel = (ZaJinDanPanel)panel;
                            //弹出应该是金蛋动画吧
                            zaJinDanPanel.JinDanDong(RewardList);
                        }
                    }
                    else if (OperationType == 2)
                    {
                        if (RewardList.Trim() != string.Empty)
                        {
                            ZaJinDanPanel zaJinDanPanel = (ZaJinDanPanel)panel;
                            zaJinDanPanel.YinDanDong(RewardList);
                        }
                    }
                }
            }
            else
            {
                // Any Tag other than 1 shows the error text configured for MsgID.
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(MsgID));
            }
        }


        void CheckFreeGetRedDot()
        {
            // Only the gold and silver counts drive this dot; owning cost items does not turn it
            // on.
            if (userInfo.goldNum > 0 || userInfo.silverNum > 0)
            {
                freeGetRedDotShow = true;
            }
            else
            {
                freeGetRedDotShow = false;
            }
            ActivityBasePanel panel = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
            if (null != panel)
            {
                ZaJinDanPanel zaJinDanPanel = (ZaJinDanPanel)panel;
                zaJinDanPanel.freeGetRedDot.SetActive(freeGetRedDotShow);
            }
        }

        public override void CheckRedDot()
        {
            canShowRedDot = false;
            // The main dot is on for any gold or silver count, or for any owned cost1 or cost2
            // item. Example: goldNum 0, silverNum 0 and two of cost1ItemId give canShowRedDot
            // true, while the free-claim dot stays off.
            if (userInfo.goldNum > 0 || userInfo.silverNum > 0 || Singleton<UserItemsModel>.Instance.GetCountById(cost1ItemId) > 0 || Singleton<UserItemsModel>.Instance.GetCountById(cost2ItemId) > 0)
            {
                canShowRedDot = true;
            }
            base.CheckRedDot();
            // Runs after base.CheckRedDot, so the panel's freeGetRedDot object is updated on every
            // red-dot check.
            CheckFreeGetRedDot();
        }
    }
}
