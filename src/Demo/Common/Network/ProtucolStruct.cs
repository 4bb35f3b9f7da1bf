/*
 * Defines fixed-layout value types that mirror binary network messages: share settings, tasks,
 * rankings, news, login and registration, bag items, money transfers, chat headers, membership
 * reward info and bank requests. Most carry Sequential layout with Pack = 1 and Unicode charset,
 * so fields sit back to back with no padding. Each ByValTStr string then takes SizeConst UTF-16
 * units, two bytes each, and holds at most SizeConst - 1 characters plus a terminator. Types
 * without the attribute use default sequential layout with natural alignment, so their size can
 * include padding. Field order, types and SizeConst values fix the byte image, so any edit must
 * match the other end.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Marshaled size is 4 + 30*2 + 100*2 + 100*2 = 464 bytes; a title longer than 29 characters is
    /// cut when marshaled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack = 1,CharSet = CharSet.Unicode)]
    public struct ShareConfig
    {
        public int type;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=30)] public string title;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=100)] public string url;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=100)] public string description;
    }
    /// <summary>
    /// 每日任务
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack = 1,CharSet = CharSet.Unicode)]
    public struct NewPlayerTask
    {
        /// <summary>
        /// Three ints (12 bytes) then 20- and 10-unit strings (40 + 20 bytes) give 72 bytes in all.
        /// </summary>
        public int taskId;

        public int requirNum;

        public int completeNum;

        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
        public string reward;

        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=10)]
        public string taskName;
    }

    /// <summary>
    /// No StructLayout attribute, so default sequential layout applies; two ints still give 8 bytes
    /// with no padding.
    /// </summary>
    public struct OnLineUserCount
    {
        public int typeid;
        public int num;
    }
    /// <summary>
    /// 12 bytes of ints plus 40 and 60 bytes of text make 112 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack = 1,CharSet = CharSet.Unicode)]
    public struct Multiple_VipUp
    {
        public int vipLevel;
        public int oldMultiple;
        public int newMultiple;

        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
        public string msg1;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=30)]
        public string msg2;
    }

    /// <summary>
    /// Six ints (24 bytes) plus the same two strings as NewPlayerTask give 84 bytes; keep the
    /// string sizes in step with that struct if both describe one task.
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack = 1,CharSet = CharSet.Unicode)]
    public struct NewPlayerTaskConfig2
    {
        public int taskId ;
        public int requirNum ;
        public int next;//下一阶段任务id
        public int taskType;//任务类型,1：练习,2：达到vip,3：点击领取,4:区域金币,5:时间任务
        public int needBullet;//最大炮弹倍数
        public int limitTime;//限时时间
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=20)]
        public string reward;

        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=10)]
        public string taskName;
    }
    
    /// <summary>
    /// Only the first two members have explicit values; the rest count on from 2, so lowCannonMulti
    /// = 3, hightCannonMulti = 4 and fullRoom = 5.
    /// </summary>
    public enum ResultReasonCode 
    {
        lowGold=1,//财富值不足
        highGold = 2,//财富值太高了
        lowCannonMulti,//低倍场
        hightCannonMulti,//高倍场
        fullRoom,//房间已满
    }
    
    /// <summary>
    /// With Pack = 1 the long at byte 16 gets no alignment padding; total size is 16 + 8 + 24 + 32
    /// = 80 bytes, and nick holds at most 15 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct RankList
    {
        public uint userId;

        public int rank;

        public int vipLevel;

        public int expLevel;

        public long expOrFishScore;
        public int isBlue;
        public int BlueLevel;
        public int IsYearBlue; //0是未年费，1是年费
        public int isYellow; //是否是黄钻0是未开通 1是开通
        public int YellowLevel; //黄钻的等级
        public int IsYearYellow; //0是未年费，1是年费
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string nick;

        

    }
    /// <summary>
    /// 12 bytes of numbers, 100 bytes of title and 400 bytes of content give exactly 512 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack = 1,CharSet = CharSet.Unicode)]
    public struct SNewsSingleData
    {
        public int id;
        public int GameType;
        public uint weight;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=50)] public string title;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=200)]public string content;
    }
    /// <summary>
    /// Marshaled size is 8 + 128 + 64 + 64 + 8 + 1024 + 256 + 4 + 128 = 1684 bytes; the two shorts
    /// are 2 bytes each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack = 1,CharSet = CharSet.Unicode)]
    public struct SLoginInfo
    {
        public int LoginType;
        public int cpsID;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst=64)]public string cIMEI;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]public string cAndroidVer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]public string cPhone_model;
        /// <summary>
        /// These two length fields sit ahead of the strings they refer to and are not filled by the
        /// marshaler, so the sender must set them to match cAccount and cPassword.
        /// </summary>
        public int LenAccount;
        public int LenPsw;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]public string cAccount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]public string cPassword;
        public short versionNo;
        public short versionNoLittle;
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 64)]public string CEquid;
    }
    /// <summary>
    /// Fields add up to 1074 bytes; because the two shorts come after an odd count of 2-byte units
    /// and Pack = 1 is set, no padding is inserted anywhere.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SRegUser
    {
        public int RegType;//注册类型
        public int cpsID;//设备上的cps代理ID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string cIMEI;//客户端IMEI号
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]public string cAndroidVer;//系统版本(ios:IOS,Android:Android)
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]public string cPhone_model;//型号
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 60)]
        public string userName;//姓名
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 64)]
        public string password;//密码
        [MarshalAs(UnmanagedType.ByValTStr,SizeConst = 20)]
        public string cVerifyCode;//手机验证码
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]public string cVerifyKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]public string nickName; //昵称
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]public string phoneNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]public string cRealName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]public string ShenFenZheng;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]public string cParentName;
        public short versionNo;//客户端程序主版本号
        public short versionNoLittle;//客户端程序子版本号
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=64)]
        public string CEquid;//设备唯一识别码
    }
    /// <summary>
    /// Default layout gives 4 + 256 = 260 bytes; when marshaling to unmanaged memory the list array
    /// must hold exactly 256 elements or the marshaler throws.
    /// </summary>
    public struct SGameList
    {
        public uint num;
        
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=256)]
        public byte[] list;
    }
    /// <summary>
    /// cTaskName is raw bytes, not text, so the marshaler does no character conversion; the struct
    /// is 72 bytes.
    /// </summary>
    public struct SUserFinishTask
    {
        public uint TaskID;
        public uint Days;
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=64)]
        public byte[] cTaskName;
    }
//背包物品
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SBag_SingleThing
    {
        /// <summary>
        /// Layout is 16 bytes of ints, an unaligned long, one int, then two 64-unit strings: 28 +
        /// 128 + 128 = 284 bytes.
        /// </summary>
        public uint ID;//物品ID
        public int ThingsID;
        public int Num;//数量
        public int GameType;//游戏ID
        public long Expeired_Time;
        public int ThingType;//物品种类
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]public string cName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]public string Describe;
    }
    public struct ReqMallInfo
    {
        public int clientType;
        public int updDate;
    }
    /// <summary>
    /// A single 4-byte float, marshaled as its IEEE 754 bit pattern.
    /// </summary>
    public struct SConfig_Server
    {
        public float fee_GiveMoney;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SGiveMoney
    {
        /// <summary>
        /// Total size is 64 + 4 + 64 + 4 + 8 + 64 = 208 bytes; each name and the password hold at
        /// most 31 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string ToName;
        public uint ToID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string FromName;
        public uint FromID;
        public long dwMoney;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]public string password;     
    }
    public struct SShop_Buy
    {
        public int ThingsID;
    }

    public struct SUpdate_HeadPic
    {
        public int head_pic;
    }

    public struct SVipRewardInfo
    {
        public long TolMemRewardSecond;//在线时长收益
        public long TolMem_RewardGold;//在线金币
        public long TolDB_RewardGold;//下线金币
        public long TolSec_Today;//vip下线今天时长
        public long TolMaxSec_Today;

    }
    /// <summary>
    /// Without Pack = 1 the long after three uints is aligned to 8, so 4 padding bytes follow
    /// ByteLen and the struct is 32 bytes, not 28.
    /// </summary>
    public struct SChatMsg
    {
        public uint dwSay_UserID;
        public uint Chat_Type;
        public uint ByteLen;
        //cbyte[512]指向媒体数据
        public long timestamp; //时间戳
        public long voiceLength; //录音时长
    }

    /// <summary>
    /// The four bool fields carry no MarshalAs, so each marshals as a 4-byte value; the struct is
    /// 16 + 16 + 40 + 90 + 100 = 262 bytes, not the 250 that one-byte bools would give.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct QQLanZuanUserInfo
    {
        public int is_blue;                                   //是否是蓝钻
        public int blue_level;                             //蓝钻等级
        public int is_year_blue;                           //是否是年费蓝钻
        public int is_high_blue;                           //是否是豪华蓝钻
        public bool LZ_NormalRewardGet;                //普通蓝钻礼包是否已领取
        public bool LZ_HighRewardGet;                  //豪华蓝钻礼包是否已领取
        public bool LZ_YearRewardGet;                  //年费蓝钻
        public bool LZ_DailyRewardGet;                 //蓝钻每日奖励是否已领取
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]public string LZ_LvlLibaoGet;                    //领取的等级礼包等级的字符串格式(例:"1,2,3,4"代表领取了1到4级礼包)
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string NormalReward;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string HighReward;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string YearReward;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string DailyReward;
    };
    /// <summary>
    /// Same shape and sizes as the struct above, 262 bytes, with its own fields in the same order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct QQHuangZuanUserInfo
    {
        public int is_yellow;                                 //是否是黄钻
        public int yellow_level;                           //黄钻等级
        public int is_year_yellow;                         //是否是年费黄钻
        public int is_high_yellow;                         //是否是豪华黄钻
        public bool HZ_NormalRewardGet;                //普通黄钻礼包是否已领取
        public bool HZ_HighRewardGet;                  //豪华黄钻礼包是否已领取
        public bool HZ_YearRewardGet;                  //年费黄钻
        public bool HZ_DailyRewardGet;                 //黄钻每日奖励是否已领取
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]public string HZ_LvlLibaoGet;                    //领取的等级礼包等级的字符串格式(例:"1,2,3,4"代表领取了1到4级礼包)
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string NormalReward;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string HighReward;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string YearReward;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string DailyReward;

    };


    /// <summary>
    /// 银行存取结构
    /// </summary>
    public struct SBankDepReq
    {
        /// <summary>
        /// Default layout, two longs, 16 bytes.
        /// </summary>
        public long gold;
        public long YuanBao;
    }
}
