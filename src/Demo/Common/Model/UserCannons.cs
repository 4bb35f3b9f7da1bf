/*
 * Keeps the player's cannons in static collections. cannonList holds owned entries with an expiry
 * limitTime, and cannonMap caches the matching CannonBaseConfig objects from Cannons. Ownership
 * checks compare limitTime with the current timestamp, or with a fixed far-future timestamp for
 * permanent ownership. The max-level helpers walk the upgrade chain from cannon 1 through
 * NextLevelID. Skins are kept separately, as a list and a map keyed by id.
 */
namespace Demo.Common.Model
{
    using Demo.Buyu.Network;
    using Demo.Common.Network;
    using Demo.Common.View;
    using Demo.Lib;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class UserCannons
    {
        /// <summary>
        /// Filled by updateCannons and addCannon. It can hold fewer entries than cannonList when
        /// ids are missing from Cannons or repeated.
        /// </summary>
        private static Dictionary<int, CannonBaseConfig> cannonMap = new Dictionary<int, CannonBaseConfig>();
        public static List<UserCannon> cannonList = new List<UserCannon>();
        public static Dictionary<int, UserSkin> SkinMap = new Dictionary<int, UserSkin>();
        public static List<UserSkin> SkinList = new List<UserSkin>();

        public static void addCannon(CannonBaseConfig Cannon)
        {
            cannonMap[Cannon.cannonId] = Cannon;
        }

        public static Dictionary<int, CannonBaseConfig> GetUserCannonMap()
        {
            // Rebuilds only when the map is smaller than the list, judged by count alone. While
            // ids are missing or repeated the map stays smaller, so every call rebuilds it.
            if (cannonMap.Count < cannonList.Count)
            {
                updateCannons();
            }
            return cannonMap;
        }

        public static CannonBaseConfig getCannonById(int id)
        {
            // Uses the dictionary indexer, so an id not in the map throws KeyNotFoundException.
            return cannonMap[id];
        }

        public static List<UserCannon> getCannonIds()
        {
            return cannonList;
        }

        /// <summary>
        /// Follows NextLevelID from cannon 1 for up to 10 steps and stops at 0. Unowned levels are
        /// passed over but the walk goes on. For example, with chain 1→2→3→0 and only 3 owned: 2 is
        /// skipped, 3 becomes the result, then 0 ends the walk. If nothing is owned, the result is
        /// 1.
        /// </summary>
        public static int getMaxLevelCannonId()
        {
            int step = 0;
            int cannonID = 1;
            int result = cannonID;
            int nextId = cannonID;
            while (step++ < 10)
            {
                nextId = Cannons.getCannonById(nextId).NextLevelID;
                if (nextId == 0)
                {
                    break;
                }
                if (!OwnCannon(nextId))
                {
                    continue;
                }
                result = nextId;
            }
            return result;
        }

        /// <summary>
        /// Walks the same chain as getMaxLevelCannonId, but counts a level only if it is owned
        /// permanently.
        /// </summary>
        public static int getMaxLevelForeverCannonId()
        {
            int step = 0;
            int cannonID = 1;
            int result = cannonID;
            int nextId = cannonID;
            while (step++ < 10)
            {
                nextId = Cannons.getCannonById(nextId).NextLevelID;
                if (nextId == 0)
                {
                    break;
                }
                if (!OwnCannonForever(nextId))
                {
                    continue;
                }
                result = nextId;
            }
            return result;
        }

        public static List<UserCannon> GetUserOwnPao()
        {
            List<UserCannon> list = new List<UserCannon>();
            foreach (UserCannon cannon in cannonList)
            {
                // An entry counts as expired only when limitTime is earlier than now. A limitTime
                // equal to now still counts as owned.
                if (cannon.limitTime < TimeUtil.GetTimeStamp())
                {
                    continue;
                }
                list.Add(cannon);
            }
            return list;
        }

        public static bool OwnCannon(int id)
        {
            foreach (UserCannon cannon in cannonList)
            {
                if (cannon.limitTime < TimeUtil.GetTimeStamp())
                {
                    continue;
                }
                if (id == cannon.cannonID)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool OwnCannonForever(int id)
        {
            foreach (UserCannon cannon in cannonList)
            {
                // Permanent means limitTime is at or after the far-future timestamp built here.
                // Time-limited entries are skipped.
                if (cannon.limitTime < TimeUtil.GetTimeStampByDateTime(new DateTime(2050, 1, 1, 0, 0, 0, 0)))
                {
                    continue;
                }
                if (id == cannon.cannonID)
                {
                    return true;
                }
            }
            return false;
        }

        public static void removeCannon(int CannonId)
        {
            cannonMap.Remove(CannonId);
        }

        public static void SetSkinList(List<UserSkin> userSkinList)
        {
            // SkinList keeps the caller's list object, while SkinMap is rebuilt. A repeated skinId
            // keeps the last entry in the map.
            if (SkinMap.Count > 0)
            {
                SkinMap.Clear();
            }
            SkinList = userSkinList;
            foreach (UserSkin skin in userSkinList)
            {
                SkinMap[skin.skinId] = skin;
            }
        }

        public static void setCannonIds(List<UserCannon> cannonList_tmp)
        {
            // Stores the reference without rebuilding cannonMap. The rebuild happens later, in
            // GetUserCannonMap, when the counts differ.
            cannonList = cannonList_tmp;
        }

        public static void updateCannons()
        {
            cannonMap.Clear();
            if (cannonList.Count > 0)
            {
                foreach (UserCannon cannon in cannonList)
                {
                    // A zero id ends the loop, so later entries are left out of the map.
                    if (cannon.cannonID == 0)
                    {
                        SOLMEREN.Lib.YLog.Error(new object[] { "  item.cannonID == 0 " });
                        break;
                    }
                    // Only ids that Cannons knows are added to the map.
                    if (Cannons.cannonList.ContainsKey(cannon.cannonID))
                    {
                        addCannon(Cannons.getCannonById(cannon.cannonID));
                    }
                }
            }
        }
    }
}
