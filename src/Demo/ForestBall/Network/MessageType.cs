/*
 * Numbers the messages of the ForestBall protocol in three enums. Explicit values break each
 * sequence, and later members count up from the last explicit one.
 */
namespace Demo.ForestBall.Network
{
    public enum MessageType
    {
        ENTER_GAME_TABLE_REQUEST = 5,
        LEAVE_GAME_TABLE_REQUEST = 8,
        GET_XYX_USER_INFO_REQUEST = 12,
        GET_INIT_GAMEDATE_REQ = 200,
        /// <summary>
        /// Counts on from GET_INIT_GAMEDATE_REQ = 200, so BET_REQUEST through
        /// GET_GAME_RECORD_REQUEST are 201 to 204.
        /// </summary>
        BET_REQUEST,
        GET_ALL_BET_GOLD_ARRAY_REQUEST,
        GET_GAME_PEOPLE_COUNT_REQUEST,
        GET_GAME_RECORD_REQUEST
    }

    public enum SmallGameClientCmd
    {
        CMD_RPT_ENTER = 0,
        CMD_RPT_CLIENT_EXIT = 2,
        CMD_RPT_ENTER_GAME_TABLE = 6,
        CMD_RPT_LEAVE_GAME = 9,
        CMD_RPT_USER_INFO = 11,
        CMD_RPT_XYX_USER_INFO = 13,
        CMD_RPT_REPORT_XYX_USER_INFO = 14,
        CMD_RPT_RECOVER_GAME_SCENE = 15
    }

    public enum SLWHServerCmd
    {
        CMD_RPT_INIT_GAMEDATA = 200,
        /// <summary>
        /// CMD_RPT_START_BET through CMD_RPT_GET_GAME_RECORD are 201 to 207. Request and report
        /// numbers therefore do not line up: the bet gold array request is 202, its report 205.
        /// </summary>
        CMD_RPT_START_BET,
        CMD_RPT_SEND_RESULT,
        CMD_RPT_COUNT_RESULT,
        CMD_RPT_RESPONSE_BET,
        CMD_RPT_GET_ALL_BET_GOLD_ARRAY,
        CMD_RPT_GET_GAME_PEOPLE_COUNT,
        CMD_RPT_GET_GAME_RECORD
    }
}
