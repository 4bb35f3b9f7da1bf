/*
 * Runs the account registration window, with a username form and a phone form. Start wires the
 * buttons to their handlers. When IsShiMing is true and getCpsID is not 146, it opens on the phone
 * form and loads a captcha image. OnRegister copies the active form's inputs, plus device and
 * version data, into the shared userInfo field and checks them with validParams. It then opens the
 * global socket, and SendRegisterPack sends the pack from the connect callback. The phone-code
 * button posts the number, captcha text and uniqId to the web service and starts a 60-second
 * countdown that ValComplete later undoes.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.Network;
using SOLMEREN.Lib;
using System;
namespace Demo.Common.View {
    public class Window_Register : MonoBehaviour {
        public GameObject buttonRegister;
        public GameObject buttonCancel;
        public GameObject buttonClose;

        public GameObject buttonNormalType;
        public GameObject buttonPhoneType;

        public GameObject inputUserName;
        public GameObject inputPassword;
        public GameObject inputComfirm;
        public GameObject inputRealName;
        public GameObject inputIDCardNo;

        public GameObject inputNick_PhoneType;
        public GameObject inputPassword_PhoneType;
        public GameObject inputComfirm_PhoneType;
        public GameObject inputCaptcha_PhoneType;
        public GameObject inputPhoneNo_PhoneType;
        public GameObject inputPhoneCode_PhoneType;
        public GameObject buttonPhoneVerify_PhoneType;

        public GameObject contentNormalType;
        public GameObject contentPhoneType;
        public UILabel versionLabel;
        public UITexture uitexture;
        public GameObject UserRealNameVerify;
        void Start() {
            // uniqId is set before any captcha request, so the captcha image URL in setCaptcha and
            // the verifyKey posted by PostCodeImage carry the same value for the life of this
            // window.
            uniqId = System.DateTime.Now.Ticks + "";

            GetComponent<UIPanel>().depth = 5;
            UIEventListener.Get(buttonRegister).onClick = OnRegister;
            UIEventListener.Get(buttonCancel).onClick = OnCancel;
            UIEventListener.Get(buttonClose).onClick = OnCancel;

            if (buttonNormalType) {
                UIEventListener.Get(buttonNormalType).onClick = OnNormalType;
            }
            UIEventListener.Get(buttonPhoneType).onClick = OnPhoneType;

            UIEventListener.Get(buttonPhoneVerify_PhoneType).onClick = onSendPhoneVerify;
            // When both conditions hold, the window opens on the phone form and the captcha
            // texture becomes clickable, so a tap reloads the image with the same uniqId.
            if (SdkConnect.SdkOthers.IsShiMing() && SdkConnect.SdkOthers.getCpsID() != 146) {
                UIEventListener.Get(uitexture.gameObject).onClick = setCaptcha;
                OnPhoneType(null);
            }
            versionLabel.text = Lib.StrUtil.GetVersionText();
        }

        /// <summary>
        /// Rebuilt by each OnRegister and read later by SendRegisterPack once the socket connects,
        /// so it must stay the same object between those two calls.
        /// </summary>
        SRegUser userInfo;
        /// <summary>
        /// Shows the username form, moves the highlight sprites onto its tab and sets registerType
        /// to 0. With 0, OnRegister reads the username inputs and validParams applies the 1-11 name
        /// and 6-11 password limits.
        /// </summary>
        private void OnNormalType(GameObject button) {
            contentNormalType.SetActive(true);
            if (contentPhoneType) {
                contentPhoneType.SetActive(false);
            }
            buttonNormalType.GetComponent<UISprite>().spriteName = "anxiaanniu-qiehuanbiaoti";
            buttonPhoneType.GetComponent<UISprite>().spriteName = "anniu-qiehuanbiaoti";
            buttonNormalType.transform.Find("spriteLeft").gameObject.SetActive(true);
            buttonNormalType.transform.Find("spriteRight").gameObject.SetActive(true);
            buttonPhoneType.transform.Find("spriteLeft").gameObject.SetActive(false);
            buttonPhoneType.transform.Find("spriteRight").gameObject.SetActive(false);
            registerType = 0;
        }

        /// <summary>
        /// Phone-form counterpart that sets registerType to 1. It also calls setCaptcha, so a fresh
        /// captcha image is requested every time this tab is shown.
        /// </summary>
        private void OnPhoneType(GameObject button) {
            if (contentNormalType) {
                contentNormalType.SetActive(false);
            }
            contentPhoneType.SetActive(true);
            buttonNormalType.GetComponent<UISprite>().spriteName = "anniu-qiehuanbiaoti";
            buttonPhoneType.GetComponent<UISprite>().spriteName = "anxiaanniu-qiehuanbiaoti";
            buttonNormalType.transform.Find("spriteLeft").gameObject.SetActive(false);
            buttonNormalType.transform.Find("spriteRight").gameObject.SetActive(false);
            buttonPhoneType.transform.Find("spriteLeft").gameObject.SetActive(true);
            buttonPhoneType.transform.Find("spriteRight").gameObject.SetActive(true);
            registerType = 1;
            setCaptcha(null);
        }
        private string uniqId = string.Empty;

        /// <summary>
        /// Loads the captcha into uitexture only when getCpsID is 172 or 136 or IsShiMing is true;
        /// otherwise it returns without a request. The go argument is not read, which lets the
        /// method serve as the texture's click handler too.
        /// </summary>
        private void setCaptcha(GameObject go) {
            if (SdkConnect.SdkOthers.getCpsID() != 172 && SdkConnect.SdkOthers.getCpsID() != 136 && !SdkConnect.SdkOthers.IsShiMing()) {
                return;
            }
            string url = Lib.Define.WebService + "/home/news/captcha?verifyKey=" + uniqId;
            StartCoroutine(Lib.FileUtil.LoadImage(url, uitexture, true));
        }
        /// <summary>
        /// Used by both the cancel and close buttons: it hides this window and reactivates the
        /// login panel, leaving the typed inputs as they are.
        /// </summary>
        private void OnCancel(GameObject button) {
            this.gameObject.SetActive(false);
            HallController.GetOne().LoginPanel.SetActive(true);
        }

        private int registerType;
        private Transform buttonNormalTypeTrans;
        private Transform contentNormalTypeTrans;
        private Transform TipsSpriteTrans;
        private Transform buttonRegisterTrans;
        private Transform buttonCancelTrans;

        /// <summary>
        /// The steps run in order: log, fill userInfo from the form chosen by registerType, add
        /// device and version fields, validate, then show loading and connect. A failed check
        /// returns before the loading window appears, so no socket is opened for rejected input.
        /// </summary>
        private void OnRegister(GameObject button) {
            SdkConnect.SdkOthers.HttpLog(12);
            userInfo = new SRegUser();
            userInfo.RegType = registerType;
            string comfirm;
            if (registerType == 0) {
                userInfo.userName = inputUserName.GetComponent<UIInput>().value;
                userInfo.password = inputPassword.GetComponent<UIInput>().value;
                comfirm = inputComfirm.GetComponent<UIInput>().value;
                if (SdkConnect.SdkOthers.IsShiMing()) {
                    userInfo.cRealName = inputRealName.GetComponent<UIInput>().value;
                    userInfo.ShenFenZheng = inputIDCardNo.GetComponent<UIInput>().value;
                }
            }
            else {
                // In phone mode the nickname input is read only under these conditions; otherwise
                // this method leaves userName unset.
                if (SdkConnect.SdkOthers.IsShiMing() || SdkConnect.SdkOthers.getCpsID() == 136 || SdkConnect.SdkOthers.getCpsID() == 172) {
                    userInfo.userName = inputNick_PhoneType.GetComponent<UIInput>().value;
                }
                userInfo.password = inputPassword_PhoneType.GetComponent<UIInput>().value;
                comfirm = inputComfirm_PhoneType.GetComponent<UIInput>().value;
                userInfo.phoneNum = inputPhoneNo_PhoneType.GetComponent<UIInput>().value;
                userInfo.cVerifyCode = inputPhoneCode_PhoneType.GetComponent<UIInput>().value;
            }

            userInfo.cAndroidVer = SdkConnect.SdkOthers.getPhoneVersion();
            userInfo.cPhone_model = SdkConnect.SdkOthers.getPhoneModel();
            userInfo.cIMEI = SdkConnect.SdkOthers.getImei();
            userInfo.CEquid = SdkConnect.SdkOthers.getDeviceId();
            userInfo.cpsID = SdkConnect.SdkOthers.getCpsID();
            userInfo.versionNo = Lib.CalcUtil.GetServerVersion();
            userInfo.versionNoLittle = Lib.CalcUtil.GetServerVersionLittle();
            // A stored positive tuid is sent as decimal text in cParentName, so tuid 2048 becomes
            // "2048". A missing key, zero or a negative value leaves the field unset.
            if (LocalStorage.HasKey("tuid") && LocalStorage.GetInt("tuid") > 0) {
                userInfo.cParentName = LocalStorage.GetInt("tuid") + "";
            }
            if (!validParams(userInfo, comfirm)) {
                return;
            }
            // The pack is sent only from the connect callback, after the socket reports a
            // connection, not directly here.
            Window_Loading.show(100, string.Empty);
            GlobalSocket socket = GlobalSocket.GetInstance(true);
            socket.connect(SendRegisterPack);
        }

        /// <summary>
        /// Sends the registration pack, then passes the same name and password to
        /// Window_Login.advanceUserNames with 0. It reads the userInfo built by the most recent
        /// OnRegister.
        /// </summary>
        private void SendRegisterPack() {
            PackSender.sendRegister(userInfo);
            Window_Login.advanceUserNames(userInfo.userName, userInfo.password, 0);
        }

        /// <summary>
        /// Trims the phone number and rejects it unless IsCellPhone matches. It then posts the
        /// number with the captcha text and uniqId. WaitNextSend starts the countdown at once,
        /// without waiting for the POST to finish.
        /// </summary>
        private void onSendPhoneVerify(GameObject button) {
            // Captcha stays empty when none of the conditions hold, and the empty value is still
            // posted.
            string Captcha = string.Empty;
            if (SdkConnect.SdkOthers.IsShiMing() || SdkConnect.SdkOthers.getCpsID() == 136 || SdkConnect.SdkOthers.getCpsID() == 172) {
                Captcha = inputCaptcha_PhoneType.GetComponent<UIInput>().value;
            }
            string phoneNo = inputPhoneNo_PhoneType.GetComponent<UIInput>().value;
            phoneNo = phoneNo.Trim();
            if (!IsCellPhone(phoneNo)) {
                MessageToast.Show("请输入正确的手机号", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            string url = Lib.Define.WebService + "/home/news/phonecode";
            StartCoroutine(PostCodeImage(url, phoneNo, Captcha, uniqId));
            WaitNextSend();
        }

        ///<SUMMARY>
        ///等待下一次发送
        ///</SUMMARY>

        private void WaitNextSend() {
            //60 s
            iTween.ValueTo(this.gameObject, iTween.Hash("from", 60, "to", 0, "time", 60, "onupdate", "OnUpdateTween", "onupdatetarget", this.gameObject, "oncomplete", "ValComplete", "oncompletetarget", this.gameObject));
            // iTween counts from 60 to 0 over 60 seconds, calling OnUpdateTween on each update and
            // ValComplete at the end. Moving the collider centre to (10000, 10000) keeps the
            // button out of click reach during the countdown; ValComplete moves it back to the
            // origin.
            buttonPhoneVerify_PhoneType.GetComponent<BoxCollider>().center = new Vector3(10000, 10000, 0);
        }

        /// <summary>
        /// The cast truncates, so a tween value of 59.7 shows "59".
        /// </summary>
        private void OnUpdateTween(float val) {
            buttonPhoneVerify_PhoneType.transform.Find("Label").GetComponent<UILabel>().text = ((int)val) + "";
        }
        /// <summary>
        /// Runs when the tween completes, or early when PostCodeImage gets an unrecognised reply.
        /// It removes the iTween component if one is present, so a running tween stops writing the
        /// label, then restores the label text and the collider centre.
        /// </summary>
        void ValComplete() {
            iTween itween = this.gameObject.GetComponent<iTween>();
            if (itween != null) {
                GameObject.Destroy(itween);
            }
            buttonPhoneVerify_PhoneType.transform.Find("Label").GetComponent<UILabel>().text = "获取验证码";
            buttonPhoneVerify_PhoneType.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
        }

        /// <summary>
        /// Checks only the fields of the active mode and stops at the first failure with a toast.
        /// For example, in username mode the name "player01" (8 chars) passes, but the password
        /// "abc12" (5 chars) fails the 6-11 check. Phone mode allows passwords of up to 16 and
        /// needs a verify code of at least 4 characters, but it does not check the nickname.
        /// </summary>
        bool validParams(SRegUser userInfo, string comfirm) {
            if (registerType == 0) {
                if (userInfo.userName.Length < 1 || userInfo.userName.Length > 11) {
                    MessageToast.Show("用户名长度应该在1-11之间", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }
                if (userInfo.password.Length < 6 || userInfo.password.Length > 11) {
                    MessageToast.Show("密码长度应该在6-11之间", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }
                if (userInfo.password != comfirm) {
                    MessageToast.Show("两次输入密码不一样", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }
                // Real-name fields are checked only when IsShiMing is true: the ID number goes to
                // CheckIDCard18, and the name must be 2-8 characters long.
                if (SdkConnect.SdkOthers.IsShiMing()) {
                    if (!Lib.CalcUtil.CheckIDCard18(userInfo.ShenFenZheng)) {
                        MessageToast.Show("请输入正确的身份证号", MessageToast.speed.normal, "[73BDEE]");
                        return false;
                    }
                    if (userInfo.cRealName.Length < 2 || userInfo.cRealName.Length > 8) {
                        MessageToast.Show("请输入正确的姓名", MessageToast.speed.normal, "[73BDEE]");
                        return false;
                    }
                }
            }
            else {
                if (!IsCellPhone(userInfo.phoneNum)) {
                    MessageToast.Show("请输入正确的手机号", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }
                if (userInfo.cVerifyCode.Length < 4) {
                    MessageToast.Show("手机验证码不正确", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }
                if (userInfo.password.Length < 6 || userInfo.password.Length > 16) {
                    MessageToast.Show("密码长度应该在6-16之间", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }
                if (userInfo.password != comfirm) {
                    MessageToast.Show("两次输入密码不一样", MessageToast.speed.normal, "[73BDEE]");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// HTTP REQUEST
        /// </summary>
        /// <param name="url"></param>
        /// <param name="phoneNo"></param>
        /// <param name="captcha"></param>
        /// <param name="verifyKey"></param>
        /// <returns></returns>
        IEnumerator PostCodeImage(string url, string phoneNo, string captcha, string verifyKey) {
            // Posts phoneNo, captcha and verifyKey as form fields and waits for the reply. A
            // transport error opens a message box. Otherwise the body is compared as text: "1"
            // shows a success toast, "2" reports the number as bound to another user, and any
            // other reply shows a failure toast and calls ValComplete so the button works again.
            WWWForm form = new WWWForm();
            form.AddField("phoneNo", phoneNo);
            form.AddField("captcha", captcha);
            form.AddField("verifyKey", verifyKey);
            WWW w = new WWW(url, form);
            yield return w;
            // Everything from here runs after the request has finished.
            Lib.DebugLog.Info("发送手机号 " + url + phoneNo);
            if (w.error != null) {
                YLog.Error(new object[] { " w.error  " + w.error });
                MessageBox.Show("请求失败", w.error);
            }
            else {
                try {
                    string s = w.text;
                    YLog.Error(new object[] { " s  " + s });
                    if (s == "1") {
                        MessageToast.Show("发送成功", MessageToast.speed.normal, "[73BDEE]");
                    }
                    else if (s == "2") {
                        MessageToast.Show("该手机号已被其他用户绑定", MessageToast.speed.normal, "[73BDEE]");
                    }
                    else {
                        MessageToast.Show("发送失败", MessageToast.speed.normal, "[73BDEE]");
                        ValComplete();
                    }
                }
                catch (Exception e) {
                    MessageBox.Show("未知错误", "未知错误 " + e.Message);
                }
            }
        }

        public bool IsCellPhone(string str_handset) {
            // Needs one or more leading '1' characters followed by ten digits. "13812345678"
            // matches as "1" plus "3812345678", while "12345" fails.
            return System.Text.RegularExpressions.Regex.IsMatch(str_handset, "^[1]+\\d{10}");
        }
        public bool IsIDcard(string str_idcard) {
            // Accepts 18 word characters or exactly 15 digits.
            return System.Text.RegularExpressions.Regex.IsMatch(str_idcard, "(^\\w{18}$)|(^\\d{15}$)");
        }

        public bool IsNumber(string str_number) {
            return System.Text.RegularExpressions.Regex.IsMatch(str_number, "^[0-9]*$");
        }

        public bool IsTelephone(string str_telephone) {
            // Accepts 6-8 digits with an optional 3-4 digit prefix and a dash, such as
            // "010-12345678".
            return System.Text.RegularExpressions.Regex.IsMatch(str_telephone, @"^(\d{3,4}-)?\d{6,8}$");
        }

        public bool IsPostalcode(string str_postalcode) {
            return System.Text.RegularExpressions.Regex.IsMatch(str_postalcode, @"^\d{6}$");
        }
        public bool IsEmail(string str_Email) {
            return System.Text.RegularExpressions.Regex.IsMatch(str_Email, @"\w{1,}@\w{1,}\.\w{1,}");
        }
    }
}
