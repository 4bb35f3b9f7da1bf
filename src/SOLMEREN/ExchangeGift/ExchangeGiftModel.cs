/*
 * Builds and caches the exchangeable goods list and the exchange records for the exchange gift
 * screens. ProcGetMallCpsForbidGoodsRepId stores the forbidden-goods reply and rebuilds the goods
 * list from it. CreateExchangeGiftsList reads that reply, so it must not run before one is stored.
 */
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Lib;
using SOLMEREN.Login;

namespace SOLMEREN.ExchangeGift
{
    public class ExchangeGiftModel : Singleton<ExchangeGiftModel>
    {
        //商城分类表中兑换的商品
        private List<Cfg_Mall> lstExchangeGifts = new List<Cfg_Mall>();

        private List<int> lstForbidGoods = new List<int>();

        private Msg.GetMallCpsForbidGoodsRep getMallCpsForbidGoodsRep;
        public Msg.GetMallCpsForbidGoodsRep GetMallCpsForbidGoodsRep
        {
            set
            {
                getMallCpsForbidGoodsRep = value;
            }
            get
            {
                return getMallCpsForbidGoodsRep;
            }
        }

        public void ProcGetMallCpsForbidGoodsRepId(Msg.GetMallCpsForbidGoodsRep tempData)
        { 
            getMallCpsForbidGoodsRep = tempData;
            CreateExchangeGiftsList();
        }

        public List<Cfg_Mall> GetExchangeGifts()
        {        
            return lstExchangeGifts;
        }        

        public List<Cfg_Mall> CreateExchangeGiftsList()
        {
            lstExchangeGifts.Clear();
            // Gathers goods from mall types 12, 13 and 14. It keeps only those whose GoodsId is
            // absent from the reply's GoodsID list and whose CostItemId is not 80.
            lstExchangeGifts.AddRange(Singleton<ShoppingMallModel>.Instance.GetGoodsSortByMallType(12));
            lstExchangeGifts.AddRange(Singleton<ShoppingMallModel>.Instance.GetGoodsSortByMallType(13));
            lstExchangeGifts.AddRange(Singleton<ShoppingMallModel>.Instance.GetGoodsSortByMallType(14));
            List<Cfg_Mall> temp = new List<Cfg_Mall>();
            foreach (var cfgMall in lstExchangeGifts)
            {
                if (!getMallCpsForbidGoodsRep.GoodsID.Contains(cfgMall.GoodsId)  && cfgMall.CostItemId != 80)
                {
                    temp.Add(cfgMall);
                }
            }
            // Replaces the field with a new list, so a list obtained earlier from GetExchangeGifts
            // keeps its old contents.
            lstExchangeGifts = temp;
            // Sorts by SortId in ascending order. List.Sort is not stable, so goods with equal
            // SortId may come out in any order.
            lstExchangeGifts.Sort((a, b) => { return a.SortId.CompareTo(b.SortId); });
            return lstExchangeGifts;
        }

        /// <summary>
        /// 检查是不是被屏蔽商品   0表示禁止，1表示正常显示
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public bool CheckGoodsIsForbid(int goodsId)
        {
            // Returns true when the ID is absent from lstForbidGoods.
            return !lstForbidGoods.Contains(goodsId);
        }

        List<Msg.DuiHuanLog> lstExchangeRecord = new List<Msg.DuiHuanLog>();
        public List<Msg.DuiHuanLog> SetDuiHuanRecords(Msg.DuiHuanLogRep data)
        {
            // Clears and refills the same list object on each reply and returns it, so callers
            // holding it also see later replies.
            lstExchangeRecord.Clear();
            foreach (var item in data.List)
            {
                lstExchangeRecord.Add(item);
            }
            return lstExchangeRecord;
        }

        public List<Msg.DuiHuanLog> SetDuiHuanRecords()
        {
            return lstExchangeRecord;
        }     
    }
}
