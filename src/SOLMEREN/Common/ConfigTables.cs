/*
 * Each struct is a flat record of public mutable fields, with no behavior, listed alphabetically
 * rather than grouped by meaning. Because they are value types, assigning a record copies every
 * field, so changing the copy leaves the source unchanged; the strings inside are shared but
 * immutable. A default record has every int at 0 and every string null, so code that reads strings
 * from one must handle null. Fields typed as string need parsing before any numeric use.
 */
namespace SOLMEREN.Common
{
    public struct Cfg_BSMC
    {
        /// <summary>
        /// Held as a string, so it must be parsed before any arithmetic.
        /// </summary>
        public string DefaultBetNum;
    }

    /// <summary>
    /// The suffix on each colour field equals the value of the BaoShiType member of that colour,
    /// for example Blue_2 and BaoShiType.Blue = 2, so a field can be picked from a BaoShiType
    /// value.
    /// </summary>
    public struct Cfg_BSMC_Mul
    {
        public int Blue_2;
        public int Green_1;
        public int Purple_5;
        public int Red_4;
        public int RemoveNum;
        public int Yellow_3;
    }

    /// <summary>
    /// Two independent ints; no relation between Multiple and Rate is enforced here.
    /// </summary>
    public struct Cfg_BaiGuiYeXing
    {
        public int Multiple;
        public int Rate;
    }

    /// <summary>
    /// Same three fields as Cfg_DRBossRefresh, Cfg_FishRefresh, Cfg_JQBossRefresh and
    /// Cfg_SLBossRefresh, but each is its own type, so a record of one cannot be passed as another
    /// without copying field by field.
    /// </summary>
    public struct Cfg_BossRefresh
    {
        public string FishIds;
        public int Id;
        public int SceneId;
    }

    /// <summary>
    /// Shares most fields with Cfg_Wing; only CannonMulSection and IsSpineCannon are its own.
    /// </summary>
    public struct Cfg_Cannon
    {
        public int Access;
        public string CannonMulSection;
        public string Description;
        public string ExpiredTime;
        public int FrameLevel;
        public int GoodsId;
        public int ID;
        public int IsSpineCannon;
        public string ItemName;
        public int NotOwnSortId;
        public int OwnSortId;
        public int PicID;
        public int Status;
    }

    /// <summary>
    /// BossMaxHP and MaxRound are ints, while DefaultBetNum and ResetCost are strings that need
    /// parsing.
    /// </summary>
    public struct Cfg_DNLG
    {
        public int BossMaxHP;
        public string DefaultBetNum;
        public int MaxRound;
        public string ResetCost;
    }

    /// <summary>
    /// Skill_1 to Skill_6 are six fixed fields rather than an array, so selecting one from a number
    /// needs a switch or a similar mapping.
    /// </summary>
    public struct Cfg_DNLG_Mul
    {
        public int RemoveNum;
        public int Skill_1;
        public int Skill_2;
        public int Skill_3;
        public int Skill_4;
        public int Skill_5;
        public int Skill_6;
    }

    /// <summary>
    /// SkillID and HeroID are plain ints; nothing here ties them to the Skill_ fields of
    /// Cfg_DNLG_Mul or to HeroicSkills.
    /// </summary>
    public struct Cfg_DNLG_Skill
    {
        public int DecBossHP;
        public int HeroID;
        public string HeroName;
        public int SkillID;
        public string SkillName;
    }

    public struct Cfg_DRBossRefresh
    {
        public string FishIds;
        public int Id;
        public int SceneId;
    }

    public struct Cfg_DRScoreReward
    {
        public int StageID;
    }

    /// <summary>
    /// ResetZaDanCost is a string, while StartBullet, StartScore and ZaDanTimes are ints.
    /// </summary>
    public struct Cfg_DaoDanDuoBao
    {
        public string ResetZaDanCost;
        public int StartBullet;
        public int StartScore;
        public int ZaDanTimes;
    }

    public struct Cfg_DaoDanDuoBao_Scene
    {
        public int CostItemID;
        public int CostItemNum;
        public string DaoJuXiaoGuo;
        public string DuoBaoName;
        public string HuoQuTuJing;
    }

    public struct Cfg_DaoDanDuoBao_Score
    {
        public string ClientDes;
        public int RewardNum;
        public int TargetScore;
    }

    public struct Cfg_DaoDanDuoBao_ZaDan
    {
        public int ExtraRate;
        public int ID;
        public int ItemId;
    }

    /// <summary>
    /// version is an int, so comparisons are numeric, unlike the string version in SmallGameABInfo.
    /// </summary>
    public struct Cfg_Data_Now
    {
        public string url;
        public int version;
    }

    /// <summary>
    /// A default record has Id 0 and a null MSG.
    /// </summary>
    public struct Cfg_Err
    {
        public int Id;
        public string MSG;
    }

    /// <summary>
    /// Exp and Lvl are independent ints; nothing here orders records or checks that Exp grows with
    /// Lvl.
    /// </summary>
    public struct Cfg_ExpLevel
    {
        public int Exp;
        public int Lvl;
        public string Name;
    }

    public struct Cfg_FirstChargeLibao
    {
        public int IncludeYueKa;
        public int MinChargeMoney;
        public string RewardList;
    }

    public struct Cfg_FirstChargeSevenDays
    {
        public int Days;
        public string Reward;
    }

    /// <summary>
    /// The widest record here: every Can- and Is-prefixed field is an int rather than a bool,
    /// FishMultiple is a string that needs parsing, and MinTurntable and MaxTurntable are not
    /// checked against each other.
    /// </summary>
    public struct Cfg_Fish
    {
        public int CanBomb;
        public int CanFrozen;
        public int CoinNum;
        public string DeadSound;
        public int FishDeadFrame;
        public int FishDeadFxType;
        public int FishHeight;
        public string FishImage;
        public int FishLayer;
        public int FishLoadType;
        public string FishMultiple;
        public string FishName;
        public string FishPath;
        public string FishPrefabName;
        public string FishShadow;
        public int FishType;
        public int FishWidth;
        public int ISFaDaCaiLe;
        public int IsBoss;
        public int IsCaiJinYu;
        public int IsCallFish;
        public int IsJiangQuan;
        public int IsLeave;
        public int IsRefreshByTide;
        public int IsSolideAngle;
        public int LockSign;
        public int LockSign2;
        public int MaxTurntable;
        public int MinTurntable;
        public string SkillHit;
        public int SkillId;
        public string SpecialSound;
    }

    /// <summary>
    /// Repeats six Cfg_Fish fields (FishImage, FishMultiple, FishName, FishType, IsBoss,
    /// IsCaiJinYu) and adds SceneId and SceneName; the two types are separate and nothing keeps
    /// their values in step.
    /// </summary>
    public struct Cfg_FishKind
    {
        public string FishImage;
        public string FishMultiple;
        public string FishName;
        public int FishType;
        public int IsBoss;
        public int IsCaiJinYu;
        public int SceneId;
        public string SceneName;
    }

    public struct Cfg_FishRefresh
    {
        public string FishIds;
        public int Id;
        public int SceneId;
    }

    /// <summary>
    /// Same Position and RewardList pair as Cfg_MultipleInvestment and Cfg_ZuanShiInvestment, yet
    /// three distinct types with no conversion between them.
    /// </summary>
    public struct Cfg_GoldInvestment
    {
        public int Position;
        public string RewardList;
    }

    public struct Cfg_Guild
    {
        public int CreateGuildCost;
        public int CreateGuildVip;
        public int ShowGuildMul;
        public string Xuanyan;
    }

    /// <summary>
    /// GongXianNum and NeedUserGongXian are separate ints with no check between them.
    /// </summary>
    public struct Cfg_Guild_GXReward
    {
        public int GongXianNum;
        public int NeedUserGongXian;
        public string RewardList;
    }

    /// <summary>
    /// NextLevel is a plain int on the record; nothing here checks that it matches another
    /// GuildLevel or that the chain ends.
    /// </summary>
    public struct Cfg_Guild_Level
    {
        public string AvailableBoss;
        public string AvailableItem;
        public int GuildLevel;
        public int MaxGoodsCell;
        public int MaxPlayerNum;
        public int NextLevel;
        public int UpdCostGongXian;
    }

    public struct Cfg_Guild_Task
    {
        public int GotoType;
        public string OtherReward;
        public int RewardGCoin;
        public int RewardGongXian;
        public int SortID;
        public int TargetNum;
        public string TaskDescription;
        public int TaskID;
        /// <summary>
        /// A string although the neighbouring counts are ints, so it needs parsing before numeric
        /// use.
        /// </summary>
        public string TaskLevel;
    }

    public struct Cfg_HappySevenDays
    {
        public int Days;
        public string Description;
        public int RequirNum;
        public string RewardList;
        public int TaskType;
    }

    /// <summary>
    /// Carries both ID and GoodsId; the flags such as Enabled, AllowTrade and AllowBuyInBag are
    /// ints, and limits such as UseLimitVip and TradeLimitVip are not bounded here.
    /// </summary>
    public struct Cfg_Item
    {
        public int AllowBuyInBag;
        public int AllowTrade;
        public int Application;
        public int BagShow;
        public int BuyCount;
        public int BuyInBagLimitVip;
        public int CDTime;
        public string Description;
        public int Enabled;
        public int FrameLevel;
        public int GoodsId;
        public int ID;
        public string ItemName;
        public int ItemType;
        public string ItemUnit;
        public int LastTime;
        public int PicID;
        public string SaleReward;
        public int SortId;
        public int TradeCount;
        public int TradeLimitVip;
        public int UseLimitMultiple;
        public int UseLimitVip;
    }

    public struct Cfg_JQBossRefresh
    {
        public string FishIds;
        public int Id;
        public int SceneId;
    }

    public struct Cfg_JinZhuJiangFu_PuTong
    {
        public int ID;
        public string IconName;
        public int Multiple;
    }

    /// <summary>
    /// Item id and count pairs sit side by side as separate ints, so each id has to be read with
    /// its own count: CostItemId with CostItemNum, GiveItemId with GiveItemNum, SendItemId with
    /// SendItemNum.
    /// </summary>
    public struct Cfg_Mall
    {
        public int ActivityRate;
        public int BuyVipLimit;
        public int BuyVipMax;
        public string ClientType;
        public int CostItemId;
        public int CostItemNum;
        public string Description;
        public string Detail;
        public int Display;
        public int DoubleGold;
        public string ExtraField1;
        public int ExtraRate;
        public int FullCostNum;
        public int GiveItemId;
        public int GiveItemNum;
        public int GoodsId;
        public string GoodsTitle;
        public int HotType;
        public int MallLiBaoType;
        public int MallType;
        public int PicId;
        public int SendItemId;
        public int SendItemNum;
        public int SortId;
    }

    /// <summary>
    /// A pair of ids with no other data; the type does nothing to prevent duplicate pairs.
    /// </summary>
    public struct Cfg_MallCpsForbid
    {
        public int CpsId;
        public int GoodsId;
    }

    public struct Cfg_MonthSign
    {
        public int Day;
        public int Multiple;
        public string Reward;
        public int Vip;
    }

    public struct Cfg_MonthSignInNum
    {
        public int CheckInNum;
        public string SignInConsume;
    }

    public struct Cfg_Multiple
    {
        public int CostGold;
        public int DefiniteSucCost;
        public int Multiple;
        public string NeedCailiao;
        public string NeedZuanshi;
        /// <summary>
        /// Next and Pre are plain ints with no check against other records.
        /// </summary>
        public int Next;
        public int Pre;
        public int RewardGold;
    }

    public struct Cfg_MultipleInvestment
    {
        public int Position;
        public string RewardList;
    }

    /// <summary>
    /// Shares FishTask, StageID, Task and TaskDes with Cfg_NPDRConfig and Cfg_NPLevelConfig; this
    /// one adds CostGold and NeedVipLevel.
    /// </summary>
    public struct Cfg_NPBossConfig
    {
        public int CostGold;
        public string FishTask;
        public int NeedVipLevel;
        public int StageID;
        public string Task;
        public string TaskDes;
    }

    /// <summary>
    /// Same FishIds and Id as the scene refresh records, but these carry StageID where those carry
    /// SceneId; Cfg_NPDRRefresh and Cfg_NewPataRefresh have the same fields.
    /// </summary>
    public struct Cfg_NPBossRefresh
    {
        public string FishIds;
        public int Id;
        public int StageID;
    }

    public struct Cfg_NPDRConfig
    {
        public string FishTask;
        public int StageID;
        public string Task;
        public string TaskDes;
    }

    public struct Cfg_NPDRRefresh
    {
        public string FishIds;
        public int Id;
        public int StageID;
    }

    /// <summary>
    /// Has every field of Cfg_NPBossConfig plus Award and StageTask.
    /// </summary>
    public struct Cfg_NPLevelConfig
    {
        public string Award;
        public int CostGold;
        public string FishTask;
        public int NeedVipLevel;
        public int StageID;
        public string StageTask;
        public string Task;
        public string TaskDes;
    }

    public struct Cfg_NewPataRefresh
    {
        public string FishIds;
        public int Id;
        public int StageID;
    }

    public struct Cfg_NewPlayerReward
    {
        public string ClientShowRewards;
    }

    public struct Cfg_NewPlayerXuanShang
    {
        public int LimitTime;
        public int NeedBullet;
        /// <summary>
        /// A plain int with no check that another record has this TaskID.
        /// </summary>
        public int Next;
        public int RequirNum;
        public string Reward;
        public int TaskID;
        public string TaskName;
        public int TaskType;
    }

    /// <summary>
    /// Cfg_Shake plus one extra field, YGoodsId.
    /// </summary>
    public struct Cfg_NewShake
    {
        public int BoxID;
        public string BoxName;
        public int CountTime;
        public int GoodsId;
        public int YGoodsId;
    }

    /// <summary>
    /// Cfg_ShakeBuyNum plus LimitNum.
    /// </summary>
    public struct Cfg_NewShakeBuyNum
    {
        public int BuyNum;
        public int LimitNum;
    }

    /// <summary>
    /// StarNeedNum and StarRewardList are strings that need parsing; the item id and count pairs
    /// are ints.
    /// </summary>
    public struct Cfg_PataJuQing
    {
        public int GiveItemID;
        public int GiveItemNum;
        public int NeedItemID;
        public int NeedItemNum;
        public int ReInitUserStatusNeedNum;
        public string StarNeedNum;
        public string StarRewardList;
    }

    /// <summary>
    /// Two numbered slots: PutItemID1 and PutItemID2 are strings while their counts PutItemNum1 and
    /// PutItemNum2 are ints.
    /// </summary>
    public struct Cfg_PataOut
    {
        public int NeedDiamond;
        public int NeedTime;
        public string PutItemID1;
        public string PutItemID2;
        public int PutItemNum1;
        public int PutItemNum2;
    }

    /// <summary>
    /// Holds a SkillID that Cfg_PataSkillMore also carries beside its level fields; MaxLevel is not
    /// checked against those records.
    /// </summary>
    public struct Cfg_PataSkill
    {
        public int CD;
        public string CoolInfection;
        public string Description;
        public int Effect1;
        public int Icon;
        public int MaxLevel;
        public int RangeFlag;
        public int Rock;
        public int SkillAction;
        public int SkillActionID;
        public int SkillID;
        public string SkillName;
        public int SkillSeries;
        public string Step1Sound;
        public string Step2Sound;
        public string Step3Sound;
        public int UserClass;
    }

    /// <summary>
    /// LastLevel, Level and NextLevel are plain ints; nothing here keeps them in sequence or within
    /// the MaxLevel of Cfg_PataSkill.
    /// </summary>
    public struct Cfg_PataSkillMore
    {
        public int CD;
        public int ID;
        public int LastLevel;
        public int Level;
        public int NeedExp;
        public int NeedItemID;
        public int NeedItemNum;
        public int NextLevel;
        public int Para;
        public string SkillDesc;
        public int SkillID;
        public int Type;
    }

    /// <summary>
    /// RankBegin and RankEnd are not checked against each other, and this type does not fix whether
    /// RankEnd is inclusive.
    /// </summary>
    public struct Cfg_RankDes
    {
        public int Id;
        public string Name;
        public string Prize;
        public int RankBegin;
        public int RankEnd;
    }

    public struct Cfg_SLBossRefresh
    {
        public string FishIds;
        public int Id;
        public int SceneId;
    }

    /// <summary>
    /// The min and max pairs (MinCannon and MaxCannon, EnterMinCannon and EnterMaxCannon, MinGold
    /// and MaxGold, MinVip and MaxVip) are independent ints with no check that min does not exceed
    /// max.
    /// </summary>
    public struct Cfg_Scene
    {
        public string AllowSkill;
        public int AutoEnterTable;
        public int DisplayMul;
        public int EnterMaxCannon;
        public int EnterMinCannon;
        public int IsPwd;
        public int MaxCannon;
        public int MaxGold;
        public int MaxVip;
        public int MinCannon;
        public int MinGold;
        public int MinVip;
        public int PwdTableCount;
        public int PwdVip;
        public string RewardPreview;
        public int SceneId;
        public string SceneName;
        public string SenceLimit;
        public int TableCount;
        public int TableMaxPlayerNum;
        public string UseCannon;
    }

    public struct Cfg_SceneGuide
    {
        public int GuideCannon;
        public int GuideSceneId;
        public int GuideSort;
        public int GuideVip;
    }

    public struct Cfg_Shake
    {
        public int BoxID;
        public string BoxName;
        public int CountTime;
        public int GoodsId;
    }

    public struct Cfg_ShakeBuyNum
    {
        public int BuyNum;
    }

    public struct Cfg_ShiMingRenZheng
    {
        public string RewardList;
    }

    /// <summary>
    /// Cfg_Task_New has every field of this struct plus GoToType.
    /// </summary>
    public struct Cfg_Task
    {
        public int RequirNum;
        public int SortID;
        public int TaskActive;
        public int TaskId;
        public string TaskName;
        public string TaskReward;
        public int TaskType;
    }

    /// <summary>
    /// Identical fields to Cfg_TaskActive_New, yet a separate type.
    /// </summary>
    public struct Cfg_TaskActive
    {
        public int Id;
        public int RequirNum;
        public string Reward;
        public int Type;
    }

    public struct Cfg_TaskActive_New
    {
        public int Id;
        public int RequirNum;
        public string Reward;
        public int Type;
    }

    public struct Cfg_Task_New
    {
        public int GoToType;
        public int RequirNum;
        public int SortID;
        public int TaskActive;
        public int TaskId;
        public string TaskName;
        public string TaskReward;
        public int TaskType;
    }

    /// <summary>
    /// CaijinType also appears on Cfg_TicketType; nothing here ties a ticket record to a type
    /// record.
    /// </summary>
    public struct Cfg_Ticket
    {
        public int CaijinType;
        public int CannonMul;
        public int IconId;
        public int ItemId;
        public int ItemNum;
        public int PrizeId;
        public string PrizeName;
    }

    public struct Cfg_TicketType
    {
        public string CaijinName;
        public int CaijinType;
        public int NeedGold;
    }

    public struct Cfg_Title
    {
        public int ImgID;
        public int LimitHours;
        public int SortID;
        public int TitleID;
        public string TitleName;
        public string TitleRequir;
    }

    public struct Cfg_TomorrowPackage
    {
        public int Days;
        public string Rewards;
    }

    /// <summary>
    /// Level and NextLevel are plain ints with no check that they differ or form a chain.
    /// </summary>
    public struct Cfg_TreasurePos
    {
        public int Level;
        public int NeedItemID;
        public int NeedItemNum;
        public int NextLevel;
    }

    public struct Cfg_Turntable
    {
        public int ItemId;
        public int ItemNum;
        public int Need_coin;
        public int PrizeId;
        public string PrizeName;
        public int Type;
    }

    public struct Cfg_Vip
    {
        public int BlackLimit;
        public int ChargeRate;
        public string Description;
        public int FriendLimit;
        public int HuanJingBaoXiangCiShu;
        public int LifeGoldRate;
        public int LimitTrade;
        /// <summary>
        /// An int, while ZaDanUserInfo.chargeRMB is a float, so comparing the two converts NeedRMB
        /// to float.
        /// </summary>
        public int NeedRMB;
        public int VipLevel;
        public int VipLuckDrawCount;
        public string VipPresents;
        public int WorldChatFee;
    }

    /// <summary>
    /// PrefabName is its only field not found on Cfg_Cannon.
    /// </summary>
    public struct Cfg_Wing
    {
        public int Access;
        public string Description;
        public string ExpiredTime;
        public int FrameLevel;
        public int GoodsId;
        public int ID;
        public string ItemName;
        public int NotOwnSortId;
        public int OwnSortId;
        public int PicID;
        public string PrefabName;
        public int Status;
    }

    public struct Cfg_YYConfig
    {
        public int ActivityType;
        public int RequirNum;
        public string RewardList;
    }

    /// <summary>
    /// All three fields are strings, so none can be used as a number without parsing.
    /// </summary>
    public struct Cfg_YouYiSai
    {
        public string PlayMinute;
        public string PlayerNum;
        public string TargetScore;
    }

    public struct Cfg_ZuanShiInvestment
    {
        public int Position;
        public string RewardList;
    }
}
