/*
 * Turns presses on this object, calls to onSpacePress, and the static auto-fire flags into one
 * repeating fire loop for the local cannon. Fire is a coroutine that runs while any of those three
 * conditions holds. Every 0.05 s it picks an aim point, checks that the point is inside the attack
 * area, limits the rate by bulletPerSec using local time ticks, and hands the point to
 * Pao.Instance.SendFireCMD. Update restarts the loop in auto modes, and the runing flag keeps a
 * second loop from starting. While the pointer hovers, the system cursor is hidden and OnGUI draws
 * mouseTexture in its place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace SOLMEREN.PaTa
{

    public class MousePos : MonoBehaviour
    {
        /// <summary>
        /// Local tick of the last shot sent. It is compared with thresholds of 10,000,000 per
        /// second, both below and in Update.
        /// </summary>
        long lastTick = 0;

        bool isPressed = false;
        Vector3 pos = Vector3.zero;

        /// <summary>
        /// Together with lockAutoFire, this keeps the Fire loop running with nothing pressed, aimed
        /// at the last stored pos.
        /// </summary>
        public static bool autoFire = false;

        public static bool lockAutoFire = false;

        [HideInInspector]
        public bool   isSpaceFire = false;

        //---------------------------------------
        public static int bulletPerSec = 5;
        public static float bulletSoundPerSec = 5.5f;

        public Texture mouseTexture;

        int _mouseWidth = 100;
        int _mouseHeight = 100;
        bool isFireSuccess = true;
        long lastSoundTick = 0;

        void OnHover(bool isOver)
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

        void OnDestroy()
        {
            Cursor.visible = true;
            UIEventListener.Get(this.gameObject).onClick -= onClick;
        }

        /// <summary>
        /// GUI coordinates have y pointing down, so the mouse y is flipped and the texture is
        /// centred on it. For example, a mouse at (500, 300) on a 1080-high screen gives a rect at
        /// (450, 730).
        /// </summary>
        void OnGUI()
        {
            if (!Cursor.visible)
            {
                GUI.DrawTexture(new Rect((Input.mousePosition.x - _mouseWidth / 2), (Screen.height - Input.mousePosition.y - _mouseHeight / 2), _mouseWidth, _mouseHeight), mouseTexture);
            }
        }

        public Vector3 getPressPos()
        {
            return pos;
        }

        public void setPressVector3(Vector3 v)
        {
        }

        static MousePos instance = null;
        public static MousePos GetOne()
        {
            return instance;
        }
        void Start()
        {
            instance = this.gameObject.GetComponent<MousePos>();
            // Until the first press, pos stays at the screen centre, so auto-fire before any press
            // aims there.
            pos = new Vector3(Screen.width / 2, Screen.height / 2, 0);

            // onPress is assigned with = and so replaces any earlier handler. onClick is added
            // with += and removed again in OnDestroy.
            UIEventListener.Get(this.gameObject).onPress = onDown;
            UIEventListener.Get(this.gameObject).onClick += onClick;
        }

        void onDown(GameObject go, bool b)
        {
            onPress(b);
        }

        void onPress(bool aa)
        {
            isSpaceFire = false;
            this.onPressAction(aa);
        }

        public void onSpacePress(bool aa)
        {
            isSpaceFire = true;
            this.onPressAction(aa);
        }

        void onPressAction(bool aa)
        {
            isPressed = aa;
            if (isPressed)
            {
                // A coroutine is started on every press. Fire returns at once if a loop is already
                // running.
                StartCoroutine(Fire());
            }
        }

        void onClick(GameObject go)
        {
        }

        bool runing = false;
        IEnumerator Fire()
        {
            // The runing guard keeps a single firing loop alive, no matter how many presses or
            // Update calls start one.
            if (runing)
            {
                yield break;
            }
            runing = true;

            while (isPressed || MousePos.autoFire || MousePos.lockAutoFire)
            {
                if (isPressed)
                {
                    // The mouse is tracked only while held. In auto-fire without a press, the last
                    // pos is reused.
                    pos = Input.mousePosition;
                }

                Vector3 v = SOLMEREN.Lib.PositionUtil.RealPos2Default(pos);

                //初始炮线上
                if (isSpaceFire)
                {
                    // For space or auto fire the aim is (0,0). Pao.getHuduByPos treats that as
                    // "keep the current rotation".
                    v = Vector3.zero;
                }
                
                //可攻击区
                if (SOLMEREN.Lib.PositionUtil.InRange(v, new Rect(-10, -10, 1950 - 20, 1100 - 10)) && User.Role != null)
                {
                    // Shots are spaced by local ticks, not by loop iterations. A shot goes out
                    // when pass exceeds 10,000,000 / bulletPerSec.
                    long pass = GameBuyu.ServerTime.GetOne().GetLocalTimeTick() - this.lastTick;
                    //正常开火
                    pass += 10000000 / 30;
                    if (pass > (10000000 / MousePos.bulletPerSec))
                    {
                        FireCall();
                        this.isFireSuccess = Pao.Instance.SendFireCMD(v);
                        // lastTick moves forward even when SendFireCMD returned false, so a
                        // refused shot still uses up its slot.
                        this.lastTick = GameBuyu.ServerTime.GetOne().GetLocalTimeTick();
                    }

                    // The cannon sound is restarted each iteration inside the attack area, but
                    // only while the role has gold above zero.
                    if (User.Role.Gold>0)
                    {
                        SOLMEREN.Common.Model.SoundCommon.StartPlayPao(1000 / bulletPerSec);
                    }   
                }

                yield return new WaitForSeconds(0.05f);  //超过20ms就够了
            }

            // Clearing runing lets the next press or Update start a fresh loop. The sound stops
            // when the loop ends.
            runing = false;
            Common.Model.SoundCommon.EndPlayPao();
        }

        void FireCall()
        {
            if (GetOutTips.GetOne() != null)
            {
                GetOutTips.GetOne().MarkLastFire();
            }
        }

        #region PC
        void Update()
        {
            if (MousePos.autoFire || MousePos.lockAutoFire)
            {
                // In auto modes the loop is restarted once more than 1,000,000 ticks have passed
                // since the last shot. Repeated calls are harmless because of runing.
                if ((GameBuyu.ServerTime.GetOne().GetLocalTimeTick() - this.lastTick) > 1000000)
                {
                    StartCoroutine(Fire());
                }
            }
        }

        /// <summary>
        /// This also sets isSpaceFire on the live instance, so auto-fire keeps the cannon's current
        /// rotation instead of aiming at pos.
        /// </summary>
        public static void SetAutoFire(bool isAutoFire = false)
        {
            if (GetOne())
            {
                GetOne().isSpaceFire = true;
            }
            MousePos.autoFire = isAutoFire;
        }

        public static void SetLockAutoFire(bool isAutoFire = false)
        {
            MousePos.lockAutoFire = isAutoFire;
        }

        long lastFocusTicks=0;
        /// <summary>
        /// When called with false, this stores the time and stops the cannon sound.
        /// </summary>
        void OnApplicationPause(bool isFocus)
        {
            if (!isFocus)
            {
                lastFocusTicks = System.DateTime.Now.Ticks;
                SOLMEREN.Common.Model.SoundCommon.EndPlayPao();
            }
        }
        #endregion

    }
}
