/*
 * Holds guild reply structs, a rank list, the CangKu item list and two flags on one MonoSingleton
 * instance, so other code can set and read them.
 */
using System.Collections.Generic;
using DevelopEngine;
using Demo.Common.Network;

namespace Demo.Common.Guild
{
    public class GuildModel : MonoSingleton<GuildModel>
    {
        public GuildInfoRep guildInfoRep;
        public GuildConfigRep guildConfigRep;
        public List<GuildRankRep> guildRankRepList = new List<GuildRankRep>();
        public List<CommonItemNum> CangKuItems = new List<CommonItemNum>();
        public bool HasNewApply = false;
        public bool needShowGuild = false;

        public void SetCangKuItems(List<CommonItemNum> items)
        {
            CangKuItems = items;
        }

        /// <summary>
        /// A linear scan that returns the count of the first entry matching itemId. An absent id
        /// gives 0, the same result as an entry whose count is 0.
        /// </summary>
        public long GetCangKuItemNum(int itemId)
        {
            foreach (CommonItemNum item in CangKuItems)
            {
                if (item.itemId == itemId)
                {
                    return item.itemNum;
                }
            }
            return 0;
        }
    }
}
