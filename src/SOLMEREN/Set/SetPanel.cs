/*
 * Settings panel with four ControlButtonOnOff switches for sound, music, shake and effect, plus
 * close, exit and service-chat buttons. Each setting lives in YStorage as an int where 1 means on.
 * The static Get methods read it, and the Set methods store it, with sound and music also applied
 * at once. Start wires the buttons and sets each switch's look from storage. Each click inverts
 * the stored value while the switch animates itself.
 */
using UnityEngine;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Friend;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using SOLMEREN.Common.View;
using SOLMEREN.Common.Model;
using SOLMEREN.Bag;
using SOLMEREN.Lobby;
using SOLMEREN.Newbie;

namespace SOLMEREN.Set
{
    public class SetPanel : BasePanel
    {

        public GameObject BtnClose;
        public GameObject BtnExit;
        public GameObject BtnSound;
        public GameObject BtnMusic;
        public GameObject BtnShake;
        public GameObject BtnEffect;
        public GameObject BtnSever;
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnExit).onClick = OnExitGame;
            // Uses += because the switch's own ControlButtonOnOff adds an animation handler to
            // this same listener; Close, Exit and service use = instead.
            UIEventListener.Get(BtnSound).onClick += OnChangeSoundStatus;
            UIEventListener.Get(BtnMusic).onClick += OnChangeMusicStatus;
            UIEventListener.Get(BtnShake).onClick += OnChangeShakeStatus;
            UIEventListener.Get(BtnEffect).onClick += OnChangeEffectStatus;
            UIEventListener.Get(BtnSever).onClick = OnKeFu;
            BtnMusic.GetComponent<ControlButtonOnOff>().initSwith(GetMusicSwith());
            BtnSound.GetComponent<ControlButtonOnOff>().initSwith(GetSoundSwith());
            BtnShake.GetComponent<ControlButtonOnOff>().initSwith(GetShakeSwith());
            BtnEffect.GetComponent<ControlButtonOnOff>().initSwith(GetEffectSwith());
            // When chat is not open, the service button is hidden and the exit button moves to a
            // fixed local position.
            if (!FunctionMenu.isOpenChat())
            {
                BtnSever.SetActive(false);

                BtnExit.transform.localPosition = new Vector3(13, -245, 0);
            }

        }

        void OnExitGame(GameObject button)
        {
			ManagerRoot.Instance.Exit (false);
        }
        void OnChangeSoundStatus(GameObject button)
        {
            // Inverts the stored value: on (1) becomes 0, and any other stored value becomes 1.
            int result = GetSoundSwith() ? 0 : 1;
            SetSoundSwith(result);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_TeHui);
        }

        void OnChangeMusicStatus(GameObject button)
        {
            int result = GetMusicSwith() ? 0 : 1;
            SetMusicSwith(result);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Tomorrow);
        }

        void OnChangeShakeStatus(GameObject button)
        {
            int result = GetShakeSwith() ? 0 : 1;
            SetShakeSwith(result);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_Gift);
        }

        void OnChangeEffectStatus(GameObject button)
        {
            int result = GetEffectSwith() ? 0 : 1;
            SetEffectSwith(result);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_ContinuitySeven);
        }

        void OnKeFu(GameObject button)
        {
            // Returns early whenever newbieTips reports true, so the chat stays closed then.
            if (NewbieGuide.newbieTips ())
            {
                return;
            }
            FriendAndChatController.Instance.showChat(ChatType.service);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_WeekCard);
        }

        public static void InitAllConfig()
        {
            // Only a stored 1 marks the defaults as written. Any other value writes all four
            // switches as on and then sets the marker, so after one run this does nothing.
            int ints = YStorage.GetInt("__ALL_CONFIG_IS_SET__");
            if (ints != 1)
            {
                SetMusicSwith(1);
                SetSoundSwith(1);
                SetShakeSwith(1);
                SetEffectSwith(1);

                YStorage.SetInt("__ALL_CONFIG_IS_SET__", 1);
            }
        }
        
        public static void SetSoundSwith(int isOn)
        {
            // The 0 or 1 is used directly as NGUI's sound volume, so on means full volume.
            NGUITools.soundVolume = isOn;
            YStorage.SetInt("soundSwith", isOn);
        }

        public static void SetMusicSwith(int isOn)
        {
            // Music is applied by posting a MessageCenter event that carries isOn, not by setting
            // a volume here.
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(
                eGameLogicEventType.TurnOnOrTurnOffBGMVolume, isOn);
            YStorage.SetInt("musicSwith", isOn);

        }

        /// <summary>
        /// Shake and effect are only stored; nothing in this class acts on them.
        /// </summary>
        public static void SetShakeSwith(int isOn)
        {
            YStorage.SetInt("shakeSwith", isOn);
        }

        public static void SetEffectSwith(int isOn)
        {
            YStorage.SetInt("effectSwith", isOn);
        }

        public static bool GetMusicSwith()
        {
            // Only a stored 1 counts as on; any other value reads as off.
            return YStorage.GetInt("musicSwith") == 1;
        }

        public static bool GetSoundSwith()
        {
            return YStorage.GetInt("soundSwith") == 1;
        }

        public static bool GetShakeSwith()
        {
            return YStorage.GetInt("shakeSwith") == 1;
        }

        public static bool GetEffectSwith()
        {
            return YStorage.GetInt("effectSwith") == 1;
        }

        //点击关闭
        void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
        }

        /// <summary>
        /// Teardown is handed to SetController, which destroys this panel's GameObject and drops
        /// its reference.
        /// </summary>
        public override void OnExit()
        {
            Singleton<SetController>.Instance.CancelPanel();
        }

        void OnDestroy()
        {
            // Releases UI assets that are no longer used once the panel is gone.
            SceneManager.UIUnusedAssets();
        }
    }
}
