/*
 * Registration. Show pushes the register panel once and sets its mode, version text and audit info
 * on every call. Each of the four form methods maps its fields into one Register call, using empty
 * strings for fields that form lacks. Register checks the fields, records the nick login type and
 * the password in LoginModel, and sends a RegReq through RegisterNet.
 */
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Login;

namespace SOLMEREN.Register
{
    /// <summary>
    /// Opens the register panel and turns its four forms into a RegReq; the account is saved as
    /// the next login once RegisterNet gets the reply.
    /// </summary>
    public class RegisterController : Singleton<RegisterController>
    {
        private RegisterPanel registerPanel;

        public void Show()
        {
            if (registerPanel == null)
            {
                registerPanel = (RegisterPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.RegisterPanel, true, false);
            }
            // These three settings are applied on every Show, even when the panel is reused.
            registerPanel.SetLoginMode(ProductSetting.registerMode);
            registerPanel.SetVerText(StrUtil.GetVersionText());
            registerPanel.SetAuditInfo(LoginModel.Instance.GetAuditInfo());
        }

        public void CancelPanel()
        {
            registerPanel = null;
        }

        public void DoFastModelNickRegister(string nick, string pwd, string pwd2)
        {
            // Nick forms pass an empty phone, so the phone check in Register is skipped for them.
            Register(RegContent.FastModelNick, nick, pwd, pwd2, string.Empty, string.Empty, string.Empty, string.Empty);
        }

        public void DoFastModelPhoneRegister(string phone, string phoneCode, string pwd, string pwd2)
        {
            // In the fast phone form the phone number is also the user name.
            Register(RegContent.FastModelPhone, phone, pwd, pwd2, phone, phoneCode, string.Empty, string.Empty);
        }

        public void DoComplexModelNickRegister(string nick, string pwd, string pwd2, string realName, string idCard)
        {
            // Only this form checks the ID card, and it does so before the shared checks.
            if (!CalcUtil.CheckIDCard(idCard))
            {
                MessageToast.Show("请输入正确的身份证号");
                return;
            }
            Register(RegContent.ComplexModelNick, nick, pwd, pwd2, string.Empty, string.Empty, realName, idCard);
        }

        public void DoComplexModelPhoneRegister(string nick, string phone, string phoneCode, string pwd, string pwd2)
        {
            Register(RegContent.ComplexModelPhone, nick, pwd, pwd2, phone, phoneCode, string.Empty, string.Empty);
        }

        private void Register(RegContent type, string userName, string pwd, string pwd2, string phone, string phoneCode, string realName, string idCard)
        {
            // The shared checks run in order and stop at the first failure: empty fields, then
            // mismatched passwords, then the phone.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(pwd))
            {
                MessageToast.Show("账号和密码不能为空");
                return;
            }
            if (pwd != pwd2)
            {
                MessageToast.Show("两次输入的密码不一致");
                return;
            }
            // The phone rule applies only when a phone is given; then it must be a valid mobile
            // number and the code must be non-empty.
            if (phone != string.Empty && (!RegisterModel.Instance.IsCellPhone(phone) || phoneCode == string.Empty))
            {
                MessageToast.Show("请输入正确的手机号和验证码");
                return;
            }
            RegReq req = new RegReq();
            req.Type = (int)type;
            req.UserName = userName;
            req.Password = pwd;
            req.Phone = phone;
            req.PhoneCode = phoneCode;
            req.RealName = realName;
            req.IdCard = idCard;
            // The login type and the typed password are stored in LoginModel before sending, so
            // they are already set when the reply comes in.
            LoginModel.Instance.LastLoginType = LoginModel.LoginTypeNick;
            LoginModel.Instance.SetInputPwd(pwd);
            RegisterNet.Instance.Send(req);
        }
    }

    public class RegisterModel : Singleton<RegisterModel>
    {
        /// <summary>An 11-digit mobile number starting with 1.</summary>
        public bool IsCellPhone(string phone)
        {
            // Exactly eleven digits with a leading 1 match; twelve digits or a leading 0 fail.
            return phone != null && System.Text.RegularExpressions.Regex.IsMatch(phone, "^1[0-9]{10}$");
        }
    }
}
