/***************************************************
文件名: ShenMiBaoZangModel.cs
描述: 神秘宝藏活动Model

 **************************************************/

using System.Collections.Generic;
using LitJson;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    /// <summary>
    /// Models a single recharge-target activity. SetData reads the required cumulative amount and
    /// the list of reward items from the config. SetUserData stores the player's current amount and
    /// claim flag from the server. The red dot shows only while the player has reached the target
    /// and the claim flag is not 1. A successful claim response re-requests activity info and shows
    /// the rewards; when the panel is open, it also updates the panel's button and dot.
    /// </summary>
    public class ShenMiBaoZangModel : ActivityBaseModel
    {
        private const ActivitiesType type = ActivitiesType.ActivityType_ShenMiBaoZang;
        public int leiJiNum;//累计金额
        public int chongzhiNum;//用户充值数量
        public int rewardGetStatus;//是否过领取全标
        private List<ItemsConfig> lstItemConfig = new List<ItemsConfig>();

        public static ShenMiBaoZangModel GetOne(int id)
        {
            return (ShenMiBaoZangModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public override void SetData()
        {
            detailConfig = GetDetailConfig();
            JsonData js = JsonMapper.ToObject(detailConfig);
            // needChargeRMB is the threshold compared against chongzhiNum in IsCanRedDot.
            leiJiNum = int.Parse(js["needChargeRMB"].ToString());
            // Cleared before reparsing so that reloading the config doesn't append duplicate
            // items.
            lstItemConfig.Clear();
            JsonData jsRewardItem = js["rewardItems"];
            foreach (JsonData jsReward in jsRewardItem)
            {
                int itemId = int.Parse(jsReward["itemID"].ToString());
                int itemNum = int.Parse(jsReward["itemNum"].ToString());
                string strDes = jsReward["description"].ToString();
                ItemsConfig itemConfig = new ItemsConfig();
                itemConfig.ItemId = itemId;
                itemConfig.ItemNum = itemNum;
                itemConfig.Des = strDes;
                lstItemConfig.Add(itemConfig);
            }
        }

        public void SetUserData(string json)
        {
            JsonData js = JsonMapper.ToObject(json);
            chongzhiNum = int.Parse(js["TargetNum"].ToString());
            // Treated as a single flag: 1 means claimed, and any other value means unclaimed.
            rewardGetStatus = int.Parse(js["RewardGetStatus"].ToString());
            CheckRedDot();
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }

        public void UserOperationCallBack(string json)
        {
            JsonData js = JsonMapper.ToObject(json);
            int tag = int.Parse(js["Tag"].ToString());
            // Only tag 1 is handled; other tags do nothing here.
            if (tag == 1)//领取
            {
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(id);
                //添加铜钱，点劵动画效果
                List<CommonItemNum> lstReward = ArrayUtil.GetItemList(js["RewardList"].ToString());
                // The popup is shown at once from the parsed item list rather than queued.
                OpenGift.Show(lstReward, new UnityEngine.Vector3(0, 0, 0), OpenGift.TitleType.normol, string.Empty, 0, null, "领 取");
                ActivityBasePanel shenMiPanel = Singleton<ActivityController>.Instance.GetChildActivityPanel(id);
                if (null != shenMiPanel)
                {
                    // The explicit cast assumes the panel registered for this id is a
                    // ShenMiBaoZangPanel; otherwise it throws InvalidCastException.
                    ShenMiBaoZangPanel panel = (ShenMiBaoZangPanel)shenMiPanel;
                    panel.BtnState();
                    panel.RefreshDot();
                }
            }
        }

        //进度数据变化
        public void SetProgressData(string json)
        {
            SetUserData(json);
        }

        public List<ItemsConfig> GetItemsConfig()
        {
            return lstItemConfig;
        }

        public bool IsCanRedDot()
        {
            bool isCanReddot = true;
            // Example: leiJiNum 100, chongzhiNum 120 and rewardGetStatus 0 give true; the same
            // with rewardGetStatus 1, or with chongzhiNum 99, give false.
            if (chongzhiNum >= leiJiNum && rewardGetStatus != 1)
            {
                isCanReddot = true;
            }
            else
            {
                isCanReddot = false;
            }
            return isCanReddot;
        }

        public override void CheckRedDot()
        {
            canShowRedDot = IsCanRedDot();
            base.CheckRedDot();
        }

    }
}
