/*
 * Seven-day login bonus state: days since registration, a countdown in seconds to the next day,
 * the claim record, and reward configs for days two through seven. The packed UTF-16 layout totals
 * 398 bytes: two ints (8), alreadyGet (30) and six 30-char rewards (360).
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct HappySevenDays
    {
        public int daysFromReg;                                             //从注册之日起的天数
        public int NextSecond;                                              //距离下一天的秒数
        /// <summary>
        /// Leaves room for 14 characters of claim record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string alreadyGet;                                           //领取记录
        /// <summary>
        /// No day-one field exists; the reward strings start at day two, each holding at most 29
        /// characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_2;                                          //第二天的配置
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_3;                                          //第三天的配置
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_4;                                          //第四天的配置
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_5;                                          //第五天的配置
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_6;                                          //第六天的配置
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string dayReward_7;                                          //第七天的配置
    }
}
