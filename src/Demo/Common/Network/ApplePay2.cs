/*
 * A fixed-layout payment record that carries user, channel and order ids along with a receipt
 * string, marshalled in sequential, unpadded UTF-16 form.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Demo.Common.Network
{
    //苹果2
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ApplePay2
    {
        public uint UserID;
        public int CpsID;
        public int channel_type;                                    //充值渠道:苹果2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string orderId;                                      //用于订单数据
        /// <summary>
        /// Takes 10000 bytes; receipts longer than 4999 characters are cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5000)]
        public string receipt;
    };
}
