/*
 * Lottery broadcast made only of three fixed UTF-16 strings of 20, 20 and 50 chars; longer values
 * are cut to leave room for the terminating null.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ChoujiangBroadCast
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string nick;                 //昵称
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string xunbaoName;           //寻宝名称
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string prizeName;            //奖品名
    }
}
