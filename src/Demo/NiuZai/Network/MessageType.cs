namespace Demo.NiuZai.Network
{
    public enum MessageType
    {
        /// <summary>
        /// Implicit numbering from 0, so reordering these members changes the message numbers sent
        /// on the wire.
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
        REPORT_GAME_ALL_USERS_ARRAY=200,
        REPORT_ENTER_GAME_USER,//上报该游戏服务器的人员进入与离开
        REPORT_CANNON_TYPE_ARRAY,//上报炮台的类型
        TIME_CHECK_REQUEST,      //游戏中的时间校准
        TIME_CHECK_RESPONSE,     //游戏中的时间校准
        REPORT_NEED_TIME_CHECK,  //通知前端 需要进行一次对时
        REPORT_SEND_POKER_FIRST,    //牌 发牌的通知
        REPORT_STRAT_BET,           //通知玩家无下注时间了
        REPROT_COUNT_RESULT, //结算结果

        BET_REQUEST,//下注请求
        BET_RESPONSE,//下注反馈

        GET_ALL_BET_GOLD_ARRAY_REQUEST,//获取各个区域的下注信息
        GET_ALL_BET_GOLD_ARRAY_RESPONSE,//返回各个区域的下注信息

        GET_GAME_PEOPLE_COUNT_REQUEST, //获取游戏人数
        GET_GAME_PEOPLE_COUNT_RESPONSE, 

        GET_GAME_RECORD_REQUEST, //返回游戏记录
        GET_GAME_RECORD_RESPONSE,  

        /// <summary>
        /// The explicit 500 keeps these values fixed however the 200 range grows.
        /// </summary>
        REPROT_GAME_USER_INFO = 500,//上报玩家相关信息

        GET_USER_COMMON_INFO_REQUEST,
        REPORT_USER_COMMON_INFO,
        send_all_card,
    }
}
