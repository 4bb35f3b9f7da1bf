namespace Demo.ShuiHuZhuan.Network
{
    public enum MessageType
    {
        /// <summary>
        /// Implicit numbering from 0 up to the explicit 200.
        /// </summary>
        SELECT_GAME_SERVER_RESPONSE,//选择大厅服务器响应

        LEAVE_GAME_SERVER_REQUEST,//离开服务器请求
        LEAVE_GAME_SERVER_RESPONSE,//离开服务器响应
        //获得本游戏Table相关信息数组
        GET_TABLE_INFO_ARRAY_REQUEST,//获得本游戏Table相关信息请求
        GET_TABLE_INFO_ARRAY_RESPONSE,//获得本游戏Table相关信息响应
        ENTER_GAME_TABLE_REQUEST,//进入游戏场景请求
        ENTER_GAME_TABLE_RESPONSE,//进入游戏场景响应

        REPORT_USER_ENTER_TABLE,//通知本房间用户进入桌子
        LEAVE_GAME_TABLE_REQUEST,//离开游戏场景请求
        LEAVE_GAME_TABLE_RESPONSE,//离开游戏场景响应
        REPORT_USER_LEAVE_TABLE,//通知本房间用户离开桌子
        REPORT_USER_INFO,//上报用户信息

        GET_XYX_USER_INFO_REQUEST,//获取客户财产信息请求
        GET_XYX_USER_INFO_RESPONSE,//获取客户财产信息响应
        REPORT_XYX_USER_INFO,//上报客户财产数据
        REPORT_RECOVER_GAME_SCENE,//上报断线恢复场景
        //划拳AND骰炮

        REPORT_GAME_ALL_USERS_ARRAY = 200,
        REPORT_ENTER_GAME_USER,//上报该游戏服务器的人员进入与离开
        REPORT_CANNON_TYPE_ARRAY,//上报炮台的类型
        TIME_CHECK_REQUEST,      //游戏中的时间校准
        TIME_CHECK_RESPONSE,     //游戏中的时间校准
        REPORT_NEED_TIME_CHECK,  //通知前端 需要进行一次对时

        START_SHZ_REQUEST,       //是否能够开启划拳
        SHZ_LINE_LIST_RESPONSE,  //划拳各个的结果 
        START_SHZ_RESPONSE,      //划拳是否开启

        GAIN_GOLD_REQUEST,       //领取金币
        GAIN_GOLD_RESPONSE,      //领取金币结果

        SHAIZI_YAZHU_REQUEST,    //星宿抽奖下注
        SHAIZI_YAZHU_RESPONSE,   //星宿抽奖返回

        MALI_REQUEST,
        MALI_RESPONSE,

        /// <summary>
        /// Fixed at 500, so changes to the 200 range above leave it unchanged.
        /// </summary>
        REPROT_GAME_USER_INFO = 500,//上报玩家相关信息

        GET_USER_COMMON_INFO_REQUEST,
        REPORT_USER_COMMON_INFO,
    }
}
