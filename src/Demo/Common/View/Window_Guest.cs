/*
 * Runs the guest login screen. On load it saves an inviter id taken from the clipboard.
 * setUIStatus then picks which login controls are visible and which handler each one runs, based
 * on the SDK login mode, the channel name and the CPS id. Each activation reloads the saved user
 * name and switches controls by Window_Login.userLoginType, and every second activation can run an
 * automatic login flagged through the static autoLogin. Clicks lead to Window_Login.doLogin for
 * stored credentials, SdkLogin for SDK sign-in, or HallController panels. Static helpers find the
 * live screen by the object name GuestPanel.
 */
using System.Collections;
using UnityEngine;
using Demo.Lib;
using SdkConnect;
using Demo.Common.Network;

namespace Demo.Common.View
{
    /// <summary>
    /// 游客登录界面
    /// </summary>
    public class Window_Guest : MonoBehaviour
    {
        /// <summary>
        /// Pending request for an automatic login. OnEnable reads it only on odd counts and clears
        /// it before logging in, so one request triggers at most one login.
        /// </summary>
        public static bool autoLogin = false;

        /// <summary>
        /// 纹理特效
        /// </summary>

        private bool isShowTexiao = true;
        /// <summary>
        /// Last state pushed to TexiaoLiuGuang, kept so Update can detect a change.
        /// </summary>
        private bool isShowTexiaoLast = true;

        public GameObject TexiaoLiuGuang;

        public UILabel versionLabel;

        public GameObject inputUserName;

        public GameObject buttonLogin;

        public GameObject buttonNickLogin;

        public GameObject buttonBindPhone;

        public GameObject buttonSDKLogin;
        public GameObject tencentLogin;
        /// <summary>
        /// Counts activations. OnEnable checks its parity before incrementing, so the first
        /// activation sees 0 and skips auto-login, and the second sees 1 and may run it.
        /// </summary>
        private int OnEnableCount = 0;

        public GameObject xiaobingWindow;

        public GameObject button1;

        public GameObject button2;

        public UILabel labelBeiAnInfo;

        public GameObject buttonZhanghao;

        public GameObject buttonRegister;

        public GameObject buttonGuest;

        private void Awake()
        {
            SetInviterId();
        }

        private void SetInviterId()
        {
            // The inviter id is stored under tuid only when no value exists yet, so the first
            // saved inviter survives later launches.
            int inviterId = SdkConnect.SdkOthers.getClipboardInviterValue();
            if (!Demo.Lib.LocalStorage.HasKey("tuid"))
            {
                Demo.Lib.LocalStorage.SetInt("tuid", inviterId);
            }
        }

        private void Start()
        {
            // Hidden here first; setUIStatus turns it back on for one channel only.
            buttonGuest.SetActive(false);
            // These assign with '=' and replace any earlier click handler, while button1 and
            // button2 below use '+=' and add to what is already attached.
            UIEventListener.Get(buttonZhanghao).onClick = buttonZhanghaoClick;
            UIEventListener.Get(buttonRegister).onClick = buttonRegisterClick;
                                                        
            UIEventListener.Get(this.button1).onClick += this.button1Click;
            UIEventListener.Get(this.button2).onClick += this.button2Click;

            SOLMEREN.Lib.YLog.Log("loginType: " + SdkConnect.SdkLogin.needSdkLogin() + "  cpsName:" + SdkOthers.getsdkSP());
            // Unity calls Start after the first OnEnable, so visibility set here can override what
            // OnEnable just set.
            this.setUIStatus();
        }

        private void setUIStatus()
        {
            // Mode 1 sends the main login button to SDK sign-in and hides the name field. Mode 2
            // shows a separate SDK button and keeps the main button for stored-credential login.
            // Any other value hides the SDK button. Handlers are assigned with '=', so a rerun
            // through SetShiMingWidget rebinds them instead of stacking them.
            switch (SdkLogin.needSdkLogin())
            {
                case 1:
                        this.inputUserName.SetActive(false);
                        buttonSDKLogin.SetActive(false);
                        buttonNickLogin.SetActive(false);
                        UIEventListener.Get(this.buttonLogin).onClick = this.goSDKLogin;

                        // This channel swaps the main button for a three-button panel. Each child
                        // is found by name and mapped to a different SdkLogin.yingyongbaoLogin
                        // mode.
                        if (SdkOthers.getsdkSP() == "yingyongbao")
                        {
                            this.buttonLogin.SetActive(false);
                            this.tencentLogin.SetActive(true);
                            UIEventListener.Get(tencentLogin.transform.Find("ykLogin").gameObject).onClick = this.TencentguestClick;
                            UIEventListener.Get(tencentLogin.transform.Find("wxLogin").gameObject).onClick = this.TencentWXClick;
                            UIEventListener.Get(tencentLogin.transform.Find("qqLogin").gameObject).onClick = this.TencentQQClick;
                        }

                        // This channel brings back the guest button hidden in Start and wires it
                        // to guestClick.
                        if (SdkOthers.getsdkSP() == "self_samsung")//三星
                        {
                            this.buttonGuest.SetActive(true);
                            UIEventListener.Get(this.buttonGuest).onClick = this.guestClick;
                            this.buttonNickLogin.SetActive(false);
                            this.inputUserName.SetActive(false);
                            this.buttonNickLogin.SetActive(false);
                        }

                        // Starts the delayed SDK login on every run of this method while
                        // SdkLogin.AutoLogin() is true.
                        if (SdkLogin.AutoLogin())
                        {
                            StartCoroutine(this.AutoSDKLogin());
                        }
                        break;
                    case 2:
                        buttonSDKLogin.SetActive(true);
                        // Two channels in this mode hide the nickname button and the name field;
                        // all others show the nickname button.
                        if (SdkOthers.getsdkSP() == "qihu2" || SdkOthers.getsdkSP() == "bydjs_self_qihu")
                        {
                            this.buttonNickLogin.SetActive(false);
                            this.inputUserName.SetActive(false);
                        }
                        else
                        {
                            this.buttonNickLogin.SetActive(true);
                        }
                        UIEventListener.Get(this.buttonSDKLogin).onClick = this.goSDKLogin;

                        UIEventListener.Get(this.inputUserName).onClick = this.LoginSwitchClick;
                        UIEventListener.Get(this.buttonNickLogin).onClick = this.LoginNickClick;
                        UIEventListener.Get(this.buttonLogin).onClick = this.guestClick;
                        break;

                    default:
                        buttonSDKLogin.SetActive(false);
                        if (SdkOthers.getsdkSP() == "vivo" || SdkOthers.getsdkSP() == "self_oppo")
                        {
                            this.buttonNickLogin.SetActive(false);
                            this.inputUserName.SetActive(false);
                        }
                        else
                        {
                            this.buttonNickLogin.SetActive(true);
                        }

                        // For these channels the guest panel is replaced by the login panel, and
                        // that panel's close button is hidden.
                        if (SdkOthers.getsdkSP() == "fennovelPC" || SdkOthers.getsdkSP() == "fennovelPC_172")
                        {
                            HallController.GetOne().GuestPanel.SetActive(false);
                            HallController.GetOne().LoginPanel.SetActive(true);
                            HallController.GetOne().LoginPanel.transform.Find("ButtonClose").gameObject.SetActive(false);
                        }

                        UIEventListener.Get(this.inputUserName).onClick = this.LoginSwitchClick;
                        UIEventListener.Get(this.buttonNickLogin).onClick = this.LoginNickClick;
                        UIEventListener.Get(this.buttonLogin).onClick = this.guestClick;
                        break;
            }
            // The bind-phone button is shown and wired only for three CPS ids; for all others it
            // stays hidden.
            if(SdkOthers.getCpsID() == 1 || SdkOthers.getCpsID() == 28 || SdkOthers.getCpsID() == 17)
            {
                this.buttonBindPhone.SetActive(true);
                UIEventListener.Get(this.buttonBindPhone).onClick = this.BindPhoneClick;
            }
            else
            {
                this.buttonBindPhone.SetActive(false);
            }

            //公告显示
            this.versionLabel.text = StrUtil.GetVersionText();
            // The announcement key joins both server version parts, e.g. 3 and 12 give
            // VerGongGao3.12. The full announcement, section 0, therefore opens once per server
            // version and is skipped once the key is stored.
            short androidVersion = CalcUtil.GetServerVersion();
            short androidVersionLittle = CalcUtil.GetServerVersionLittle();

            if (!LocalStorage.HasKey("VerGongGao" + androidVersion + "." + androidVersionLittle))
            {
                LocalStorage.SetString("VerGongGao" + androidVersion + "." + androidVersionLittle, "已显示");
                //如果未显示过公告，那么就显示全部的数据   大的区域的公告  
                Window_Announcement.Show(0);
            }

            // Two CPS ids get the first filing text, and every other id gets the second.
            if (SdkConnect.SdkOthers.getCpsID() == 28 || SdkConnect.SdkOthers.getCpsID() == 22)
            {
                //这个版本的 备案号
                this.labelBeiAnInfo.text = @"
出版单位:示例发行方甲   著作单位:示例开发方
审批文号：新广出审[2017]9432 号   出版物号：ISBN 978-7-498-02338-4   备案文号：〔2016〕Ｍ-CSG 2385 号  豫网文：〔2016〕0562-001号  
                ";
            }
            else
            {
                this.labelBeiAnInfo.text = @"
出版单位:示例发行方乙   著作单位:示例开发方
审批文号:新广出审[2016]2879号   出版物号:ISBN 978-7-7979-1433-8   备案文号:〔2016〕Ｍ-CSG 2385 号   豫网文:[2016]0562-001号
                ";
            }
            // Reports event code 11 each time this setup runs; both login handlers report 12.
            SdkOthers.HttpLog(11);
        }

        void OnEnable()
        {
            // Odd counts mean the second, fourth and later activations. An SDK session that is
            // already signed in goes through goSDKLogin; otherwise the stored credentials go
            // through guestClick.
            if (OnEnableCount % 2 == 1)
            {
                if (autoLogin)
                {
                    autoLogin = false;
                    if (SdkLogin.SDKLogined)
                    {
                        goSDKLogin(null);
                    }
                    else
                    {
                        guestClick(null);
                    }
                }
            }

            // Reloads the saved user name before it is shown in the name field's content label.
            Window_Login.initUserNames();

            inputUserName.transform.Find("content").GetComponent<UILabel>().text = Window_Login.userName;

            // Type 0 shows the name field and the main button. Any other type hides the name
            // field, and when IsDefault() is true it swaps the main button for the account and
            // register buttons. When IsDefault() is false, those two buttons are hidden for every
            // type.
            if (Window_Login.userLoginType == 0)
            {
                inputUserName.SetActive(true);
                buttonLogin.SetActive(true);
                if (!SdkOthers.IsDefault())
                {
                    buttonZhanghao.SetActive(false);
                    buttonRegister.SetActive(false);
                }
                
            }
            else
            {
                this.inputUserName.SetActive(false);
                if (!SdkOthers.IsDefault())
                {
                    buttonZhanghao.SetActive(false);
                    buttonRegister.SetActive(false);
                }
                else
                {
                    buttonZhanghao.SetActive(true);
                    buttonRegister.SetActive(true);
                    buttonLogin.SetActive(false);
                }
                // Two CPS ids show the name field again even for a nonzero login type.
                if (SdkOthers.getCpsID() == 136 || SdkOthers.getCpsID() == 172)
                {
                    this.inputUserName.SetActive(true);
                }
            }
            // Incremented last so the parity check above sees the count from before this
            // activation.
            OnEnableCount++;
        }

        private IEnumerator AutoSDKLogin()
        {
            // The login button's collider stays off during the one-second wait, so the button
            // cannot be tapped before the automatic goSDKLogin call. It is turned back on right
            // after.
            buttonLogin.GetComponent<BoxCollider>().enabled = false;
            yield return new WaitForSeconds(1.0f);
            goSDKLogin(buttonLogin);
            buttonLogin.GetComponent<BoxCollider>().enabled = true;
        }

        public void guestClick(GameObject button)
        {
            SdkConnect.SdkOthers.HttpLog(12);
            // Uses the name, password and type already held by Window_Login. The coroutine runs on
            // this component, so it stops if this object is destroyed or deactivated.
            int type = Window_Login.userLoginType;
            StartCoroutine(Window_Login.doLogin(Window_Login.userName, Window_Login.userPass, type));

            UserCommitBtn.CommitCheckBtn(CommitButtonType.EnterGameBtn, 1L);
        }
       
        private  void guestClick2()
        {
            // Logs in with the SDK credentials saved in LocalStorage instead of the Window_Login
            // fields.
            StartCoroutine(Window_Login.doLogin(LocalStorage.GetString("SDKUserName"), LocalStorage.GetString("SDKUserPwd"), LocalStorage.GetInt("SDKUserLoginType")));
        }

        public void goSDKLogin(GameObject button)
        {
            // Reports the same event code as guestClick, then asks the SDK to sign in; no login
            // result is handled here.
            SdkOthers.HttpLog(12);
            SdkConnect.SdkLogin.SignLogin();

            //用来记事件打点，识别  点击进入游戏
            UserCommitBtn.CommitCheckBtn(CommitButtonType.EnterGameBtn, 1L);

        }

        public void TencentguestClick(GameObject button)
        {
            // The three panel handlers differ only in the mode string passed to
            // SdkLogin.yingyongbaoLogin.
            SdkLogin.yingyongbaoLogin("Guest");
        }

        public void TencentWXClick(GameObject button)
        {
            SdkLogin.yingyongbaoLogin("WX");
        }

        public void TencentQQClick(GameObject button)
        {
            SdkLogin.yingyongbaoLogin("QQ");
            
        }

        /// <summary>
        /// 点击账号按钮，进入登录面板
        /// </summary>
        /// <param name="button">按钮</param>
        private void buttonZhanghaoClick(GameObject button)
        {
            // Opens the login panel. LoginSwitchClick and LoginNickClick do the same but also
            // record a button event.
            HallController.GetOne().ShowLoginPanel(false);
        }

        private void buttonRegisterClick(GameObject button)
        {
            HallController.GetOne().ShowRegisterPanel();
        }

		/// <summary>
		/// 注册按钮点击，显示注册框
		/// </summary>
		/// <param name="button">点击的按钮.</param>
        private void registerClick(GameObject button)
        {
            // Activates the register window directly, where buttonRegisterClick goes through
            // HallController.ShowRegisterPanel.
            HallController.GetOne().WindowRegister.SetActive(true);
        }

		 /// <summary>
		/// 账号登录按钮
		/// </summary>
		/// <param name="button">按钮.</param>
        private void LoginSwitchClick(GameObject button)
        {
            HallController.GetOne().ShowLoginPanel(false);
            UserCommitBtn.CommitCheckBtn(CommitButtonType.SwitchAccountBtn, 1L);
        }

		/// <summary>
		/// 昵称登录按钮
		/// </summary>
		/// <param name="button">按钮.</param>
        private void LoginNickClick(GameObject button)
        {
            HallController.GetOne().ShowLoginPanel(false);
            UserCommitBtn.CommitCheckBtn(CommitButtonType.NickRegisterBtn, 1L);
        }

        /// <summary>
        /// 绑定手机按钮
        /// </summary>
        /// <param name="button">按钮</param>
        private void BindPhoneClick(GameObject button)
        {
            // The address is Define.WebService plus the bind-phone path with the CPS id as the
            // query, e.g. id 28 gives .../home/news/bindphone?cpsId=28.
            UnityEngine.Application.OpenURL(Define.WebService + "/home/news/bindphone?cpsId=" + SdkOthers.getCpsID());
            UserCommitBtn.CommitCheckBtn(CommitButtonType.BindPhoneBtn, 1L);
        }

        private void button1Click(GameObject button)
        {
            // Opens announcement sections 1 and 2; setUIStatus opens section 0.
            Window_Announcement.Show(1);
        }
        private void button2Click(GameObject button)
        {
            Window_Announcement.Show(2);
        }

        private void OnClose(GameObject button)
        {
            HallController.GetOne().ShowLoginPanel(false);
        }

        void Update()
        {
            // The flowing effect is hidden while a message box or waiting window exists, and shown
            // otherwise.
            if (MessageBox.instance != null || Window_Waiting.instance != null)
            {
                this.isShowTexiao = false;
            }
            else
            {
                this.isShowTexiao = true;
            }

            // SetActive is called only when the wanted state differs from the last one, not every
            // frame.
            if (this.isShowTexiao != this.isShowTexiaoLast)
            {
                this.isShowTexiaoLast = this.isShowTexiao;
                this.TexiaoLiuGuang.SetActive(this.isShowTexiaoLast);
            }
        }

        /// <summary>
        /// 更新版本信息
        /// </summary>
        /// <param name="text">Text.</param>
        public static void SetVersionText(string text)
        {
            // GameObject.Find returns only active objects, so this does nothing while the guest
            // screen is absent or inactive.
            if (GameObject.Find("GuestPanel") != null)
            {
                GameObject.Find("GuestPanel").GetComponent<Window_Guest>().versionLabel.text = text;
            }
        }

        public static void SetShiMingWidget()
        {
            if (GameObject.Find("GuestPanel") != null)
            {
                // Reruns the whole setup on the live screen. This also restarts the auto SDK login
                // when enabled and logs event 11 again.
                GameObject.Find("GuestPanel").GetComponent<Window_Guest>().setUIStatus();
            }
        }
    }
}
