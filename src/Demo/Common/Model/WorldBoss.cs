/*
 * Caches world-boss data in static fields: the latest boss info, and the rank list plus a
 * dictionary keyed by rank. GetRankInfo returns null for a rank it does not hold, and
 * GetWorldBossInfo returns null until SetWorldBossInfo is called.
 */
namespace Demo.Common.Model
{
    using Demo.Common.Network;
    using System;
    using System.Collections.Generic;

    internal class WorldBoss
    {
        private static List<WorldBossRankInfo> RankInfoList = new List<WorldBossRankInfo>();

        private static Dictionary<int, WorldBossRankInfo> dicRankInfoList = new Dictionary<int, WorldBossRankInfo>();
        private static WorldBossInfo worldBossInfo = null;

        public static WorldBossRankInfo GetRankInfo(int Type)
        {
            if (dicRankInfoList.ContainsKey(Type))
            {
                return dicRankInfoList[Type];
            }
            return null;
        }

        public static List<WorldBossRankInfo> GetRankInfoList()
        {
            return RankInfoList;
        }

        public static WorldBossInfo GetWorldBossInfo()
        {
            return worldBossInfo;
        }

        /// <summary>
        /// Copies the items into the class's own list rather than keeping the caller's list. If a
        /// rank repeats, the dictionary keeps the last item while the list keeps both.
        /// </summary>
        public static void SetDicList(List<WorldBossRankInfo> rankInfolist)
        {
            RankInfoList.Clear();
            dicRankInfoList.Clear();
            foreach (WorldBossRankInfo info in rankInfolist)
            {
                RankInfoList.Add(info);
                dicRankInfoList[info.rank] = info;
            }
        }

        public static void SetWorldBossInfo(WorldBossInfo worldboss)
        {
            worldBossInfo = worldboss;
        }
    }
}
