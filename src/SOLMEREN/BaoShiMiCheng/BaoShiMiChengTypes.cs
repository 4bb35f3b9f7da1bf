/*
 * Value types with no behavior: an internal record of four ints and two enums.
 */
namespace SOLMEREN.BaoShiMiCheng
{
    internal struct BaoShiPosStruct
    {
        public int i;

        public int j;

        public int Column;

        public int Row;
    }

    public enum BaoShiType
    {
        None = 0,
        Green = 1,
        Blue = 2,
        Yellow = 3,
        Red = 4,
        Purple = 5,
        /// <summary>
        /// Bomb is 9, so the values 6 to 8 have no named member.
        /// </summary>
        Bomb = 9
    }

    public enum ResultType
    {
        Gongxitongguan = 0,
        Piaoliang = 1,
        WaWoo = 2,
        TaiBangLe = 3
    }
}
