namespace SOLMEREN
{
    /// <summary>
    /// undefined is 0, so a zero-initialized field starts in that state, not in normal.
    /// </summary>
    public enum DaJiangState
    {
        undefined,
        normal,
        finished
    }
    /// <summary>
    /// Login is 0 and is the default.
    /// </summary>
    public enum WhereAmI
    {
        Login, Lobby, Gaming
    }

    /// <summary>
    /// 场景类型
    /// </summary>
    public enum GameType
    {
        /// <summary>
        /// 空
        /// </summary>
        NULL = 0, 
        /// <summary>
        /// 新手
        /// </summary>
        XinShouChang = 1, 
        /// <summary>
        /// 经典
        /// </summary>
        JingDian_30 = 2, 
        /// <summary>
        /// 富饶
        /// </summary>
        JingDian_300 = 3, 
        /// <summary>
        /// 经典季家
        /// </summary>
        JiJiaShou = 4, 
        /// <summary>
        /// 狩猎
        /// </summary>
        ShouLing = 5,
        /// <summary>
        /// 巨龙场
        /// </summary>
        JuLong = 6,
        /// <summary>
        /// 神秘
        /// </summary>
        ShenMi = 7, 
        /// <summary>
        /// 大奖赛
        /// </summary>
        DaJiang = 8,    
        /// <summary>
        /// 宝石迷城
        /// </summary>
        BaoShiMiCheng = 9, 
        /// <summary>
        /// 砸金蛋炮台
        /// </summary>
        PaTa = 10 ,   
        /// <summary>
        /// 周榜
        /// </summary>
        WeekRanks = 11, 
        /// <summary>
        /// 大闹龙宫
        /// </summary>
        DaNaoLongGong = 12,
        /// <summary>
        /// 大闹龙宫-冰晶模式
        /// </summary>
        DaNaoLongGong_BingJing = 13,
        /// <summary>
        ///神海寻宝 初级场景 RoomID=29
        /// </summary>
        ShenHaiXunBaoSaiL = 14,
        /// <summary>
        /// 神海寻宝 中级场景 RoomID=30
        /// </summary>
        ShenHaiXunBaoSaiM = 15,
        /// <summary>
        /// 神海寻宝 高级场景 RoomID=31
        /// </summary>
        ShenHaiXunBaoSaiH = 16,
        /// <summary>
        /// 联盟房间
        /// </summary>
        GuildRoom = 17,
        /// <summary>
        /// 友谊赛
        /// </summary>
        FriendlyMatch = 18,

         /// <summary>
         /// 新场景-经典季家
         /// </summary>
        XinJiJiaShou = 19,

        /// <summary>
        /// 新场景-经典季狩猎
        /// </summary>
        JiJiaShouH = 21,

        /// <summary>
        /// 新场景-狩猎场
        /// </summary>
        ShouLingH = 22,

        /// <summary>
        /// 新场景-剧情-2楼
        /// </summary>
        JuLongH = 23,
        
        /// <summary>
        /// 新场景-剧情-3楼
        /// </summary>
        ShenMiH = 24,

        /// <summary>
        /// 宝石迷城-冰晶形态
        /// </summary>
        BaoShiMiCheng_BingJing = 25,

        /// <summary>
        /// 导弹夺宝 RoomID=35
        /// </summary>
        DaoDanDuoBao = 26,

        /// <summary>
        /// 百鬼夜行
        /// </summary>
        BaiGuiYeXing = 27,

        /// <summary>
        /// 高级狩猎
        /// </summary>
        ShouLingHigh = 28,

        /// <summary>
        /// 新砸金蛋炮台
        /// </summary>
        NewPaTa = 40,

        /// <summary>
        /// 新砸金蛋炮台 //001-60001   剧情
        /// </summary>
        NewPaTa_JuQing = 50,

        /// <summary>
        /// 新砸金蛋炮台 //001-70001   BOSS
        /// </summary>
        NewPaTa_BossModel = 60,

        /// <summary>
        /// 新砸金蛋炮台 //001-80001   多人
        /// </summary>
        NewPaTa_DuoRen = 65,

        ///////////////////////////////////捕鱼牛牛 GameType ng
        /// <summary>
        /// 捕鱼牛牛-新手房
        /// </summary>
        NiuNiu = 10000,
        /// <summary>
        /// 捕鱼牛仔-大厅
        /// </summary>
        NiuZai = 10100,

        ///////////////////////////////////森海珍奇 End
        /// <summary>
        /// 森海珍奇
        /// </summary>
        SHZ=10200,

        ///////////////////////////////////龙宫瓶子--道具场
        /// <summary>
        /// 龙宫瓶子
        /// </summary>
        LongGong_DaoJu=10300,


        /// <summary>
        /// 热带森林核弹场!不上传
        /// </summary>
        ForestBall =10400,
        ///////////////////////////////////龙宫瓶子--金币场
        /// <summary>
        /// 龙宫瓶子
        /// </summary>
        LongGong_JinBi=10500


    }

    ///<summary>
    ///界面显示（只是用作打点用）
    ///</summary>
    public enum ShowPanel
    {
        /// <summary>
        /// This enum is used only for analytics. Values are explicit, so reordering is harmless but
        /// renumbering changes reported data.
        /// </summary>
        None=0,//无特殊面板要统计

        ///<summary>
        ///经典面板
        ///</summary>
        JingDian=1,

        /// <summary>
        /// 大奖赛面
        /// </summary>
        DaJiang = 2,
        
        /// <summary>
        /// 自建房间（在大厅右边翻页出现）
        /// </summary> 
        RoomCreate = 3,
        
        /// <summary>
        /// 小游戏面板（点击大厅底部按钮）
        /// </summary>
        SmallGame = 4,

        /// <summary>
        /// 神海寻宝 房间
        /// </summary>
        ShenHaiXunBao = 5,

        /// <summary>
        /// 友谊赛 房间
        /// </summary>
        FriendlyMatch = 6,

        /// <summary>
        /// 剧情模式 模型界面
        /// </summary>
        SmallGame_PaTa_JuQing = 7,

        /// <summary>
        /// 剧情模式 Boss界面
        /// </summary>
        SmallGame_PaTa_Boss = 8,

        /// <summary>
        /// 剧情模式 多人界面
        /// </summary>
        SmallGame_PaTa_DuoRen = 9,

        /// <summary>
        /// 联盟房间
        /// </summary>
        GuildRoom = 10,

        /// <summary>
        /// 导弹夺宝
        /// </summary>
        DaoDanDuoBao = 11,

        Fruit777Panel = 12,

        JuLongPanel = 13,
    }

    /// <summary>
    /// 大奖赛赏金显示
    /// </summary>
    public struct ItemReward
    {
        /// <summary>
        /// All fields zero-initialize. itemName is null until set.
        /// </summary>
        public int itemId;
        /// <summary>
        /// 显示物品名
        /// </summary>
        public string itemName;
        /// <summary>
        /// itemNum is long, while several other reward records here use int for counts.
        /// </summary>
        public long itemNum;
    }

    /// <summary>
    /// 大厅面板
    /// </summary>
    public enum LobbyPanelActive{
        /// <summary>
        /// 激活
        /// </summary>
        Active,
        /// <summary>
        /// 失活
        /// </summary>
        Inactivity
    }

    /// <summary>
    /// When default-initialized, name is null and the numeric fields are 0.
    /// </summary>
    public struct GuizuDengChang
    {
        /// <summary>
        /// 头像Id
        /// </summary>
        public int Avatar;
        /// <summary>
        /// This holds a VIP level as a plain int with no range enforced here.
        /// </summary>
        public int vip;
        /// <summary>
        /// 名称
        /// </summary>
        public string name;
        /// <summary>
        /// 玩家Id
        /// </summary>
        public int userId;
    }

    //任务
    public enum TaskType
    {
        /// <summary>
        /// Values start at 1, so default(TaskType) is 0, which matches no member.
        /// </summary>
        day =1,
        week = 2
    }
}
