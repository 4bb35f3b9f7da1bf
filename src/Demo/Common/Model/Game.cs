/*
 * Keeps the current game selection in a lazily created singleton: an int id and a GameType, set to
 * 0 and GameType.NULL when GetOne first builds it. The setters only store values. The many is*
 * predicates sort the current type into families by comparing it with fixed sets of enum members.
 * Some predicates read GetOne() and others read this instance's field, so they agree only when
 * called on the instance GetOne returns. A static table maps a few types to name strings.
 */
namespace Demo.Common.Model
{
    using System.Collections.Generic;

    public class Game
    {
        /// <summary>
        /// Covers only seven types, and both LongGong variants map to the same string. Using the
        /// indexer with any other type, such as JingDian_1, throws KeyNotFoundException, so check
        /// ContainsKey first.
        /// </summary>
        public static Dictionary<GameType, string> GameName = new Dictionary<GameType, string> { { 
            GameType.NiuNiu,
            "NiuNiu"
        }, { 
            GameType.NiuZai,
            "NiuZai"
        }, { 
            GameType.SHZ,
            "ShuiHuZhuan"
        }, { 
            GameType.LongGong_DaoJu,
            "LongGong"
        }, { 
            GameType.LongGong_JinBi,
            "LongGong"
        }, { 
            GameType.ForestBall,
            "ForestBall"
        }, { 
            GameType.PaTa,
            "PaTa"
        } };
        /// <summary>
        /// This field is separate from _gameId, which is what GetGameId returns and SetGameId
        /// writes.
        /// </summary>
        public int id;
        private int _gameId;
        private GameType _gameType;
        /// <summary>
        /// Stays null until the first GetOne call. Assigning this field directly replaces the
        /// object that every GetOne-based predicate reads.
        /// </summary>
        public static Game instance = null;

        /// <summary>
        /// Only the first call creates and initialises the instance. Later calls return the same
        /// object without resetting its id or type.
        /// </summary>
        public static Game GetOne()
        {
            if (instance == null)
            {
                instance = new Game();
                instance.SetGameId(0);
                instance.SetGameType(GameType.NULL);
            }
            return instance;
        }

        public GameType GetGameType()
        {
            return this._gameType;
        }

        public int GetGameId()
        {
            return this._gameId;
        }

        /// <summary>
        /// Reads the singleton, not this instance. It is true only for the five Pwd variants:
        /// BossZhuanChang, BossZhan, BossBaoJi, JuLong and BingJing.
        /// </summary>
        public bool isGameTypePwd()
        {
            return ((((GetOne().GetGameType() == GameType.BossZhuanChangPwd) || (GetOne().GetGameType() == GameType.BossZhanPwd)) || (GetOne().GetGameType() == GameType.BossBaoJiPwd)) || (GetOne().GetGameType() == GameType.JuLongPwd)) || (GetOne().GetGameType() == GameType.BingJingPwd);
        }

        /// <summary>
        /// Tests the argument rather than the stored type. The ten matching members are the Boss,
        /// JuLong and BingJing types, each in plain and Pwd form.
        /// </summary>
        public bool isNeedEnterRoom(GameType gameType)
        {
            return (gameType == GameType.BossZhuanChang) || (gameType == GameType.BossZhan) || (gameType == GameType.BossBaoJi) || (gameType == GameType.BossZhuanChangPwd) || (gameType == GameType.BossZhanPwd) || (gameType == GameType.BossBaoJiPwd) || (gameType == GameType.JuLong) || (gameType == GameType.JuLongPwd) || (gameType == GameType.BingJing) || (gameType == GameType.BingJingPwd);
        }

        /// <summary>
        /// Reads the singleton. The set is the union of isPlayingJingDianType's nine members,
        /// DuiKang_1 to DuiKang_4, DuiKangLiQuan_1 to DuiKangLiQuan_4, DaJiang, and JuLong and
        /// BingJing in both forms. The Pk2DanTou types are not included.
        /// </summary>
        public bool isPlayingBuyu()
        {
            return (((((((((((GetOne().GetGameType() == GameType.JingDian_1) || (GetOne().GetGameType() == GameType.JingDian_2)) || ((GetOne().GetGameType() == GameType.JingDian_3) || (GetOne().GetGameType() == GameType.BossZhuanChang))) || ((GetOne().GetGameType() == GameType.BossZhan) || (GetOne().GetGameType() == GameType.BossBaoJi))) || ((GetOne().GetGameType() == GameType.BossZhuanChangPwd) || (GetOne().GetGameType() == GameType.BossZhanPwd))) || ((GetOne().GetGameType() == GameType.BossBaoJiPwd) || (GetOne().GetGameType() == GameType.DuiKang_1))) || (((GetOne().GetGameType() == GameType.DuiKang_2) || (GetOne().GetGameType() == GameType.DuiKang_3)) || (GetOne().GetGameType() == GameType.DuiKang_4))) || ((GetOne().GetGameType() == GameType.DuiKangLiQuan_1) || (GetOne().GetGameType() == GameType.DuiKangLiQuan_2))) || (((GetOne().GetGameType() == GameType.DuiKangLiQuan_3) || (GetOne().GetGameType() == GameType.DuiKangLiQuan_4)) || (GetOne().GetGameType() == GameType.DaJiang))) || ((GetOne().GetGameType() == GameType.JuLong) || (GetOne().GetGameType() == GameType.JuLongPwd))) || (GetOne().GetGameType() == GameType.BingJing)) || (GetOne().GetGameType() == GameType.BingJingPwd);
        }

        public bool isPlayingBingJing()
        {
            return (this._gameType == GameType.BingJing) || (this._gameType == GameType.BingJingPwd);
        }

        public bool isPlayingDaJiangType()
        {
            return this._gameType == GameType.DaJiang;
        }

        public bool isPlayingDuiKangJinBiType()
        {
            // Matches exactly the same four members as isPlayingDuiKangType. The DuiKangLiQuan
            // types are not counted here.
            return ((this._gameType == GameType.DuiKang_1) || (this._gameType == GameType.DuiKang_2)) || ((this._gameType == GameType.DuiKang_3) || (this._gameType == GameType.DuiKang_4));
        }

        public bool isPlayingDuiKangType()
        {
            return (((this._gameType == GameType.DuiKang_1) || (this._gameType == GameType.DuiKang_2)) || (this._gameType == GameType.DuiKang_3)) || (this._gameType == GameType.DuiKang_4);
        }

        public bool isPlayingForestBall()
        {
            return this.GetGameType() == GameType.ForestBall;
        }

        public bool isPlayingJingDianType()
        {
            // Besides JingDian_1 to JingDian_3, this also counts the three Boss rooms and their
            // Pwd forms as JingDian.
            return ((((((this._gameType == GameType.JingDian_1) || (this._gameType == GameType.JingDian_2)) || ((this._gameType == GameType.JingDian_3) || (this._gameType == GameType.BossZhuanChang))) || ((this._gameType == GameType.BossZhan) || (this._gameType == GameType.BossBaoJi))) || ((this._gameType == GameType.BossZhuanChangPwd) || (this._gameType == GameType.BossZhanPwd))) || (this._gameType == GameType.BossBaoJiPwd));
        }

        public bool isPlayingJuLong()
        {
            return (this._gameType == GameType.JuLong) || (this._gameType == GameType.JuLongPwd);
        }

        public bool isPlayingLongGong()
        {
            return (this.GetGameType() == GameType.LongGong_DaoJu) || (this.GetGameType() == GameType.LongGong_JinBi);
        }

        public bool isPlayingNiuNiu()
        {
            return this.GetGameType() == GameType.NiuNiu;
        }

        public bool isPlayingNiuZai()
        {
            return this.GetGameType() == GameType.NiuZai;
        }

        public bool isPlayingNone()
        {
            // NULL is the value GetOne sets on creation, so this is true until SetGameType is
            // called with another type.
            return this._gameType == GameType.NULL;
        }

        public bool isPlayingPaTa()
        {
            return this.GetGameType() == GameType.PaTa;
        }

        public bool isPlayingPk2DanTouType()
        {
            return (((this._gameType == GameType.Pk2DanTou_1) || (this._gameType == GameType.Pk2DanTou_2)) || (this._gameType == GameType.Pk2DanTou_3)) || (this._gameType == GameType.Pk2DanTou_4);
        }

        public bool isPlayingSHZ()
        {
            return this.GetGameType() == GameType.SHZ;
        }

        public bool isCanShowWorldBoss()
        {
            // Only JingDian_2 and JingDian_3 qualify. JingDian_1 and the Boss rooms do not.
            return (this._gameType == GameType.JingDian_2) || (this._gameType == GameType.JingDian_3);
        }

        public void SetGameId(int gameId)
        {
            this._gameId = gameId;
        }

        public void SetGameType(GameType gameType)
        {
            this._gameType = gameType;
        }
    }
}
