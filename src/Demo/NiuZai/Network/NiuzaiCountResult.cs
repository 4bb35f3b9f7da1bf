/*
 * Fixed-layout struct for marshalling one round's result. With Pack = 1 it takes 36 + 20 + 12 + 16
 * = 84 bytes.
 */
using System.Runtime.InteropServices;

namespace Demo.NiuZai.Network
{
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct NiuzaiCountResult
    {
        /// <summary>
        /// ByValArray stores both arrays inline with fixed lengths, 9 ints and then 5 ints.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public int[] pokerList;           // 九张牌
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] winPokerList;               // 获胜的五张牌
        public int redType;                     // 红方牌类型   => 飞发 ~ 同花顺
        public int blueType;                    // 蓝方牌类型
        public int winner;                      // 获胜方（1=红    2=蓝    3=平局）
        public long winGold;                    // 赢金额
        public long userGold;                   // 玩家额度
    }
}
