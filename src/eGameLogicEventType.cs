using UnityEngine;

/// <summary>
/// NoticeInfo is pinned at 0 and FishDead at 1000. Everything else counts up from the nearest
/// pinned member above it.
/// </summary>
public enum eGameLogicEventType
{
    /// <summary>
    /// 公告信息更新
    /// </summary>
    NoticeInfo = 0,
    /// <summary>
    /// 注册成功
    /// </summary>
    RegSuccess,
    /// <summary>
    /// 登录成功
    /// </summary>
    LoginSuccess,
    /// <summary>
    /// 进入房间
    /// </summary>
    UserEnter,
    /// <summary>
    /// 退出房间
    /// </summary>
    UserExit,
    /// <summary>
    /// 新手引导 - 开始
    /// </summary>
    NewbieGuideStart,
    /// <summary>
    /// 新手引导 - 完成
    /// </summary>
    NewbieGuideFinish,
    /// <summary>
    /// 半价达成
    /// </summary>
    TomorrowIcon,
    /// <summary>
    /// 彩金抽奖完成
    /// </summary>
    CaiJinChouJiangFinish,
    /// <summary>
    /// 玩家最大倍率改变
    /// </summary>
    UserMaxCannonMultipleChange,
    /// <summary>
    /// 玩家信息数据更新
    /// </summary>
    UserInfoChange,
    /// <summary>
    /// 玩家昵称修改
    /// </summary>
    UserNickChange,
    /// <summary>
    /// 玩家金币改变
    /// </summary>
    UserMoney2Change,
    /// <summary>
    /// 开启自动开炮
    /// </summary>
    UserMoney12Change,
    /// <summary>
    /// 玩家自动开炮改变
    /// </summary>
    UserCurrentCannon,
    /// <summary>
    /// 游戏内解锁炮倍按钮
    /// </summary>
    EnoughToUnlockCannonMulti,
    /// <summary>
    /// 解锁炮倍成功
    /// </summary>
    UnlockCannonSuccess,
    /// <summary>
    /// 玩家免广告及福利图片显示开关
    /// </summary>
    UserSwitchStatusByVip,
    /// <summary>
    /// 明日礼包-数据更新
    /// </summary>
    TomorrowGiftStatusChange,
    /// <summary>
    /// happy7-数据更新
    /// </summary>
    Happy7GiftStatusChange,
    /// <summary>
    /// 首充礼包-数据更新
    /// </summary>
    FirstChargeGiftStatusChange,
    /// <summary>
    /// 首充大回馈-数据更新
    /// </summary>
    FirstChargeBackStatusChange,
    /// <summary>
    /// 欢乐礼金-数据更新
    /// </summary>
    PlayGiftStatusChange,
    /// <summary>
    /// 幸运福袋-数据更新
    /// </summary>
    LuckyBagStatusChange,
    /// <summary>
    /// 熔炉打造-数据更新
    /// </summary>
    ForgePaoStatusChange,
    /// <summary>
    /// 联盟数据更新
    /// </summary>
    GuildStatusChange,
    /// <summary>
    /// 投资计划数据状态更新
    /// </summary>
    TouZiStatusChange,
    /// <summary>
    /// 每日优惠数据状态更新
    /// </summary>
    DailyLibaoStatusChange,
    /// <summary>
    /// 商城礼包数据状态更新
    /// </summary>
    MallLiBaoUpdChange,
    /// <summary>
    /// 开始大奖赛
    /// </summary>
    EnterDaJiangSaiPanel,
    /// <summary>
    /// 退出大奖赛
    /// </summary>
    ExitDaJiangSaiPanel,
    /// <summary>
    /// 进入小游戏界面
    /// </summary>
    EnterSmallGameScene,
    /// <summary>
    /// 退出小游戏界面
    /// </summary>
    ExitSmallGameScene,
    /// <summary>
    /// 开启/暂停 背景音乐
    /// </summary>
    TurnOnOrTurnOffBGMVolume,
    /// <summary>
    /// boss来袭开始
    /// </summary>
    BossLaixiBegin,
    /// <summary>
    /// boss来袭结束
    /// </summary>
    BossLaixiEnd,
    /// <summary>
    /// 《界面》切换进入场景
    /// </summary>
    SelectServerEnterScene,

    //============新的命令===================

    /// <summary>
    /// 玩家-游戏开始
    /// </summary>
    GameBegin,
    /// <summary>
    /// 玩家-游戏开始-进入捕鱼场景
    /// </summary>
    GameEnterBuyuScene,
    /// <summary>
    /// 玩家-游戏开始-出去捕鱼场景
    /// </summary>
    GameOutBuyuScene,
    /// <summary>
    /// 玩家-离开桌子
    /// </summary>
    UserLeaveTable,
    /// <summary>
    /// 玩家-游戏结束
    /// </summary>
    GameEnd,
    /// <summary>
    /// -背景切换
    /// </summary>
    ChangeBG,
    /// <summary>
    /// 玩家-发射子弹
    /// </summary>
    CannonShot,
    /// <summary>
    /// 玩家-获取背包道具
    /// </summary>
    UserDropItem,
    /// <summary>
    /// -用户-啪啪
    /// </summary>
    PoChan,
    /// <summary>
    /// 玩家-回调背包数据信息
    /// </summary>
    BackBagInfo,
    //============新的命令===================
    /// <summary>
    /// 鱼死
    /// </summary>
    FishDead = 1000,
    /// <summary>
    /// 活动-大红点状态改变
    /// </summary>
    ActivityRedDotStatusChange,
    /// <summary>
    /// 首充礼包-大红点数据更新
    /// </summary>
    FirstChargeGiftRedDotStatusChange,
    /// <summary>
    /// 欢乐礼金-大红点数据更新
    /// </summary>
    PlayGiftRedDotStatusChange,
    /// <summary>
    /// 幸运福袋-大红点数据更新
    /// </summary>
    LuckyBagRedDotStatusChange,
    /// <summary>
    /// 每日优惠-大红点数据更新
    /// </summary>
    DailyLibaoRedDotStatusChange,
    /// <summary>
    /// 首充大回馈-大红点数据更新
    /// </summary>
    FirstChargeBackRedDotStatusChange,
    /// <summary>
    /// 半价优惠-大红点数据更新
    /// </summary>
    TomorrowRedDotStatusChange,
    /// <summary>
    /// 7日豪礼-大红点数据更新
    /// </summary>
    SevenRedDotStatusChange,
    /// <summary>
    /// 邮件-大红点数据更新
    /// </summary>
    MailRedDotStatusChange,
    /// <summary>
    /// 背包-大红点数据更新
    /// </summary>
    BagRedDotStatusChange,
    /// <summary>
    /// 任务-大红点数据更新
    /// </summary>
    TaskRedDotStatusChange,
    /// <summary>
    /// 聊天-大红点数据更新
    /// </summary>
    ChatRedDotStatusChange,
    /// <summary>
    /// 月卡-大红点数据更新
    /// </summary>
    MonthCardRedDotStatusChange,
    /// <summary>
    /// 好友-大红点数据更新
    /// </summary>
    FriendRedDotStatusChange,
    /// <summary>
    /// 工会-大红点数据更新
    /// </summary>
    GuildRedDotStatusChange,
    /// <summary>
    /// 摇一摇-大红点数据更新
    /// </summary>
    ShakeRedDotStatusChange,
    /// <summary>
    /// 签到-大红点数据更新
    /// </summary>
    SignInRedDotStatusChange,
    /// <summary>
    /// 投资计划-大红点数据更新
    /// </summary>
    TouZiRedDotStatusChange,
    /// <summary>
    /// 猎赏朕心-大红点数据更新
    /// </summary>
    ShareReadDotStatusChange,
    /// <summary>
    /// 捕鱼-告诉UI层，是否全部鱼死了
    /// </summary>
    AllFishDead,
    /// <summary>
    /// 好友上线
    /// </summary>
    FriendOnLine,
    /// <summary>
    /// 好友请求
    /// </summary>
    FriendRequest,
    /// <summary>
    /// 聊天 - 系统消息
    /// </summary>
    ChatService,
    /// <summary>
    /// 聊天 - 有私聊消息
    /// </summary>
    ChatPrivate,
    /// <summary>
    /// 金猪
    /// </summary>
    GoldPig,
    /// <summary>
    /// 背包提示排序
    /// </summary>
    BagTip,
    /// <summary>
    /// 宝藏点击动画开始
    /// </summary>
    ChenChuanOpenBox,
    /// <summary>
    /// 宝藏点击动画开始
    /// </summary>
    ChenChuanPlayFinish,
    /// <summary>
    /// 新手队列窗口通知
    /// </summary>
    QueueWindowEvent,
    /// <summary>
    ///  新手队列窗口通知结束
    /// </summary>
    QueueWindowEventEnd,
    /// <summary>
    ///  新手队列窗口通知结束
    /// </summary>
    QueueMainWindowEventEnd,
    /// <summary>
    ///  活动图片加载队列完成，显示图片面板
    /// </summary>
    ActivityLoadImageCanShow,
    /// <summary>
    /// 调试工具，按下按钮Q
    /// </summary>
    HotKeyQ,
    /// <summary>
    /// 调试工具，按下按钮W
    /// </summary>
    HotKeyW,
    /// <summary>
    ///  调试工具，按下按钮E
    /// </summary>
    HotKeyE,
    /// <summary>
    /// 调试工具，按下按钮R
    /// </summary>
    HotKeyR,
    /// <summary>
    ///  调试工具，按下按钮T
    /// </summary>
    HotKeyT,
    /// <summary>
    /// 调试工具，按下按钮Y
    /// </summary>
    HotKeyY,
    /// <summary>
    /// 调试工具，按下按钮Space
    /// </summary>
    HotKeyDownSpace,
    /// <summary>
    /// 调试工具，抬起按钮Space
    /// </summary>
    HotKeyUpSpace,
    /// <summary>
    /// Android返回键
    /// </summary>
    HotKeyUpEscape,
    /// <summary>
    /// 调试工具，按下按钮Up
    /// </summary>
    HotKeyDownUp,
    /// <summary>
    /// 调试工具，按下按钮Down
    /// </summary>
    HotKeyDownDown,
    /// <summary>
    /// 调试工具，按下按钮Left
    /// </summary>
    HotKeyDownLeft,
    /// <summary>
    /// 调试工具，按下按钮Right
    /// </summary>
    HotKeyDownRight,
    /// <summary>
    /// 活动采集
    /// </summary>
    ActivityCollect,
    /// <summary>
    /// 新砸金蛋活动采集
    /// </summary>
    NewPaTaActivityCollect,
    /// <summary>
    /// 世界boss状态改变
    /// </summary>
    WorldBossStatus,
    /// <summary>
    /// 切换顶部面板的使用场景
    /// </summary>
    ChangeTopPanelType,
    /// <summary>
    /// 加载面板关闭
    /// </summary>
    LoadingPanelClose,
    /// <summary>
    /// 喇叭机停止
    /// </summary>
    LaBaJiTingZhi,
    /// <summary>
    /// 炮台转圈结束
    /// </summary>
    MulRotateEnd,
    /// <summary>
    /// 是否在开炮
    /// </summary>
    IsFire,
    /// <summary>
    /// 狂暴已准备
    /// </summary>
    KuangBaoPrepare,
    /// <summary>
    /// 锁定已准备
    /// </summary>
    SuoDingPrepare,
    /// <summary>
    /// 安卓返回键按下
    /// </summary>
    AndroidEscapeKeyDown,
    /// <summary>
    /// PC端按下X退出关闭
    /// </summary>
    PCApplicationQuit,
    /// <summary>
    /// 神海寻宝-抢炮贴士
    /// </summary>
    SHXBQiPaoTiShiShowState,
    /// <summary>
    /// 关闭webview
    /// </summary>
    WebViewClose,
    /// <summary>
    /// 新砸蛋炮台引导事件
    /// </summary>
    NewPaTa_Guidance, 
    /// <summary>
    /// vip等级提升，通知左下角刷新数值
    /// </summary>
    UserVipLevelUp,
    /// <summary>
    /// 场景中的喇叭机库存，全局刷新库存
    /// </summary>
    UpdataStockNum, 
    /// <summary>
    /// 喇叭机中奖通知
    /// </summary>
    SetLaBaJiWinTfs,
    /// <summary>
    /// 自动设置库存
    /// </summary>
    AutoSetStockNum,
    /// <summary>
    /// 刷新散财累积金额
    /// </summary>
    UpdateNeedScore,
    /// <summary>
    /// 7日登录-数据更新
    /// </summary>
    ContinuitySevenStatusChange,
    /// <summary>
    /// 7日登录-大红点数据更新
    /// </summary>
    ContinuitySevenRedDotStatusChange,
    /// <summary>
    /// 周卡小红点更新
    /// </summary>
    WeekCardRedDotStatusChange,
    /// <summary>
    /// 海神猎手红点更新
    /// </summary>
    SeaGodActivityRedDotChange,
    /// <summary>
    /// 在平台上兑换礼品，将兑换信息存下来
    /// </summary>
    DouEBaDuiHuanItemChange,
    /// <summary>
    /// 兑换记录更新
    /// </summary>
    DouEBaDuiHuanRecordChange,
    /// <summary>
    /// 柴柴平台，刷新地址信息
    /// </summary>
    DouEBaShowAddress,
    /// <summary>
    /// 兑换礼包发货更新
    /// </summary>
    DuiHuanJianTou
}
/// <summary>
/// This pairs an event kind with an untyped payload. Handlers must cast _eventData to the type the
/// sender used for that kind.
/// </summary>
public struct sEvent_GameLogicData
{
    /// <summary>
    /// A zero-initialized struct reports NoticeInfo, because that member is 0.
    /// </summary>
    public eGameLogicEventType _eventType;
    /// <summary>
    /// Value-type payloads are boxed when stored here. A cast back to the wrong type throws at run
    /// time.
    /// </summary>
    public System.Object _eventData;
}
