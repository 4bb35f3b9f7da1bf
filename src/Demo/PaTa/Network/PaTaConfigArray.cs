/*
 * Fixed-layout struct for one level's configuration: three ints, then two inline 50-character
 * Unicode strings. That comes to 12 + 100 + 100 = 212 bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Demo.PaTa.Network
{
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct PaTaConfigArray
    {
        public int levelId;                          //层级
        public int levelCost;                        //层级消耗
        public int directNeed;                       //直达所需
        /// <summary>
        /// Text longer than 49 characters is truncated, leaving room for the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public String fishTask;                      //捕鱼任务
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public String award;                         //奖励
    }
}
