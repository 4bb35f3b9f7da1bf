/*
 * Holds month card state: the mall entry used as the card, its reward items, and the claim flag
 * and remaining days reported by the server. IsOverDue and IconCanShowRedDot derive the card's
 * status from those two values. SetRecievesStatus stores a server reply and posts the resulting
 * red-dot state.
 */
using System.Collections.Generic;
using System;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;

namespace SOLMEREN.MonthCard
{
    public class MonthCardModel : Singleton<MonthCardModel>
    {
        private List<Cfg_Mall> lstMonthCard = new List<Cfg_Mall>();
        private Cfg_Mall monthCardData= new Cfg_Mall();
        private List<MonthCardItem> lstItems = new List<MonthCardItem>();
        private bool isOverDue=true;
        /// <summary>
        /// Starts as claimed, with days at -1, so before any server reply the card reads as expired
        /// and neither the red dot nor the auto-claim triggers.
        /// </summary>
        private int isRecieve = 1;
        private int monthCardDays = -1;
        //是否已经领取
        public int IsRecieve
        {
            get { return isRecieve; }
            set { isRecieve = value; }
        }
        //月卡天数
        public int MonthCardDays
        {
            get { return monthCardDays; }
            set { monthCardDays = value; }
        }

        public MonthCardModel() {
            GetMonthCard();
        }
        /// <summary>
        /// 获取月卡信息
        /// </summary>
        /// <returns></returns>
        public Cfg_Mall GetMonthCard()
        {
            lstMonthCard.Clear();
            // Takes the first mall entry of type 5. If there is none, the previously held entry is
            // kept.
            lstMonthCard = ShoppingMallModel.Instance.GetGoodsSortByMallType(5);
            if (lstMonthCard.Count>0)
            {
                monthCardData = lstMonthCard[0];
            }

            return monthCardData;
        }
        /// <summary>
        /// 获取月卡领取道具
        /// </summary>
        /// <returns></returns>
        public List<MonthCardItem> GetLstMonthCardItems() {
            lstItems.Clear();
            // Detail is a '|'-separated list of id:count pairs, so "1001:2|1002:5" yields two
            // items. The list is cleared and refilled on each call.
            List<string> lstString = new List<string>(monthCardData.Detail.Split('|'));
            foreach (var item in lstString)
            {
                string[] temp = item.Split(':');

                MonthCardItem monthCardItem;
                monthCardItem = new MonthCardItem();
                monthCardItem.itemId = Convert.ToInt32(temp[0]);
                monthCardItem.itemNum= Convert.ToInt32(temp[1]);
                lstItems.Add(monthCardItem);
            }

            return lstItems;
        }

        /// <summary>
        /// 获取月卡Id
        /// </summary>
        /// <returns></returns>
        public Cfg_Mall GetMonthCardId()
        {
            return monthCardData;
        }
        /// <summary>
        /// 获取月卡领取状态
        /// </summary>
        /// <param name="data"></param>
        public void SetRecievesStatus (MonthCardReceiveRep data) {
            // The red-dot flag is posted right after storing, so listeners see 1 only when the
            // card is active and IsGet is 0.
            isRecieve = data.IsGet;
            monthCardDays = data.Days;
            //月卡领取状态改变
            MessageCenter.Instance.PostEvent(eGameLogicEventType.MonthCardRedDotStatusChange,IconCanShowRedDot());
        }
        /// <summary>
        /// 是否显示红点
        /// </summary>
        /// <returns>1.显示红点 0.不显示</returns>
        public int IconCanShowRedDot()
        {
            int flag;
            if (IsOverDue() == false&&IsRecieve==0)
            {
                flag = 1;
            }
            else
            {
                flag = 0;
            }
            return flag;

        }
        /// <summary>
        /// 是否过期
        /// </summary>
        /// <returns></returns>
        public bool IsOverDue() {
            // Any day count of 0 or more counts as active. Only negative values, such as the
            // initial -1, count as expired.
            if (monthCardDays >= 0)
            {
                isOverDue = false;
            }
            else {
                isOverDue = true;
            }
            return isOverDue;
        }

    }
}
