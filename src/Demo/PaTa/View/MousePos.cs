/*
 * Turns mouse presses, space presses and auto-fire flags into cannon shots. A single Fire
 * coroutine loops every 0.05 seconds while any trigger is active and converts the aim point to
 * default-resolution coordinates. A press in lock or DanTou mode picks a fish to lock or to hit,
 * and fire commands go through Pao at most bulletPerSec times a second. Update restarts the
 * coroutine while auto-fire is on, and the static SetAutoFire and SetLockAutoFire switch those
 * flags for callers such as FunctionPanel. While the pointer hovers, mouseTexture is drawn in
 * place of the system cursor.
 */
using Demo.Buyu.Network;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using Demo.PaTa.Model;
using System;
using System.Collections;
using UnityEngine;

namespace Demo.PaTa.View
{
    public class MousePos : MonoBehaviour
    {
        private void OnHover(bool isOver)
        {
            if (isOver)
            {
                Cursor.visible = false;
            }
            else
            {
                Cursor.visible = true;
            }
        }

        private void OnGUI()
        {
            if (!Cursor.visible)
            {
                // GUI space has its origin at the top left while Input.mousePosition starts at the
                // bottom left, so y is flipped with Screen.height. Halving the width and height
                // centres the texture on the pointer, using integer division for odd sizes.
                GUI.DrawTexture(new Rect(Input.mousePosition.x - this.mouseWidth / 2, (float)Screen.height - Input.mousePosition.y - this.mouseHeight / 2, (float)this.mouseWidth, (float)this.mouseHeight), this.mouseTexture);
            }
        }

        public Vector3 getPressPos()
        {
            return this.pos;
        }

        public void setPressVector3(Vector3 v)
        {
        }

        public static MousePos GetOne()
        {
            return MousePos.instance;
        }

        private void Start()
        {
            MousePos.instance = base.gameObject.GetComponent<MousePos>();
            // The aim point is the screen centre until the first press records a real position.
            this.pos = new Vector3((float)(Screen.width / 2), (float)(Screen.height / 2), 0f);
            UIEventListener.Get(base.gameObject).onPress = new UIEventListener.BoolDelegate(this.onPress);
            UIEventListener.Get(base.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClick);
        }

        private void onPress(GameObject go, bool aa)
        {
            this.isSpaceFire = false;
            this.onPressAction(aa);
        }

        public void onSpacePress(bool aa)
        {
            this.isSpaceFire = true;
            this.onPressAction(aa);
        }

        private void onPressAction(bool aa)
        {
            // Releasing only clears isPressed; a running loop then ends at its next check unless
            // an auto-fire flag keeps it going.
            this.isPressed = aa;
            if (this.isPressed)
            {
                base.StartCoroutine(this.Fire());
            }
        }

        private void onClick(GameObject go)
        {
            DanTouPanel.Hide();
        }

        private IEnumerator Fire()
        {
            // runing prevents a second loop, so presses and Update can call StartCoroutine freely
            // while one loop is already firing.
            if (this.runing)
            {
                yield break;
            }
            this.runing = true;
            while (this.isPressed || MousePos.autoFire || MousePos.lockAutoFire)
            {
                if (this.isPressed)
                {
                    // The aim follows the pointer only while pressed; auto-fire keeps using the
                    // last recorded position.
                    this.pos = Input.mousePosition;
                }
                Vector3 v = PositionUtil.RealPos2Default(this.pos);
                if (this.isSpaceFire)
                {
                    // Space and auto-fire shots aim at the default-space origin, unless a locked
                    // fish replaces v below.
                    v = Vector3.zero;
                }
                // The aim must lie within x from -10 to 1920 and y from -10 to 1080, and User.Role
                // must exist; otherwise this pass fires nothing but the loop keeps running.
                if (PositionUtil.InRange(v, new Rect(-10f, -10f, 1930f, 1090f)) && User.Role != null)
                {
                    if (User.Role.IsLocked || User.Role.readyDanTouType > 0)
                    {
                        FishBase fishBase = null;
                        if (this.isPressed)
                        {
                            fishBase = FishBase.GetFishByPos(v);
                            if (fishBase != null)
                            {
                                DebugLog.Info("=========点中的鱼" + fishBase.id);
                                if (User.Role.readyDanTouType > 0)
                                {
                                    DanTouCatchFish danTouCatchFish = new DanTouCatchFish();
                                    danTouCatchFish.dantouType = User.Role.readyDanTouType;
                                    danTouCatchFish.fishId = fishBase.id;
                                    RequestSender.Send_USE_DANTOU_CATCH_FISH_REQUEST(danTouCatchFish);
                                }
                                else
                                {
                                    FunctionPanel.Instance.suodingFish(fishBase.id);
                                }
                            }
                            else
                            {
                                SOLMEREN.Lib.YLog.Log(new object[] { "=========点空了" });
                            }
                            // The press is used up after one pick, so a click in lock or DanTou
                            // mode selects once instead of firing continuously.
                            this.isPressed = false;
                        }
                        // When a lock target exists, v is replaced with that fish's position so
                        // shots track it.
                        FishBase one = FishBase.GetOne(User.Role.lockFishId);
                        if (one != null)
                        {
                            v = one.GetFishPos();
                        }
                    }
                    if (Window_Mall.instance != null)
                    {
                        // An open mall, or a boss that cannot be attacked, ends the loop; runing
                        // is then reset and the cannon sound stopped after it.
                        break;
                    }
                    if (JiXieBossPanel.GetOne() != null && !JiXieBossPanel.GetOne().GetBossCanAttack())
                    {
                        break;
                    }
                    long num = DateTime.Now.Ticks - this.lastTick;
                    // Adding 333333 ticks (about 33 ms) lets a shot through slightly early. With
                    // bulletPerSec at 5 the threshold is 10000000 / 5 = 2000000 ticks, so a shot
                    // fires once about 1666667 ticks (0.167 s) have passed since lastTick.
                    num += 333333L;
                    if (num > 10000000L / MousePos.bulletPerSec)
                    {
                        this.FireCall();
                        this.isFireSuccess = Pao.Instance.SendFireCMD(v);
                        this.lastTick = DateTime.Now.Ticks;
                    }
                    // Example: with bulletPerSec at 5, 1000 / 5 = 200 is passed to the sound call
                    // on every pass that reaches here, whether or not a shot fired.
                    SoundCommon.StartPlayPao(1000 / MousePos.bulletPerSec);
                }
                yield return new WaitForSeconds(0.05f);
            }
            this.runing = false;
            SoundCommon.EndPlayPao();
            yield break;
        }

        private void FireCall()
        {
            if (GetOutTips.GetOne() != null)
            {
                GetOutTips.GetOne().MarkLastFire();
            }
        }

        private void Update()
        {
            // Restarts Fire while auto-fire is on and 1000000 ticks (0.1 s) have passed since the
            // last shot; the runing check turns extra starts into no-ops.
            if (MousePos.autoFire || MousePos.lockAutoFire)
            {
                if (DateTime.Now.Ticks - this.lastTick > 1000000L)
                {
                    base.StartCoroutine(this.Fire());
                }
            }
        }

        public static void SetAutoFire(bool isAutoFire = false)
        {
            // Switches the loop to space-style aiming, so auto shots use the origin unless a fish
            // is locked. GetOne returns null before Start has run, and this line would then throw.
            MousePos.GetOne().isSpaceFire = true;
            MousePos.autoFire = isAutoFire;
        }

        public static void SetLockAutoFire(bool isAutoFire = false)
        {
            MousePos.lockAutoFire = isAutoFire;
        }

        /// <summary>
        /// Shots per second; the rate limit and the sound call divide by it, so it must not be
        /// zero.
        /// </summary>
        public static int bulletPerSec = 5;

        public static float bulletSoundPerSec = 5.5f;

        public static bool autoFire;

        public static bool lockAutoFire;

        public bool isSpaceFire;

        public GameObject shuiBo;

        public Texture mouseTexture;

        public static MousePos instance;

        /// <summary>
        /// Tick count of the last fire command, shared by the rate limit in Fire and the restart
        /// check in Update.
        /// </summary>
        private long lastTick;

        private bool isPressed;

        private bool runing;

        private long lastSoundTick;

        private Vector3 pos = Vector3.zero;

        public int mouseWidth = 100;

        public int mouseHeight = 100;

        private bool isFireSuccess = true;
    }
}
