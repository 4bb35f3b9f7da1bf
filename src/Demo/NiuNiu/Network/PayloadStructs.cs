/*
 * Fixed-layout NiuNiu message bodies marshalled with Pack = 1 and Unicode strings, so each size is
 * a plain sum. For example, NNUserBet is 4 + 8 = 12 bytes and SelfBetResult is 20 bytes.
 */
using System.Runtime.InteropServices;

namespace Demo.NiuNiu.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameWinLostRecord
    {
        public int player1;
        public int player2;
        public int player3;
        public int player4;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NNUserBet
    {
        public int userId;
        public long betGold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SelfBetResult
    {
        public int betUserId;
        public int isWinLost;
        public int multiple;
        public long winGold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SysUserBet
    {
        public int userId;
        public long betGold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SysUserPokers
    {
        public int userId;
        public int pokerType;
        /// <summary>
        /// Fixed at 30 ints, which makes SysUserPokers 4 + 4 + 120 = 128 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] pokers;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XYXUserInfo
    {
        public int userId;
        /// <summary>
        /// 30 UTF-16 units, or 60 bytes including the terminator. XYXUserInfo is therefore 4 + 60 +
        /// 4 + 8 = 76 bytes, and headImg sits at offset 64.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
        public int headImg;
        public long gold;
    }
}
