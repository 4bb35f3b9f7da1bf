/*
 * Assigns a fixed integer code to each kind of message. Most codes are arranged by feature into
 * numeric bands, and within a band a reply usually sits at its request's value plus one, for
 * example 3800 and 3801. Members are not declared in value order: the 24150, 30100, 40300 and
 * 90000 groups appear before lower values. Only the number carries meaning, not the position. Any
 * peer that stores or exchanges these numbers must use the same values, so giving an existing
 * member a new number changes what that number means to such a peer.
 */
namespace Demo.Common.Network {
    /// <summary>
    /// No base type is given, so the underlying type is int, and every value shown fits in it. Each
    /// member has an explicit initializer, so inserting a member anywhere leaves the others'
    /// numbers unchanged. Casting an int that matches no member still succeeds. The result is an
    /// unnamed value: Enum.IsDefined returns false for it, and ToString gives the bare number, so
    /// code that reads a code from outside can check it before switching on it.
    /// </summary>
    public enum Message_First_CMD {

        /// <summary>
        /// 70 is the lowest value and no member is 0. That means default(Message_First_CMD), or an
        /// uninitialised field of this type, holds a value that matches no named code.
        /// </summary>
        CMD_MODIFY_NICK_CACHE = 70, // 后台刷新昵称缓存

        /// <summary>
        /// This kick notice and the one at 250 are one-way codes. No member holds 151 or 251, so
        /// neither has a reply at value plus one.
        /// </summary>
        CMD_USER_SESSION_REP = 150, //CMD_USER_SESSION_REP用户在别处登录被踢，当登录服发现后台指定用户登录多个设备，则会踢掉之前登录玩家

        CMD_USER_KICKUSER_OFFLINEREP = 250, //CMD_USER_KICKUSER_OFFLINEREP用户在连接游戏服重复登录被踢，当游戏服连接中重复登录，则会断开之前登录玩家

        /// <summary>
        /// Plain request and reply pair at 500 and 501, following the reply = request + 1 rule.
        /// </summary>
        CMD_DEP_GOLD_BY_RMB = 500,
        CMD_DEP_GOLD_BY_RMB_REP = 501,
        /// <summary>
        /// A request at 510 has two possible answers, 511 for success and 512 for failure. A
        /// handler waiting on 510 therefore has to recognise both codes, not only 511.
        /// </summary>
        CMD_DEP_GOT_SIGN_REQ = 510,     //  Assy -> DSDK 获取签名
        CMD_DEP_GOT_SIGN_REP = 511,     //  DSDK -> Assy 获取签名回复
        CMD_DEP_GOT_SIGN_FAILED_REP = 512,     //  DSDK -> Assy 获取签名回复失败
        /// <summary>
        /// 520 stands alone; no member is 521.
        /// </summary>
        CMD_DEP_GOT_CALL_SERVER_REQ = 520,     //  DSDK -> Assy 获取电话回复失败

        /// <summary>
        /// There are two request codes, 550 and 551, but only one reply code, 552. By the plus-one
        /// rule, 552 follows 551, not 550.
        /// </summary>
        CMD_apple_receipt_REQ = 550,    //客户端上传苹果收据
        CMD_apple_receipt2_REQ = 551,    //客户端上传苹果收据
        CMD_apple_receipt2_REP = 552,   //客户端上传苹果收据失败

        /// <summary>
        /// The 7-day group uses 700 to 703 and the 31-day group continues at 704 to 709. The longer
        /// group has one extra pair, 706 and 707, which the 7-day group has no counterpart for.
        /// </summary>
        CMD_TASK_7DAY_QIANDAO_REQ = 700,
        CMD_TASK_7DAY_QIANDAO_REP = 701,
        CMD_TASK_7DAY_QIANDAO_GETINFO_REQ = 702,
        CMD_TASK_7DAY_QIANDAO_GETINFO_REP = 703,


        CMD_TASK_31DAY_QIANDAO_REQ = 704,
        CMD_TASK_31DAY_QIANDAO_REP = 705,
        CMD_TASK_31DAY_BUQIANDAO_REQ = 706,
        CMD_TASK_31DAY_BUQIANDAO_REP = 707,
        CMD_TASK_31DAY_QIANDAO_GETINFO_REQ = 708,
        CMD_TASK_31DAY_QIANDAO_GETINFO_REP = 709,


        /// <summary>
        /// 800 stands alone with no reply member. The pair for daily total points starts at 850.
        /// </summary>
        CMD_SCORE_REWARD_PLAYGAME_REQ = 800,
        CMD_SCORE_GOTINFO_REQ = 850,   //用户获得所有当天得到总积分
        CMD_SCORE_GOTINFO_REP = 851,

        /// <summary>
        /// Single one-way code; no member is 901.
        /// </summary>
        CMD_SET_REFERRALS = 900,        //设置推荐码

        /// <summary>
        /// 1000 to 1002 are standalone codes with no REQ or REP suffix, not request/reply pairs.
        /// </summary>
        CMD_STR = 1000, // 在登录GameServer以前 不允许发包
        CMD_KEEP_ONLINE = 1001,
        CMD_DISCONNECT = 1002,

        /// <summary>
        /// 1500/1501, 1600/1601 and 1700/1701 are three separate pairs, each in its own hundred,
        /// and each reply is its request plus one.
        /// </summary>
        CMD_GOT_GAMES_ONLINENUM_REQ = 1500,  // 获取游戏人数请求
        CMD_GOT_GAMES_ONLINENUM_REP = 1501,

        CMD_GOT_NOW_GS_STATE_REQ = 1600,  // 获取游戏服状态
        CMD_GOT_NOW_GS_STATE_REP = 1601,

        CMD_GM_GOT_SERVERID_REQ = 1700,  // 根据玩家ID获得服务器ID
        CMD_GM_GOT_SERVERID_REP = 1701,

        /// <summary>
        /// Pair at 2000 and 2001; 2300 below it is a standalone push with no reply member.
        /// </summary>
        CMD_COST_PUBLIC_RES_REQ = 2000,  // 从配置库中提取消耗状态值X，向游戏服请求消耗巨鲸或者大王的状态资源
        CMD_COST_PUBLIC_RES_REP = 2001,

        CMD_NOTICE = 2300,              //公告

        /// <summary>
        /// Declared here, but the values are 24150 and up. They belong numerically among the 24000s
        /// further down, next to 24100 and 24120, not next to the 2000s around them.
        /// </summary>
        CMD_GET_USERACTION_REQ = 24150, //获取玩家整体行为数据
        CMD_GET_USERACTION_REP = 24151, //获取玩家整体行为数据回复

        CMD_GET_CANNONSKIN_CONFIG_REQ = 24200,           //获取玩家炮台皮肤配置数据
        CMD_GET_CANNONSKIN_CONFIG_REP = 24201,           //获取玩家炮台皮肤配置数据回复
        /// <summary>
        /// 24202 and 24203 are two one-way reports in opposite directions, not a request and its
        /// reply, even though they are adjacent.
        /// </summary>
        CMD_GAMESERVER_REPORT_CANNONSKIN = 24202,       //游戏服务器发送给客户端
        CMD_CLIENT_REPORT_CANNONSKIN = 24203,       //客户端发送给游戏服务器

        /// <summary>
        /// 2500 to 2519 are ten back-to-back pairs, each an even request followed by its odd reply.
        /// For example, the upgrade request is 2506 and its reply is 2507. The pairs for the
        /// thousand-level shells continue the same run at 2516 to 2519.
        /// </summary>
        CMD_GET_CANNONCONFIG_REQ = 2500,    //获取炮台属性配置列表
        CMD_GET_CANNONCONFIG_REP = 2501,
        CMD_GET_USERCANNON_REQ = 2502,      //获取玩家当前炮台信息
        CMD_GET_USERCANNON_REP = 2503,
        CMD_SYNCANNON_REQ = 2504,           //同步炮台信息
        CMD_SYNCANNON_REP = 2505,
        CMD_UPGRADECANNON_REQ = 2506,       //升级炮台请求
        CMD_UPGRADECANNON_REP = 2507,
        CMD_BUY_NOLIMITCANNON_REQ = 2508,   //购买无限火炮请求
        CMD_BUY_NOLIMITCANNON_REP = 2509,
        CMD_GET_MULTIPLECONFIG_REQ = 2510,  //获取玩家炮弹配置列表请求
        CMD_GET_MULTIPLECONFIG_REP = 2511,
        CMD_GET_USERMULTIPLE_REQ = 2512,    //获取玩家当前炮弹请求
        CMD_GET_USERMULTIPLE_REP = 2513,
        CMD_BUY_CANNONMULTIPLE_REQ = 2514,  //请求购买解锁炮弹
        CMD_BUY_CANNONMULTIPLE_REP = 2515,
        CMD_GET_MULTIPLECONFIG1000_REQ = 2516, //获取玩家1000炮弹配置列表请求
        CMD_GET_MULTIPLECONFIG1000_REP = 2517, //获取玩家1000炮弹配置列表回复
        CMD_BUY_CANNONMULTIPLE1000_REQ = 2518, //请求购买1000炮弹请求
        CMD_BUY_CANNONMULTIPLE1000_REP = 2519, //请求购买1000炮弹回复

        /// <summary>
        /// Standalone code; no member is 2901.
        /// </summary>
        CMD_FANGCHENMI_NOTE = 2900,         //防沉迷实物物品的说明

        /// <summary>
        /// The reply at 3501 carries one item, going by its name, so a list request may bring back
        /// several 3501 messages. The second shop group at 3504 to 3507 repeats this layout shifted
        /// by 4: 3500 maps to 3504 and 3502 maps to 3506.
        /// </summary>
        CMD_SHOP_ALLTHINGS_REQUEST = 3500,
        CMD_SHOP_SINGLE_THINGS_REP = 3501,
        CMD_SHOP_BUY_REQUEST = 3502,
        CMD_SHOP_BUY_REP = 3503,

        CMD_YUANBAO_SHOP_ALLTHINGS_REQUEST = 3504,  //请求当前在售商品列表
        CMD_YUANBAO_SHOP_SINGLE_THINGS_REP = 3505,  //回复单个商品信息
        CMD_YUANBAO_SHOP_BUY_REQUEST = 3506,        //请求购买商品
        CMD_YUANBAO_SHOP_BUY_REP = 3507,            //回复购买商品

        /// <summary>
        /// 3600 takes the even slot. The pairs that follow, 3601 to 3614, start on odd numbers, so
        /// in this band requests are odd and replies even. Parity is not a reliable way to tell
        /// requests from replies; only the plus-one rule holds.
        /// </summary>
        CMD_REG_REWARD = 3600,          //输入推荐码获取奖励

        CMD_VIP_GET_REWARD_ONLINE_REQ = 3601,   //请求领取VIP悬赏返利
        CMD_VIP_GET_REWARD_ONLINE_REP = 3602,   //回复领取VIP悬赏返利成功
        CMD_VIP_WITHDRAW_REWARD_REQ = 3603,   //请求提现VIP悬赏返利
        CMD_VIP_WITHDRAW_REWARD_REP = 3604,   //回复提现VIP悬赏返利成功

        CMD_REWARD_CHILD_GET_REQ = 3605,   //请求领取推荐下线返利
        CMD_REWARD_CHILD_GET_REP = 3606,   //回复领取推荐下线返利成功
        CMD_REWARD_CHILD_WITHDRAW_REQ = 3607,   //请求提现推荐下线返利
        CMD_REWARD_CHILD_WITHDRAW_REP = 3608,   //回复提现推荐下线返利成功
        CMD_REWARD_GAMETIME_GET_REQ = 3609,   //请求领取游戏时长返利
        CMD_REWARD_GAMETIME_GET_REP = 3610,   //回复领取游戏时长返利成功
        CMD_REWARD_TIMEREWARD_GET_REQ = 3611,   //请求领取整点返利
        CMD_REWARD_TIMEREWARD_GET_REP = 3612,   //回复领取整点返利成功
        CMD_REWARD_TIMECONFIG_GET_REQ = 3613,   //请求整点返利配置
        CMD_REWARD_TIMECONFIG_GET_REP = 3614,   //回复整点返利配置成功

        /// <summary>
        /// Pair at 3700 and 3701; the name is used as it stands.
        /// </summary>
        CMD_LONGGONG_CONGIF_REQ = 3700, //龙宫宝箱奖励
        CMD_LONGGONG_CONGIF_REP = 3701,

        /// <summary>
        /// Four pairs from 3800 to 3807, each even request followed by its odd reply.
        /// </summary>
        CMD_BANK_SAVEIN_REQ = 3800,     //请求存钱进银行
        CMD_BANK_SAVEIN_REP = 3801,     //回复存钱进银行
        CMD_BANK_TAKEOUT_REQ = 3802,    //请求从银行取钱
        CMD_BANK_TAKEOUT_REP = 3803,    //回复从银行取钱
        CMD_BANK_GETINFO_REQ = 3804,    //请求银行信息
        CMD_BANK_GETINFO_REP = 3805,    //回复银行信息
        CMD_BANK_GETLOG_REQ = 3806,     //请求银行日志
        CMD_BANK_GETLOG_REP = 3807,     //回复银行日志

        /// <summary>
        /// 3900 is a reply-named code with no request at 3899. The pairs from 3901 to 3908 start on
        /// odd numbers, so this band's requests are odd.
        /// </summary>
        CMD_LOGIN_NEEDVERIFY_REP = 3900,    //设备需要验证
        CMD_LOGIN_WITH_VERIFY_REQ = 3901,    //附带验证码的登录请求
        CMD_LOGIN_WITH_VERIFY_REP = 3902,    //附带验证码的登录回复
        CMD_LOGIN_OPEN_REQ = 3903,    //开启账号登录免验证
        CMD_LOGIN_OPEN_REP = 3904,    //开启账号登录免验证回复
        CMD_LOGIN_CLOSE_REQ = 3905,    //关闭账号登录免验证
        CMD_LOGIN_CLOSE_REP = 3906,    //关闭账号登录免验证回复
        CMD_BIND_PHONE_REQ = 3907,     //绑定手机号
        CMD_BIND_PHONE_REP = 3908,     //绑定手机号回复

        /// <summary>
        /// This pair uses the suffixes _Request and _Rep, not _REQ and _REP. Enum.Parse and
        /// Enum.TryParse match names case-sensitively unless told to ignore case, so a lookup built
        /// from the usual suffix will not find these members.
        /// </summary>
        CMD_REG_USER_Request = 4000,    //注册新用户
        CMD_REG_USER_Rep = 4001,

        /// <summary>
        /// 4100 and 4101 are adjacent but are two separate messages, not a request and its reply.
        /// </summary>
        CMD_UPDATE_USER_GOLD = 4100,    //请求更新用户进游戏房的元宝

        CMD_UPDATE_USER_INFO = 4101,    //更新用户信息

        /// <summary>
        /// 4200 stands alone. The head-picture and nickname pair follows at 4300 and 4301.
        /// </summary>
        CMD_SERVER_CONFIG = 4200,   //服务器配置
        CMD_UPDATE_HEAD_PIC_NICK_REQ = 4300,    //请求修改头像,昵称
        CMD_UPDATE_HEAD_PIC_NICK_REP = 4301,    //回复修改头像,昵称

        /// <summary>
        /// 4400 to 4403 hold two pairs that share the 44xx band, one for the nickname and one for
        /// the password.
        /// </summary>
        CMD_UPDATE_NICK_REQ = 4400, //请求修改昵称
        CMD_UPDATE_NICK_REP = 4401,

        CMD_UPDATE_NICK_PSW_REQ = 4402, //请求修改密码
        CMD_UPDATE_NICK_PSW_REP = 4403,

        /// <summary>
        /// Standalone code at 4500 with no reply member.
        /// </summary>
        CMD_USER_GOT_ALLGAMELIST = 4500,    //获取游戏列表

        /// <summary>
        /// In 4600 to 4608 only some codes have a reply at value plus one. 4602, 4603 and 4604 are
        /// one-way, and 4605 answers the new-mail notice at 4604. Don't assume value plus one is a
        /// reply in this band.
        /// </summary>
        CMD_MAIL_GOTALL_REQ = 4600,     //获取邮件列表
        CMD_MAIL_GOTALL_REP = 4601,
        CMD_MAIL_READED_REQ = 4602,     //标记邮件已读
        CMD_MAIL_DELETE_ONE_REQ = 4603, //删除单封邮件
        CMD_MAIL_ADDNEW = 4604,         //增加新邮件
        CMD_MAIL_NEWMAIL_REP = 4605,    //回复新邮件
        CMD_MAIL_GETITEM_REQ = 4606,    //提取邮件物品
        CMD_MAIL_GETITEM_REP = 4607,    //回复提取邮件物品
        CMD_MAIL_NEW_FINDUSER = 4608,    //回复提取玩家帐户信息,以回复发件人昵称


        /// <summary>
        /// 4700 to 4703 are two pairs, and 4704 stands alone with no reply member.
        /// </summary>
        CMD_BILL_GOTALL_REQ = 4700,     //获取单据列表
        CMD_BILL_GOTALL_REP = 4701,
        CMD_BILL_GIVE_MONEY_REQ = 4702, //转赠给朋友
        CMD_BILL_GIVE_MONEY_REP = 4703,
        CMD_BILL_PRODUCE_GAME_RES_REQ = 4704, //回复提取单据中所有已完成订单物品

        /// <summary>
        /// This reply uses the suffix _RES. The turntable codes continue in the same hundred at
        /// 4802 to 4804, where one request at 4802 is followed by two replies, 4803 and 4804. The
        /// validation pair sits apart at 4820 and 4821.
        /// </summary>
        CMD_USER_RECONNET_REQ = 4800,   //断线重连
        CMD_USER_RECONNET_RES = 4801,

        CMD_ACTIVITY_ZHUANPAN_START_REQ = 4802, //转盘活动
        CMD_ACTIVITY_ZHUANPAN_START_REP = 4803,
        CMD_ACTIVITY_ZHUANPAN_RESULT_REP = 4804,
        CMD_ACTIVITY_REWARD_TICKET_REQ = 4820,  //参加转盘活动验证
        CMD_ACTIVITY_REWARD_TICKET_REP = 4821,

        /// <summary>
        /// Standalone code at 4950.
        /// </summary>
        CMD_USER_SELECTGAMEID = 4950,     //游戏大厅进入游戏

        /// <summary>
        /// From 5000 to 5037 most codes stand alone. Where a request has outcomes, they appear as
        /// separate codes rather than as a plus-one reply, for example 5006 with 5007 and 5008.
        /// </summary>
        CMD_LOGIN = 5000,   //登录请求
        CMD_LOGIN_ERROR = 5001,   //登录错误

        CMD_LOGIN_SUCCESSFUL = 5002,

        CMD_GotAll_GAMESERVER_LIST = 5003,      //获取游戏级当前的所有游戏
        CMD_ALL_GAMESERVER_LIST = 5004,    //获取游戏级服务器当前列表

        CMD_USER_DISCONNECT = 5005, //断开连接

        CMD_USER_SELECTGAMETYPE = 5006,     //普通玩家选择游戏

        /// <summary>
        /// Success and failure of the 5006 selection are told apart by the code itself, 5007 for
        /// success and 5008 for failure. No member holds 5009, and the next code is 5010.
        /// </summary>
        CMD_USER_SELECTGAMETYPE_REP_TRUE = 5007,

        CMD_USER_SELECTGAMETYPE_REP_FALSE = 5008,

        CMD_GAMESERVER_CLOSE = 5010,        //通知登录服，游戏服断开连接。

        /// <summary>
        /// The outcomes of this registration are 5013 for success and 5014 for failure. 5012, which
        /// lies between them, is a different message.
        /// </summary>
        CMD_PEER_REG_IN_GAMECENTER = 5011,  //注册登录服到中心服

        CMD_LOGINSERVER_REG_IN_GAMESERVER = 5012,  //游戏服存储登录服信息

        CMD_PEER_REG_REP_TRUE = 5013,      //注册成功

        CMD_PEER_REG_REP_FALSE = 5014,     //注册失败


        CMD_OTHER_USER_EXIT = 5015, //其他人登录，让此玩家离开此服务器。

        CMD_USE_ALREADY_LOGIN = 5016,   //用户已经登陆

        CMD_USER_LEAVE_GAMESERVER = 5017,   //用户离开感兴趣的游戏服务器

        CMD_SET_USER_GAMEING = 5018,     //设置用户游戏游戏中

        CMD_SET_USER_NOT_GAMEING = 5019, //设置用户游戏游戏中
        /// <summary>
        /// The LAST_ variants at 5020 and 5021 follow the plain variants at 5018 and 5019, so each
        /// state has two codes, 2 apart.
        /// </summary>
        CMD_LAST_SET_USER_GAMEING = 5020,     //设置用户游戏游戏中  (防止游戏大厅进入游戏，未进入桌子而 设置用户游戏游戏中)

        CMD_LAST_SET_USER_NOT_GAMEING = 5021, //设置用户游戏游戏中 (防止游戏大厅进入游戏，未进入桌子而 设置用户游戏游戏中)

        CMD_USER_RESELECT_GAME_SERVER = 5022, //用户退出公司平台游戏服到大厅，服务器驻留记录

        /// <summary>
        /// 5023 and 5024 form a yes/no pair distinguished by the _NO suffix, not by REQ and REP.
        /// </summary>
        CMD_USER_IS_GOON_BEFORE_GAME = 5023,  //断线重连

        CMD_USER_IS_GOON_BEFORE_GAME_NO = 5024, //断线重连

        CMD_USER_FINISH_TASK = 5025,            //发送玩家完成的任务

        CMD_NEWS_SYSTEM = 5026,                 //系统向玩家发送信息

        CMD_USERGOT_SYSTEM_NEWS = 5027,         //玩家请求所有system信息

        /// <summary>
        /// 5028 to 5031 are two request/reply pairs. 5032 to 5037 are mostly one-way, with a reply
        /// at 5036 for the gift request at 5035.
        /// </summary>
        CMD_GET_ITEMINFO_REQ = 5028,            //获得一个物品配置的信息

        CMD_GET_ITEMINFO_REP = 5029,

        CMD_GET_BAGITEM_REQ = 5030,             //获得背包中物品

        CMD_GET_BAGITEM_REP = 5031,

        CMD_BAG_THINGINFO_REP = 5032,           //背包新产生物品，通知玩家

        CMD_BAG_USE_THINGS = 5033,              //使用背包物品

        CMD_MSG_LABA = 5034,                    //使用喇叭

        CMD_GIVE_MONEY = 5035,                  //赠送元宝
        CMD_GIVE_MONEY_REP = 5036,

        CMD_ERR_MSGBOX = 5037,                  //报错信息



        /// <summary>
        /// Standalone code at 5100. The self-info and server-list pairs follow at 5400/5401 and
        /// 5450/5451.
        /// </summary>
        CMD_COMMIT_CHECK_BUTTON = 5100,         //需要通过审核的按钮

        CMD_GET_SELF_INFO_REQ = 5400,           //获取自己的信息
        CMD_GET_SELF_INFO_REP = 5401,

        CMD_GET_GAME_TYPE_SERVER_LIST_REQ = 5450,  //获取某个游戏类型服务器的列表
        CMD_GET_GAME_TYPE_SERVER_LIST_REP = 5451,

        /// <summary>
        /// The game module codes run from 5500 to 5506 and from 5520 to 5525, with no members from
        /// 5507 to 5519.
        /// </summary>
        CMD_GAME_NIUNIU = 5500,                 //玩家新增模块

        CMD_GAME_NIUNIUSAIZHI = 5501,           //玩家新增模块

        CMD_GAME_GANDENGYAN_SAIZHI = 5502,      //玩家新增模块

        CMD_GAME_HAPPY_DOUDIZHU = 5503,         //玩家新增模块

        CMD_GAME_NORMAL_DOUDIZHU = 5504,        //玩家新增模块

        CMD_GAME_HAPPY_DOUDIZHU_SAIZHI = 5505,        //玩家新增模块

        CMD_GAME_NORMAL_DPIDIDZHU_SAIZHI = 5506,        //玩家新增模块

        CMD_GAME_GUESS_COIN = 5520,        //玩家新增模块

        CMD_GAME_ZHAJINHUA = 5521,          //玩家新增模块

        CMD_GAME_SANGONG = 5522,            //玩家新增模块

        CMD_GAME_BUYU = 5523,               //玩家新增模块

        /// <summary>
        /// This member's prefix is GMD_ rather than CMD_, so a search or filter on the CMD_ prefix
        /// will miss it.
        /// </summary>
        GMD_GAME_ERMJ = 5524,               //ERMJ模块

        CMD_GAME_LABA = 5525,

        /// <summary>
        /// The three fishing tiers are spaced 100 apart, at 5600, 5700 and 5800.
        /// </summary>
        CMD_GAME_BYCHUJI = 5600,            //捕鱼初级场

        CMD_GAME_BYZHONGJI = 5700,          //捕鱼中级场

        CMD_GAME_BYGAOJI = 5800,            //捕鱼高级场

        /// <summary>
        /// 1000000 is the largest value and lies far from every feature band, so it cannot clash
        /// with the numbered codes around it. It is declared between 5800 and 20000 but is ordered
        /// by value alone.
        /// </summary>
        CMD_NETWORK_EXCEPTION = 1000000,    //当网络异常（多半因为连接断开）抛异常的时候，Session通知客户端


        /// <summary>
        /// Pair at 20000 and 20001. The thousand-level group follows at 20020 to 20025 as three
        /// even/odd pairs.
        /// </summary>
        CMD_GAME_LIFEGOLD_REQ = 20000,      //玩家请求终级炮康配置
        CMD_GAME_LIFEGOLD_REP = 20001,

        CMD_MULTIPLE1000_CONFIG_REQ = 20020,    //请求小王子配置
        CMD_MULTIPLE1000_CONFIG_REP = 20021,    //请求小王子配置回复
        CMD_MULTIPLE1000_GOLDBUY_REQ = 20022,   //请求小王子金币购买
        CMD_MULTIPLE1000_GOLDBUY_REP = 20023,   //请求小王子配置返回
        CMD_MULTIPLE1000_CAILIAOBUY_REQ = 20024, //请求小王子材料购买
        CMD_MULTIPLE1000_CAILIAOBUY_REP = 20025,  //小王子购买返回

        /// <summary>
        /// 20100 to 20103 are pairs. 20104, 20105 and 20106 are one-way pushes, so the pairs from
        /// 20107 start on odd numbers: 20107 with 20108, 20109 with 20110, and 20111 with 20112.
        /// </summary>
        CMD_VIP_DESCRIPTION_REQ = 20100,
        CMD_VIP_DESCRIPTION_REP = 20101,
        CMD_EXP_GETCONFIG_REQ = 20102,
        CMD_EXP_GETCONFIG_REP = 20103,
        CMD_VIP_LEVELUP = 20104,
        CMD_EXP_LEVELUP = 20105,
        CMD_VIP_DAYFREEGOLD = 20106,	//推送每日免费金币	
        CMD_VIP_DAYFREEGOLD_REQ = 20107,//请求领取免费金币
        CMD_VIP_DAYFREEGOLD_REP = 20108,//请求领取免费金币回复
        CMD_VIP_CONFIG_REQ = 20109, //请求VIP配置
        CMD_VIP_CONFIG_REP = 20110,
        CMD_VIP_DAILYPRESENTS_REQ = 20111,//请求VIP每日礼包
        CMD_VIP_DAILYPRESENTS_REP = 20112,


        /// <summary>
        /// There are two sign-up groups: 20200 to 20205 and 20250 to 20257. Both hold a user
        /// sign-up pair, at 20202/20203 and 20254/20255, as separate codes.
        /// </summary>
        CMD_SIGNUP_MONTHCONFIG_REQ = 20200,//签到月份数据配置
        CMD_SIGNUP_MONTHCONFIG_REP = 20201,
        CMD_SIGNUP_USERSIGNUP_REQ = 20202, //用户签到
        CMD_SIGNUP_USERSIGNUP_REP = 20203,
        CMD_SIGNUP_LEIJIREWARD_REQ = 20204,//领取要求数量金币
        CMD_SIGNUP_LEIJIREWARD_REP = 20205,
        CMD_SIGNUP_CONFIG_REQ = 20250,//签到数据配置
        CMD_SIGNUP_CONFIG_REP = 20251,
        CMD_SIGNUP_USERDETAIL_REQ = 20252,//用户签到数据请求
        CMD_SIGNUP_USERDETAIL_REP = 20253,
        CMD_SIGNUP_USERSIGN_REQ = 20254,//用户签到
        CMD_SIGNUP_USERSIGN_REP = 20255,
        CMD_SIGNUP_LEIJI_REQ = 20256, //领取累计奖励
        CMD_SIGNUP_LEIJI_REP = 20257,

        CMD_SYSTIME_GET_REQ = 20300, //获取系统时间
        CMD_SYSTIME_GET_REP = 20301,

        /// <summary>
        /// One request at 20400 has two replies split by ranking type, 20401 and 20402.
        /// </summary>
        CMD_RANK_TODAY_REQ = 20400, //获得经验HILI排行
        CMD_RANK_TODAY_EXP_REP = 20401,
        CMD_RANK_TODAY_FISH_REP = 20402,//获得钓鱼排行

        /// <summary>
        /// 20500 to 20509 are pairs. 20510 and 20511 are one-way notices, and 20512 onward are
        /// even-request pairs again.
        /// </summary>
        CMD_MALL_GETLIST_REQ = 20500, //请求免费金币
        CMD_MALL_GETLIST_REP = 20501,
        CMD_DUIHUANMALL_GETLIST_REQ = 20502, //请求兑换物品列表
        CMD_DUIHUANMALL_GETLIST_REP = 20503,
        CMD_MALL_BUY_REQ = 20504,//购买兑换物品
        CMD_MALL_BUY_REP = 20505,
        CMD_DUIHUANLOG_REQ = 20506,//兑换记录
        CMD_DUIHUANLOG_REP = 20507,
        CMD_LIMITMALL_GETLIST_REQ = 20508,//请求抢购列表
        CMD_LIMITMALL_GETLIST_REP = 20509,
        CMD_LIMITMALL_BUY_REP = 20510,//牙雕物品被抢购
        CMD_MALL_GOODSCANCEL = 20511,//物品取消售卖

        CMD_DAILYBUY_STATUS_REQ = 20512, //请求抢购刷新时间
        CMD_DAILYBUY_STATUS_REP = 20513,

        CMD_MALL_CPSFORBID_REQ = 20514,//CPS商城禁用请求
        CMD_MALL_CPSFORBID_REP = 20515,//CPS商城禁用回复

        /// <summary>
        /// 20600/20601 and the month-card codes 20700 to 20703 are plain even/odd pairs.
        /// </summary>
        CMD_CDKEY_REQ = 20600,//请求用户兑换码
        CMD_CDKEY_REP = 20601,

        CMD_MONTHCARD_GETREWARD_REQ = 20700, //请求用户领取月卡每日奖励
        CMD_MONTHCARD_GETREWARD_REP = 20701,
        CMD_MONTHCARD_STATUS_REQ = 20702,//请求用户月卡信息
        CMD_MONTHCARD_STATUS_REP = 20703,

        /// <summary>
        /// The next-charge pair at 21800 and 21801 is declared beside the 20800 pair but is 1000
        /// higher, in a different band.
        /// </summary>
        CMD_FIRSTCHARGE_GETREWARD_REQ = 20800, //请求用户领取首次充值奖励
        CMD_FIRSTCHARGE_GETREWARD_REP = 20801,
        CMD_FIRSTCHARGE_NEXT_REQ = 21800,
        CMD_FIRSTCHARGE_NEXT_REP = 21801,

        /// <summary>
        /// 20900/20901 and 20910/20911 are two separate pairs in the 209xx range.
        /// </summary>
        CMD_USEROTHERINFO_GET_REQ = 20900, //请求用户其他信息,包括电话号码
        CMD_USEROTHERINFO_GET_REP = 20901,

        CMD_GET_CLIENT_MSG_REQ = 20910, //获取客户端公告信息
        CMD_GET_CLIENT_MSG_REP = 20911,

        /// <summary>
        /// Three pairs from 21000 to 21005, plus the item-use pair at 21100 and 21101.
        /// </summary>
        CMD_CHOUJIANG_GETCONFIG_REQ = 21000,    //请求抽奖配置
        CMD_CHOUJIANG_GETCONFIG_REP = 21001,
        CMD_CHOUJIANG_GETONE_REQ = 21002,       //请求抽奖
        CMD_CHOUJIANG_GETONE_REP = 21003,
        CMD_CHOUJIANG_BROADCAST_REQ = 21004,    //请求抽奖广播信息
        CMD_CHOUJIANG_BROADCAST_REP = 21005,

        CMD_ITEM_USE_REQ = 21100,    //请求使用物品
        CMD_ITEM_USE_REP = 21101,

        /// <summary>
        /// 21200 to 21202 are one-way notices, so the pairs from 21203 start on odd numbers, for
        /// example 21207 with 21208. 21211 is another one-way notice, after which pairs start on
        /// even numbers again, 21212 with 21213 and 21214 with 21215.
        /// </summary>
        CMD_TASK_KILLFISH = 21200,         //玩家捕鱼成功，网关向游戏服发送请求
        CMD_TASK_FINISHMATCH = 21201,      //玩家金划算比赛胜利通知
        CMD_TASK_USESKILLCARD = 21202,     //玩家使用技能卡通知

        CMD_TASK_LIST_NEWPLAYER_REQ = 21203,   //玩家请求查看新手任务列表
        CMD_TASK_LIST_NEWPLAYER_REP = 21204,
        CMD_TASK_LIST_DAILY_REQ = 21205,       //玩家请求查看每日任务列表
        CMD_TASK_LIST_DAILY_REP = 21206,
        CMD_TASK_REWARD_NEWPLAYER_REQ = 21207, //玩家请求领取新手任务奖励
        CMD_TASK_REWARD_NEWPLAYER_REP = 21208,
        CMD_TASK_REWARD_DAILY_REQ = 21209,     //玩家请求领取每日任务奖励
        CMD_TASK_REWARD_DAILY_REP = 21210,
        CMD_TASK_NEWCOMPLETE = 21211,          //任务完成提示
        CMD_TASK_CONFIG_FINISHALL_REQ = 21212, //请求金币任务列表
        CMD_TASK_CONFIG_FINISHALL_REP = 21213,
        CMD_TASK_REWARD_FINISHALL_REQ = 21214, //请求金币任务领取奖励
        CMD_TASK_REWARD_FINISHALL_REP = 21215,

        /// <summary>
        /// Three pairs from 21600 to 21605. The invite pairs at 21650 to 21653 sit in the same
        /// hundred.
        /// </summary>
        CMD_SHARE_STATUS_REQ = 21600,    //分享是否开启请求
        CMD_SHARE_STATUS_REP = 21601,
        CMD_SHARE_CONFIG_REQ = 21602,    //分享配置表请求
        CMD_SHARE_CONFIG_REP = 21603,
        CMD_SHARE_REQ = 21604,    //分享请求
        CMD_SHARE_REP = 21605,

        CMD_INVITE_USERDETAIL_REQ = 21650,//邀请好友资料请求
        CMD_INVITE_USERDETAIL_REP = 21651,
        CMD_INVITE_ACTIVE_REQ = 21652,  //领取邀请好友奖励请求
        CMD_INVITE_ACTIVE_REP = 21653,

        /// <summary>
        /// Declared after 21650 but valued 21300 to 21302. All three codes are one-way, with no
        /// reply members. 21400 below is also standalone.
        /// </summary>
        CMD_BUTTONS_CHANGE = 21300,     //客户端显示的按钮,变化通知
        CMD_BUTTONS_OFF_REP = 21301,    //按钮隐藏通知
        CMD_LIUYAN_REQ = 21302,         //留言请求

        CMD_USERGUIDE_REQ = 21400,      //玩家新手引导请求

        /// <summary>
        /// Two pairs at 21500 to 21503, and three more for commission at 21700 to 21705.
        /// </summary>
        CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REQ = 21500,    //幸运七日录请求
        CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REP = 21501,
        CMD_ACTIVITY_HAPPYSEVENDAYS_REQ = 21502,  //领取幸运七日录请求
        CMD_ACTIVITY_HAPPYSEVENDAYS_REP = 21503,

        CMD_COMMISION_REMAINMONEY_REQ = 21700,    //请求佣金余额剩余
        CMD_COMMISION_REMAINMONEY_REP = 21701,
        CMD_COMMISION_GETCASH_REQ = 21702,        //请求佣金提现
        CMD_COMMISION_GETCASH_REP = 21703,
        CMD_COMMISION_GETLOG_REQ = 21704,         //请求佣金日志
        CMD_COMMISION_GETLOG_REP = 21705,

        /// <summary>
        /// Two pairs from 21850 to 21853, just above the first-charge pair at 21800 and 21801.
        /// </summary>
        CMD_LONGJING_TO_DAODAN_REQ = 21850,             //龙晶兑换道弹请求
        CMD_LONGJING_TO_DAODAN_REP = 21851,             //龙晶兑换道弹回复
        CMD_LONGJING_REMIAN_REQ = 21852,                //龙晶剩余请求
        CMD_LONGJING_REMIAN_REP = 21853,                //龙晶剩余回复

        /// <summary>
        /// 22000 and 22007 are one-way codes at either end of the band. The pairs between them
        /// start on odd numbers: 22001 with 22002, 22003 with 22004, and 22005 with 22006.
        /// </summary>
        CMD_LOTTERY_NEW = 22000,        //兰博基尼回馈抽奖
        CMD_LOTTERY_SELCETNO_REQ = 22001,        //兰博基尼回馈抽奖-选择号码
        CMD_LOTTERY_SELCETNO_REP = 22002,
        CMD_LOTTERY_TIME_REQ = 22003,        //兰博基尼回馈抽奖-时间信息
        CMD_LOTTERY_TIME_REP = 22004,
        CMD_LOTTERY_DETAIL_REQ = 22005,        //兰博基尼回馈抽奖-抽奖情况
        CMD_LOTTERY_DETAIL_REP = 22006,
        CMD_LOTTERY_RESULT = 22007,  //兰博基尼回馈抽奖-直播开奖

        /// <summary>
        /// Four pairs from 22100 to 22107, then 22108 as a one-way code with no reply member.
        /// </summary>
        CMD_CAIJIN_CONFIG_REQ = 22100,   //彩金系统配置请求
        CMD_CAIJIN_CONFIG_REP = 22101,
        CMD_CAIJIN_DETAIL_REQ = 22102,   //彩金系统天数请求
        CMD_CAIJIN_DETAIL_REP = 22103,
        CMD_CAIJIN_USERINFO_REQ = 22104, //彩金系统玩家信息请求
        CMD_CAIJIN_USERINFO_REP = 22105,
        CMD_CAIJIN_CHOUJIANG_REQ = 22106,//彩金系统玩家抽奖
        CMD_CAIJIN_CHOUJIANG_REP = 22107,
        CMD_CAIJIN_CHOUJIANG_TO_GAMESERVER = 22108,//收到抽奖请求后，转发至游戏服

        /// <summary>
        /// 22200 and 22201 are both one-way codes.
        /// </summary>
        CMD_TIPS_SHOW = 22200,          //tips消息显示
        CMD_ACTIVITY_URL = 22201,          //活动url

        /// <summary>
        /// Each group has three codes: start, update, end. The single-player group is the multi
        /// group shifted by 3, so 22300 maps to 22303 and 22302 maps to 22305.
        /// </summary>
        CMD_XUANSHANG_MULTI_START = 22300,          //千炮悬赏解锁开始
        CMD_XUANSHANG_MULTI_UPDATE = 22301,         //千炮悬赏解锁更新
        CMD_XUANSHANG_MULTI_END = 22302,            //千炮悬赏解锁结束

        CMD_XUANSHANG_SINGLE_START = 22303,         //单人悬赏解锁开始
        CMD_XUANSHANG_SINGLE_UPDATE = 22304,        //单人悬赏解锁更新
        CMD_XUANSHANG_SINGLE_END = 22305,           //单人悬赏解锁结束

        /// <summary>
        /// Pair at 22500 and 22501.
        /// </summary>
        CMD_ITEM_USERSEND_REQ = 22500,        //道具赠送请求
        CMD_ITEM_USERSEND_REP = 22501,

        /// <summary>
        /// 22602 has two replies, 22603 and 22604. The same layout repeats at 22609 with 22610 and
        /// 22611. No member holds 22607 or 22608.
        /// </summary>
        CMD_BIGRACE_FIRSTDAYREWARD = 22600,   //玩家进游戏微赛事（发放初始奖励）
        CMD_BIGRACE_FIRSTDAYREWARD_REP = 22601,

        CMD_BIGRACE_BASEINFO_REQ = 22602,     //玩家请求查看微赛事的基本信息
        CMD_BIGRACE_BASEINFO_REP1 = 22603,
        CMD_BIGRACE_BASEINFO_REP2 = 22604,

        CMD_BIGRACE_FINISHINFO_REQ = 22605,    //玩家请求查看微赛事的完成信息
        CMD_BIGRACE_FINISHINFO_REP = 22606,

        CMD_BIGRACE_BASEINFONEW_REQ = 22609,     //玩家请求查看跨天赛季赛事的基本信息
        CMD_BIGRACE_BASEINFONEW_REP1 = 22610,
        CMD_BIGRACE_BASEINFONEW_REP2 = 22611,


        /// <summary>
        /// The request at 22632 is answered by three codes, 22633 to 22635, so one request can
        /// bring back more than one reply kind.
        /// </summary>
        CMD_SMALLGAME_SERVERTYPE_REQ = 22630,   //请求小游戏赛事ID信息
        CMD_SMALLGAME_SERVERTYPE_REP = 22631,
        CMD_SMALLGAME_RANKINFO_REQ = 22632,     //请求小游戏赛事赛事信息
        CMD_SMALLGAME_RANKINFO_SELF_REP = 22633,
        CMD_SMALLGAME_RANKINFO_RED_REP = 22634,
        CMD_SMALLGAME_RANKINFO_BLACK_REP = 22635,

        /// <summary>
        /// 22700/22701 is a pair, and 22702 is a one-way broadcast.
        /// </summary>
        CMD_CHAT_MSG_REQ = 22700,               //请求广播聊天信息
        CMD_CHAT_MSG_REP = 22701,               //回复广播聊天信息
        CMD_CHAT_MSG_BROAD = 22702,             //广播聊天信息

        /// <summary>
        /// 22800/22801, 23100/23101 and 23110/23111 are three separate pairs.
        /// </summary>
        CMD_YUANBAO_PC_GETNUM_REQ = 22800,      //请求itn玩家充值元宝总值
        CMD_YUANBAO_PC_GETNUM_REP = 22801,

        CMD_PCYUANBAO_LIST_REQ = 23100,         //请求获取当前充值档信息
        CMD_PCYUANBAO_LIST_REP = 23101,

        CMD_ASSETBUNDLEVERSIONINFO_REQ = 23110, //请求ab包版本信息
        CMD_ASSETBUNDLEVERSIONINFO_REP = 23111,


        /// <summary>
        /// Four pairs from 23200 to 23207, each even request followed by its odd reply.
        /// </summary>
        CMD_MULTIPLE_7DAYS_CONFIG_REQ = 23200,  //请求解锁七天乐信息
        CMD_MULTIPLE_7DAYS_CONFIG_REP = 23201,
        CMD_MULTIPLE_7DAYS_REWARD_REQ = 23202,  //请求七天乐领取
        CMD_MULTIPLE_7DAYS_REWARD_REP = 23203,
        CMD_TASK_7DAYS_CONFIG_REQ = 23204,  //请求七天乐任务信息
        CMD_TASK_7DAYS_CONFIG_REP = 23205,
        CMD_TASK_7DAYS_REWARD_REQ = 23206,  //请求七天乐任务领取
        CMD_TASK_7DAYS_REWARD_REP = 23207,

        /// <summary>
        /// Standalone code at 23400.
        /// </summary>
        CMD_CLIENT_OPENWINDOW = 23400,      //客户端开启所在窗口


        /// <summary>
        /// The 235xx and 236xx groups have the same layout, 100 apart, for example 23504 and 23604.
        /// The other-user pairs at 23700 to 23703 follow the same two-part split.
        /// </summary>
        CMD_QQ_LANZUAN_USERINFO_REQ = 23500,    //蓝钻相关请求
        CMD_QQ_LANZUAN_USERINFO_REP = 23501,
        CMD_QQ_LANZUAN_GETLIBAO_REQ = 23502,
        CMD_QQ_LANZUAN_GETLIBAO_REP = 23503,
        CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REQ = 23504, //请求增加经验
        CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REP = 23505,

        CMD_QQ_HUANGZUAN_USERINFO_REQ = 23600,  //黄钻相关请求
        CMD_QQ_HUANGZUAN_USERINFO_REP = 23601,
        CMD_QQ_HUANGZUAN_GETLIBAO_REQ = 23602,
        CMD_QQ_HUANGZUAN_GETLIBAO_REP = 23603,
        CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REQ = 23604, //请求增加经验
        CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REP = 23605,

        CMD_QQ_HUANGZUAN_OTHER_USERINFO_REQ = 23700, //请求其他黄钻玩家信息
        CMD_QQ_HUANGZUAN_OTHER_USERINFO_REP = 23701,
        CMD_QQ_LANZUAN_OTHER_USERINFO_REQ = 23702,   //请求其他蓝钻玩家信息
        CMD_QQ_LANZUAN_OTHER_USERINFO_REP = 23703,

        /// <summary>
        /// Six pairs from 23720 to 23731. The blank line between 23724 and 23725 does not break the
        /// pairing.
        /// </summary>
        CMD_YY_REWARD_CONFIG_REQ = 23720,  //YY大礼包配置信息
        CMD_YY_REWARD_CONFIG_REP = 23721,
        CMD_YY_USERINFO_REQ = 23722,       //YY玩家信息
        CMD_YY_USERINFO_REP = 23723,
        CMD_YY_NEWPLAYER_REWARD_REQ = 23724,//YY新手礼包

        CMD_YY_NEWPLAYER_REWARD_REP = 23725,
        CMD_YY_LOGIN_REWARD_REQ = 23726,  //YY玩家每日礼包
        CMD_YY_LOGIN_REWARD_REP = 23727,
        CMD_YY_MULTIPLE_REWARD_REQ = 23728, //YY领取炮倍
        CMD_YY_MULTIPLE_REWARD_REP = 23729,
        CMD_YY_YYLEVEL_REWARD_REQ = 23730, //YY领取等级奖励
        CMD_YY_YYLEVEL_REWARD_REP = 23731,

        CMD_YY_SPECIALICON_STATUS_REQ = 23750, //YY特殊图标状态信息
        CMD_YY_SPECIALICON_STATUS_REP = 23751,

        /// <summary>
        /// Four pairs from 23800 to 23807. The second group at 23830 to 23833 holds two pairs in
        /// the same hundred.
        /// </summary>
        CMD_DUOBAO_PRIZECONFIG_REQ = 23800, //夺宝配置信息
        CMD_DUOBAO_PRIZECONFIG_REP = 23801,
        CMD_DUOBAO_RESETPOOL_REQ = 23802,   //夺宝刷新奖池信息
        CMD_DUOBAO_RESETPOOL_REP = 23803,
        CMD_DUOBAO_START_REQ = 23804,       //夺宝开始转动
        CMD_DUOBAO_START_REP = 23805,
        CMD_DUOBAO_RANK_REQ = 23806,       //奖池信息
        CMD_DUOBAO_RANK_REP = 23807,
        CMD_DUOBAO_BAIJIN_PRIZECONFIG_REQ = 23830,//百金夺宝配置信息
        CMD_DUOBAO_BAIJIN_PRIZECONFIG_REP = 23831,
        CMD_DUOBAO_BAIJIN_START_REQ = 23832, //百金夺宝转动
        CMD_DUOBAO_BAIJIN_START_REP = 23833,


        /// <summary>
        /// 23850, 23860, 23900 and 24000 each begin a single even/odd pair.
        /// </summary>
        CMD_CHARGEPOPUP_STATUS_REQ = 23850, //首冲弹出状态请求
        CMD_CHARGEPOPUP_STATUS_REP = 23851,

        CMD_CPSSENDITEM_REQ = 23860, //CPS赠品请求
        CMD_CPSSENDITEM_REP = 23861,


        CMD_ITEM_HECHENG_REQ = 23900,   //合成请求
        CMD_ITEM_HECHENG_REP = 23901,

        CMD_GETPAYTYPE_REQ = 24000,   //获取支付类型
        CMD_GETPAYTYPE_REP = 24001,

        /// <summary>
        /// Three one-way codes at 24050 to 24052, with no reply members.
        /// </summary>
        CMD_MULTIPLE_1000UP = 24050,  //1000炮倍升级
        CMD_MULTIPLE_VIPUP = 24051,   //VIP炮倍升级
        CMD_MULTIPLE_XXXXUP = 24052,  //XXXX炮倍升级

        /// <summary>
        /// 24670 to 24677 are four pairs, and 24678 is one-way. This group is declared before 24100
        /// even though its values are higher.
        /// </summary>
        CMD_TITLE_CONFIG_REQ = 24670, //头衔配置请求
        CMD_TITLE_CONFIG_REP = 24671,
        CMD_TITLE_USERINFO_REQ = 24672, //玩家头衔请求
        CMD_TITLE_USERINFO_REP = 24673,
        CMD_TITLE_USER_NOW_USE_REQ = 24674,  //玩家请求使用头衔
        CMD_TITLE_USER_NOW_USE_REP = 24675,
        CMD_TITLE_USER_CHANGE_REQ = 24676,   //玩家兑换头衔
        CMD_TITLE_USER_CHANGE_REP = 24677,
        CMD_TITLE_GET_NEW = 24678,   //玩家得到新头衔

        /// <summary>
        /// 24100/24101 and 24120/24121 are pairs. 24122 is a one-way status push, so the matching
        /// status pair starts on an odd number, 24123 with 24124.
        /// </summary>
        CMD_GET_ITEMINFO_NEWEST_REQ = 24100,  //玩家获得大厅里的道具列表
        CMD_GET_ITEMINFO_NEWEST_REP = 24101,

        CMD_GET_FIRSTCHARGE_LIST_REQ = 24120,   //首冲大礼配置
        CMD_GET_FIRSTCHARGE_LIST_REP = 24121,
        CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE = 24122,   //首冲大礼状态变化
        CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE_REQ = 24123,   //首冲大礼状态请求
        CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE_REP = 24124,   //回复首冲大礼状态

        /// <summary>
        /// Two pairs at 24500 to 24503, and four at 24600 to 24607.
        /// </summary>
        CMD_NEWPLAYERTASK_GETNEXT_REQ = 24500,  //玩家新手任务
        CMD_NEWPLAYERTASK_GETNEXT_REP = 24501,
        CMD_NEWPLAYERTASK_GETREWARD_REQ = 24502,
        CMD_NEWPLAYERTASK_GETREWARD_REP = 24503,

        CMD_XIUXIU_PRIZECONFIG_REQ = 24600,//免费修修乐配置
        CMD_XIUXIU_PRIZECONFIG_REP = 24601,
        CMD_XIUXIU_NEXTTIME_REQ = 24602,//免费修修乐时间
        CMD_XIUXIU_NEXTTIME_REP = 24603,
        CMD_XIUXIU_GETREWARD_REQ = 24604,//玩家免费修修乐获得奖励
        CMD_XIUXIU_GETREWARD_REP = 24605,
        CMD_XIUXIU_USERSTART_REQ = 24606,//请求是否已经开始免费修修乐
        CMD_XIUXIU_USERSTART_REP = 24607,

        /// <summary>
        /// 24620/24621 is a pair. 24650 to 24655 are three pairs in a row that belong to three
        /// different features.
        /// </summary>
        CMD_XINGYUNFUDAI_REMAINTIME_REQ = 24620,//幸运福袋剩余时间
        CMD_XINGYUNFUDAI_REMAINTIME_REP = 24621,

        CMD_XIAOYOUXI_STATUS_REQ = 24650, //小游戏入口的状态请求
        CMD_XIAOYOUXI_STATUS_REP = 24651,

        CMD_BINDPHONE_STATUS_REQ = 24652, //绑定手机状态请求
        CMD_BINDPHONE_STATUS_REP = 24653,

        CMD_DAILY_TEHUI_STATUS_REQ = 24654, //每日特惠状态请求
        CMD_DAILY_TEHUI_STATUS_REP = 24655,

        /// <summary>
        /// 24700 to 24703 are pairs. 24704 is a one-way completion notice, after which the pairs
        /// start on odd numbers: 24705 with 24706 and 24707 with 24708.
        /// </summary>
        CMD_DAILYTASK_LIST_REQ = 24700, //每日任务请求
        CMD_DAILYTASK_LIST_REP = 24701,
        CMD_DAILYTASK_HUOYUE_LIST_REQ = 24702, //每日活跃任务请求
        CMD_DAILYTASK_HUOYUE_LIST_REP = 24703,
        CMD_DAILYTASK_COMPLETE = 24704, //每日任务完成
        CMD_DAILYTASK_GETREWARD_REQ = 24705,
        CMD_DAILYTASK_GETREWARD_REP = 24706,
        CMD_DAILYTASK_HUOYUE_GETREWARD_REQ = 24707,
        CMD_DAILYTASK_HUOYUE_GETREWARD_REP = 24708,

        /// <summary>
        /// Two pairs at 24730 to 24733.
        /// </summary>
        CMD_FIRSTCHARGE_7DAYS_USERINFO_REQ = 24730, //首充7日乐请求
        CMD_FIRSTCHARGE_7DAYS_USERINFO_REP = 24731,
        CMD_FIRSTCHARGE_7DAYS_GETREWARD_REQ = 24732,
        CMD_FIRSTCHARGE_7DAYS_GETREWARD_REP = 24733,

        /// <summary>
        /// 24804 has the prefix REPORT_ rather than CMD_, and it is a one-way notice. It shifts the
        /// following pairs onto odd numbers: 24805 with 24806 and 24807 with 24808.
        /// </summary>
        CMD_GROUPBUY_CONFIG_LIST_REQ = 24800,  //团购信息
        CMD_GROUPBUY_CONFIG_LIST_REP = 24801,
        CMD_GROUPBUY_GET_BUY_INFO_REQ = 24802,  //购买信息
        CMD_GROUPBUY_GET_BUY_INFO_REP = 24803,
        REPORT_GROUPBUY_GET_BUY_INFO = 24804,//通知客户端刷新数量
        CMD_GROUPBUY_REWARD_REQ = 24805, //请求奖励
        CMD_GROUPBUY_REWARD_REP = 24806,
        CMD_GROUPBUY_ACTIVITY_REQ = 24807, //请求活动时间
        CMD_GROUPBUY_ACTIVITY_REP = 24808,

        /// <summary>
        /// 30000 to 30007 are pairs, and 30008 is one-way. No member holds 30009. 30010 and 30015
        /// are one-way, and 30011/30012 and 30013/30014 are pairs.
        /// </summary>
        CMD_FRIENDS_LIST_REQ = 30000,    //好友列表请求
        CMD_FRIENDS_LIST_REP = 30001,
        CMD_FRIENDS_APPLY_LIST_REQ = 30002,//好友请求列表请求
        CMD_FRIENDS_APPLY_LIST_REP = 30003,
        CMD_FRIENDS_BLACK_LIST_REQ = 30004,//黑名单列表请求
        CMD_FRIENDS_BLACK_LIST_REP = 30005,
        CMD_FRIENDS_ACTION_REQ = 30006,//好友操作请求
        CMD_FRIENDS_ACTION_REP = 30007,
        CMD_FRIENDS_ANSWER_REPOTR = 30008, //好友请求回答请求
        CMD_CUSTOMER_SERVICE_CHAT_REQ = 30010, //客服消息请求
        CMD_BACKSTAGE_SERVICE_CHAT_REQ = 30011, //后台消息请求
        CMD_BACKSTAGE_SERVICE_CHAT_REP = 30012, //后台消息回复
        CMD_CUSTOMER_SERVICE_CHATLIST_REQ = 30013, //客服消息列表请求
        CMD_CUSTOMER_SERVICE_CHATLIST_REP = 30014, //客服消息列表回复
        CMD_UPDATE_CUSTOMER_SERVICE_CHAT_REQ = 30015, //客服是否有消息

        /// <summary>
        /// Declared before 30020 but valued 30100 to 30103, two pairs above the team band.
        /// </summary>
        CMD_CHAT_PERSONAL_REQ = 30100,  //私聊消息
        CMD_CHAT_PERSONAL_REP = 30101,
        CMD_CHAT_SCENE_REQ = 30102,   //场景消息
        CMD_CHAT_SCENE_REP = 30103,

        /// <summary>
        /// From 30020 to 30043 each pair has an even request. The report at 30044 shifts the next
        /// pairs to odd requests, 30045 to 30052. The report at 30053 shifts them back to even,
        /// 30054 to 30061, and 30064/30065 are even again after the two reports at 30062 and 30063.
        /// </summary>
        CMD_GUILD_CONFIG_REQ = 30020,   //战队配置请求
        CMD_GUILD_CONFIG_REP = 30021,
        CMD_GUILD_INFO_REQ = 30022,   //战队信息请求
        CMD_GUILD_INFO_REP = 30023,
        CMD_GUILD_MEMBER_REQ = 30024,   //战队成员请求
        CMD_GUILD_MEMBER_REP = 30025,
        CMD_GUILD_CANGKU_REQ = 30026,   //战队仓库请求
        CMD_GUILD_CANGKU_REP = 30027,
        CMD_GUILD_CANGKU_ITEM_SAVE_REQ = 30028,   //战队仓库物品存入请求
        CMD_GUILD_CANGKU_ITEM_SAVE_REP = 30029,
        CMD_GUILD_CANGKU_ITEM_GET_REQ = 30030,   //战队仓库物品取出请求
        CMD_GUILD_CANGKU_ITEM_GET_REP = 30031,
        CMD_GUILD_EXIT_REQ = 30032,  //战队退出
        CMD_GUILD_EXIT_REP = 30033,
        CMD_GUILD_XUANYAN_UPD_REQ = 30034, //战队修改宣言
        CMD_GUILD_XUANYAN_UPD_REP = 30035,
        CMD_GUILD_ALLOWAPPLY_UPD_REQ = 30036, //战队修改是否允许非邀请入队
        CMD_GUILD_ALLOWAPPLY_UPD_REP = 30037,
        CMD_GUILD_APPLYMUL_UPD_REQ = 30038, //战队修改进队要求最低千炮
        CMD_GUILD_APPLYMUL_UPD_REP = 30039,
        CMD_GUILD_APPLYVIP_UPD_REQ = 30040, //战队修改进队要求最低VIP
        CMD_GUILD_APPLYVIP_UPD_REP = 30041,
        CMD_GUILD_INVITE_REQ = 30042, //战队邀请请求
        CMD_GUILD_INVITE_REP = 30043,
        CMD_GUILD_INVITE_RESULT_REPORT = 30044,//战队邀请结果通知
        CMD_GUILD_APPLYLIST_REQ = 30045,//战队申请列表求
        CMD_GUILD_APPLYLIST_REP = 30046,
        CMD_GUILD_PROCESS_APPLY_REQ = 30047,//战队处理申请
        CMD_GUILD_PROCESS_APPLY_REP = 30048,
        CMD_GUILD_GO_TO_HELL_REQ = 30049,//战队逐出请求
        CMD_GUILD_GO_TO_HELL_REP = 30050,
        CMD_GUILD_ALL_END_REQ = 30051, //战队解散请求
        CMD_GUILD_ALL_END_REP = 30052,
        CMD_GUILD_NEWAPPLY_REPORT = 30053,  //新的入队申请
        CMD_GUILD_RANK_REQ = 30054,  //战队排行榜请求
        CMD_GUILD_RANK_REP = 30055,
        CMD_GUILD_CREATE_REQ = 30056,  //创建战队请求
        CMD_GUILD_CREATE_REP = 30057,
        CMD_GUILD_SEARCH_REQ = 30058,  //搜索战队请求
        CMD_GUILD_SEARCH_REP = 30059,
        CMD_GUILD_APPLY_REQ = 30060, //入队申请请求
        CMD_GUILD_APPLY_REP = 30061,
        CMD_GUILD_JOIN_REPORT = 30062, //新人加入战队
        CMD_GUILD_INVITE_REPORT = 30063,//邀请请求
        CMD_GUILD_INVITE_REPLY_REQ = 30064, //邀请回复
        CMD_GUILD_INVITE_REPLY_REP = 30065,

        /// <summary>
        /// 40300 is declared before 40200, but both are ordered by value.
        /// </summary>
        CMD_GAME_COMMON_CONFIG_REQ = 40300,//游戏配置请求
        CMD_GAME_COMMON_CONFIG_REP = 40301,

        CMD_REALNAME_VERIFY_REQ = 40200,//实名制验证
        CMD_REALNAME_VERIFY_REP = 40201,


        /************************1-运营活动协议*****************************/

        CMD_ACTIVITY_AVAILABLE_LIST_REQ = 50000, //请求运营活动类型列表

        /// <summary>
        /// 50004 and 50007 are one-way codes in this band. The operation pair at 50005/50006 uses
        /// an odd request, and 50008/50009 returns to even.
        /// </summary>
        CMD_ACTIVITY_AVAILABLE_LIST_REP = 50001, //回复运营活动类型列表
        CMD_ACTIVITY_USERINFO_REQ = 50002, //请求获取用户运营活动状态
        CMD_ACTIVITY_USERINFO_REP = 50003, //回复获取用户运营活动状态
        CMD_ACTIVITY_USER_PROGRESS_UPD = 50004, //更新玩家进入活动状态
        CMD_ACTIVITY_USER_OPERATION_REQ = 50005, //玩家操作请求
        CMD_ACTIVITY_USER_OPERATION_REP = 50006, //玩家操作回复
        CMD_ACTIVITY_CLOSE = 50007, //运营活动关闭

        CMD_ACTIVITY_REPORT_FINALREWARD_REQ = 50008,//转盘领取
        CMD_ACTIVITY_REPORT_FINALREWARD_REP = 50009,

        /************************1-节日协议（开始）*****************************/
        CMD_FESTIVAL_LOGIN = 90000, //登陆首冲

        /// <summary>
        /// 90000 to 90002 are one-way notices, and 90003/90004 is the only pair. The band is
        /// declared before 60020 but has the highest regular values.
        /// </summary>
        CMD_FESTIVAL_CHARGE = 90001, //充值

        CMD_FESTIVAL_DAYRESET = 90002, //跨天

        CMD_FESTIVAL_STATUS_REQ = 90003, //开始结束状态

        CMD_FESTIVAL_STATUS_REP = 90004, //开始结束状态
        /************************1-节日协议（结束）*****************************/

        /************************1-排行榜请求*****************************/
        CMD_LAST_RANK_INFOS_REQ = 60020, //昨日排名请求
        /// <summary>
        /// 60020 to 60023 are two pairs, with ranking and boss next to each other by value despite
        /// the separate banner comments. The trailing comma is allowed in C#, so a member can be
        /// appended after this line without touching it.
        /// </summary>
        CMD_LAST_RANK_INFOS_REP = 60021, //昨日排名回复

        /************************4-世界boss*****************************/

        CMD_WORLDBOSS_INFO_REQ = 60022, //世界boss信息请求
        CMD_WORLDBOSS_INFO_REP = 60023, //世界boss信息回复
    }
}
