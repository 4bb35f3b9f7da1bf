/*
 * Cannon definition marshaled field by field with no padding; name and description are UTF-16
 * buffers of 20 and 64 chars, and each keeps one char for the terminating null.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct CannonBaseConfig
    {
        public int cannonId;
        public int itemId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string name;
        public int type;
        public int starLevel;
        public int maxLevel;
        public long NoLimitReward;
        public long NoLimitWorth;
        public int PreLevelID;
        public int NextLevelID;
        public int imageId;
        public int luckPointRate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string description;
        /// <summary>
        /// The marshaled layout always reserves four SynCannonConfig slots here.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public SynCannonConfig[] sccs;
    }
}
