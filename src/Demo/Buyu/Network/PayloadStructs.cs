/*
 * Fixed-layout packet payloads, each marshalled field by field in declaration order with Pack = 1.
 * Because of this packing, no padding is inserted, and a field's byte offset is the sum of the
 * sizes of the fields before it. Strings are ByValTStr buffers of 30 UTF-16 characters (60 bytes).
 * Arrays are ByValArray blocks of 30 elements that always take their full size. A bool field
 * without MarshalAs marshals as a 4-byte value, not as 1 byte.
 */
using System.Runtime.InteropServices;

namespace Demo.Buyu.Network
{
    /// <summary>
    /// Three 4-byte fields, 12 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CaijinChoujiang_OtherUser
    {
        public uint userId;
        public int prizeId;
        public float delaySeconds;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CatchFishDrop
    {
        public int dropId;
        public int dropCount;
    }

    /// <summary>
    /// 16 bytes of ids and gold, then 30 CatchFishDrop slots of 8 bytes each. That makes 256 bytes,
    /// whatever number of drops are actually filled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CatchFish
    {
        public int fishId;
        public int fishType;
        public long catchGold;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public CatchFishDrop[] drops;
    }

    /// <summary>
    /// With Pack = 1 the long time sits at offset 4, straight after the float, and the struct is 16
    /// bytes. Default packing would push it to offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDCFire
    {
        public float rote;
        public long time;
        public int bulletId;
    }

    /// <summary>
    /// The header is 24 bytes (uint, two longs, int), followed by 30 CatchFish of 256 bytes each,
    /// so the struct is 7704 bytes. The fishes block keeps all 30 slots whatever count holds.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSCatchFishGroup
    {
        public uint userId;
        public long userScore;
        public long userDiamond;
        public int count;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public CatchFish[] fishes;
    }

    /// <summary>
    /// isLock marshals as a 4-byte bool, making the struct 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSChangeCannonBullet
    {
        public uint userId;
        public int bulletType;
        public bool isLock;
    }

    /// <summary>
    /// A lone bool still takes 4 bytes under default bool marshalling; the same holds for
    /// WorldBossComeNotify.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSLockScreen
    {
        public bool isLock;
    }

    /// <summary>
    /// Nine 4-byte fields and one long give 44 bytes; time sits at offset 8, after the two ints.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSSendFish
    {
        public int id;
        public int type;
        public long time;
        public int pathId;
        public int pathType;
        public float pathDelay;
        public int item;
        public float pathOffsetX;
        public float pathOffsetY;
        public float pathOffsetZ;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSTimeCheck
    {
        public long clientTime;
        public long serverTime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ChangeFish
    {
        public uint userId;
        public int fishId;
        public long lostGold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ClientCollision
    {
        public int bulletId;
        public int fishId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct DanTouCatchFish
    {
        public uint userId;
        public int fishId;
        public int dantouType;
    }

    /// <summary>
    /// cannons is a fixed 30-int block (120 bytes) after a long and an int, for 132 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct EnterGameConfig
    {
        public long baseGold;
        public int wavePastTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] cannons;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FishAddGold
    {
        public uint userId;
        public long gold;
    }

    /// <summary>
    /// fishMsg keeps at most 29 characters, because ByValTStr reserves the last of the 30 slots for
    /// the terminating null. Longer text is cut when marshalled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct FishAppear
    {
        public int fishType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string fishMsg;
    }

    /// <summary>
    /// Four 4-byte ints, then a 60-byte nick: 76 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct InTableUser
    {
        public uint userId;
        public int tableId;
        public int status;
        public int headImg;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct LockFish
    {
        public uint userId;
        public int fishId;
        public int lockType;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct RaceInfo
    {
        public long startTime;
        public long endTime;
        public int totalTime;
        public int bulletCount;
        public int maxTableId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct RaceReward
    {
        public int itemId;
        public int number;
    }

    /// <summary>
    /// nick starts at offset 20, after uint, int, long and int (4 + 4 + 8 + 4), so the struct is 80
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SRaceRank
    {
        public uint userId;
        public int rank;
        public long raceGold;
        public int leaveBulletCount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    /// <summary>
    /// Two site ints, then 30 RaceReward pairs of 8 bytes: 248 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SRaceReward
    {
        public int startSite;
        public int endSite;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public RaceReward[] srewards;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SReportRaceResult
    {
        public uint userId;
        public int rank;
        public long raceGold;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SManRenRaceInfo
    {
        public int peopleNum;
        public long signUpGold;
        public int limitBulletCount;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string name;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ReportChangeEnergyCannon
    {
        public uint userId;
        public int energyCannon;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ReportHitHP
    {
        public uint userID;
        public long rewardGold;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ReportWorldBossHP
    {
        public long curHP;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ReportWorldBossLeave
    {
        public int type;
    }

    /// <summary>
    /// totalGold lands at offset 12 after three ints. catchFishes then adds a fixed 120-byte block,
    /// for 140 bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SkillCatchFishList
    {
        public int type;
        public int fishId;
        public int dantouMul;
        public long totalGold;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public int[] catchFishes;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SLeaveTime
    {
        public int seconds;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserMessage
    {
        public uint userId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserReadyStatus
    {
        public uint userId;
        public int status;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct WorldBossCome
    {
        public long rewardRate;
        public long totalHP;
        public long curHP;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct WorldBossComeNotify
    {
        public bool isHasBoss;
    }

    /// <summary>
    /// Members take the implicit values 0, 1 and 2 in order, so inserting or reordering one changes
    /// the number each later member stands for.
    /// </summary>
    public enum WorldBossLeaveType
    {
        TYPE_DEFEATED,
        TYPE_TIMEOUT,
        TYPE_DAMAGE_FINISHED
    }
}
