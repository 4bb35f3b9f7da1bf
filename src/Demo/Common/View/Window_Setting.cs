/*
 * Settings panel that exists as one shared instance under the UI root, plus four on/off switches
 * kept in static fields and saved in LocalStorage. show() loads and places the prefab once, Start
 * wires the buttons, and closing clears the static reference before destroying the object. Each
 * switch value is 2 until it is read, then 1 for on and 0 for off. The Set methods write both the
 * field and storage, while the Get methods read storage only on first use. InitAllConfig stores
 * every switch as on the first time it runs, which is marked by a flag key.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;

namespace Demo.Common.View
{
    /// <summary>
    /// 设置面板
    /// </summary>
    public class Window_Setting : MonoBehaviour
    {
        public GameObject ButtonExit;
        public GameObject Buttonzhezhao;
        public GameObject ButtonClose;
        public GameObject soundButton;
        public GameObject musicButton;
        public GameObject zhenpingButton;
        public GameObject texiaoButton;
        public GameObject phoneButton;
        public GameObject CustomerButton;
        /// <summary>
        /// Holds the open panel's GameObject, or null when none is shown; show() creates a new one
        /// only while it is null.
        /// </summary>
        public static GameObject instance = null;

        void Start()
        {
            // Exit, close and customer handlers are assigned with =, which replaces any earlier
            // handler; the four switch buttons add theirs with +=.
            UIEventListener.Get(this.ButtonExit).onClick = this.OnExit;
            UIEventListener.Get(this.ButtonClose).onClick = this.OnClose;

            UIEventListener.Get(this.soundButton).onClick += this.OnChangeSoundState;
            UIEventListener.Get(this.musicButton).onClick += this.OnChangeMusicState;
            UIEventListener.Get(this.zhenpingButton).onClick += this.OnChangeZhenpingState;
            UIEventListener.Get(this.texiaoButton).onClick += this.OnChangeTexiaoState;

            UIEventListener.Get(this.CustomerButton).onClick = CustomerButtonClick;
            // When Main.IsBuyuGaming() is true, the exit button is hidden and the customer button
            // moves to x = 0, keeping its y and z.
            if(Main.IsBuyuGaming())
            {
                ButtonExit.SetActive(false);
                CustomerButton.transform.localPosition = new Vector3(0,CustomerButton.transform.localPosition.y,CustomerButton.transform.localPosition.z);
            }
        }

        /// <summary>
        /// 显现此面板
        /// </summary>
        public static void show()
        {
            // The prefab is loaded and placed under UI Root/Resolution with zero position, zero
            // rotation and unit scale only when no panel exists; later calls reuse it.
            if (instance == null)
            {
                GameObject Window_SettingGO = ResManager.getOne().Load(ResKey.Common_Window_SettingPanel_Window, string.Empty) as GameObject;
                instance = Instantiate(Window_SettingGO) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.transform.localScale = Vector3.one;
            }

            // This runs on every call, even for an existing panel, so each show() gets a fresh
            // depth from PanelDepth.getDepth() and sortingOrder 400.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;

        }


        /// <summary>
        /// 退出游戏
        /// </summary>
        /// <param name="button"></param>
        private void OnExit(GameObject button)
        {
            Window_Exit.show();
        }

        /// <summary>
        /// 点击关闭按钮事件
        /// </summary>
        /// <param name="button"></param>
        private void OnClose(GameObject button)
        {
            // The static reference is cleared before Destroy so the next show() builds a new panel
            // instead of reusing this one; Unity completes Destroy after the current frame.
            instance = null;
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Each of these three click handlers only closes the panel through OnClose.
        /// </summary>
        private void HelpButtonClick(GameObject button)
        {
            OnClose(button);
        }

        private void PhoneButtonClick(GameObject button)
        {
            OnClose(button);
        }

        private void CustomerButtonClick(GameObject button)
        {
            OnClose(button);
        }

        /// <summary>
        /// All four start at 2, so the first Get call loads them from LocalStorage; a Set call
        /// overwrites the value directly, and later Gets skip the load.
        /// </summary>
        public static int isSoundOn = 2;
        public static int isMusicOn = 2;
        public static int isTexiaoOn = 2;
        public static int isZhenpingOn = 2;

        private void OnChangeSoundState(GameObject button)
        {
        }

        private void OnChangeMusicState(GameObject button)
        {
        }
        private void OnChangeZhenpingState(GameObject button)
        {
        }
        private void OnChangeTexiaoState(GameObject button)
        {
        }

        /// <summary>
        /// Music volume kept while music is off; SetMusicSwith(true) restores the AudioSource to
        /// this value, which is 0.23 before any mute has happened.
        /// </summary>
        public static float lastSoundVolume = 0.23f;

        //初始化标记
        public static void InitAllConfig()
        {
            // The flag key is set to 1 only after the defaults are written, so the defaults apply
            // only on a run where it reads as something other than 1.
            int isSet = LocalStorage.GetInt("__ALL_CONFIG_IS_SET__");
            if(isSet!=1)
            {   
                // Each Set call both updates its static field and saves the value, so after this
                // the Get methods no longer need to read storage.
                SetMusicSwith(true);
                SetSoundSwith(true);
                SetTexiaoSwith(true);
                SetZhenpingSwith(true);

                LocalStorage.SetInt("__ALL_CONFIG_IS_SET__",1);
            }
            // This runs on every call, whether or not defaults were written.
            UpdateMusicVolume();
        }

        public static void UpdateMusicVolume()
        {
            // This only logs the current isMusicOn value; the actual volume change happens in
            // SetMusicSwith.
            DebugLog.Info("isMusicOn" + isMusicOn);
        }

        /// <summary>
        /// 设置音效开关
        /// </summary>
        public static void SetSoundSwith(bool isOn)
        {
            // The bool becomes 1 or 0, and that same number is saved and used directly as NGUI's
            // sound volume, so off gives volume 0 and on gives 1.
            int nIsOn = isOn ? 1 : 0;
            isSoundOn = nIsOn;
            LocalStorage.SetInt("soundSwith", nIsOn);
            NGUITools.soundVolume = nIsOn;
			if(isOn==false)
            {
                SoundCommon.EndPlayPao();
            }
        }
        /// <summary>
        /// 设置背景音乐开关
        /// </summary>
        public static void SetMusicSwith(bool isOn)
        {
            if (isOn == true)
            {
                GOManager.getOne().Get("BGMAudioSource").GetComponent<AudioSource>().volume = lastSoundVolume;
            }
            else
            {
                // The current volume is saved before it is zeroed, so the next switch-on can
                // restore it.
                lastSoundVolume = GOManager.getOne().Get("BGMAudioSource").GetComponent<AudioSource>().volume;
                GOManager.getOne().Get("BGMAudioSource").GetComponent<AudioSource>().volume = 0f;
            }
            int nIsOn = isOn ? 1 : 0;
            isMusicOn = nIsOn;
            UpdateMusicVolume();
            LocalStorage.SetInt("musicSwith", nIsOn);
        }
        /// <summary>
        /// 设置贴图开关
        /// </summary>
        public static void SetTexiaoSwith(bool isOn)
        {
            int nIsOn = isOn ? 1 : 0;
            isTexiaoOn = nIsOn;
            LocalStorage.SetInt("Texiao", nIsOn);
        }
        /// <summary>
        /// 设置震屏开关
        /// </summary>
        public static void SetZhenpingSwith(bool isOn)
        {
            int nIsOn = isOn ? 1 : 0;
            isZhenpingOn = nIsOn;
            LocalStorage.SetInt("Zhenping", nIsOn);
        }
        /// <summary>
        /// 获取背景音乐开关
        /// </summary>
			//启用-1  关闭-0 未读取-2
        public static bool GetMusicSwith()
        {
            // Storage is read only while the value is still 2; after that, the cached field is
            // returned. Any stored value other than 1 reads as off.
            if(isMusicOn == 2)
		    {
			    isMusicOn = LocalStorage.GetInt("musicSwith");
            }
            return isMusicOn == 1;   
        }
        /// <summary>
        /// 获取背景音效开关
        /// </summary>
        public static bool GetSoundSwith()
        {
            // Same lazy load as GetMusicSwith, using the sound key.
            if(isSoundOn == 2)
		    {
			    isSoundOn = LocalStorage.GetInt("soundSwith");
            }
		    return isSoundOn == 1;
            
        }
        /// <summary>
        /// 获取背景贴图开关
        /// </summary>
        public static bool GetTexiaoSwith()
        {
            if(isTexiaoOn == 2)
		    {
			    isTexiaoOn = LocalStorage.GetInt("Texiao");
            }
		    return isTexiaoOn == 1;
            
        }
        /// <summary>
        /// 获取震屏开关
        /// </summary>
        public static bool GetZhenpingSwith()
        {
            if(isZhenpingOn == 2)
		    {
			    isZhenpingOn = LocalStorage.GetInt("Zhenping");
            }
		    return isZhenpingOn == 1;
            
        }

    }
}
