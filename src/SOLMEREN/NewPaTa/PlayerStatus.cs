/*
 * Tracks one player's HP, shield and status flags and drives that player's HUD blood bar and hit
 * numbers. Init loads four configs from the user's levels, and CfgHJ.Para is the HP cap that the
 * HP setter, refills and bar width all read, so Init must run before HP is assigned. Damage goes
 * through SetPlayerHP and server values through SynchronizationHP, while SetStart,
 * ZhuangTaiQuanMan and ResetFx restore HP or clear effects. Some property accessors also reset or
 * act on SkillController state.
 */
using SOLMEREN;
using SOLMEREN.GameBuyu;
using SOLMEREN.UserInfo;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Common;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.NewPaTa {
    public class PlayerStatus : UnityEngine.MonoBehaviour {
        private int _UserId;
        private float _HP;
        private int _ShieldHP;
        private bool _IsDizziness;
        private bool _IsSilence;
        private bool _IsContinueDropBlood;
        private bool _IsDead;

        public GameObject HUD;
        public UISprite XueTiaoSprite;
        public UILabel XueLabel;

        //状态表现
        private GameObject _Hudun;
        private GameObject _JingHua;
        private GameObject _JiaXue;
        private GameObject _XuanYun;
        private GameObject _JinShaQiShi_PuTong;
        private GameObject _ZhuoShao;
        private GameObject _ShanDianLian;
        private GameObject _DianJi;
        private GameObject _ChenMo;

        /// <summary>
        /// Public id used by Init and SetPlayerHP; it is a separate value from the UserID property
        /// backed by _UserId.
        /// </summary>
        public int userID;

        public GameObject ZhnWanGameObject;
        public Cfg_PataSkillMore CfgHJ;
        public Cfg_PataSkillMore CfgHD;
        public Cfg_PataSkillMore CfgJH;
        public Cfg_PataSkillMore CfgZL;

        /// <summary>
        /// Returns null when the director has no pit for this user; otherwise searches the pit's
        /// children for the one named User_PaTaPrefab.
        /// </summary>
        public static PlayerStatus GetPlayerStatus(uint userId)
        {
            if (GameBuyu.Director.GotUserPit(userId) != null)
            {
                return Global.FindChild<PlayerStatus>(Director.GotUserPit(userId).transform, "User_PaTaPrefab");
            }
            return null;
        }

        public GameObject HuDun { get { return _Hudun; } set { _Hudun = value; } }
        public GameObject JingHua { get { return _JingHua; } set { _JingHua = value; } }
        public GameObject JiaXue { get { return _JiaXue; } set { _JiaXue = value; } }
        public GameObject XuanYun { get { return _XuanYun; } set { _XuanYun = value; } }

        public GameObject JinShaQiShi_PuTong { get { return _JinShaQiShi_PuTong; } set { _JinShaQiShi_PuTong = value; } }
        public GameObject ZhuoShao { get { return _ZhuoShao; } set { _ZhuoShao = value; } }
        public GameObject ShanDianLian { get { return _ShanDianLian; } set { _ShanDianLian = value; } }
        public GameObject ChenMo { get { return _ChenMo; } set { _ChenMo = value; } }

        public bool IsDead { get { return _IsDead; } set { _IsDead = value; } }


        public int UserID { get { return _UserId; } set { _UserId = value; } }
        public float HP
        {
            get
            {
                return _HP;
            }
            set
            {
                _HP = value;
                // Story stage 1 tutorial trigger: the first time HP is set below 130 while
                // JuQing_1 is set, the flag is cleared and guidance event 4 is posted, so it fires
                // once. The check sees the value before clamping.
                if (Game.GetOne().GetGameType() == GameType.NewPaTa_JuQing && Singleton<StoryModeModel>.Instance.CurrectStageID == 1 && _HP<130 && SingletonMonoBehaviour<StoryModeController>.Instance.JuQing_1)
                {
                    SingletonMonoBehaviour<StoryModeController>.Instance.JuQing_1 = false;
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.NewPaTa_Guidance, 4);
                }
                // Clamped to 0..CfgHJ.Para: with Para 1000, setting 1200 stores 1000 and setting
                // -50 stores 0.
                if (_HP <= 0) { _HP = 0; }
                _HP = _HP > CfgHJ.Para ? CfgHJ.Para : _HP;
            }
        }
        public int ShieldHP
        {
            get
            {
                return _ShieldHP;
            }
            set
            {
                _ShieldHP = value;
                if (_ShieldHP <= 0) { _ShieldHP = 0; }
            }
        }
        public bool IsDizziness
        {
            get
            {
                // Reading this while dizzy has a side effect: each read calls CancelUserDebuff on
                // SkillController.
                if (_IsDizziness)
                {
                    SingletonMonoBehaviour<SkillController>.Instance.CancelUserDebuff();
                }
                return _IsDizziness;
            }
            set
            {
                _IsDizziness = value;
                // Clearing dizziness resets SkillController's click count and OnceClick flag.
                if (!_IsDizziness)
                {
                    SingletonMonoBehaviour<SkillController>.Instance.ClickNum = 0;
                    SingletonMonoBehaviour<SkillController>.Instance.OnceClick = false;
                }
            }
        }


        public bool IsSilence { get { return _IsSilence; } set { _IsSilence = value; } }
        public bool IsContinueDropBlood { get { return _IsContinueDropBlood; } set { _IsContinueDropBlood = value; } }

        /// <summary>
        /// 扣染血量
        /// </summary>
        /// <param name="num"></param>
        public void SetPlayerHP(int num)
        {
            bool isShield = false; 
            if (num == 0) { return; }
            // A player at 0 HP gets no change and no popup, so healing does not bring them back.
            if (HP <= 0) { HP = 0; return; }
            if (num < 0)
            {
                //无法增加血量与护盾
                if (ShieldHP > 0)
                {
                    // The whole hit goes to the shield while any shield remains, and the overflow
                    // is dropped rather than carried to HP. With shield 30 and num -50, the shield
                    // ends at 0 and HP is unchanged. A positive num always heals HP, capped by the
                    // setter.
                    ShieldHP += num;
                    isShield = true;
                }
                else
                {
                    HP += num;
                   
                }
            }
            else
            {
                HP += num;
            }
            // The popup shows the raw num, with the direction taken from the player's cannon or 1
            // when no cannon is found.
            LabelAnimationPanel.Show(HUD.transform, num, Cannon.GetUserPao((uint)userID) != null ? Cannon.GetUserPao((uint)userID).GetFxDirection() : 1, isShield);
            if (HP <= 0)
            {
                XueTiaoSprite.gameObject.SetActive(false);
            }
            else
            {
                XueTiaoSprite.gameObject.SetActive(true);
            }
           
        }

        /// <summary>
        /// 与服务器同步血量
        /// </summary>
        /// <param name="hp"></param>
        /// <param name="shieldHP"></param>
        public void SynchronizationHP(int hp, int shieldHP)
        {
            HP = hp;
            ShieldHP = shieldHP;
            // Bar width is the full width (325 in multiplayer, 384 otherwise) times the HP
            // fraction; HP is a float, so the division keeps decimals. With Para 1000 and HP 250
            // in multiplayer, 325 * 0.25 = 81.25, which becomes 81.
            XueTiaoSprite.width = (int)((Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen ? 325 : 384) * (HP / CfgHJ.Para));
            XueLabel.text = HP + "/" + CfgHJ.Para;
        }

        /// <summary>
        /// A zero id keeps the current userID, and a null user keeps the current configs.
        /// </summary>
        public void Init(GameBuyu.Model.User user = null, int id = 0)
        {
            if (id != 0)
            {
                userID = id;
            }

            if (user != null)
            {
                CfgHJ = Singleton<NewPaTaModel>.Instance.GetCfgByExp(user.HJLevel, PataExpType.PataHJ);
                CfgHD = Singleton<NewPaTaModel>.Instance.GetCfgByExp(user.HDLevel, PataExpType.PataHD);
                CfgJH = Singleton<NewPaTaModel>.Instance.GetCfgByExp(user.JHLevel, PataExpType.PataJH);
                CfgZL = Singleton<NewPaTaModel>.Instance.GetCfgByExp(user.ZLLevel, PataExpType.PataZL);
            }
        }

        /// <summary>
        /// Refills HP and redraws a full bar; it reads CfgHJ, so Init with a user must have run
        /// first.
        /// </summary>
        public void SetStart()
        {
            ZhnWanGameObject.SetActive(false);
            XueTiaoSprite.gameObject.SetActive(true);
            XueTiaoSprite.width = Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen ? 325 : 384;
            XueLabel.text = CfgHJ.Para + "/" + CfgHJ.Para;
            HP = CfgHJ.Para;
        }

        public void ResetFx()
        {
            // The ZhnWan object is shown exactly when the player is dead.
            ZhnWanGameObject.SetActive(_IsDead);
            IsDizziness = false;
            ShieldHP = 0;
            IsContinueDropBlood = false;
            if (HuDun) HuDun.SetActive(false);
            if (XuanYun) XuanYun.SetActive(false);
            if (JiaXue) JiaXue.SetActive(false);
            if (JingHua) JingHua.SetActive(false);
            if (ZhuoShao) ZhuoShao.SetActive(false);
            if (ShanDianLian)
            {
                // The chain effect is destroyed and its reference cleared, unlike the other
                // effects, which are only deactivated.
                Destroy(ShanDianLian);
                ShanDianLian = null;
            }
            if (ChenMo) ChenMo.SetActive(false);
            IsSilence = false;
        }

        /// <summary>
        /// Full restore: HP and the bar go back to max and dizziness and continuous bleed are
        /// cleared, but shield, silence and the other effects stay as they are.
        /// </summary>
        public void ZhuangTaiQuanMan()
        {
            XueTiaoSprite.width = Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen ? 325 : 384;
           XueLabel.text = CfgHJ.Para + "/" + CfgHJ.Para;
            HP = CfgHJ.Para;
            //Debuff
            IsDizziness = false;
            IsContinueDropBlood = false;
            if (XuanYun) XuanYun.SetActive(false);
            if (ZhuoShao) ZhuoShao.SetActive(false);
        }

    }
}
