/// <summary>
/// Lists the panels, scenes and UI items the UI can refer to, as one flat enum grouped by banner
/// comments. Only None has an explicit value, 0; every other member takes the previous value plus
/// one, so the banners do not restart numbering and the whole list is one run upward from 0. A
/// member's number therefore depends on its position, and reordering, inserting or removing a
/// member renumbers every member after it.
/// </summary>
public enum UIPanelTypeEnum
{

    /// <summary>
    /// Zero, so a default or unassigned UIPanelTypeEnum field reads as None.
    /// </summary>
    None = 0,
    //////////////////////////////ActivityPart
    FirstLoginRewardPanel,
    /// <summary>
    /// Value 2, following FirstLoginRewardPanel at 1; the ActivityPart group runs from 1 through
    /// SongConformPanel at 26.
    /// </summary>
    QiHangPanel,
    NewbieDaoDanTipsPanel,
    ActivitesForeshowPanel,
    ActivitiesPanel,
    BaiJinXunBaoPanel,
    DuiHuanMaPanel,
    KillFishPanel,
    LoginRewardPanel,
    LotteryPanel,
    MagicStorePanel,
    RechargeByDayPanel,
    RushDaJiangPanel,
    SuperLotto7DayPanel,
    TimeLimitedGiftBagPanel,
    TotalRechargePanel,
    TreasureGiftPanel,
    V6ZhiShengPanel,
    ZaJinDanPanel,
    ZaJinDan_GetChuiZiPanel,
    ZaJinDan_ListPreviewPanel,
    ZaJinDan_ZhongJiDaJiangJiLu,
    HuanXinQuBuYuPanel,
    KaiXinYingDaJiangPanel,
    BagPanel,
    SongConformPanel,
    //////////////////////////////BuyuGamePart
    BuyuDaJiangsaiScene,
    /// <summary>
    /// Value 28: the BuyuGamePart group continues straight on from 27, because the banners are only
    /// comments and set no base value.
    /// </summary>
    BuyuGameScene,
    DaJiangSaiPanel,
    DaJiangSaiRewardPanel,
    /// <summary>
    /// Value 31; it differs from JingDianPanel further down only in letter case, which C# treats as
    /// two separate members with different numbers.
    /// </summary>
    JingdianPanel,
    JingJiChangPanel,
    JuLongGameScene,
    LeaveBuyuScenePanel,
    CannonItem,
    ChangeCannonPanel,
    ChouJiangAnim,
    ChouJiangPanel,
    //////////////////////////////CommonPart
    ABLoader,
    /// <summary>
    /// CommonPart starts at ABLoader, 39, so this is 40 and ReconnectWaiting closes the group at
    /// 49.
    /// </summary>
    IPPanel,
    LoadingPanel,
    MessageBox,
    PaTaMessageBox,
    MessageToast,
    OpenGift,
    TipsWidget,
    WaitingPanel,
    WebPanel,
    ReconnectWaiting,
    //////////////////////////////ExchangePart
    ExchangeGiftPanel,
    ExchangeInfoPanel,
    ExchangeRecordPanel,
    GiftItemPrefab,
    RecordItem,
    //////////////////////////////FirstRechargePart
    FirstBuyRechargePanel,
    FirstBuySpecialPanel,
    //////////////////////////////ForgePanelPart
    ForgePanel,
    MultipleVipUp,
    UnlockPanel,
    //////////////////////////////FriendAndChatPart
    RoomChatPanel,
    Window_FriendAndChatPanel,
    //////////////////////////////HappyPlayBuyBagsPart
    HappyPlayBuyBagsPanel,
    //////////////////////////////JiuJiJinPart
    JiuJiJinBuyu,
    JiuJiJinLobby,
    //////////////////////////////LobbyPart
    LobbyPanel,
    AnnouncementPanel,
    //////////////////////////////LoginPart
    FastLoginPanel,
    LoginPanel,
    //////////////////////////////LongJingExchangePart
    LongJingExchangePanel,
    //////////////////////////////LuckyBagPart
    LuckyBagPanel,
    //////////////////////////////MailPart
    MailPanel,
    //////////////////////////////MenuPart
    MonthCardPanel,
    DailyLiBaoPanel,
    RankingPanel,
    RegisterPanel,
    RoomCreatePwdPanel,
    RoomPanel,
    RuleExplainPanel,
    SetPanel,
    //////////////////////////////SevenDaysPart
    SevenDays,
    //////////////////////////////ShoppingMallPart
    FastBuyPanel,
    MallItemPrefab,
    SelectPayPanel,
    ShoppingMallPanel,
    YuanBaoExchangePanel,
    //////////////////////////////TaskPart
    TaskPanel,
    //////////////////////////////TomorrowGiftPart
    TomorrowGiftPanel,
    //////////////////////////////TouZiPlanPart
    TouZiPlanPanel,
    //////////////////////////////UserInfoPart
    BindingPhonePanel,
    ChangeNickPanel,
    FangChenMi,
    RealName,
    UserInfoPanel,
    UserTitle,
    VIPPanel,
    VIPSecondPanel,
    //////////////////////////////WantedPart
    Wanted_Beginner,
    Wanted_DaJiang,
    Wanted_Task,
    //////////////////////////////ZhuanPanPart
    ZhuanPanPanel,
    //////////////////////////////ToolPart
    RewardMove,
    ChangeAvatar,
    ItemInfo,
    ItemConform,
    //////////////////////////////WorldBossPart
    RenYuWangHouPanel,
    WordBossSpeechPanel,
    WorldBossLeavePanel,
    WorldBossPanel,
    WorldBossRankPanel,
    //////////////////////////////XueTiaoPart
    XueTiaoPanel,
    //////////////////////////////GuildPart
    GuildApplyList,
    GuildCreatePanel,
    GuildInfo,
    GuildPanel,
    GuildSelecter,//申请联盟
    GuildInvitedPlayer,//受邀请玩家
    GuildSeveGetItem,//领取物品
    GuildUpLevel,//升级
    GuildRule,//公会规则
    GuildGongXian,//贡献
    GuildBoss,//绑定boss
    GuildSafeSaveBag,//保险柜
    GuildSafeMessagePanel,//保险柜详情
    //////////////////////////////JingDianPanel
    JingDianPanel,
     //////////////////////////////好友
     FriendPanel,
     ChatPanel,
    /////////////////////////////GM指令
    GMPackagePanel,
    //////////////////////////////小游戏
    SeletSmallGamePanel,    //////////////////////////////宝石迷城
    /// <summary>
    /// The banner comment trails SeletSmallGamePanel on that member's own line, so this member is
    /// the first of that group, while SeletSmallGamePanel still belongs to the group above it.
    /// </summary>
    BaoShiPanel,
    RewardPanel,
    GemCityLoadingPanel,
    GemCityRulePanel,
    ResultPanel,
    GemCityChouJiangPanel,
    //////////////////////////////////////////////////////////////
    UpgradeLoadingPanel, //木乃伊背景更新面板
    GemMessageBox,
    GemMessageToast,
    ShakePanel, //摇一摇
    GoldPigPanel,//金猪面板
    ResetDaJiangSaiPanel,//重置充值赛人数
    SmallGameWeekRankPanel,//周排行榜

    SuperCouponPanel,//石狮超级优惠券

    FishKindPanel,//鱼图鉴

    DaNaoLongGongMainPanel,//大闹龙宫主面板

    YYWeChatPanel,//微信（约炮）2.0主面板
    YYLobbyPanel,//微信（约炮）2.0大厅面板

    MonthSignInPanel,//月签到面板

    ChenChuanPanel,//沉船宝藏面板
    ChenChuanRulePanel,//沉船宝藏规则面板
    ChenChuanResultPanel,//沉船宝藏结算面板

    WxLoginMessageBox,//微信登录弹框

    SHXBChooseRoomPanel,//神海寻宝选场面板

    DownQRCodePanel,//下载二维码


    StoryModePanel,//《剧情模式》剧情场选择界面
    BossModelPanel,//《剧情模式》试炼厅界面
    StoryModeInGame,//《剧情模式》剧情场消息盒子

    DuoRenModel,//《剧情模式》多人助战
    //////////////////////////////////////////////////////////////////////////////////
    PaTaMainMenu,//《砸金蛋》玩家主菜单
    PaTaUpUserlPanel,//《砸金蛋》玩家升级面板
    PaTaRankingListPanel,//《砸金蛋》玩家排行榜
    PaTaDreamlandCase,//《砸金蛋》梦境宝箱
    PaTaDuoRenModel,//《砸金蛋》永夜回廊-多人助战
    PaTaTreasurePanel,//《砸金蛋》玩家奖池面板
    PaTaHelpPanel,//《砸金蛋》玩家帮助界面
    PaTaOpenGift,//《砸金蛋》玩家开宝箱界面
    OpenComplete,//砸金蛋》玩家领取完全部宝箱面板
    PaTaUpLevel,//《砸金蛋》玩家升级后的面板
    /// <summary>
    /// Its comment describes a reward-pool item style rather than a panel, like CannonItem and
    /// GiftItemPrefab earlier, so members of this enum are not limited to whole panels.
    /// </summary>
    TreasureItem,//《砸金蛋》玩家奖池Item样式
    PaTaLoadingPanel,//《砸金蛋》Loading界面
    PaTaStoryExchange,//《砸金蛋》永夜回廊兑换界面
    ///////////////////////////////////////////////////
    NewPaTaActivitiesPanel,//新砸金蛋活动面板
    KillBoss,//打死魔御面板
    NewPaTaPanel,//新砸金蛋主面板
    /////////////////////////////////////////////////////////////////////////////
    JInZhuJiangFuPanel,//神豪靠近领奖面板
    SharePanel, //分享
    /////////////////////////////////////////////////////////////////////////////
    BuyuRankGiftPanel, //炮王榜礼物
    PaoBeiGiftPanel, //炮倍礼包面板
    UserLevelGiftPanel, //玩家等级提升礼包面板

    JiZiPanel,//奖劵转盘面板

    GuideScenePanel, //引导场景
    DouEBaPanel,//中奖公示斗二宝

    ShenMiBaoZangPanel,// 神秘宝藏界面

    FriendlyMatchPanel,//友谊赛

    FMClearingPanel,//友谊赛结算

    DaoDanDuoBaoPanel,//导弹夺宝


    DuoBaoZaDanPanel,
    
    DuoBaoFailPanel,


    /// <summary>
    /// Separate from ChouJiangPanel earlier in the list; the two names are close but map to
    /// different values.
    /// </summary>
    ChouDaJiangPanel,// 抽大奖


    HongBaoShare,//红包页码分享面板
    HongBaoShareOldUser,//红包页码分享面板旧用户展示
    ChongZhiMessageBox,//充值确认弹窗
//////////////////////////话费支付////////////////////
    TelephoneBillActivityPanel,//话费支付活动面板
    WeekCardPanel,// 周卡界面
    SeaGodActivityPanel,//海神活动版界面

    ZhiShengLiBaoUIPanel,//直升礼包界面

    /// <summary>
    /// Last member, written without a trailing comma, so a member appended after it needs a comma
    /// added here; appending at the end keeps every existing value unchanged, unlike inserting.
    /// </summary>
    GiantSharkRankPanel//巨鲨猎手(大鲨鱼排行榜)
}
