/*
 * Message codes for the race game server. Values run without gaps from 0 to 25, and each request
 * is followed by its response at the next value, such as 8 and 9 for signing up, while report
 * codes stand alone. Codes 0 to 2 match Message_BuYu_Common and Message_DaJiang, but table entry
 * and leave codes sit at 14 to 19 here instead of 5 to 10 in Message_BuYu_Common, so values must
 * be read against this enum, not the others.
 */
namespace Demo.Common.Network
{
    public enum Message_BuYu_Race
    {
        SELECT_GAME_SERVER_RESPONSE = 0,            //选择游戏服务器响应

        LEAVE_GAME_SERVER_REQUEST = 1,              //主动退出游戏服务器请求

        LEAVE_GAME_SERVER_RESPONSE = 2,             //主动退出游戏服务器响应

        GET_RACE_INFO_REQUEST = 3,                  //获取比赛信息的请求

        GET_RACE_INFO_RESPONSE = 4,                 //获取比赛信息的回复

        GET_RACE_REWARD_ARRAY_REQUEST = 5,          //获取比赛奖励列表的请求

        GET_RACE_REWARD_ARRAY_RESPONSE = 6,         //获取比赛奖励列表的回复

        REPORT_CUR_RACE_PEOPLE_NUM = 7,             //定时报当前比赛的人数

        SIGNUP_RACE_REQUEST = 8,                    //报名比赛请求

        SIGNUP_RACE_RESPONSE = 9,                   //报名比赛的回复

        QUIT_RACE_REQUEST = 10,                     //退出比赛请求

        QUIT_RACE_RESPONSE = 11,                    //退出比赛的回复

        /// <summary>
        /// The start and end reports have no matching request code.
        /// </summary>
        REPORT_USER_RACE_START = 12,                //通知前端玩家开始比赛(发奖励)

        REPORT_USER_RACE_END = 13,                  //通知前端比赛结束(发奖励)

        ENTER_GAME_TABLE_REQUEST = 14,              //主动进入游戏桌子(快速游戏)请求

        ENTER_GAME_TABLE_RESPONSE = 15,             //主动进入游戏桌子(快速游戏)响应

        REPORT_USER_ENTER_TABLE = 16,               //通知桌子内用户进入桌子

        LEAVE_GAME_TABLE_REQUEST = 17,              //主动离开桌子请求

        LEAVE_GAME_TABLE_RESPONSE = 18,             //主动离开桌子响应

        REPORT_USER_LEAVE_TABLE = 19,               //通知桌子内玩家离开桌子

        GET_RACE_LEAVE_TIME_REQUEST = 20,           //获取比赛离开时间

        GET_RACE_LEAVE_TIME_RESPONSE = 21,          //获取比赛离开时间的回复

        GET_RACE_RANK_ARRAY_REQUEST = 22,           //获取排行榜内容请求

        GET_RACE_RANK_ARRAY_RESPONSE = 23,          //获取排行榜内容的回复

        REPORT_RACE_RESULT = 24,                    //上报比赛成绩(每次比赛结束调用一次)

        REPORT_USER_INFO = 25,                      //玩家信息变化
        
    }
}
