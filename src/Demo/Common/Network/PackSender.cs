/*
 * Static helpers that turn client actions into outgoing game requests. Most methods hand one
 * Message_First_CMD command to Demo.Lib.NetUtil.SendGameRequest, with either no body, a bare
 * number or string, or a request object they fill in first. The class keeps no state of its own.
 * The few methods that gather data read it at call time from the device SDK
 * (SdkConnect.SdkOthers), the CalcUtil version helpers, the stored role and session, or the
 * current Game model. GetUserInfo is the only method that branches, sending through the Buyu or
 * LongGong senders instead while one of those games runs.
 */
using Demo.Common.Model;
using Demo.Lib;

namespace Demo.Common.Network
{
    /// <summary>
    /// 封装SendGameRequest
    /// </summary>
    public class PackSender
    {
        /// <summary>
        /// Sends only the CMD_STR command with no body. Nothing here tracks time, so how often it
        /// goes out is decided entirely by the caller.
        /// </summary>
        public static void SendHeartBeat()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_STR);
        }

        /// <summary>
        /// Passes the caller's SRegUser through unchanged. Nothing is filled in or checked here, so
        /// every field the server needs must already be set.
        /// </summary>
        public static void sendRegister(SRegUser userInfo)
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_REG_USER_Request, userInfo);
        }

        /// <summary>
        /// Builds the login body from the three arguments plus device and version data gathered at
        /// call time. loginType defaults to 0 when omitted, and any other value is sent exactly as
        /// passed.
        /// </summary>
        public static void sendLogin(string userName, string password, int loginType = 0)
        {
            // The local variable shares its type's name. From this line on, SLoginInfo refers to
            // this instance, which is legal in C# because member access on the name resolves to
            // the variable.
            SLoginInfo SLoginInfo = new SLoginInfo();
            SLoginInfo.LoginType = loginType;
            SLoginInfo.cAccount = userName;
            SLoginInfo.cPassword = password;
            // The lengths are taken from string.Length, so they count UTF-16 characters: an
            // account "solmeren" gives LenAccount 3. A null userName or password throws here,
            // before anything is sent.
            SLoginInfo.LenAccount = userName.Length;
            // The password length follows the same rule as the account length, so an empty
            // password gives LenPsw 0. Nothing here rejects an empty account or password; they are
            // sent as given.
            SLoginInfo.LenPsw = password.Length;
            // Each device field is fetched from the SDK on every call rather than cached, so the
            // values are whatever the SDK reports at the moment of login.
            SLoginInfo.cAndroidVer = SdkConnect.SdkOthers.getPhoneVersion();
            SLoginInfo.cPhone_model = SdkConnect.SdkOthers.getPhoneModel();
            SLoginInfo.cIMEI = SdkConnect.SdkOthers.getImei();
            SLoginInfo.CEquid = SdkConnect.SdkOthers.getDeviceId();
            SLoginInfo.cpsID = SdkConnect.SdkOthers.getCpsID();
            // Both version parts come from CalcUtil, the same two calls
            // Send_CMD_GAME_COMMON_CONFIG_REQ uses, so the login and the common-config request
            // report the same version pair.
            SLoginInfo.versionNo = CalcUtil.GetServerVersion();
            SLoginInfo.versionNoLittle = CalcUtil.GetServerVersionLittle();
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_LOGIN, SLoginInfo);
        }
        
        /// <summary>
        /// 发送手机验证码登录请求
        /// </summary>
        /// <param name="verify"></param>
        public static void SendLoginVerify(string verify)
        {
            // SVerifyPhoneReq is also used by SendBindPhone and SendUnbundPhone. Here wKey stays
            // empty and only the code is carried, so the command is the only thing that marks this
            // as a login request.
            SVerifyPhoneReq info = new SVerifyPhoneReq();
            info.wKey = string.Empty;
            info.wCode = verify;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_LOGIN_WITH_VERIFY_REQ, info);
        }

        //发送重连认证
        public static void SendReconnectServer()
        {
            // Both values are read at call time from stored state. This request only carries a
            // real uid and token after a role id and a session have been stored, and if Role or
            // UserSession is a null reference the member access throws before anything is sent.
            ReconnectReq ReconnectReq = new ReconnectReq();
            ReconnectReq.uid = UserInfo.Role.Id;
            // The token is the session string from the stored session reply, not the password;
            // reconnecting therefore sends no credentials of its own.
            ReconnectReq.token = Controller.Handle_CMD_USER_SESSION_REP.UserSession.session;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_USER_RECONNET_REQ, ReconnectReq);
        }

        #region 设置
        /// <summary>
        /// /发送绑定手机
        /// </summary>
        /// <param name="phoneNo"></param>
        /// <param name="verify"></param>
        public static void SendBindPhone(string phoneNo, string verify)
        {
            // This is the only one of the three SVerifyPhoneReq senders that puts a value in wKey:
            // the phone number goes there and the verify code goes in wCode.
            SVerifyPhoneReq info = new SVerifyPhoneReq();
            info.wKey = phoneNo;
            info.wCode = verify;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_LOGIN_OPEN_REQ, info);
        }

        /// <summary>
        /// 解除新绑定
        /// </summary>
        /// <param name="verify"></param>
        public static void SendUnbundPhone(string verify)
        {
            // Same body shape as SendLoginVerify, an empty key plus the code, but sent under
            // CMD_LOGIN_CLOSE_REQ, so the two differ only by command.
            SVerifyPhoneReq info = new SVerifyPhoneReq();
            info.wKey = string.Empty;
            info.wCode = verify;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_LOGIN_CLOSE_REQ, info);
        }
        #endregion

        /// <summary>
        /// 获取用户信息
        /// </summary>
        public static void GetUserInfo(bool forceAll = true)
        {    
            // forceAll defaults to true, so a plain GetUserInfo() skips both game checks and
            // always sends CMD_GET_SELF_INFO_REQ. Only with forceAll false is the running game
            // tested. For example, with IsBuyuGaming() true the Buyu sender is used; otherwise a
            // LongGong game uses its sender; if neither holds, the common request goes out.
            if (Main.IsBuyuGaming() && !forceAll)
            {
                // Tested before the LongGong case, so if both conditions were true at once the
                // Buyu sender would be used.
                Demo.Buyu.Network.RequestSender.Send_GET_USER_COMMON_INFO_REQUEST();
            }
            else if (Common.Model.Game.GetOne().isPlayingLongGong() && !forceAll)
            {
                // The LongGong sender is reached through its Instance member, while the Buyu
                // sender is called statically.
                Demo.LongGong.Network.RequestSender.Instance.Send_GET_USER_COMMON_INFO_REQUEST();
            }
            else
            {
                Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_SELF_INFO_REQ);
            }
        }

        public static void getGameList()
        {
            // Asks for the game list with no body, so the reply depends only on the server's view
            // of this session.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_USER_GOT_ALLGAMELIST);
        }

        public static void sendGetGameTypeServerList(int gameType)
        {
            // dwGameType carries the chosen type, and GamePlatform is 0 here, unlike sendGameType,
            // which sends 1 in the same field.
            SUserSelectGameType req = new SUserSelectGameType();
            req.dwGameType = gameType;
            req.GamePlatform = 0;
            // The local Game model is updated before the send, so the type is recorded even if no
            // reply ever arrives. The int is cast straight to GameType, and C# enum casts do no
            // range check, so an undefined number is stored as is.
            Common.Model.Game.GetOne().SetGameType((Common.Model.GameType)gameType);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_GAME_TYPE_SERVER_LIST_REQ, req);
        }

        /// <summary>
        /// Builds the same SUserSelectGameType body as sendGetGameTypeServerList but leaves the
        /// local Game model untouched and uses a different command.
        /// </summary>
        public static void sendGameType(int gameType)
        {
            SUserSelectGameType req = new SUserSelectGameType();
            req.dwGameType = gameType;
            req.GamePlatform = 1;//游戏平台，0：注册，1：SUserSelectGameType | 游戏类型，玩家选择游戏服务器
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_USER_SELECTGAMETYPE, req);
        }
        /// <summary>
        /// SUserSelectGameType | 游戏类型，玩家选择游服务器
        /// </summary>
        public static void sendGetGameId(int gameId)
        {
            // The game id travels in the dwGameType field, the same field the type-selection
            // requests use for the type.
            SUserSelectGameType req = new SUserSelectGameType();
            req.dwGameType = gameId;
            req.GamePlatform = 0;//游戏平台，0：注册，1：
            // Send_CMD_USER_SELECTGAMEID sends this same command with the id as a bare int instead
            // of inside SUserSelectGameType, so the body differs depending on which of the two is
            // called.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_USER_SELECTGAMEID, req);
        }

        public static void SendGetBankInfo()
        {
            // Sends the same command as Send_CMD_BANK_GETINFO_REQ, only without that method's log
            // line.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BANK_GETINFO_REQ);
        }

        /// <summary>
        /// 修改昵称
        /// </summary>
        public static void SendChangeNick(SUpdate_Nick data)
        {
            // One of two overloads chosen by the compile-time type of data. SUpdate_Nick goes out
            // under CMD_UPDATE_NICK_REQ, and the SUpdate_Nick_PSW overload below uses
            // CMD_UPDATE_NICK_PSW_REQ.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_UPDATE_NICK_REQ, data);
        }

        /// <summary>
        /// 修改昵称
        /// </summary>
        public static void SendChangeNick(SUpdate_Nick_PSW data)
        {
            // Same pass-through as the other overload. Only the body type and the command differ,
            // and neither is checked here.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_UPDATE_NICK_PSW_REQ, data);
        }
        
        /// <summary>
        /// 获取7日签到数据
        /// </summary>
        public static void Send_CMD_TASK_7DAY_QIANDAO_GETINFO_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_7DAY_QIANDAO_GETINFO_REQ);
        }

        /// <summary>
        /// 获取31日签到数据
        /// </summary>
        public static void Send_CMD_TASK_31DAY_QIANDAO_GETINFO_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_31DAY_QIANDAO_GETINFO_REQ);
        }

        /// <summary>
        /// 日常签到
        /// </summary>
        public static void Send_CMD_TASK_31DAY_QIANDAO_REQ()
        {
            // Daily sign-in and make-up sign-in differ only in command. Neither request carries a
            // day or index, so nothing here chooses which day is affected.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_31DAY_QIANDAO_REQ);
        }


        /// <summary>
        /// 补签
        /// </summary>
        public static void Send_CMD_TASK_31DAY_BUQIANDAO_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_31DAY_BUQIANDAO_REQ);
        }

        /// <summary>
        /// 请求积分信息
        /// </summary>
        public static void Send_CMD_SCORE_GOTINFO_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_SCORE_GOTINFO_REQ);
        }

        /// <summary>
        /// 设置推荐人
        /// </summary>
        public static void Send_CMD_SET_REFERRALS(uint uid)
        {
            // The referrer uid is sent as a bare uint with no wrapping object.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_SET_REFERRALS, uid);
        }

        public static void Send_CMD_GOT_GAMES_ONLINENUM_REQ()
        {
            DebugLog.Info("====Send_CMD_GOT_GAMES_ONLINENUM_REQ==");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GOT_GAMES_ONLINENUM_REQ);
        }

        public static void Send_CMD_GOT_NOW_GS_STATE_REQ()
        {
            DebugLog.Info("====CMD_GOT_NOW_GS_STATE_REQ==");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GOT_NOW_GS_STATE_REQ);
        }

        public static void Send_CMD_USER_SELECTGAMEID(int gameId)//选择服务器
        {
            DebugLog.Info("====CMD_USER_SELECTGAMEID==");
            // Sends CMD_USER_SELECTGAMEID with the id as a plain int. sendGetGameId uses the same
            // command with a struct body, so callers of the two produce different bodies.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_USER_SELECTGAMEID, gameId);
        }

        public static void Send_CMD_GET_ITEMINFO_NEWEST_REQ()
        {
            DebugLog.Info("请求物品信息");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_ITEMINFO_NEWEST_REQ);
        }

        public static void Send_CMD_GET_BAGITEM_REQ()
        {
            DebugLog.Info("请求背包");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_BAGITEM_REQ);
        }

        public static void Send_CMD_BANK_GETINFO_REQ()
        {
            DebugLog.Info("请求银行数据");
            // Same command as SendGetBankInfo, with a log line added before the send.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BANK_GETINFO_REQ);
        }

        public static void Send_CMD_BANK_DEP_REQ(long gold, string Pwd)
        {
            DebugLog.Info("请求存款");
            // UserGoldChangeReq is shared by deposit and withdrawal, and only the command tells
            // them apart. No check on gold is made here, so zero or negative amounts are sent as
            // given. Pwd is copied across untouched and is not included in the log.
            UserGoldChangeReq change = new UserGoldChangeReq();
            change.gold = gold;
            change.Pwd = Pwd;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BANK_SAVEIN_REQ, change);
        }

        public static void Send_CMD_BANK_POPOUT_REQ(long gold, string Pwd)
        {
            DebugLog.Info("请求取款");
            // Same body as the deposit request; only the command differs, so the sign of gold does
            // not choose between deposit and withdrawal.
            UserGoldChangeReq change = new UserGoldChangeReq();
            change.gold = gold;
            change.Pwd = Pwd;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BANK_TAKEOUT_REQ, change);
        }

        public static void Send_CMD_GET_CANNONCONFIG_REQ()
        {
            DebugLog.Info("请求炮的基础信息");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_CANNONCONFIG_REQ);
        }

        public static void Send_CMD_GET_USERCANNON_REQ()
        {
            DebugLog.Info("请求用户拥有的炮");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_USERCANNON_REQ);
        }

        public static void Send_CMD_SYNCANNON_REQ(int cannonId)
        {
            DebugLog.Info("请求合成炮" + cannonId);
            // SynCannonReq is also the body for the upgrade request below. The cannon id alone is
            // sent, and the command decides whether it is a synthesis or an upgrade.
            SynCannonReq req = new SynCannonReq();
            req.cannonId = cannonId;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_SYNCANNON_REQ, req);
        }

        public static void Send_CMD_UPGRADECANNON_REQ(int cannonId)
        {
            DebugLog.Info("请求升级炮" + cannonId);
            // Reuses SynCannonReq for the upgrade; only the command differs from
            // Send_CMD_SYNCANNON_REQ.
            SynCannonReq req = new SynCannonReq();
            req.cannonId = cannonId;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_UPGRADECANNON_REQ, req);
        }

        public static void Send_CMD_BUY_NOLIMITCANNON_REQ(int cannonId)
        {
            // Unlike the synthesis and upgrade requests, the cannon id is sent as a bare int
            // rather than inside SynCannonReq.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BUY_NOLIMITCANNON_REQ, cannonId);
        }

        public static void Send_CMD_RANK_TODAY_REQ()
        {
            DebugLog.Info("请求排行榜数据--");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_RANK_TODAY_REQ);
        }

        public static void Send_CMD_GET_FIRSTCHARGE_LIST_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_FIRSTCHARGE_LIST_REQ);
        }

        public static void Send_CMD_GET_MULTIPLECONFIG_REQ()
        {
            DebugLog.Info("=====Send_CMD_GET_MULTIPLECONFIG_REQ======");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_MULTIPLECONFIG_REQ);
        }

        public static void Send_CMD_GET_USERMULTIPLE_REQ()
        {
            DebugLog.Info("=====Send_CMD_GET_USERMULTIPLE_REQ======");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_USERMULTIPLE_REQ);
        }

        public static void Send_CMD_BUY_CANNONMULTIPLE_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BUY_CANNONMULTIPLE_REQ);
        }

        public static void Send_CMD_GET_CANNONSKIN_CONFIG_REQ()
        {
            DebugLog.Info("=====Send_CMD_GET_CANNONSKIN_CONFIG_REQ======");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_CANNONSKIN_CONFIG_REQ);
        }

        public static void Send_CMD_GAME_LIFEGOLD_REQ(int type)//请求救济金
        {
            DebugLog.Info("请求救济金");
            // The relief type goes out as a bare int, and the value is not checked here.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GAME_LIFEGOLD_REQ,type);
        }

        public static void Send_CMD_BANK_GETLOG_REQ()
        {
            DebugLog.Info("请求银行记录");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BANK_GETLOG_REQ);
        }

        public static void Send_CMD_VIP_CONFIG_REQ()
        {
            DebugLog.Info("请求VIP介绍");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_VIP_CONFIG_REQ);
        }

        public static void Send_CMD_REWARD_TIMECONFIG_GET_REQ()
        {
            DebugLog.Info("在线奖励请求配置");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_REWARD_TIMECONFIG_GET_REQ);
        }

        public static void Send_CMD_REWARD_GAMETIME_GET_REQ()
        {
            DebugLog.Info("在线奖励-请求在线时长");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_REWARD_GAMETIME_GET_REQ);
        }

        public static void Send_CMD_REWARD_TIMEREWARD_GET_REQ()
        {
            DebugLog.Info("在线奖励-请求领取");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_REWARD_TIMEREWARD_GET_REQ);
        }

      

        public static void Send_CMD_EXP_GETCONFIG_REQ()
        {
            DebugLog.Info("玩家等级经验介绍-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_EXP_GETCONFIG_REQ);
        }

        public static void Send_CMD_BIND_PHONE_REQ(BindPhone bindPhoneInfo)
        {
            // The log reads Code and Phone from bindPhoneInfo before the send, so the object must
            // be non-null for the request to go out.
            DebugLog.Info("绑定手机-请求" + bindPhoneInfo.Code + "-" + bindPhoneInfo.Phone);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BIND_PHONE_REQ, bindPhoneInfo);
        }


        public static void Send_CMD_UPDATE_HEAD_PIC_NICK_REQ(ChangeUserInfo_REQ ChangeUserInfo)
        {
            // The log reads nick, picid and Sex from ChangeUserInfo first, so a null argument
            // stops the call before anything is sent.
            DebugLog.Info("提交修改用户资料->昵称:" + ChangeUserInfo.nick + "头像:" + ChangeUserInfo.picid + "性别:" + ChangeUserInfo.Sex);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_UPDATE_HEAD_PIC_NICK_REQ, ChangeUserInfo);
        }

        public static void Send_CMD_SYSTIME_GET_REQ()
        {
            DebugLog.Info("请求当前时间");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_SYSTIME_GET_REQ);
        }

        public static void Send_CMD_MAIL_GETITEM_REQ(int id)
        {
            DebugLog.Info("打开邮件-请求->id:" + id);
            // The mail id is sent as a bare int, the same value the log line prints.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_MAIL_GETITEM_REQ, id);
        }

        public static void Send_CMD_MALL_GETLIST_REQ(int tokenType)
        {
            ReqMallInfo obj = new ReqMallInfo();
            // clientType comes from the tokenType argument.
            obj.clientType = tokenType;
            // updDate is a fixed constant sent on every call; it never depends on the argument.
            obj.updDate = 180306;
            DebugLog.Info("Mall商城商品配置-请求");

            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_MALL_GETLIST_REQ, obj);
        }

        public static void Send_CMD_MALL_BUY_REQ(MallBuyReq MallBuyReqTmp)
        {
            // Only goodsId is logged, but the whole MallBuyReq is sent as received.
            DebugLog.Info("购买Mall商城的某个商品-请求:" + MallBuyReqTmp.goodsId);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_MALL_BUY_REQ, MallBuyReqTmp);
        }

        public static void Send_CMD_DUIHUANMALL_GETLIST_REQ()
        {
            DebugLog.Info("Shop商城商品配置-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DUIHUANMALL_GETLIST_REQ);
        }

        public static void Send_CMD_DUIHUANLOG_REQ()
        {
            DebugLog.Info("Shop商城兑换记录-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DUIHUANLOG_REQ);
        }

        public static void Send_CMD_CDKEY_REQ(CDkey CDkeyTmp)
        {
            DebugLog.Info("CDKEY兑换-请求");
            // The CDkey object is passed through as received and is not inspected here.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CDKEY_REQ, CDkeyTmp);
        }

        public static void Send_CMD_ITEM_HECHENG_REQ(hechengInfo info)
        {
            DebugLog.Info("道具合成-请求");
            // The hechengInfo body is sent as received; nothing here checks its contents.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_ITEM_HECHENG_REQ, info);
        }


        public static void Send_CMD_MONTHCARD_GETREWARD_REQ()
        {
            DebugLog.Info("贵族礼包  获取礼包-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_MONTHCARD_GETREWARD_REQ);
        }

        public static void Send_CMD_MONTHCARD_STATUS_REQ()
        {
            DebugLog.Info("月卡状态(剩余时间,能否领取)-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_MONTHCARD_STATUS_REQ);
        }

        public static void Send_CMD_USEROTHERINFO_GET_REQ()
        {
            DebugLog.Info("关于用户月卡信息-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_USEROTHERINFO_GET_REQ);
        }

        /// <summary>
        /// 获得client消息
        /// </summary>
        public static void Send_CMD_GET_CLIENT_MSG_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_CLIENT_MSG_REQ);
        }

        /// <summary>
        /// 抽奖配置
        /// </summary>
        public static void Send_CMD_CHOUJIANG_GETCONFIG_REQ()
        {
            DebugLog.Info("抽奖配置-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CHOUJIANG_GETCONFIG_REQ);
        }

        /// <summary>
        /// 抽奖
        /// </summary>
        public static void Send_CMD_CHOUJIANG_GETONE_REQ()
        {
            DebugLog.Info("抽奖-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CHOUJIANG_GETONE_REQ);
        }

        /// <summary>
        /// 中奖广播
        /// </summary>
        public static void Send_CMD_CHOUJIANG_BROADCAST_REQ()
        {
            DebugLog.Info("中奖广播-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CHOUJIANG_BROADCAST_REQ);
        }

        public static void Send_CMD_TASK_LIST_NEWPLAYER_REQ()
        {
            DebugLog.Info("新手任务-请求");
        }

        public static void Send_CMD_TASK_REWARD_NEWPLAYER_REQ()
        {
            DebugLog.Info("新手任务  领取奖励-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_REWARD_NEWPLAYER_REQ);
        }
        public static void Send_CMD_NEWPLAYERTASK_GETNEXT_REQ()
        {
            DebugLog.Info("新手悬赏任务-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_NEWPLAYERTASK_GETNEXT_REQ);
        }

        //xiuxiu
        public static void Send_CMD_XIUXIU_PRIZECONFIG_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_XIUXIU_PRIZECONFIG_REQ);
        }
        public static void Send_CMD_XIUXIU_NEXTTIME_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_XIUXIU_NEXTTIME_REQ);
        }
        public static void Send_CMD_XIUXIU_GETREWARD_REQ(System.Collections.Generic.List<CommonItemNum> num)
        {
           // The list is handed to SendGameRequest as is. Nothing here checks it for null or for
           // being empty.
           Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_XIUXIU_GETREWARD_REQ,num);
        }
        public static void Send_CMD_XIUXIU_USERSTART_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_XIUXIU_USERSTART_REQ);
        }
        
        //Xingyunfudai
        public static void Send_CMD_XINGYUNFUDAI_REMAINTIME_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_XINGYUNFUDAI_REMAINTIME_REQ);
        }

        public static void Send_CMD_NEWPLAYERTASK_GETREWARD_REQ(int data)
        {
            DebugLog.Info("新手悬赏任务  领取奖励-请求" + data);
            // The task value goes out as a bare int, the same value appended to the log line.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_NEWPLAYERTASK_GETREWARD_REQ, data);
        }

        public static void Send_CMD_TASK_LIST_DAILY_REQ()
        {
            DebugLog.Info("每日任务-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_LIST_DAILY_REQ);
        }
        public static void Send_CMD_TASK_REWARD_DAILY_REQ(int taskType)
        {
            DebugLog.Info("每日任务  领取奖励-请求:" + taskType);
            // taskType is sent as a bare int and not range-checked here.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_REWARD_DAILY_REQ, taskType);
        }

        public static void Send_CMD_TASK_CONFIG_FINISHALL_REQ()
        {
            DebugLog.Info("每日任务  领取完成所有日常任务奖励配置-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_CONFIG_FINISHALL_REQ);
        }

        public static void Send_CMD_TASK_REWARD_FINISHALL_REQ()
        {
            DebugLog.Info("每日任务  领取完成所有日常任务奖励-请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_REWARD_FINISHALL_REQ);
        }

        public static void Send_CMD_FIRSTCHARGE_GETREWARD_REQ()
        {
            DebugLog.Info("首充大礼  获取礼包 请求");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_FIRSTCHARGE_GETREWARD_REQ);
        }

        public static void Send_CMD_DEP_GOT_SIGN_REQ(paySign taskType)
        {
            // Logs at Error level rather than Info. Every field of taskType is read to build the
            // log text before the send, so the request only goes out once all of them can be read.
            DebugLog.Error("支付签名-请求->" + "channel_type:" + taskType.channel_type + "->UserID:" + taskType.UserID + "->BuyThingsID:" + taskType.BuyThingsID + "->BuyNum:" + taskType.BuyNum + "->CpsID:" + taskType.CpsID + "->lenChannelUID:" + taskType.lenChannelUID + "->channelUID:" + taskType.channelUID);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DEP_GOT_SIGN_REQ,taskType);
        }

        public static void Send_CMD_apple_receipt_REQ(ApplePay data)
        {
            DebugLog.Info("ios支付凭证上传");
            // One of two receipt uploads. This one takes ApplePay, while the next takes ApplePay2
            // and goes out under its own command.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_apple_receipt_REQ, data);
        }

        public static void Send_CMD_apple_receipt2_REQ(ApplePay2 data)
        {
            SOLMEREN.Lib.YLog.Log("ios支付凭证上传");
            // Same pattern as the ApplePay upload, but the log line goes through a separate logger
            // instead of DebugLog.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_apple_receipt2_REQ, data);
        }

        public static void Send_CMD_ITEM_USE_REQ(CommonItemNum data)
        {
            // itemId and itemNum are read for the log first, so data must be usable before the use
            // request is sent.
            DebugLog.Info("使用物品-请求->" + "itemId:" + data.itemId + "->itemNum:" + data.itemNum );
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_ITEM_USE_REQ, data);
        }

        public static void Send_CMD_LIUYAN_REQ(Liuyan data)
        {
            // The message text is written to the log in full before the request is sent.
            DebugLog.Info("提交留言->liuyan:" + data.liuyan);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_LIUYAN_REQ, data);
        }

        public static void Send_CMD_USERGUIDE_REQ()
        {
            DebugLog.Info("打开新手引导后通知服务器");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_USERGUIDE_REQ);
        }

        public static void Send_CMD_SHARE_STATUS_REQ()
        {
            Demo.Lib.DebugLog.Error("请求分享功能开关");
            // The share status and share config requests both send the SDK's getCpsID() value as
            // their only body, fetched fresh on each call.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_SHARE_STATUS_REQ,SdkConnect.SdkOthers.getCpsID());
        }

        public static void Send_CMD_SHARE_CONFIG_REQ()
        {
            Demo.Lib.DebugLog.Error("请求分享配置");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_SHARE_CONFIG_REQ,SdkConnect.SdkOthers.getCpsID());
        }

        public static void Send_CMD_INVITE_USERDETAIL_REQ()
        {
            Demo.Lib.DebugLog.Error("请求用户分享数据");
            // Unlike the two share requests above, this one sends no cps id.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_INVITE_USERDETAIL_REQ);
        }

        public static void Send_CMD_SHARE_REQ(int type)
        {
            Demo.Lib.DebugLog.Error("发送分享结果：" + type);
            // The share result type is sent as a bare int.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_SHARE_REQ, type);
        }

        public static void Send_CMD_INVITE_ACTIVE_REQ(uint code)
        {
            Demo.Lib.DebugLog.Error("发送用户邀请码：" + code);
            // The invite code goes out as a bare uint, not converted to a string.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_INVITE_ACTIVE_REQ, code);
        }

        public static void Send_CMD_COMMISION_REMAINMONEY_REQ()
        {
            Demo.Lib.DebugLog.Info("获得分成总额，余额等数据");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_COMMISION_REMAINMONEY_REQ);
        }

        public static void Send_CMD_COMMISION_GETCASH_REQ()
        {
            DebugLog.Info("提现");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_COMMISION_GETCASH_REQ);
        }

        public static void Send_CMD_COMMISION_GETLOG_REQ()
        {
            DebugLog.Info("返利明细");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_COMMISION_GETLOG_REQ);
        }
        public static void Send_CMD_ACTIVITY_HAPPYSEVENDAYS_REQ()
        {
            DebugLog.Info("请求领取新手7日大礼包");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_REQ);
        }

        public static void Send_CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REQ()
        {
            DebugLog.Info("请求新手7日大礼包配置");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REQ);
        }

        public static void Send_CMD_LIMITMALL_GETLIST_REQ()
        {
            DebugLog.Info("请求限时抢购商城");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_LIMITMALL_GETLIST_REQ);
        }

        public static void Send_CMD_DEP_GOT_CALL_SERVER_REQ(DepGotCallServer data)
        {
            DebugLog.Info("支付成功通知服务器,订单号" + data.orderId);
            // orderId is read for the log, and then the whole DepGotCallServer object is sent.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DEP_GOT_CALL_SERVER_REQ, data);
        }

        public static void Send_CMD_LOTTERY_SELCETNO_REQ(NewNo data)
        {
            DebugLog.Info("发送大乐透 " + data.No);
            DebugLog.Info("发送大乐透 pay " + data.payGold);
        }

        public static void Send_CMD_LOTTERY_TIME_REQ()
        {
            DebugLog.Info("大乐透 请求下一次开奖剩余时间");
        }
        
        public static void Send_CMD_LOTTERY_DETAIL_REQ()
        {
            DebugLog.Info("请求用户投注记录");
        }

        public static void Send_CMD_FIRSTCHARGE_NEXT_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_FIRSTCHARGE_NEXT_REQ);
        }

        public static void Send_CMD_ASSETBUNDLEVERSIONINFO_REQ()
        {
            AssetBundleVersionInfoReq req = new AssetBundleVersionInfoReq();
            // platform is a fixed 3 here, whereas Send_CMD_GAME_COMMON_CONFIG_REQ asks the SDK for
            // the platform id.
            req.platform = 3;
            req.cpsId = SdkConnect.SdkOthers.getCpsID();
            // Uses the full client version string rather than the server version pair used at
            // login.
            req.clientVersion = CalcUtil.GetClientVersionFull();
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_ASSETBUNDLEVERSIONINFO_REQ, req);
        }


        public static void Send_CMD_CAIJIN_CONFIG_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CAIJIN_CONFIG_REQ);
        }

        public static void Send_CMD_CAIJIN_DETAIL_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CAIJIN_DETAIL_REQ);
        }

        public static void Send_CMD_CAIJIN_USERINFO_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CAIJIN_USERINFO_REQ);
        }
        public static void Send_CMD_CAIJIN_CHOUJIANG_REQ(int caijinType)
        {
            // The caijin type is sent as a bare int with no check here.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CAIJIN_CHOUJIANG_REQ, caijinType);
        }

        public static void Send_CMD_COMMIT_FPS(CommitFPS fpss)
        {
            DebugLog.Info("提交FPS");
        }

        public static void Send_CMD_MULTIPLE1000_CONFIG_REQ()
        {
            DebugLog.Info("拉取锻造炮的配置");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_MULTIPLE1000_CONFIG_REQ);
        }

        public static void Send_CMD_MULTIPLE1000_CAILIAOBUY_REQ(int useCatalyst)
        {
            DebugLog.Info("请求材料锻造下级炮,是否使用催化剂:" + useCatalyst);
            // useCatalyst is an int sent bare; the value is passed on as given and not turned into
            // a bool here.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_MULTIPLE1000_CAILIAOBUY_REQ, useCatalyst);
        }

        public static void Send_CMD_MULTIPLE1000_GOLDBUY_REQ()
        {
            DebugLog.Info("请求金币锻造下级炮");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_MULTIPLE1000_GOLDBUY_REQ);
        }


        public static void Send_CMD_ITEM_USERSEND_REQ(itemUserSend data)
        {
            // userNick, itemId and itemNum are read for the log before the send, so data must be
            // fully set.
            DebugLog.Info("赠送物品,接受者昵称:" + data.userNick + ",物品id:" + data.itemId + ",物品数量:" + data.itemNum);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_ITEM_USERSEND_REQ, data);
        }

        public static void Send_CMD_BIGRACE_BASEINFONew_REQ()
        {
            DebugLog.Info("拉取大奖赛的配置数据");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BIGRACE_BASEINFONEW_REQ);
        }

        public static void Send_CMD_BIGRACE_FINISHINFO_REQ()//拉取大奖赛
        {
            DebugLog.Info("拉取大奖赛的比赛结果数据");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BIGRACE_FINISHINFO_REQ);
        }

        public static void Send_CMD_CHAT_MSG_REQ(CMDChat data)
        {
            // context and type are logged before the CMDChat object is sent, so a null data stops
            // the call before sending.
            DebugLog.Info("发送聊天消息:context" + data.context + ",type=" + data.type);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CHAT_MSG_REQ, data);
        }

        public static void Send_CMD_YUANBAO_PC_GETNUM_REQ()
        {
            DebugLog.Info("拉取自己的元宝");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_YUANBAO_PC_GETNUM_REQ);
        }

        public static void Send_CMD_PCYUANBAO_LIST_REQ()
        {
            DebugLog.Info("拉取可购买的元宝数量");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_PCYUANBAO_LIST_REQ);
        }

        public static void Send_CMD_MULTIPLE_7DAYS_CONFIG_REQ()
        {
            DebugLog.Info("拉取7日狂欢数据");
        }

        public static void Send_CMD_MULTIPLE_7DAYS_REWARD_REQ(int data)
        {
            DebugLog.Info("请求领取7日狂欢礼品" + data);
        }

        public static void Send_CMD_FESTIVAL_STATUS_REQ()
        {
            DebugLog.Info("请求活动小红点");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_FESTIVAL_STATUS_REQ);
        }

        public static void Send_CMD_QQ_LANZUAN_USERINFO_REQ()
        {
            DebugLog.Info("请求蓝钻信息");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_QQ_LANZUAN_USERINFO_REQ);
        }

        public static void Send_CMD_QQ_LANZUAN_GETLIBAO_REQ(int data)
        {
            DebugLog.Info("请求领取蓝钻奖励" + data);
            // The reward value is sent as a bare int; the lanzuan and huangzuan reward and
            // level-gift requests below follow the same shape.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_QQ_LANZUAN_GETLIBAO_REQ, data);
        }

        public static void Send_CMD_QQ_HUANGZUAN_USERINFO_REQ()
        {
            DebugLog.Info("请求黄钻信息");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_QQ_HUANGZUAN_USERINFO_REQ);
        }

        public static void Send_CMD_QQ_HUANGZUAN_GETLIBAO_REQ(int data)
        {
            DebugLog.Info("请求领取黄钻奖励" + data);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_QQ_HUANGZUAN_GETLIBAO_REQ, data);
        }

        public static void Send_CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REQ(int data)
        {
            DebugLog.Info("请求领取蓝钻等级礼包" + data);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REQ, data);
        }

        public static void Send_CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REQ(int data)
        {
            DebugLog.Info("请求领取黄钻等级礼包" + data);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REQ, data);
        }

        public static void Send_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REQ(uint data)
        {
            DebugLog.Info("拉取其他用户黄钻信息" + data);
            // The other user's id goes out as a bare uint, and the lanzuan variant below does the
            // same.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_QQ_HUANGZUAN_OTHER_USERINFO_REQ, data);
        }

        public static void Send_CMD_QQ_LANZUAN_OTHER_USERINFO_REQ(uint data)
        {
            DebugLog.Info("拉取其他用户蓝钻信息" + data);
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_QQ_LANZUAN_OTHER_USERINFO_REQ, data);
        }
        //夺宝系统
        public static void Send_CMD_DUOBAO_PRIZECONFIG_REQ()
        {
            DebugLog.Info("拉取夺宝配置");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DUOBAO_PRIZECONFIG_REQ);
        }
        //赠送限制
        public static void Send_CMD_CPSSENDITEM_REQ()
        {
            DebugLog.Info("赠送限制");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CPSSENDITEM_REQ);
        }

        public static void Send_CMD_DUOBAO_RESETPOOL_REQ(int data)
        {
            DebugLog.Info("拉取或主动重置夺宝奖池" + data);
            // The same int is sent whichever of the two actions named in the log is wanted;
            // nothing here tells them apart.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DUOBAO_RESETPOOL_REQ, data);
        }

        public static void Send_CMD_DUOBAO_START_REQ(int data)
        {
            DebugLog.Info("请求开始夺宝" + data);
            // The start value is sent as a bare int; the baijin start request below uses the same
            // shape under its own command.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DUOBAO_START_REQ, data);
        }

        public static void Send_CMD_DUOBAO_RANK_REQ()
        {
            DebugLog.Info("拉取积分排行");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DUOBAO_RANK_REQ);
        }

        public static void Send_CMD_DUOBAO_BAIJIN_PRIZECONFIG_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DUOBAO_BAIJIN_PRIZECONFIG_REQ);
        }

        public static void Send_CMD_DUOBAO_BAIJIN_START_REQ(int data)
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DUOBAO_BAIJIN_START_REQ, data);
        }

        

        public static void Send_CMD_CHARGEPOPUP_STATUS_REQ()
        {
            // Sends the SDK's cps id as the only body, read fresh on each call.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_CHARGEPOPUP_STATUS_REQ,SdkConnect.SdkOthers.getCpsID());
        }

        public static void Send_CMD_GETPAYTYPE_REQ()
        {
            // ResultResponse is used here as a request body. isSuccessed is always true,
            // reasonCode carries the cps id, and reason is a fixed string literal.
            ResultResponse req = new ResultResponse();
            req.isSuccessed = true;
            req.reasonCode = SdkConnect.SdkOthers.getCpsID();
            req.reason = "1.80.0";
            DebugLog.Info("拉取渠道支付方式");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GETPAYTYPE_REQ, req);
        }

        public static void Send_CMD_DAILYBUY_STATUS_REQ()
        {
            DebugLog.Info("拉取每日特惠今日已买过的商品");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DAILYBUY_STATUS_REQ);
        }
        
        public static void Send_CMD_MALL_CPSFORBID_REQ(int cpsId)
        {
            DebugLog.Info("渠道禁止显示的商城商品");
            // This and the next three requests take cpsId as an argument rather than reading it
            // from the SDK, so the caller decides which id is sent.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_MALL_CPSFORBID_REQ, cpsId);
        }
        
        public static void Send_CMD_XIAOYOUXI_STATUS_REQ(int cpsId)
        {
            DebugLog.Info("渠道禁止显示的小游戏");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_XIAOYOUXI_STATUS_REQ, cpsId);
        }

        public static void Send_CMD_BINDPHONE_STATUS_REQ(int cpsId)
        {
            DebugLog.Info("渠道手机绑定状态");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_BINDPHONE_STATUS_REQ, cpsId);
        }
        public static void Send_CMD_DAILY_TEHUI_STATUS_REQ(int cpsId)
        {
            DebugLog.Info("渠道特惠开放状态");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DAILY_TEHUI_STATUS_REQ,cpsId);
        }

        public static void Send_CMD_VIP_DAYFREEGOLD_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_VIP_DAYFREEGOLD_REQ);
        }

        public static void Send_CMD_VIP_DAILYPRESENTS_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_VIP_DAILYPRESENTS_REQ);
        }


        public static void Send_CMD_TASK_7DAYS_CONFIG_REQ()
        {
            DebugLog.Info("拉取新手七天乐");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_7DAYS_CONFIG_REQ);
        }

        public static void Send_CMD_TASK_7DAYS_REWARD_REQ()
        {
            DebugLog.Info("确认完成新手七天乐");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TASK_7DAYS_REWARD_REQ);
        }

        public static void Send_CMD_COMMIT_CHECK_BUTTON(CommitCheckButtonPanel checkBtn)
        {
            DebugLog.Info("点击按钮上报数据");
            // The CommitCheckButtonPanel object is passed through unchanged.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_COMMIT_CHECK_BUTTON, checkBtn);
        }
        
        public static void Send_CMD_GET_USERACTION_REQ()
        {
            DebugLog.Info("点击按钮是否上报");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GET_USERACTION_REQ);
        }

        public static void Send_CMD_LONGGONG_CONGIF()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_LONGGONG_CONGIF_REQ);
        }

        public static void Send_CMD_GAME_COMMON_CONFIG_REQ()
        {
            GameCommonConfigReq request = new GameCommonConfigReq();
            // The platform comes from the SDK here, unlike the fixed value in the asset bundle
            // request.
            request.platform = SdkConnect.SdkOthers.getPlatformId();
            request.cpsId = SdkConnect.SdkOthers.getCpsID();
            // The same version pair sent at login, so both requests stay in step.
            request.bigVersion = CalcUtil.GetServerVersion();
            request.littleVersion = CalcUtil.GetServerVersionLittle();
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GAME_COMMON_CONFIG_REQ,request);
        }

        public static void Send_CMD_YY_REWARD_CONFIG_REQ()
        {
            DebugLog.Info("yy特权配置");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_YY_REWARD_CONFIG_REQ);
        }

        public static void Send_CMD_YY_USERINFO_REQ()
        {
            DebugLog.Info("yy个人信息");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_YY_USERINFO_REQ);
        }

        public static void Send_CMD_YY_NEWPLAYER_REWARD_REQ()
        {
            DebugLog.Info("新手礼包");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_YY_NEWPLAYER_REWARD_REQ);
        }

        public static void Send_CMD_YY_LOGIN_REWARD_REQ()
        {
            DebugLog.Info("累计登陆礼包");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_YY_LOGIN_REWARD_REQ);
        }

        

        public static void Send_CMD_YY_MULTIPLE_REWARD_REQ(int cpsId)
        {
            DebugLog.Info("炮倍解锁礼包");
            // The argument is named cpsId but is sent as a plain int, exactly as received.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_YY_MULTIPLE_REWARD_REQ, cpsId);
        }

        public static void Send_CMD_YY_YYLEVEL_REWARD_REQ(int cpsId)
        {
            DebugLog.Info("yy等级礼包");
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_YY_YYLEVEL_REWARD_REQ, cpsId);
        }

        public static void Send_CMD_YY_SPECIALICON_STATUS_REQ()
        {
            DebugLog.Info("yy频道开关");
            // Sends the SDK's cps id as the body, read fresh on each call, like the share status
            // request.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_YY_SPECIALICON_STATUS_REQ, SdkConnect.SdkOthers.getCpsID());
        }

        public static void Send_CMD_GM_GOT_SERVERID_REQ(string nick)
        {
            GM_find_nick req = new GM_find_nick();
            // The nickname is wrapped in GM_find_nick as given, with no trimming or length check
            // here.
            req.nick = nick;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GM_GOT_SERVERID_REQ, req);
        }

        public static void Send_CMD_DAILYTASK_LIST_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DAILYTASK_LIST_REQ);
        }

        public static void Send_CMD_DAILYTASK_HUOYUE_LIST_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DAILYTASK_HUOYUE_LIST_REQ);
        }

        public static void Send_CMD_DAILYTASK_GETREWARD_REQ(int taskId)
        {
            DailyTaskGetRewardRep req = new DailyTaskGetRewardRep();
            // The task id is wrapped in a DailyTaskGetRewardRep object rather than sent bare.
            req.taskId = taskId;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DAILYTASK_GETREWARD_REQ, req);
        }

        public static void Send_CMD_DAILYTASK_HUOYUE_GETREWARD_REQ(int huoyueType,int huoyueId)
        {
            DailyTaskGetHuoyueReward req = new DailyTaskGetHuoyueReward();
            req.huoyueType = huoyueType;
            // The huoyueId argument is stored in the huoyueduNum field, so the server receives it
            // under that field name.
            req.huoyueduNum = huoyueId;
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_DAILYTASK_HUOYUE_GETREWARD_REQ, req);
        }

        public static void Send_CMD_TITLE_CONFIG_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TITLE_CONFIG_REQ);
        }

        public static void Send_CMD_TITLE_USERINFO_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TITLE_USERINFO_REQ);
        }

        public static void Send_CMD_TITLE_USER_NOW_USE_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TITLE_USER_NOW_USE_REQ);
        }

        public static void Send_CMD_TITLE_USER_CHANGE_REQ(int titileId)
        {
            // The title id is sent as a bare int and not checked here.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_TITLE_USER_CHANGE_REQ, titileId);
        }

        public static void Send_CMD_GROUPBUY_CONFIG_LIST_REQUEST()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GROUPBUY_CONFIG_LIST_REQ);
        }

        public static void Send_CMD_GROUPBUY_GET_BUY_INFO_REQUEST()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GROUPBUY_GET_BUY_INFO_REQ);
        }

        public static void Send_CMD_GROUPBUY_REWARD_REQUEST(int id)
        {
            // The group-buy id is sent as a bare int.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GROUPBUY_REWARD_REQ,id);
        }

        public static void Send_CMD_GROUPBUY_ACTIVITY_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_GROUPBUY_ACTIVITY_REQ);
        }

        public static void Send_CMD_FIRSTCHARGE_7DAYS_USERINFO_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_FIRSTCHARGE_7DAYS_USERINFO_REQ);
        }

        public static void Send_CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE_REQ);
        }

        public static void Send_CMD_FIRSTCHARGE_7DAYS_GETREWARD_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_FIRSTCHARGE_7DAYS_GETREWARD_REQ);
        }
        //龙晶一键兑换global
        public static void CMD_LONGJING_TO_DAODAN_REQ()
        {
            // The remaining methods drop the Send_ prefix but follow the same pattern: a single
            // command with no body.
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_LONGJING_TO_DAODAN_REQ);
        }
        //玩家剩余龙晶global
        public static void CMD_LONGJING_REMIAN_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_LONGJING_REMIAN_REQ);
        }

        public static void CMD_LAST_RANK_INFOS_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_LAST_RANK_INFOS_REQ);
        }

        public static void CMD_WORLDBOSS_INFO_REQ()
        {
            Demo.Lib.NetUtil.SendGameRequest(Message_First_CMD.CMD_WORLDBOSS_INFO_REQ);
        }
    }
}
