/*
 * Packet handlers for common commands, each a ProcAbs subclass whose Handle receives a NetPackage.
 * The handlers that do work either raise a static callback, or decode the package content with
 * NetUtil.BytesToStruct and store the result in a public static field. The newest reply therefore
 * replaces the previous value, and the value stays readable from anywhere. The remaining classes
 * override nothing and inherit the empty ProcAbs.Handle. ChargePopupConfig is the only payload
 * struct declared here.
 */
using System.Runtime.InteropServices;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class GameServerClose : ProcAbs
    {
        public delegate void OnBackDelegate();
        /// <summary>
        /// Public static delegate field. Assigning with = replaces every earlier subscriber, while
        /// += chains them; while it is null the packet has no effect.
        /// </summary>
        public static OnBackDelegate OnGameServerCloseCallback;

        /// <summary>
        /// np is never read; only the call itself matters.
        /// </summary>
        public override void Handle(NetPackage np)
        {
            // The check is needed because invoking a null delegate throws NullReferenceException.
            if (OnGameServerCloseCallback != null)
            {
                OnGameServerCloseCallback();
            }
        }
    }

    public class LoginSuccess : ProcAbs
    {
        /// <summary>
        /// Set to true by a login-success packet; nothing in this file sets it back to false.
        /// </summary>
        public static bool LoginAtLastTime = false;

        public override void Handle(NetPackage np)
        {
            // The package content is not read; the call alone sets the flag.
            LoginAtLastTime = true;
        }
    }

    public class Handle_CMD_SYSTIME_GET_REP : ProcAbs
    {
        /// <summary>
        /// Holds the last time value received and stays 0 until the first reply.
        /// </summary>
        public static long SYSTIME;

        public override void Handle(NetPackage np)
        {
            // The content is decoded as a long and overwrites SYSTIME without any comparison to
            // the earlier value.
            SYSTIME = NetUtil.BytesToStruct<long>(np.GetContent());
        }
    }

    /// <summary>
    /// popupStatus marshals as a 4-byte bool, so popupWeixin starts at offset 4 and holds at most
    /// 29 characters. The struct is 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ChargePopupConfig
    {
        public bool popupStatus;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string popupWeixin;
    }

    public class Handle_CMD_CHARGEPOPUP_STATUS_REP : ProcAbs
    {
        /// <summary>
        /// Until a reply is handled, this is the default struct: popupStatus false and popupWeixin
        /// null.
        /// </summary>
        public static ChargePopupConfig chargePopupConfig;

        public override void Handle(NetPackage np)
        {
            // Both fields are replaced together by assigning the whole decoded struct.
            chargePopupConfig = NetUtil.BytesToStruct<ChargePopupConfig>(np.GetContent());
        }
    }

    public class Handle_CMD_YY_SPECIALICON_STATUS_REP : ProcAbs
    {
        public static bool status;

        public override void Handle(NetPackage np)
        {
            // Only an int equal to 1 yields true; 0, 2 or any other value yields false.
            status = NetUtil.BytesToStruct<int>(np.GetContent()) == 1;
        }
    }

    public class Handle_CMD_GETPAYTYPE_REP : ProcAbs
    {
        public static int AndroidPayVipLevel;

        public override void Handle(NetPackage np)
        {
            // Stored as the raw int with no range check; it stays 0 until a reply is handled.
            AndroidPayVipLevel = NetUtil.BytesToStruct<int>(np.GetContent());
        }
    }

    public class Handle_CMD_GET_USERACTION_REP : ProcAbs
    {
        /// <summary>
        /// Keeps the raw int received rather than turning it into a bool.
        /// </summary>
        public static int isQ;

        public override void Handle(NetPackage np)
        {
            isQ = NetUtil.BytesToStruct<int>(np.GetContent());
        }
    }

    /// <summary>
    /// This class and every class below override nothing, so Handle on them returns without reading
    /// the package.
    /// </summary>
    public class ContinueBefore : ProcAbs { }
    public class GameList : ProcAbs { }
    public class GameServerNotExsit : ProcAbs { }
    public class GetGameServerTypeList : ProcAbs { }
    public class Handle_CMD_ACTIVITY_REWARD_TICKET_REP : ProcAbs { }
    public class Handle_CMD_ASSETBUNDLEVERSIONINFO_REP : ProcAbs { }
    public class Handle_CMD_BANK_GETINFO_REP : ProcAbs { }
    public class Handle_CMD_BINDPHONE_STATUS_REP : ProcAbs { }
    public class Handle_CMD_BUTTONS_OFF_REP : ProcAbs { }
    public class Handle_CMD_BUY_CANNONMULTIPLE_REP : ProcAbs { }
    public class Handle_CMD_BUY_NOLIMITCANNON_REP : ProcAbs { }
    public class Handle_CMD_CDKEY_REP : ProcAbs { }
    public class Handle_CMD_CLIENT_REPORT_CANNONSKIN : ProcAbs { }
    public class Handle_CMD_CPSSENDITEM_REP : ProcAbs { }
    public class Handle_CMD_DAILYBUY_STATUS_REP : ProcAbs { }
    public class Handle_CMD_DAILYTASK_COMPLETE : ProcAbs { }
    public class Handle_CMD_DAILYTASK_GETREWARD_REP : ProcAbs { }
    public class Handle_CMD_DAILYTASK_HUOYUE_GETREWARD_REP : ProcAbs { }
    public class Handle_CMD_DAILYTASK_HUOYUE_LIST_REP : ProcAbs { }
    public class Handle_CMD_DAILYTASK_LIST_REP : ProcAbs { }
    public class Handle_CMD_DAILY_TEHUI_STATUS_REP : ProcAbs { }
    public class Handle_CMD_DEP_GOLD_BY_RMB_REP : ProcAbs { }
    public class Handle_CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP : ProcAbs { }
    public class Handle_CMD_DUOBAO_BAIJIN_START_REP : ProcAbs { }
    public class Handle_CMD_DUOBAO_PRIZECONFIG_REP : ProcAbs { }
    public class Handle_CMD_DUOBAO_RANK_REP : ProcAbs { }
    public class Handle_CMD_DUOBAO_RESETPOOL_REP : ProcAbs { }
    public class Handle_CMD_DUOBAO_START_REP : ProcAbs { }
    public class Handle_CMD_FANGCHENMI_NOTE : ProcAbs { }
    public class Handle_CMD_FIRSTCHARGE_7DAYS_GETREWARD_REP : ProcAbs { }
    public class Handle_CMD_FIRSTCHARGE_7DAYS_USERINFO_REP : ProcAbs { }
    public class Handle_CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE : ProcAbs { }
    public class Handle_CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE_REP : ProcAbs { }
    public class Handle_CMD_FIRSTCHARGE_GETREWARD_REP : ProcAbs { }
    public class Handle_CMD_FIRSTCHARGE_NEXT_REP : ProcAbs { }
    public class Handle_CMD_GAME_COMMON_CONFIG_REP : ProcAbs { }
    public class Handle_CMD_GAME_LIFEGOLD_REP : ProcAbs { }
    public class Handle_CMD_GET_BAGITEM_REP : ProcAbs { }
    public class Handle_CMD_GET_FIRSTCHARGE_LIST_REP : ProcAbs { }
    public class Handle_CMD_GET_USERMULTIPLE_REP : ProcAbs { }
    public class Handle_CMD_GM_GOT_SERVERID_REP : ProcAbs { }
    public class Handle_CMD_GOT_GAMES_ONLINENUM_REP : ProcAbs { }
    public class Handle_CMD_GOT_NOW_GS_STATE_REP : ProcAbs { }
    public class Handle_CMD_GROUPBUY_ACTIVITY_REP : ProcAbs { }
    public class Handle_CMD_GROUPBUY_CONFIG_LIST_RESPONSE : ProcAbs { }
    public class Handle_CMD_GROUPBUY_GET_BUY_INFO_RESPONSE : ProcAbs { }
    public class Handle_CMD_GROUPBUY_REWARD_RESPONSE : ProcAbs { }
    public class Handle_CMD_INVITE_ACTIVE_REP : ProcAbs { }
    public class Handle_CMD_ITEM_HECHENG_REP : ProcAbs { }
    public class Handle_CMD_ITEM_USE_REP : ProcAbs { }
    public class Handle_CMD_LAST_RANK_INFOS_REP : ProcAbs { }
    public class Handle_CMD_LONGGONG_CONGIF : ProcAbs { }
    public class Handle_CMD_LONGJING_REMIAN_REP : ProcAbs { }
    public class Handle_CMD_LONGJING_TO_DAODAN_REP : ProcAbs { }
    public class Handle_CMD_MALL_BUY_REP : ProcAbs { }
    public class Handle_CMD_MALL_CPSFORBID_REP : ProcAbs { }
    public class Handle_CMD_MONTHCARD_GETREWARD_REP : ProcAbs { }
    public class Handle_CMD_MONTHCARD_STATUS_REP : ProcAbs { }
    /// <summary>
    /// The multiple-related classes here are empty in the same way, so their packages change no
    /// state in this file.
    /// </summary>
    public class Handle_CMD_MULTIPLE_1000UP : ProcAbs { }
    public class Handle_CMD_MULTIPLE_VIPUP : ProcAbs { }
    public class Handle_CMD_MULTIPLE_XXXXUP : ProcAbs { }
    public class Handle_CMD_NEWPLAYERTASK_GETNEXT_REP : ProcAbs { }
    public class Handle_CMD_NEWPLAYERTASK_GETREWARD_REP : ProcAbs { }
    public class Handle_CMD_NOTICE : ProcAbs { }
    public class Handle_CMD_REWARD_GAMETIME_GET_REP : ProcAbs { }
    public class Handle_CMD_REWARD_TIMEREWARD_GET_REP : ProcAbs { }
    public class Handle_CMD_SHARE_STATUS_REP : ProcAbs { }
    public class Handle_CMD_SIGNUP_CONFIG_REP : ProcAbs { }
    public class Handle_CMD_SIGNUP_MONTHCONFIG_REP : ProcAbs { }
    public class Handle_CMD_SIGNUP_USERDETAIL_REP : ProcAbs { }
    public class Handle_CMD_SIGNUP_USERSIGNUP_REP : ProcAbs { }
    public class Handle_CMD_SIGNUP_USERSIGN_REP : ProcAbs { }
    public class Handle_CMD_SYNCANNON_REP : ProcAbs { }
    public class Handle_CMD_TASK_7DAYS_CONFIG_REP : ProcAbs { }
    public class Handle_CMD_TASK_7DAYS_REWARD_REP : ProcAbs { }
    public class Handle_CMD_TASK_NEWCOMPLETE : ProcAbs { }
    public class Handle_CMD_TASK_REWARD_DAILY_REP : ProcAbs { }
    public class Handle_CMD_TASK_REWARD_FINISHALL_REP : ProcAbs { }
    public class Handle_CMD_TITLE_CONFIG_REP : ProcAbs { }
    public class Handle_CMD_TITLE_GET_NEW : ProcAbs { }
    public class Handle_CMD_TITLE_USERINFO_REP : ProcAbs { }
    public class Handle_CMD_TITLE_USER_CHANGE_REP : ProcAbs { }
    public class Handle_CMD_TITLE_USER_NOW_USE_REP : ProcAbs { }
    public class Handle_CMD_UPGRADECANNON_REP : ProcAbs { }
    public class Handle_CMD_USEROTHERINFO_GET_REP : ProcAbs { }
    public class Handle_CMD_WORLDBOSS_INFO_REP : ProcAbs { }
    public class Handle_CMD_XIAOYOUXI_STATUS_REP : ProcAbs { }
    public class Handle_CMD_XINGYUNFUDAI_REMAINTIME_REP : ProcAbs { }
    public class Handle_CMD_XIUXIU_NEXTTIME_REP : ProcAbs { }
    public class Handle_CMD_YY_LOGIN_REWARD_REP : ProcAbs { }
    public class Handle_CMD_YY_MULTIPLE_REWARD_REP : ProcAbs { }
    public class Handle_CMD_YY_NEWPLAYER_REWARD_REP : ProcAbs { }
    public class Handle_CMD_YY_REWARD_CONFIG_REP : ProcAbs { }
    public class Handle_CMD_YY_USERINFO_REP : ProcAbs { }
    public class Handle_CMD_YY_YYLEVEL_REWARD_REP : ProcAbs { }
    public class Handle_CMD_apple_receipt2_REP : ProcAbs { }
    /// <summary>
    /// Handle_ErrorMessage and the following handlers are also empty, so an error package passed to
    /// it has no effect here.
    /// </summary>
    public class Handle_ErrorMessage : ProcAbs { }
    public class Handle_GiveMoney : ProcAbs { }
    public class Handle_GotSystemNews : ProcAbs { }
    public class Handle_LaBaMsg : ProcAbs { }
    public class Handle_REPORT_GROUPBUY_GET_BUY_INFO : ProcAbs { }
    public class Handle_ShopSingleThings : ProcAbs { }
    public class Handle_SingleBagInfo : ProcAbs { }
    public class Handle_UpdateNick : ProcAbs { }
    public class Handle_UpdateNick2 : ProcAbs { }
    public class Handle_YuanbaoShopSingleThings : ProcAbs { }
    /// <summary>
    /// KickUser, LoginFailue and the login reply classes do nothing on Handle; any reaction to
    /// these packets must come from code outside these classes.
    /// </summary>
    public class KickUser : ProcAbs { }
    public class LoginFailue : ProcAbs { }
    public class LoginTask : ProcAbs { }
    public class ProcUserInfoResponse : ProcAbs { }
    public class Proc_CMD_LOGIN_CLOSE_REP : ProcAbs { }
    public class Proc_CMD_LOGIN_NEEDVERIFY_REP : ProcAbs { }
    public class Proc_CMD_LOGIN_OPEN_REP : ProcAbs { }
    public class Proc_CMD_LOGIN_WITH_VERIFY_REP : ProcAbs { }
    public class Proc_CMD_SCORE_GOTINFO_REP : ProcAbs { }
    public class Proc_CMD_TASK_31DAY_BUQIANDAO_REP : ProcAbs { }
    public class Proc_CMD_TASK_31DAY_QIANDAO_GETINFO_REP : ProcAbs { }
    public class Proc_CMD_TASK_31DAY_QIANDAO_REP : ProcAbs { }
    public class Proc_CMD_TASK_7DAY_QIANDAO_GETINFO_REP : ProcAbs { }
    public class Proc_CMD_TASK_7DAY_QIANDAO_REP : ProcAbs { }
    /// <summary>
    /// RegisterResponse and SelectGameServerSuccess are empty as well and leave every static field
    /// above untouched.
    /// </summary>
    public class RegisterResponse : ProcAbs { }
    public class SelectGameServerSuccess : ProcAbs { }
}
