/*
 * Defines the fixed-layout payload records of the Network namespace, plus the CommitButtonType
 * enum. None of these types has methods, so each is only a data shape whose field order is its
 * byte order. With sequential layout and Pack = 1, a marshaled record has no padding: a long that
 * follows an int starts at offset 4, not 8. Every string except paySign.channelUID is a
 * 30-character UTF-16 inline buffer of 60 bytes, holding at most 29 characters plus the
 * terminating null; longer text is cut. Each bool marshals as four bytes by default.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    /// <summary>
    /// Marshals to 60 bytes; a URL of 30 or more characters loses its tail to fit the 29 usable
    /// slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ActUrl
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string url;
    }

    /// <summary>
    /// 68 bytes: platform and cpsId as two ints, then the 60-byte clientVersion text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct AssetBundleVersionInfoReq
    {
        public int platform;
        public int cpsId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string clientVersion;
    }

    /// <summary>
    /// Five ints take 20 bytes, then a 60-byte nick, for 80 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BigRaceBaseInfo2
    {
        public int rankBegin;
        public int rankEnd;
        public int rewardItemId;
        public int rewardItemNum;
        public int score;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    /// <summary>
    /// Nine ints take 36 bytes, then endTime, for 96 bytes in all; endTime is carried as text, not
    /// as a number.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BigRaceFinishInfo
    {
        public int rank;
        public int baseScore;
        public int cannonRate;
        public int vipRate;
        public int resetRate;
        public int finalScore;
        public int maxScore;
        public int itemId;
        public int ItemNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string endTime;
    }

    /// <summary>
    /// Here result is an int, not a bool as in CaijinResult. The record is 4 + 8 + 60 + 60 = 132
    /// bytes, with rewardGold at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BuyMultiple1000Rep
    {
        public int result;
        public long rewardGold;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string failReward;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string reason;
    }

    /// <summary>
    /// 72 bytes; needGold starts at offset 4 because Pack = 1 leaves no gap after caijinType.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinConfig
    {
        public int caijinType;
        public long needGold;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string caijinName;
    }

    /// <summary>
    /// Five ints, 20 bytes, with no text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinDetail
    {
        public int prizeId;
        public int caijinType;
        public int itemId;
        public int itemNum;
        public int iconId;
    }

    /// <summary>
    /// Starts with a four-byte bool, so prizeId sits at offset 4 and reason at 8; 68 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinResult
    {
        public bool result;
        public int prizeId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string reason;
    }

    /// <summary>
    /// 16 bytes; the long comes first here, so the two counts follow at offsets 8 and 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinUserInfo
    {
        public long CaijinFishGold;
        public int curCaijinFishNum;
        public int needCaijinFishNum;
    }

    /// <summary>
    /// Three ints, a long at offset 12 and NeedCaiLiao as text, for 80 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CannonMultiple
    {
        public int Multiple;
        public int Pre;
        public int Next;
        public long RewardGold;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string NeedCaiLiao;
    }

    /// <summary>
    /// 60 bytes; a code longer than 29 characters is cut when marshaled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CDkey
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string cdkey;
    }

    /// <summary>
    /// 124 bytes; picid is unsigned, and Sex takes a full 30-character buffer just like nick.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ChangeUserInfo_REQ
    {
        public uint picid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string Sex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    /// <summary>
    /// 64 bytes: an int id, then msg.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ClientMsg
    {
        public int id;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string msg;
    }

    /// <summary>
    /// 128 bytes: userId and type, then nick and context as two 60-byte buffers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDChat
    {
        public uint userId;
        public int type;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string context;
    }

    /// <summary>
    /// 12 bytes, with itemNum, a long, at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CommonItemNum
    {
        public int itemId;
        public long itemNum;
    }

    /// <summary>
    /// Eight bytes, four of them taken by the bool.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CpsForSendItemConfig
    {
        public bool CanSendItem;
        public int SendItemVipLimit;
    }

    /// <summary>
    /// Two ints, eight bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskGetHuoyueReward
    {
        public int huoyueType;
        public int huoyueduNum;
    }

    /// <summary>
    /// Three ints, 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskGetRewardRep
    {
        public int taskId;
        public int huoyue_day;
        public int huoyue_week;
    }

    /// <summary>
    /// Three ints, a four-byte alreadyGet and the reward text: 76 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskHuoyueConfig
    {
        public int huoyueType;
        public int requirNum;
        public int completeNum;
        public bool alreadyGet;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string reward;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DailyTaskNewComplete
    {
        public int taskId;
        public int completeNum;
    }

    /// <summary>
    /// 68 bytes; orderId is text, not a number, and is cut past 29 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DepGotCallServer
    {
        public int channelType;
        public int cpsId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string orderId;
    }

    /// <summary>
    /// Has the same field types and order as DuoBaoDetailConfig: three ints, 12 bytes each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DuoBaoBaijinDetailConfig
    {
        public int prizeId;
        public int itemId;
        public int itemNum;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DuoBaoDetailConfig
    {
        public int prizeId;
        public int itemId;
        public int itemNum;
    }

    /// <summary>
    /// 72 bytes; userid is unsigned while rank and duobaoJifen are signed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DuoBaoJifenRank
    {
        public uint userid;
        public int rank;
        public int duobaoJifen;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    /// <summary>
    /// lvl is a two-byte short, so with Pack = 1 exp starts at offset 2 and name at 10, for 70
    /// bytes in all; natural alignment would have put exp at 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ExpLevelConfig
    {
        public short lvl;
        public long exp;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string name;
    }

    /// <summary>
    /// 12 bytes: two ints, then the two shorts at offsets 8 and 10.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameCommonConfigReq
    {
        public int platform;
        public int cpsId;
        public short bigVersion;
        public short littleVersion;
    }

    /// <summary>
    /// An int, then gameName, for 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameServerInfo
    {
        public int gameId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string gameName;
    }

    /// <summary>
    /// 40 bytes. Offsets are gameType 0, needGold 4, the three int limits 12 to 20, SignupGold 24
    /// and SignUpZuanShi 32. Nothing here checks the min and max multiples against each other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GameTypeInfo
    {
        public int gameType;
        public long needGold;
        public int NeedMinCannonMultiple;
        public int NeedMaxCannonMultiple;
        public int NeedVipLevel;
        public long SignupGold;
        public long SignUpZuanShi;
    }

    /// <summary>
    /// Same single 30-character nick layout as SUpdate_Nick, 60 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GM_find_nick
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    /// <summary>
    /// 68 bytes; the recipient is named by the text userNick, not by a numeric id.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct itemUserSend
    {
        public int itemId;
        public int itemNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string userNick;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct Liuyan
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string liuyan;
    }

    /// <summary>
    /// Field types and order match CaijinResult: a bool, an int and reason, 68 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NewPlayerTaskReward
    {
        public int taskId;
        public bool result;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string reason;
    }

    /// <summary>
    /// 16 bytes, with the same types and order as OtherUserLanZuanInfo; the flags are ints, not
    /// bools.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct OtherUserHuangZuanInfo
    {
        public uint userId;
        public int is_yellow;
        public int is_year_yellow;
        public int yellow_level;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct OtherUserLanZuanInfo
    {
        public uint userId;
        public int is_blue;
        public int is_year_blue;
        public int blue_level;
    }

    /// <summary>
    /// 68 bytes: isSuccessed at 0, reasonCode at 4, reason from 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ResultResponse
    {
        public bool isSuccessed;
        public int reasonCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string reason;
    }

    /// <summary>
    /// Holds only a bool and reason, 64 bytes, matching ResultResponseWithInt and TimeRewardResult
    /// field for field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ResultResponseLong
    {
        public bool isSuccessed;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string reason;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ResultResponseWithInt
    {
        public bool isSuccessed;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string reason;
    }

    /// <summary>
    /// Two ints, eight bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct RewardGameTime
    {
        public int gameTimeSec;
        public int nextSec;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SUserSelectGameType
    {
        public int dwGameType;
        public int GamePlatform;
    }

    /// <summary>
    /// 120 bytes: two 30-character text buffers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SVerifyPhoneReq
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string wKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string wCode;
    }

    /// <summary>
    /// A single int, four bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SynCannonReq
    {
        public int cannonId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TableLockState
    {
        public int tableId;
        public int state;
    }

    /// <summary>
    /// 12 bytes; rewardGold sits at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TimeRewardConfig
    {
        public int rewardSec;
        public long rewardGold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TimeRewardResult
    {
        public bool isSuccessed;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string reason;
    }

    /// <summary>
    /// 80 bytes: three ints and two four-byte floats up to ShowSecond at offset 16, then Msg from
    /// 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TipsPosition
    {
        public int Id;
        public int Scene;
        public float PositionX;
        public float PositionY;
        public int ShowSecond;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string Msg;
    }

    /// <summary>
    /// Three text buffers and no numbers, 180 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UseItemRep
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string libaoName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string libaoContent;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string otherDescription;
    }

    /// <summary>
    /// Same int-then-long layout as UserTitleInfo in Demo.Common.Model, 12 bytes, with limitTime at
    /// offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserCannon
    {
        public int cannonID;
        public long limitTime;
    }

    /// <summary>
    /// 272 bytes. userId, avatar and viplv take 0 to 11, and the nine longs from exp to sharePoint
    /// take 12 to 83. DepTolMoney is a float at 84 and m_bIsOpenVerifyPhone an int at 88, then the
    /// three strings start at 92.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserCommonInfo
    {
        public uint userId;
        public uint avatar;
        public int viplv;
        public long exp;
        public long gold;
        public long shell;
        public long pearl;
        public long score;
        public long jiangQuan;
        public long HuaFeiPoint;
        public long LuckPoint;
        public long sharePoint;
        public float DepTolMoney;
        public int m_bIsOpenVerifyPhone;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nickName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string cSex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string cPhoneNum;
    }

    /// <summary>
    /// 188 bytes. The eight four-byte fields up to leaveBulletCount take 0 to 31, and gold, Diamond
    /// and score are longs from 32. The three int counts start at 56, nick at 68 and title at 128.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserGameInfo
    {
        public uint userId;
        public int seatId;
        public uint headImg;
        public int vipLevel;
        public int titleId;
        public int cannonId;
        public int bulletType;
        public int leaveBulletCount;
        public long gold;
        public long Diamond;
        public long score;
        public int winCount;
        public int loseCount;
        public int fleeCount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string title;
    }

    /// <summary>
    /// 68 bytes; Pwd is text capped at 29 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserGoldChangeReq
    {
        public long gold;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string Pwd;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserItem
    {
        public int ID;
        public int Count;
    }

    /// <summary>
    /// 64 bytes; items is a text buffer, so a longer list is cut to 29 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserLevelup
    {
        public int level;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string items;
    }

    /// <summary>
    /// 20 bytes: gold at offset 4, zuanShi at 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserRunTimeInfo
    {
        public uint userId;
        public long gold;
        public long zuanShi;
    }

    /// <summary>
    /// 60 bytes; a longer session string is cut to 29 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct userSession
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string session;
    }

    /// <summary>
    /// 16 bytes; skinId is an int like CannonSkinConfig.skinId, and limitTime is a long at offset
    /// 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserSkin
    {
        public uint userId;
        public int skinId;
        public long limitTime;
    }

    /// <summary>
    /// 144 bytes. needMoney is a four-byte float but chargeRate an eight-byte double at offset 8.
    /// sendItemLimit and signUpRate sit at 16 and 20, then the two text buffers start at 24 and 84.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct VipConfig
    {
        public int vipLevel;
        public float needMoney;
        public double chargeRate;
        public int sendItemLimit;
        public int signUpRate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string description;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string vipPresents;
    }

    /// <summary>
    /// Three ints, 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XiuxiuBasePrizeConfig
    {
        public int minNum;
        public int maxNum;
        public int rate;
    }

    /// <summary>
    /// 24 bytes: a four-byte isBeginning, then five ints from offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XiuxiuNextTime
    {
        public bool isBeginning;
        public int goldRate;
        public int extraRate;
        public int lastSec;
        public int nextXiuxiuSec;
        public int remainSec;
    }

    /// <summary>
    /// 72 bytes: three ints, then Requir as text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XuanshangConfigStart
    {
        public int XuanshangId;
        public int LimitSec;
        public int jifen;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string Requir;
    }

    /// <summary>
    /// 16 bytes; itemNum is a long at offset 8, unlike itemUserSend where it is an int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XuanshangEnd
    {
        public uint userId;
        public int itemId;
        public long itemNum;
    }

    /// <summary>
    /// 96 bytes: five uints at 0 to 19, four ints at 20 to 35, and detail from 36. The _1 to _4
    /// suffixes are fixed slots with no count field, so there is always room for exactly four of
    /// each.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XuanshangUpdate
    {
        public uint userId;
        public uint userId_1;
        public uint userId_2;
        public uint userId_3;
        public uint userId_4;
        public int fishNum_1;
        public int fishNum_2;
        public int fishNum_3;
        public int fishNum_4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string detail;
    }

    /// <summary>
    /// 68 bytes. Cannons.setSkinList keys its table by skinId, so of two configs with the same
    /// skinId only the later one stays there.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CannonSkinConfig
    {
        public int skinId;
        public int goodsId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string name;
    }

    /// <summary>
    /// Two ints, eight bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CommitCheckButtonPanel
    {
        public int type;
        public int time;
    }

    /// <summary>
    /// 80 bytes; orderId here is a long at offset 8, whereas DepGotCallServer carries its orderId
    /// as text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DuihuanLog
    {
        public long createTime;
        public long orderId;
        public int status;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string itemTitle;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct hechengInfo
    {
        public int targetItemId;
        public int targetCount;
    }

    /// <summary>
    /// 72 bytes: three ints, then rewardList as text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct InviteConfig
    {
        public int inviteType;
        public int requirNum;
        public int completePlayer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string rewardList;
    }

    /// <summary>
    /// 68 bytes: payGold at 0, No as text from 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NewNo
    {
        public long payGold;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string No;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SUpdate_Nick
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    /// <summary>
    /// 120 bytes: nick then PSW, each capped at 29 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SUpdate_Nick_PSW
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string PSW;
    }

    /// <summary>
    /// 152 bytes. Five ints take 0 to 19, status is a four-byte bool at 20 and taskDate a long at
    /// 24. description starts at 32 and rewardList at 92.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct Task7days
    {
        public int days;
        public int taskType;
        public int daysFromReg;
        public int requirNum;
        public int completeNum;
        public bool status;
        public long taskDate;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string description;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string rewardList;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct BankLog
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserCommisionLog
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SynCannonConfig
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ApplePay
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CommitFPS
    {
    }

    /// <summary>
    /// 20 bytes: a bool, two ints, then rewardGold at offset 12.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LifeGoldRep
    {
        public bool result;
        public int remainTimes;
        public int remainSec;
        public long rewardGold;
    }

    /// <summary>
    /// 72 bytes: three ints, then nick.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TableUserInfo
    {
        public int tableId;
        public int seatId;
        public int vipLevel;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    /// <summary>
    /// 1048 bytes: six ints, then a 512-character buffer of 1024 bytes holding at most 511
    /// characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct paySign
    {
        public int channel_type;
        public uint UserID;
        public int BuyThingsID;
        public int BuyNum;
        public int CpsID;
        /// <summary>
        /// An ordinary int; the marshaler sizes channelUID from SizeConst alone and does not read
        /// this field.
        /// </summary>
        public int lenChannelUID;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string channelUID;
    }

    /// <summary>
    /// 26 members numbered 0 to 25 in declaration order, for example ActivitiesBtn 0, MailBtn 14
    /// and VipBtn 25. Inserting a name shifts every later value, which changes any number already
    /// stored or sent.
    /// </summary>
    public enum CommitButtonType
    {
        ActivitiesBtn,
        ArenaBtn,
        AutoFireBtn,
        BindPhoneBtn,
        BossSessionBtn,
        ClassicModeBtn,
        EightPeopleBtn,
        EnterGameBtn,
        ExchangeBtn,
        FastStartBtn,
        ForgeBtn,
        FriendAndChat,
        GrandPrixBtn,
        LittleGameBtn,
        MailBtn,
        MallBtn,
        NickRegisterBtn,
        NobleBtn,
        NoviceSevenBtn,
        PerDayMallBtn,
        RankBtn,
        SwitchAccountBtn,
        TaskBtn,
        TomorrowGiftBtn,
        TreasureBtn,
        VipBtn
    }

    /// <summary>
    /// 64 bytes; a token longer than 29 characters is cut.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ReconnectReq
    {
        public uint uid;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string token;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct KickEnterUser
    {
        public int tableId;
        public int seatId;
    }

    /// <summary>
    /// A class, not a struct: variables hold references, default to null and share one instance
    /// when assigned. Marshaled, it still takes eight bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public class GM_find_nick_result
    {
        public uint uid;
        public uint serverid;
    }

    /// <summary>
    /// Eight bytes; canShare after the uint takes four of them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ShareStatus
    {
        public uint parentUserid;
        public bool canShare;
    }

    /// <summary>
    /// An int, then leijiRewardList as text, for 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LeiJiSignUpConfig
    {
        public int leijiSignUpCount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string leijiRewardList;
    }

    /// <summary>
    /// 76 bytes: lastSignUpDate as a long at 0, the count at 8, chargedResign at 12 and
    /// chargedGoods from 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SignUpDetail
    {
        public long lastSignUpDate;
        public int leijiSignUpCount;
        public bool chargedResign;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string chargedGoods;
    }

    /// <summary>
    /// 136 bytes: three ints and a four-byte bool at 0 to 15, then two text buffers.
    /// leijiLoginRewardGet is an int, while newPlayerRewardGet is a bool.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct YYUserInfo
    {
        public int leijiLoginDays;
        public int leijiLoginRewardGet;
        public int yyLevel;
        public bool newPlayerRewardGet;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string multipleRewardGet;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string yyLevelRewardGet;
    }

    /// <summary>
    /// Two ints, then rewardList, for 68 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct YYRewardConfig
    {
        public int activityType;
        public int requirNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string rewardList;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct NewLottery
    {
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SFriendInfo
    {
    }

    public enum E_MaillType
    {
    }

    /// <summary>
    /// 64 bytes; a password longer than 29 characters is cut when marshaled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct TableLockPassword
    {
        public int tableId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string password;
    }
}
