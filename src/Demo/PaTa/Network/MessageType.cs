namespace Demo.PaTa.Network
{
    public enum MessageType
    {
        /// <summary>
        /// Starts at 0 with implicit numbering up to the game-specific range at 200.
        /// </summary>
        SELECT_GAME_SERVER_RESPONSE,   //选择大厅服务器响应

        LEAVE_GAME_SERVER_REQUEST,     //离开服务器请求
        LEAVE_GAME_SERVER_RESPONSE,   //离开服务器响应

        //获得初始化配置页游信息
        ENTER_GAME_TABLE_REQUEST,      //进入游戏场景请求
        ENTER_GAME_TABLE_RESPONSE,    //进入游戏场景响应

        LEAVE_GAME_TABLE_REQUEST,      //离开游戏场景请求
        LEAVE_GAME_TABLE_RESPONSE,    //离开游戏场景响应

        GET_USER_INFO_REQUEST,          //获取当前游戏服务流水和离当前档次还需要多少流水
        GET_USER_INFO_RESPONSE,         //服务器反馈用户的情况

        //爬塔自己的协议
        GET_PATA_CONFIG_ARRAY_REQUEST = 200,//获取爬塔配置系统
        GET_PATA_CONFIG_ARRAY_RESPONSE,

        START_PATA_REQUEST,          //请求开始爬塔
        START_PATA_RESPONSE,        //回应爬塔

        SELECT_AWARD_REQUEST,      //给予丰厚选择奖励
        SELECT_AWARD_RESPONSE,     //回应丰厚选择奖励

        GET_AWARD_REQUEST,       //中途领奖请求
        GET_AWARD_RESPONSE,      //中途领奖反馈

        BIBEI_REQUEST,           //请求必杯
        BIBEI_RESPONSE,         //给于必杯

        SELECT_DOOR_REQUST,      //手动点击第几个门
        SELECT_DOOR_RESPONSE,    //服务器反馈

        USE_ITEM_REQUEST,          //使用道具请求
        USE_ITEM_RESPONSE,         //使用道具响应

        /// <summary>
        /// The fixed value 500 is kept apart from the implicit ranges above it.
        /// </summary>
        REPORT_USER_INFO = 500,//上报玩家相关信息
    }
}
