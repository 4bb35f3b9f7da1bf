namespace Demo.ShuiHuZhuan.Network
{
    public enum SzTypeEnum
    {
        /// <summary>
        /// The values 0 to 2 run small, tie, big in that order.
        /// </summary>
        BUY_SMALL = 0,//小
        BUY_TIE = 1,//和
        BUY_BIG = 2,//大
    }
}
