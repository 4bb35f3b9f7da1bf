/*
 * Cannon multiple entry in a packed UTF-16 layout of 134 bytes; with Pack = 1 the long NeedZuanshi
 * sits unaligned at offset 4.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// 炮倍数配置
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct CannonMultiple1000
    {
        public int Multiple;                    //炮倍数
        public long NeedZuanshi;                //需要钻石
        public int Pre;                         //倍数相克前一项
        public int Next;                        //倍数相克后一项
        public int CostGold;                    //子弹消耗
        /// <summary>
        /// Holds at most 39 characters, so a pipe-separated list such as 1|2|3 with up to ten
        /// counts must fit within that.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        public string NeedCaiLiao;              // 需要材料数目 最多10个 1|2|3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string DefiniteSucCost;          // 确定成功的消耗
    }
}
