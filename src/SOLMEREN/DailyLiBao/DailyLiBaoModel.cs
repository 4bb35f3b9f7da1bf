/*
 * Holds the daily gift packs, taken from the mall goods of mall type 22 and keyed by GoodsId, and
 * picks the one to show. A status reply's purchased list rebuilds the dictionary and drops the
 * bought ids. The lowest remaining GoodsId then becomes currentShowDailyLB. ShowIcon is set to 1
 * if any pack remains and 0 otherwise, and each recompute posts a status event and a red-dot
 * event.
 */
using System;
using System.Collections.Generic;
using Msg;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;

namespace SOLMEREN.DailyLiBao
{
    public class DailyLiBaoModel : Singleton<DailyLiBaoModel>
    {
        public Dictionary<int, Cfg_Mall> dicDailyLiBao;
        private bool isShowDailyLB = false;
        private int showIcon = 1;
        public Cfg_Mall currentShowDailyLB = new Cfg_Mall();
        private List<CommonItemNum> lstItems = new List<CommonItemNum>();    

        public DailyLiBaoModel()
        {
            ResetDailyLiBaoDic();
        }

        public int ShowIcon 
        {
            get { return showIcon; }
            set { showIcon = value; }
        }

        private void ResetDailyLiBaoDic()
        {
            dicDailyLiBao = new Dictionary<int, Cfg_Mall>();
            List<Cfg_Mall> lstMall = Singleton<ShoppingMallModel>.Instance.GetGoodsSortByMallType(22);
            foreach (Cfg_Mall itemLB in lstMall)
            {
                // When GoodsIds repeat, the later entry wins because the assignment below
                // overwrites.
                if (dicDailyLiBao.ContainsKey(itemLB.GoodsId))
                {
                    dicDailyLiBao[itemLB.GoodsId] = new Cfg_Mall();
                }
                dicDailyLiBao[itemLB.GoodsId] = itemLB;
            }
        }

        /// <summary>
        /// 移除已经购买的礼包
        /// </summary>
        /// <param name="alreadyBuy"></param>
        public void RemoveAlreadyBuyFromLB(string alreadyBuy)
        {
            ResetDailyLiBaoDic();
            // alreadyBuy is a '|' separated list of GoodsIds; "1001|1003" removes both if present.
            // An empty string removes nothing, and a non-numeric part makes Convert.ToInt32 throw.
            if (alreadyBuy != string.Empty)
            {
                string[] buyArry = alreadyBuy.Split('|');
                for (int i = 0; i < buyArry.Length; i++)
                {
                    if (dicDailyLiBao.ContainsKey(Convert.ToInt32(buyArry[i])))
                    {
                        dicDailyLiBao.Remove(Convert.ToInt32(buyArry[i]));
                    }
                }
            }
            GetShowDailyLiBao();
        }

        private void GetShowDailyLiBao()
        {
            // If every pack is bought, currentShowDailyLB keeps the previously chosen pack while
            // ShowIcon becomes 0.
            showIcon = 0;
            if (dicDailyLiBao.Count > 0)
            {
                showIcon = 1;
                List<Cfg_Mall> lstMall = new List<Cfg_Mall>(dicDailyLiBao.Values);
                // Sorting ascending by GoodsId makes element 0 the smallest remaining id.
                lstMall.Sort((a, b) =>
                {
                    return a.GoodsId.CompareTo(b.GoodsId);
                });

                currentShowDailyLB = lstMall[0];
            }

            MessageCenter.Instance.PostEvent(eGameLogicEventType.DailyLibaoStatusChange, null);

            //更新DailyLibaoPanel界面的红点
            MessageCenter.Instance.PostEvent(eGameLogicEventType.DailyLibaoRedDotStatusChange, DailyLiBaoController.Instance.IsShowRedDot() ? 1 : 0);
        }

        public List<CommonItemNum> GetLstDailyLBItems()
        {
            lstItems.Clear();
            // Builds a fresh list from the current pack's Detail string, replacing the list that
            // was just cleared.
            return lstItems = ArrayUtil.GetItemList(currentShowDailyLB.Detail);
        }
    }
}
