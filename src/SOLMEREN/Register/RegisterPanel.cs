/*
 * Registration panel with four forms: fast nickname, fast phone, complex nickname and complex
 * phone. SetLoginMode decides which container and tabs appear. OnChangeRegContent records the
 * active form in CurrentRegContent, and OnConfirm uses it to read the matching inputs and pass
 * them to RegisterController. The agreement toggles mirror YStorage.HasRead, and confirmation is
 * refused while the agreement display is on and it is unread. Phone codes go out through
 * RegisterNet, gated by a 30-second coroutine countdown that both send buttons share.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Login;
using Msg;
using UnityEngine;
using GalveDor;


namespace SOLMEREN.Register
{

    public class RegisterPanel : BasePanel
    {
        public UILabel TextAuditInfo;
        public UILabel VerText;




        public GameObject BtnClose;

        //快速注册
        public GameObject FastModel;
        //昵称速注
        public GameObject FastModelNick;
        //手机速注
        public GameObject FastModelPhone;
        //分类
        public GameObject FastModelNickTitle;
        public GameObject FastModelPhoneTitle;
        //确定注册
        public GameObject FastModelBtnConfirm;
        //复杂注册
        public GameObject ComplexModel;
        //昵称复杂
        public GameObject ComplexModelNick;
        //手机复杂
        public GameObject ComplexModelPhone;
        //分类
        public GameObject ComplexModelNickTitle;
        public GameObject ComplexModelPhoneTitle;
        //确定注册
        public GameObject ComplexModelBtnConfirm;
        //昵称速注
        public UIInput FastModeNickInputNick;
        public UIInput FastModeNickInputPwd;
        public UIInput FastModeNickInputPwd2;
        //手机速注
        public UIInput FastModePhoneInputPhone;
        public UIInput FastModePhoneInputPhoneCode;
        public GameObject FastModePhoneBtnSendCode;

        public UIInput FastModePhoneInputPwd;
        public UIInput FastModePhoneInputPwd2;

        //隐私协议，游戏协议
        public GameObject FastModelBtn_Xieyi;
        public GameObject FastModelBtn_Yinsi;
        public UIToggle FastModelToggle_YueDu;
        //昵称复杂
        public UIInput ComplexModelNickInputNick;
        public UIInput ComplexModelNickInputPwd;
        public UIInput ComplexModelNickInputPwd2;
        public UIInput ComplexModelNickInputRealName;
        public UIInput ComplexModelNickInputIdCardNum;
        //手机复杂
        public UIInput ComplexModelPhoneInputNick;

        public UIInput ComplexModelPhoneInputPwd;
        public UIInput ComplexModelPhoneInputPwd2;
        public UIInput ComplexModelPhoneInputImageCode;
        public GameObject ComplexModelPhoneBtnImageCode;
        public UIInput ComplexModelPhoneInputPhone;
        public UIInput ComplexModelPhoneInputPhoneCode;
        public GameObject ComplexModelPhoneBtnSendCode;
        //隐私协议，游戏协议
        public GameObject ComplexModeBtn_Xieyi, ComplexModeBtn_Yinsi;
        public UIToggle ComplexModeToggle_YueDu;

        /// <summary>
        /// Set only by OnChangeRegContent; OnConfirm switches on it to know which form's inputs to
        /// read.
        /// </summary>
        private RegContent CurrentRegContent;
        /// <summary>
        /// Time.time before which the nickname warning toast is suppressed; it is pushed one second
        /// ahead each time the toast shows.
        /// </summary>
        private float time = 0;
        /// <summary>
        /// Stays empty until setCaptcha fills it from DateTime.Now.Ticks, after which it keeps that
        /// value.
        /// </summary>
        private string uniqId = string.Empty;
        /// <summary>
        /// Cleared while the countdown is above zero and set again when it reaches zero;
        /// onSendPhoneVerify refuses to send while it is false.
        /// </summary>
        private bool canSendPhoneCode = true;
        /// <summary>
        /// Both confirm buttons share OnConfirm, and all four tab titles share OnChangeRegContent,
        /// which tells them apart by the GameObject passed in. The toggles are given their stored
        /// value before their onChange handlers are added.
        /// </summary>
        public void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(FastModelBtnConfirm).onClick = OnConfirm;
            UIEventListener.Get(ComplexModelBtnConfirm).onClick = OnConfirm;
            UIEventListener.Get(FastModelNickTitle).onClick = OnChangeRegContent;
            UIEventListener.Get(FastModelPhoneTitle).onClick = OnChangeRegContent;
            UIEventListener.Get(ComplexModelNickTitle).onClick = OnChangeRegContent;
            UIEventListener.Get(ComplexModelPhoneTitle).onClick = OnChangeRegContent;
            //短信验证码
            UIEventListener.Get(FastModePhoneBtnSendCode).onClick = onSendPhoneVerify;
            UIEventListener.Get(ComplexModelPhoneBtnSendCode).onClick = onSendPhoneVerify;
            UIEventListener.Get(ComplexModelPhoneBtnImageCode).onClick = setCaptcha;

            //复杂注册
            UIEventListener.Get(ComplexModeBtn_Xieyi).onClick = OnXieYiClick;
            UIEventListener.Get(ComplexModeBtn_Yinsi).onClick = OnXieYiClick;
            ComplexModeToggle_YueDu.value = SOLMEREN.Lib.YStorage.HasRead;
            EventDelegate.Add(ComplexModeToggle_YueDu.onChange, this.OnValueToggleChangeComplex);
            //快速注册
            UIEventListener.Get(FastModelBtn_Xieyi).onClick = OnXieYiClick;
            UIEventListener.Get(FastModelBtn_Yinsi).onClick = OnXieYiClick;
            FastModelToggle_YueDu.value = SOLMEREN.Lib.YStorage.HasRead;
            EventDelegate.Add(FastModelToggle_YueDu.onChange, this.OnValueToggleChangeFast);

            // The same IsShowXieYi flag hides the agreement row here and enables the HasRead check
            // in OnConfirm.
            ComplexModeBtn_Xieyi.transform.parent.gameObject.SetActive(CfgModel.Instance.IsShowXieYi);
            FastModelBtn_Xieyi.transform.parent.gameObject.SetActive(CfgModel.Instance.IsShowXieYi);
        }

        /// <summary>
        /// Writing HasRead and then refreshing LoginController's checks keeps the login screens in
        /// step with this toggle; the fast-form handler below does the same.
        /// </summary>
        private void OnValueToggleChangeComplex()
        {
            SOLMEREN.Lib.YStorage.HasRead = ComplexModeToggle_YueDu.value;
            LoginController.Instance.UpdateFastLoginCheck();
            LoginController.Instance.UpdateLoginCheck();
        }
        private void OnValueToggleChangeFast()
        {
            SOLMEREN.Lib.YStorage.HasRead = FastModelToggle_YueDu.value;
            LoginController.Instance.UpdateFastLoginCheck();
            LoginController.Instance.UpdateLoginCheck();
        }

        /// <summary>
        /// The buttons of both forms share this handler. Agreement buttons open announcement 6 and
        /// privacy buttons open announcement 8; any other object does nothing.
        /// </summary>
        private void OnXieYiClick(GameObject go)
        {
            if (go == ComplexModeBtn_Xieyi || go == FastModelBtn_Xieyi)
            {
                LoginController.Instance.ShowAnnouncement(6);
            }
            else if (go == ComplexModeBtn_Yinsi || go == FastModelBtn_Yinsi)
            {
                LoginController.Instance.ShowAnnouncement(8);
            }
        }


        /// <summary>
        /// Removes ASCII letters in either case, so "ab小C" becomes "小". The warning shows at most
        /// once per second through the shared time field. The cleaned text is always written back.
        /// </summary>
        private void OnInputChangeFast()
        {
            string n = this.FastModeNickInputNick.value;
            string newv = Regex.Replace(n, @"[a-z]", string.Empty, RegexOptions.IgnoreCase);

            if (string.Equals(newv, n) == false)
            {
                if (Time.time > time)
                {
                    time = Time.time + 1;
                    MessageToast.Show("昵称不允许输入英文");
                }
            }
            //设置显示文本
            this.FastModeNickInputNick.value = newv;
        }

        /// <summary>
        /// Same as OnInputChangeFast, applied to the complex nickname input.
        /// </summary>
        private void OnInputChangeComplex()
        {
            string n = this.ComplexModelNickInputNick.value;
            string newv = Regex.Replace(n, @"[a-z]", string.Empty, RegexOptions.IgnoreCase);

            if (string.Equals(newv, n) == false)
            {
                if (Time.time > time)
                {
                    time = Time.time + 1;
                    MessageToast.Show("昵称不允许输入英文");
                }
            }
            //设置显示文本
            this.ComplexModelNickInputNick.value = newv;
        }


        private void OnClose(GameObject go)
        {
            // Closing through UIManager is expected to lead to OnExit, which notifies
            // RegisterController.
            UIManager.GetInstance.CloseWin(this);
            ClickMonitor.recordClick(ClickMonitorType.reg_close);
        }

        public override void OnExit()
        {
            RegisterController.Instance.CancelPanel();
        }

        public void SetAuditInfo(string Param)
        {
        }


        public void SetVerText(string Param)
        {
            TextAddFunc.SetText(VerText, Param);
        }




        #region 注册逻辑

        /// <summary>
        /// Each mode activates the fast or the complex container and shows both tab titles only for
        /// the combined modes. It then selects the starting form through OnChangeRegContent. The
        /// three complex modes also record the real-name-window burying point. A value not listed
        /// here changes nothing.
        /// </summary>
        public void SetLoginMode(SOLMEREN.Common.RegisterModel registerMode)
        {
            switch (registerMode)
            {
                case SOLMEREN.Common.RegisterModel.FastNick:
                    FastModel.SetActive(true);
                    FastModelNickTitle.SetActive(false);
                    FastModelPhoneTitle.SetActive(false);
                    OnChangeRegContent(FastModelNickTitle);
                    break;
                case SOLMEREN.Common.RegisterModel.FastPhone:
                    FastModel.SetActive(true);
                    FastModelNickTitle.SetActive(false);
                    FastModelPhoneTitle.SetActive(false);
                    OnChangeRegContent(FastModelPhoneTitle);
                    break;
                case SOLMEREN.Common.RegisterModel.FastNick_FastPhone:
                    FastModel.SetActive(true);
                    FastModelNickTitle.SetActive(true);
                    FastModelPhoneTitle.SetActive(true);
                    OnChangeRegContent(FastModelNickTitle);
                    break;
                case SOLMEREN.Common.RegisterModel.ComplexNick:
                    ComplexModel.SetActive(true);
                    ComplexModelNickTitle.SetActive(false);
                    ComplexModelPhoneTitle.SetActive(false);
                    OnChangeRegContent(ComplexModelNickTitle);
                    BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.NewUser_RealNameWindowShow);
                    break;
                case SOLMEREN.Common.RegisterModel.ComplexPhone:
                    ComplexModel.SetActive(true);
                    ComplexModelNickTitle.SetActive(false);
                    ComplexModelPhoneTitle.SetActive(false);
                    OnChangeRegContent(ComplexModelPhoneTitle);
                    BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.NewUser_RealNameWindowShow);
                    break;
                case SOLMEREN.Common.RegisterModel.ComplexNick_ComplexPhone:
                    ComplexModel.SetActive(true);
                    ComplexModelNickTitle.SetActive(true);
                    ComplexModelPhoneTitle.SetActive(true);
                    OnChangeRegContent(ComplexModelNickTitle);
                    BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.NewUser_RealNameWindowShow);
                    break;
           }
        }

        /// <summary>
        /// Clears the "Current" marker under all four titles and then enables the one under go, so
        /// exactly one tab appears selected. Each branch shows one container and one form within
        /// it. Choosing the complex phone form also calls setCaptcha to make sure uniqId is set.
        /// </summary>
        private void OnChangeRegContent(GameObject go)
        {
            FastModelNickTitle.transform.Find("Current").gameObject.SetActive(false);
            FastModelPhoneTitle.transform.Find("Current").gameObject.SetActive(false);
            ComplexModelNickTitle.transform.Find("Current").gameObject.SetActive(false);
            ComplexModelPhoneTitle.transform.Find("Current").gameObject.SetActive(false);
            go.transform.Find("Current").gameObject.SetActive(true);
            if (go == FastModelNickTitle)
            {
                CurrentRegContent = RegContent.FastModelNick;
                FastModel.SetActive(true);
                ComplexModel.SetActive(false);
                FastModelNick.SetActive(true);
                FastModelPhone.SetActive(false);
            }
            else if (go == FastModelPhoneTitle)
            {
                CurrentRegContent = RegContent.FastModelPhone;
                FastModel.SetActive(true);
                ComplexModel.SetActive(false);
                FastModelNick.SetActive(false);
                FastModelPhone.SetActive(true);
            }
            else if (go == ComplexModelNickTitle)
            {
                CurrentRegContent = RegContent.ComplexModelNick;
                FastModel.SetActive(false);
                ComplexModel.SetActive(true);
                ComplexModelNick.SetActive(true);
                ComplexModelPhone.SetActive(false);
            }
            else if (go == ComplexModelPhoneTitle)
            {
                CurrentRegContent = RegContent.ComplexModelPhone;
                FastModel.SetActive(false);
                ComplexModel.SetActive(true);
                ComplexModelNick.SetActive(false);
                ComplexModelPhone.SetActive(true);
                setCaptcha(null);
            }
        }

        /// <summary>
        /// Writes the input back with ASCII letters removed. It returns false with a toast only
        /// when something was removed and the throttle window has passed. It does not move time
        /// forward, so inside the window it returns true with the stripped value. Example: "Tom"
        /// becomes "" and returns false.
        /// </summary>
        private bool ConfirmNick(UIInput input)
        {
            string n = input.value;
            string newv = Regex.Replace(n, @"[a-z]", string.Empty, RegexOptions.IgnoreCase);
            input.value = newv;
            if (string.Equals(newv, n) == false && Time.time > time)
            {
                MessageToast.Show("昵称不允许输入英文");
                return false;
            }
            return true;
        }

        private void OnConfirm(GameObject go)
        {
            // Error message 17002002 is shown and nothing is sent while the agreement is shown but
            // not yet accepted.
            if (!SOLMEREN.Lib.YStorage.HasRead && CfgModel.Instance.IsShowXieYi)
            {
                SOLMEREN.Common.View.MessageToast.Show(CfgModel.Instance.GetErrMsg(17002002));
                return;
            }
            switch (CurrentRegContent)
            {
                case RegContent.FastModelNick:
                    string Nick1 = FastModeNickInputNick.text;//昵称
                    if (!ConfirmNick(FastModeNickInputNick))
                    {
                        return;
                    }
                    string Pwd1 = FastModeNickInputPwd.text;//密码
                    string Pwd2_1 = FastModeNickInputPwd2.text;//确认密码
                    RegisterController.Instance.DoFastModelNickRegister(Nick1, Pwd1, Pwd2_1);
                    break;
                case RegContent.FastModelPhone:
                    string Nick2 = FastModePhoneInputPhone.text;
                    if (!ConfirmNick(FastModePhoneInputPhone))
                    {
                        return;
                    }
                    string PhoneVerification = FastModePhoneInputPhoneCode.text;//手机验证
                    string Pwd3 = FastModePhoneInputPwd.text;//密码
                    string Pwd2_2 = FastModePhoneInputPwd2.text;//确认密码
                    RegisterController.Instance.DoFastModelPhoneRegister(Nick2, PhoneVerification, Pwd3, Pwd2_2);
                    break;
                case RegContent.ComplexModelNick:
                    string Nick3 = ComplexModelNickInputNick.text;//昵称
                    if (!ConfirmNick(ComplexModelNickInputNick))
                    {
                        return;
                    }
                    string Pwd4 = ComplexModelNickInputPwd.text;//密码
                    string Pwd2_3 = ComplexModelNickInputPwd2.text;//确认密码
                    string RealName4 = ComplexModelNickInputRealName.text;//真实名字
                    string IdCardNum4 = ComplexModelNickInputIdCardNum.text;//身份证
                    RegisterController.Instance.DoComplexModelNickRegister(Nick3, Pwd4, Pwd2_3, RealName4, IdCardNum4);
                    break;
                case RegContent.ComplexModelPhone:
                    string Nick4 = ComplexModelPhoneInputNick.text;//昵称
                    if (!ConfirmNick(ComplexModelPhoneInputNick))
                    {
                        return;
                    }
                    string Pwd5 = ComplexModelPhoneInputPwd.text;//密码
                    string Pwd2_4 = ComplexModelPhoneInputPwd2.text;//确认密码
                    string Phone4 = ComplexModelPhoneInputPhone.text;//手机号
                    string PhoneVerification4 = ComplexModelPhoneInputPhoneCode.text;//手机验证
                    RegisterController.Instance.DoComplexModelPhoneRegister(Nick4, Phone4, PhoneVerification4, Pwd5, Pwd2_4);
                    break;
            }
            // Recorded only when no branch returned early.
            ClickMonitor.recordClick(ClickMonitorType.reg_create);
        }

        #region 手机验证码
        /// <summary>
        /// Sending is blocked while the countdown runs. The phone input is chosen by which send
        /// button was pressed and checked with RegisterModel.IsCellPhone. The captcha is always
        /// read from the complex form's image-code input, whichever button was pressed. After a
        /// send, a 30-second Timer starts.
        /// </summary>
        private void onSendPhoneVerify(GameObject button)
        {
            if (canSendPhoneCode == false)
            {
                MessageToast.Show("稍后再试");
                return;
            }
            //手机号有效判断
            UIInput phoneInput = button == FastModePhoneBtnSendCode ? FastModePhoneInputPhone : ComplexModelPhoneInputPhone;
            string phone = phoneInput.text.Trim();
            if (RegisterModel.Instance.IsCellPhone(phone) == false)
            {
                MessageToast.Show("请输入正确的手机号");
                return;
            }

            //涉及验证码验证
            string captcha = ComplexModelPhoneInputImageCode.text;

            //发送发送验证码协议
            SendPhoneCode(phone, captcha, uniqId);

            //发送后开启时间等待
            StartCoroutine(Timer(30));

        }

        /// <summary>
        /// Counts from time down to 0 inclusive and waits one second after each non-zero step. For
        /// 30 that is 31 label updates over about 30 seconds. The final update, at 0, re-enables
        /// sending.
        /// </summary>
        private IEnumerator Timer(int time)
        {
            for (int i = time; i >= 0; i--)
            {
                //更改发送发送验证按钮
                setPhoneCodeBtnText(i);

                if (i > 0)
                {
                    yield return new WaitForSeconds(1);
                }
            }
        }

        /// <summary>
        /// Both buttons' TextEx labels are updated together, so the countdown and the sending lock
        /// are the same on either form. At 0, the label is restored from message 10000010.
        /// </summary>
        private void setPhoneCodeBtnText(int s)
        {
            if (s > 0)
            {
                canSendPhoneCode = false;
                TextAddFunc.SetText(FastModePhoneBtnSendCode.transform.Find("TextEx").GetComponent<UILabel>(), s.ToString());
                TextAddFunc.SetText(ComplexModelPhoneBtnSendCode.transform.Find("TextEx").GetComponent<UILabel>(), s.ToString());
            }
            else
            {
                canSendPhoneCode = true;
                TextAddFunc.SetText(FastModePhoneBtnSendCode.transform.Find("TextEx").GetComponent<UILabel>(), CfgModel.Instance.GetErrMsg(10000010));
                TextAddFunc.SetText(ComplexModelPhoneBtnSendCode.transform.Find("TextEx").GetComponent<UILabel>(), CfgModel.Instance.GetErrMsg(10000010));
            }
        }

        private void setCaptcha(GameObject go)
        {
            // Ticks are taken only on the first call; later calls keep the same id.
            uniqId = uniqId == string.Empty ? DateTime.Now.Ticks.ToString() : uniqId;

        }

        private void SendPhoneCode(string phoneNo, string captcha, string verifyKey)
        {
            // Only the phone number and code Type 1 are placed in the request before it goes to
            // RegisterNet.
            SendPhoneCodeReq reqInfo = new SendPhoneCodeReq();
            reqInfo.Phone = phoneNo; //手机号
            reqInfo.Type = 1;    //验证码类型
            RegisterNet.Instance.SendSendPhoneCodeReq(reqInfo);
        }
        #endregion
        #endregion
    }
}
