/*
 * Fixed-layout LongGong message bodies marshalled with Pack = 1, so a LongGongItemInfo is 12 bytes
 * with itemCount at offset 4.
 */
using System.Runtime.InteropServices;

namespace Demo.LongGong.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LongGongItemInfo
    {
        public int itemId;
        public long itemCount;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SkillPrice
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UseDaoDanMsg
    {
        public uint userId;
        public int itemId;
        public long gold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UseSkillMsg
    {
        public uint userId;
        public int itemId;
        public long gold;
        public long zuanshi;
        /// <summary>
        /// Occupies 30 entries of 12 bytes each, so UseSkillMsg is 24 + 360 = 384 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public LongGongItemInfo[] itemInfo;
    }
}
