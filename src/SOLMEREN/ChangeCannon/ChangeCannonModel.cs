/*
 * Builds display data for cannon skins and wings by merging the server's owned lists with the
 * config tables. Each rebuild starts from a full copy of the config table, moves owned entries
 * into an owned dictionary with status and expiry text set, then concatenates owned entries sorted
 * by OwnSortId ahead of unowned entries sorted by NotOwnSortId. SetLstUserCannons and
 * SetLstUserWings replace the raw owned lists and rebuild, and LstShowCannon and LstShowWing
 * rebuild again on each call, so status reflects the current time and the current selection. Item
 * configs are grouped by ItemType separately, and GetCfgItemByType must run before the item
 * lookups.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Msg;
using UnityEngine;

namespace SOLMEREN.ChangeCannon
{
    public class ChangeCannonModel : Singleton<ChangeCannonModel>
    {
        /// <summary>
        /// Current wing id; it starts at 501 and is overwritten by the wing id confirmed in a
        /// successful ChangeWingRep.
        /// </summary>
        public int CurWing = 501;
        private List<UserCannonSkinInfo> lstUserOwnCannons = new List<UserCannonSkinInfo>();
        private List<UserWingInfo> lstUserOwnWing = new List<UserWingInfo>();
        private Dictionary<int, List<Cfg_Item>> dicCfgItemByType = new Dictionary<int, List<Cfg_Item>>();
        private Dictionary<int, Cfg_Item> dicCannonInItems = new Dictionary<int, Cfg_Item>();
        private List<Cfg_Item> lstCannonInItems = new List<Cfg_Item>();

        private Dictionary<int, Cfg_Cannon> dicNotOwnCannons = new Dictionary<int, Cfg_Cannon>();
        private Dictionary<int, Cfg_Cannon> dicOwnCannons = new Dictionary<int, Cfg_Cannon>();
        private List<Cfg_Cannon> lstSortShowCannons = new List<Cfg_Cannon>();
        private Dictionary<int, Cfg_Wing> dicNotOwnWing = new Dictionary<int, Cfg_Wing>();
        private Dictionary<int, Cfg_Wing> dicOwnWing = new Dictionary<int, Cfg_Wing>();
        private List<Cfg_Wing> lstSortShowWing = new List<Cfg_Wing>();
        private int curCannon = 0;
        public int CurCannon
        {
            get { return curCannon; }
            set { curCannon = value; }
        }

        //云端炮台
        //数据
        public void SetLstUserCannons(Msg.UserCannonSkinRep data)
        {
            // The raw list is replaced, not merged, so a cannon the server no longer reports drops
            // back to the unowned dictionary on rebuild.
            lstUserOwnCannons.Clear();
            int nCount = data.UserCannonSkinList.Count;
            for (int i = 0; i < nCount; i++)
            {
                lstUserOwnCannons.Add(data.UserCannonSkinList[i]);
            }
            ManagementCfgData();
        }

        //炮台翅膀
        public void SetLstUserWings(Msg.UserWingRep data)
        {
            lstUserOwnWing.Clear();
            int nCount = data.UserWingList.Count;
            for (int i = 0; i < nCount; i++)
            {
                lstUserOwnWing.Add(data.UserWingList[i]);
            }
            ManagementWingCfgData();
        }

        //本地炮台
        public void GetCfgItemByType()
        {
            // Groups every configured item into a list per ItemType, then indexes the type-200
            // items by ID for GetItemCfgByCannonId.
            Dictionary<int, Cfg_Item> cfg_Items = CfgModel.Instance.GetCfgItem();
            foreach (var pair in cfg_Items)
            {
                if (!dicCfgItemByType.ContainsKey(pair.Value.ItemType))
                {
                    dicCfgItemByType[pair.Value.ItemType] = new List<Cfg_Item>();
                }
                dicCfgItemByType[pair.Value.ItemType].Add(pair.Value);
            }
            lstCannonInItems = GetItemSortByType(200);
            foreach (var itemTmp in lstCannonInItems)
            {
                if (!dicCannonInItems.ContainsKey(itemTmp.ID))
                {
                    // The placeholder is overwritten on the next line, so after this loop each ID
                    // maps to the last type-200 item with that ID.
                    dicCannonInItems[itemTmp.ID] = new Cfg_Item();
                }
                dicCannonInItems[itemTmp.ID] = itemTmp;
            }
        }
        //获取排序后的item
        public List<Cfg_Item> GetItemSortByType(int itemType)
        {
            // Sorts the stored list in place by SortId and returns that same list; a type with no
            // items throws KeyNotFoundException from the indexer.
            dicCfgItemByType[itemType].Sort(delegate (Cfg_Item a, Cfg_Item b)
           {
               return a.SortId.CompareTo(b.SortId);
           });
            return dicCfgItemByType[itemType];
        }
        //根据炮台ID
        public Cfg_Item GetItemCfgByCannonId(int cannonId)
        {
            if (dicCannonInItems.ContainsKey(cannonId))
            {
                return dicCannonInItems[cannonId];
            }
            else
            {
                // An ID not indexed by GetCfgItemByType yields default(Cfg_Item) instead of
                // throwing.
                return default(Cfg_Item);
            }
        }
        /// <summary>
        /// 获取所有炮台数据
        /// </summary>
        private void ManagementCfgData()
        {
            // Every configured cannon starts as unowned; owned ones are moved out below, and
            // server IDs missing from the config are skipped.
            dicNotOwnCannons = new Dictionary<int, Cfg_Cannon>(CfgModel.Instance.GetCfg_Cannons());
            dicOwnCannons = new Dictionary<int, Cfg_Cannon>();
            foreach (var itemTmp in lstUserOwnCannons)
            {
                if (dicNotOwnCannons.ContainsKey(itemTmp.CannonSkinID))
                {
                    Cfg_Cannon cannonTmp = dicNotOwnCannons[itemTmp.CannonSkinID];
                    // Later checks override earlier ones: an owned cannon is Using, becomes Used
                    // if it is the player's current cannon, and becomes OuttTime if its LimitTime
                    // is before now, so an expired current cannon shows OuttTime.
                    cannonTmp.Status = (int)OPERATE_STATE.Using;
                    if (Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurCannon == cannonTmp.ID)
                    {
                        cannonTmp.Status = (int)OPERATE_STATE.Used;
                    }
                    if (itemTmp.LimitTime < TimeUtil.GetTimeStampByDateTime(DateTime.Now))
                    {
                        cannonTmp.Status = (int)OPERATE_STATE.OuttTime;
                    }
                    cannonTmp.ExpiredTime = TimeUtil.Timestamp2ExpireTime1(itemTmp.LimitTime);

                    dicOwnCannons[itemTmp.CannonSkinID] = cannonTmp;
                    dicNotOwnCannons.Remove(itemTmp.CannonSkinID);
                }
            }
            // The display list is rebuilt from both dictionaries each time, so callers of
            // LstShowCannon always get fresh ordering.
            CombineSortShowCannon();
        }
        /// <summary>
        /// 获取所有翅膀数据
        /// </summary>
        private void ManagementWingCfgData()
        {
            dicNotOwnWing = new Dictionary<int, Cfg_Wing>(CfgModel.Instance.GetCfg_Wing());
            dicOwnWing = new Dictionary<int, Cfg_Wing>();
            foreach (var itemTmp in lstUserOwnWing)
            {
                if (dicNotOwnWing.ContainsKey(itemTmp.WingID))
                {
                    Cfg_Wing cannonTmp = dicNotOwnWing[itemTmp.WingID];
                    cannonTmp.Status = (int)OPERATE_STATE.Using;
                    // Compares against the singleton's CurWing, the same field as this instance's
                    // when only the singleton is used.
                    if (Singleton<ChangeCannonModel>.Instance.CurWing == cannonTmp.ID)
                    {
                        cannonTmp.Status = (int)OPERATE_STATE.Used;
                    }
                    if (itemTmp.LimitTime < TimeUtil.GetTimeStampByDateTime(DateTime.Now))
                    {
                        cannonTmp.Status = (int)OPERATE_STATE.OuttTime;
                        // Unlike cannons, an expired wing stays in the unowned dictionary with
                        // status OuttTime and no expiry text, so it sorts among unowned wings by
                        // NotOwnSortId.
                        continue;
                    }
                    cannonTmp.ExpiredTime = TimeUtil.Timestamp2ExpireTime1(itemTmp.LimitTime);
                    dicOwnWing[itemTmp.WingID] = cannonTmp;
                    dicNotOwnWing.Remove(itemTmp.WingID);
                }
            }
            CombineSortShowWing();
        }
        //重新组合数据，所有炮台数据
        public void CombineSortShowCannon()
        {
            // Owned entries come first, e.g. owned A(OwnSortId 2) and B(1) with unowned
            // C(NotOwnSortId 0) give B, A, C.
            lstSortShowCannons.Clear();
            lstSortShowCannons.AddRange(LstSortCannon(dicOwnCannons, true));
            lstSortShowCannons.AddRange(LstSortCannon(dicNotOwnCannons, false));
        }
        //重新组合数据，所有翅膀数据
        public void CombineSortShowWing()
        {
            lstSortShowWing.Clear();
            lstSortShowWing.AddRange(LstSortWing(dicOwnWing, true));
            lstSortShowWing.AddRange(LstSortWing(dicNotOwnWing, false));
        }
        //排序炮台数据
        private List<Cfg_Cannon> LstSortCannon(Dictionary<int, Cfg_Cannon> dic, bool isOwn)
        {
            // Sorting a new list leaves the dictionary untouched; List.Sort is not stable, so
            // equal sort IDs may come out in any order.
            List<Cfg_Cannon> lst = new List<Cfg_Cannon>(dic.Values);
            if (isOwn)
            {
                lst.Sort(delegate (Cfg_Cannon a, Cfg_Cannon b)
                {
                    return a.OwnSortId.CompareTo(b.OwnSortId);
                });
            }
            else
            {
                lst.Sort(delegate (Cfg_Cannon a, Cfg_Cannon b)
                {
                    return a.NotOwnSortId.CompareTo(b.NotOwnSortId);
                });
            }
            return lst;
        }
        //排序翅膀数据
        private List<Cfg_Wing> LstSortWing(Dictionary<int, Cfg_Wing> dic, bool isOwn)
        {
            List<Cfg_Wing> lst = new List<Cfg_Wing>(dic.Values);
            if (isOwn)
            {
                lst.Sort(delegate (Cfg_Wing a, Cfg_Wing b)
                {
                    return a.OwnSortId.CompareTo(b.OwnSortId);
                });
            }
            else
            {
                lst.Sort(delegate (Cfg_Wing a, Cfg_Wing b)
                {
                    return a.NotOwnSortId.CompareTo(b.NotOwnSortId);
                });
            }
            return lst;
        }
        //展示炮台数据
        public List<Cfg_Cannon> LstShowCannon()
        {
            // Rebuilding here re-reads the current cannon and the clock, so changes made since the
            // last server reply appear; the returned list is the shared field, so the next rebuild
            // changes it.
            ManagementCfgData();
            return lstSortShowCannons;
        }
        //展示翅膀数据
        public List<Cfg_Wing> LstShowWing()
        {
            ManagementWingCfgData();
            return lstSortShowWing;
        }
        //改变炮台数据
        public void ChangeCannonData(Cfg_Cannon cannonTmp)
        {
            // Only cannons already owned are replaced; the display list keeps the old entry until
            // CombineSortShowCannon or LstShowCannon rebuilds it.
            if (dicOwnCannons.ContainsKey(cannonTmp.ID))
            {
                dicOwnCannons[cannonTmp.ID] = cannonTmp;
            }
        }
        //改变翅膀数据
        public void ChangeCannonData(Cfg_Wing cannonTmp)
        {
            if (dicOwnWing.ContainsKey(cannonTmp.ID))
            {
                dicOwnWing[cannonTmp.ID] = cannonTmp;
            }
        }
    }
}
