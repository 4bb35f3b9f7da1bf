/*
 * Builds the catalogue for mall type 8 from ShoppingMallModel when the singleton is created, keyed
 * by goods id. Each entry's Detail string is parsed into a list of GoodsItem, and an id list is
 * kept for sorting. When the server reports purchased ids, they are kept only if they exist in
 * that catalogue, and PlayGiftStatusChange is posted. The getters return the model's own
 * collections, so callers see later changes and sorting in place.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;
using UnityEngine;

namespace SOLMEREN.HappyPlayBuyBags
{
    public class HappyPlayBuyBagsModel : Singleton<HappyPlayBuyBagsModel>
    {
        Dictionary<int, Cfg_Mall> lstGoods = new Dictionary<int, Cfg_Mall>();
        //根据goodsId存商品列表
        private Dictionary<int, List<GoodsItem>> dicDetailByGoodsId = new Dictionary<int, List<GoodsItem>>();
        private List<int> lstSortGoodsId = new List<int>();
        private List<int> alreadyBuyGoodsIds = new List<int>();

        public HappyPlayBuyBagsModel()
        {
            // The catalogue is read once here; GetLstGoods is public so it can be rebuilt later.
            GetLstGoods();
        }

        /// <summary>
        /// 获取商品列表并排序。不需要活动时间排序
        /// </summary>
        public void GetLstGoods()
        {
            lstGoods.Clear();
            List<Cfg_Mall> lstGoodsData = Singleton<ShoppingMallModel>.Instance.GetGoodsSortByMallType(8);
            foreach (Cfg_Mall kv in lstGoodsData)
            {
                // The placeholder is replaced on the next line; if two entries share a goods id,
                // the later one wins.
                if (!lstGoods.ContainsKey(kv.GoodsId))
                {
                    lstGoods[kv.GoodsId] = new Cfg_Mall();
                }
                lstGoods[kv.GoodsId] = kv;
            }

            //clear字典由初始化刷新，list由服务器
            dicDetailByGoodsId.Clear();
            lstSortGoodsId.Clear();
            foreach (KeyValuePair<int, Cfg_Mall> kv in lstGoods)
            {
                lstSortGoodsId.Add(kv.Key);
                if (!dicDetailByGoodsId.ContainsKey(kv.Key))
                {
                    dicDetailByGoodsId[kv.Key] = new List<GoodsItem>();
                }
                // Detail holds '|'-separated "itemId:itemNum" pairs. For example "101:5|102:3"
                // yields (101,5) and (102,3). Both sides of each colon must be numbers, or
                // Convert.ToInt32 or the array index throws.
                List<string> lstStrDetail = new List<string>(kv.Value.Detail.Split('|'));
                foreach (string strDetail in lstStrDetail)
                {
                    string[] tempArray = strDetail.Split(':');
                    GoodsItem item = new GoodsItem
                    {
                        itemId = Convert.ToInt32(tempArray[0]),
                        itemNum = Convert.ToInt32(tempArray[1])
                    };
                    dicDetailByGoodsId[kv.Key].Add(item);
                }
            }
        }

        /// <summary>
        /// 获取排序过的商品列表
        /// </summary>
        /// <returns>The sort goods identifier.</returns>
        public List<int> GetSortGoodsId()
        {
            // Sorts ascending in place on every call. The panel treats indices 0, 1 and 2 as the
            // low, middle and high bundles.
            lstSortGoodsId.Sort((int a, int b) => { return a.CompareTo(b); });
            return lstSortGoodsId;
        }

        /// <summary>
        /// 获取字典商品列表
        /// </summary>
        public  Dictionary<int, List<GoodsItem>> GetDicGoods()
        {
            return dicDetailByGoodsId;
        }

        /// <summary>
        /// 获取商品列表数据（原始）
        /// </summary>
        /// <returns>The goods data.</returns>
        public Dictionary<int, Cfg_Mall> DicGoodsData()
        {
            return lstGoods;
        }

        public void GetAlreadyBuyGoodsIds(Msg.GetChangWanAlreadyBuyRep rep)
        {
            alreadyBuyGoodsIds.Clear();
            // An empty reply splits into one empty element, which the check below skips. Ids
            // missing from the catalogue are dropped: "3|7|99" with catalogue {3,7,12} keeps 3 and
            // 7.
            List<string> lstId = new List<string>(rep.ChangWanIds.Split('|'));
            if(rep.ChangWanIds != string.Empty)
            {
                foreach(string str in lstId)
                {
                    if(dicDetailByGoodsId.ContainsKey(Convert.ToInt32(str)))
                    {
                        alreadyBuyGoodsIds.Add(int.Parse(str));
                    }
                }
            }

            // Posted after every reply, even when no ids were kept.
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.PlayGiftStatusChange, null);
        }

        public List<int> GetAlreadyBuyGoodsIds()
        {
            return alreadyBuyGoodsIds;
        }
    }
}
