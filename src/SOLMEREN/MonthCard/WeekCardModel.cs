/*
 * Holds the week card state: the mall goods entry for the card, read from mall type 29 when the
 * model is built, and the claim flag and remaining days taken from server replies. Both reply
 * handlers store IsGet and Days, then post a red-dot event whose value comes from
 * IconCanShowRedDot, which combines IsOverDue with the claim flag. The two item getters parse the
 * card's Detail and ExtraField1 strings into one shared list, so calling either one clears what
 * the other returned.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;

namespace SOLMEREN.MonthCard
{
    public class WeekCardModel : Singleton<WeekCardModel>
    {
        /// <summary>
        /// While true, IconCanShowRedDot returns 1 whatever the card state is. No code in this
        /// class sets it to false.
        /// </summary>
        public bool isFirstOpen = true;


        //月卡数据
        private List<Cfg_Mall> lstMonthCard = new List<Cfg_Mall>();
        //月卡商品数据
        private Cfg_Mall monthCardData = new Cfg_Mall();


        public WeekCardModel()
        {
            GetMonthCard();
        }

        /// <summary>
        /// Shared result buffer for both item getters. A list returned earlier is cleared and
        /// refilled by the next call to either getter.
        /// </summary>
        private List<WeekCardItem> lstItems = new List<WeekCardItem>();

        /// <summary>
        /// 是否过期
        /// </summary>
        private bool isOverDue = true;
        /// <summary>
        /// 是否领取
        /// </summary>
        private int isRecieve = 1;
        /// <summary>
        /// 0 means today's reward is still unclaimed, and any other value counts as claimed. It
        /// starts at 1, so LoginReceiveReward sends nothing before the first server reply.
        /// </summary>
        public int IsRecieve
        {
            get { return isRecieve; }
            set { isRecieve = value; }
        }
        /// <summary>
        /// 周卡剩余天数
        /// </summary>
        private int monthCardDays = 1;
        /// <summary>
        /// Remaining days. IsOverDue treats 0 as still active and only negative values as expired.
        /// </summary>
        public int MonthCardDays
        {
            get { return monthCardDays; }
            set { monthCardDays = value; }
        }
        /// <summary>
        /// 获取月卡
        /// </summary>
        /// <returns></returns>
        public Cfg_Mall GetMonthCard()
        {
            lstMonthCard.Clear();
            //读取配置文件
            lstMonthCard = ShoppingMallModel.Instance.GetGoodsSortByMallType(29);
            if (lstMonthCard.Count > 0)
            {
                // Only the first goods entry of that type is used as the card.
                monthCardData = lstMonthCard[0];
            }
            return monthCardData;
        }
        /// <summary>
        /// 获取月卡道具
        /// </summary>
        /// <returns></returns>
        public List<WeekCardItem> GetLstWeekCardItems()
        {
            lstItems.Clear();
            //Details	道具信息，格式：道具1ID:数量|道具2ID:数量
            List<string> Details = new List<string>(monthCardData.Detail.Split('|'));
            foreach (var v in Details)
            {
                string[] temp = v.Split(':');
                WeekCardItem dItem = new WeekCardItem();
                dItem.itemId = Convert.ToInt32(temp[0]);
                dItem.itemNum = Convert.ToInt32(temp[1]);
                lstItems.Add(dItem);
            }
            return lstItems;
        }

        /// <summary>
        /// 获取周卡展示Item信息，每日可领得钻石Item
        /// </summary>
        /// <returns></returns>
        public List<WeekCardItem> GetLstWeekCardZsItems()
        {
            lstItems.Clear();
            //道具信息，格式：道具1ID:数量|道具2ID:数量
            List<string> Details = new List<string>(monthCardData.ExtraField1.Split('|'));
            foreach (var v in Details)
            {
                string[] temp = v.Split(':');
                WeekCardItem dItem = new WeekCardItem();
                dItem.itemId = Convert.ToInt32(temp[0]);
                dItem.itemNum = Convert.ToInt32(temp[1]);
                lstItems.Add(dItem);
            }
            return lstItems;
        }

        public Cfg_Mall GetMonthCardId()
        {
            return monthCardData;
        }

        /// <summary>
        /// 小红点状态改变
        /// </summary>
        /// <param name="data"></param>
        public void SetRecievesStatus(WeekCardInfoRep data)
        {
            Debug.Log("<color=red> IsGet" + data.IsGet + ",Days" + data.Days + ",Tag" + data.Tag + ",MsgId --> </color>" + data.MsgId);
            isRecieve = data.IsGet;
            monthCardDays = data.Days;
            // The posted value is 1 or 0, recomputed after the new days and claim flag are stored.
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.WeekCardRedDotStatusChange, IconCanShowRedDot());
        }
        /// <summary>
        /// 周卡道具领取回包
        /// </summary>
        /// <param name="data"></param>
        public void SetRecievesStatus(WeekCardReceiveRep data)
        {
            Debug.Log("IsGet" + data.IsGet + ",Days" + data.Days + ",RewardList" + data.RewardList + ",Tag" + data.Tag + ",MsgId" + data.MsgId);

            isRecieve = data.IsGet;
            monthCardDays = data.Days;
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.WeekCardRedDotStatusChange, IconCanShowRedDot());
        }

        /// <summary>
        /// 图标是否沙显示小红点
        /// </summary>
        /// <returns>1：沙展示小红点 0 ：不需要展示小红点</returns>
        public int IconCanShowRedDot()
        {
            if (isFirstOpen)
            {
                return 1;
            }
            // Example: Days 0 with IsGet 0 gives 1, and Days -1 gives 0 whatever the claim flag
            // is.
            return (!IsOverDue() && IsRecieve == 0) ? 1 : 0;
        }

        /// <summary>
        /// 是否过期
        /// </summary>
        /// <returns></returns>
        public bool IsOverDue()
        {
            if (monthCardDays >= 0)
            {
                isOverDue = false;
            }
            else
            {
                isOverDue = true;
            }
            return isOverDue;
        }
    }
}
