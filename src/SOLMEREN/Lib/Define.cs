/*
 * Static client settings: fixed UI size and scene names, URL templates for gateway, login and
 * share requests, and server connection fields and feature switches that are plain statics and can
 * be reassigned at run time. The static constructor fills GameName and gives the mutable fields
 * their starting values before Define is first used. GameName maps each listed GameType to a
 * resource name, and several pairs share one name, such as PaTa and NewPaTa.
 */
namespace SOLMEREN.Lib
{
    using System.Collections.Generic;

    public class Define
    {
        /// <summary>
        /// 0x780 by 0x438 is 1920 by 1080.
        /// </summary>
        public const int UIWidth = 0x780;
        public const int UIHeight = 0x438;
        public const LogMode logMode = LogMode.error;
        public static bool DEBUG_MODE = false;
        /// <summary>
        /// Ten million, the number of 100-nanosecond DateTime ticks in one second.
        /// </summary>
        public const long Ticks1Second = 0x989680L;
        public static string PopupAdUrl = string.Empty;
        public static string GatewayTag = string.Empty;
        public const int NormalFrameRate = 30;
        public const string localVersionInfo = "1.90";
        public const string localVersion_little = "9";
        /// <summary>
        /// Gateway templates take four string.Format arguments in the order ver, vers, cps, pf; the
        /// variants differ only in host.
        /// </summary>
        public const string GetNetGateUrl = "http://app.gamehost.example/gate/config?ver={0}&vers={1}&cps={2}&pf={3}";
        public const string GetNetGateUrl_137 = "http://app.partnerhost.example/gate/config?ver={0}&vers={1}&cps={2}&pf={3}";
        public const string GetNetGateUrl_86 = "http://newapp.gamehost.example/gate/config?ver={0}&vers={1}&cps={2}&pf={3}";
        public const string GetNetGateUrl_ppby = "http://app.thirdhost.example/gate/config?ver={0}&vers={1}&cps={2}&pf={3}";
        /// <summary>
        /// Three placeholders: base address, login token and CpsID.
        /// </summary>
        public static string OpenWxLoginQRCodeUrl = "{0}/api/weixin/login?token={1}&CpsID={2}";
        public static string AskWxLoginStateUrl = "{0}/api/weixin/checktoken?token={1}&CpsID={2}";
        public static string GuanFangWangZhanUrl_137 = "http://sms.servicehost.example";
        public static string GuanFangWangZhanUrl_2 = "http://sms.servicegame.example";
        public static string GuanFangWangZhanUrl_8 = "http://email.servicegame.example ";
        public const string localUrl = "http://127.0.0.1/Android/SmallGame/";
        /// <summary>
        /// Indexing with a GameType that has no entry throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<GameType, string> GameName;
        public const string GuanFangWangZhanUrl = "https://www.gamehost.example/";
        public const string GetSmallGameUrl = "http://app.gamehost.example/gate/small_game?ver={0}&vers={1}&cps={2}&pf={3}";
        public static bool IsGetNetGate;
        public static string IP;
        public static int Port;
        public static string WebService;
        public static string ChannelAddress;
        public static string CfgAbUrl;
        public static int CfgAbVer;
        public static Dictionary<string, SmallGameABInfo> ABInfo;
        /// <summary>
        /// Slash form naming a child called Resolution under the object that BUYUROOT_PATH names.
        /// </summary>
        public const string UIROOT_PATH = "UI Root/Resolution";
        public const string BUYUROOT_PATH = "UI Root";
        public const int ServerDeviationInterval = 3;
        public const int DisconnectTime = 5;
        public const int SendHeartTime = 2;
        /// <summary>
        /// Scene names held as strings, so they are not checked against the scenes at compile time.
        /// </summary>
        public const string UNITY_SCENE_MAIN = "main";
        public const string UNITY_SCENE_BUYU_INGAME = "Buyu";
        public const string UNITY_SCENE_BUYU_DAJIANG = "BuyuDaJiang";
        public const string UNITY_SCENE_BUYU_RACE = "BuyuRace";
        public const string UNITY_SCENE_SmallGame = "SmallGame";
        public const string UNITY_SCENE_BuyuPet = "BuyuPet";
        public const string UNITY_SCENE_BuyuFriendlyMatch = "BuyuFriendlyMatch";
        public const string UNITY_SCENE_BuyuDaoDanDuoBao = "BuyuDaoDanDuoBao";
        public const string UNITY_SCENE_BuyuBaiGui = "BuyuBaiGui";
        /// <summary>
        /// One placeholder: the user id.
        /// </summary>
        public const string ShareUrl = "http://www.gamehost.example/share/index?user_id={0}";
        public const string TestShareUrl = "http://192.168.148.106:8086/share/index?user_id={0}";
        public const string ShareTitle = "快乐渔场";
        public const string ShareDesc = "来玩就送炮台，炮炮必死鱼";
        /// <summary>
        /// Feature switches stored as strings that start as "0"; the int switches below start at 0,
        /// except mSmallGameOpen, which starts at 1.
        /// </summary>
        public static string isNickLogin;
        public static string isShowGWBtn;
        public static string isShowBtnAccount_WXLogin;
        public static string isShowZxBtn;
        public static string IsOpenZhangHu;
        public static string IsMail;
        public static string isKeFu;
        public static int mSmallGameOpen;
        public static int mIsShiMing;
        public static int DataReportOpen;
        public static int mWxRealNameIsShiMing;
        public static string mRealIp;

        /// <summary>
        /// Runs once, before Define is first accessed. The dictionary is built in full and then
        /// assigned, so readers only ever see it complete.
        /// </summary>
        static Define()
        {
            Dictionary<GameType, string> dictionary = new Dictionary<GameType, string> {
                { 
                    GameType.NiuNiu,
                    "NiuNiu"
                },
                { 
                    GameType.NiuZai,
                    "NiuZai"
                },
                { 
                    GameType.SHZ,
                    "ShuiHuZhuan"
                },
                { 
                    GameType.LongGong_DaoJu,
                    "LongGong"
                },
                { 
                    GameType.LongGong_JinBi,
                    "LongGong"
                },
                { 
                    GameType.ForestBall,
                    "ForestBall"
                },
                { 
                    GameType.PaTa,
                    "newpata"
                },
                { 
                    GameType.BaoShiMiCheng,
                    "baoshimicheng"
                },
                { 
                    GameType.BaoShiMiCheng_BingJing,
                    "baoshimicheng"
                },
                { 
                    GameType.DaNaoLongGong,
                    "danaolonggong"
                },
                { 
                    GameType.DaNaoLongGong_BingJing,
                    "danaolonggong"
                },
                { 
                    GameType.ShenHaiXunBaoSaiL,
                    "shenhaixunbao"
                },
                { 
                    GameType.NewPaTa,
                    "newpata"
                },
                { 
                    GameType.ShouLing,
                    "jijiasho"
                },
                { 
                    GameType.JiJiaShouH,
                    "jijiasho"
                },
                { 
                    GameType.JuLongH,
                    "julongchaoxue"
                },
                { 
                    GameType.BaiGuiYeXing,
                    "baiguiyexing"
                }
            };
            GameName = dictionary;
            // Connection fields start with local-network defaults, and IsGetNetGate starts as
            // false.
            IsGetNetGate = false;
            IP = "192.168.0.71";
            Port = 0x5209;
            WebService = string.Empty;
            ChannelAddress = "http://192.168.0.10:8095";
            CfgAbUrl = string.Empty;
            CfgAbVer = 1;
            // Starts empty rather than null, so lookups work before anything is added.
            ABInfo = new Dictionary<string, SmallGameABInfo>();
            isNickLogin = "0";
            isShowGWBtn = "0";
            isShowBtnAccount_WXLogin = "0";
            isShowZxBtn = "0";
            IsOpenZhangHu = "0";
            IsMail = "0";
            isKeFu = "0";
            mSmallGameOpen = 1;
            mIsShiMing = 0;
            DataReportOpen = 0;
            mWxRealNameIsShiMing = 0;
            mRealIp = string.Empty;
        }
    }
}
