/*
 * Turns an incoming network package into the object that will process it. The one static method
 * reads the package's first-level command, casts it to Message_First_CMD, and picks a ProcAbs
 * subclass through one large switch, building a new instance on every call. A few commands get no
 * processor at all, and a few share one processor class. Any value without its own case goes to
 * the game-specific processor when it equals the current game's id; otherwise it is logged and
 * dropped. No state is kept between calls, so the caller gets either a fresh processor or null and
 * must check for null before using the result.
 */
using Demo.Lib;
using Demo.Common.Controller;
using SOLMEREN.Lib;
using Demo.Common.Model;

#region Protobuff部分
namespace Demo.Common.Network
{
    /// <summary>
    /// Holds only the static lookup below and no fields, so it never needs an instance and separate
    /// calls share nothing through it.
    /// </summary>
    public class Factory
    {
        /// <summary>
        /// Chooses a handler from the first-level command of pkg alone; the second-level command is
        /// read only for the error log, and this method never branches on it. Returns a new ProcAbs
        /// for a command that has a case, null for the three commands whose cases only break, and
        /// null for unknown values. Nothing is called on the returned object, so the package itself
        /// is not processed here. Example: a package whose command is CMD_LOGIN_SUCCESSFUL yields a
        /// new LoginSuccess, and a second such package yields a second, separate LoginSuccess.
        /// </summary>
        public static ProcAbs GetProcObjectByCmd(NetPackage pkg)
        {
            // Starts as null so that every path that assigns nothing ends up returning null with
            // no extra code: the empty cases and the unknown-command branch.
            ProcAbs procObj = null;
            // An enum cast does not limit the value to named members, so a command number with no
            // case still reaches the switch and falls into default instead of failing here. If pkg
            // is null, this call throws before any case is tried.
            Message_First_CMD rootCmd = (Message_First_CMD)pkg.GetCmd();
            // 服务器CMD协议解析
            switch (rootCmd)
            {
                // Each label is a distinct Message_First_CMD constant, and C# rejects two labels
                // with the same constant value, so one command can never map to two handlers. The
                // order of the cases does not affect the result. A new handler is built for every
                // package, so handler fields start fresh each time.
                case Message_First_CMD.CMD_DEP_GOLD_BY_RMB_REP:
                    procObj = new Handle_CMD_DEP_GOLD_BY_RMB_REP();
                    break;
                // This case and the next two assign nothing and break with procObj still null. The
                // caller gets null just as for an unknown command, but without the error log, so
                // whatever consumes the result has to treat null as nothing to run.
                case Message_First_CMD.CMD_DISCONNECT:
                    break;
                case Message_First_CMD.CMD_STR:
                    break;
                case Message_First_CMD.CMD_KEEP_ONLINE:
                    break;
                case Message_First_CMD.CMD_REG_USER_Rep:
                    procObj = new RegisterResponse();
                    break;
                case Message_First_CMD.CMD_LOGIN_SUCCESSFUL:
                    procObj = new LoginSuccess();
                    break;
                case Message_First_CMD.CMD_USER_KICKUSER_OFFLINEREP:
                    procObj = new KickUser();
                    break;
                // The two stacked labels share one body, so both CMD_LOGIN_ERROR and
                // CMD_USE_ALREADY_LOGIN produce a LoginFailue; any change to that class affects
                // both replies.
                case Message_First_CMD.CMD_LOGIN_ERROR:
                case Message_First_CMD.CMD_USE_ALREADY_LOGIN:
                    procObj = new LoginFailue();
                    break;
                case Message_First_CMD.CMD_GET_SELF_INFO_REP://拉取用户信息
                    procObj = new ProcUserInfoResponse();
                    break;
                // The class name does not follow the command name here (CMD_USER_FINISH_TASK
                // creates LoginTask), so searching by command name will not find this handler.
                case Message_First_CMD.CMD_USER_FINISH_TASK:
                     procObj = new LoginTask();
                    break;
                // The check-in handlers from here through CMD_LOGIN_CLOSE_REP use a Proc_ prefix
                // instead of Handle_. The prefix differs, but each one is still a ProcAbs created
                // the same way and returned unchanged.
                case Message_First_CMD.CMD_TASK_7DAY_QIANDAO_GETINFO_REP:
                    procObj = new Proc_CMD_TASK_7DAY_QIANDAO_GETINFO_REP();
                    break;
                case Message_First_CMD.CMD_TASK_7DAY_QIANDAO_REP:
                    procObj = new Proc_CMD_TASK_7DAY_QIANDAO_REP();
                    break;
                case Message_First_CMD.CMD_TASK_31DAY_QIANDAO_GETINFO_REP:
                    procObj = new Proc_CMD_TASK_31DAY_QIANDAO_GETINFO_REP();
                    break;
                case Message_First_CMD.CMD_TASK_31DAY_BUQIANDAO_REP:
                    procObj = new Proc_CMD_TASK_31DAY_BUQIANDAO_REP();
                    break;
                case Message_First_CMD.CMD_TASK_31DAY_QIANDAO_REP:
                    procObj = new Proc_CMD_TASK_31DAY_QIANDAO_REP();
                    break;
                case Message_First_CMD.CMD_SCORE_GOTINFO_REP:
                    procObj = new Proc_CMD_SCORE_GOTINFO_REP();
                    break;

                // The NEEDVERIFY and WITH_VERIFY replies are separate command values with separate
                // classes, so which one runs is fixed by the command the server sends, not by
                // anything read from the package body here.
                case Message_First_CMD.CMD_LOGIN_NEEDVERIFY_REP:
                    procObj = new Proc_CMD_LOGIN_NEEDVERIFY_REP();
                    break;
                case Message_First_CMD.CMD_LOGIN_WITH_VERIFY_REP:
                    procObj = new Proc_CMD_LOGIN_WITH_VERIFY_REP();
                    break;

                // OPEN and CLOSE arrive as two distinct commands, each with its own handler, so
                // the choice between them happens entirely in this switch.
                case Message_First_CMD.CMD_LOGIN_OPEN_REP:
                    procObj = new Proc_CMD_LOGIN_OPEN_REP();
                    break;
                case Message_First_CMD.CMD_LOGIN_CLOSE_REP:
                    procObj = new Proc_CMD_LOGIN_CLOSE_REP();
                    break;
                
                case Message_First_CMD.CMD_USER_GOT_ALLGAMELIST://获取服务器列表
                    procObj = new GameList();
                    break;
                // Two different commands, CMD_USER_IS_GOON_BEFORE_GAME and the reconnect reply
                // below, both create a ContinueBefore, written as separate cases rather than
                // stacked labels. The outcome is identical (one new ContinueBefore per package),
                // so that class receives both kinds of reply.
                case Message_First_CMD.CMD_USER_IS_GOON_BEFORE_GAME:
                    procObj = new ContinueBefore();
                    break;
                case Message_First_CMD.CMD_USER_RECONNET_RES:
                    procObj = new ContinueBefore();
                    break;
                case Message_First_CMD.CMD_GAMESERVER_CLOSE:
                    procObj = new GameServerClose();
                    break;
                case Message_First_CMD.CMD_GET_GAME_TYPE_SERVER_LIST_REP:
                    procObj = new GetGameServerTypeList();
                    break;
                // Success and failure of the game-type selection are two separate command values,
                // TRUE to SelectGameServerSuccess and FALSE to GameServerNotExsit, so the outcome
                // is decided by the command number and not by the body.
                case Message_First_CMD.CMD_USER_SELECTGAMETYPE_REP_TRUE:
                    procObj = new SelectGameServerSuccess();
                    break;
                case Message_First_CMD.CMD_USER_SELECTGAMETYPE_REP_FALSE:
                    procObj = new GameServerNotExsit();
                    break;
                // The plain shop and the yuanbao shop have parallel commands for single items and
                // for buying, each pair mapped to its own class; editing one shop's handler leaves
                // the other's untouched.
                case Message_First_CMD.CMD_SHOP_SINGLE_THINGS_REP:
                    procObj = new Handle_ShopSingleThings();
                    break;
                case Message_First_CMD.CMD_YUANBAO_SHOP_SINGLE_THINGS_REP:
                    procObj = new Handle_YuanbaoShopSingleThings();
                    break;
                case Message_First_CMD.CMD_BAG_THINGINFO_REP:
                    procObj = new Handle_SingleBagInfo();
                    break;
                case Message_First_CMD.CMD_NEWS_SYSTEM:
                    procObj = new Handle_GotSystemNews();
                    break;
                case Message_First_CMD.CMD_MSG_LABA:
                    procObj = new Handle_LaBaMsg();
                    break;
                case Message_First_CMD.CMD_GIVE_MONEY_REP:
                    procObj = new Handle_GiveMoney();
                    break;
                case Message_First_CMD.CMD_ERR_MSGBOX:
                    procObj = new Handle_ErrorMessage();
                    break;
                case Message_First_CMD.CMD_SHOP_BUY_REP:
                    procObj = new Handle_ShopBuy();
                    break;
                case Message_First_CMD.CMD_YUANBAO_SHOP_BUY_REP:
                    procObj = new Handle_YuanbaoShopBuy();
                    break;
                case Message_First_CMD.CMD_SERVER_CONFIG:
                    procObj = new Handle_ServerConfig();
                    break;
                // CMD_UPDATE_NICK_REP goes to Handle_UpdateNick2, while CMD_UPDATE_NICK_PSW_REP
                // two cases below goes to Handle_UpdateNick. The class names do not line up with
                // the command names, so check the target class before changing either case.
                case Message_First_CMD.CMD_UPDATE_NICK_REP:
                    procObj = new Handle_UpdateNick2();
                    break;
                case Message_First_CMD.CMD_UPDATE_NICK_PSW_REP:
                    procObj = new Handle_UpdateNick();
                    break;
                case Message_First_CMD.CMD_VIP_GET_REWARD_ONLINE_REP:
                    procObj = new Handle_CMD_VIP_GET_REWARD_ONLINE_REP();
                    break;
                case Message_First_CMD.CMD_VIP_WITHDRAW_REWARD_REP:
                    procObj = new Handle_CMD_VIP_WITHDRAW_REWARD_REP();
                    break;
                case Message_First_CMD.CMD_REWARD_CHILD_GET_REP:
                    procObj = new Handle_CMD_REWARD_CHILD_GET_REP();
                    break;
                case Message_First_CMD.CMD_REWARD_CHILD_WITHDRAW_REP:
                    procObj = new Handle_CMD_REWARD_CHILD_WITHDRAW_REP();
                    break;
                case Message_First_CMD.CMD_ACTIVITY_ZHUANPAN_START_REP:
                    procObj = new Handle_CMD_ACTIVITY_ZHUANPAN_START_REP();
                    break;
                case Message_First_CMD.CMD_ACTIVITY_ZHUANPAN_RESULT_REP:
                    procObj = new Handle_CMD_ACTIVITY_ZHUANPAN_RESULT_REP();
                    break;
                case Message_First_CMD.CMD_ACTIVITY_REWARD_TICKET_REP:
                    procObj = new Handle_CMD_ACTIVITY_REWARD_TICKET_REP();
                    break;
                // CMD_GET_ITEMINFO_NEWEST_REP creates Handle_CMD_GET_ITEMINFO_REP, whose name
                // lacks the NEWEST part; no other case in this switch creates that class.
                case Message_First_CMD.CMD_GET_ITEMINFO_NEWEST_REP:
                    procObj = new Handle_CMD_GET_ITEMINFO_REP();
                    break;
                case Message_First_CMD.CMD_GET_BAGITEM_REP:
                    procObj = new Handle_CMD_GET_BAGITEM_REP();
                    break;
                // The four bank replies (save in, take out, info, log) each map one-to-one to a
                // handler with the same name.
                case Message_First_CMD.CMD_BANK_SAVEIN_REP:
                    procObj = new Handle_CMD_BANK_SAVEIN_REP();
                    break;
                case Message_First_CMD.CMD_BANK_TAKEOUT_REP:
                    procObj = new Handle_CMD_BANK_TAKEOUT_REP();
                    break;
                case Message_First_CMD.CMD_BANK_GETINFO_REP:
                    procObj = new Handle_CMD_BANK_GETINFO_REP();
                    break;
                case Message_First_CMD.CMD_BANK_GETLOG_REP:
                    procObj = new Handle_CMD_BANK_GETLOG_REP();
                    break;
                // From here down to CMD_BUY_CANNONMULTIPLE_REP, each command maps one-to-one to
                // the Handle_ class carrying its own name.
                case Message_First_CMD.CMD_GET_CANNONCONFIG_REP:
                    procObj = new Handle_CMD_GET_CANNONCONFIG_REP();
					break;
				case Message_First_CMD.CMD_GET_USERCANNON_REP:
					procObj = new Handle_CMD_GET_USERCANNON_REP();
					break;
				case Message_First_CMD.CMD_SYNCANNON_REP:
					procObj = new Handle_CMD_SYNCANNON_REP();
					break;
				case Message_First_CMD.CMD_UPGRADECANNON_REP:
					procObj = new Handle_CMD_UPGRADECANNON_REP();
					break;
				case Message_First_CMD.CMD_BUY_NOLIMITCANNON_REP:
					procObj = new Handle_CMD_BUY_NOLIMITCANNON_REP();
					break;
                case Message_First_CMD.CMD_GET_MULTIPLECONFIG_REP:
                    procObj = new Handle_CMD_GET_MULTIPLECONFIG_REP();
					break;
				case Message_First_CMD.CMD_GET_USERMULTIPLE_REP:
					procObj = new Handle_CMD_GET_USERMULTIPLE_REP();
					break;
				case Message_First_CMD.CMD_BUY_CANNONMULTIPLE_REP:
					procObj = new Handle_CMD_BUY_CANNONMULTIPLE_REP();
					break;
                case Message_First_CMD.CMD_GET_CANNONSKIN_CONFIG_REP:
                    procObj = new Handle_CMD_GET_CANNONSKIN_CONFIG_REP();
                    break;
                // This command has no _REP suffix but is dispatched exactly like a reply: any
                // command value with a case here gets its handler, whatever its name looks like.
                case Message_First_CMD.CMD_CLIENT_REPORT_CANNONSKIN:
                    procObj = new Handle_CMD_CLIENT_REPORT_CANNONSKIN();
                    break;
                case Message_First_CMD.CMD_GET_USERACTION_REP:
                    procObj = new Handle_CMD_GET_USERACTION_REP();
                    break;
                // Handle_CMD_LONGGONG_CONGIF drops the _REP of its command. Later cases such as
                // CMD_VIP_DAYFREEGOLD_REP and CMD_VIP_DAILYPRESENTS_REP do the same, so class
                // names cannot be derived mechanically from command names.
                case Message_First_CMD.CMD_LONGGONG_CONGIF_REP:
                    procObj = new Handle_CMD_LONGGONG_CONGIF();
                    break;
                case Message_First_CMD.CMD_GAME_LIFEGOLD_REP:
                    procObj = new Handle_CMD_GAME_LIFEGOLD_REP();
                    break;
                case Message_First_CMD.CMD_FANGCHENMI_NOTE:
                    procObj = new Handle_CMD_FANGCHENMI_NOTE();
                    break;
                case Message_First_CMD.CMD_NOTICE:
					procObj = new Handle_CMD_NOTICE();
					break;
                // CMD_VIP_CONFIG_REP creates Handle_CMD_VIP_DESCRIPTION_REP, another case where
                // the class name differs from the command it serves.
                case Message_First_CMD.CMD_VIP_CONFIG_REP:
                    procObj = new Handle_CMD_VIP_DESCRIPTION_REP();
                    break;
                case Message_First_CMD.CMD_REWARD_GAMETIME_GET_REP://每日计时领取
                    procObj = new Handle_CMD_REWARD_GAMETIME_GET_REP();
                    break;
                case Message_First_CMD.CMD_REWARD_TIMEREWARD_GET_REP://获取限时红包
                    procObj = new Handle_CMD_REWARD_TIMEREWARD_GET_REP();
                    break;
                case Message_First_CMD.CMD_REWARD_TIMECONFIG_GET_REP:
                    procObj = new Handle_CMD_REWARD_TIMECONFIG_GET_REP();
                    break;
                case Message_First_CMD.CMD_EXP_GETCONFIG_REP:
                    procObj = new Handle_CMD_EXP_GETCONFIG_REP();
                    break;
                case Message_First_CMD.CMD_BIND_PHONE_REP:
                    procObj = new Handle_CMD_BIND_PHONE_REP();
                    break;
                // CMD_UPDATE_HEAD_PIC_NICK_REP goes to Handle_UpdateHead, separate from both
                // nickname handlers above.
                case Message_First_CMD.CMD_UPDATE_HEAD_PIC_NICK_REP:
                    procObj = new Handle_UpdateHead();
                    break;
                // CMD_SIGNUP_MONTHCONFIG_REP and CMD_SIGNUP_USERSIGNUP_REP are different values
                // from CMD_SIGNUP_CONFIG_REP, CMD_SIGNUP_USERDETAIL_REP and
                // CMD_SIGNUP_USERSIGN_REP further down, and each has its own class, so a change to
                // one signup handler does not reach the others.
                case Message_First_CMD.CMD_SIGNUP_MONTHCONFIG_REP:
                    procObj = new Handle_CMD_SIGNUP_MONTHCONFIG_REP();
                    break;
                case Message_First_CMD.CMD_SIGNUP_USERSIGNUP_REP:
                    procObj = new Handle_CMD_SIGNUP_USERSIGNUP_REP();
                    break;
                case Message_First_CMD.CMD_SYSTIME_GET_REP:
                    procObj = new Handle_CMD_SYSTIME_GET_REP();
                    break;
                // The mail handlers carry a Common.MailBox prefix rather than coming in through
                // the using directives at the top. C# looks a partly qualified name up from the
                // enclosing Demo.Common.Network namespace outward, so moving this file to another
                // namespace can change what the prefix resolves to.
                case Message_First_CMD.CMD_MAIL_NEWMAIL_REP:
                    procObj = new Common.MailBox.Handle_CMD_MAIL_NEWMAIL_REP();
                    break;
                case Message_First_CMD.CMD_MAIL_GETITEM_REP:
                    procObj = new Common.MailBox.Handle_CMD_MAIL_GETITEM_REP();
                    break;
                case Message_First_CMD.CMD_RANK_TODAY_EXP_REP:
                    procObj = new Handle_CMD_RANK_TODAY_EXP_REP();
                    break;
                case Message_First_CMD.CMD_RANK_TODAY_FISH_REP:
                    procObj = new Handle_CMD_RANK_TODAY_FISH_REP();
                    break;
                // The mall list and buy replies, and the DUIHUAN list and log replies after them,
                // are separate commands with one handler each.
                case Message_First_CMD.CMD_MALL_GETLIST_REP:
                    procObj = new Handle_CMD_MALL_GETLIST_REP();
                    break;
                case Message_First_CMD.CMD_MALL_BUY_REP:
                    procObj = new Handle_CMD_MALL_BUY_REP();
                    break;
                case Message_First_CMD.CMD_DUIHUANMALL_GETLIST_REP:
                    procObj = new Handle_CMD_DUIHUANMALL_GETLIST_REP();
                    break;
                case Message_First_CMD.CMD_DUIHUANLOG_REP:
                    procObj = new Handle_CMD_DUIHUANLOG_REP();
                    break;
                case Message_First_CMD.CMD_CDKEY_REP:
                    procObj = new Handle_CMD_CDKEY_REP();
                    break;
                case Message_First_CMD.CMD_GOT_GAMES_ONLINENUM_REP:
                    procObj = new Handle_CMD_GOT_GAMES_ONLINENUM_REP();
                    break;
                case Message_First_CMD.CMD_GOT_NOW_GS_STATE_REP:
                    procObj = new Handle_CMD_GOT_NOW_GS_STATE_REP();
                    break;
                case Message_First_CMD.CMD_GM_GOT_SERVERID_REP:
                    procObj = new Handle_CMD_GM_GOT_SERVERID_REP();
                    break;
                case Message_First_CMD.CMD_MONTHCARD_GETREWARD_REP:
                    procObj = new Handle_CMD_MONTHCARD_GETREWARD_REP();
                    break;
                case Message_First_CMD.CMD_MONTHCARD_STATUS_REP:
                    procObj = new Handle_CMD_MONTHCARD_STATUS_REP();
                    break;
                case Message_First_CMD.CMD_USEROTHERINFO_GET_REP:
                    procObj = new Handle_CMD_USEROTHERINFO_GET_REP();
                    break;
                case Message_First_CMD.CMD_CHOUJIANG_GETCONFIG_REP:
                    procObj = new Handle_CMD_CHOUJIANG_GETCONFIG_REP();
                    break;
                case Message_First_CMD.CMD_CHOUJIANG_GETONE_REP:
                    procObj = new Handle_CMD_CHOUJIANG_GETONE_REP();
                    break;
                case Message_First_CMD.CMD_CHOUJIANG_BROADCAST_REP:
                    procObj = new Handle_CMD_CHOUJIANG_BROADCAST_REP();
                    break;
                // The task replies below come in list, reward and config forms, each with its own
                // command value and class. CMD_TASK_NEWCOMPLETE has no _REP suffix but is handled
                // the same way.
                case Message_First_CMD.CMD_TASK_LIST_NEWPLAYER_REP:
                    procObj = new Handle_CMD_TASK_LIST_NEWPLAYER_REP();
                    break;
                case Message_First_CMD.CMD_TASK_LIST_DAILY_REP:
                    procObj = new Handle_CMD_TASK_LIST_DAILY_REP();
                    break;
                case Message_First_CMD.CMD_TASK_REWARD_NEWPLAYER_REP:
                    procObj = new Handle_CMD_TASK_REWARD_NEWPLAYER_REP();
                    break;
                case Message_First_CMD.CMD_NEWPLAYERTASK_GETNEXT_REP:
                    procObj = new Handle_CMD_NEWPLAYERTASK_GETNEXT_REP();
                    break;
                case Message_First_CMD.CMD_NEWPLAYERTASK_GETREWARD_REP:
                    procObj = new Handle_CMD_NEWPLAYERTASK_GETREWARD_REP();
                    break;
                case Message_First_CMD.CMD_TASK_REWARD_DAILY_REP:
                    procObj = new Handle_CMD_TASK_REWARD_DAILY_REP();
                    break;
                case Message_First_CMD.CMD_TASK_CONFIG_FINISHALL_REP:
                    procObj = new Handle_CMD_TASK_CONFIG_FINISHALL_REP();
                    break;
                case Message_First_CMD.CMD_TASK_REWARD_FINISHALL_REP:
                    procObj = new Handle_CMD_TASK_REWARD_FINISHALL_REP();
                    break;
                case Message_First_CMD.CMD_TASK_NEWCOMPLETE:
                    procObj = new Handle_CMD_TASK_NEWCOMPLETE();
                    break;
                case Message_First_CMD.CMD_SIGNUP_CONFIG_REP:
                    procObj = new Handle_CMD_SIGNUP_CONFIG_REP();
                    break;
                case Message_First_CMD.CMD_SIGNUP_USERDETAIL_REP:
                    procObj = new Handle_CMD_SIGNUP_USERDETAIL_REP();
                    break;
                case Message_First_CMD.CMD_SIGNUP_USERSIGN_REP:
                    procObj = new Handle_CMD_SIGNUP_USERSIGN_REP();
                    break;
                case Message_First_CMD.CMD_GET_FIRSTCHARGE_LIST_REP:
                    procObj = new Handle_CMD_GET_FIRSTCHARGE_LIST_REP();
                    break;
                // CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE_REP and CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE
                // in the next case are two distinct enum values with two distinct classes;
                // removing either case sends that command to default.
                case Message_First_CMD.CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE_REP:
                    procObj = new Handle_CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE_REP();
                    break;
                case Message_First_CMD.CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE:
                    procObj = new Handle_CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE();
                    break;
                // The YY group maps config, user info and several reward replies one-to-one; none
                // of them share a class.
                case Message_First_CMD.CMD_YY_REWARD_CONFIG_REP:
                    procObj = new Handle_CMD_YY_REWARD_CONFIG_REP();
                    break;
                case Message_First_CMD.CMD_YY_USERINFO_REP:
                    procObj = new Handle_CMD_YY_USERINFO_REP();
                    break;
                case Message_First_CMD.CMD_YY_NEWPLAYER_REWARD_REP:
                    procObj = new Handle_CMD_YY_NEWPLAYER_REWARD_REP();
                    break;
                case Message_First_CMD.CMD_YY_LOGIN_REWARD_REP:
                    procObj = new Handle_CMD_YY_LOGIN_REWARD_REP();
                    break;
                case Message_First_CMD.CMD_YY_MULTIPLE_REWARD_REP:
                    procObj = new Handle_CMD_YY_MULTIPLE_REWARD_REP();
                    break;
                case Message_First_CMD.CMD_YY_YYLEVEL_REWARD_REP:
                    procObj = new Handle_CMD_YY_YYLEVEL_REWARD_REP();
                    break;
                case Message_First_CMD.CMD_YY_SPECIALICON_STATUS_REP:
                    procObj = new Handle_CMD_YY_SPECIALICON_STATUS_REP();
                    break;
                // The XIUXIU config, next-time, reward and start replies each get a fresh handler,
                // so nothing held in one of these handler objects is visible to the next package,
                // even within the same group.
                case Message_First_CMD.CMD_XIUXIU_PRIZECONFIG_REP:
                    procObj = new Handle_CMD_XIUXIU_PRIZECONFIG_REP();
                    break;
                case Message_First_CMD.CMD_XIUXIU_NEXTTIME_REP:
                    procObj = new Handle_CMD_XIUXIU_NEXTTIME_REP();
                    break;
                case Message_First_CMD.CMD_XIUXIU_GETREWARD_REP:
                    procObj = new Handle_CMD_XIUXIU_GETREWARD_REP();
                    break;
                case Message_First_CMD.CMD_XIUXIU_USERSTART_REP:
                    procObj = new Handle_CMD_XIUXIU_USERSTART_REP();
                    break;
                case Message_First_CMD.CMD_XINGYUNFUDAI_REMAINTIME_REP:
                    procObj = new Handle_CMD_XINGYUNFUDAI_REMAINTIME_REP();
                    break;
                case Message_First_CMD.CMD_apple_receipt2_REP:
                    procObj = new Handle_CMD_apple_receipt2_REP();
                    break;
                // The sign reply and its failure reply are separate commands, so as with game-type
                // selection, the success or failure path is picked here by command value alone.
                case Message_First_CMD.CMD_DEP_GOT_SIGN_REP:
                    procObj = new Handle_CMD_DEP_GOT_SIGN_REP();
                    break;
                case Message_First_CMD.CMD_DEP_GOT_SIGN_FAILED_REP:
                    procObj = new Handle_CMD_DEP_GOT_SIGN_FAILED_REP();
                    break;
                case Message_First_CMD.CMD_ITEM_USE_REP:
                    procObj = new Handle_CMD_ITEM_USE_REP();
                    break;
                case Message_First_CMD.CMD_BUTTONS_OFF_REP:
                    procObj = new Handle_CMD_BUTTONS_OFF_REP();
                    break;
                case Message_First_CMD.CMD_GET_CLIENT_MSG_REP:
                    procObj = new Handle_CMD_GET_CLIENT_MSG_REP();
                    break;
                case Message_First_CMD.CMD_FIRSTCHARGE_GETREWARD_REP:
                    procObj = new Handle_CMD_FIRSTCHARGE_GETREWARD_REP();
                    break;
                case Message_First_CMD.CMD_EXP_LEVELUP:
                    procObj = new Handle_CMD_EXP_LEVELUP();
                    break;
                case Message_First_CMD.CMD_SHARE_STATUS_REP:
                    procObj = new Handle_CMD_SHARE_STATUS_REP();
                    break;
                case Message_First_CMD.CMD_SHARE_CONFIG_REP:
                    procObj = new Handle_CMD_SHARE_CONFIG_REP();
                    break;
                case Message_First_CMD.CMD_INVITE_USERDETAIL_REP:
                    procObj = new Handle_CMD_INVITE_USERDETAIL_REP();
                    break;
                case Message_First_CMD.CMD_INVITE_ACTIVE_REP:
                    procObj = new Handle_CMD_INVITE_ACTIVE_REP();
                    break;
                case Message_First_CMD.CMD_SHARE_REP:
                    procObj = new Handle_CMD_SHARE_REP();
                    break;
                case Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REP:
                    procObj = new Handle_CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REP();
                    break;
                case Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_REP:
                    procObj = new Handle_CMD_ACTIVITY_HAPPYSEVENDAYS_REP();
                    break;
                case Message_First_CMD.CMD_LIMITMALL_GETLIST_REP:
                    procObj = new Handle_CMD_LIMITMALL_GETLIST_REP();
                    break;
                case Message_First_CMD.CMD_LIMITMALL_BUY_REP:
                    procObj = new Handle_CMD_LIMITMALL_BUY_REP();
                    break;
                case Message_First_CMD.CMD_COMMISION_REMAINMONEY_REP:
                    procObj = new Handle_CMD_COMMISION_REMAINMONEY_REP();
                    break;
                case Message_First_CMD.CMD_COMMISION_GETCASH_REP:
                    procObj = new Handle_CMD_COMMISION_GETCASH_REP();
                    break;
                case Message_First_CMD.CMD_COMMISION_GETLOG_REP:
                    procObj = new Handle_CMD_COMMISION_GETLOG_REP();
                    break;
                // The lottery commands mix names with and without _REP, but all are ordinary
                // cases; every one returns a newly built handler of the matching name.
                case Message_First_CMD.CMD_LOTTERY_NEW:
                    procObj = new Handle_CMD_LOTTERY_NEW();
                    break;
                case Message_First_CMD.CMD_LOTTERY_SELCETNO_REP:
                    procObj = new Handle_CMD_LOTTERY_SELCETNO_REP();
                    break;
                case Message_First_CMD.CMD_LOTTERY_TIME_REP:
                    procObj = new Handle_CMD_LOTTERY_TIME_REP();
                    break;
                case Message_First_CMD.CMD_LOTTERY_DETAIL_REP:
                    procObj = new Handle_CMD_LOTTERY_DETAIL_REP();
                    break;
                case Message_First_CMD.CMD_LOTTERY_RESULT:
                    procObj = new Handle_CMD_LOTTERY_RESULT();
                    break;
                case Message_First_CMD.CMD_USER_SESSION_REP:
                    procObj = new Handle_CMD_USER_SESSION_REP();
                    break;
                case Message_First_CMD.CMD_MODIFY_NICK_CACHE:
                    procObj = new Handle_CMD_MODIFY_NICK_CACHE();
                    break;
                case Message_First_CMD.CMD_CAIJIN_CONFIG_REP:
                    procObj = new Handle_CMD_CAIJIN_CONFIG_REP();
                    break;
                case Message_First_CMD.CMD_CAIJIN_DETAIL_REP:
                    procObj = new Handle_CMD_CAIJIN_DETAIL_REP();
                    break;
                case Message_First_CMD.CMD_CAIJIN_USERINFO_REP:
                    procObj = new Handle_CMD_CAIJIN_USERINFO_REP();
                    break;
                case Message_First_CMD.CMD_CAIJIN_CHOUJIANG_REP:
                    procObj = new Handle_CMD_CAIJIN_CHOUJIANG_REP();
                    break;
                case Message_First_CMD.CMD_TIPS_SHOW:
                    procObj = new Handle_CMD_TIPS_SHOW();
                    break;
                case Message_First_CMD.CMD_ACTIVITY_URL:
                    procObj = new Handle_CMD_ACTIVITY_URL();
                    break;
                case Message_First_CMD.CMD_MULTIPLE1000_CONFIG_REP:
                    procObj = new Handle_CMD_MULTIPLE1000_CONFIG_REP();
                    break;
                case Message_First_CMD.CMD_MULTIPLE1000_CAILIAOBUY_REP:
                    procObj = new Handle_CMD_MULTIPLE1000_CAILIAOBUY_REP();
                    break;
                case Message_First_CMD.CMD_MULTIPLE1000_GOLDBUY_REP:
                    procObj = new Handle_CMD_MULTIPLE1000_GOLDBUY_REP();
                    break;
                // Each XUANSHANG phase (start, update, end, for both multi and single) is its own
                // command and builds its own new handler. This factory carries no state from one
                // phase to the next, so anything a later phase needs has to be kept outside these
                // handler objects.
                case Message_First_CMD.CMD_XUANSHANG_MULTI_START:
                    procObj = new Handle_CMD_XUANSHANG_MULTI_START();
                    break;
                case Message_First_CMD.CMD_XUANSHANG_MULTI_UPDATE:
                    procObj = new Handle_CMD_XUANSHANG_MULTI_UPDATE();
                    break;
                case Message_First_CMD.CMD_XUANSHANG_MULTI_END:
                    procObj = new Handle_CMD_XUANSHANG_MULTI_END();
                    break;
                case Message_First_CMD.CMD_XUANSHANG_SINGLE_START:
                    procObj = new Handle_CMD_XUANSHANG_SINGLE_START();
                    break;
                case Message_First_CMD.CMD_XUANSHANG_SINGLE_UPDATE:
                    procObj = new Handle_CMD_XUANSHANG_SINGLE_UPDATE();
                    break;
                case Message_First_CMD.CMD_XUANSHANG_SINGLE_END:
                    procObj = new Handle_CMD_XUANSHANG_SINGLE_END();
                    break;
                case Message_First_CMD.CMD_ITEM_USERSEND_REP:
                    procObj = new Handle_CMD_ITEM_USERSEND_REP();
                    break;
                case Message_First_CMD.CMD_BIGRACE_FIRSTDAYREWARD_REP:
                    procObj = new Handle_CMD_BIGRACE_FIRSTDAYREWARD_REP();
                    break;
                // The class names spell New in mixed case while the enum members use NEW. C#
                // identifiers are case-sensitive, so these must be typed exactly as shown.
                case Message_First_CMD.CMD_BIGRACE_BASEINFONEW_REP1:
                    procObj = new Handle_CMD_BIGRACE_BASEINFONew_REP1();
                    break;
                case Message_First_CMD.CMD_BIGRACE_BASEINFONEW_REP2:
                    procObj = new Handle_CMD_BIGRACE_BASEINFONew_REP2();
                    break;
                case Message_First_CMD.CMD_BIGRACE_FINISHINFO_REP:
                    procObj = new Handle_CMD_BIGRACE_FINISHINFO_REP();
                    break;
                case Message_First_CMD.CMD_YUANBAO_PC_GETNUM_REP:
                    procObj = new Handle_CMD_YUANBAO_PC_GETNUM_REP();
                    break;
                case Message_First_CMD.CMD_PCYUANBAO_LIST_REP:
                    procObj = new Handle_CMD_PCYUANBAO_LIST_REP();
                    break;
                case Message_First_CMD.CMD_MULTIPLE_7DAYS_CONFIG_REP:
                    procObj = new Handle_CMD_MULTIPLE_7DAYS_CONFIG_REP();
                    break;
                case Message_First_CMD.CMD_MULTIPLE_7DAYS_REWARD_REP:
                    procObj = new Handle_CMD_MULTIPLE_7DAYS_REWARD_REP();
                    break;
                case Message_First_CMD.CMD_VIP_DAYFREEGOLD_REP:
                    procObj = new Handle_CMD_VIP_DAYFREEGOLD();
                    break;
                case Message_First_CMD.CMD_VIP_DAILYPRESENTS_REP:
                    procObj = new Handle_CMD_VIP_DAILYPRESENTS();
                    break;
                case Message_First_CMD.CMD_FESTIVAL_STATUS_REP:
                    procObj = new Handle_CMD_FESTIVAL_STATUS_REP();
                    break;
                case Message_First_CMD.CMD_CLIENT_OPENWINDOW:
                    procObj = new Handle_CMD_CLIENT_OPENWINDOW();
                    break;
                // The QQ LANZUAN and HUANGZUAN cases come in matching pairs (own info, other
                // user's info, gift, level gift), and each command has its own class rather than
                // sharing one handler per pair.
                case Message_First_CMD.CMD_QQ_LANZUAN_USERINFO_REP:
                    procObj = new Handle_CMD_QQ_LANZUAN_USERINFO_REP();
                    break;
                case Message_First_CMD.CMD_QQ_LANZUAN_GETLIBAO_REP:
                    procObj = new Handle_CMD_QQ_LANZUAN_GETLIBAO_REP();
                    break;
                case Message_First_CMD.CMD_QQ_HUANGZUAN_USERINFO_REP:
                    procObj = new Handle_CMD_QQ_HUANGZUAN_USERINFO_REP();
                    break;
                case Message_First_CMD.CMD_QQ_HUANGZUAN_GETLIBAO_REP:
                    procObj = new Handle_CMD_QQ_HUANGZUAN_GETLIBAO_REP();
                    break;
                case Message_First_CMD.CMD_QQ_LANZUAN_OTHER_USERINFO_REP:
                    procObj = new Handle_CMD_QQ_LANZUAN_OTHER_USERINFO_REP();
                    break;
                case Message_First_CMD.CMD_QQ_HUANGZUAN_OTHER_USERINFO_REP:
                    procObj = new Handle_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REP();
                    break;
                case Message_First_CMD.CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REP:
                    procObj = new Handle_CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REP();
                    break;
                case Message_First_CMD.CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REP:
                    procObj = new Handle_CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REP();
                    break;
                case Message_First_CMD.CMD_CPSSENDITEM_REP:
                    procObj = new Handle_CMD_CPSSENDITEM_REP();
                    break;
                // The DUOBAO config, reset, start, BAIJIN and rank replies each map to a separate
                // handler created fresh per package.
                case Message_First_CMD.CMD_DUOBAO_PRIZECONFIG_REP:
                    procObj = new Handle_CMD_DUOBAO_PRIZECONFIG_REP();
                    break;
                case Message_First_CMD.CMD_DUOBAO_RESETPOOL_REP:
                    procObj = new Handle_CMD_DUOBAO_RESETPOOL_REP();
                    break;
                case Message_First_CMD.CMD_DUOBAO_START_REP:
                    procObj = new Handle_CMD_DUOBAO_START_REP();
                    break;
                case Message_First_CMD.CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP:
                    procObj = new Handle_CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP();
                    break;
                case Message_First_CMD.CMD_DUOBAO_BAIJIN_START_REP:
                    procObj = new Handle_CMD_DUOBAO_BAIJIN_START_REP();
                    break;
                case Message_First_CMD.CMD_DUOBAO_RANK_REP:
                    procObj = new Handle_CMD_DUOBAO_RANK_REP();
                    break;
                case Message_First_CMD.CMD_CHARGEPOPUP_STATUS_REP:
                    procObj = new Handle_CMD_CHARGEPOPUP_STATUS_REP();
                    break;
                case Message_First_CMD.CMD_GETPAYTYPE_REP:
                    procObj = new Handle_CMD_GETPAYTYPE_REP();
                    break;
                // These three MULTIPLE commands are separate values with separate handlers, even
                // though their names differ only in the middle part.
                case Message_First_CMD.CMD_MULTIPLE_1000UP:
                    procObj = new Handle_CMD_MULTIPLE_1000UP();
                    break;
                case Message_First_CMD.CMD_MULTIPLE_XXXXUP:
                    procObj = new Handle_CMD_MULTIPLE_XXXXUP();
                    break;
                case Message_First_CMD.CMD_MULTIPLE_VIPUP:
                    procObj = new Handle_CMD_MULTIPLE_VIPUP();
                    break;
                case Message_First_CMD.CMD_ITEM_HECHENG_REP:
                    procObj = new Handle_CMD_ITEM_HECHENG_REP();
                    break;
                case Message_First_CMD.CMD_DAILYBUY_STATUS_REP:
                    procObj = new Handle_CMD_DAILYBUY_STATUS_REP();
                    break;
                case Message_First_CMD.CMD_MALL_CPSFORBID_REP:
                    procObj = new Handle_CMD_MALL_CPSFORBID_REP();
                    break;
                case Message_First_CMD.CMD_XIAOYOUXI_STATUS_REP:
                    procObj = new Handle_CMD_XIAOYOUXI_STATUS_REP();
                    break;
                case Message_First_CMD.CMD_BINDPHONE_STATUS_REP:
                    procObj = new Handle_CMD_BINDPHONE_STATUS_REP();
                    break;
                case Message_First_CMD.CMD_DAILY_TEHUI_STATUS_REP:
                    procObj = new Handle_CMD_DAILY_TEHUI_STATUS_REP();
                    break;
                case Message_First_CMD.CMD_TASK_7DAYS_CONFIG_REP:
                    procObj = new Handle_CMD_TASK_7DAYS_CONFIG_REP();
                    break;
                case Message_First_CMD.CMD_TASK_7DAYS_REWARD_REP:
                    procObj = new Handle_CMD_TASK_7DAYS_REWARD_REP();
                    break;
                case Message_First_CMD.CMD_FIRSTCHARGE_NEXT_REP:
                    procObj = new Handle_CMD_FIRSTCHARGE_NEXT_REP();
                    break;
                case Message_First_CMD.CMD_ASSETBUNDLEVERSIONINFO_REP:
                    procObj = new Handle_CMD_ASSETBUNDLEVERSIONINFO_REP();
                    break;
                case Message_First_CMD.CMD_LONGJING_TO_DAODAN_REP:
                    procObj = new Handle_CMD_LONGJING_TO_DAODAN_REP();
                    break;
                case Message_First_CMD.CMD_LONGJING_REMIAN_REP:
                    procObj = new Handle_CMD_LONGJING_REMIAN_REP();
                    break;
                case Message_First_CMD.CMD_GAME_COMMON_CONFIG_REP:
                    procObj = new Handle_CMD_GAME_COMMON_CONFIG_REP();
                    break;
                // This handler is reached through the RealNameVerify prefix rather than the using
                // directives, resolved outward from the enclosing namespace just like the mail and
                // guild handlers.
                case Message_First_CMD.CMD_REALNAME_VERIFY_REP:
                    procObj = new RealNameVerify.Handle_CMD_REALNAME_VERIFY_REP();
                    break;
                // The five TITLE commands, including CMD_TITLE_GET_NEW without a _REP suffix, map
                // one-to-one to classes with the same names.
                case Message_First_CMD.CMD_TITLE_CONFIG_REP:
                    procObj = new Handle_CMD_TITLE_CONFIG_REP();
                    break;
                case Message_First_CMD.CMD_TITLE_USERINFO_REP:
                    procObj = new Handle_CMD_TITLE_USERINFO_REP();
                    break;
                case Message_First_CMD.CMD_TITLE_USER_NOW_USE_REP:
                    procObj = new Handle_CMD_TITLE_USER_NOW_USE_REP();
                    break;
                case Message_First_CMD.CMD_TITLE_USER_CHANGE_REP:
                    procObj = new Handle_CMD_TITLE_USER_CHANGE_REP();
                    break;
                case Message_First_CMD.CMD_TITLE_GET_NEW:
                    procObj = new Handle_CMD_TITLE_GET_NEW();
                    break;
                // The daily-task replies map one-to-one. CMD_DAILYTASK_COMPLETE is dispatched like
                // the replies even though its name has no _REP.
                case Message_First_CMD.CMD_DAILYTASK_LIST_REP:
                    procObj = new Handle_CMD_DAILYTASK_LIST_REP();
                    break;
                case Message_First_CMD.CMD_DAILYTASK_HUOYUE_LIST_REP:
                    procObj = new Handle_CMD_DAILYTASK_HUOYUE_LIST_REP();
                    break;
                case Message_First_CMD.CMD_DAILYTASK_COMPLETE:
                    procObj = new Handle_CMD_DAILYTASK_COMPLETE();
                    break;
                case Message_First_CMD.CMD_DAILYTASK_GETREWARD_REP:
                    procObj = new Handle_CMD_DAILYTASK_GETREWARD_REP();
                    break;
                case Message_First_CMD.CMD_DAILYTASK_HUOYUE_GETREWARD_REP:
                    procObj = new Handle_CMD_DAILYTASK_HUOYUE_GETREWARD_REP();
                    break;
                // Here the classes for _REP commands end in _RESPONSE.
                // REPORT_GROUPBUY_GET_BUY_INFO is a member of the same enum despite lacking the
                // CMD_ prefix, and it is dispatched like every other case.
                // CMD_GROUPBUY_ACTIVITY_REP keeps the _REP spelling in its class name.
                case Message_First_CMD.CMD_GROUPBUY_CONFIG_LIST_REP:
                    procObj = new Handle_CMD_GROUPBUY_CONFIG_LIST_RESPONSE();
                    break;
                case Message_First_CMD.REPORT_GROUPBUY_GET_BUY_INFO:
                    procObj = new Handle_REPORT_GROUPBUY_GET_BUY_INFO();
                    break;
                case Message_First_CMD.CMD_GROUPBUY_GET_BUY_INFO_REP:
                    procObj = new Handle_CMD_GROUPBUY_GET_BUY_INFO_RESPONSE();
                    break;
                case Message_First_CMD.CMD_GROUPBUY_REWARD_REP:
                    procObj = new Handle_CMD_GROUPBUY_REWARD_RESPONSE();
                    break;
                case Message_First_CMD.CMD_GROUPBUY_ACTIVITY_REP:
                    procObj = new Handle_CMD_GROUPBUY_ACTIVITY_REP();
                    break;
                case Message_First_CMD.CMD_FIRSTCHARGE_7DAYS_USERINFO_REP:
                    procObj = new Handle_CMD_FIRSTCHARGE_7DAYS_USERINFO_REP();
                    break;
                case Message_First_CMD.CMD_FIRSTCHARGE_7DAYS_GETREWARD_REP:
                    procObj = new Handle_CMD_FIRSTCHARGE_7DAYS_GETREWARD_REP();
                    break;
                // All guild handlers come through the Guild prefix. The group mixes _REP replies
                // with _REPORT commands, and each command still maps to exactly one class.
                case Message_First_CMD.CMD_GUILD_CONFIG_REP:
                    procObj = new Guild.Handle_CMD_GUILD_CONFIG_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_INFO_REP:
                    procObj = new Guild.Handle_CMD_GUILD_INFO_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_MEMBER_REP:
                    procObj = new Guild.Handle_CMD_GUILD_MEMBER_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_CANGKU_REP:
                    procObj = new Guild.Handle_CMD_GUILD_CANGKU_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_CANGKU_ITEM_SAVE_REP:
                    procObj = new Guild.Handle_CMD_GUILD_CANGKU_ITEM_SAVE_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_CANGKU_ITEM_GET_REP:
                    procObj = new Guild.Handle_CMD_GUILD_CANGKU_ITEM_GET_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_EXIT_REP:
                    procObj = new Guild.Handle_CMD_GUILD_EXIT_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_XUANYAN_UPD_REP:
                    procObj = new Guild.Handle_CMD_GUILD_XUANYAN_UPD_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_ALLOWAPPLY_UPD_REP:
                    procObj = new Guild.Handle_CMD_GUILD_ALLOWAPPLY_UPD_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_APPLYMUL_UPD_REP:
                    procObj = new Guild.Handle_CMD_GUILD_APPLYMUL_UPD_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_APPLYVIP_UPD_REP:
                    procObj = new Guild.Handle_CMD_GUILD_APPLYVIP_UPD_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_INVITE_REP:
                    procObj = new Guild.Handle_CMD_GUILD_INVITE_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_INVITE_RESULT_REPORT:
                    procObj = new Guild.Handle_CMD_GUILD_INVITE_RESULT_REPORT();
                    break;
                case Message_First_CMD.CMD_GUILD_APPLYLIST_REP:
                    procObj = new Guild.Handle_CMD_GUILD_APPLYLIST_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_PROCESS_APPLY_REP:
                    procObj = new Guild.Handle_CMD_GUILD_PROCESS_APPLY_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_GO_TO_HELL_REP:
                    procObj = new Guild.Handle_CMD_GUILD_GO_TO_HELL_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_ALL_END_REP:
                    procObj = new Guild.Handle_CMD_GUILD_ALL_END_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_NEWAPPLY_REPORT:
                    procObj = new Guild.Handle_CMD_GUILD_NEWAPPLY_REPORT();
                    break;
                case Message_First_CMD.CMD_GUILD_RANK_REP:
                    procObj = new Guild.Handle_CMD_GUILD_RANK_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_CREATE_REP:
                    procObj = new Guild.Handle_CMD_GUILD_CREATE_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_SEARCH_REP:
                    procObj = new Guild.Handle_CMD_GUILD_SEARCH_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_APPLY_REP:
                    procObj = new Guild.Handle_CMD_GUILD_APPLY_REP();
                    break;
                case Message_First_CMD.CMD_GUILD_JOIN_REPORT:
                    procObj = new Guild.Handle_CMD_GUILD_JOIN_REPORT();
                    break;
                case Message_First_CMD.CMD_GUILD_INVITE_REPORT:
                    procObj = new Guild.Handle_CMD_GUILD_INVITE_REPORT();
                    break;
                case Message_First_CMD.CMD_GUILD_INVITE_REPLY_REP:
                    procObj = new Guild.Handle_CMD_GUILD_INVITE_REPLY_REP();
                    break;
                // The world boss and last-rank cases are the final named entries. A new command
                // must get its own case above default, or it falls into default and is either
                // logged as unexpected or, if its value equals the game id, routed to the game
                // processor.
                case Message_First_CMD.CMD_WORLDBOSS_INFO_REP:
                    procObj = new Handle_CMD_WORLDBOSS_INFO_REP();
                    break;
                case Message_First_CMD.CMD_LAST_RANK_INFOS_REP:
                    procObj = new Handle_CMD_LAST_RANK_INFOS_REP();
                    break;
                // Reached only when no label matched, so a named case always wins over the game-id
                // test below, even if both share the same number.
                default:
                    // Both sides are compared as int, and Game.GetOne() is queried for every
                    // command that reaches this point, including truly unknown ones. Example: if
                    // GetGameId returned 7 and a package arrived with command 7 and no matching
                    // case, this test would hold and the game processor would be returned.
                    if ((int)rootCmd == (int)Game.GetOne().GetGameId()) // 如果是游戏的协议
                    {
                        // The processor comes from ProcAbs rather than from this switch. This
                        // factory does not look at the second-level command, so picking within the
                        // game's protocol is left to that object.
                        procObj = ProcAbs.GetGameProcObj();
                    }
                    else
                    {
                        // Two separate log calls record the unmatched first-level command and the
                        // package's second-level command as two entries, which helps tell apart
                        // which message produced the unknown value.
                        YLog.Error("UNEXCEPTION FIRST CMD --- " + rootCmd);
                        YLog.Error("UNEXCEPTION FIRST CMD second--- " + pkg.GetSecCmd());
                        // Sets the same null that procObj started with, so the caller sees the
                        // same result as for the three empty cases, but with the two log entries
                        // written.
                        procObj = null;
                    }
                    break;
            }
            // The only exit of the method: the result is either a newly built handler or null, and
            // no object is ever cached or reused between calls.
            return procObj;
        }
    }
}
#endregion
