/*
 * Runs the bind dialog in either phone mode or email mode, chosen by
 * BindingPhoneController.Instance.isYouXiang when Start runs. Start sets the labels and input
 * rules, wires the three buttons, and starts the resend countdown. Clicks are checked locally
 * first; valid input is packed into a request and passed to BindingPhoneNet, while invalid input
 * only shows a toast. The countdown end time is static, so a countdown begun by ChangeTime carries
 * over to a panel opened again later. OnExit tells the controller the panel is gone.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
namespace SOLMEREN.BindingPhone
{
    public class BindingPhonePanel : BasePanel
    {
        [HideInInspector]
        public GameObject zhezhao;
        [HideInInspector]
        public GameObject BtnClose;
        [HideInInspector]
        public GameObject BtnBinding;
        [HideInInspector]
        public UIInput InputPhoneNum;
        [HideInInspector]
        public UIInput InputCode;
        [HideInInspector]
        public GameObject BtnGetCode;
        [HideInInspector]
        public UILabel PhoneOrMail;
        [HideInInspector]
        public UILabel Tips;
        [HideInInspector]
        public UILabel InputLabel;
        [HideInInspector]
        public GameObject TextTimes;
        public void Start()
        {
            //切换手机或邮箱绑定
            if (BindingPhoneController.Instance.isYouXiang == false)
            {
                PhoneOrMail.text = "手机号:";
                Tips.text = "成功绑定手机后，可获得10000金币奖励，奖励通过邮件发送哦~";
                InputLabel.text = "请输入您的手机号";
                // Phone mode accepts digits only, with an 11-character cap that matches the length
                // checks in OnBinding and OnGetCode.
                InputPhoneNum.validation = UIInput.Validation.Integer;
                InputPhoneNum.characterLimit = 11;
            }
            else
            {
                PhoneOrMail.text = "邮箱号:";
                Tips.text = "成功绑定邮箱后，可获得10000金币奖励，奖励通过邮件发送哦~";
                InputLabel.text = "请输入您的邮箱号";
                InputPhoneNum.validation = UIInput.Validation.None;
                // Email mode drops digit validation, and a characterLimit of 0 removes the length
                // cap in NGUI's UIInput; format is checked later by CheckEMailValidly.
                InputPhoneNum.characterLimit = 0;
            }

            //关闭界面
            UIEventListener.Get(BtnClose).onClick = OnClose;
            //绑定
            UIEventListener.Get(BtnBinding).onClick = OnBinding;
            //发送获取验证码请求
            UIEventListener.Get(BtnGetCode).onClick = OnGetCode;


            // Running the countdown on every Start lets a reopened panel resume a countdown still
            // in progress, or show the enabled button when none is running.
            StartCoroutine(startCountDown());
        }

        #region 60秒倒计时
        /// <summary>
        /// Holds DateTime ticks (100 ns units) and is shared by all panel instances; the initial 0
        /// is always in the past, so no countdown runs until ChangeTime sets it.
        /// </summary>
        private static long endtime = 0;

        /// <summary>
        /// If the end time is still ahead, the button is disabled and the remaining whole seconds
        /// are redrawn once a second until the end time passes; then, or at once if it has already
        /// passed, the button, its label and the hidden timer text are restored.
        /// </summary>
        public IEnumerator startCountDown()
        {
            if (endtime >= System.DateTime.Now.Ticks)
            {
                BtnGetCode.GetComponent<UISprite_shader>().SetEnabled(false);
                BtnGetCode.transform.Find("LabelCode").gameObject.SetActive(false);
                while (endtime >= System.DateTime.Now.Ticks)
                {
                    BtnGetCode.GetComponent<UISprite_shader>().SetEnabled(false);
                    // Dividing by 10,000,000 ticks per second truncates to whole seconds, e.g.
                    // 457,000,000 ticks left shows 45 followed by the translated suffix.
                    GalveDor.TextAddFunc.SetText(TextTimes.GetComponent<UILabel>(),((endtime - System.DateTime.Now.Ticks) / 10000000)+SOLMEREN.Lib.YLanguage.Translate("秒后重新发送"));
                    TextTimes.SetActive(true);
                    BtnGetCode.transform.Find("LabelCode").gameObject.SetActive(false);
                    yield return new WaitForSeconds(1f);
                }
                BtnGetCode.GetComponent<UISprite_shader>().SetEnabled(true);
                TextTimes.SetActive(false);
                BtnGetCode.transform.Find("LabelCode").gameObject.SetActive(true);
            }
            else
            {
                BtnGetCode.GetComponent<UISprite_shader>().SetEnabled(true);
                TextTimes.SetActive(false);
                BtnGetCode.transform.Find("LabelCode").gameObject.SetActive(true);
            }
        }
        #endregion
        /// <summary>
        /// 开启倒计时效果
        /// </summary>
        public void ChangeTime()
        {
            // 10,000,000 ticks × 60 puts the end time 600,000,000 ticks, that is 60 seconds, after
            // now.
            endtime = System.DateTime.Now.Ticks + 10000000 * 60;
            StartCoroutine(startCountDown());
        }



        public void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this, false);
            ClickMonitor.recordClick(ClickMonitorType.gameHall_JuLong);
        }
        /// <summary>
        ///  绑定
        /// </summary>
        /// <param name="go"></param>
        private void OnBinding(GameObject go)
        {
            // Phone mode sends only when the code has 5 characters and the number has 11; when
            // both are wrong, the number message wins, so each click shows a single toast.
            if (BindingPhoneController.Instance.isYouXiang == false)
            {
                if (InputCode.value.Length == 5
                && InputPhoneNum.value.Length == 11)
                {
                    Msg.BindPhoneReq req = new Msg.BindPhoneReq();
                    req.Phone = InputPhoneNum.value;
                    req.PhoneCode = InputCode.value;
                    BindingPhoneNet.Instance.SendBinding(req);
                    ClickMonitor.recordClick(ClickMonitorType.gameHall_JingDian);
                }
                else
                {
                    if (InputPhoneNum.value.Length != 11)
                    {
                        SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(13000012), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");//请输入11位手机号
                    }
                    else if (InputCode.value.Length != 5)
                    {
                        SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(13000013), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");//请输入5位验证码
                    }
                }
            }
            else//邮箱逻辑
            {
                // Email mode needs a 5-character code and an address matching the regex; on
                // failure the format message takes priority over the code-length message.
                if (InputCode.value.Length == 5 && CheckEMailValidly(InputPhoneNum.value))
                {
                    Msg.BindEmailReq req = new Msg.BindEmailReq();
                    req.Email = InputPhoneNum.value;
                    req.EmailCode = InputCode.value;
                    BindingPhoneNet.Instance.Send_BindEmailReq(req);
                    ClickMonitor.recordClick(ClickMonitorType.gameHall_JingDian);
                }
                else
                {
                    if (!CheckEMailValidly(InputPhoneNum.value))
                    {
                        SOLMEREN.Common.View.MessageToast.Show("邮件格式不正确", SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
                    }
                    else if (InputCode.value.Length != 5)
                    {
                        SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(13000013), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");//请输入5位验证码
                    }
                }
            }
        }
        /// <summary>
        /// 发送验证码
        /// </summary>
        /// <param name="go"></param>
        private void OnGetCode(GameObject go)
        {
            // The same input field holds either the phone number or the email, so mode decides
            // both the check and the request type.
            if (BindingPhoneController.Instance.isYouXiang == false)
            {
                if (InputPhoneNum.value.Length == 11)
                {
                    Msg.SendPhoneNumCodeReq Data = new Msg.SendPhoneNumCodeReq();
                    Data.Phone = InputPhoneNum.value;
                    BindingPhoneNet.Instance.SendGetCode(Data);
                }
                else
                {
                    SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(13000012), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");//请输入11位手机号
                }

            }
            else
            {
                if (CheckEMailValidly(InputPhoneNum.value))
                {
                    Msg.SendEmailCodeReq Data = new Msg.SendEmailCodeReq();
                    Data.Email = InputPhoneNum.value;
                    BindingPhoneNet.Instance.Send_EmailCodeReq(Data);
                }
                else
                {
                    SOLMEREN.Common.View.MessageToast.Show("邮件格式不正确", SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");//请输入邮箱
                }

            }
            // This click is recorded on every press, whether or not a request was sent.
            ClickMonitor.recordClick(ClickMonitorType.gameHall_DaJiangSai);
        }
        public override void OnExit()
        {
            // Lets the controller drop its hold on this panel whenever the panel exits.
            BindingPhoneController.Instance.CancelPanel();
        }

        ///<summary>         
        ///是否是email格式          
        ///</summary>         
        ///<param name="eMail"></param>         
        private bool CheckEMailValidly(string eMail)
        {
            string str = @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";
            if (!System.Text.RegularExpressions.Regex.IsMatch(eMail, str))
            {
                return false;
            }
            return true;
        }
    }
}
