/*
 * Caches the player's bag in two forms: userItems keeps the raw server list, and itemMap keeps one
 * entry per item id, which count queries read. SetItems rebuilds both from a full bag reply, posts
 * a BackBagInfo event for each item, and recomputes the bag red dot. The other methods patch one
 * of the two stores: ClientUpItemInfo changes only userItems, SetItemNum and AddItemNum change
 * only itemMap, and SetSingleItem updates both.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using Msg;
using SOLMEREN.UserInfo;

namespace SOLMEREN.Bag
{
    public class UserItemsModel : Singleton<UserItemsModel>
    {
        /// <summary>
        /// Keyed by item id, with duplicate rows from the server merged into one entry;
        /// GetCountById and the red-dot check read only this map.
        /// </summary>
        public Dictionary<int, BagInfo> itemMap = new Dictionary<int, BagInfo>();
        public List<BagInfo> userItems = new List<BagInfo>();
        public static bool HasNewBagItem = false;
        
        public void SetItems(List<BagInfo> itemList)
        {
            userItems = itemList;
            itemMap.Clear();
            foreach (BagInfo row in itemList)
            {
                // Ids 1 and 2 are never put into itemMap (2 is the value of ItemID.zuanshi), so
                // GetCountById returns 0 for them.
                if (row.ItemId == 1 || row.ItemId == 2)
                {
                    continue;
                }
                // A repeated id is merged into a new BagInfo holding only the id and the summed
                // count: rows of 3 and 4 give 7.
                if (itemMap.ContainsKey(row.ItemId))
                {
                    BagInfo orignInfo = new BagInfo();
                    orignInfo.ItemNum = row.ItemNum + itemMap[row.ItemId].ItemNum;
                    orignInfo.ItemId = row.ItemId;
                    itemMap[row.ItemId] = orignInfo;
                    // An event is posted for every row, including merged duplicates, so listeners
                    // can see the same id more than once.
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.BackBagInfo, row.ItemId);
                }
                else
                {
                    itemMap[row.ItemId] = row;
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.BackBagInfo, row.ItemId);
                }
            }
            UpdateHasNewBagItem();
        }
        
        /// <summary>
        /// 免费获取道具时，客户端更新数量
        /// </summary>
        public void ClientUpItemInfo(int id, int num)
        {
            // Subtracts from the first matching entry in userItems only, clamping at zero: 3 minus
            // 5 gives 0. itemMap, and so GetCountById, keeps its old value.
            for (int i = 0; i < userItems.Count; i++)
            {
                if (userItems[i].ItemId == id)
                {
                    if (userItems[i].ItemNum < num)
                    {
                        userItems[i].ItemNum = 0;
                    }
                    else
                    {
                        userItems[i].ItemNum -= num;
                    }
                    break;
                }
            }
        }

        public void SetSingleItem(List<BagInfo> itemList)
        {
            // Each incoming row replaces every matching entry in userItems. It is also written to
            // itemMap even when the id is new, and unlike SetItems it does not skip ids 1 and 2,
            // post events or update the red dot.
            foreach (BagInfo row in itemList)
            {
                for (int i = 0; i < userItems.Count; i++)
                {
                    if (userItems[i].ItemId == row.ItemId)
                    {
                        userItems[i] = row;
                    }
                }
                itemMap[row.ItemId] = row;
            }
        }
        
        /// <summary>
        /// v1.5.0更新json和背包道具后,更新是否有新道具
        /// </summary>
        public void UpdateHasNewBagItem()
        {
            bool hasNew = false;
            if (itemMap.Count > 0)
            {
                foreach (var itemInfo in itemMap.Values)
                {
                    Cfg_Item cfgItem = Singleton<CfgModel>.Instance.GetCfgItem(itemInfo.ItemId);
                    // An item counts as new only when it is shown in the bag, has a positive
                    // count, has ItemType 350, and the player's VIP level meets the item's
                    // UseLimitVip; the first match ends the search.
                    if (cfgItem.BagShow == 1 && itemInfo.ItemNum > 0&&cfgItem.ItemType==350 && Singleton<UserInfoModel>.Instance.UserInfo.Vip >= cfgItem.UseLimitVip)
                    {
                        hasNew = true;
                        break;
                    }
                }
            }
            HasNewBagItem = hasNew;
            // The red-dot event is posted even when the flag did not change, carrying 1 or 0.
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.BagRedDotStatusChange,
                HasNewBagItem ? 1 : 0);
        }
        
        
        #region 道具根据id来调整数量
        /// <summary>
        /// 根据id获取道具数量
        /// </summary>
        public int GetCountById(int id)
        {
            // Unknown ids, including 1 and 2, give 0.
            if (!itemMap.ContainsKey(id))
            {
                return 0;
            }
            return itemMap[id].ItemNum;
        }

        /// <summary>
        /// 根据id设置道具数量
        /// </summary>
        public void SetItemNum(int id, int num)
        {
            if (!itemMap.ContainsKey(id))
            {
                return;
            }
            // Replaces the entry with a new BagInfo that holds only the id and the count; unknown
            // ids are ignored, and userItems is left unchanged.
            BagInfo orign = new BagInfo();
            orign.ItemNum = num;
            orign.ItemId = id;
            itemMap[id] = orign;
        }

        /// <summary>
        /// 根据id增加道具数量
        /// </summary>
        public void AddItemNum(int id, int num)
        {
            if (!itemMap.ContainsKey(id))
            {
                return;
            }
            // Adds num to the current count without clamping: 7 plus 3 gives 10, and a negative
            // num can push the count below zero.
            int oldNum = GetCountById(id);
            BagInfo orign = new BagInfo();
            orign.ItemNum = oldNum + num;
            orign.ItemId = id;
            itemMap[id] = orign;
        }
        #endregion
    }
}
