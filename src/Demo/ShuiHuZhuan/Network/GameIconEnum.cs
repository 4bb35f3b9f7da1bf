namespace Demo.ShuiHuZhuan.Network
{
    public enum GameIconEnum
    {
        /// <summary>
        /// Icon ids run from 0 to 8 and can serve directly as indices.
        /// </summary>
        GI_FUTOU = 0,//福头
        GI_YINGQIANG = 1,//拥枪
        GI_DADAO = 2,//刀
        GI_LU = 3,//浪
        GI_LIN = 4,//林
        GI_SONG = 5,//宋
        GI_TITIANXINGDAO = 6,//贴天星道
        GI_ZHONGYITANG = 7,//仲义堂
        GI_SHUIHUZHUAN = 8,//水壶砖
    }
}
