/*
 * Fixed-layout PaTa message bodies with Pack = 1 and no padding. AwardItem is 8 bytes, BetResponse
 * is 12, and UserInfo is 20 with gold at offset 4.
 */
using System.Runtime.InteropServices;

namespace Demo.PaTa.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct AwardItem
    {
        public int itemId;
        public int itemNum;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BetResponse
    {
        public int curMulti;
        public int shaizi1;
        public int shaizi2;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserInfo
    {
        public int userId;
        public long gold;
        public long zuanshi;
    }
}
