using System;
using System.Collections.Generic;
using SOLMEREN.Common;

namespace SOLMEREN.Lib
{
    public class ArrayUtil
    {
        /// <summary>
        /// Items of an "id:count|id:count" string; empty or malformed entries are skipped.
        /// </summary>
        public static List<CommonItemNum> GetItemList(string items)
        {
            List<CommonItemNum> list = new List<CommonItemNum>();
            if (string.IsNullOrEmpty(items))
            {
                return list;
            }
            foreach (string entry in items.Split('|'))
            {
                string[] pair = entry.Split(':');
                int id;
                long num;
                if (pair.Length >= 2 && int.TryParse(pair[0], out id) && long.TryParse(pair[1], out num))
                {
                    list.Add(new CommonItemNum { itemId = id, itemNum = num });
                }
            }
            return list;
        }

        /// <summary>
        /// One entry per item id with the counts added up, in order of first appearance, or by id
        /// when sort is true.
        /// </summary>
        public static List<CommonItemNum> MergeSameItem(List<CommonItemNum> items, bool sort = true)
        {
            List<CommonItemNum> list = new List<CommonItemNum>();
            foreach (CommonItemNum item in items)
            {
                int index = list.FindIndex(x => x.itemId == item.itemId);
                if (index < 0)
                {
                    list.Add(item);
                }
                else
                {
                    CommonItemNum merged = list[index];
                    merged.itemNum += item.itemNum;
                    list[index] = merged;
                }
            }
            if (sort)
            {
                list.Sort((a, b) => a.itemId.CompareTo(b.itemId));
            }
            return list;
        }
    }
}
