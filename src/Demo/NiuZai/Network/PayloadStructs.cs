/*
 * Fixed-layout NiuZai message bodies with Pack = 1. UserBet is 12 bytes, and XYXUserInfo is 76
 * bytes with a 60-byte nick field.
 */
using System.Runtime.InteropServices;

namespace Demo.NiuZai.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserBet
    {
        public int userId;
        public long betGold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XYXUserInfo
    {
        public int userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
        public int headImg;
        public long gold;
    }
}
