/*
 * Drives the login screens and passes each login choice to the network or SDK layer. The Show
 * methods push a panel through UIManager, keep it in a field and fill it from LoginModel's saved
 * account list, and the Cancel methods clear those fields. Most login entry points first check the
 * same agreement gate. When YStorage.HasRead is false while CfgModel's IsShowXieYi is set, the
 * gate shows message 17002002 and stops. Otherwise the entry point calls UNITY2SDK.doLogin with a
 * provider string, calls LoginNet.Send1, or reaches DoLogin, which records LastLoginType in
 * LoginModel before LoginNet sends.
 */
using UnityEngine;
using SOLMEREN.Common.View;
using SOLMEREN.Common;
using System;
using SOLMEREN.Lib;
using Msg;
using SdkConnect;
using SOLMEREN.Login;
using SOLMEREN.Register;

namespace SOLMEREN.Login
{
    public class LoginController : Singleton<LoginController>
    {
        /// <summary>
        /// Set by ShowFastLogin and cleared by CancelFastLoginPanel; UpdateFastLoginCheck and
        /// SetFastLoginUI skip their work while it is null.
        /// </summary>
        public FastLoginPanel fastLoginPanel = null;
        /// <summary>
        /// Set by ShowLogin; CancelLoginPanel only drops this reference and does not destroy the
        /// panel object.
        /// </summary>
        private LoginPanel loginPanel = null;
        public AnnouncementPanel announcementPanel = null;
        public static int guestThirdLoginType = 0;//0-第三方登录，1-游客登录，2-游客第三方登录 
        public int versionKuaiShou = 0; //快手审核开关
        /// <summary>
        /// Written only by SetLoginConfigData; GetLoginConfigData sends the request but does not
        /// fill this field itself.
        /// </summary>
        public GetLoginConfigRep LoginConfigData;
        public LoginController()
        {

        }

        /// <summary>
        /// 显示轻松登录界面
        /// </summary>
        public void ShowFastLogin()
        {
            // SetFastLoginUI must run after this assignment, because it returns early while the
            // field is still null.
            fastLoginPanel = (FastLoginPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.FastLoginPanel, true, false);
            SetFastLoginUI();
        }

        public void SetLoginConfigData(GetLoginConfigRep data)
        {
            LoginConfigData = data;
        }

        /// <summary>
        /// 获取服务端升级配置数据
        /// </summary>
        public void GetLoginConfigData()
        {
            GetLoginConfigReq msg = new GetLoginConfigReq();
            // The request carries only the product's cps id from ProductSetting.
            msg.CpsID = ProductSetting.cpsId;
            SocketManager.Instance.SendMsg(PCK.GetLoginConfigReqId, msg);
        }

        public void UpdateFastLoginCheck()
        {
            if (fastLoginPanel != null)
            {
                this.fastLoginPanel.UpdateCheck();
            }
        }
        public void UpdateLoginCheck()
        {
            if (loginPanel != null)
            {
                this.loginPanel.UpdateCheck();
            }
        }


        public void CancelFastLoginPanel()
        {
            // Call only while the fast login panel exists, because the field is dereferenced
            // before it is cleared.
            UnityEngine.GameObject.Destroy(fastLoginPanel.gameObject);
            fastLoginPanel = null;
        }

        public void SetFastLoginUI()
        {
            if (fastLoginPanel != null)
            {
                fastLoginPanel.SetAccount(LoginModel.Instance.GetDefaultUserName());
                // Switching accounts is allowed once at least one saved name exists; for example,
                // an empty list gives false and one stored name gives true.
                bool bCanChange = (LoginModel.Instance.GetUserNameList().Count > 0);
                fastLoginPanel.SetLoginMode(LoginModelType.Account_WX, bCanChange);
            }
        }

        public void ShowLogin()
        {
            loginPanel = (LoginPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.LoginPanel, true, true);
            SetLoginUI();
        }

        public void CancelLoginPanel()
        {
            loginPanel = null;
        }

        private void SetLoginUI()
        {
            if (loginPanel != null)
            {
                // LoginModel passes its own list object here, so the panel sees the same list the
                // model edits.
                loginPanel.SetUserList(LoginModel.Instance.GetUserNameList());
            }
        }

        /// <summary>
        /// 显示公告
        /// </summary>
        /// <param name="type">1游戏公告 2维护公告 4停服公告</param>
        public void ShowAnnouncement(int type)
        {
            // An existing announcement panel is reused, so repeated calls only change its content
            // through SetUI instead of pushing another panel.
            if(announcementPanel == null)
                announcementPanel = (AnnouncementPanel) UIManager.GetInstance.PushPanel(UIPanelTypeEnum.AnnouncementPanel, true, false);
            announcementPanel.SetUI(type);
            // The click name is built from the type, so type 2 gives "login_gongGao2". IsDefined
            // guards Enum.Parse, which would throw for a name ClickMonitorType lacks, so an
            // unmatched type is shown but not recorded.
            if (Enum.IsDefined(typeof(ClickMonitorType), "login_gongGao" + type))
            {
                ClickMonitor.recordClick((ClickMonitorType)Enum.Parse(typeof(ClickMonitorType), "login_gongGao" + type));
            }
        }

        public void CancelAnnouncement()
        {
            UnityEngine.GameObject.Destroy(announcementPanel.gameObject);
            announcementPanel = null;
        }


        public void DoDeleteNick(string nick)
        {
            // The panel list is refreshed only when the name was present and removed;
            // DeleteUserName also writes the shortened list to storage.
            if (LoginModel.Instance.DeleteUserName(nick))
            {
                loginPanel.SetUserList(LoginModel.Instance.GetUserNameList());
            }
        }

        public void DoOpenLoginPanel(GameObject go)
        {
            ShowLogin();
            ClickMonitor.recordClick(ClickMonitorType.login_open);
        }

        public void DoOpenRegisterPanel(GameObject go)
        {
            RegisterController.Instance.Show();
        }

        public void DoGuestLogin(GameObject go)
        {
            // This check runs before guestThirdLoginType is set, so a blocked attempt leaves the
            // flag unchanged; DoLogin repeats the same check.
            if (!YStorage.HasRead && CfgModel.Instance.IsShowXieYi)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002002), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            LoginController.guestThirdLoginType = 1;
            // The guest credentials come from LoginModel, which creates them on first run, and the
            // type is always LoginModel.LoginTypeGuest (1).
            DoLogin(LoginModel.Instance.GetGuestUser(), LoginModel.Instance.GetGuestPwd(), LoginModel.Instance.GetGuestLoginType());
            ClickMonitor.recordClick(ClickMonitorType.login_guest);
        }


        public void DoDefaultNickLogin(GameObject go)
        {
            if (!YStorage.HasRead && CfgModel.Instance.IsShowXieYi)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002002), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            string DefaultName = LoginModel.Instance.GetDefaultUserName();
            // The stored password and type of the most recent account are looked up by its name
            // and passed on, so the user types nothing.
            DoNickLogin(DefaultName, LoginModel.Instance.GetUserPwd(DefaultName), LoginModel.Instance.GetUserLoginType(DefaultName));
            ClickMonitor.recordClick(ClickMonitorType.login_nick);
        }

        //客户端账号登录
        public void DoNickLogin(string userName, string userPwd, int LoginType = 0)
        {
            if (!YStorage.HasRead && CfgModel.Instance.IsShowXieYi)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002002), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // The typed credentials are recorded before sending so that
            // LoginModel.ReceiveLoginSuccess can fall back to this password when the reply carries
            // none.
            LoginModel.Instance.SetInputUser(userName, userPwd);
            DoLogin(userName, userPwd, LoginType);
        }
        public void DoSDKLogin(string uid, string sid)
        {
            if (!YStorage.HasRead && CfgModel.Instance.IsShowXieYi)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002002), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // Type 3 equals LoginModel.LoginTypeThird. ReceiveLoginSuccess has no case for it, so
            // success after this path only hands the type to the SDK and adds nothing to the
            // account list.
            LoginModel.Instance.LastLoginType = 3;
            LoginNet.Instance.Send1(uid, sid);
        }

        public void DoThirdGuestLogin(GameObject go)
        {
            DoThirdLogin(go);
            // This line must come after DoThirdLogin, which resets the flag to 0; swapping the two
            // lines would leave the flag at 0.
            LoginController.guestThirdLoginType = 2;
        }

        /// <summary>
        /// 第三方账号登录进入游戏选择
        /// </summary>
        /// <param name="go"></param>
        public void DoThirdLogin(GameObject go)
        {
            if (!YStorage.HasRead && CfgModel.Instance.IsShowXieYi)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002002), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            LoginController.guestThirdLoginType = 0;
            // An empty provider string is passed here, while the other SDK entry points name a
            // provider.
            UNITY2SDK.instance.doLogin(string.Empty);
        }

        public void DoTencentGuestLogin(GameObject go)
        {
            if (!YStorage.HasRead && CfgModel.Instance.IsShowXieYi)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002002), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            UNITY2SDK.instance.doLogin("Guest");
        }
        public void DoTencentWXLogin(GameObject go)
        {
            if (!YStorage.HasRead && CfgModel.Instance.IsShowXieYi)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002002), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // On this branch the provider is passed in lowercase and also stored under
            // "137UserLoginType"; the other branch passes an uppercase string and stores nothing.
            if (YStorageUserName.IsKuaiShou())
            {
                UNITY2SDK.instance.doLogin("weixin");
                YStorageUserName.SetString("137UserLoginType", "weixin");
            }
            else
            {
                UNITY2SDK.instance.doLogin("WX");
            }
            ClickMonitor.recordClick(ClickMonitorType.login_wx);
        }

        public void DoTencentQQLogin(GameObject go)
        {
            if (!YStorage.HasRead && CfgModel.Instance.IsShowXieYi)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002002), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // This uses the same split as the other provider login: lowercase plus the stored key
            // on one branch, uppercase only on the other.
            if (YStorageUserName.IsKuaiShou())
            {
                UNITY2SDK.instance.doLogin("qq");
                YStorageUserName.SetString("137UserLoginType", "qq");
            }
            else
            {
                UNITY2SDK.instance.doLogin("QQ");
            }
            ClickMonitor.recordClick(ClickMonitorType.login_qq);
        }

        public void DoLogin(string userName, string userPwd, int LoginType)
        {
            if (!YStorage.HasRead && CfgModel.Instance.IsShowXieYi)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(17002002), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            ManagerRoot.isZhuXiao = false;//重置注销开关
            // This must be set before sending, because ReceiveLoginSuccess branches on it when the
            // login succeeds.
            LoginModel.Instance.LastLoginType = LoginType;
            LoginNet.Instance.Send(userName, userPwd, LoginType);
        }
    }
}
