/*
 * Fixed-layout ForestBall message bodies, converted to and from bytes through Marshal by
 * NetUtil.Struct2Bytes and Bytes2Struct. Pack = 1 leaves no padding, so fields sit back to back in
 * declared order. For example, GameUserResult places totalWin at offset 12 and is 88 bytes long.
 */
using System.Runtime.InteropServices;

namespace Demo.ForestBall.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameData
    {
        public int dateType;
        /// <summary>
        /// With CharSet.Unicode this field is 30 UTF-16 units, or 60 bytes, so GameData is 64
        /// bytes. A longer string is cut short, and the last unit holds the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string data;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameResult
    {
        public int animalType;
        public int colorType;
        public int multi;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameResultLog
    {
        public int animalType;
        public int colorType;
        public int ZXHType;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameUserResult
    {
        public int rank;
        public int vipLevel;
        public int headImg;
        public long totalWin;
        public long winBet;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SLWHUserBet
    {
        public int animalType;
        public int colorType;
        public long betGold;
    }
}
