/*
 * Switch identifiers counting up from ActivtyStates = 1 with no gaps.
 */
using SOLMEREN.Login;
using SOLMEREN.UserInfo;

using UnityEngine;
using UnityEngine.UI;
namespace SOLMEREN.UserInfo
{
    public enum SwitchType
    {
        ActivtyStates = 1,
        FcmStates,
        RealNameStates,
        IsBindingStates,
        WorldChatStates,
        LoginStates,
        PaymentStates,
        ShareStates,
        ChargeStates,
        SengWithBinding,
        SmallGame, //小游戏总开关
        MonthSignIn, //月签到开关
        GoldIn,
        ZuanShiIn,
        MultipleIn,
        ShakeBuyState,
        NewPataActivity,

        /// <summary>
        /// Blank lines do not affect numbering, so ShareWx is 18 and CpsShiMingRenZheng is 21.
        /// </summary>
        ShareWx,
        FriendlyMatch,
        Ranking,
        CpsShiMingRenZheng,

    }
}
