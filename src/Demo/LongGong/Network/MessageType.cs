namespace Demo.LongGong.Network
{
    public enum MessageType
    {
        /// <summary>
        /// The first member is 0 and the ones after it count up implicitly, so their order sets
        /// their wire numbers.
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

        //新添加消息定义
        SELECT_USER_TABLE_ALLUSERS_ARRAY = 110,//请求服务器端的桌子上所有玩家的个人信息
        SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE,//回应桌子上所有玩家的个人信息
        GM_KICK_ENTER_GAME_REQUEST,//服务器强迫玩家走
        GM_KICK_ENTER_GAME_RESPONSE,

        /// <summary>
        /// The range restarts at 200, and each member after it counts up from here in order.
        /// </summary>
        REPORT_GAME_ALL_USERS_ARRAY = 200,//上报所有在线玩家列表
        REPORT_ENTER_GAME_USER,//上报该游戏服务器的人员进入与离开
        REPORT_SKILL_PRICE,      //上报技能的价格
        TIME_CHECK_REQUEST,      //游戏中的时间校准
        TIME_CHECK_RESPONSE,     //游戏中的时间校准
        REPORT_NEED_TIME_CHECK,  //通知前端 需要进行一次对时

        USE_DAODAN_REQUEST,     //道具购买道弹请求
        USE_DAODAN_RESPONSE,    //道具购买道弹的响应
        REPORT_USER_USE_DAODAN, //玩家购买导弹通知

        USE_SKILL_REQUEST,		//使用道具请求
        USE_SKILL_RESPONSE,		//使用道具响应
        REPORT_USER_USE_ITEM,	//玩家使用道具


        /// <summary>
        /// The range restarts at 500, so adding members above this one does not renumber it.
        /// </summary>
        REPROT_GAME_USER_INFO = 500,//上报玩家相关信息
        GET_USER_COMMON_INFO_REQUEST,
        REPORT_USER_COMMON_INFO,
        USER_ASSET_CHANGE_NOTIFY,
    }
}
