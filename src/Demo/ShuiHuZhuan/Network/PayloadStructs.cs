/*
 * Fixed-layout ShuiHuZhuan message bodies marshalled with Pack = 1 and Unicode strings. Each int[]
 * field is fixed at 30 ints and each nick at 30 UTF-16 units, so every struct has one constant
 * byte size.
 */
using System.Runtime.InteropServices;

namespace Demo.ShuiHuZhuan.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GainGold
    {
        public long userGold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SHZResult
    {
        public long winGold;
        public int NextScene;
        /// <summary>
        /// 120 bytes that follow an 8-byte long and an int, so SHZResult is 132 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] GameIcon;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SingleLine
    {
        public int lineNo;
        /// <summary>
        /// SingleLine is 4 + 120 = 124 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] hightLightIndex;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserMaLiResult
    {
        public long betGold;
        public long userGold;
        public long totalWinGold;
        public int leaveCount;
        public int resultIcon;
        /// <summary>
        /// Follows three longs and two ints (32 bytes), so UserMaLiResult is 152 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] roolIcons;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserSHAIZIBet
    {
        public int betType;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserShaiZiResult
    {
        public int betType;
        public int shaizi1;
        public int shaizi2;
        public int beishu;
        /// <summary>
        /// Four ints come first, which puts winGold at offset 16 with no padding; the struct is 24
        /// bytes.
        /// </summary>
        public long winGold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserSHZBet
    {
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
