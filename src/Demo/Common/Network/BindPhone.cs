/*
 * A fixed-layout record of code, phone and password strings, each sized by SizeConst in UTF-16
 * units with one unit kept for the null.
 */
using System.Net.Sockets;
using System.Runtime.InteropServices;
using DG.Tweening;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct BindPhone
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string Code;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]		//由于在结构体序列化的时候强制定义了字符串 “ByValTStr” 类型，字节数不固定则会发生截断，需要指定 “SizeConst” 字段。
        public string Phone;
        /// <summary>
        /// Holds up to 63 characters in 128 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string Psw;
    }
}
