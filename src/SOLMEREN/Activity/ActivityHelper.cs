using UnityEngine;
using System.Runtime.InteropServices;
using System;
namespace SOLMEREN.Activity
{
    /// <summary>
    /// 活动枚举
    /// </summary>
    public enum ActivitiesType
    {
        /// <summary>
        /// After None, values run on implicitly. The trailing activityTypeN notes hold only while
        /// the order is unchanged. KillFish is 1 and ChouDaJiang is 33.
        /// </summary>
        None = 0,
        /// <summary>
        /// Inserting a member anywhere before SeaGold shifts every later implicit value and breaks
        /// the activityTypeN mapping.
        /// </summary>
        KillFish,//礼金排行榜activityType1
        TotalRecharge,//累充排行榜activityType2
        LoginReward,//连续签到活动activityType3
        MagicStore,//超值礼包activityType4
        UseSKill,//技能达人activityType5
        Exchange,//兑换活动activityType6
        DailyRecharge,//每日充值达人activityType7
        XiuXiu,//每日嘘嘘礼包activityType8
        SmallGame,//小游戏福利活动（保险柜存钱）activityType9
        VipLogin,//vip登录送礼activityType10
        Lottery,//双色球activityType11
        SuperLotto7Day,//Happy7Day活动activityType12
        RushDaJiang,//疯狂抢大奖礼包activityType13
        baiJinXunBao,//百金寻宝activityType14
        duiHuanMa,//捕鱼兑换码activityType15
        v6ZhiSheng,//v6直升礼包activityType16
        huoDongYuGao,//活动预告activityType17
        GrowthCapital,//成长基金activityType18
        /// <summary>
        /// This lacks a number note, but by position it is 19.
        /// </summary>
        TimeLimitedGiftBag,//限时礼包
        ZaJinDan,//砸金蛋activityType20
        RechargeByDay,//日累充活动activityType21
        SuperCoupon,//优惠券活动activityType22
        PaoBeiGiftPanel,//炮盆礼包面板activityType23
        UserLevelGiftPanel,//等级礼包面板activityType24
        BuyuRankGiftPanel,//炮王榜礼包面板activityType25
        JiZi,//奖劵转盘activityType26
        DouEBa,//斗二宝activityType27
        ActivityType_JinZhuJiangFu,//财神降福activityType28
        ActivityType_ShenMiBaoZang,//神秘宝藏 activityType29
        ActivityType_KaiXinYingDaJiang,//开心赢大奖 activityType30
        ActivityType_HuanXinQuBuYu,//欢欣曲捕鱼 activityType31
        DaoDanDuoBao,//导弹夺宝activityType 32（暂时只出现王者钻石，如有新功能，要求改代码）
        ChouDaJiang,  //抽大奖activityType 33
        /// <summary>
        /// SeaGold is pinned at 36, so 34 and 35 have no member. Casting those values yields
        /// unnamed enum values.
        /// </summary>
        SeaGold = 36,//海量钻石活动activityType 36
        /// <summary>
        /// GiantShark follows implicitly as 37.
        /// </summary>
        GiantShark,//巨鲨猎手activityType 37
    }
    //兑换信息
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ActivitySuperLotto7Day
    {
        /// <summary>
        /// 活动的类型
        /// </summary>
        public int activityType;
        /// <summary>
        /// 活动名称
        /// </summary>
        public int activityId;
        /// <summary>
        /// 需要进行的操作
        /// </summary>
        public int operationType;
        /// <summary>
        /// 今日是活动进行的第几天
        /// </summary>
        public int curDayIndex;
        /// <summary>
        /// 用户一周挖的数字
        /// </summary>
        public string resultNumber;
        /// <summary>
        /// 猜中的数字对应的物品id
        /// </summary>
        public string reward;
        /// <summary>
        /// 是否成功请求到数据
        /// </summary>
        public bool isSuccess;
        /// <summary>
        /// 传回操作失败的原因
        /// </summary>
        public string reason;
    }

    /// <summary>
    /// 后台活动具体配置
    /// </summary>
    public struct Activity_Daily_Config
    {
        /// <summary>
        /// 活动的类型
        /// </summary>
        public int id;
        /// <summary>
        /// This and the other unannotated strings are null in a default instance.
        /// </summary>
        public string festivalName;
        /// <summary>
        /// 活动展示要用的标题
        /// </summary>
        public string title;
        public string description;
        /// <summary>
        /// The default value is DateTime.MinValue, so an unset window compares as long past.
        /// </summary>
        public System.DateTime startTime;
        public System.DateTime endTime;
        /// <summary>
        /// This is a raw int, not ActivitiesType. Compare it against a cast of that enum.
        /// </summary>
        public int activityType;
        public string config;
        public bool isEnabled;
        /// <summary>
        /// 活动奖励是否要每日清零
        /// </summary>
        public int dayReset;
        /// <summary>
        /// 活动类型
        /// </summary>
        public int hotType;

        /// <summary>
        /// 活动页签排序
        /// </summary>
        public int sort;
        /// <summary>
        /// 弹窗排序
        /// </summary>
        public int TanChuangSort;
        /// <summary>
        /// This is an int flag, unlike the bool isEnabled above. Zero is the default.
        /// </summary>
        public int isEnableCps;
        /// <summary>
        /// 活动状态
        /// </summary>
        public int ActivityStatus;
    }
    //最终存储活动结果的结构体
    public struct ChargeRewardUserInfo
    {
        /// <summary>
        /// 活动的类型
        /// </summary>
        public int activityType;
        /// <summary>
        /// 子活动id（具体档位id/棋盘id/...）
        /// </summary>
        public int id;
        /// <summary>
        /// 达成条件值
        /// </summary>
        public int targetNum;
        /// <summary>
        /// 今日的领取状态(今日领取,领取过的循环领取)(已领取:1, 未领取:0)（一次性领取使用，循环领取不用考虑）
        /// </summary>
        public int TodayGetStatus;
        /// <summary>
        /// 领取状态(今日领取,领取过的循环领取)
        /// 存储已领取状态，例：111，表示已领取第1、2、3个奖励,领取格式是1表示已领取；0表示尚未领取；-1，表示由于毕业或特殊原因导致条件不满足，不可领取（针对循环领取）
        /// </summary>
        public string rewardGetStatus;

    }

    /// <summary>
    /// 储存累充抽奖活动转盘的内容
    /// </summary>
    public struct ChouDaJiangZhuanPanItem
    {
        /// <summary>
        /// 转盘序号
        /// </summary>
        public int id;
        /// <summary>
        /// 道具编号
        /// </summary>
        public int itemID;
        /// <summary>
        /// 道具数量
        /// </summary>
        public int itemNum;
        /// <summary>
        /// 转盘顺序
        /// </summary>
        public int sortID;
        /// <summary>
        /// 标记
        /// </summary>
        public string tag;

    }

    /// <summary>
    /// 大乐透用户活动信息
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DaletouUserInfo
    {
        /// <summary>
        /// 活动的类型
        /// </summary>
        public int activityType;
        /// <summary>
        /// 子活动id（具体档位id/棋盘id/...）
        /// </summary>
        public int id;
        /// <summary>
        /// 今日是活动进行的第几天
        /// </summary>
        public int curDayIndex;
        /// <summary>
        /// 用户手动选择的数字
        /// </summary>
        public string numbers;
        /// <summary>
        /// 是否抽取过金币奖励
        /// </summary>
        public bool goldRewardGet;
        /// <summary>
        /// 是否抽取过钻石奖励
        /// </summary>
        public bool zuanshiRewardGet;
        /// <summary>
        /// 剩余次数
        /// </summary>
        public int remainTimes;
    }
    /// <summary>
    /// 兑换配置
    /// </summary>
    public struct DuiHuanConfig
    {
        /// <summary>
        /// 物品ID
        /// </summary>
        public int GoodsID;
        /// <summary>
        /// 库存
        /// </summary>
        public int StockNum;
        /// <summary>
        /// 描述
        /// </summary>
        public string des;
    }
    /// <summary>
    /// None is 0 and means no jump. Other values are positional, so insertions renumber later
    /// targets.
    /// </summary>
    public enum GoWhere_Enum
    {
        /// <summary>
        /// Because it is the default, an unset jump target never navigates.
        /// </summary>
        None,//不跳转
        Mall_Skin,
        Mall_Coin,
        Mall_ZuanShi,
        Mall_YuanBao,
        Bag,
        JingDianChang,
        DaJiangSai,
        JuLongChang,
        FastGame,
        DouEBa,
    }

    /// <summary>
    /// 快速购买道具详情
    /// </summary>
    public struct ItemsConfig
    {
        /// <summary>
        /// ItemNum is int. Des is null when unset.
        /// </summary>
        public int ItemId;
        public int ItemNum;
        public string Des;
    }

    /// <summary>
    /// 储存奖劵活动转盘的内容
    /// </summary>
    public struct JiZiZhuanPanItem
    {
        /// <summary>
        /// 转盘序号
        /// </summary>
        public int id;
        /// <summary>
        /// 道具编号
        /// </summary>
        public int itemID;
        /// <summary>
        /// 道具数量
        /// </summary>
        public int itemNum;
        /// <summary>
        /// 转盘顺序
        /// </summary>
        public int sortID;
        /// <summary>
        /// 标记
        /// </summary>
        public string tag;

    }
    /// <summary>
    /// rewardList is kept as one string. Its format is not enforced by this struct.
    /// </summary>
    public struct LeiChongAgainConfig
    {
        /// <summary>
        /// 领取条件
        /// </summary>
        public int requirNum;
        /// <summary>
        /// 文字描述
        /// </summary>
        public string description;
        /// <summary>
        /// 奖励列表
        /// </summary>
        public string rewardList;
    }
    /// <summary>
    /// 幸运任务子活动信息
    /// </summary>
    public struct LuckyTaskInfo
    {
        /// <summary>
        /// 任务ID
        /// </summary> 
        public int taskId;
        /// <summary>
        /// 任务描述
        /// </summary>
        public string taskDescription;
        /// <summary>
        /// 完成要求数量
        /// </summary>
        public int requirNum;
        /// <summary>
        /// 奖励列表
        /// </summary>
        public string rewardList;
        /// <summary>
        /// 活动进度
        /// </summary>
        public int targetNum;
        /// <summary>
        /// 奖励可领取状态
        /// </summary>
        public int rewardGetStatus;
    }
    /// <summary>
    /// 储存幸运礼包活动转盘的内容
    /// </summary>
    public struct LuckyZhuanInfo
    {
        #region 转盘样式
        /// <summary>
        /// These are plain ints with no range check. A default entry has id 0 and item 0.
        /// </summary>
        public int id;
        public int itemId;
        public int itemNum;
        #endregion

    }
    /// <summary>
    /// isSuccess defaults to false, so a zero-initialized Result reads as a failure with a null
    /// reason.
    /// </summary>
    public struct Result
    {
        #region 抽奖结果属性
        public string reason;
        public int itemId;
        public bool isSuccess;
        public int goodsId;
        #endregion
    }
    /// <summary>
    /// 状态
    /// </summary>
    public enum RewardState
    {
        /// <summary>
        /// 进行中
        /// </summary>
        tasking,
        /// <summary>
        /// 完成
        /// </summary>
        finish,
        /// <summary>
        /// 领取过
        /// </summary>
        getted,
        /// <summary>
        /// 未领取
        /// </summary>
        notGet
    }
    /// <summary>
    /// 场景库存信息
    /// </summary>
    public struct StockInfo
    {
        /// <summary>
        /// 场景Id
        /// </summary>
        public int SceneID;
        /// <summary>
        /// 场景名字
        /// </summary>
        public string SceneName;
        /// <summary>
        /// 场景库存数量
        /// </summary>
        public long StockNum;
    }
    /// <summary>
    /// 优惠券用户数据
    /// </summary>
    public struct SuperCouponUserInfo
    {
        /// <summary>
        /// 活动的类型
        /// </summary>
        public int activityType;
        /// <summary>
        /// 子活动id（具体档位id/棋盘id/...）
        /// </summary>
        public int id;
        /// <summary>
        /// 达成条件值
        /// </summary>
        public int Tag;
        /// <summary>
        /// DB绝对时间减去用户该有的限时时间的差值(服务器单位秒，客户端用不上).前端这个字段无用
        /// </summary>
        public long LimitTime;
        /// <summary>
        /// 折扣率//  0表示1折，10代表9折
        /// </summary>
        public int Discount;
    }
    /// <summary>
    /// 每日跑马灯大奖
    /// </summary>
    public struct UserBuyedInfo
    {
        /// <summary>
        /// costJinbi and getNum are int. isBuyed defaults to false.
        /// </summary>
        public string itemName;
        public int goodsId;
        public int itemID;
        public int costJinbi;
        public int getNum;
        public bool isBuyed;
    }
    /// <summary>
    /// A default instance has null strings and zero numbers. WinTime is a long whose unit is not
    /// fixed here.
    /// </summary>
    public struct WinnerInfo
    {
        /// <summary>
        /// 中奖玩家昵称
        /// </summary>
        public string Nick;
        /// <summary>
        /// 获奖房间
        /// </summary>
        public string SceneName;
        /// <summary>
        /// 玩家头像ID
        /// </summary>
        public int AvartaID;
        /// <summary>
        /// vip级别
        /// </summary>
        public int VipLevel;
        /// <summary>
        /// 获奖时间
        /// </summary>
        public long WinTime;
        /// <summary>
        /// 获奖概率
        /// </summary>
        public float Percent;
        /// <summary>
        /// 获得金币数量
        /// </summary>
        public long GetGold;
    }
}
