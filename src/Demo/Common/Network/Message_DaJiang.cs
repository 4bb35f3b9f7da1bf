/*
 * Message codes for the DaJiang game server. Values 0 to 9 cover server and table flow, with each
 * request followed by its response. The GM codes jump to 110 to 113, matching
 * Message_BuYu_Common's GM block in both names and values, while the table codes 3 to 8 differ
 * from both other enums.
 */
namespace Demo.Common.Network
{
    public enum Message_DaJiang
    {
        SELECT_GAME_SERVER_RESPONSE = 0,            //选择游戏服务器响应

        LEAVE_GAME_SERVER_REQUEST = 1,              //主动退出游戏服务器请求

        LEAVE_GAME_SERVER_RESPONSE = 2,             //主动退出游戏服务器响应

        ENTER_GAME_TABLE_REQUEST = 3,               //主动进入游戏桌子请求

        ENTER_GAME_TABLE_RESPONSE = 4,              //主动进入游戏桌子响应

        REPORT_USER_ENTER_TABLE = 5,                //通知桌子内用户进入桌子

        LEAVE_GAME_TABLE_REQUEST = 6,               //主动离开桌子请求

        LEAVE_GAME_TABLE_RESPONSE = 7,              //主动离开桌子响应

        REPORT_USER_LEAVE_TABLE = 8,                //通知桌子内玩家离开桌子

        REPORT_USER_INFO = 9,                       //玩家信息变化

        //--------------- GM ---------------
        SELECT_USER_TABLE_ALLUSERS_ARRAY = 110,     //获取所有游戏桌子信息请求
        SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE = 111, //获取所有游戏桌子信息回复

        GM_KICK_ENTER_GAME_REQUEST = 112,           //踢玩家请求
        GM_KICK_ENTER_GAME_RESPONSE = 113,          //踢玩家回复
    }
}
