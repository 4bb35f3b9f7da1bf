/*
 * Holds a sign-in activity's state as one fixed-layout record: the remaining days, a string of
 * days already claimed, six multipliers matched by number to six reward strings, and a window
 * flag. The sequential, Pack = 1, UTF-16 layout means field order sets the byte offsets.
 */
using System.Net.Sockets;
using System.Runtime.InteropServices;

using DG.Tweening;

namespace Demo.Common.Network
{
    //7天签到活动(Activity7Day)
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct Activity_7day_Multiple
    {
        public int remainDays;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string alreadyGet;
        public int multiple_1;//倍数 
        public int multiple_2;//倍数
        public int multiple_3;//倍数
        public int multiple_4;//倍数
        public int multiple_5;//倍数
        public int multiple_6;//倍数

        /// <summary>
        /// Each reward string takes 80 bytes and keeps at most 39 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_5;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string reward_6;

        public bool showWindow;
    }
}
