/*
 * Mall item entry packed into 260 bytes with no padding: eleven 4-byte ints and floats, two longs,
 * and three UTF-16 strings of 20, 40 and 40 chars. With Pack = 1, itemNum lands at offset 12 and
 * costNum at offset 36, both unaligned.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct MallConfig
    {
        public int goodsId;                             //商品ID
        public int mallType;                            //商品类型 目前就3中类型 （文件起点10000 ）话费券 实物 道具
        public int itemId;                              //物品ID
        public long itemNum;                            //物品数量
        public float extraRate;                         //额外赠送比率
        public float activityRate;                      //活动打折比率
        public int iconId;                              //图片Id
        public int costType;                            //花费类型
        public long costNum;                            //花费数量
        public int hotType;                             //热销类型
        public int sortId;                              //排序编号
        /// <summary>
        /// sendItemNum is an int, narrower than the long itemNum.
        /// </summary>
        public int sendItemId;                          //赠送物品ID
        public int sendItemNum;                         //赠送物品数量
        /// <summary>
        /// Holds 19 characters plus the null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string itemTitle;                        //物品标题
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string detail;                           //物品详细信息
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string description;                      //物品描述信息
    }
}
