/*
 * Holds a shop activity's goods list together with the player's purchase flags. SetData only
 * stores the raw detail config string, and the goods come entirely from the server user data:
 * SetUserData rebuilds them from "Config" and marks a good as bought when its GoodsId appears in
 * "UserBuyInfo". After a purchase, UserOperationCallBack requests refreshed activity, bag, skin,
 * user and month-card data and then shows the reward popup. A failed purchase always shows one
 * fixed error message whose confirm button opens the gold mall.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace SOLMEREN.Activity
{
    ///神秘商店
    public class MagicStoreModel : ActivityBaseModel
    {
        //活动类型
        const ActivitiesType type = ActivitiesType.MagicStore;

        //数据表
        Dictionary<int, UserBuyedInfo> dicBuyedInfoList = new Dictionary<int, UserBuyedInfo>();
        //配置数据
        List<UserBuyedInfo> buyedInfoList = new List<UserBuyedInfo>();

        public MagicStoreModel()
        {

        }

        public static MagicStoreModel GetOne(int id)
        {
            return (MagicStoreModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public override void SetData()
        {
            this.detailConfig = GetDetailConfig();
        }

        public void SetUserData(string data)
        {
            SOLMEREN.Lib.YLog.Log("神秘商店数据: " + data);
            JsonData tmpJson = JsonMapper.ToObject(data);
            JsonData dataList = tmpJson["Config"];
            JsonData buyedList = tmpJson["UserBuyInfo"];
            // Both collections are rebuilt from scratch on each snapshot, so goods that the server
            // drops disappear.
            buyedInfoList.Clear();
            dicBuyedInfoList.Clear();
            for (int i = 0; i < dataList.Count; i++)
            {
                UserBuyedInfo info = new UserBuyedInfo();
                info.itemName = dataList[i]["ItemName"].ToString();
                info.itemID = int.Parse(dataList[i]["ItemID"].ToString());
                info.goodsId = int.Parse(dataList[i]["GoodsId"].ToString());
                info.costJinbi = int.Parse(dataList[i]["CostJinbi"].ToString());
                // isBuyed is only ever set true, by a GoodsId match; when "UserBuyInfo" is null it
                // is set false explicitly.
                if (buyedList != null)
                {
                    for (int j = 0; j < buyedList.Count; j++)
                    {
                        if (int.Parse(dataList[i]["GoodsId"].ToString()) == int.Parse(buyedList[j]["GoodsId"].ToString()))
                        {
                            info.isBuyed = true;
                        }
                    }
                }
                else {
                    info.isBuyed = false;
                }
                buyedInfoList.Add(info);
                // The entry is added to the list first, so a duplicate GoodsId makes
                // Dictionary.Add throw after the list has already grown.
                dicBuyedInfoList.Add(int.Parse(dataList[i]["GoodsId"].ToString()), info);

            }
            // The panel is refreshed only while it is open.
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }

        public List<UserBuyedInfo> GetBuyedInfoList()
        {
            return buyedInfoList;
        }
        public Dictionary<int, UserBuyedInfo> GetDic()
        {
            return dicBuyedInfoList;
        }

        /********  玩家操作回调  **************/
        
        public void UserOperationCallBack(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            int msgId = int.Parse(data["MsgID"].ToString());
            int tag = int.Parse(data["Tag"].ToString());
            if (tag == 1)
            {
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(id);//对该活动，更新活动数据
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();//更新背包
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserCannonSkinReq();
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserWingSkinReq();
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
                Singleton<SOLMEREN.MonthCard.MonthCardNet>.Instance.SendMothCardInfoReq();
                string strReward = data["RewardList"].ToString();
                // The popup is queued 0.3 seconds later, after the refresh requests have been
                // sent.
                SOLMEREN.Lib.GlobalTaskQueue.AddTask(() =>
                {
                    SOLMEREN.OpenGift.Show(strReward, default(Vector3), SOLMEREN.OpenGift.TitleType.normol, string.Empty, 0, null, "领 取", false, 0, true, false);
                }, 0.3f, string.Empty);
            }
            else
            {
                // The failure branch ignores MsgID and always shows the same configured error
                // text; its confirm handler opens the mall on the gold tab.
                SOLMEREN.Common.View.MessageBox.Show(
                    Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(16000005),
                    SOLMEREN.Common.View.MessageBox.ButtonType.Back_Confirm,
                    SOLMEREN.Common.View.MessageBox.Skin.Normal,
                    "关闭", null, null,
                    "返回", null, null,
                    "确定", go =>
                    {
                        Singleton<SOLMEREN.ShoppingMall.ShoppingMallController>.Instance.ShowNormalMallPanel(SOLMEREN.ShoppingMall.MallType.Gold);
                    }, null);
            }
        }
    }
}
