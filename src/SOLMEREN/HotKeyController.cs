/*
 * Turns keyboard presses into game hotkey events during play. Start fills one map for key-down and
 * one for key-up, pairing each key with a handler. In the Gaming state, with no chat panel open,
 * Update checks every mapped key each frame and calls its handler. Each handler posts its own
 * HotKey event to MessageCenter unless SetNoEffect blocks it. SetNoEffect2 also blocks the up and
 * down arrows for all of DaoDanDuoBao mode.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.GameBuyu;

namespace SOLMEREN
{
    public class HotKeyController : MonoBehaviour
    {
        public delegate void KeyEvent();

        /// <summary>
        /// Set to this component in Start; null until a HotKeyController has started.
        /// </summary>
        public static HotKeyController instance = null;

        // key down event map
        Dictionary<KeyCode, KeyEvent> keyDownEventMap = new Dictionary<KeyCode, KeyEvent>();
        // key up event map
        Dictionary<KeyCode, KeyEvent> keyUpEventMap = new Dictionary<KeyCode, KeyEvent>();

        void Start()
        {
            instance = gameObject.GetComponent<HotKeyController>();

            // key down
            keyDownEventMap.Add(KeyCode.Q, OnDownQ);
            // Dictionary.Add throws ArgumentException for a key already in the same map. A key may
            // be in both maps, as Space is: pressing it posts HotKeyDownSpace and releasing it
            // posts HotKeyUpSpace.
            keyDownEventMap.Add(KeyCode.W, OnDownW);
            keyDownEventMap.Add(KeyCode.E, OnDownE);
            keyDownEventMap.Add(KeyCode.R, OnDownR);
            keyDownEventMap.Add(KeyCode.T, OnDownT);
            keyDownEventMap.Add(KeyCode.Y, OnDownY);
            keyDownEventMap.Add(KeyCode.Space, OnDownSpace);
            keyDownEventMap.Add(KeyCode.DownArrow, OnDownDownArrow);
            keyDownEventMap.Add(KeyCode.UpArrow, OnDownUpArrow);
            keyDownEventMap.Add(KeyCode.LeftArrow, OnDownLeftArrow);
            keyDownEventMap.Add(KeyCode.RightArrow, OnDownRightArrow);

            // key up
            keyUpEventMap.Add(KeyCode.Space, OnUpSpace);
            // Escape acts on release only.
            keyUpEventMap.Add(KeyCode.Escape, OnUpEscape);

        }

        bool SetNoEffect()
        {
            bool result = false;
            // && binds tighter than ||. So this is true in NewPaTa mode while StoryModeController
            // is not firing, or in DaoDanDuoBao mode while the model cannot fire; any other mode
            // gives false.
            if (Game.GetOne().IsPlayNewPaTa() && !SingletonMonoBehaviour<StoryModeController>.Instance.IsFire ||
                Game.GetOne().isPlayingDaoDanDuoBao() && !Singleton<DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.isCanFire)
            {
                result = true;
            }
            return result;
        }

        bool SetNoEffect2()
        {
		bool result = false;
		// True for the whole of DaoDanDuoBao mode, whatever the fire state.
		if ( Game.GetOne().isPlayingDaoDanDuoBao() )
		{
			result = true;
		}
		return result;
        }

        void OnDownQ()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyQ);
        }

        void OnDownW()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyW);
        }

        void OnDownE()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyE);
        }

        void OnDownR()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyR);
        }

        void OnDownT()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyT);
        }

        void OnDownY()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyY);
        }

        void OnDownSpace()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyDownSpace);
        }

        void OnDownDownArrow()
        {
            // Checked before SetNoEffect, so the arrow keys do nothing at all in DaoDanDuoBao
            // mode, even when firing is allowed.
            if (SetNoEffect2())
                return;

            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyDownDown);
        }

        void OnDownUpArrow()
        {
            if (SetNoEffect2())
                return;
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyDownUp);
        }

        void OnDownLeftArrow()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyDownLeft);
        }

        void OnDownRightArrow()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyDownRight);
        }

        void OnUpSpace()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyUpSpace);
        }

        void OnUpEscape()
        {
            if (SetNoEffect())
                return;

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.HotKeyUpEscape);
        }

        void Update()
        {
            // gaming
            if (ManagerRoot.Instance.whereAmI == WhereAmI.Gaming)
            {
                // Returns before any key is checked, so typing in an open chat panel triggers no
                // hotkeys, neither down nor up.
                if (Singleton<SOLMEREN.Friend.FriendAndChatController>.Instance.chatPanel != null)
                {
                    return;
                }

                // key down
                foreach (KeyValuePair<KeyCode, KeyEvent> entry in keyDownEventMap)
                {
                    if (Input.GetKeyDown(entry.Key))
                    {
                        // Handlers run inside the foreach, so a handler must not add or remove map
                        // entries, or the enumeration throws InvalidOperationException.
                        entry.Value.Invoke();
                    }
                }
                // key up
                foreach (KeyValuePair<KeyCode, KeyEvent> entry in keyUpEventMap)
                {
                    // All key-down handlers for a frame run before any key-up handler.
                    if (Input.GetKeyUp(entry.Key))
                    {
                        entry.Value.Invoke();
                    }
                }

            }
        }
    }
}
