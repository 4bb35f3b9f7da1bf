/*
 * Has the same fields as BigRaceBaseInfo, but reordered and with a 70-unit nick, so the byte
 * offsets differ and one record cannot be read as the other.
 */
using System.Net.Sockets;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct BigRaceBaseInfoNew
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 70)]
        public string weekWinnerNick;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string endTime;
        public int score;
        public int rank;
        public bool newMatch;						//是否有新比赛
        public int matchCost;						//报名费用
        public int weekWinnerScore;
        public bool BRIsDayReward;
        /// <summary>
        /// It comes last here, so startTime sits after both bools, which take 4 bytes each by
        /// default.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string startTime;//开始时间
    }
}
