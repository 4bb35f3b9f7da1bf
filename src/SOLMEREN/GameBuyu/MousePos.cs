/*
 * Turns the player's fire input into cannon shots: pointer presses, the space hotkey, auto fire
 * and lock auto fire. Each source feeds one Fire coroutine. Fire works out a target point, stops
 * on any blocking condition, and sends at most bulletPerSec shots per second. Update restarts Fire
 * while either auto mode is on. The runing flag keeps only one loop going. The component also
 * draws a custom cursor and maps arrow hotkeys to bullet level and cannon rotation. When focus
 * returns after more than ten seconds away, it reloads the scene.
 */
using SOLMEREN.Common.Model;
using SOLMEREN.DaoDanDuoBao;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Lib;
using SOLMEREN.Newbie;
using SOLMEREN.NewPaTa;
using SOLMEREN.UserInfo;
using Msg;
using System.Collections;
using System;
using UnityEngine;

namespace SOLMEREN.GameBuyu {
    public class MousePos : MonoBehaviour {
        /// <summary>
        /// Last aim point in screen coordinates. Start sets it to the screen centre. Fire
        /// overwrites it with the mouse position while pressed, or with a fish position for cannon
        /// 222. The left and right hotkeys also set it under auto fire.
        /// </summary>
        private Vector3 pos = Vector3.zero;
        private int _mouseWidth = 100;
        private int _mouseHeight = 100;
        /// <summary>
        /// Result of the most recent SendFireCMD; it gates the IsFire "1_" event.
        /// </summary>
        private bool isFireSuccess = true;
        /// <summary>
        /// Local time tick of the last sent shot. Fire uses it for the rate limit, and Update uses
        /// it to decide when to restart Fire.
        /// </summary>
        private long lastTick;
        private bool isPressed;
        /// <summary>
        /// Static, so it is shared by all instances. It keeps the Fire loop running with nothing
        /// pressed.
        /// </summary>
        public static bool autoFire = false;
        /// <summary>
        /// Also keeps the Fire loop running, and makes the left and right rotation hotkeys do
        /// nothing.
        /// </summary>
        public static bool lockAutoFire = false;
        [HideInInspector]
        public bool isSpaceFire;
        public Texture mouseTexture;
        //222鱼炮自动锁定最大的鱼
        private int Cannon222FishId = 0;
        static MousePos instance = null;
        /// <summary>
        /// True while a Fire loop is running. Later Fire coroutines see it and exit at once.
        /// </summary>
        public bool runing;
        /// <summary>
        /// Fire rewrites this before each send: 10 under passive KuangBao, otherwise 5. The minimum
        /// gap between shots is 10,000,000 / bulletPerSec ticks.
        /// </summary>
        public static int bulletPerSec = 5;//每秒发射五炮
        public static float bulletSoundPerSec = 5.5f;// 每秒5.5次炮击
        private bool showStartPlace = true;
        /// <summary>
        /// Hides the system cursor while the pointer is over this object, so OnGUI draws
        /// mouseTexture in its place.
        /// </summary>
        private void OnHover(bool isOver) {
            if (isOver) {
                Cursor.visible = false;
            } else {
                Cursor.visible = true;
            }
        }

        /// <summary>
        /// Restores the cursor and removes the click and hotkey listeners added in Start, so a
        /// destroyed instance gets no more events.
        /// </summary>
        void OnDestroy() {
            Cursor.visible = true;
            UIEventListener.Get(gameObject).onClick -= this.onClick;
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.HotKeyDownSpace, HotKeyDownSpaceClick);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.HotKeyUpSpace, HotKeyUpSpaceClick);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.HotKeyDownDown, HotKeyDownDownClick);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.HotKeyDownUp, HotKeyDownUpClick);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.HotKeyDownLeft, HotKeyDownLeftClick);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.HotKeyDownRight, HotKeyDownRightClick);
        }

        /// <summary>
        /// Input.mousePosition starts at the bottom left and GUI starts at the top left, so y is
        /// flipped. Half the size is then subtracted to centre the texture. Example: mouse (500,
        /// 300) on a 1080-high screen gives a 100×100 rect at (450, 730).
        /// </summary>
        void OnGUI() {
            if (!Cursor.visible) {
                GUI.DrawTexture(new Rect(Input.mousePosition.x - _mouseWidth / 2, Screen.height - Input.mousePosition.y - _mouseHeight / 2, _mouseWidth, _mouseHeight), mouseTexture);
            }
        }

        public Vector3 getPressPos() {
            return pos;
        }

        public void setPressVector3(Vector3 v) {
        }       

        public static MousePos GetOne() {
            return instance;
        }

        /// <summary>
        /// Waits 3 seconds, then shows tip 2 for 3 seconds.
        /// </summary>
        private IEnumerator lateShowTips() {
            yield return new WaitForSeconds(3f);
            GameTipsPanel.Show(2, 3f, true);
        }

        /// <summary>
        /// The YStorage key is per user id. It is written before the game type is checked, so it
        /// counts as shown even outside XinShouChang.
        /// </summary>
        void Start() {
            instance = this.gameObject.GetComponent<MousePos>();
            //新手场显示锁定提示
            if (YStorage.GetString(Singleton<UserInfoModel>.Instance.Id.ToString() + "_Newbie_Show_SuoDing_Tips_") != "true") {
                YStorage.SetString(Singleton<UserInfoModel>.Instance.Id.ToString() + "_Newbie_Show_SuoDing_Tips_", "true");
                if (Game.GetOne().GetGameType() == GameType.XinShouChang) {
                    StartCoroutine(lateShowTips());
                }
            }

            pos = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            // onPress replaces any earlier press handler on this object, while onClick is added to
            // the existing ones.
            UIEventListener.Get(this.gameObject).onPress = this.onPress;
            UIEventListener.Get(gameObject).onClick += this.onClick;

            //快捷键注册
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.HotKeyDownSpace, HotKeyDownSpaceClick);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.HotKeyUpSpace, HotKeyUpSpaceClick);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.HotKeyDownDown, HotKeyDownDownClick);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.HotKeyDownUp, HotKeyDownUpClick);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.HotKeyDownLeft, HotKeyDownLeftClick);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.HotKeyDownRight, HotKeyDownRightClick);

            // Starting lastTick at now keeps Update from starting Fire straight away under auto
            // fire.
            lastTick = ServerTime.GetOne().GetLocalTimeTick();

            // After 0.5 seconds, opens the cannon menu if the player's cannon exists by then.
            DelayedTask.Instance.AddDelayedTask(delegate () {
                if (Cannon.GetRolePao()) {
                    Cannon.GetRolePao().OpenPaoMenu();
                }
            }, 0.5f);
        }


        //快捷键=========================================

        private void HotKeyDownSpaceClick(object o) {
            //新手抽奖面板不做处理
            if (NewbieGuide.newbieTips()) {
                if (Singleton<ChouJiangController>.Instance.pnl != null || Singleton<ChouJiangController>.Instance.pnl2 != null) {
                    return;
                }
            }
            // Space aims through the Vector3.zero path in Fire, not at the pointer.
            isSpaceFire = true;
            onPressAction(true);
        }

        private void HotKeyUpSpaceClick(object o) {
            onPressAction(false);
        }

        /// <summary>
        /// The up hotkey raises the bullet level and the down hotkey lowers it, only when the
        /// player's cannon exists.
        /// </summary>
        private void HotKeyDownUpClick(object o) {
            Cannon cannon = Cannon.GetRolePao();
            if (cannon) {
                cannon.OnAddCannonBullet(null);
            }
        }

        private void HotKeyDownDownClick(object o) {
            Cannon cannon = Cannon.GetRolePao();
            if (cannon) {
                cannon.OnDecCannonBullet(null);
            }
        }

        /// <summary>
        /// Rotation is ignored while lock auto fire or the SuoDing skill holds the aim.
        /// </summary>
        private void HotKeyDownLeftClick(object o) {
            if (lockAutoFire || Singleton<SkillModel>.Instance.isSuoDing) {
                return;
            }
            Cannon cannon = Cannon.GetRolePao();
            if (cannon) {
                cannon.HotKeyRotation(true);
                if (autoFire) {
                    // Under auto-fire the aim point is rebuilt as a point 100 units from the seat
                    // along the new angle in radians, so later auto shots follow the hotkey rotation.
                    float newX = cannon.PitX + 100 * Mathf.Cos(cannon.RotationHudu);
                    float newY = cannon.PitY + 100 * Mathf.Sin(cannon.RotationHudu);
                    pos = PositionUtil.Default2RealPos(new Vector3(newX, newY, 0));
                }
            }
        }

        /// <summary>
        /// Mirrors HotKeyDownLeftClick, rotating the other way.
        /// </summary>
        private void HotKeyDownRightClick(object o) {
            if (lockAutoFire || Singleton<SkillModel>.Instance.isSuoDing) {
                return;
            }
            Cannon cannon = Cannon.GetRolePao();
            if (cannon) {
                cannon.HotKeyRotation(false);
                if (autoFire) {
                    float newX = cannon.PitX + 100 * Mathf.Cos(cannon.RotationHudu);
                    float newY = cannon.PitY + 100 * Mathf.Sin(cannon.RotationHudu);
                    pos = PositionUtil.Default2RealPos(new Vector3(newX, newY, 0));
                }
            }
        }


        //快捷键================================================

        private void onPress(GameObject go, bool aa) {
            // A pointer press only counts when the player's cannon exists, and it always switches
            // off the space-fire target.
            if (Cannon.GetRolePao()) {
                isSpaceFire = false;
                onPressAction(aa);
            }
        }

        /// <summary>
        /// A press starts Fire unless auto fire is on; in that case Update is already driving the
        /// loop. A release marks isPosFire and posts IsFire "0_&lt;id&gt;". The next successful
        /// shot posts "1_&lt;id&gt;" and clears the flag, so each release is followed by one "1_"
        /// event.
        /// </summary>
        private void onPressAction(bool aa) {
            isPressed = aa;
            if (isPressed) {//是否按下炮台
                if (autoFire) return;
                StartCoroutine(Fire());
            } else {
                isPosFire = true;
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.IsFire, "0_" + Singleton<UserInfoModel>.Instance.Id);
            }
        }

        /// <summary>
        /// Any click on this object closes the cannon menu.
        /// </summary>
        private void onClick(GameObject go) {
            if (Cannon.GetRolePao()) {
                Cannon.GetRolePao().HidePaoMenu();
            }
        }

        /// <summary>
        /// On the first call for this component, hides the cannon menu and shows tip 1 for 3
        /// seconds. Exceptions are logged, then rethrown.
        /// </summary>
        IEnumerator Fire() {
            Cannon rolePao = Cannon.GetRolePao();
            try {
                if (showStartPlace) {
                    if (rolePao) {
                        rolePao.HidePaoMenu();
                    }
                    GameTipsPanel.Show(1, 3f, true);
                    showStartPlace = false;
                }
            } catch (Exception e) {
                Debug.Log(e.Message);
                throw;
            }
            if (runing) { yield break; } //同一时间只允许一个协成在运行
            runing = true;
            //当按下炮台或者自动发炮时使用循环
            while (isPressed || autoFire || lockAutoFire) {
                if (isPressed) {
                    pos = Input.mousePosition;//默认为背景坐标
                }


                Vector3 v = PositionUtil.RealPos2Default(pos);//转换得到背景坐标
                if (isSpaceFire) {
                    v = Vector3.zero;
                }
                try {
                    // A target outside the rectangle at (-10, -10) sized 1930 by 1090 skips this
                    // pass without ending the loop.
                    if (PositionUtil.InRange(v, new Rect(-10f, -10f, 1930f, 1090f)) && User.Role != null) {//是否按到屏幕
                        // When a lock, KuangBao or DanTou skill is active or ready, a press picks
                        // the fish under the cursor. If the skill is only ready, the pick is sent
                        // as the skill request and the coroutine ends. If it is active, the aim
                        // moves to that fish and the lock is recorded.
                        if (Singleton<SkillModel>.Instance.isSuoDing || Singleton<SkillModel>.Instance.isSuoDingReady ||
                            Singleton<SkillModel>.Instance.isKuangBao || Singleton<SkillModel>.Instance.isKuangBaoReady ||
                            Singleton<SkillModel>.Instance.isDanTouReady || Singleton<SkillModel>.Instance.isDanTou) {
                            if (isPressed) {
                                FishBase trackFish = Singleton<FishManager>.Instance.GetFishByPos(v);//光标落点的鱼
                                if (trackFish != null) {
                                    YLog.Log("=========点中的鱼" + trackFish.Data.id + " 鱼类型：" + trackFish.Data.GetName());
                                    Singleton<SkillModel>.Instance.selectFishId = trackFish.Data.id;

                                    if (Singleton<SkillModel>.Instance.isSuoDingReady || Singleton<SkillModel>.Instance.isKuangBaoReady ||
                                    Singleton<SkillModel>.Instance.isDanTouReady) {
                                        //发送技能请求
                                        Singleton<SkillController>.Instance.selectFish();
                                        runing = false;
                                        yield break;
                                    }
                                    if (Singleton<SkillModel>.Instance.isSuoDing || Singleton<SkillModel>.Instance.isKuangBao
                                    || Singleton<SkillModel>.Instance.isDanTou) {
                                        AimManager.ShowUserAim(User.Role.Id, Singleton<SkillModel>.Instance.selectFishId);
                                        UserData.setLockFish(User.Role.Id, Singleton<SkillModel>.Instance.selectFishId);
                                        AimManager.HideNormalAim();
                                    }
                                } else {
                                    YLog.Log("=========点空了");
                                }
                                // Clearing isPressed makes a held press pick only once. Unless an
                                // auto mode is on, the loop ends after this pass.
                                isPressed = false;
                            }
                            // With a skill on, shots go to the player's locked fish whenever it
                            // still exists; otherwise v stays as computed.
                            FishBase f = Singleton<FishManager>.Instance.GetFish(User.Role.lockFishId);
                            if (f != null) {
                                v = f.GetFishPos();
                            }
                        } else if (Cannon.GetRolePao().cannonId == 222 && !isPressed && autoFire) {
                            //最大化发炮需要替换
                            if (ReplaceFish()) {
                                Cannon222FishId = Singleton<FishManager>.Instance.GetSceneMaxFish();
                            }
                            FishBase fish = Singleton<FishManager>.Instance.GetFish(Cannon222FishId);
                            if (fish) {
                                v = fish.GetFishPos();
                                pos = PositionUtil.Default2RealPos(v);


                            }
                        }
                        GameObject userPit = Director.GotUserPit((uint)Singleton<UserInfoModel>.Instance.Id);//拿到炮台对象

                        //多种情况下不允许发炮{炮台炸了}{水波效果中}{还有一些面板弹出的时候权限将不被锁定:宝箱鱼、全屏炸弹鱼、捕获提示、配牌}
                        if (userPit == null) break;
                        if (WaterWave.isWaving()) break;
                        if (UnlockCannonTipsPanel.isShowing()) break;
                        if (NewbieGuide.isNewbieLocked()) break;
                        if (Game.GetOne().isPlayingDaoDanDuoBao() && !Singleton<DaoDanDuoBaoModel>.Instance.isCanFire) break;

                        if (Window_BeginnerGuide.needUserClick) break;
                        if (userPit.GetComponent<Cannon>().IsStartAimPlayEnd) break;
                        if (!Singleton<UserInfoNet>.Instance.IsFire_CurMultiple30) break;

                        // In NewPaTa, firing also stops when the story controller disallows it, or
                        // when the player is dizzy or silenced while a story or multi-player panel
                        // is open.
                        if (Game.GetOne().IsPlayNewPaTa()) {
                            if (!SingletonMonoBehaviour<StoryModeController>.Instance.IsFire) {
                                break;
                            }
                            if (SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModeInGame != null || SingletonMonoBehaviour<StoryModeController>.Instance.mDuoRenPanel != null) {
                                if (PlayerStatus.GetPlayerStatus((uint)Singleton<UserInfoModel>.Instance.Id) != null) {

                                    if (PlayerStatus.GetPlayerStatus((uint)Singleton<UserInfoModel>.Instance.Id).IsDizziness) {//眩晕状态不能发炮
                                        break;
                                    }
                                    if (PlayerStatus.GetPlayerStatus((uint)Singleton<UserInfoModel>.Instance.Id).IsSilence) {//沉默状态不能发炮
                                        break;
                                    }
                                }
                            }
                        }
                        //开始发炮
                        if (User.Role != null && User.Role.isBeiDongKuangBao) {
                            bulletPerSec = 10;
                            bulletSoundPerSec = 10f;
                        } else {
                            bulletPerSec = 5;
                            bulletSoundPerSec = 5.5f;
                        }
                        // Adding 333,333 ticks lets a shot go slightly early. At 5 per second the
                        // threshold is 2,000,000 ticks, so a shot is sent once more than 1,666,667
                        // ticks have passed.
                        long delTick = ServerTime.GetOne().GetLocalTimeTick() - lastTick;
                        delTick += 333333L;// 为了防止服务器计时器因为net等延时不准确
                        if (delTick > 10000000L / bulletPerSec) {
                            // FireCall runs before the send, so the idle countdown resets even
                            // when SendFireCMD fails.
                            FireCall();
                            isFireSuccess = userPit.GetComponent<Cannon>().SendFireCMD(v);
                            if (isFireSuccess && isPosFire) {
                                isPosFire = false;
                                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.IsFire, "1_" + Singleton<UserInfoModel>.Instance.Id);
                            }
                            // lastTick moves forward whether or not the send succeeded.
                            lastTick = ServerTime.GetOne().GetLocalTimeTick();
                        }

                        //增加声音
                        if (User.Role.Money1 > 0) {
                            // The sound interval is 1000 / bulletPerSec: 200 at 5 per second, 100
                            // at 10.
                            SoundCommon.StartPlayPao(1000 / bulletPerSec);
                        }
                    }
                } catch (Exception e) {
                    Debug.Log(e.Message);
                    throw;
                }
                yield return new WaitForSeconds(0.05f);//发炮间隔
            }
            runing = false;
            SoundCommon.EndPlayPao();
        }

        /// <summary>
        /// Resets the GetOutTips idle countdown when that object exists in the scene.
        /// </summary>
        private void FireCall() {
            if (GetOutTips.GetOne() != null) {
                GetOutTips.GetOne().MarkLastFire();
            }
        }

        /// <summary>
        /// Returns true when cannon 222 should pick a new target. That is when no id is stored, the
        /// fish is gone, it has left the 1920 by 1080 area, or its death info says this same fish
        /// really died (RealDie 1).
        /// </summary>
        private bool ReplaceFish() {
            bool result = false;
            FishBase fish = Singleton<FishManager>.Instance.GetFish(Cannon222FishId);
            if (Cannon222FishId == 0 || fish == null) {
                result = true;
            }
            if (fish) {
                if (!PositionUtil.InRange(fish.GetFishPos(), new Rect(0f, 0f, 1920f, 1080f))) {
                    result = true;
                }
                else if (fish.Data.DeadInfo != null && fish.Data.DeadInfo.FishId == Cannon222FishId && fish.Data.DeadInfo.RealDie == 1) {
                    result = true;
                }
            }
            return result;
        }




        void Update() {
            if (autoFire || lockAutoFire) {

                // While either auto mode is on, a new Fire starts every frame once more than
                // 1,000,000 ticks have passed since the last shot. The runing guard makes the
                // extra starts exit immediately.
                if (ServerTime.GetOne().GetLocalTimeTick() - lastTick > 1000000L) {

                    StartCoroutine(Fire());

                }
            }
        }


        /// <summary>
        /// 设置自动发炮
        /// </summary>
        /// <param name="isAutoFire"></param>
        public static void SetAutoFire(bool isAutoFire = false) {
            // Switches the instance to the space-fire target, so auto shots use Vector3.zero
            // unless fish targeting replaces it. Calling with no argument turns auto fire off.
            if (GetOne()) {
                GetOne().isSpaceFire = true;
            }
            autoFire = isAutoFire;
        }

        /// <summary>
        /// 设置锁定鱼自动发炮
        /// </summary>
        /// <param name="isAutoFire"></param>
        public static void SetLockAutoFire(bool isAutoFire = false) {
            lockAutoFire = isAutoFire;
        }


        /// <summary>
        /// Set when the press is released and cleared by the next successful shot; it decides when
        /// the IsFire "1_" event is posted.
        /// </summary>
        public static bool isPosFire = true;
        private long lastSoundTick=0;//上一个声音结束时间
        /// <summary>
        /// 0 means focus has not been lost since the component was created.
        /// </summary>
        private long lastFocusTicks=0;//最近一次失去焦点的时间

        /// <summary>
        /// On losing focus, records DateTime ticks and stops the fire sound. On regaining focus
        /// after more than 100,000,000 DateTime ticks (ten seconds), exits the round. In the
        /// SmallGame scene it then leaves the table; elsewhere it reloads the current scene and
        /// sends SceneReadyReq.
        /// </summary>
        private void OnApplicationFocus(bool isFocus) {
            if (isFocus == false) {
                lastFocusTicks = DateTime.Now.Ticks;//记录时间
                SoundCommon.EndPlayPao();
            } else {
                long nowTicks = DateTime.Now.Ticks;
                if (lastFocusTicks != 0 && nowTicks - lastFocusTicks > 10000000 * 10) {//大于10秒尝试重新进入场景
                    Director.ExitRoundGame();
                    if (SceneManager.GetCurrentScene() == "SmallGame") {
                        Singleton<GamePuTongController>.Instance.SendLeaveTabel();
                    } else {
                        Singleton<SceneManager>.Instance.LoadScene(SceneManager.GetCurrentScene(), true);
                        SocketManager.Instance.SendMsg(PCK.SceneReadyReqId, new SceneReadyReq());
                    }
                }
            }
        }


    }
}
