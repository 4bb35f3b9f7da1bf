/*
 * Keeps the player's items in static collections. SetItems replaces the list and rebuilds itemMap,
 * summing the counts of repeated IDs into new UserItem objects. GetCountById returns 0 for ids not
 * in the map, and SetItemNum replaces counts only for ids already present.
 */
namespace Demo.Common.Model
{
    using Demo.Common.Network;
    using Demo.Common.View;
    using System.Collections.Generic;

    internal class UserItems
    {
        public static Dictionary<int, UserItem> itemMap = new Dictionary<int, UserItem>();
        public static List<UserItem> userItems = new List<UserItem>();

        public static void AddItemNum()
        {
        }

        public static int GetCountById(int id)
        {
            if (!itemMap.ContainsKey(id))
            {
                return 0;
            }
            else
            {
                return itemMap[id].Count;
            }
        }

        /// <summary>
        /// Unknown ids are ignored. The new object goes only into itemMap, so userItems still holds
        /// the old count.
        /// </summary>
        public static void SetItemNum(int id, int num)
        {
            if (!itemMap.ContainsKey(id))
            {
                return;
            }
            UserItem item = new UserItem();
            item.Count = num;
            item.ID = id;
            itemMap[id] = item;
        }

        public static void SetItems(List<UserItem> itemList)
        {
            userItems = itemList;
            itemMap.Clear();
            foreach (UserItem item in itemList)
            {
                if (itemMap.ContainsKey(item.ID))
                {
                    UserItem merged = new UserItem();
                    // For example, two entries with ID 5 and counts 3 and 4 become one map entry
                    // with count 7.
                    merged.Count = item.Count + itemMap[item.ID].Count;
                    merged.ID = item.ID;
                    itemMap[item.ID] = merged;
                    continue;
                }
                itemMap[item.ID] = item;
            }
            // The bag's new-item state is refreshed only while a bag window instance exists.
            if (null != Window_Bag.instance)
            {
                Window_Bag.UpdateHasNewBagItem();
            }
        }
    }
}
