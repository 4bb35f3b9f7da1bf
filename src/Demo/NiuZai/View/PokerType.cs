namespace Demo.NiuZai.View
{
    public enum PokerType
    {
        /// <summary>
        /// Values run in rank order from 0 to 10, so comparing the numbers may stand in for
        /// comparing hand strength.
        /// </summary>
        FeiFa = 0,              // 飞发
        GaoPai = 1,             // 高牌
        YiDui = 2,              // 一对
        LiangDui = 3,           // 两对
        SanTiao = 4,            // 三条
        ShunZi = 5,             // 顺子
        TongHua = 6,            // 同花
        HuLu = 7,               // 葫芦
        JinGang = 8,            // 金刚
        TongHuaShun = 9,        // 同花顺
        HuangJiaTongHuaShun = 10//皇家同花顺
    }
}
