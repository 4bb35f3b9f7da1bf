/*
 * Tracks which game or room type the player is in and answers questions about it. GetOne lazily
 * creates one shared Game, starting with id 0 and GameType.NULL. SetGameType and SetGameId update
 * that state, and the isPlaying… checks compare the stored type with fixed sets of GameType
 * values. Scene settings such as password, table count and auto-seating are read from CfgModel,
 * using the type's integer value as the scene id.
 */
using UnityEngine;
using SOLMEREN.Common;
using System.Collections.Generic;

namespace SOLMEREN
{
    public class Game
    {
        /// <summary>
        /// Several types share one name: both LongGong types map to "LongGong", and both
        /// BaoShiMiCheng types map to "baoshimicheng". Types without an entry, such as
        /// GameType.NULL, are absent from the dictionary.
        /// </summary>
        public static Dictionary<GameType, string> GameName = new Dictionary<GameType, string>{
            {GameType.NiuNiu, "NiuNiu"},
            {GameType.NiuZai, "NiuZai"},
            {GameType.SHZ, "ShuiHuZhuan"},
            {GameType.LongGong_DaoJu, "LongGong"},
            {GameType.LongGong_JinBi, "LongGong"},
            {GameType.ForestBall, "ForestBall"},
            {GameType.PaTa, "pata"},
            {GameType.BaoShiMiCheng, "baoshimicheng"},
            {GameType.BaoShiMiCheng_BingJing, "baoshimicheng"},
            {GameType.DaNaoLongGong, "danaolonggong"},
            {GameType.DaNaoLongGong_BingJing, "danaolonggong"},
            {GameType.ShenHaiXunBaoSaiL, "shenhaixunbao"},
            {GameType.NewPaTa, "newpata"},
            {GameType.ShouLing, "jijiasho"},
            {GameType.JiJiaShouH, "jijiasho"},
            {GameType.JuLongH, "julongchaoxue"},
            {GameType.BaiGuiYeXing,"baiguiyexing"}
        };
        /// <summary>
        /// Holds the shared instance GetOne returns. The constructor is public, so separate
        /// instances can still be made, each with its own state.
        /// </summary>
        public static Game instance = null;
        public string lastGameId = string.Empty;
        public int id = 0;
        private int _gameId = 0;
        /// <summary>
        /// NULL means the player is in no game, which isPlayingNone reports.
        /// </summary>
        private GameType _gameType = GameType.NULL;
        private bool isSmallGame = false;

        public bool IsSmallGame
        {
            get { return isSmallGame; }
            set { isSmallGame = value; }
        }

        //它是用来保存上一次的游戏方式的
        public int lastGameType = 0;

        public Game()
        {

        }

        //静态方法实例化当前对象
        public static Game GetOne()
        {
            // Created on the first request only; the explicit SetGameId(0) and SetGameType(NULL)
            // match the field defaults.
            if (instance == null)
            {
                instance = new Game();
                instance.SetGameId(0);
                instance.SetGameType(GameType.NULL);
            }
            return instance;
        }

        //设置游戏ID
        public void SetGameId(int gameId)
        {
            this._gameId = gameId;
        }

        //获取游戏ID
        public int GetGameId()
        {
            return this._gameId;
        }

        //设置游戏类型
        public void SetGameType(GameType gameType)
        {
            // Changing the type changes every isPlaying… answer at once, and also the scene read
            // by GetGameMinCannonMult.
            this._gameType = gameType;
        }

        //获取游戏类型
        public GameType GetGameType()
        {
            return this._gameType;
        }

        public int GetGameMinCannonMult()
        {
            // The current type's integer value is the scene id, so the minimum cannon multiple
            // follows whatever SetGameType stored last.
            return Singleton<CfgModel>.Instance.GetCfgScene((int)_gameType).MinCannon;
        }

        /// <summary>
        /// 获取最新游戏的安全密码开关
        /// </summary>
        /// <param name="gameType">场次ID</param>
        public bool isGameTypePwd(int gameType)
        {
            // Only an IsPwd value of exactly 1 counts as on; any other value is off.
            if (Singleton<CfgModel>.Instance.GetCfgScene(gameType).IsPwd == 1)
            {
                return true;
            }
            return false;
        }

        public bool isNeedEnterRoom(int gameType = -1)
        {
            // -1 means use the current game type; any other value is taken as a scene id.
            if (gameType == -1)
            {
                gameType = (int)GetGameType();
            }

            // A positive TableCount answers true; zero or a negative count answers false.
            if (Singleton<CfgModel>.Instance.GetCfgScene(gameType).TableCount > 0)
            {
                return true;
            }
            return false;
        }

        public bool isAutoEnterTable(int gameType = -1)
        {
            if (gameType == -1)
            {
                gameType = (int)GetGameType();
            }

            // As with IsPwd, only AutoEnterTable == 1 answers true.
            if (Singleton<CfgModel>.Instance.GetCfgScene(gameType).AutoEnterTable == 1)
            {
                return true;
            }
            return false;
        }

        //判断是否未在哪个游戏里
        public bool isPlayingNone()
        {
            //判断是否未进入游戏中
            return _gameType == GameType.NULL;
        }

        //判断是否在神海寻宝赛
        public bool isPlayingShenHaiXunBaoSai()
        {
            // The three ShenHaiXunBaoSai levels fall through to one case, so any of them answers
            // true.
            bool isIn = false;
            switch (_gameType)
            {
                case GameType.ShenHaiXunBaoSaiL: //神海寻宝赛-初级模式
                case GameType.ShenHaiXunBaoSaiM: //神海寻宝赛-中级模式
                case GameType.ShenHaiXunBaoSaiH: //神海寻宝赛-高级模式
                    isIn = true;
                    break;

                default:
                    break;
            }
            return isIn;
        }


        //判断是否在经典类型游戏里
        public bool isPlayingJingDianType()
        {
            //判断是否在经典捕鱼房间中
            return (_gameType == GameType.XinShouChang || _gameType == GameType.JingDian_30 || _gameType == GameType.JingDian_300
                || isPlayingJiJiaShou()||isPlayingShouLing() );
        }

        //判断能否显示世界Boss
        public bool isCanShowWorldBoss()
        {
            // The world boss shows only in the two JingDian rooms and the ShouLing family.
            // XinShouChang counts as a classic room but is left out here.
            return (_gameType == GameType.JingDian_30 || _gameType == GameType.JingDian_300 || isPlayingShouLing());
        }
        
        //判断能否显示公会Boss
        public bool isCanShowGuildBoss()
        {
            return (_gameType == GameType.GuildRoom);
        }

        //判断是否在打将类型里
        public bool isPlayingDaJiangType()
        {
            //判断是否在打将房间中
            return (_gameType == GameType.DaJiang);
        }

        //判断是否在机甲兽模式
        public bool isPlayingJiJiaShou(GameType v = GameType.NULL)
        {
            // Passing a type tests that type instead of the current one. Because NULL stands for
            // "not given", GameType.NULL itself cannot be tested this way and falls back to the
            // current type.
            GameType type = _gameType;
            if (v != GameType.NULL)
            {
                type = v;
            }
            return type == GameType.JiJiaShou || type == GameType.JiJiaShouH || type == GameType.XinJiJiaShou;
        }
        //判断是否在巨龙巢穴模式
        public bool isPlayingJuLong(GameType v = GameType.NULL)
        {
            GameType type = _gameType;
            if (v != GameType.NULL)
            {
                type = v;
            }
            return type == GameType.JuLong || type == GameType.JuLongH;
        }
        //判断是否在神秘模式
        public bool isPlayingShenMi(GameType v = GameType.NULL)
        {
            GameType type = _gameType;
            if (v != GameType.NULL)
            {
                type = v;
            }
            return type == GameType.ShenMi || type == GameType.ShenMiH;
        }
        //判断是否在守灵模式
        public bool isPlayingShouLing(GameType v = GameType.NULL)
        {
            GameType type = _gameType;
            if (v != GameType.NULL)
            {
                type = v;
            }
            return (type == GameType.ShouLing || type == GameType.ShouLingH || type == GameType.ShouLingHigh);
        }

        //判断是否在友谊赛模式
        public bool isPlayingFriendlyMatch(GameType v = GameType.NULL)
        {
            GameType type = _gameType;
            if (v != GameType.NULL)
            {
                type = v;
            }
            return type == GameType.FriendlyMatch;
        }

        //判断是否在宝石迷城
        public bool isPlayingBaoShiMiCheng()
        {
            return _gameType == GameType.BaoShiMiCheng;
        }

        //判断是否在宝石迷城冰晶禁地
        public bool isPlayingBaoShiMiCheng_BingJing()
        {
            return _gameType == GameType.BaoShiMiCheng_BingJing;
        }

        //判断是否在妖兽出世
        public bool isPlayingDaNaoLongGong()
        {
            return _gameType == GameType.DaNaoLongGong;
        }

        //判断是否在妖兽出世冰晶禁地
        public bool isPlayingDaNaoLongGong_BingJing()
        {
            return _gameType == GameType.DaNaoLongGong_BingJing;
        }


        //判断是否剧情模式或者boss模式
        public bool IsPlay_JuQingOrBoss()
        {

            // Story and boss modes only; IsPlayNewPaTa below also counts the multiplayer
            // NewPaTa_DuoRen.
            return _gameType == GameType.NewPaTa_JuQing || _gameType == GameType.NewPaTa_BossModel;
        }
        //判断是否冒险模式
        public bool IsPlayNewPaTa()
        {

            return _gameType == GameType.NewPaTa_JuQing || _gameType == GameType.NewPaTa_BossModel
                || _gameType == GameType.NewPaTa_DuoRen;
        }
        //判断是否在导弹夺宝模式
        public bool isPlayingDaoDanDuoBao()
        {
            return _gameType == GameType.DaoDanDuoBao;
        }

        //判断是否在百鬼夜行中
        public bool isPlayBaiGuiYeXing()
        {
            return _gameType == GameType.BaiGuiYeXing;
        }

        //判断是否在捕鱼游戏中
        public bool isPlayingBuyu()
        {
            //判断是否在房间中
            return (GetOne().GetGameType() == GameType.XinShouChang || GetOne().GetGameType() == GameType.JingDian_30
                || GetOne().GetGameType() == GameType.JingDian_300 || GetOne().isPlayingJiJiaShou()
                || GetOne().isPlayingShouLing() || GetOne().isPlayingJuLong() || GetOne().isPlayingShenMi()
                || GetOne().GetGameType() == GameType.PaTa || GetOne().GetGameType() == GameType.DaJiang
                || GetOne().GetGameType() == GameType.FriendlyMatch || GetOne().GetGameType() == GameType.DaoDanDuoBao
                || GetOne().GetGameType() == GameType.BaiGuiYeXing);
        }

        //判断是否在龙宫中
        public bool isPlayingLongGong()
        {
            // Both LongGong variants count, matching their shared "LongGong" name in GameName.
            return GetGameType() == GameType.LongGong_DaoJu || GetGameType() == GameType.LongGong_JinBi;
        }

        //判断是否在爬塔中
        public bool isPlayingPaTa()
        {
            return GetGameType() == GameType.PaTa;
        }

        
    }
}
