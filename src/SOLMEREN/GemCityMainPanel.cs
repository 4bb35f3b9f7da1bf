/*
 * Runs the screen for a round-based grid game. It shows the player's avatar, name and balance,
 * builds the level backgrounds and brick rows for the current MissionID, and spawns BaoShi pieces
 * that drop into a grid. It then clears the groups found by a search, adding each group's award to
 * userAwardGold, and animates the balance update. Round state lives in the BaoShiMiChengModel
 * singleton (isAuto, isPlay, flag, userButNum, userAwardGold, MissionID, RemainBrickNum). The
 * panel and BaoShiMiChengController call each other across a round. showGewList ends by calling
 * PlayingBomb, MoveGewList ends by starting PlayingKill, and PlayingKill either starts KillBaoShi,
 * which ends with PlayingReset, or closes the round and advances the mission once RemainBrickNum
 * reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;
using SOLMEREN.LongJing;
using SOLMEREN.GameBuyu;
using SOLMEREN.ShoppingMall;

namespace SOLMEREN
{

    namespace BaoShiMiCheng
    {

        /// <summary>
        /// Most handlers take the clicked GameObject and play the button sound only when it is
        /// non-null, so code can call them with null to act without the click sound.
        /// </summary>
        public class GemCityMainPanel : BasePanel
        {
            #region Initialized

            /// <summary>
            /// Level backgrounds that build up with the mission: mission 1 shows levelOne, mission
            /// 2 shows levelOne and levelTwo, and mission 3 shows all three.
            /// </summary>
            public GameObject levelOne;
            public GameObject levelTwo;
            public GameObject levelThree;
            /// <summary>
            /// Template cloned once per grid cell in showGewList. The template itself is kept
            /// inactive, and its parent becomes the parent of every clone.
            /// </summary>
            public GameObject BaoShi;

            public GameObject BtnAuto;
            public GameObject BtnStart;
            public GameObject BtnButNum;
            /// <summary>
            /// First, Second, the Third list and Fourth are the mission roots; HideAll turns them
            /// all off before showBg activates the one for MissionID.
            /// </summary>
            public GameObject First; //关卡一
            public GameObject Second;//关卡二
            public GameObject Fourth;
            public GameObject Head;//头像
            public GameObject Name;//名字
            /// <summary>
            /// Balance label; it carries a TweenText that animates between values, and its parent
            /// holds the Icon and Icon_BingJing children that show which currency is in use.
            /// </summary>
            public GameObject GlodNum;//产量
            public GameObject GlodBtnAdd;//加号按钮
            public GameObject BtnBigReward;
            public GameObject BombNum;//难度

            public GameObject GemRecord;
            public GameObject GemRecordLabel1;
            public GameObject GemRecordLabel2;

            /// <summary>
            /// Shows the selected bet as "X" followed by userButNum; it is updated at setup and on
            /// every bet pick.
            /// </summary>
            public GameObject CurrentBetMultiple;

            /// <summary>
            /// Template for one bet option; SetBetItemInfo clones it once per entry in ButNums and
            /// keeps the template inactive.
            /// </summary>
            public GameObject BetItem;
            public GameObject BtnExit;

            public GameObject BtnMusic;
            public GameObject BtnRule;

            public GameObject Main;

            /// <summary>
            /// Floating "+amount" text for a big group; SetHUD uses a sibling child named
            /// "GameObject" for ordinary groups.
            /// </summary>
            public HUDText mHUD;
            /// <summary>
            /// Local copy of the balance shown in GlodNum. showGewList lowers it by the bet and
            /// SetUserGold raises it by the award. UpdateMoney, showUserInfo and SetUserBingJing
            /// overwrite it with the model value.
            /// </summary>
            long curUserGold = 0;//玩家总的金币数
            /// <summary>
            /// Index i stays visible while i &lt; remaining count. PlayBrick removes bricks from
            /// the top index down: with RemainBrickNum 15 it decrements to 14 and flies to
            /// BrickOne[14].
            /// </summary>
            public List<GameObject> BrickOne = new List<GameObject>();
            public List<GameObject> BrickTwo = new List<GameObject>();
            public List<GameObject> BrickThree = new List<GameObject>();

            public List<GameObject> Third = new List<GameObject>();

            /// <summary>
            /// Grid layout in local units. Columns are 119 apart and rows 115 apart. The waiting
            /// row sits at y 360, and spawn height starts at twice that, 720.
            /// </summary>
            int spacingX = 119;
            int spacingY = 115;
            int waitY = 360;
            /// <summary>
            /// Local position of cell (0,0) in the grid; mission 3 shifts it one column to the
            /// left.
            /// </summary>
            Vector3 origin = new Vector3(-180, -370, 0);

            [HideInInspector]
            public Dictionary<BaoShiPos, GameObject> AllPosBaoShi = new Dictionary<BaoShiPos, GameObject>();

            public GameObject NextWaitting;
            /// <summary>
            /// Label inside NextWaitting that AutoStartGame rewrites with the remaining whole
            /// seconds.
            /// </summary>
            public GameObject CountDown;
            /// <summary>
            /// Template for the blast shown at a brick; each use clones it and destroys the clone
            /// after its particle length.
            /// </summary>
            public GameObject mZhadan_effect;
            public GameObject mRewardPanel;
            public GameObject mDiaoLuoJinBi;
            public GameObject mGemCityChouJiangPanel;
            public GameObject mGemMessageBox;
            public GameObject mGemMessageToast;
            public GameObject mGemCityResultPanel;
            public GameObject mRuleDescriptionPanel;
            public GameObject mTuoWeiMove;
            public GameObject mUpgradeLoadingPanel;

            /// <summary>
            /// Bet option clones in ButNums order; the last one's tween decides when open and close
            /// animations are finished.
            /// </summary>
            private List<GameObject> BetItemList = new List<GameObject>();
            /// <summary>
            /// True while the bet list is open or opening; start and auto collapse it before doing
            /// anything else.
            /// </summary>
            private bool isPlayBet = false;
            bool isMusic = true;
            /// <summary>
            /// Set true at each showGewList and false after the first group in KillBaoShi, so the
            /// per-piece sound for ordinary groups plays only for the round's first group.
            /// </summary>
            bool isBombPlay = true;
            /// <summary>
            /// Transform of the third piece of the group being cleared; TuoWeiMove starts from it.
            /// </summary>
            Transform trans;
            //延时等待计时器
            long endtime;
            #endregion

            #region Mono
            // Use this for initialization
            void Start()
            {
                // Marks the game as in a gaming scene and tells the hall to reopen the small-game
                // panel later.
                ManagerRoot.Instance.whereAmI = SOLMEREN.WhereAmI.Gaming;
                HallController.needShowPanel = ShowPanel.SmallGame;

                // Wires each button to its handler; SetBetItemInfo must run here so BetItemList
                // exists before the first bet click.
                UIEventListener.Get(BtnAuto).onClick = OnAuto;
                UIEventListener.Get(BtnStart).onClick = OnStartGame;
                UIEventListener.Get(BtnButNum).onClick = OnChooseButNum;

                UIEventListener.Get(GlodBtnAdd).onClick = OnAddGlod;
                UIEventListener.Get(BtnBigReward).onClick = OnBigReward;
                UIEventListener.Get(BtnExit).onClick = OnExitGame;
                UIEventListener.Get(BtnMusic).onClick = OnMusic;
                UIEventListener.Get(BtnRule).onClick = OnRule;

                SetBetItemInfo();

                // Gives the panel holding the exit button order and depth 700 so it draws above
                // the rest of the screen.
                BtnExit.transform.parent.GetComponent<UIPanel>().sortingOrder = 700;
                BtnExit.transform.parent.GetComponent<UIPanel>().depth = 700;
                //进入宝石场景
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SelectServerEnterScene, null);
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.EnterSmallGameScene, null);

                // Reads the music setting from the model; the Close overlay on the music button is
                // visible when music is off.
                isMusic = Singleton<BaoShiMiChengModel>.Instance.GetIsMusic();
                BtnMusic.transform.Find("Close").gameObject.SetActive(!Singleton<BaoShiMiChengModel>.Instance.GetIsMusic());

                // Balance changes from elsewhere refresh the label; OnDestroy removes this
                // listener so events stop reaching a destroyed panel.
                SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, UpdateMoney);
            }

            void UpdateMoney(object o)
            {
                // Chooses the currency by game mode, Money1 or LongJingNum, and writes the label
                // directly with no tween.
                curUserGold = Game.GetOne().isPlayingBaoShiMiCheng() ? Singleton<UserInfoModel>.Instance.UserInfo.Money1 : Singleton<LongJingModel>.Instance.LongJingNum;
                this.GlodNum.GetComponent<UILabel>().text = curUserGold.ToString();
            }

            void OnGUI()
            {
            }

            void OnDestroy()
            {
                // Announces leaving the small-game scene and removes the listener added in Start.
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ExitSmallGameScene, null);
                SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UserInfoChange, UpdateMoney);
            }


            /// <summary>
            /// Returns the controller's existing panel when it has one. Otherwise it loads the
            /// "GemCityMainPanel" resource through ABManager, clears auto mode, takes the panel
            /// component and sets its sort order to 10.
            /// </summary>
            public static GemCityMainPanel Show()
            {
                if (!Singleton<BaoShiMiChengController>.Instance.baoshiPanel)
                {
                    GameType gameType = Game.GetOne().GetGameType();
                    ABManager abm = new ABManager();
                    GameObject baoshiPrefab = null;
                    baoshiPrefab = abm.loadResource("GemCityMainPanel");
                    Singleton<BaoShiMiChengModel>.Instance.isAuto = false;
                    GemCityMainPanel baoshiPanel = baoshiPrefab.GetComponent<GemCityMainPanel>();
                    UIManager.RChangeSortOrder(baoshiPanel.transform, 10);
                    return baoshiPanel;
                }
                return Singleton<BaoShiMiChengController>.Instance.baoshiPanel;
            }

            /// <summary>
            /// Opens the rule panel through the controller; the sound plays only for a real click.
            /// </summary>
            void OnRule(GameObject go)
            {
                if (go)
                {
                    BaoShiMiCheng_SoundList.PlayBtu();
                }
                Singleton<BaoShiMiChengController>.Instance.ShowRulePanel();
            }

            /// <summary>
            /// Flips the music flag and shows the Close overlay when off. It then stores 1 or 0
            /// under "BaoShiMiCheng_Music" and applies the state to the audio sources.
            /// </summary>
            void OnMusic(GameObject go)
            {
                if (go)
                {
                    BaoShiMiCheng_SoundList.PlayBtu();
                }
                isMusic = !isMusic;

                BtnMusic.transform.Find("Close").gameObject.SetActive(!isMusic);

                YStorage.SetInt("BaoShiMiCheng_Music", isMusic ? 1 : 0);
                BaoShiMiCheng_SoundList.SetAudioSourcePlay(isMusic);
            }

            //设置开始按钮
            public void SetBtnStartColor(bool isTrue)
            {
                // Enabled shows plain white; disabled tints the sprite (159,142,142) and turns off
                // the collider, so the button cannot be clicked while greyed.
                BtnStart.GetComponent<UISprite>().color =
                    isTrue ? new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f) : new Color(159 / 255f, 142 / 255f, 142 / 255f, 255 / 255f);
                BtnStart.GetComponent<BoxCollider>().enabled = isTrue;
            }
            /// <summary>
            /// Same enable and grey-out rule as SetBtnStartColor, applied to the bet button.
            /// </summary>
            public void SetBtnButNumColor(bool isTrue)
            {
                BtnButNum.GetComponent<UISprite>().color =
                    isTrue ? new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f) : new Color(159 / 255f, 142 / 255f, 142 / 255f, 255 / 255f);
                BtnButNum.GetComponent<BoxCollider>().enabled = isTrue;
            }

            void OnExitGame(GameObject go)
            {
                // Leaving is refused with config message 17000015 while auto mode is on or a round
                // is running.
                if (Singleton<BaoShiMiChengModel>.Instance.isAuto || Singleton<BaoShiMiChengModel>.Instance.isPlay)
                {
                    GemMessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(17000015), GemMessageToast.speed.normal, "FFFFFF");
                    return;
                }
                if (go)
                {
                    BaoShiMiCheng_SoundList.PlayBtu();
                }
                // Confirmation box. Only the last button's callback acts: it clears auto mode,
                // asks to leave the table and stops every coroutine on this panel, so no countdown
                // or round step runs afterwards.
                GemMessageBox.Show(
                    "是否退出游戏？", string.Empty, string.Empty, GemMessageBox.ButtonType.Confirm_Back, GemMessageBox.TitleType.Surrenal,
                    GemMessageBox.Skin.Normal, 5,
                    "关闭", null, null,
                    "再玩一会", null, null,
                    "狠心离开", (o) =>
                    {
                        Singleton<BaoShiMiChengModel>.Instance.isAuto = false;
                        ///请离开桌子
                        Singleton<GamePuTongController>.Instance.SendLeaveTabel();
                        //停止倒计时
                        StopAllCoroutines();
                    }, null);
            }

            //大奖记录表
            void OnBigReward(GameObject go)
            {
                // Plays the click sound, then sends the controller's request behind the big-reward
                // button.
                if (go)
                {
                    BaoShiMiCheng_SoundList.PlayBtu();
                }
                Singleton<BaoShiMiChengController>.Instance.SendRemoveLogReq();
            }

            void OnAddGlod(GameObject go)
            {
                if (go)
                {
                    BaoShiMiCheng_SoundList.PlayBtu();
                }
                // Top-up is only allowed between rounds; during a round it shows config message
                // 17000014.
                if (Singleton<BaoShiMiChengModel>.Instance.isPlay == false)
                {
                    // In the BingJing mode it requests money type 8 and opens the LongJing panel;
                    // otherwise it refreshes user info and opens the gold mall.
                    if (Game.GetOne().isPlayingBaoShiMiCheng_BingJing())
                    {
                        Singleton<UserInfoNet>.Instance.GetUserMoneyReq(8);
                        Singleton<LongJingController>.Instance.Show(go, 306, false);
                    }
                    else
                    {
                        Singleton<UserInfoNet>.Instance.Send();
                        Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(ShoppingMall.MallType.Gold);
                    }
                }
                else
                {
                    GemMessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(17000014), GemMessageToast.speed.normal, "FFFFFF");
                }
            }

            //选择炮弹
            void OnChooseButNum(GameObject go)
            {
                if (go)
                {
                    BaoShiMiCheng_SoundList.PlayBtu();
                }
                // Ignored when there are no bet options or while a round or auto mode is running.
                if (BetItemList.Count <= 0 || Singleton<BaoShiMiChengModel>.Instance.isPlay || Singleton<BaoShiMiChengModel>.Instance.isAuto)
                {
                    return;
                }
                isPlayBet = !isPlayBet;
                // Turns the arrow sprite 180 degrees and disables the bet button until
                // OnTPFinish01 re-enables it, so a second click cannot start a conflicting tween.
                BtnButNum.transform.parent.Find("Sprite").localEulerAngles = new Vector3(0, 0, 180);
                go.GetComponent<BoxCollider>().enabled = false;
                go.GetComponent<ButtonEx>().enabled = false;
                PlayBetListAnim(isPlayBet);
            }

            //开始游戏
            void OnStartGame(GameObject go)
            {
                if (go)
                {
                    BaoShiMiCheng_SoundList.PlayBtu();
                }
                // Collapses an open bet list first, so the list never stays open during a round.
                if (isPlayBet)
                {
                    PlayBetListAnim(false);
                    isPlayBet = false;
                }

                // While auto mode is on, the start button acts as stop: it clears the auto effect,
                // hides the countdown and turns isAuto off without starting a round.
                if (Singleton<BaoShiMiChengModel>.Instance.isAuto)
                {
                    PlayAutoTexiao(false);
                    NextWaitting.SetActive(false);
                    Singleton<BaoShiMiChengModel>.Instance.isAuto = false;
                }
                else
                {
                    // flag gates a new round. It is set when the balance tween finishes or when a
                    // round ends with no award, so start waits for the previous round's payout to
                    // finish.
                    if (Singleton<BaoShiMiChengModel>.Instance.flag)
                    {
                        SetBtnStartColor(false);
                        SetBtnButNumColor(false);
                        Singleton<BaoShiMiChengController>.Instance.StartGame();
                    }
                }
            }

            /// <summary>
            /// Toggles auto mode, collapsing an open bet list first.
            /// </summary>
            void OnAuto(GameObject go)
            {
                if (go)
                {
                    BaoShiMiCheng_SoundList.PlayBtu();
                }
                if (isPlayBet)
                {
                    PlayBetListAnim(false);
                    isPlayBet = false;
                }
                // Turning auto off restores the labels and hides the countdown; the start and bet
                // buttons are left as they are.
                if (Singleton<BaoShiMiChengModel>.Instance.isAuto)
                {
                    PlayAutoTexiao(false);
                    NextWaitting.SetActive(false);
                }
                else
                {
                    // Turning auto on keeps start clickable, since it now serves as stop. A round
                    // starts at once only when flag allows it, and isAuto is flipped only after
                    // this branch runs.
                    SetBtnStartColor(true);
                    PlayAutoTexiao(true);
                    if (Singleton<BaoShiMiChengModel>.Instance.flag)
                    {
                        SetBtnButNumColor(false);
                        Singleton<BaoShiMiChengController>.Instance.StartGame();
                    }
                }
                // The model flag is flipped last, after the labels and any StartGame call.
                Singleton<BaoShiMiChengModel>.Instance.isAuto = !Singleton<BaoShiMiChengModel>.Instance.isAuto;
            }

            /// <summary>
            /// Switches the start and auto button labels between their auto texts and their normal
            /// texts, and shows the Texiao effect under the auto button only in auto mode.
            /// </summary>
            public void PlayAutoTexiao(bool isAuto)
            {
                if (isAuto)
                {
                    BtnStart.transform.Find("Label1").GetComponent<UILabel>().text = "停止自动";
                    BtnStart.transform.Find("Label2").GetComponent<UILabel>().text = "停止自动";
                    BtnAuto.transform.Find("Label").GetComponent<UILabel>().text = "自动中";
                }
                else
                {
                    // Leaving auto mode during a running round greys start out again, because
                    // turning auto on had enabled it mid-round.
                    if (Singleton<BaoShiMiChengModel>.Instance.isPlay)
                    {
                        SetBtnStartColor(false);
                    }
                    BtnStart.transform.Find("Label1").GetComponent<UILabel>().text = "开始";
                    BtnStart.transform.Find("Label2").GetComponent<UILabel>().text = "开始";
                    BtnAuto.transform.Find("Label").GetComponent<UILabel>().text = "自动";
                }
                BtnAuto.transform.Find("Texiao").gameObject.SetActive(isAuto);
            }

            // Update is called once per frame
            void Update()
            {

            }

            #endregion

            #region Fuction

            /// <summary>
            /// Entry point used to redraw the screen: user info first, then the mission layout.
            /// </summary>
            public void show()
            {
                showUserInfo();
                showBg();
            }

            void showUserInfo()
            {
                // The avatar sprite name is the numeric AvatarId as text.
                Head.GetComponent<UISprite>().spriteName = Singleton<UserInfoModel>.Instance.UserInfo.AvatarId.ToString();
                Name.GetComponent<UILabel>().text = Singleton<UserInfoModel>.Instance.UserInfo.Nick;
                curUserGold = Game.GetOne().isPlayingBaoShiMiCheng() ? Singleton<UserInfoModel>.Instance.UserInfo.Money1 : Singleton<LongJingModel>.Instance.LongJingNum;
                GlodNum.GetComponent<UILabel>().text = curUserGold.ToString();
                // When any balance tween ends, the label snaps to the exact curUserGold. The
                // controller's result task is set and flag reopens the start button. SetUserGold
                // and SetUserBingJing rely on this callback.
                GlodNum.GetComponent<TweenText>().AddOnFinished(() =>
                {
                    GlodNum.GetComponent<UILabel>().text = curUserGold + string.Empty;
                    Singleton<BaoShiMiChengController>.Instance.SetResultDelayedTask();
                    Singleton<BaoShiMiChengModel>.Instance.flag = true;
                });
                // Icon is shown in the BaoShiMiCheng mode and Icon_BingJing in the BingJing mode.
                GlodNum.transform.parent.Find("Icon").gameObject.SetActive(Game.GetOne().isPlayingBaoShiMiCheng());
                GlodNum.transform.parent.Find("Icon_BingJing").gameObject.SetActive(Game.GetOne().isPlayingBaoShiMiCheng_BingJing());
            }

            public void showBg()
            {
                // Missions 1 to 3 show the current mission's brick row at its remaining count,
                // later rows full at 15 and earlier rows hidden. With MissionID 2 and 9 remaining,
                // BrickOne is hidden, BrickTwo[0..8] shows and BrickThree[0..14] shows.
                int MissionID = Singleton<BaoShiMiChengModel>.Instance.MissionID;
                int remainBrickNum = Singleton<BaoShiMiChengModel>.Instance.RemainBrickNum;

                switch (MissionID)
                {
                    case 1:
                        HideAll();
                        showFirst(true);
                        showBrickOne(true, remainBrickNum);
                        showBrickTwo(true, 15);
                        showBrickThree(true, 15);
                        Main.SetActive(true);
                        BaoShiMiCheng_SoundList.PlayBGM_1();
                        break;
                    case 2:
                        HideAll();
                        showTwo(true);
                        showBrickOne(false, 0);
                        showBrickTwo(true, remainBrickNum);
                        showBrickThree(true, 15);
                        Main.SetActive(true);
                        BaoShiMiCheng_SoundList.PlayBGM_2();
                        break;
                    case 3:
                        HideAll();
                        showThree(true);
                        showBrickOne(false, 0);
                        showBrickTwo(false, 0);
                        showBrickThree(true, remainBrickNum);
                        Main.SetActive(true);
                        BaoShiMiCheng_SoundList.PlayBGM_3();
                        break;
                    // Mission 4 hides the grid's Common part, shows Fourth and requests the final
                    // reward list; no bricks or background music change here.
                    case 4:
                        HideAll();
                        showFour(true);
                        Singleton<BaoShiMiChengController>.Instance.SendFinalRewardListReq();
                        break;
                    // Any other MissionID changes no layout but still resets the labels and hides
                    // below.
                    default:
                        break;
                }
                // Keeps the start and auto labels in step with the model's auto flag after a
                // redraw.
                PlayAutoTexiao(Singleton<BaoShiMiChengModel>.Instance.isAuto);

                //隐藏宝石原始宝石
                BaoShi.SetActive(false);
                //隐藏等待时间
                NextWaitting.SetActive(false);

                // Resets the record panel's bomb count only when that panel exists.
                if (GemRecordPanel.Instance)
                {
                    GemRecordPanel.Instance.SetBombNum(0);
                }
            }

            /// <summary>
            /// Turns off every mission root and background; callers then enable only what their
            /// mission needs.
            /// </summary>
            void HideAll()
            {
                First.SetActive(false);
                Second.SetActive(false);
                for (int i = 0; i < Third.Count; i++)
                {
                    Third[i].SetActive(false);
                }
                Fourth.SetActive(false);

                levelOne.SetActive(false);
                levelTwo.SetActive(false);
                levelThree.SetActive(false);
            }

            void showFirst(bool isShow)
            {
                levelOne.SetActive(isShow);
                First.SetActive(isShow);
                // The shared Common part is on for missions 1 to 3 and off for mission 4.
                Main.transform.Find("Common").gameObject.SetActive(true);
            }

            void showTwo(bool isShow)
            {
                levelOne.SetActive(isShow);
                levelTwo.SetActive(isShow);
                Second.SetActive(isShow);
                Main.transform.Find("Common").gameObject.SetActive(true);
            }

            void showThree(bool isShow)
            {
                levelOne.SetActive(isShow);
                levelTwo.SetActive(isShow);
                levelThree.SetActive(isShow);
                for (int i = 0; i < Third.Count; i++)
                {
                    Third[i].SetActive(isShow);
                }
                Main.transform.Find("Common").gameObject.SetActive(true);
            }

            /// <summary>
            /// Public so other code can switch to the final view; it hides Common whatever isShow
            /// is.
            /// </summary>
            public void showFour(bool isShow)
            {
                Main.transform.Find("Common").gameObject.SetActive(false);
                Fourth.SetActive(isShow);
            }

            void showBrickOne(bool isShow, int remainBrickNum)
            {
                for (int i = 0; i < BrickOne.Count; i++)
                {
                    // Shows a brick only when isShow is true and its index is below the remaining
                    // count. With remainBrickNum 0 every brick hides; a count at or above
                    // BrickOne.Count shows all.
                    BrickOne[i].SetActive(isShow ? i < remainBrickNum : isShow);
                }
            }
            void showBrickTwo(bool isShow, int remainBrickNum)
            {
                for (int i = 0; i < BrickTwo.Count; i++)
                {
                    // Same visibility rule as showBrickOne, for the second row.
                    BrickTwo[i].SetActive(isShow ? i < remainBrickNum : isShow);
                }
            }
            void showBrickThree(bool isShow, int remainBrickNum)
            {
                for (int i = 0; i < BrickThree.Count; i++)
                {
                    // Same visibility rule as showBrickOne, for the third row.
                    BrickThree[i].SetActive(isShow ? i < remainBrickNum : isShow);
                }
            }

            #region------------加钱---------------
            //加币
            public IEnumerator AddGlod()
            {
                // The currency icon is the point falling coins are shown at.
                GameObject go = GlodNum.transform.parent.Find("Icon").gameObject;
                // With no award there is no result panel or tween, so flag is reopened here
                // directly.
                if (Singleton<BaoShiMiChengModel>.Instance.userAwardGold == 0)
                {
                    Singleton<BaoShiMiChengModel>.Instance.flag = true;
                    yield break;
                }
                // Result tier against the bet: below the bet gives Piaoliang, from the bet up to
                // five times it gives WaWoo, above that TaiBangLe. With a bet of 100, 40 gives
                // Piaoliang, 300 WaWoo and 500 TaiBangLe.
                Singleton<BaoShiMiChengController>.Instance.ShowResultPanel(
                    Singleton<BaoShiMiChengModel>.Instance.userAwardGold < Singleton<BaoShiMiChengModel>.Instance.userButNum ? SOLMEREN.BaoShiMiCheng.ResultType.Piaoliang :
                    (Singleton<BaoShiMiChengModel>.Instance.userAwardGold >= Singleton<BaoShiMiChengModel>.Instance.userButNum &&
                     Singleton<BaoShiMiChengModel>.Instance.userAwardGold < Singleton<BaoShiMiChengModel>.Instance.userButNum * 5) ? SOLMEREN.BaoShiMiCheng.ResultType.WaWoo : SOLMEREN.BaoShiMiCheng.ResultType.TaiBangLe,
                    (int)Singleton<BaoShiMiChengModel>.Instance.userAwardGold);
                // Waits for the result panel's particles minus 2 seconds, so the coins start
                // before the panel effect ends.
                yield return new WaitForSeconds(FxUtil.ParticleSystemLength(Singleton<BaoShiMiChengController>.Instance.resultPanel.gameObject) - 2f);

                DiaoLuoJinBi.Show(go);

                yield return new WaitForSeconds(1);
                // Adds the award to the balance; the tween's finish callback from showUserInfo
                // then sets flag.
                SetUserGold(Singleton<BaoShiMiChengModel>.Instance.userAwardGold);
            }

            /// <summary>
            /// 获取奖励金币
            /// </summary>
            /// <param name="color">颜色</param>
            /// <param name="bombNum">数量</param>
            /// <returns></returns>
            public long GetAwardGold(int color, int bombNum)
            {
                // Looks up the multiplier row for the group size and the color's column, then
                // scales by 0.0001 and the bet, truncating toward zero.
                long awardGold = 0;
                Dictionary<int, Cfg_BSMC_Mul> dic = Singleton<CfgModel>.Instance.GetCfg_Muls();
                // Groups larger than 15 use the 15 row. With size 20, a Green_1 value of 5000 and
                // a bet of 100, the award is 5000 × 0.0001 × 100 = 50.
                bombNum = bombNum >= 15 ? 15 : bombNum;
                switch (color)
                {
                    case 1:
                        awardGold = (long)((double)dic[bombNum].Green_1 * 0.0001 * Singleton<BaoShiMiChengModel>.Instance.userButNum);
                        break;
                    case 2:
                        awardGold = (long)((double)dic[bombNum].Blue_2 * 0.0001 * Singleton<BaoShiMiChengModel>.Instance.userButNum);
                        break;
                    case 3:
                        awardGold = (long)((double)dic[bombNum].Yellow_3 * 0.0001 * Singleton<BaoShiMiChengModel>.Instance.userButNum);
                        break;
                    case 4:
                        awardGold = (long)((double)dic[bombNum].Red_4 * 0.0001 * Singleton<BaoShiMiChengModel>.Instance.userButNum);
                        break;
                    case 5:
                        awardGold = (long)((double)dic[bombNum].Purple_5 * 0.0001 * Singleton<BaoShiMiChengModel>.Instance.userButNum);
                        break;
                }
                return awardGold;
            }
            #endregion------------加钱---------------

            #region HUD动画
            void SetHUD(long num, bool isTrue)
            {
                // isTrue selects mHUD, used for groups worth more than the bet; otherwise the
                // sibling "GameObject" HUD is used. The shown amount is the unscaled group award.
                HUDText _mHUD = isTrue ? mHUD : mHUD.transform.parent.Find("GameObject").GetComponent<HUDText>();
                _mHUD.gameObject.SetActive(true);
                // Places the HUD at world origin before adding the white "+amount" entry.
                _mHUD.transform.position = Vector3.zero;
                _mHUD.Add("+" + num, ColorUtil.GetColorByString("FFFFFFFF"), 0.5f);
            }
            #endregion HUD动画

            #region 宝石
            //点击砖块动画
            void PlayBrick(GameObject go)
            {
                if (Singleton<BaoShiMiChengModel>.Instance.RemainBrickNum > 0)
                {
                    GameObject brick;
                    Singleton<BaoShiMiChengModel>.Instance.RemainBrickNum--;
                    int num = Singleton<BaoShiMiChengModel>.Instance.RemainBrickNum;
                    int MissionID = Singleton<BaoShiMiChengModel>.Instance.MissionID;
                    // A new empty parent carries the path while the cloned child carries the spin,
                    // so the parabola on the parent and the rotation on the child each drive their
                    // own transform.
                    GameObject empty = new GameObject();
                    GameObject child = GameObject.Instantiate(go);
                    empty.transform.parent = go.transform.parent;
                    empty.transform.localScale = Vector3.one;
                    empty.transform.localEulerAngles = Vector3.zero;
                    empty.transform.localPosition = go.transform.localPosition;
                    child.transform.parent = empty.transform;
                    child.transform.localScale = Vector3.one;
                    child.transform.localEulerAngles = Vector3.zero;
                    child.transform.localPosition = Vector3.zero;
                    child.SetActive(true);
                    // Destroying the original leaves its AllPosBaoShi entry pointing at a
                    // destroyed object; ResetBaoShi prunes such entries later.
                    GameObject.Destroy(go);
                    switch (MissionID)
                    {
                        case 1:
                            brick = BrickOne[num];
                            break;
                        case 2:
                            brick = BrickTwo[num];
                            break;
                        case 3:
                            brick = BrickThree[num];
                            break;
                        default:
                            brick = null;
                            break;
                    }
                    // One full turn every second, looping until the clone goes away with its
                    // carrier.
                    TweenRotation tweenRortation = child.AddComponent<TweenRotation>();
                    tweenRortation.to = new Vector3(0, 0, -360);
                    tweenRortation.from = new Vector3(0, 0, 0);
                    tweenRortation.enabled = true;
                    tweenRortation.duration = 1;
                    tweenRortation.style = UITweener.Style.Loop;

                    ParabolaMove pm = empty.AddComponent<ParabolaMove>();

                    // On arrival the brick gets the bomb sound and a blast effect, then is hidden;
                    // showBrickX decides its visibility on the next redraw.
                    pm.SetInfo(brick.transform, () =>
                    {

                        BaoShiMiCheng_SoundList.PlayKill_Bomb();

                        ShowZhaDanEffect(brick.transform);
                        brick.SetActive(false);
                    });
                }

            }
            void ShowZhaDanEffect(Transform pos)
            {
                // Clones the blast under the brick's parent at the brick's position with sort
                // order 300. It is destroyed after its particle length, and only while this panel
                // still exists.
                GameObject go = GameObject.Instantiate(mZhadan_effect) as GameObject;
                go.SetActive(true);
                go.transform.parent = pos.parent;
                go.transform.localPosition = pos.localPosition;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                UIManager.RChangeSortOrder(go.transform, 300);
                GlobalTaskQueue.AddTask(() =>
                {
                    if (this) { Destroy(go); }
                }, FxUtil.ParticleSystemLength(go), string.Empty);
            }
            #endregion

            #region  炸弹爆炸 金币加钱 待机状态
            //重置宝石方法 在kill宝石中调用 并且在killbaoshi方法中传入爆炸宝石坐标
            public void ResetBaoShi()
            {
                if (AllPosBaoShi.Count > 0)
                {
                    BaoShiMiCheng_SoundList.PlaycLean_Table();
                }
                if (GemRecordPanel.Instance)
                {
                    GemRecordPanel.Instance.ResetData();
                }
                List<BaoShiPos> removeList = new List<BaoShiPos>();
                // Live pieces get OpenBomb(true); destroyed ones are only listed, because removing
                // keys from a dictionary during foreach would throw.
                foreach (var kv in AllPosBaoShi)
                {
                    if (kv.Value)
                    {
                        kv.Value.GetComponent<DiaoLuoGem>().OpenBomb(true);
                    }
                    else
                    {
                        removeList.Add(kv.Key);
                    }
                }
                for (int i = 0; i < removeList.Count; i++)
                {
                    AllPosBaoShi.Remove(removeList[i]);
                }
            }

            /// <summary>
            /// 玩家金币加上奖励
            /// </summary>
            /// <param name="num"></param>
            public void SetUserGold(long num)
            {
                long oldNum = curUserGold;
                curUserGold += num;
                var tween = GlodNum.GetComponent<TweenText>();
                tween.ResetToBeginning();
                tween.from = oldNum;
                tween.to = curUserGold;
                tween.PlayForward();
            }

            /// <summary>
            /// 玩家金币直接重置为 num
            /// </summary>
            /// <param name="num"></param>
            public void SetUserBingJing(long num)
            {
                if (curUserGold == num) return;
                long oldNum = curUserGold;
                curUserGold = num;
                var tween = GlodNum.GetComponent<TweenText>();
                tween.ResetToBeginning();
                tween.from = oldNum;
                tween.to = curUserGold;
                tween.PlayForward();
            }
            #endregion

            #region 游戏流程
            //演示开始每一次的开局后的下落宝石列表
            public IEnumerator showGewList()
            {
                int MissionID = Singleton<BaoShiMiChengModel>.Instance.MissionID;
                ResetBaoShi();
                //等待上一轮的宝石销毁
                isBombPlay = true;
                yield return new WaitUntil(() =>
                {
                    return AllPosBaoShi.Count <= 0;
                });
                // The award counter restarts at zero here; KillBaoShi adds to it and AddGlod pays
                // it out.
                Singleton<BaoShiMiChengModel>.Instance.userAwardGold = 0;
                // The bet is taken off the local balance right away; later UserInfoChange events
                // overwrite it with the model value.
                curUserGold -= Singleton<BaoShiMiChengModel>.Instance.userButNum;
                GlodNum.GetComponent<UILabel>().text = curUserGold + string.Empty;
                BaoShiPos RowColumnNum = Singleton<BaoShiMiChengModel>.Instance.GetPlayingRowColumnNum();
                Dictionary<BaoShiPos, int> GewRowList = Singleton<BaoShiMiChengModel>.Instance.GewRowList;
                float maxWaitTime = 0;
                // Outer index is the column and inner the row up to MaxRowNum, which can exceed
                // the visible rows.
                for (int i = 0; i < RowColumnNum.Column; i++)
                {
                    for (int j = 0; j < Singleton<BaoShiMiChengModel>.Instance.MaxRowNum; j++)
                    {
                        BaoShiPos bp = new BaoShiPos(i, j);
                        if (GewRowList.ContainsKey(bp) && GewRowList[bp] != 0)
                        {
                            GameObject go = GameObject.Instantiate(BaoShi);

                            go.GetComponent<UISprite>().spriteName = Singleton<BaoShiMiChengModel>.Instance.GetBaoShiImg(MissionID, (SOLMEREN.BaoShiMiCheng.BaoShiType)GewRowList[bp]);
                            go.transform.parent = BaoShi.transform.parent;
                            go.transform.localScale = Vector3.one;
                            go.transform.localEulerAngles = Vector3.zero;
                            go.transform.localPosition = GewStartPos(MissionID, i, j);
                            var tp = go.GetComponent<TweenPosition>();
                            tp.to = GewEndPos(MissionID, i, j);
                            tp.from = GewStartPos(MissionID, i, j);
                            // For rows past the waiting row, GewEndPos returns the same point as
                            // GewStartPos, so those pieces stay parked above the screen with no
                            // tween.
                            if (tp.to != tp.from)
                            {
                                // Higher rows start later: row 3 waits 0.24 s and lasts up to 0.48
                                // s, finishing by 0.72 s. maxWaitTime keeps the latest finish.
                                tp.delay = j * 0.08f;
                                tp.duration = 0.4f + UnityEngine.Random.Range(0, 0.08f);
                                maxWaitTime = tp.delay + tp.duration > maxWaitTime ? tp.delay + tp.duration : maxWaitTime;
                                tp.ResetToBeginning();
                                tp.PlayForward();
                                tp.enabled = true;
                            }
                            go.SetActive(true);
                            // Assigning by key replaces any existing entry for the cell.
                            AllPosBaoShi[bp] = go;
                        }
                    }
                }
                // Plays 8 + MissionID overlapping drop sounds, which run on their own while the
                // round continues.
                StartCoroutine(PlayBaoShiDrop(8 + MissionID));
                //隐藏宝石原始宝石
                BaoShi.SetActive(false);
                // Waits for the slowest drop plus 0.05 s before asking the controller to check the
                // opening groups.
                yield return new WaitForSeconds(maxWaitTime + 0.05f);
                //判断开局炸弹群
                Singleton<BaoShiMiChengController>.Instance.PlayingBomb();
            }

            /// <summary>
            /// 及时算出所有的金额
            /// </summary>
            /// <param name="data">每一组炸弹</param>
            /// <returns></returns>
            public IEnumerator BombBang(List<BaoShiPos> data)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    if (AllPosBaoShi.ContainsKey(data[i]))
                    {
                        PlayBrick(AllPosBaoShi[data[i]]);
                    }
                }
                yield return new WaitForSeconds(0.7f);
                Singleton<BaoShiMiChengController>.Instance.PlayingReset(new List<List<BaoShiPos>> { data });
            }

            /// <summary>
            /// 教练场开局播放所有的炸弹
            /// </summary>
            /// <returns></returns>
            public IEnumerator KillBaoShi(List<List<BaoShiPos>> data)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    float time = 0f;
                    int gemColor = 0;
                    bool isBomb_100 = false;
                    for (int j = 0; j < data[i].Count; j++)
                    {
                        if (AllPosBaoShi.ContainsKey(data[i][j]))
                        {
                            GemEffectColor gemFx = AllPosBaoShi[data[i][j]].GetComponentInChildren<GemEffectColor>();
                            // Pieces without a GemEffectColor child are skipped and add nothing to
                            // the timing.
                            if (!gemFx) continue;
                            gemColor = Singleton<BaoShiMiChengModel>.Instance.GewRowList[(data[i][j])];
                            // The third piece of the group is the origin for the TuoWeiMove trail,
                            // so groups need at least three pieces.
                            trans = AllPosBaoShi[data[i][2]].transform;
                            // A group worth more than the bet is treated as big. Its pieces start
                            // 0.2 s apart, and each gets a time that shrinks by 0.2 s per piece,
                            // so start plus time is equal for every piece. With 5 pieces: 0.2 +
                            // 1.0 = 1.0 + 0.2 = 1.2 s.
                            if (GetAwardGold(Singleton<BaoShiMiChengModel>.Instance.GewRowList[(data[i][j])], data[i].Count) > Singleton<BaoShiMiChengModel>.Instance.userButNum)
                            {
                                isBomb_100 = true;
                                yield return new WaitForSeconds(0.2f);
                                BaoShiMiCheng_SoundList.PlayBomb_0();
                                time = (data[i].Count - j) * 0.2f;
                                gemFx.ChooseGemColor((GemColor)Singleton<BaoShiMiChengModel>.Instance.GewRowList[(data[i][j])], true);
                                gemFx.ShowBomb((GemColor)Singleton<BaoShiMiChengModel>.Instance.GewRowList[(data[i][j])], time, true);
                                gemFx.ShowKuang();
                            }
                            else
                            {
                                // Ordinary groups fire all pieces at once with time 0; the
                                // per-piece sound plays only during the round's first group.
                                if (isBombPlay)
                                {
                                    BaoShiMiCheng_SoundList.PlayBomb_0();
                                }
                                gemFx.ChooseGemColor((GemColor)Singleton<BaoShiMiChengModel>.Instance.GewRowList[(data[i][j])], false);
                                gemFx.ShowBomb((GemColor)Singleton<BaoShiMiChengModel>.Instance.GewRowList[(data[i][j])], time, false);
                            }
                        }
                    }
                    // Waits 0.6 s plus the last piece's time. For a big group that time is 0.2 s,
                    // landing just after the staggered pieces finish.
                    yield return new WaitForSeconds(0.6f + time);
                    long gold = GetAwardGold(gemColor, data[i].Count);
                    // The award uses the last piece's color and the group size, and is multiplied
                    // by FcmReward before it is added. The HUD shows the unmultiplied amount.
                    Singleton<BaoShiMiChengModel>.Instance.userAwardGold += (long)(gold * Singleton<UserInfoModel>.Instance.FcmReward);
                    SetHUD(gold, isBomb_100);
                    isBombPlay = false;
                    if (isBomb_100)
                    {
                        BaoShiMiCheng_SoundList.PlayBomb_100();
                    }
                    else
                    {
                        BaoShiMiCheng_SoundList.PlayBomb_1();
                    }
                    TuoWeiMove.Show(gemColor, data[i].Count, trans);
                }
                Singleton<BaoShiMiChengController>.Instance.PlayingReset(data);
            }

            /// <summary>
            /// 产生宝石
            /// </summary>
            /// <returns></returns>
            public IEnumerator MoveGewList(bool isTrue)
            {
                int MissionID = Singleton<BaoShiMiChengModel>.Instance.MissionID;
                BaoShiPos RowColumnNum = Singleton<BaoShiMiChengModel>.Instance.GetPlayingRowColumnNum();
                List<List<BaoShiPos>> PlayingGewList = Singleton<BaoShiMiChengModel>.Instance.PlayingGewList;
                float time = 0;
                float delayTime = 0;
                for (int i = 0; i < PlayingGewList.Count; i++)
                {
                    for (int j = 0; j < PlayingGewList[i].Count; j++)
                    {
                        if (AllPosBaoShi.ContainsKey(PlayingGewList[i][j]))
                        {
                            var tp = AllPosBaoShi[PlayingGewList[i][j]].GetComponent<TweenPosition>();
                            // Starts from the piece's current spot, capped at y 600, so pieces
                            // parked high above the grid fall from no higher than 600.
                            tp.from =
                                new Vector3(AllPosBaoShi[PlayingGewList[i][j]].transform.localPosition.x,
                                    AllPosBaoShi[PlayingGewList[i][j]].transform.localPosition.y > 600 ? 600 : AllPosBaoShi[PlayingGewList[i][j]].transform.localPosition.y,
                                    0);
                            tp.to = GewEndPos(MissionID, i, j);
                            if (tp.from != tp.to)
                            {
                                tp.ResetToBeginning();
                                // Duration scales with fall distance: from y 600 to y -370 is 970
                                // units, about 0.66 s.
                                tp.duration = GetDropTime(tp.from.y - tp.to.y);
                                // Delay grows with column plus row, 0.08 s per step, so later
                                // columns and higher rows land later; delayTime and time track the
                                // latest start and finish.
                                tp.delay = i * 0.08f + j * 0.08f;
                                delayTime = delayTime < tp.delay ? tp.delay : delayTime;
                                time = time < tp.duration + tp.delay ? tp.duration + tp.delay : time;
                                tp.PlayForward();
                                tp.enabled = true;

                                // Pieces that actually fall to below y 350, the grid area, get the
                                // drop sound when they land. Earlier finish callbacks on the tween
                                // are removed first so sounds do not stack across rounds.
                                if (tp.from.y != tp.to.y && tp.to.y < 350)
                                {
                                    for (int tw = 0; tw < tp.onFinished.Count; tw++)
                                    {
                                        tp.RemoveOnFinished(tp.onFinished[tw]);
                                    }
                                    tp.AddOnFinished(() =>
                                    {
                                        BaoShiMiCheng_SoundList.PlayDrop();
                                    });
                                }
                            }
                        }
                    }
                }
                List<BaoShiPos> WaitingGewList = Singleton<BaoShiMiChengModel>.Instance.WaitingGewList;
                for (int i = 0; i < WaitingGewList.Count; i++)
                {
                    if (AllPosBaoShi.ContainsKey(WaitingGewList[i]))
                    {
                        var tp = AllPosBaoShi[WaitingGewList[i]].GetComponent<TweenPosition>();
                        tp.from = AllPosBaoShi[WaitingGewList[i]].transform.localPosition;
                        // Waiting piece i moves to column i at row index equal to the row count,
                        // which GewEndPos places at the waiting height of y 360.
                        tp.to = GewEndPos(MissionID, i, RowColumnNum.Row);
                        if (tp.from != tp.to)
                        {
                            tp.ResetToBeginning();
                            // Waiting pieces start 0.1 s before the last grid piece starts and
                            // keep their previous tween duration.
                            tp.delay = delayTime - 0.1f;
                            tp.PlayForward();
                            time = time < (tp.duration + tp.delay) ? tp.duration + tp.delay : time;
                            tp.enabled = true;
                        }
                    }
                }
                yield return new WaitForSeconds((isTrue ? time : 0f) + 0.2f);
                StartCoroutine(PlayingKill());
            }

            /// <summary>
            /// Asks the radar for clearable groups. Any groups go to KillBaoShi; none ends the
            /// round. The check on this stops the round logic if the panel has been destroyed.
            /// </summary>
            public IEnumerator PlayingKill()
            {
                List<List<BaoShiPos>> KillList = Singleton<RadarController>.Instance.StartSearch();
                if (this)
                {
                    if (KillList.Count > 0)//有解
                    {
                        StartCoroutine(KillBaoShi(KillList));
                    }
                    else//死局
                    {
                        // Ends the round on the server, marks play stopped and restores the labels
                        // for the current auto state.
                        Singleton<BaoShiMiChengNet>.Instance.Send_BaoShiMiChengEndGameReq_ID(Singleton<BaoShiMiChengModel>.Instance.RoundID);

                        Singleton<BaoShiMiChengModel>.Instance.isPlay = false;
                        PlayAutoTexiao(Singleton<BaoShiMiChengModel>.Instance.isAuto);
                        yield return new WaitForSeconds(0.4f);
                        // Pays out the award and then waits until neither the result display nor
                        // bombs are playing before re-enabling buttons. The bet button stays
                        // greyed in auto mode.
                        StartCoroutine(AddGlod());
                        yield return new WaitUntil(() => { return !Singleton<BaoShiMiChengModel>.Instance.isPlayResult && !Singleton<BaoShiMiChengModel>.Instance.isPlayBomb; });
                        SetBtnButNumColor(!Singleton<BaoShiMiChengModel>.Instance.isAuto);
                        SetBtnStartColor(true);
                        // With no bricks left, mission 3 or higher moves to the final reward list;
                        // lower missions refill to 15 bricks and go to the next mission.
                        if (Singleton<BaoShiMiChengModel>.Instance.RemainBrickNum <= 0)
                        {
                            if (Singleton<BaoShiMiChengModel>.Instance.MissionID >= 3)
                            {
                                //播放结算面板
                                yield return new WaitUntil(() => { return !Singleton<BaoShiMiChengModel>.Instance.isPlayResult && !Singleton<BaoShiMiChengModel>.Instance.isPlayBomb; });
                                Singleton<BaoShiMiChengController>.Instance.SendFinalRewardListReq();
                            }
                            else
                            {
                                Singleton<BaoShiMiChengModel>.Instance.RemainBrickNum = 15;
                                Singleton<BaoShiMiChengModel>.Instance.MissionID++;
                                yield return new WaitUntil(() => { return !Singleton<BaoShiMiChengModel>.Instance.isPlayResult && !Singleton<BaoShiMiChengModel>.Instance.isPlayBomb; });
                                // Clears the old board, shows the upgrade loading panel and waits
                                // its time, using 2 s when that time is 0, before redrawing the
                                // new mission.
                                ResetBaoShi();
                                Singleton<BaoShiMiChengController>.Instance.ShowUpgradeLoadingPanel();
                                yield return new WaitForSeconds(UpgradeLoadingPanel.time == 0 ? 2f : UpgradeLoadingPanel.time);
                                showBg();
                                //未加载完毕设置为2s
                                yield return new WaitForSeconds(UpgradeLoadingPanel.time == 0 ? 2f : UpgradeLoadingPanel.time);
                                // After the second wait, auto mode starts the next round on its
                                // own.
                                if (Singleton<BaoShiMiChengModel>.Instance.isAuto)
                                {
                                    Singleton<BaoShiMiChengController>.Instance.StartGame();
                                }
                            }
                        }
                        else
                        {
                            // With bricks left, auto mode starts the next round once the result
                            // and bomb displays have finished.
                            if (Singleton<BaoShiMiChengModel>.Instance.isAuto)
                            {
                                yield return new WaitUntil(() => { return !Singleton<BaoShiMiChengModel>.Instance.isPlayResult && !Singleton<BaoShiMiChengModel>.Instance.isPlayBomb; });
                                Singleton<BaoShiMiChengController>.Instance.StartGame();
                            }
                        }
                    }
                }
            }

            //开始的位置
            public Vector3 GewStartPos(int MissionID, int Column, int Row)
            {
                Vector3 origin = MissionID == 3 ? this.origin - new Vector3(spacingX, 0, 0) : this.origin;

                return new Vector3(origin.x + Column * spacingX, waitY * 2 + Row * spacingY, 0);
            }
            //结束的位置
            public Vector3 GewEndPos(int MissionID, int Column, int Row)
            {
                Vector3 origin = MissionID == 3 ? this.origin - new Vector3(spacingX, 0, 0) : this.origin;
                BaoShiPos RowColumnNum = Singleton<BaoShiMiChengModel>.Instance.GetPlayingRowColumnNum();
                if (Row < RowColumnNum.Row)
                {
                    return origin + new Vector3(Column * spacingX, Row * spacingY, 0);
                }
                else if (Row < RowColumnNum.Row + 1)
                {
                    return new Vector3(origin.x + Column * spacingX, waitY, 0);
                }
                else
                {
                    return new Vector3(origin.x + Column * spacingX, waitY * 2 + Row * spacingY, 0);
                }
            }
            #endregion

            #region 按钮事件
            //设置炮弹选择界面
            private void SetBetItemInfo()
            {
                List<long> ButNums = Singleton<BaoShiMiChengModel>.Instance.ButNums;
                if (ButNums.Count <= 0)
                {
                    return;
                }
                //炮弹倍数设置为最高级别
                Singleton<BaoShiMiChengModel>.Instance.userButNum = ButNums[SetDefaultBet()];
                CurrentBetMultiple.GetComponent<UILabel>().text = "X" + Singleton<BaoShiMiChengModel>.Instance.userButNum;
                BetItem.SetActive(false);
                for (int i = 0; i < ButNums.Count; i++)
                {
                    GameObject go = GameObject.Instantiate(BetItem);
                    go.transform.parent = BetItem.transform.parent;
                    go.transform.localScale = Vector3.one;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.transform.localPosition = Vector3.zero;
                    TweenPosition tp = go.GetComponent<TweenPosition>();
                    tp.from = go.transform.localPosition;
                    tp.to = new Vector3(0, 59 * i, 0);
                    go.transform.Find("BetMultiple").GetComponent<UILabel>().text = "X" + ButNums[i];
                    // Only the option matching the current bet gets the highlighted background;
                    // PlayBetListAnim refreshes this each time the list moves.
                    if (ButNums[i] == Singleton<BaoShiMiChengModel>.Instance.userButNum)
                    {
                        go.transform.Find("BetBg").GetComponent<UISprite>().spriteName = "bg_multiple2";
                    }
                    // The bet value rides on the clone itself, and OnClickBetItem reads it back
                    // from the clicked background's parent.
                    GameObjectData.Get(go).SetValue(ButNums[i]);
                    UIEventListener.Get(Global.FindChild(go.transform, "BetBg")).onClick = OnClickBetItem;
                    go.SetActive(false);
                    BetItemList.Add(go);
                }
            }

            /// <summary>
            /// 获取默认金额
            /// </summary>
            /// <returns></returns>
            private int SetDefaultBet()
            {
                int defaultIndex = 0;
                List<Cfg_BSMC> baoshiList = Singleton<CfgData>.Instance.Cfg_BSMCs;
                if (baoshiList.Count > 0)
                {
                    string[] DefaultBetNums = baoshiList[0].DefaultBetNum.Split('|');
                    for (int i = 0; i < DefaultBetNums.Length; i++)
                    {
                        if (Singleton<UserInfoModel>.Instance.UserInfo.Money1 >= (int.Parse(DefaultBetNums[i])))
                        {
                            defaultIndex = i;
                        }
                    }
                }
                return defaultIndex;
            }
            /// <summary>
            /// 选择炮弹界面点击事件
            /// </summary>
            /// <param name="btu"></param>
            private void OnClickBetItem(GameObject btu)
            {
                // The click lands on the BetBg child, so the stored value is read from its parent,
                // the option clone.
                Singleton<BaoShiMiChengModel>.Instance.userButNum = (long)GameObjectData.Get(btu.transform.parent.gameObject).Data;
                CurrentBetMultiple.GetComponent<UILabel>().text = "X" + Singleton<BaoShiMiChengModel>.Instance.userButNum;
                PlayBetListAnim(false);
                isPlayBet = false;
            }
            /// <summary>
            /// Last direction asked of PlayBetListAnim; OnTPFinish01 reads it to know whether the
            /// list just opened or closed.
            /// </summary>
            bool isPlayTrue = true;
            /// <summary>
            /// 播放选择炮弹界面
            /// </summary>
            private void PlayBetListAnim(bool isTrue)
            {
                if (BetItemList.Count <= 0)
                {
                    return;
                }

                isPlayTrue = isTrue;

                // The last option travels farthest, so its tween is the one watched. Old finish
                // callbacks are cleared first so OnTPFinish01 is registered once per call.
                TweenPosition tween01 = BetItemList[BetItemList.Count - 1].GetComponent<TweenPosition>();
                for (int i = 0; i < tween01.onFinished.Count; i++)
                {
                    tween01.RemoveOnFinished(tween01.onFinished[i]);
                }
                tween01.AddOnFinished(OnTPFinish01);

                for (int i = 0; i < BetItemList.Count; i++)
                {
                    if (Singleton<BaoShiMiChengModel>.Instance.userButNum == (long)GameObjectData.Get(BetItemList[i]).Data)
                    {
                        BetItemList[i].transform.Find("BetBg").GetComponent<UISprite>().spriteName = "bg_multiple2";
                    }
                    else
                    {
                        BetItemList[i].transform.Find("BetBg").GetComponent<UISprite>().spriteName = "bg_multiple1";
                    }
                    TweenPosition tw = BetItemList[i].GetComponent<TweenPosition>();
                    if (isTrue)
                    {
                        BetItemList[i].SetActive(true);
                        tw.PlayForward();
                    }
                    else
                    {
                        // Closing resets the arrow and plays every option back toward the button.
                        BtnButNum.transform.parent.Find("Sprite").localEulerAngles = Vector3.zero;
                        tw.PlayReverse();
                    }
                }
            }

            /// <summary>
            /// Runs when the list finishes moving: it re-enables the bet button, hides the options
            /// after a close, and lets the options take clicks only while the list is open.
            /// </summary>
            void OnTPFinish01()
            {
                BtnButNum.GetComponent<BoxCollider>().enabled = true;
                BtnButNum.GetComponent<ButtonEx>().enabled = true;
                if (!isPlayTrue)
                {
                    for (int i = 0; i < BetItemList.Count; i++)
                    {
                        BetItemList[i].SetActive(false);
                    }
                }

                for (int i = 0; i < BetItemList.Count; i++)
                {
                    BetItemList[i].GetComponentInChildren<BoxCollider>().enabled = isPlayTrue;
                }
            }
            #endregion


            /// <summary>
            /// Turns the Animator on the "Common" child on or off and plays the move sound. It
            /// returns the current state's length so the caller can wait for it.
            /// </summary>
            public float TongGuan(bool isTrue = true)
            {
                var anim = Global.FindChild<Animator>(transform, "Common");
                anim.enabled = isTrue;
                BaoShiMiCheng_SoundList.PlayMove();
                return anim.GetCurrentAnimatorStateInfo(0).length;
            }

            /// <summary>
            /// Puts the three Common parts back at their local origin, destroys every piece and
            /// empties AllPosBaoShi. In auto mode it replaces any running coroutines with a
            /// 5-second countdown to the next round.
            /// </summary>
            public void FuWei()
            {
                GameObject commonGo = Global.FindChild(transform, "Common");
                Global.FindChild(commonGo.transform, "LeftCommon").transform.localPosition = Vector3.zero;
                Global.FindChild(commonGo.transform, "MiddleCommon").transform.localPosition = Vector3.zero;
                Global.FindChild(commonGo.transform, "RightCommon").transform.localPosition = Vector3.zero;
                foreach (var kv in AllPosBaoShi)
                {
                    Destroy(kv.Value);
                }
                AllPosBaoShi.Clear();
                if (Singleton<BaoShiMiChengModel>.Instance.isAuto)
                {
                    StopAllCoroutines();
                    StartCoroutine(AutoStartGame(5));
                }
            }

            //第二次及以后倒计时等待界面处理
            private IEnumerator AutoStartGame(int s)
            {
                yield return new WaitForSeconds(1f);
                // DateTime ticks are 100 ns each, so one second is 10,000,000 ticks.
                endtime = DateTime.Now.Ticks + s * 10000000;
                while (endtime >= DateTime.Now.Ticks)
                {
                    NextWaitting.SetActive(true);
                    // Integer division truncates: 4.6 s remaining shows "4", and the last
                    // half-second shows "0".
                    CountDown.GetComponent<UILabel>().text = ((endtime - DateTime.Now.Ticks) / 10000000).ToString();
                    yield return new WaitForSeconds(0.5f);
                }
                NextWaitting.SetActive(false);
                if (Singleton<BaoShiMiChengModel>.Instance.isAuto)
                {
                    Singleton<BaoShiMiChengController>.Instance.StartGame();
                    Singleton<BaoShiMiChengModel>.Instance.isPlay = true;
                }
            }

            public static int index = 0;


            #endregion

            #region 宝石下落声音处理
            /// <summary>
            /// Plays num drop sounds, the first at once and the rest 0.04 to 0.08 s apart; mission
            /// 1 gives 9 sounds.
            /// </summary>
            IEnumerator PlayBaoShiDrop(int num)
            {
                for (int i = 0; i < num; i++)
                {
                    float t = i == 0 ? 0 : (UnityEngine.Random.Range(0.04f, 0.08f));
                    yield return new WaitForSeconds(t);
                    BaoShiMiCheng_SoundList.PlayDrop();
                }
            }
            #endregion

            #region 计算宝石掉落时间
            /// <summary>
            /// Converts a fall distance in local units to seconds at 1470 units per second.
            /// </summary>
            private float GetDropTime(float m)
            {
                return m / 1470f;
            }
            #endregion
        }
    }
}
