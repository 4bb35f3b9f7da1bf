/*
 * Declares a handler type for received bytes plus a length, and numbered UI control identifiers.
 */
using Demo.Buyu.View;
using Demo.Common;
using UnityEngine;

using SOLMEREN;

namespace Demo.Buyu.Controller
{
    public delegate void ProcFunction(byte[] recv, int length);
}
namespace Demo.Buyu.View
{
    /// <summary>
    /// Unassigned members count on by one from MENU_MAIN = 0, so WINDOW_LOGIN is 1 and
    /// TIPS_GAME_STATUS is 11.
    /// </summary>
    public enum ControlID
    {
        MENU_MAIN = 0,
        WINDOW_LOGIN,
        WINDOW_SELECT_ROOM,
        TIPS_MAIN,
        WINDOW_SELECT_DESK,
        BOX_ANIMATION,
        WINDOW_PLAYER_LIST,
        WINDOW_YAZHU,
        WINDOW_RES,
        BUTTONS_STARTGAME,
        AREA_XUANPAI,
        TIPS_GAME_STATUS,
    };
}
