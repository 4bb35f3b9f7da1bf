/*
 * Keeps the item catalogue twice: as a dictionary indexed by id and as a list sorted by SortID.
 * setItemList rebuilds both from a fresh list.
 */
namespace Demo.Common.Model
{
    using Demo.Common.Network;
    using System;
    using System.Collections.Generic;

    internal partial class Items
    {
        public static Dictionary<int, ItemInfo> itemDict = new Dictionary<int, ItemInfo>();
        public static List<ItemInfo> itemList = new List<ItemInfo>();
        public static CpsForSendItemConfig cpsForSendItemConfig = new CpsForSendItemConfig();

        public static ItemInfo getItemById(int id)
        {
            if (itemDict.ContainsKey(id))
            {
                return itemDict[id];
            }
            // An unknown id yields a new default ItemInfo rather than null, so getItemNameById
            // returns that default's Name.
            return new ItemInfo();
        }

        public static Dictionary<int, ItemInfo> getItemList()
        {
            return itemDict;
        }

        public static string getItemNameById(int itemId)
        {
            return getItemById(itemId).Name;
        }

        public static void setItem(ItemInfo item)
        {
            // A repeated ID overwrites the dictionary entry but adds a second entry to the list.
            itemDict[item.ID] = item;
            itemList.Add(item);
        }

        public static void setItemList(List<ItemInfo> itemList_tmp)
        {
            itemDict.Clear();
            itemList.Clear();
            foreach (ItemInfo info in itemList_tmp)
            {
                setItem(info);
            }
            itemList.Sort((a, b) => a.SortID.CompareTo(b.SortID));
        }
    }
}
