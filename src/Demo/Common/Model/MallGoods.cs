/*
 * Indexes mall goods by id and by mall type, and keeps lists of purchased and forbidden ids.
 * setList is the single rebuild point: it adopts the given list and rebuilds both indexes.
 * RemoveId edits that same list and then re-runs setList. setMallDoubleGold parses a
 * colon-separated id string and refreshes an open mall.
 */
namespace Demo.Common.Model
{
    using Demo.Common.Network;
    using Demo.Common.View;
    using Demo.Lib;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class MallGoods
    {
        private static Dictionary<int, MallConfig> MallGoodsList = new Dictionary<int, MallConfig>();
        private static Dictionary<int, List<MallConfig>> MallGoodsTypeList = new Dictionary<int, List<MallConfig>>();
        private static List<MallConfig> MallConfigs;
        private static List<int> mallDoubleGold = new List<int>();
        private static List<int> ForbidList = new List<int>();

        public static MallConfig getMallGoodsById(int id)
        {
            if (MallGoodsList.ContainsKey(id))
            {
                return MallGoodsList[id];
            }
            return new MallConfig();
        }

        public static List<MallConfig> getMallGoodsList(int mallType)
        {
            if (MallGoodsTypeList.ContainsKey(mallType))
            {
                return MallGoodsTypeList[mallType];
            }
            // An unknown type returns a new empty list rather than a shared one, so adding to it
            // changes nothing here.
            return new List<MallConfig>();
        }

        public static Dictionary<int, MallConfig> getMallGoodsList()
        {
            return MallGoodsList;
        }

        public static bool hasMallDoubleGold(int tmp)
        {
            return mallDoubleGold.Contains(tmp);
        }

        public static void RemoveId(int id)
        {
            if (MallConfigs.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < MallConfigs.Count; i++)
            {
                if (MallConfigs[i].goodsId == id)
                {
                    MallConfigs.RemoveAt(i);
                }
            }
            setList((List<MallConfig>) MallConfigs);
        }

        public static bool checkGoodsIsForbid(int id)
        {
            // A 0 in the list makes every id return false. Otherwise the result is true exactly
            // when the id is absent from the list.
            if (ForbidList.Contains(0))
            {
                return false;
            }
            return !ForbidList.Contains(id);
        }

        public static void setForbidList(List<int> List_tmp)
        {
            ForbidList = List_tmp;
        }

        public static void setList(List<MallConfig> List_tmp)
        {
            MallGoodsList.Clear();
            MallGoodsTypeList.Clear();
            // The given list becomes MallConfigs, which RemoveId later edits. A repeated goodsId
            // keeps only the last entry in MallGoodsList but appears every time in its type list.
            MallConfigs = List_tmp;
            foreach (MallConfig g in List_tmp)
            {
                MallGoodsList[g.goodsId] = g;
                if (!MallGoodsTypeList.ContainsKey(g.mallType))
                {
                    MallGoodsTypeList[g.mallType] = new List<MallConfig>();
                }
                MallGoodsTypeList[g.mallType].Add(g);
            }
        }

        public static void setMallDoubleGold(string List_tmp)
        {
            // A null string changes nothing, while an empty string clears the list.
            if (List_tmp != null)
            {
                DebugLog.Info("已买商品列表" + List_tmp);
                mallDoubleGold.Clear();
                if (List_tmp.Length > 0)
                {
                    // For example, "101:205" yields 101 and 205. An empty or non-numeric part
                    // makes int.Parse throw.
                    foreach (string str in List_tmp.Split(new char[] { ':' }))
                    {
                        mallDoubleGold.Add(int.Parse(str));
                    }
                }
                // The mall is redrawn only when it exists and its body is active.
                if ((Window_Mall.instance != null) && Window_Mall.GetOne().mallBody.activeSelf)
                {
                    Window_Mall.show(0);
                }
            }
        }
    }
}
