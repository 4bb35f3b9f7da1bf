/*
 * Defines a fixed-layout struct for marshalling one result record to or from raw bytes. Fields are
 * laid out in declaration order: five longs, one int, then four name and value pairs. That makes
 * 40 + 4 + 4 × (60 + 8) = 316 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Demo.NiuNiu.Network
{
    /// <summary>
    /// Pack = 1 removes padding, so the long after the int field gameResultStatus starts at byte
    /// 44, not 48. CharSet.Unicode makes each string character take two bytes.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GameWinLostResult
    {
        public long myBet;                           //我下注的金额
        public long myWinLost;                       //输赢
        public long myGold;                          //身上的钱
        public long markersTotalBet;                 //总下注金额
        public long markersWinLost;                  //坐庄输赢
        public int gameResultStatus;                 //游戏输赢的状态
        /// <summary>
        /// Each ByValTStr name is stored inline as 30 UTF-16 characters (60 bytes). A longer
        /// nickname is cut down to 29 characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public String nickPlayer1;                   //1#玩家的昵称
        public long WinLostPlayer1;                  //1#玩家的输赢数值
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public String nickPlayer2;                   //2#玩家的昵称
        public long WinLostPlayer2;                  //2#玩家的输赢数值
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public String nickPlayer3;                   //大咖的昵称
        public long WinLostPlayer3;                  //3#大咖玩家的输赢数值
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public String nickPlayer4;                   //4#大咖玩家的昵称
        public long WinLostPlayer4;                  //4#大咖玩家的输赢数值
    }
}
