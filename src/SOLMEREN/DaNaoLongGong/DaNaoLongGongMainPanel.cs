/*
 * Runs the main screen of a round-based mini-game. Each round deals a row of eight skill items,
 * removes matched groups, and turns each removal into an attack by one of three heroes on a boss.
 * Init wires the buttons, reads the balance (Money1 or LongJingNum, depending on mode) and spawns
 * the characters. ProcStartGameBack rebuilds the row from the model's round data and runs
 * StartReMoveAni, which plays each removal and fires an attack whose delayed damage writes boss HP
 * back to the shared DaNaoLongGongModel. The last attack leads to AddGlod; the gold count-up's
 * finish calls EndCurrentRound, which picks boss death, a boss counterattack at the final round,
 * or the next round. Most timings come from particle lengths read once in GetFxTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using SOLMEREN.UserInfo;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Lib;
using SOLMEREN.Set;
using SOLMEREN.LongJing;
using DG.Tweening.Core.Easing;
using GalveDor;

namespace SOLMEREN.DaNaoLongGong
{
    public class DaNaoLongGongMainPanel : BasePanel
    {
        public Animation DaShengAnimation;
        public Animation LiJingAnimation;
        public Animation NeZhaAnimation;
        public Animation BossAnimation;

        public ParticleSystem DaShengFx1;
        public ParticleSystem DaShengFx2;
        public ParticleSystem DaShengFxBorn;
        public ParticleSystem LiJingFx1;
        public ParticleSystem LiJingFx2;
        public ParticleSystem LiJingFxBorn;
        public ParticleSystem NeZhaFx1;
        public ParticleSystem NeZhaFx2;
        public ParticleSystem NeZhaFxBorn;
        public ParticleSystem BossFxAttack;
        public ParticleSystem BossFxBorn;
        /// <summary>
        /// Per-effect delays filled in by GetFxTime from each particle system's length. They
        /// schedule boss damage, character appearance and hero deaths, so they stay zero until
        /// GetFxTime runs in Init.
        /// </summary>
        private float DaShengFx1Time = 0;
        private float DaShengFx2Time = 0;
        private float DaShengFxBornTime = 0;
        private float LiJingFx1Time = 0;
        private float LiJingFx2Time = 0;
        private float LiJingFxBornTime = 0;
        private float NeZhaFx1Time = 0;
        private float NeZhaFx2Time = 0;
        private float NeZhaFxBornTime = 0;
        private float BossFxAttackTime = 0;
        private float BossFxBornTime = 0;

        public UILabel UserNameUILabel;
        public GameObject Bg;

        public HUDText mHUDMoney;
        /// <summary>
        /// Alternates damage numbers between the left and right blood HUDs; SetHUD flips it on
        /// every damage hit, and the first hit goes to the left.
        /// </summary>
        bool isEven = false;
        public HUDText mHuDBloodLeft;
        public HUDText mHuDBloodRight;

        public Transform RewardItemListParent;
        public GameObject RewardItem;
        public GameObject target;
        public GameObject targetMid;

        public UISprite ResetCostItemIcon;
        public UILabel ResetCostItemNum;
        public GameObject BtnResetGame;

        public GameObject CurrentBetMultiple;
        public GameObject BtnBetNum;
        public GameObject BetItem;
        /// <summary>
        /// Bet option clones built by SetBetItemInfo, in the same order as the model's BetNumList.
        /// An empty list makes the bet selector refuse to open.
        /// </summary>
        private List<GameObject> BetItemList = new List<GameObject>();
        public GameObject HuoYanFX;

        public UISprite BossHPFillAmount;
        public UILabel BossHPUILabel;

        public UIPanel SetGame;
        public GameObject SkillItemPrefab;
        public UISprite RoundFillAmount;
        public UILabel RoundNumUILabel;

        public GameObject BtnStartGame;
        public GameObject BtnAuto;
        public UILabel mGoldNum;
        public GameObject mGoldIcon;
        public GameObject mBingJingIcon;
        /// <summary>
        /// Balance shown on this panel in whichever currency the mode uses. It is changed locally
        /// by DeductGold, SetUserGold, SetUserGoldNum and SetUserBingJing, and is mirrored into
        /// Money1 only in the gold mode.
        /// </summary>
        private long curUserGold;
        public long CurUserGold
        {
            get { return curUserGold; }
        }

        public GameObject GlodBtnAdd;
        public GameObject mRewardPanel;
        public GameObject mRuleDescriptionPanel;
        public GameObject mResultPanel;
        public GameObject mExitTipPanel;
        public GameObject mResetTipPanel;
        public GameObject BtnReset_Confirm;
        public GameObject BtnReset_Cancel;
        public GameObject mDiaoLuoJinBi;
        public GameObject NextWaitting;

        public GameObject BtnExit;
        public GameObject BtnMusic;
        public GameObject BtnRule;
        public GameObject BtnBigReward;

        /// <summary>
        /// The live row of skill items, where list index equals slot index: ItemAimMove places item
        /// i at x = -157 * i. Removal and refill code assumes the row returns to eight entries.
        /// </summary>
        List<GameObject> cloneGameObject = new List<GameObject>();

        /// <summary>
        /// Remembers whether the last bet-list animation was opening, so OnTPFinish01 knows to hide
        /// the items after a closing tween.
        /// </summary>
        private bool isPlayTrue = true;
        /// <summary>
        /// Set when the panel opens with the boss already at zero HP. It keeps GameRoleBorn from
        /// enabling the buttons, and sends EndCurrentRound down its reset branch once.
        /// </summary>
        bool IsEnterGameShowBeiLv = false;
        /// <summary>
        /// Set on the last attack of a round and cleared by the first boss "suffer" return-to-idle
        /// that sees it, which then starts AddGlod.
        /// </summary>
        bool isNeedJiSuan;
        /// <summary>
        /// Set only when the last attack of a round brings boss HP to zero; EndCurrentRound
        /// consumes it to play the boss death instead of ending the round directly.
        /// </summary>
        bool isCanPlayAnimation_BossDead;
        bool isPlayBet;
        bool isBetListOpen;
        /// <summary>
        /// True during WaitCountDownContinue's five-second pause; OnAuto does not start a game
        /// while it is set, because the countdown itself starts the next auto round.
        /// </summary>
        bool isInCountDownTime;

        /// <summary>
        /// Travel speed handed to the controller's MoveSkillToTarget for the reward icon of each
        /// removed group.
        /// </summary>
        float speed = 2400f;

        //进入游戏开始执行
        public void Init()
        {
            // Global scene state and the enter events must be set first; OnDestroy posts the
            // matching exit event.
            ManagerRoot.Instance.whereAmI = WhereAmI.Gaming;
            HallController.needShowPanel = ShowPanel.SmallGame;
            MessageCenter.Instance.PostEvent(eGameLogicEventType.SelectServerEnterScene);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.EnterSmallGameScene);
            Singleton<DaNaoLongGongModel>.Instance.bgmAudio = transform.Find("Body/SoundList/LongGong_Bg").GetComponent<AudioSource>();
            // The reset cost is a "id:count" string: the part before the colon is parsed as an
            // item id for the icon, and the part after it is shown as the amount. For example,
            // "5:100" shows item 5's picture and the label 100. A string without a colon throws
            // here.
            string reStr = Singleton<DaNaoLongGongController>.Instance.GetResetCost();
            ResetCostItemIcon.spriteName = CfgModel.Instance.GetItemPic(int.Parse(reStr.Split(':')[0]), false);
            TextAddFunc.SetText(ResetCostItemNum, reStr.Split(':')[1]);

            UISprite musicBut = BtnMusic.GetComponent<UISprite>();
            // With music on, the background AudioSource is enabled; with music off, it is left in
            // whatever state the scene had, and only the button sprite changes.
            if (Singleton<DaNaoLongGongController>.Instance.GetIsMusicOpen())
            {
                Singleton<DaNaoLongGongModel>.Instance.bgmAudio.enabled = true;
                musicBut.spriteName = "btn_music";
            }
            else
            {
                musicBut.spriteName = "btn_helpClose";
            }

            UIEventListener.Get(BtnStartGame).onClick = OnStartGame;
            UIEventListener.Get(BtnAuto).onClick = OnAuto;
            UIEventListener.Get(BtnExit).onClick = OnExitGame;
            UIEventListener.Get(BtnMusic).onClick = OnMusic;
            UIEventListener.Get(BtnRule).onClick = OnRule;
            UIEventListener.Get(BtnBigReward).onClick = OnBigReward;
            UIEventListener.Get(BtnBetNum).onClick = OnChooseButNum;
            UIEventListener.Get(GlodBtnAdd).onClick = OnAddGlod;
            UIEventListener.Get(BtnResetGame).onClick = OnResetGame;
            UIEventListener.Get(BtnReset_Cancel).onClick = OnCancelResetGame;
            UIEventListener.Get(BtnReset_Confirm).onClick = OnConfirmResetGame;

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, SetUserGoldNum);
            // The balance source depends on the mode: Money1 when playing the gold variant,
            // otherwise LongJingNum.
            curUserGold = Game.GetOne().isPlayingDaNaoLongGong() ? UserInfoModel.Instance.UserInfo.Money1 : LongJingModel.Instance.LongJingNum;

            TextAddFunc.SetText(mGoldNum.GetComponent<UILabel>(), curUserGold.ToString());
            // Whenever the gold count-up finishes, the label is snapped to the exact value so no
            // rounding from the tween remains. In the gold mode, the value is also written back to
            // the user's Money1.
            mGoldNum.GetComponent<TweenText>().AddOnFinished(()=> {
                TextAddFunc.SetText(mGoldNum.GetComponent<UILabel>(), curUserGold.ToString());
                if (Game.GetOne().isPlayingDaNaoLongGong())
                {
                    UserInfoModel.Instance.UserInfo.Money1 = curUserGold;
                }
            });

            ClearAllCloneGameObject();
            
            // Fills the row with the model's default eight skills before any round has been
            // played; they start off-screen until EnterGameIconListMove slides them in.
            AddSkillItem(8, 0, Singleton<DaNaoLongGongModel>.Instance.DefaultShowSkillList);
            GetFxTime();
            RefreshUI();
            SetBetItemInfo();
            // Start, auto and reset stay disabled until GameRoleBorn finishes the spawn sequence.
            DisableStartBtn();
            DisableAutoBtn();
            DisableResetBtn();
            // GameRoleBorn runs up to its first wait before returning, so the IsEnterGameShowBeiLv
            // flag set just below is already in place when it checks the flag after the spawn.
            StartCoroutine(GameRoleBorn());
            StartCoroutine(EnterGameIconListMove());

            // Entering with a dead boss sends the finish request right away and leaves the buttons
            // disabled until EndCurrentRound resets HP and round.
            if (Singleton<DaNaoLongGongModel>.Instance.BossRemainHP <= 0)
            {
                IsEnterGameShowBeiLv = true;
                Singleton<DaNaoLongGongNet>.Instance.Send_DaNaoLongGongGameFinishReqId();
            }
        }

        private void OnResetGame(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            mResetTipPanel.SetActive(true);
        }

        private void OnCancelResetGame(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            mResetTipPanel.SetActive(false);
        }
        private void OnConfirmResetGame(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            // Only sends the request; closing the tip and greying the button happen elsewhere, for
            // example through ResGameSuccess.
            Singleton<DaNaoLongGongNet>.Instance.Send_DaNaoLongGongResetGameReq_ID();
        }
        /// <summary>
        /// Waits one second for the panel to open, then slides every row item from its off-screen
        /// spawn to its slot, 0.05 s apart and 0.4 s each.
        /// </summary>
        IEnumerator EnterGameIconListMove()
        {
            yield return new WaitForSeconds(1f);
            float delay = 0.05f;
            float duration = 0.4f;
            StartCoroutine(ItemAimMove(0, delay, duration));
        }

        /// <summary>
        /// Redraws the currency icon, player name, boss HP bar and round bar from the model. For
        /// example, 600 remaining HP of 1000 shows "600/1000" and fills 0.6 of the bar; round 3 of
        /// 10 fills 0.3.
        /// </summary>
        public void RefreshUI()
        {
            if (SmallGameController.smallGameType == SmallGameType.DaNaoLongGong)
            {
                mGoldIcon.SetActive(true);
                mBingJingIcon.SetActive(false);
            }
            else
            {
                mGoldIcon.SetActive(false);
                mBingJingIcon.SetActive(true);
            }
            
            TextAddFunc.SetText(UserNameUILabel, UserInfoModel.Instance.UserInfo.Nick);
            TextAddFunc.SetText(BossHPUILabel, Singleton<DaNaoLongGongModel>.Instance.BossRemainHP + "/" + Singleton<DaNaoLongGongController>.Instance.GetBossMaxHP());
            // The multiplication by 1f forces float division; without it the integer ratio would
            // truncate to 0 until HP equals max.
            BossHPFillAmount.fillAmount = (Singleton<DaNaoLongGongModel>.Instance.BossRemainHP * 1f) / Singleton<DaNaoLongGongController>.Instance.GetBossMaxHP();
            TextAddFunc.SetText(RoundNumUILabel, Singleton<DaNaoLongGongModel>.Instance.RoundID + "/" + Singleton<DaNaoLongGongController>.Instance.GetMaxRound());
            RoundFillAmount.fillAmount = (Singleton<DaNaoLongGongModel>.Instance.RoundID * 1f) / Singleton<DaNaoLongGongController>.Instance.GetMaxRound();
        }
        /// <summary>
        /// Subtracts the bet 0.32 s after the round starts so the deduction shows while the row is
        /// animating. It sets the label directly rather than tweening it.
        /// </summary>
        IEnumerator DeductGold()
        {
            yield return new WaitForSeconds(0.32f);
            curUserGold -= Singleton<DaNaoLongGongModel>.Instance.UserBetNum;
            TextAddFunc.SetText(mGoldNum.GetComponent<UILabel>(), curUserGold.ToString());
            if (Game.GetOne().isPlayingDaNaoLongGong())
            {
                UserInfoModel.Instance.UserInfo.Money1 = curUserGold;
            }
        }
        /// <summary>
        /// Spawn order: after 0.8 s the three heroes appear one by one, then 0.3 s later the boss
        /// effect starts. The buttons are enabled as soon as the boss effect begins, without
        /// waiting for the boss to appear.
        /// </summary>
        IEnumerator GameRoleBorn()
        {
            yield return new WaitForSeconds(0.8f);
            StartCoroutine(PlayerRoleBorn());
            yield return new WaitForSeconds(GetPlayerRoleBornTime());
            yield return new WaitForSeconds(0.3f);
            StartCoroutine(BossRoleBorn());
            if (!IsEnterGameShowBeiLv)
            {
                EnableStartBtn();
                EnableAutoBtn();
                EnableResetBtn();
            }
            // The bet multiple can only be changed before the first round of a game.
            if (Singleton<DaNaoLongGongModel>.Instance.RoundID == 0)
            {
                EnableSetBet();
            }
            
            yield return null;
        }

        //死亡时的时间，返回英雄出现时间
        public float GetPlayerRoleBornTime()
        {
            // Mirrors the waits in PlayerRoleBorn: each hero's born-effect time plus 0.1 s. For
            // example, born times of 1.2 s each give 3 * 1.2 + 0.3 = 3.9 s.
            float time = NeZhaFxBornTime + 0.1f + DaShengFxBornTime + 0.1f + LiJingFxBornTime + 0.1f;
            return time;
        }

        /// <summary>
        /// Heroes appear in a fixed order (NeZha, DaSheng, LiJing). Each one's model is activated
        /// only after its born effect has run for its computed time.
        /// </summary>
        IEnumerator PlayerRoleBorn()
        {
            DaNaoLongGong_SoundList.PlayDelivery();
            PlayFx_NeZhaBorn();
            yield return new WaitForSeconds(NeZhaFxBornTime);
            NeZhaAnimation.gameObject.SetActive(true);
            NeZhaAnimation.Play("normal");
            yield return new WaitForSeconds(0.1f);
            DaNaoLongGong_SoundList.PlayDelivery();
            PlayFx_DaShengBorn();
            yield return new WaitForSeconds(DaShengFxBornTime);
            DaShengAnimation.gameObject.SetActive(true);
            DaShengAnimation.Play("normal");
            yield return new WaitForSeconds(0.1f);
            DaNaoLongGong_SoundList.PlayDelivery();
            PlayFx_LiJingBorn();
            yield return new WaitForSeconds(LiJingFxBornTime);
            LiJingAnimation.gameObject.SetActive(true);
            LiJingAnimation.Play("normal");
        }

        //死亡时的时间，返回Boss出现时间
        public float GetBossRoleBornTime()
        {
            float time = BossFxBornTime;
            return time;
        }

        /// <summary>
        /// The boss model is activated after BossFxBornTime and set to its idle clip "normal".
        /// </summary>
        IEnumerator BossRoleBorn()
        {
            DaNaoLongGong_SoundList.PlayDelivery();
            PlayFx_BossBorn();
            yield return new WaitForSeconds(BossFxBornTime);
            BossAnimation.gameObject.SetActive(true);
            BossAnimation.Play("normal");
        }

        public void OnStartGame(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            // While auto play is on, the start button acts as a cancel-auto button, and both
            // button sprites are refreshed.
            if (Singleton<DaNaoLongGongModel>.Instance.IsAutoState)
            {
                Singleton<DaNaoLongGongModel>.Instance.IsAutoState = false;
                SetStartGameBtnSprite();
                SetAutoGameBtnSprite();
            }
            else
            {
                // A round needs at least the current bet in balance; otherwise a top-up prompt
                // appears and nothing starts.
                if (curUserGold < Singleton<DaNaoLongGongModel>.Instance.UserBetNum)
                {
                    ChongZhiTiShi();
                    return;
                }

                // IsRounding is set only long enough for SetStartGameBtnSprite to pick the greyed
                // sprite and disable the collider. It is cleared again before StartGame.
                Singleton<DaNaoLongGongModel>.Instance.IsRounding = true;
                SetStartGameBtnSprite();
                Singleton<DaNaoLongGongModel>.Instance.IsRounding = false;
                Singleton<DaNaoLongGongController>.Instance.StartGame();
            }
        }
        public void OnAuto(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            // Turning auto off does not stop a round already running; it only changes sprites and
            // the model flag.
            if (Singleton<DaNaoLongGongModel>.Instance.IsAutoState)
            {
                Singleton<DaNaoLongGongModel>.Instance.IsAutoState = false;
                SetAutoGameBtnSprite();
                SetStartGameBtnSprite();
            }
            else
            {
                // The balance check is skipped while a round is running, because the next auto
                // round is checked again when it would start (see WaitCountDownContinue).
                if (curUserGold< Singleton<DaNaoLongGongModel>.Instance.UserBetNum && !Singleton<DaNaoLongGongModel>.Instance.IsRounding)
                {
                    ChongZhiTiShi();
                    return;
                }

                Singleton<DaNaoLongGongModel>.Instance.IsAutoState = true;
                SetAutoGameBtnSprite();
                SetStartGameBtnSprite();
                // The first auto round starts only if nothing is running and no countdown is
                // pending; otherwise the running flow picks up IsAutoState later.
                if (!Singleton<DaNaoLongGongModel>.Instance.IsRounding && !isInCountDownTime)
                {
                    Singleton<DaNaoLongGongController>.Instance.StartGame();
                }
            }
        }

        public void EnableStartBtn()
        {
            UISprite sprite = BtnStartGame.GetComponent<UISprite>();
            // The auto state keeps its own start-button sprite, so only the idle sprite is set
            // here; the collider is enabled either way.
            if (!Singleton<DaNaoLongGongModel>.Instance.IsAutoState)
            {
                sprite.spriteName = "btn_Start";
            }
            sprite.GetComponent<BoxCollider>().enabled = true;
        }

        /// <summary>
        /// 在游戏开始时，停止游戏前 使用
        /// </summary>
        public void DisableStartBtn()
        {
            // Mirrors EnableStartBtn: the collider is always disabled, but the sprite stays as it
            // is while auto play is on.
            UISprite sprite = BtnStartGame.GetComponent<UISprite>();
            sprite.GetComponent<BoxCollider>().enabled = false;
            if (!Singleton<DaNaoLongGongModel>.Instance.IsAutoState)
            {
                sprite.spriteName = "btn_StartHui";
            }
        }

        /// <summary>
        /// 停止游戏时使用
        /// </summary>
        public void SetStartGameBtnSprite()
        {
            // Precedence is auto, then rounding, then idle. Only the rounding state leaves the
            // button unclickable.
            UISprite sprite = BtnStartGame.GetComponent<UISprite>();
            sprite.GetComponent<BoxCollider>().enabled = true;
            if (Singleton<DaNaoLongGongModel>.Instance.IsAutoState)
            {
                sprite.spriteName = "btn_quxiaozd";
            }
            else if (Singleton<DaNaoLongGongModel>.Instance.IsRounding)
            {
                sprite.spriteName = "btn_StartHui";
                sprite.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                sprite.spriteName = "btn_Start";
            }
        }

        public void EnableAutoBtn()
        {
            BtnAuto.GetComponent<BoxCollider>().enabled = true;
        }

        public void DisableAutoBtn()
        {
            BtnAuto.GetComponent<BoxCollider>().enabled = false;
        }

        public void EnableResetBtn()
        {
            // Reset is offered only once at least one round has been played; at round 0 this call
            // leaves the button as it was.
            if (Singleton<DaNaoLongGongModel>.Instance.RoundID >= 1)
            {
                BtnResetGame.GetComponent<UISprite_shader>().SetEnabled(true);
                BtnResetGame.transform.Find("textBg").GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            }
        }

        public void DisableResetBtn()
        {
            BtnResetGame.GetComponent<UISprite_shader>().SetEnabled(false);
            // Disabling also darkens the button's text background to black, while enabling
            // restores white.
            BtnResetGame.transform.Find("textBg").GetComponent<UISprite>().color = new Color(0, 0, 0, 1);
        }

        /// <summary>
        /// After a successful reset the game is back to its first round, so reset is greyed and the
        /// bet can be chosen again.
        /// </summary>
        public void ResGameSuccess()
        {
            DisableResetBtn();
            EnableSetBet();
        }
        public void EnableSetBet()
        {
            BtnBetNum.GetComponent<BoxCollider>().enabled = true;
            CurrentBetMultiple.transform.parent.GetComponent<UISprite_shader>().SetNormal();
        }

        public void DisableSetBet()
        {
            BtnBetNum.GetComponent<BoxCollider>().enabled = false;
            CurrentBetMultiple.transform.parent.GetComponent<UISprite_shader>().SetGray();
        }
        /// <summary>
        /// Picks the auto button's sprite and toggles its "zidong_effect" child to match
        /// IsAutoState.
        /// </summary>
        public void SetAutoGameBtnSprite()
        {
            UISprite sprite = BtnAuto.GetComponent<UISprite>();
            GameObject zidong_effect = BtnAuto.transform.Find("zidong_effect").gameObject;
            if (Singleton<DaNaoLongGongModel>.Instance.IsAutoState)
            {
                sprite.spriteName = "btn_guajizhong1";
                zidong_effect.SetActive(true);
            }
            else
            {
                sprite.spriteName = "btn_guajizhong";
                zidong_effect.SetActive(false);
            }
        }

        /// <summary>
        /// currentAni当前播放的动作 CurrentAnimationName名字
        /// </summary>
        /// <param name="currentAni"></param>
        /// <param name="CurrentAnimationName"></param>
        /// <returns></returns>
        IEnumerator BackToIdelState(Animation currentAni,string CurrentAnimationName)
        {
            // Waits one frame after Play. If the clip has already stopped, nothing is scheduled;
            // otherwise the return to idle is timed to the clip's full length counted from that
            // frame.
            while (true)
            {
                yield return 0;
                if (!currentAni.IsPlaying(CurrentAnimationName)) break;
                if (currentAni.IsPlaying(CurrentAnimationName))
                {
                    float preTime = currentAni[CurrentAnimationName].length;
                    StartCoroutine(DelyToEndCurAni(currentAni, CurrentAnimationName, preTime));
                    break;
                }
            }
        }

        IEnumerator DelyToEndCurAni(Animation currentAni, string CurrentAnimationName, float delayTime)
        {
            // Only the boss "suffer" clip can start the gold payout. The flag is cleared first, so
            // only one suffer ending per round triggers AddGlod.
            yield return new WaitForSeconds(delayTime);
            currentAni.Play("normal");
            //只有当前动作为suffer扣血动作才需要增加金币奖励
            if (CurrentAnimationName == "suffer" && isNeedJiSuan)
            {
                isNeedJiSuan = false;
                StartCoroutine(AddGlod());
            }
        }

        IEnumerator DelayProc_BossUnderAttack(int SkillID, float DelayTime, bool isLastAttack)
        {
            yield return new WaitForSeconds(DelayTime);
            // Damage is applied to the model's HP as it stands when this delayed step runs, so
            // overlapping attacks each subtract in the order their delays end. For example, 100 HP
            // hit for 30 leaves 70, and 20 HP hit for 30 clamps to 0.
            int BossLastHP = Singleton<DaNaoLongGongModel>.Instance.BossRemainHP;
            int currentAttackDamage = Singleton<DaNaoLongGongController>.Instance.GetDecBossHP(SkillID);
            BossLastHP -= currentAttackDamage;

            // Even skill IDs are the big skills (AddSkillItem marks them with the ring), and only
            // those shake the background.
            if ((SkillID)%2 == 0)
            {
                ShakeBg();
            }
            SetHUD(currentAttackDamage, false);
            PlayAnimation_BossSuffer();

            // Only the final attack of a round arms the payout and the death animation. Earlier
            // attacks that reach zero just clamp HP.
            if (BossLastHP <= 0)
            {
                BossLastHP = 0;
                if (isLastAttack){
                    isCanPlayAnimation_BossDead = true;
                    isNeedJiSuan = true;
                }
            }
            else
            {
                if (isLastAttack)
                {
                    isNeedJiSuan = true;
                }
            }
            Singleton<DaNaoLongGongModel>.Instance.BossRemainHP = BossLastHP;
            // Refreshes through the controller's panel reference rather than this instance.
            Singleton<DaNaoLongGongController>.Instance.DaNaoLongGongMainPanelInstance.RefreshUI();
        }

        /// <summary>
        /// 英雄技能 特效
        /// </summary>
        public void PlayFx_DaShengSkill1()
        {
            // Each effect method stops then plays its particle system, so a repeated call restarts
            // the effect from the beginning.
            DaShengFx1.Stop();
            DaShengFx1.Play();
        }
        public void PlayFx_DaShengSkill2()
        {
            DaShengFx2.Stop();
            DaShengFx2.Play();
        }
        public void PlayFx_DaShengBorn()
        {
            DaShengFxBorn.Stop();
            DaShengFxBorn.Play();
        }

        public void PlayFx_LiJingSkill1()
        {
            LiJingFx1.Stop();
            LiJingFx1.Play();
        }
        public void PlayFx_LiJingSkill2()
        {
            LiJingFx2.Stop();
            LiJingFx2.Play();
        }
        public void PlayFx_LiJingBorn()
        {
            LiJingFxBorn.Stop();
            LiJingFxBorn.Play();
        }

        public void PlayFx_NeZhaSkill1()
        {
            NeZhaFx1.Stop();
            NeZhaFx1.Play();
        }
        public void PlayFx_NeZhaSkill2()
        {
            // The "glow" child is switched off and on again so that it is re-enabled along with
            // the particle restart.
            GameObject fx = NeZhaFx2.transform.Find("glow").gameObject;
            fx.SetActive(false);
            fx.SetActive(true);
            
            NeZhaFx2.Stop();
            NeZhaFx2.Play();
        }
        public void PlayFx_NeZhaBorn()
        {
            NeZhaFxBorn.Stop();
            NeZhaFxBorn.Play();
        }

        public void PlayFx_BossKill()
        {
            BossFxAttack.Stop();
            BossFxAttack.Play();

            // The "huoqiu" child is toggled off and on after the restart, in the same way as
            // NeZha's glow.
            GameObject fx = BossFxAttack.transform.Find("huoqiu").gameObject;
            fx.SetActive(false);
            fx.SetActive(true);
        }
        public void PlayFx_BossBorn()
        {
            BossFxBorn.Stop();
            BossFxBorn.Play();
        }

        /// <summary>
        /// 英雄技能攻击动画，Boss在受攻击后受伤动画
        /// </summary>
        /// <param name="SkillID"></param>
        /// <param name="isLastAttack"></param>
        public void PlayAnimation_DaShengSkill1(int SkillID, bool isLastAttack)
        {
            // Each hero attack follows the same pattern: sound, attack clip, effect, boss damage
            // after that effect's computed delay, then a return to idle once the clip ends.
            DaNaoLongGong_SoundList.PlayDasheng_attack_1();
            string CurrentAnimationName = "attacked1";
            DaShengAnimation.Play(CurrentAnimationName);
            PlayFx_DaShengSkill1();
            StartCoroutine(DelayProc_BossUnderAttack(SkillID, DaShengFx1Time, isLastAttack));
            StartCoroutine(BackToIdelState(DaShengAnimation, CurrentAnimationName));
        }
        public void PlayAnimation_DaShengSkill2(int SkillID, bool isLastAttack)
        {
            DaNaoLongGong_SoundList.PlayDasheng_attack_2();
            string CurrentAnimationName = "attacked2";
            DaShengAnimation.Play(CurrentAnimationName);
            PlayFx_DaShengSkill2();
            StartCoroutine(DelayProc_BossUnderAttack(SkillID, DaShengFx2Time, isLastAttack));
            StartCoroutine(BackToIdelState(DaShengAnimation, CurrentAnimationName));
        }
        public void PlayAnimation_DaShengDead()
        {
            DaShengAnimation.Play("dying");
        }

        public void PlayAnimation_LiJingSkill1(int SkillID, bool isLastAttack)
        {
            DaNaoLongGong_SoundList.PlayLijing_attack_1();
            string CurrentAnimationName = "attacked1";
            LiJingAnimation.Play(CurrentAnimationName);
            PlayFx_LiJingSkill1();
            StartCoroutine(DelayProc_BossUnderAttack(SkillID, LiJingFx1Time, isLastAttack));
            StartCoroutine(BackToIdelState(LiJingAnimation, CurrentAnimationName));
        }
        public void PlayAnimation_LiJingSkill2(int SkillID, bool isLastAttack)
        {
            DaNaoLongGong_SoundList.PlayLijing_attack_2();
            string CurrentAnimationName = "attacked2";
            LiJingAnimation.Play(CurrentAnimationName);
            PlayFx_LiJingSkill2();
            StartCoroutine(DelayProc_BossUnderAttack(SkillID, LiJingFx2Time, isLastAttack));
            StartCoroutine(BackToIdelState(LiJingAnimation, CurrentAnimationName));
        }

        public void PlayAnimation_LiJingDead()
        {
            LiJingAnimation.Play("dying");
        }

        public void PlayAnimation_NeZhaSkill1(int SkillID, bool isLastAttack)
        {
            DaNaoLongGong_SoundList.PlayNezha_attack_1();
            string CurrentAnimationName = "attacked1";
            NeZhaAnimation.Play(CurrentAnimationName);
            PlayFx_NeZhaSkill1();
            StartCoroutine(DelayProc_BossUnderAttack(SkillID, NeZhaFx1Time, isLastAttack));
            StartCoroutine(BackToIdelState(NeZhaAnimation, CurrentAnimationName));
        }

        public void PlayAnimation_NeZhaSkill2(int SkillID, bool isLastAttack)
        {
            DaNaoLongGong_SoundList.PlayNezha_attack_2();
            string CurrentAnimationName = "attacked2";
            NeZhaAnimation.Play(CurrentAnimationName);
            PlayFx_NeZhaSkill2();
            StartCoroutine(DelayProc_BossUnderAttack(SkillID, NeZhaFx2Time, isLastAttack));
            StartCoroutine(BackToIdelState(NeZhaAnimation, CurrentAnimationName));
        }

        public void PlayAnimation_NeZhaDead()
        {
            NeZhaAnimation.Play("dying");
        }

        public void PlayAnimation_BossSuffer()
        {
            string CurrentAnimationName = "suffer";
            BossAnimation.Play(CurrentAnimationName);
            StartCoroutine(BackToIdelState(BossAnimation, CurrentAnimationName));
        }

        /// <summary>
        /// Boss counterattack: after BossFxAttackTime all three heroes play "dying", and one second
        /// later they are hidden and the round is ended through the controller with the (true,
        /// false) arguments.
        /// </summary>
        IEnumerator PlayAnimation_BossAttack()
        {
            string CurrentAnimationName = "attacked1";
            DaNaoLongGong_SoundList.PlayBoss_attack();
            BossAnimation.Play(CurrentAnimationName);
            PlayFx_BossKill();
            StartCoroutine(BackToIdelState(BossAnimation, CurrentAnimationName));
            yield return new WaitForSeconds(BossFxAttackTime);
            PlayAnimation_NeZhaDead();
            PlayAnimation_LiJingDead();
            PlayAnimation_DaShengDead();

            yield return new WaitForSeconds(1f);
            NeZhaAnimation.gameObject.SetActive(false);
            DaShengAnimation.gameObject.SetActive(false);
            LiJingAnimation.gameObject.SetActive(false);
            Singleton<DaNaoLongGongController>.Instance.ProcCurrentRoundEnd(true, false);
        }

        /// <summary>
        /// Plays the death clip, sends the game-finish request after 1.5 s, and hides the boss 0.5
        /// s later.
        /// </summary>
        public IEnumerator PlayAnimation_BossDead()
        {
            DaNaoLongGong_SoundList.PlayBoss_dead();
            BossAnimation.Play("dying");
            yield return new WaitForSeconds(1.5f);

            Singleton<DaNaoLongGongNet>.Instance.Send_DaNaoLongGongGameFinishReqId();
            yield return new WaitForSeconds(0.5f);
            BossAnimation.transform.gameObject.SetActive(false);
        }

        public void PlayAttackAnimation(int SkillID, bool isLastAttack)
        {
            // Skill IDs map in pairs to heroes: 1–2 NeZha, 3–4 DaSheng, 5–6 LiJing, with odd IDs
            // using the first skill and even IDs the second. Any other ID plays nothing and
            // applies no damage, so it never arms the end-of-round flags.
            switch (SkillID)
            {
                case 1:
                    PlayAnimation_NeZhaSkill1(SkillID, isLastAttack);
                    break;
                case 2:
                    PlayAnimation_NeZhaSkill2(SkillID, isLastAttack);
                    break;
                case 3:
                    PlayAnimation_DaShengSkill1(SkillID, isLastAttack);
                    break;
                case 4:
                    PlayAnimation_DaShengSkill2(SkillID, isLastAttack);
                    break;
                case 5:
                    PlayAnimation_LiJingSkill1(SkillID, isLastAttack);
                    break;
                case 6:
                    PlayAnimation_LiJingSkill2(SkillID, isLastAttack);
                    break;
                default:
                    break;
            }
        }

        public void ClearAllCloneGameObject()
        {
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                // Destroys every item in the row and empties the list, leaving the row with no
                // items before a refill.
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();
        }

        /// <summary>
        /// 增加技能item
        /// </summary>
        /// <param name="addNums"></param>
        public void AddSkillItem(int addNums, int SourceSkillListStartIndex, Google.Protobuf.Collections.RepeatedField<int> SkillList)
        {
            // Each new item is appended to the end of the row and parked at x = -2000, so an
            // ItemAimMove call is needed to slide it into its slot. The source list must hold
            // entries up to SourceSkillListStartIndex + addNums - 1.
            for (int i = 0; i < addNums; i++)
            {
                GameObject newItem = (GameObject)Instantiate(SkillItemPrefab);
                newItem.transform.SetParent(SkillItemPrefab.transform.parent);
                newItem.transform.localPosition = new Vector3(-2000f,0);
                newItem.transform.localScale = Vector3.one;
                newItem.transform.localEulerAngles = Vector3.zero;
                int skillID = SkillList[SourceSkillListStartIndex + i];
                bool isBigSkill = skillID % 2 == 0;

                newItem.transform.Find("Icon").GetComponent<UISprite>().spriteName = "skill_" + skillID;
                newItem.transform.Find("quan").gameObject.SetActive(isBigSkill);
                // Unknown skill IDs keep the default DaSheng colouring.
                HeroicSkills currentSkill = HeroicSkills.dasheng;
                switch (skillID)
                {
                    case 1:
                    case 2:
                        currentSkill = HeroicSkills.nezha;
                        break;
                    case 3:
                    case 4:
                        currentSkill = HeroicSkills.dasheng;
                        break;
                    case 5:
                    case 6:
                        currentSkill = HeroicSkills.lijing;
                        break;
                    default:
                        break;
                }
                newItem.transform.Find("Xiaochu_effect").GetComponent<KillsEffectColor>().SetKillBombColor(currentSkill);
                newItem.transform.Find("Xiaochu_effect").GetComponent<KillsEffectColor>().ChooseHeroColor(currentSkill, isBigSkill);
                // Removal effects start hidden; StartReMoveAni switches on the bomb, flash and
                // special children when the item is removed.
                newItem.transform.Find("Xiaochu_effect/bomb").gameObject.SetActive(false);
                newItem.transform.Find("Xiaochu_effect/flash").gameObject.SetActive(false);
                newItem.transform.Find("Xiaochu_effect/bomb/special").gameObject.SetActive(false);
                newItem.SetActive(true);
                cloneGameObject.Add(newItem);
            }

            // The template stays hidden; clones are activated one by one above, so they show
            // regardless of the template's state.
            SkillItemPrefab.SetActive(false);
        }

        /// <summary>
        /// Starts a round on screen: the row is rebuilt from the first eight entries of the round's
        /// skill list, the bet is deducted, the bars are redrawn, and the removal sequence plays.
        /// </summary>
        public void ProcStartGameBack()
        {
            ClearAllCloneGameObject();
            AddSkillItem(8, 0, Singleton<DaNaoLongGongModel>.Instance.CurrentGameRoundSkillList);

            StopCoroutine("StartReMoveAni");
            StartCoroutine(DeductGold());
            RefreshUI();
            StartCoroutine(StartReMoveAni());
        }

        IEnumerator PlayNormalCrush(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            DaNaoLongGong_SoundList.PlayCrush_normal();
        }
        IEnumerator PlaySpecialCrush(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            DaNaoLongGong_SoundList.PlayCrush_special();
        }

        /// <summary>
        /// Walks downward from startIndex to lastIndex inclusive, hiding the big-skill ring on each
        /// item in that range.
        /// </summary>
        IEnumerator HideBigSkillQuanTX(float waitTime, int startIndex, int lastIndex)
        {
            yield return new WaitForSeconds(waitTime);
            for (int i = startIndex; i >= lastIndex; i--)
            {
                GameObject cloneItem = cloneGameObject[i];
                cloneItem.transform.Find("quan").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// After the wait, clears the ring and lightning flash on the range and disables every
        /// lightning sound gathered while the flashes were played.
        /// </summary>
        IEnumerator HideLightningTX(float waitTime, int startIndex, int lastIndex, List<AudioSource> lightingAudioList)
        {
            yield return new WaitForSeconds(waitTime);
            for (int i = startIndex; i >= lastIndex; i--)
            {
                GameObject cloneItem = cloneGameObject[i];
                cloneItem.transform.Find("quan").gameObject.SetActive(false);
                cloneItem.transform.Find("Xiaochu_effect/flash").gameObject.SetActive(false);
            }
            for (int i = 0; i < lightingAudioList.Count; i++)
            {
                if (null != lightingAudioList[i])
                {
                    lightingAudioList[i].enabled = false;
                }
            }
            lightingAudioList.Clear();
            lightingAudioList = null;

            yield return null;
        }
        
        /// <summary>
        /// Final-round loss: a 1 s fire effect, then round and boss HP are reset in the model
        /// before the boss attacks the heroes.
        /// </summary>
        IEnumerator BossReadyToKillOur()
        {
            yield return new WaitForSeconds(0.2f);
            HuoYanFX.SetActive(true);
            yield return new WaitForSeconds(1f);
            HuoYanFX.SetActive(false);

            Singleton<DaNaoLongGongModel>.Instance.RoundID = 0;
            Singleton<DaNaoLongGongModel>.Instance.BossRemainHP = Singleton<DaNaoLongGongController>.Instance.GetBossMaxHP();
            RefreshUI();

            StartCoroutine(PlayAnimation_BossAttack());

            yield return null;
        }

        IEnumerator StartReMoveAni()
        {
            float delay = 0.05f;
            float duration = 0.4f;
            StartCoroutine(ItemAimMove(0, delay, duration));
            // Waits until the last item of the first slide has arrived. For example, eight items
            // give 0.05 * 7 + 0.4 = 0.75 s.
            float StartRemoveWaitTime = delay * (cloneGameObject.Count - 1) + duration;
            yield return new WaitForSeconds(StartRemoveWaitTime);
            
            List<RemoveInfo> tempList = Singleton<DaNaoLongGongModel>.Instance.RemoveInfoList;
            // A round with no removals ends without attacks: at the final round the boss attacks,
            // otherwise the round ends after 0.4 s. The loop below then does nothing.
            if (tempList.Count <= 0)
            {
                if (Singleton<DaNaoLongGongModel>.Instance.RoundID == Singleton<DaNaoLongGongController>.Instance.GetMaxRound()) {
                    StartCoroutine(BossReadyToKillOur());
                }
                else
                {
                    yield return new WaitForSeconds(0.4f);
                    Singleton<DaNaoLongGongController>.Instance.ProcCurrentRoundEnd(false, false);
                }
                
                yield return null;
            }
            for (int i = 0; i < tempList.Count; i++)
            {
                int SkillGridStartIndex = tempList[i].SkillGridStartIndex;
                int SkillID = tempList[i].SkillID;
                int Num = tempList[i].Num;
                int SourceSkillListStartIndex = tempList[i].SourceSkillListStartIndex;

                yield return new WaitForSeconds(0.5f);
                float DestroyWaitTime = 0;
                float boomTime1 = 0.98f;
                float boomTime2 = 0.3f;
                float lightningTime = 0.2f;
                float lightningWaitHideTime = 0.62f;
                // Earnings for removal i are read from CurrentRoundEarnMoneyList at the same
                // index, so that list must be at least as long as RemoveInfoList. A group that
                // earns more than the bet gets the lightning sequence.
                if (Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoneyList[i] > Singleton<DaNaoLongGongModel>.Instance.UserBetNum)
                {
                    List<AudioSource> lightingAudioList = new List<AudioSource>();
                    // Lightning runs from the rightmost item of the group back to the first, 0.2 s
                    // per item.
                    for (int j = SkillGridStartIndex + Num - 1; j >= SkillGridStartIndex; j--)
                    {
                        GameObject cloneItem = cloneGameObject[j];
                        cloneItem.transform.Find("Xiaochu_effect/flash").gameObject.SetActive(true);
                        if (null != DaNaoLongGong_SoundList.PlayCrush_lightning())
                        {
                            lightingAudioList.Add(DaNaoLongGong_SoundList.PlayCrush_lightning());
                        }
                        yield return new WaitForSeconds(lightningTime);
                    }
                    StartCoroutine(HideLightningTX(lightningWaitHideTime, SkillGridStartIndex + Num - 1, SkillGridStartIndex, lightingAudioList));
                    for (int j = SkillGridStartIndex + Num - 1; j >= SkillGridStartIndex ; j--)
                    {
                        GameObject cloneItem = cloneGameObject[j];
                        cloneItem.GetComponent<Animator>().enabled = true;
                        cloneItem.transform.Find("Xiaochu_effect/bomb").gameObject.SetActive(true);
                        if (SkillID % 2 == 0)
                        {
                            cloneItem.transform.Find("Xiaochu_effect/bomb/special").gameObject.SetActive(true);
                        }
                    }
                    if (SkillID % 2 == 0)
                    {
                        StartCoroutine(PlaySpecialCrush(0.6f));
                    }
                    else
                    {
                        StartCoroutine(PlayNormalCrush(0.6f));
                    }
                    // For example, with Num = 3 the explosion is held 0.2 * 3 + 0.3 = 0.9 s before
                    // the payout and attack.
                    DestroyWaitTime = lightningTime * Num + boomTime2;
                }
                else
                {
                    for (int j = 0; j < Num; j++)
                    {
                        GameObject cloneItem = cloneGameObject[SkillGridStartIndex + j];
                        cloneItem.GetComponent<Animator>().enabled = true;
                        cloneItem.transform.Find("Xiaochu_effect/bomb").gameObject.SetActive(true);
                        if (SkillID % 2 == 0)
                        {
                            cloneItem.transform.Find("Xiaochu_effect/bomb/special").gameObject.SetActive(true);
                        }
                    }
                    StartCoroutine(HideBigSkillQuanTX(0.6f, SkillGridStartIndex + Num - 1, SkillGridStartIndex));
                    if (SkillID % 2 == 0)
                    {
                        StartCoroutine(PlaySpecialCrush(0.6f));
                    }
                    else
                    {
                        StartCoroutine(PlayNormalCrush(0.6f));
                    }
                    // Ordinary removals explode all at once and wait a fixed 0.98 s.
                    DestroyWaitTime = boomTime1;
                }
                yield return new WaitForSeconds(DestroyWaitTime);
                SetHUD(Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoneyList[i]);
                //技能往容器移动
                Transform sourceTransform = GetCurrentRemoveSkillTransform(SkillID, Num, SkillGridStartIndex);

                StartCoroutine(Singleton<DaNaoLongGongController>.Instance.MoveSkillToTarget(sourceTransform, targetMid, target, speed, RewardItemListParent));
                //英雄播放技能攻击
                bool isLastAttack = (i + 1 == tempList.Count);
                PlayAttackAnimation(SkillID, isLastAttack);
                
                //移除技能item
                for (int j = 0; j < Num; j++)
                {
                    Destroy(cloneGameObject[SkillGridStartIndex]);
                    cloneGameObject.Remove(cloneGameObject[SkillGridStartIndex]);
                }
                float delayMid = 0.05f;
                float durationMid = 0.15f;
                // Slides the items that were to the right of the group left into the freed slots.
                StartCoroutine(ItemAimMove(SkillGridStartIndex, delayMid,durationMid));
                // When the group did not end at the last slot, the code waits for the left shift
                // to finish. For example, start 2, Num 3, five items left: 0.05 * 3 + 0.05 + 0.1 =
                // 0.3 s.
                if ((SkillGridStartIndex + Num) < 8)
                {
                    float waitTime = delayMid * (cloneGameObject.Count - SkillGridStartIndex) + delayMid + 0.1f;
                    yield return new WaitForSeconds(waitTime);
                }
                
                //增加技能item
                AddSkillItem(Num, SourceSkillListStartIndex + 8 - Num - SkillGridStartIndex, Singleton<DaNaoLongGongModel>.Instance.CurrentGameRoundSkillList);
                // The refill items are appended at indices 8 - Num to 7, so they slide in from
                // off-screen into the last slots.
                StartCoroutine(ItemAimMove(8 - Num, delay, duration));
            }
            yield return null;
        }
        
        /// <summary>
        /// Money numbers are shown with "+" on the money HUD; damage numbers are shown with "-" and
        /// alternate between the left and right blood HUDs.
        /// </summary>
        private void SetHUD(long num, bool isMoneyHud = true)
        {
            HUDText AimHUDText;
            string headStr = "-";
            if (isMoneyHud)
            {
                AimHUDText = mHUDMoney;
                headStr = "+";
            }
            else
            {
                if (isEven)
                {

                    isEven = false;
                    AimHUDText = mHuDBloodRight;
                }
                else
                {
                    isEven = true;
                    AimHUDText = mHuDBloodLeft;
                }
            }
            AimHUDText.Add(headStr + num, ColorUtil.GetColorByString("FFFFFFFF"), 0.5f);
        }

        public void ShakeBg()
        {
            // Shaking happens only when the shake setting is on. The DOTween shake lasts 1.5 s,
            // and a delayed task then restores the background's rest position.
            if (SetPanel.GetShakeSwith())
            {
                Bg.transform.DOShakePosition(1.5f, new Vector3(15f,15f), 10, 90f, false, true);
                DelayedTask.Instance.AddDelayedTask(delegate () {
                    // The Unity object check skips the reset if the panel was destroyed before the
                    // delay ran.
                    if (this) {
                        Bg.transform.localPosition = new Vector3(0, 0,2000);
                    }
                }, 1.5f);
            }
        }

        public Transform GetCurrentRemoveSkillTransform(int SkillID, int RemoveNum, int SkillGridStartIndex)
        {
            // Centres the reward icon over the removed group. Slots are 157 apart towards negative
            // x, so the group's centre is half of -157 * (Num - 1) from its first item. For
            // example, start at x = -314 with Num 3 gives x = -471, the middle slot, at height
            // 122.
            float moveLength = -157f * (RemoveNum - 1);
            Vector3 oriTransform = cloneGameObject[SkillGridStartIndex].transform.localPosition;
            Vector3 newTransform = new Vector3(oriTransform.x + moveLength *0.5f, 122f, oriTransform.z);
            
            GameObject newItem = (GameObject)Instantiate(RewardItem);
            newItem.transform.SetParent(RewardItem.transform.parent);
            newItem.transform.localPosition = newTransform;
            newItem.transform.localScale = Vector3.one;
            newItem.transform.localEulerAngles = Vector3.zero;

            newItem.transform.Find("Icon").GetComponent<UISprite>().spriteName = "skill_" + SkillID;
            TextAddFunc.SetText(newItem.transform.Find("Label").GetComponent<UILabel>(), "x" + RemoveNum);
            newItem.SetActive(true);

            return newItem.transform;
        }

        /// <summary>
        /// Tweens each item from startIndex onward from where it stands to its slot x = -157 * i,
        /// each one starting delay seconds after the previous one. For example, with delay 0.05 the
        /// fourth item moved begins at 0.15 s. All work is done before the single yield.
        /// </summary>
        IEnumerator ItemAimMove(int startIndex, float delay, float duration)
        {
            float mAimTime = 0;
            for (int i = startIndex; i < cloneGameObject.Count; i++)
            {
                TweenPosition itemTP = cloneGameObject[i].GetComponent<TweenPosition>();
                mAimTime = ((i - startIndex)) * delay;
                itemTP.delay = mAimTime;
                itemTP.duration = duration;
                itemTP.from = itemTP.transform.localPosition;
                itemTP.to = new Vector3(-157f * i, 0, 0);
                itemTP.ResetToBeginning();
                itemTP.PlayForward();
                itemTP.enabled = true;
                // Each call adds a crush-sound callback to the tween's finish list.
                itemTP.AddOnFinished(() => {
                    DaNaoLongGong_SoundList.PlayCrush();
                });
            }
            yield return null;
        }

        void OnChooseButNum(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            // Bets can be changed only when bet options exist, at round 0, and with no round
            // running.
            if (BetItemList.Count <= 0 || Singleton<DaNaoLongGongModel>.Instance.RoundID > 0 || Singleton<DaNaoLongGongModel>.Instance.IsRounding)
            {
                //通知，开始游戏后无法调节下注倍数
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17000018), MessageToast.speed.normal, "FFFFFF");
                return;
            }

            isPlayBet = !isPlayBet;
            if (isPlayBet)
            {
                BtnBetNum.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
            }
            else
            {
                BtnBetNum.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Vertically;
            }
            // The toggle button stays unclickable until the last bet item's tween finishes and
            // OnTPFinish01 re-enables it.
            go.GetComponent<BoxCollider>().enabled = false;
            go.GetComponent<ButtonEx>().enabled = false;
            PlayBetListAnim(isPlayBet);
        }

        void SetBetItemInfo()
        {
            Google.Protobuf.Collections.RepeatedField<long> BetNumList = Singleton<DaNaoLongGongModel>.Instance.BetNumList;
            // With an empty list no bet items are built, and OnChooseButNum will refuse to open
            // the selector.
            if (BetNumList.Count <= 0)
            {
                return;
            }

            // Only a fresh game takes the default bet; a game resumed mid-way keeps the bet
            // already in the model.
            if(Singleton<DaNaoLongGongModel>.Instance.RoundID == 0)
            {
                Singleton<DaNaoLongGongModel>.Instance.UserBetNum = Singleton<DaNaoLongGongController>.Instance.GetUserDefaultBetNum();
            }

            DisableSetBet();

            TextAddFunc.SetText(CurrentBetMultiple.GetComponent<UILabel>(), "X" + Singleton<DaNaoLongGongModel>.Instance.UserBetNum);
            BetItem.SetActive(false);
            for (int i = 0; i < BetNumList.Count; i++)
            {
                GameObject GN = (GameObject)Instantiate(BetItem);
                GN.transform.parent = BetItem.transform.parent;
                GN.transform.localScale = Vector3.one;
                GN.transform.localEulerAngles = Vector3.zero;
                GN.transform.localPosition = Vector3.zero;
                TweenPosition TP = GN.GetComponent<TweenPosition>();
                TP.from = GN.transform.localPosition;
                // Items are stacked 71 units apart; opening tweens each one from the origin up to
                // its place, and closing reverses it.
                TP.to = new Vector3(0, 71 * i, 0);

                TextAddFunc.SetText(GN.transform.Find("BetMultiple").GetComponent<UILabel>(), "X" + BetNumList[i]);
                if (BetNumList[i] == Singleton<DaNaoLongGongModel>.Instance.UserBetNum)
                {
                    GN.transform.Find("BetBg").GetComponent<UISprite_shader>().spriteName = "btn_BeiLv";
                }
                // The bet value is stored on the item's root object; the click handler is on its
                // "BetBg" child, so OnClickBetItem reads the value from the clicked object's
                // parent.
                GameObjectData.Get(GN).SetValue(BetNumList[i]);

                UIEventListener.Get(Global.FindChild(GN.transform, "BetBg")).onClick = OnClickBetItem;
                GN.SetActive(false);
                BetItemList.Add(GN);
            }
        }

        void OnClickBetItem(GameObject btu)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            btu.GetComponent<BoxCollider>().enabled = false;
            // Toggled so OnChooseButNum's open/close state stays in step after a pick closes the
            // list.
            isPlayBet = !isPlayBet;
            Singleton<DaNaoLongGongModel>.Instance.UserBetNum = (long)GameObjectData.Get(btu.transform.parent.gameObject).Data;
            TextAddFunc.SetText(CurrentBetMultiple.GetComponent<UILabel>(), "X" + Singleton<DaNaoLongGongModel>.Instance.UserBetNum);
            PlayBetListAnim(false);
        }

        public void StartGameCloseBetList()
        {
            if (isBetListOpen)
            {
                PlayBetListAnim(false);
            }
        }

        /// <summary>
        /// The finish callback is attached only to the last item's tween. Its old callbacks are
        /// removed first so OnTPFinish01 is the handler registered from here.
        /// </summary>
        void PlayBetListAnim(bool isTrue)
        {
            if (BetItemList.Count <= 0)
            {
                return;
            }
            isPlayTrue = isTrue;
            isBetListOpen = isTrue;
            TweenPosition CtlTP = BetItemList[BetItemList.Count - 1].GetComponent<TweenPosition>();
            for (int i = 0; i < CtlTP.onFinished.Count; i++)
            {
                CtlTP.RemoveOnFinished(CtlTP.onFinished[i]);
            }
            CtlTP.AddOnFinished(OnTPFinish01);
            for (int i = 0; i < BetItemList.Count; i++)
            {
                // The current bet is highlighted, and any option above the current balance is
                // shown disabled.
                if(Singleton<DaNaoLongGongModel>.Instance.UserBetNum == (long)GameObjectData.Get(BetItemList[i]).Data)
                {
                    BetItemList[i].transform.Find("BetBg").GetComponent<UISprite_shader>().spriteName = "btn_BeiLv2";
                    BetItemList[i].transform.Find("BetMultiple").GetComponent<UILabel>().color = ColorUtil.GetColorByString("FFF581");
                }
                else
                {
                    BetItemList[i].transform.Find("BetBg").GetComponent<UISprite_shader>().spriteName = "btn_BeiLv";
                    BetItemList[i].transform.Find("BetMultiple").GetComponent<UILabel>().color = ColorUtil.GetColorByString("D13104");
                }
                if (curUserGold < (long)GameObjectData.Get(BetItemList[i]).Data)
                {
                    BetItemList[i].transform.Find("BetBg").GetComponent<UISprite_shader>().SetEnabled(false);
                }
                else
                {
                    BetItemList[i].transform.Find("BetBg").GetComponent<UISprite_shader>().SetEnabled(true);
                }

                // Closing makes every option unclickable, so a pick cannot land while the list is
                // sliding away.
                if (!isTrue)
                {
                    BetItemList[i].transform.Find("BetBg").GetComponent<BoxCollider>().enabled = false;
                }

                TweenPosition TPNow = BetItemList[i].GetComponent<TweenPosition>();
                if (isTrue)
                {
                    BetItemList[i].SetActive(true);
                    TPNow.PlayForward();
                }
                else
                {
                    BtnBetNum.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Vertically;
                    TPNow.PlayReverse();
                }
            }
        }

        void OnTPFinish01()
        {
            BtnBetNum.GetComponent<BoxCollider>().enabled = true;
            BtnBetNum.GetComponent<ButtonEx>().enabled = true;
            // On a closing animation the items are hidden only after the reverse tween has brought
            // them back.
            if (!isPlayTrue)
            {
                for (int i = 0; i < BetItemList.Count; i++)
                {
                    BetItemList[i].SetActive(false);
                }
            }
        }

        public IEnumerator AddGlod()
        {
            // A round that earned nothing shows no result panel and starts no gold count-up.
            if (Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoney == 0)
            {
                yield break;
            }
            // Result tier by earnings against the bet. For example, with a bet of 100: 80 gives
            // Piaoliang, 300 gives WaWoo, and 500 or more gives TaiBangLe.
            Singleton<DaNaoLongGongController>.Instance.ShowResultPanel(
                Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoney < Singleton<DaNaoLongGongModel>.Instance.UserBetNum ? ResultType.Piaoliang :
                (Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoney >= Singleton<DaNaoLongGongModel>.Instance.UserBetNum && 
                Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoney < Singleton<DaNaoLongGongModel>.Instance.UserBetNum * 5 ? ResultType.WaWoo :
                ResultType.TaiBangLe), Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoney);

            StartCoroutine(ShowJinBiFei());
        }

        public IEnumerator PlayFly_money()
        {
            List<AudioSource> tempList = new List<AudioSource>();
            // Plays up to ten coin sounds 0.1 s apart, then disables the ones it collected.
            for (int i = 0; i < 10; i++)
            {
                if (null != DaNaoLongGong_SoundList.PlayFly_money())
                {
                    tempList.Add(DaNaoLongGong_SoundList.PlayFly_money());
                }
                yield return new WaitForSeconds(0.1f);
            }
            for (int i = 0; i < tempList.Count; i++)
            {
                if (null !=  tempList[i])
                {
                    tempList[i].enabled = false;
                }
            }
            tempList.Clear();
            tempList = null;
        }

        /// <summary>
        /// Disables the given AudioSource after 2.2 s, if it still exists.
        /// </summary>
        public IEnumerator DisableKillBoss(AudioSource audio)
        {
            yield return new WaitForSeconds(2.2f);
            if (null != audio)
            {
                audio.enabled = false;
            }
        }

        public IEnumerator ShowJinBiFei()
        {
            // Starts the coin drop two seconds before the result panel's particles end, then adds
            // the earnings one second later.
            yield return new WaitForSeconds(FxUtil.ParticleSystemLength(mResultPanel) - 2f);
            DiaoLuoJinBi.Show(mGoldIcon);
            yield return new WaitForSeconds(1f);
            StartCoroutine(PlayFly_money());
            SetUserGold(Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoney);
        }

        public void SetUserGold(long num)
        {
            // Counts the label up from the old balance to the new one over 1.4 s.
            long preGold = curUserGold;
            curUserGold += num;
            TweenText TT = mGoldNum.GetComponent<TweenText>();
            TT.ResetToBeginning();//加上该句则重新从开始的值动画，否则从上次的值动画
            TT.from = preGold;
            TT.to = curUserGold;
            TT.duration = 1.4f;
            TT.PlayForward();
            // EndCurrentRound is driven by the count-up tween finishing, once per call, so the next
            // round step waits for the gold display to settle.
            EventDelegate.Add(TT.onFinished, EndCurrentRound, true);
        }
        public void EndCurrentRound()
        {
            // Runs after the payout count-up. A dead boss leads to the entry reset, the death
            // animation, or the controller's (true, true) round end; a living boss leads to the
            // counterattack at the final round, or the controller's (false, false) round end.
            if (Singleton<DaNaoLongGongModel>.Instance.BossRemainHP == 0)
            {
                // Entry with an already-dead boss: the panel resets round and HP locally and only
                // now enables the controls that GameRoleBorn held back.
                if (IsEnterGameShowBeiLv)
                {
                    IsEnterGameShowBeiLv = false;
                    Singleton<DaNaoLongGongModel>.Instance.RoundID = 0;
                    Singleton<DaNaoLongGongModel>.Instance.BossRemainHP = Singleton<DaNaoLongGongController>.Instance.GetBossMaxHP();
                    RefreshUI();
                    EnableStartBtn();
                    EnableAutoBtn();
                    EnableSetBet();
                    return;
                }

                if (isCanPlayAnimation_BossDead)
                {
                    isCanPlayAnimation_BossDead = false;
                    StartCoroutine(PlayAnimation_BossDead());
                }
                else
                {
                    Singleton<DaNaoLongGongController>.Instance.ProcCurrentRoundEnd(true, true);
                }
            }
            else
            {
                if (Singleton<DaNaoLongGongModel>.Instance.RoundID == Singleton<DaNaoLongGongController>.Instance.GetMaxRound())
                {
                    // At the final round with the boss alive, the counterattack plays and the
                    // end-game request is sent.
                    StartCoroutine(BossReadyToKillOur());
                    Singleton<DaNaoLongGongNet>.Instance.Send_DaNaoLongGongEndGameReqId();
                }
                else
                {
                    Singleton<DaNaoLongGongController>.Instance.ProcCurrentRoundEnd(false, false);
                }
            }
        }

        public void SetUserGoldNum(object a)
        {
            // Listener for user info changes, registered in Init. It follows Money1 only in the
            // gold mode and tweens from the shown value to the new one.
            if (Game.GetOne().isPlayingDaNaoLongGong())
            {
                long preGold = curUserGold;
                curUserGold = UserInfoModel.Instance.UserInfo.Money1;
                TweenText TT = mGoldNum.GetComponent<TweenText>();
                TT.ResetToBeginning();
                TT.from = preGold;
                TT.to = curUserGold;
                TT.PlayForward();
            }
        }

        public void SetUserBingJing(long num)
        {
            // An unchanged value is ignored so the label is not re-tweened to the same number.
            if (curUserGold == num)
            {
                return;
            }
            long preGold = curUserGold;
            curUserGold = num;
            TweenText TT = mGoldNum.GetComponent<TweenText>();
            TT.ResetToBeginning();
            TT.from = preGold;
            TT.to = curUserGold;
            TT.PlayForward();
        }

        public void OnExitGame(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            // Leaving is refused while auto play is on or a round is running.
            if (Singleton<DaNaoLongGongModel>.Instance.IsAutoState || Singleton<DaNaoLongGongModel>.Instance.IsRounding)
            {
                //通知 未结算不能退出游戏
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17000017), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            mExitTipPanel.SetActive(true);
        }
        void OnRule(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            Singleton<DaNaoLongGongController>.Instance.ShowRulePanel();
        }
        void OnMusic(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            // The new music state is stored under the "DaNaoLongGong_Music" key before the sounds
            // are switched.
            bool nowStatus = Singleton<DaNaoLongGongController>.Instance.GetIsMusicOpen();
            bool changeStatus = !nowStatus;
            UISprite b = BtnMusic.GetComponent<UISprite>();
            if (changeStatus)
            {
                b.spriteName = "btn_music";
            }
            else
            {
                b.spriteName = "btn_helpClose";
            }
            YStorage.SetInt("DaNaoLongGong_Music", changeStatus ? 1 : 0);
            DaNaoLongGong_SoundList.SetAudioSourcePlay(changeStatus);
            
        }
        void OnBigReward(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();

            Singleton<DaNaoLongGongNet>.Instance.Send_DaNaoLongGongRemoveLogReqId();
        }

        void OnAddGlod(GameObject go)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            // Topping up is refused during a round. In the other currency mode the code requests
            // the balance and opens the LongJing panel with the values shown; otherwise it opens
            // the gold mall.
            if (!Singleton<DaNaoLongGongModel>.Instance.IsRounding)
            {
                if (Game.GetOne().isPlayingDaNaoLongGong_BingJing())
                {
                    SOLMEREN.UserInfo.UserInfoNet.Instance.GetUserMoneyReq(8);
                    SOLMEREN.LongJing.LongJingController.Instance.Show(go, 306, false);
                }
                else
                {
                    ShoppingMallController.Instance.ShowNormalMallPanel(MallType.Gold);
                }
            }
            else
            {
                //通知战斗过程中禁止充值
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17000016), MessageToast.speed.normal, "FFFFFF");
            }
        }
        /// <summary>
        /// Post-round pause: for five seconds the settings panel is raised and bets are allowed,
        /// then the losing side respawns. If the player won, the boss respawns and its HP is reset
        /// and drawn here; otherwise the heroes respawn.
        /// </summary>
        public IEnumerator WaitCountDownContinue(bool IsPlayerWin)
        {
            isInCountDownTime = true;
            UpSetGamePanel();
            yield return new WaitForSeconds(5f);
            isInCountDownTime = false;
            DefaultSetGamePanel();
            DisableStartBtn();
            DisableAutoBtn();
            yield return new WaitForSeconds(0.2f);
            float BornTime = 0;
            if (IsPlayerWin)
            {
                BornTime = GetBossRoleBornTime();
                StartCoroutine(BossRoleBorn());
                Singleton<DaNaoLongGongModel>.Instance.BossRemainHP = Singleton<DaNaoLongGongController>.Instance.GetBossMaxHP();

                TextAddFunc.SetText(BossHPUILabel, Singleton<DaNaoLongGongModel>.Instance.BossRemainHP + "/" + Singleton<DaNaoLongGongController>.Instance.GetBossMaxHP());
                BossHPFillAmount.fillAmount = (Singleton<DaNaoLongGongModel>.Instance.BossRemainHP * 1f) / Singleton<DaNaoLongGongController>.Instance.GetBossMaxHP();
            }
            else
            {
                BornTime = GetPlayerRoleBornTime();
                StartCoroutine(PlayerRoleBorn());
            }
            // Buttons come back only after the respawn time, which is GetBossRoleBornTime or
            // GetPlayerRoleBornTime.
            yield return new WaitForSeconds(BornTime);
            EnableStartBtn();
            EnableAutoBtn();
            // Auto play continues into the next round only if the balance covers the bet;
            // otherwise auto is switched off and the top-up prompt is shown.
            if (Singleton<DaNaoLongGongModel>.Instance.IsAutoState)
            {
                if (CurUserGold < Singleton<DaNaoLongGongModel>.Instance.UserBetNum)
                {
                    ChongZhiTiShi();
                    Singleton<DaNaoLongGongModel>.Instance.IsAutoState = false;
                    SetStartGameBtnSprite();
                    SetAutoGameBtnSprite();
                }
                else
                {
                    Singleton<DaNaoLongGongController>.Instance.StartGame();
                }
            }
        }

        public void ChongZhiTiShi()
        {
            // The prompt text depends on which currency the current mode uses.
            if (Game.GetOne().isPlayingDaNaoLongGong())
            {
                //通知仙玉不足，请及时补充
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17000019), MessageToast.speed.normal, "FFFFFF");
            }
            else
            {
                //通知冰晶不足，请及时补充
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17000020), MessageToast.speed.normal, "FFFFFF");
            }
        }

        public void ShowNextWaittingPanel()
        {
            NextWaitting.SetActive(true);
            NextWaitting.GetComponent<CountDownPanel>().enabled = true;
        }
        /// <summary>
        /// 界面层级
        /// </summary>
        public void UpSetGamePanel()
        {
            // Raises the settings panel above the game by setting both depth and sorting order to
            // 31; DefaultSetGamePanel puts both back to 9.
            EnableSetBet();
            SetGame.depth = 31;
            SetGame.sortingOrder = 31;
        }

        public void DefaultSetGamePanel()
        {
            SetGame.depth = 9;
            SetGame.sortingOrder = 9;
        }
        void GetFxTime()
        {
            // Each delay is the effect's particle length minus a fixed lead. For example, a 2.0 s
            // DaSheng skill effect gives a damage delay of 1.0 s. The boss attack instead adds 0.3
            // s so the heroes die after it ends.
            DaShengFx1Time = FxUtil.ParticleSystemLength(DaShengFx1.gameObject) - 1f;
            DaShengFx2Time = FxUtil.ParticleSystemLength(DaShengFx2.gameObject) - 1f;
            DaShengFxBornTime = FxUtil.ParticleSystemLength(DaShengFxBorn.gameObject) - 0.8f;

            LiJingFx1Time = FxUtil.ParticleSystemLength(LiJingFx1.gameObject) - 0.6f;
            LiJingFx2Time = FxUtil.ParticleSystemLength(LiJingFx2.gameObject) - 0.8f;
            LiJingFxBornTime = FxUtil.ParticleSystemLength(LiJingFxBorn.gameObject) - 0.8f;

            NeZhaFx1Time = FxUtil.ParticleSystemLength(NeZhaFx1.gameObject) - 0.7f;
            NeZhaFx2Time = FxUtil.ParticleSystemLength(NeZhaFx2.gameObject) - 0.8f;
            NeZhaFxBornTime = FxUtil.ParticleSystemLength(NeZhaFxBorn.gameObject) - 0.8f;

            BossFxAttackTime = FxUtil.ParticleSystemLength(BossFxAttack.gameObject) + 0.3f;
            BossFxBornTime = FxUtil.ParticleSystemLength(BossFxBorn.gameObject) - 0.72f;
        }
        private void OnDestroy()
        {
            // The listener is removed so no user info event reaches a destroyed panel, and the
            // exit event pairs with the enter events posted in Init.
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UserInfoChange, SetUserGoldNum);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.ExitSmallGameScene);
        }
    }
}
