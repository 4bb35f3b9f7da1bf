/*
 * Keeps two process-wide tables of cannon and skin configs, keyed by cannonId and skinId. Each set
 * method clears its table and then fills it from the list, so a later entry with a repeated id
 * replaces an earlier one. A null list empties the table before the foreach throws.
 */
using System.Collections.Generic;
using Demo.Common.Network;

namespace Demo.Common.Model
{
    public class Cannons
    {
        public static Dictionary<int, CannonBaseConfig> cannonList = new Dictionary<int, CannonBaseConfig>();
        public static Dictionary<int, CannonSkinConfig> skinList = new Dictionary<int, CannonSkinConfig>();

        public static void setCannonList(List<CannonBaseConfig> list)
        {
            cannonList.Clear();
            foreach (CannonBaseConfig config in list)
            {
                cannonList[config.cannonId] = config;
            }
        }

        public static void setSkinList(List<CannonSkinConfig> list)
        {
            skinList.Clear();
            foreach (CannonSkinConfig config in list)
            {
                skinList[config.skinId] = config;
            }
        }

        /// <summary>
        /// Returns the shared dictionary itself, so any change a caller makes shows up in skinList.
        /// </summary>
        public static Dictionary<int, CannonSkinConfig> getSkinList()
        {
            return skinList;
        }

        public static string getXunzhangTupian(int id)
        {
            return string.Empty;
        }

        public static int buhuolv(int id)
        {
            return 0;
        }

        public static int kuangbaolv(int id)
        {
            return 0;
        }

        /// <summary>
        /// Indexes the dictionary directly, so an id that setCannonList never loaded throws
        /// KeyNotFoundException.
        /// </summary>
        public static CannonBaseConfig getCannonById(int id)
        {
            return cannonList[id];
        }
    }
}
