/*
 * Four enums with no behavior. ClickMonitorType numbers each tracked click, grouped into numeric
 * blocks by screen; the other three are small enums whose zero member is the value a field of that
 * type starts with.
 */
namespace SOLMEREN.Common.View
{
    /// <summary>
    /// Values are explicit and several are shared between members, so it is numbers, not names,
    /// that compare equal; Enum.ToString on a shared value returns only one of its names, and a
    /// switch cannot hold case labels for two members with the same value.
    /// </summary>
    public enum ClickMonitorType
    {
        login_gongGao = 100,
        login_gongGao1 = 101,
        login_gongGao2 = 102,
        login_gongGao3 = 103,
        login_gongGao4 = 104,
        login_gongGao5 = 105,
        login_gongGao6 = 106,
        reg_create = 120,
        reg_close = 121,
        login_nick = 125,
        login_guest = 126,
        login_open = 127,
        login_wx = 128,
        login_qq = 129,
        login_loading_gateway = 150,
        login_to_lobby = 151,
        welcome = 200,
        welcome_get = 201,
        gameHall_UserInfoPanel = 1000,
        gameHall_firstBuySpecialPanel = 1001,
        gameHall_FirstBuyRechargePanel = 1002,
        gameHall_LuckyBag = 1003,
        gameHall_ShoppingMall = 1004,
        gameHall_DailyLibao = 1005,
        /// <summary>
        /// gameHall_Guild, gameHall_Chat and gameHall_Friend equal userInfo_nickName,
        /// nickName_confirm and nickName_close (1020 to 1022).
        /// </summary>
        gameHall_Guild = 1020,
        gameHall_Chat = 1021,
        gameHall_Friend = 1022,
        gameHall_Sign = 1023,
        gameHall_Shake = 1024,
        /// <summary>
        /// gameHall_GoldPig and gameHall_SmallGame equal title_confirm and title_close (1026 and
        /// 1027).
        /// </summary>
        gameHall_GoldPig = 1026,
        gameHall_SmallGame = 1027,
        gameHall_Exit = 1028,
        gameHall_xiaLa = 1029,
        /// <summary>
        /// gameHall_Activity and gameHall_Bag equal userInfo_lookVip and userInfo_close (1040 and
        /// 1041).
        /// </summary>
        gameHall_Activity = 1040,
        gameHall_Bag = 1041,
        gameHall_Email = 1042,
        gameHall_Ranking = 1043,
        gameHall_Exchange = 1044,
        gameHall_task = 1045,
        gameHall_Forge = 1046,
        gameHall_FastStart = 1047,
        gameHall_JiuJiJin = 1048,
        gameHall_VIP = 1061,
        gameHall_MonthCard = 1062,
        gameHall_HappyPlayBuyBagsPanel = 1063,
        gameHall_SevenDays = 1064,
        /// <summary>
        /// gameHall_Tomorrow through gameHall_WeekCard (1065 to 1069) equal the five sysset_
        /// members.
        /// </summary>
        gameHall_Tomorrow = 1065,
        gameHall_TeHui = 1066,
        gameHall_Gift = 1067,
        gameHall_ContinuitySeven = 1068,
        gameHall_WeekCard = 1069,
        /// <summary>
        /// gameHall_JingDian through gameHall_JuLong (1080 to 1082) equal the three Binding_phone_
        /// members.
        /// </summary>
        gameHall_JingDian = 1080,
        gameHall_DaJiangSai = 1081,
        gameHall_JuLong = 1082,
        gameHall_Shop = 1083,
        userInfo_nickName = 1020,
        nickName_confirm = 1021,
        nickName_close = 1022,
        userInfo_title = 1025,
        title_confirm = 1026,
        title_close = 1027,
        userInfo_headIcon = 1030,
        headIcon_confirm = 1031,
        headIcon_close = 1032,
        userInfo_realName = 1035,
        realkName_confirm = 1036,
        realName_close = 1037,
        userInfo_lookVip = 1040,
        userInfo_close = 1041,
        Bag_give = 1050,
        Bag_give_confirm = 1051,
        Bag_give_count_add = 1052,
        Bag_give_count_del = 1053,
        Bag_give_count_max = 1054,
        Bag_give_close = 1055,
        Bag_use = 1056,
        sysset_music_background = 1065,
        sysset_music_game = 1066,
        sysset_zhen_ping = 1067,
        sysset_te_xiao = 1068,
        sysset_ke_fu = 1069,
        Binding_phone_confirm = 1080,
        Binding_phone_verification_code = 1081,
        Binding_phone_close = 1082,
        FangChenMi_confirm = 1085,
        FangChenMi_close = 1086,
        FangChenMi_confirm_auto = 1087,
        FangChenMi_close_auto = 1088,
        Ranking_JinBi = 2001,
        Ranking_BuYu = 2002,
        Ranking_Close = 2003,
        Email_close = 2010,
        Email_get = 2011,
        Email_get_all = 2012,
        Email_del = 2013,
        Email_lst_select = 2014,
        ShoppingMall_JinBi = 3001,
        ShoppingMall_ZuanShi = 3002,
        ShoppingMall_PaoTai = 3003,
        ShoppingMall_buy = 3004,
        ShoppingMall_close = 3005,
        Shake_Yao = 3010,
        Shake_GiveUp = 3011,
        Shake_buy = 3012,
        Activity_close = 3020,
        /// <summary>
        /// Activity_n is 3021 + n, so Activity_0 is 3021 and Activity_21 is 3042; the named
        /// Activity_ members resume at 3050.
        /// </summary>
        Activity_0 = 3021,
        Activity_1 = 3022,
        Activity_2 = 3023,
        Activity_3 = 3024,
        Activity_4 = 3025,
        Activity_5 = 3026,
        Activity_6 = 3027,
        Activity_7 = 3028,
        Activity_8 = 3029,
        Activity_9 = 3030,
        Activity_10 = 3031,
        Activity_11 = 3032,
        Activity_12 = 3033,
        Activity_13 = 3034,
        Activity_14 = 3035,
        Activity_15 = 3036,
        Activity_16 = 3037,
        Activity_17 = 3038,
        Activity_18 = 3039,
        Activity_19 = 3040,
        Activity_20 = 3041,
        Activity_21 = 3042,
        Activity_duiHuanMa = 3050,
        Activity_dengLu = 3051,
        Activity_killFish = 3052,
        Activity_lottery = 3053,
        /// <summary>
        /// Shares 3053 with Activity_lottery, so the two cannot be told apart once stored as a
        /// number.
        /// </summary>
        Activity_lotteryTen = 3053,
        Activity_magicStore = 3054,
        Activity_totalRecharge = 3055,
        Activity_dayRecharge = 3056,
        Activity_limitBuy = 3057,
        Activity_rushDaJiang = 3058,
        Activity_treasureGift = 3059,
        Activity_zaDan_yin = 3060,
        Activity_zaDan_jin = 3061,
        Activity_zaDan_jin10 = 3062,
        Activity_zaDan_free_get = 3063,
        Activity_zaDan_look_help = 3064,
        /// <summary>
        /// Each Skill_ value is 3700 above the SKILLID member with the same name apart from case,
        /// for example bingDong 302 and Skill_bingDong 4002; Skill_qingTong through Skill_baiJin
        /// likewise equal DaoDanType 304 to 307 plus 3700.
        /// </summary>
        Skill_ZhaDan = 4000,
        Skill_suoDing = 4001,
        Skill_bingDong = 4002,
        Skill_zhaoHuan = 4003,
        Skill_qingTong = 4004,
        Skill_baiYin = 4005,
        Skill_huangJin = 4006,
        Skill_baiJin = 4007,
        Skill_kuangBao1 = 4008,
        Skill_kuangBao2 = 4009,
        Sign_Button = 4520,
        Sign_close = 4521,
        chat_global_send = 4525,
        CreateRoom_open = 4550,
        CreateRoom_server_click = 4551,
        CreateRoom_table_click = 4552,
        CreateRoom_fast_enter = 4553,
        CreateRoom_create_pwd = 4554,
        create_pwd_confirm = 4555,
        create_pwd_close = 4556,
        buyu_enter = 4570,
        buyu_leave = 4571,
        JiuJiJin_get = 5000,
        pao_mutil_add = 6001,
        pao_mutil_del = 6002,
        Exchange_close = 7000,
        Exchange_record = 7001,
        Exchange_record_close = 7002,
        Exchange_prev_page = 7003,
        Exchange_next_page = 7004,
        Exchange_click = 7005,
        Exchange_click_confirm = 7006,
        Exchange_click_cancel = 7007,
        Exchange_address_confirm = 7010,
        Exchange_address_close = 7011,
        ChangWan_confirm = 7020,
        ChangWan_close = 7021,
        ShouChong_confirm = 7025,
        ShouChong_close = 7026,
        DailyLiBao_confirm = 7028,
        DailyLiBao_close = 7029,
        pub_reward_get = 7030,
        NewPatTaActivity_close = 7031,
        Invite_PuGuangTimes = 8001,
        Invite_CopyWord = 8002,
        Invite_InviteClick = 8003,
        Invite_InputWord = 8004,
        Invite_Detail = 8005,
        Invite_OneKeyClick = 8006
    }

    /// <summary>
    /// Normal is 0 and so the default; the other four follow as 1 to 4 in declaration order.
    /// </summary>
    public enum LoadingSkin
    {
        Normal = 0,
        BaoShiMiCheng = 1,
        DaNaoLongGong = 2,
        PaTa = 3,
        BaiGuiYeXing = 4
    }

    /// <summary>
    /// Once is 0, so a PlayType field left unset means Once.
    /// </summary>
    public enum PlayType
    {
        Once = 0,
        Loop = 1
    }

    /// <summary>
    /// Active is 0, so an unset field reads as Active.
    /// </summary>
    public enum QueueWindowCondition
    {
        Active = 0,
        Inactivity = 1
    }
}
