/*
 * Mall purchase request packed into 318 bytes: goodsId and count, then recipient phone, name,
 * address and street as UTF-16 buffers of 15, 10, 50 and 80 chars.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct MallBuyReq
    {
        public int goodsId;         //物品ID
        public int count;           //数量
        /// <summary>
        /// Keeps 14 characters at most.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string phone;        //电话
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string name;         //领取人名字
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string address;      //地址信息
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string street;        //街道等地址信息
    }
}
