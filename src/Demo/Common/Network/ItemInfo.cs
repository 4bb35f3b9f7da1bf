/*
 * Item definition packed into 216 bytes: Name and Description are UTF-16 buffers of 20 and 60
 * chars, and the other fourteen fields each take four bytes.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network

{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct ItemInfo
    {
        public int ID;                      //道具ID 服务器掉落的道具情况
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string Name;                 //道具名字
        public int ImgID;                   //UI图片ID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        public string Description;          //道具描述
        public int UseType;                 //道具使用类型
        public int UseLimitVip;             //使用限制vip
        public int LevelLimit;              //背包中携带的限制 
        /// <summary>
        /// AllowTrade and AllowBuyInBag marshal as 4-byte Win32 BOOL values, so each shifts the
        /// later fields by four bytes, not one.
        /// </summary>
        public bool AllowTrade;             //是否允许交易
        public int TradeLimitVip;           //交易限制vip
        public int TradeCount;              //交易数量
        public bool AllowBuyInBag;          //是否可在背包中购买
        public int BuyLimitVip;             //购买的限制vip
        public int GoodsId;                 //购买条件id
        public int BuyCount;                //购买数量
        public int SortID;                  //背包道具排序
        public int FrameLevel;              //背包里道具颜色框            
    }
}
