/*
 * A fixed-layout summary of a race: the week winner and score, the player's own score and rank,
 * the time window, the entry cost and two flags.
 */
using System.Net.Sockets;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct BigRaceBaseInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string weekWinnerNick;
        public int score;
        public int rank;
        /// <summary>
        /// SizeConst 6 leaves room for 5 characters, and weekWinnerNick above keeps only 9.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string startTime;//开始时间
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        public string endTime;
        public bool newMatch;						//是否有新比赛
        public int matchCost;						//报名费用
        public int weekWinnerScore;
        public bool BRIsDayReward;
    }
}
