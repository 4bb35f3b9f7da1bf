namespace Demo.Common.Network
{
    /// <summary>
    /// These numbers are the message codes on the wire; renumbering an entry breaks communication
    /// with servers that use the old code.
    /// </summary>
    public enum Message_BuYu_Common
    {
        SELECT_GAME_SERVER_RESPONSE = 0,    //选择游戏服务器响应

        LEAVE_GAME_SERVER_REQUEST = 1,      //主动退出游戏服务器请求

        LEAVE_GAME_SERVER_RESPONSE = 2,     //主动退出游戏服务器响应

        GET_TABLE_INFO_ARRAY_REQUEST = 3,   //获取所有桌子状态

        GET_TABLE_INFO_ARRAY_RESPONSE = 4,  //获取所有桌子状态回复

        ENTER_GAME_TABLE_REQUEST = 5,       //主动进入游戏桌子(快速游戏)请求

        ENTER_GAME_TABLE_RESPONSE = 6,      //主动进入游戏桌子(快速游戏)响应

        REPORT_USER_ENTER_TABLE = 7,        //通知桌子内用户进入桌子

        LEAVE_GAME_TABLE_REQUEST = 8,       //主动离开桌子请求

        LEAVE_GAME_TABLE_RESPONSE = 9,      //主动离开桌子响应

        REPORT_USER_LEAVE_TABLE = 10,        //通知桌子内玩家离开桌子

        REPORT_USER_INFO = 11,               //玩家信息变化

        GET_TABLE_LOCK_STATE_ARRAY_REQUEST = 12, //获取桌子锁定状态列表请求

        GET_TABLE_LOCK_STATE_ARRAY_RESPONSE = 13, //	获取桌子锁定状态列表响应

        REPORT_TABLE_LOCK_STATE_ARRAY = 14,         //通知前端桌子锁定状态列表

        SEND_TABLE_START_LOCK_REQUEST = 15,         //玩家请求开守擂

        SEND_TABLE_START_LOCK_RESPONSE = 16,        //玩家请求开守擂 响应

        /// <summary>
        /// The server must check the table state, since a table of a different kind can be entered
        /// without a password.
        /// </summary>
        CREATE_TABLE_PASSWORD_REQUEST = 17,         //玩家请求设置桌子密码 请求 不是这种桌子不用密码就可以进入（需要检测桌子状态）

        CREATE_TABLE_PASSWORD_RESPONSE = 18,        //玩家请求设置桌子密码 响应

        /// <summary>
        /// Sent only before entering a table, after checking whether the table has a password.
        /// </summary>
        ENTER_GAME_TABLE_WITH_PASS_REQUEST = 19,    //玩家请求进入带密码的桌子（需要检测桌子是否带密码，仅在进入桌子前会发送该内容）

        ENTER_GAME_TABLE_WITH_PASS_RESPONSE = 20,   //玩家请求进入带密码的桌子 响应

        REPORT_USER_ENTER_WITH_PASS_TABLE = 21,     //通知桌子内用户进入桌子 密码桌子的通知

        //--------------- GM ---------------
        SELECT_USER_TABLE_ALLUSERS_ARRAY = 110,	//获取所有游戏桌子信息信息请求
        /// <summary>
        /// Replies with every player at tables in five states.
        /// </summary>
        SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE = 111,//获取所有游戏桌子信息信息回复（返回五个状态桌子中所有玩家）

        GM_KICK_ENTER_GAME_REQUEST = 112,       //踢玩家请求
        GM_KICK_ENTER_GAME_RESPONSE = 113,      //踢玩家回复

    }
}
