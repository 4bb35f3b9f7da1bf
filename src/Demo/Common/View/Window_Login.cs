/*
 * Login window plus static helpers that keep up to five recent account names on the device. The
 * names are stored comma-joined under "LoginNames" in LocalStorageUserName. Each name's password
 * and login type go under "Login_<name>_pwd" and "Login_<name>_loginType". initUserNames and
 * getUserLoginInfo load these into the static userName, userPass and userLoginType, and setUser2UI
 * copies them into the inputs. A login click records the name and then runs doLogin, which opens
 * the socket. The socket's connect callback sends the cached credentials.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Common.Controller;
using Demo.Common.Network;
namespace Demo.Common.View
{
	public class Window_Login : MonoBehaviour
	{

        public GameObject inputUserName;
        public GameObject inputPassword;
		public GameObject buttonLogin;
        public GameObject buttonRegister;
        public GameObject buttonGuest;

        public GameObject buttonSelectUserName;
        public GameObject optionUserName;

        public GameObject Bg;
		public UILabel versionLabel;


        /// <summary>
        /// Cap on remembered names; advanceUserNames drops whatever gets pushed past index 4.
        /// </summary>
        private static int UserNameMaxNum = 5;
        /// <summary>
        /// Most recent name first. It is shared by all windows and static callers, and only
        /// initUserNames rebuilds it from storage.
        /// </summary>
        public static List<string> LoginNamesList = new List<string>();
        public bool autoPassword = true;
        private bool moreUserName = false;

        public static string LoginNames;
        public static string userName;
        public static string userPass;
        public static int userLoginType = 0;
        //缓存
        private static string callbackUserName = string.Empty;
        private static string callbackPassword = string.Empty;
        private static int callbackLoginType = 0;
		public void Start()
		{
            //自己设置层数
            gameObject.GetComponent<UIPanel>().depth = 5;
            UIEventListener.Get (buttonLogin).onClick = LoginButtonClick;
            UIEventListener.Get(buttonRegister).onClick = registerClick;
            UIEventListener.Get(buttonGuest).onClick = guestClick;
            UIEventListener.Get(buttonSelectUserName).onClick = showSelectUserName;
            // "=" replaces a listener and "+=" adds one. The hide handlers are added after the
            // click handlers are assigned, so any of these clicks also closes the dropdown. Moving
            // a "+=" above an "=" on the same object would drop it.
            UIEventListener.Get(Bg).onClick += hideSelectUserName;
            
            UIEventListener.Get(inputUserName).onClick += hideSelectUserName;
            UIEventListener.Get(inputPassword).onClick += hideSelectUserName;
            UIEventListener.Get(buttonLogin).onClick += hideSelectUserName;
            UIEventListener.Get(buttonRegister).onClick += hideSelectUserName;
            UIEventListener.Get(buttonGuest).onClick += hideSelectUserName;
            
            initUserNames();
            setUser2UI();

            // Each saved name gets one row, cloned from the optionUserName template. The clone's
            // GameObject name is the account name, which SelectUserName and the delete button read
            // back.
            for (int i = 0; i < LoginNamesList.Count; i++)
            {
                GameObject objOption = UnityEngine.Object.Instantiate(optionUserName) as GameObject;
                objOption.transform.parent = optionUserName.transform.parent;
                objOption.transform.localScale = Vector3.one;
                objOption.transform.localEulerAngles = Vector3.zero;
                objOption.name = LoginNamesList[i];
                objOption.SetActive(true);
                UIEventListener.Get(objOption).onClick = SelectUserName;


                //账户名
                objOption.transform.Find("username").GetComponent<UILabel>().text = LoginNamesList[i];
                //删除按钮
                UIEventListener.Get(objOption.transform.Find("del").gameObject).onClick = DeleteUserName;
            }

            optionUserName.SetActive(false);
            optionUserName.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            //下拉框长度
            buttonSelectUserName.transform.Find("more").GetComponent<UISprite>().height += 80 * (LoginNamesList.Count - 1);

			versionLabel.text = StrUtil.GetVersionText();
            // On the PC channel, the guest button and saved-name dropdown are hidden and the
            // caption and title are relabelled.
            if (SdkConnect.SdkOthers.getsdkSP() == "torvotecPC")
            {
                inputUserName.transform.Find("Label").GetComponent<UILabel>().text = "用户名";
                gameObject.transform.Find("Bg/TitleBG/Title").GetComponent<UILabel>().text = "登陆账号";
                buttonGuest.SetActive(false);
                buttonSelectUserName.SetActive(false);
            }

		}


        public static void initUserNames()
        {
            LoginNames = LocalStorageUserName.GetString("LoginNames");
            // With no saved names, the PC channel leaves the credentials unset, while other
            // channels fall back to the device's guest account.
            if (LoginNames == string.Empty)
            {
                //PC登录不启用游客登录
                if (SdkConnect.SdkOthers.getsdkSP() == "torvotecPC")
                {
                    return;
                }
                //开建时游客账户是唯一的，从本地读取
                initGuestUser();
            }
            else
            {
                // A non-empty string always splits into at least one entry, so index 0 exists and
                // holds the most recent name.
                LoginNamesList = new List<string>(LoginNames.Split(','));
                getUserLoginInfo(LoginNamesList[0]);
               
            }
        }
        /// <summary>
        /// 如果进入手机游戏,游客账户默认是手机渠道的账户名缓存,账户名有随机码.
        /// </summary>
        public static void initGuestUser() {
            // Guest credentials are keyed per channel ID. When this channel has none, the older
            // unsuffixed guest keys are copied across if present; otherwise a new guest is
            // created. Either way, the per-channel keys are then read into the static fields.
            if (LocalStorageUserName.GetString("GuestName_" + SdkConnect.SdkOthers.getCpsID()) == string.Empty)
            {
                //改成每个渠道有个专门的游客账户√ v1.0.355 2015年3月13日
                if (LocalStorageUserName.GetString("GuestName") == string.Empty)
                {
                    creatGuestUser();
                }
                else
                {//兼容354及更早版本的本机缓存策略
                    LocalStorageUserName.SetString("GuestName_" + SdkConnect.SdkOthers.getCpsID(), LocalStorageUserName.GetString("GuestName"));
                    LocalStorageUserName.SetString("GuestPwd_" + SdkConnect.SdkOthers.getCpsID(), LocalStorageUserName.GetString("GuestPwd"));
                    LocalStorageUserName.SetInt("GuestLoginType_" + SdkConnect.SdkOthers.getCpsID(), LocalStorageUserName.GetInt("GuestLoginType"));
                }
            }

            userName = LocalStorageUserName.GetString("GuestName_" + SdkConnect.SdkOthers.getCpsID());
            userPass = LocalStorageUserName.GetString("GuestPwd_" + SdkConnect.SdkOthers.getCpsID());
            userLoginType = LocalStorageUserName.GetInt("GuestLoginType_" + SdkConnect.SdkOthers.getCpsID());
        }
        public static void creatGuestUser() {
            // The name is "YXL" plus the current timestamp plus a random number from 0 to 998. The
            // password is the MD5 string of 16 random bytes in Base64, and type 2 marks the
            // account as a guest.
            LocalStorageUserName.SetString("GuestName_" + SdkConnect.SdkOthers.getCpsID(), "YXL" + TimeUtil.GetTimeStamp().ToString() + UnityEngine.Random.Range(0, 999));
            byte[] seed = new byte[16];
            using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
            {
                rng.GetBytes(seed);
            }
            LocalStorageUserName.SetString("GuestPwd_" + SdkConnect.SdkOthers.getCpsID(), CalcUtil.StrToMD5(Convert.ToBase64String(seed)));
            LocalStorageUserName.SetInt("GuestLoginType_" + SdkConnect.SdkOthers.getCpsID(), 2);
        }

        /// <summary>
        /// 本机最近登录账户上小下大排列,用户名单增加用户.
        /// </summary>
        /// <param name="userNameTmp"></param>
        /// <param name="userPassTmp"></param>
        /// <param name="userLoginTypeTmp"></param>

        public static void advanceUserNames(string userNameTmp, string userPassTmp, int userLoginTypeTmp = 0)
        {
            //使用过的用户名数据上移
            if (LoginNamesList.IndexOf(userNameTmp) != -1)
            {
                // Moves an existing name to the front instead of duplicating it. With the cap of
                // 5, [a,b,c,d,e] plus f becomes [f,a,b,c,d] once index 5 is removed. Logging in as
                // c gives [c,a,b,d,e].
                LoginNamesList.RemoveAt(LoginNamesList.IndexOf(userNameTmp));
            }
            LoginNamesList.Insert(0, userNameTmp);
            if (LoginNamesList.Count > UserNameMaxNum)
            {
                LoginNamesList.RemoveAt(UserNameMaxNum);
            }
       
            LoginNames = string.Join(",", LoginNamesList.ToArray());

            //缓存本机各用户名
            LocalStorageUserName.SetString("LoginNames", LoginNames);
            LocalStorageUserName.SetString("Login_" + userNameTmp + "_pwd", userPassTmp);
            LocalStorageUserName.SetInt("Login_" + userNameTmp + "_loginType", userLoginTypeTmp);

        }
        public static void getUserLoginType(string userNameTmp)
        {
            // A name not in the list leaves userLoginType unchanged.
            if (LoginNamesList.IndexOf(userNameTmp) != -1)
            {
                userLoginType = LocalStorageUserName.GetInt("Login_" + userNameTmp + "_loginType");
            }
        }

        //通过用户名读本地登录时使用的用户名、密码和登录类型
        public static void getUserLoginInfo(string userNameTmp)
        {
            // Only names in the saved list are loaded. Otherwise the static credentials keep their
            // previous values, and the same happens on the PC channel when the stored type differs
            // from the SDK's current login type.
            if (LoginNamesList.IndexOf(userNameTmp) != -1)
            {
                //防止用户混平台进入各自私服
                //例：游客帐户对应用户名是移动.302，联通.303，电信.301
                //拥有t1账号的玩家不能混平台登录，服务器端只保存账户最后一次登录的统计数据
                if (SdkConnect.SdkOthers.getsdkSP() == "torvotecPC" && LocalStorage.GetInt("Login_" + userNameTmp + "_loginType") != SdkConnect.SdkLogin.loginType()) {
                    return;
                }
                userName = userNameTmp;
                userPass = LocalStorageUserName.GetString("Login_" + userNameTmp + "_pwd");
                userLoginType = LocalStorageUserName.GetInt("Login_" + userNameTmp + "_loginType");
            }
        }

        //用户信息填充到页面
        public void setUser2UI()
        {
            // Only type 0 accounts, or any account on the PC channel, are copied in; a guest (type
            // 2) leaves the inputs as they are.
            if (userLoginType == 0 || SdkConnect.SdkOthers.getsdkSP() == "torvotecPC")
            {
                buttonSelectUserName.transform.Find("content").GetComponent<UILabel>().text = userName;
                inputUserName.GetComponent<UIInput>().value = userName;
                inputPassword.GetComponent<UIInput>().value = userPass;
            }
        }

		public void LoginButtonClick (GameObject button)
		{
            SdkConnect.SdkOthers.HttpLog(12);

            // 获取即时用户名、密码
            string userName_tmp = inputUserName.GetComponent<UIInput>().value;
            string userPass_tmp = inputPassword.GetComponent<UIInput>().value;
         
            //非空鉴权
            if (userName_tmp == string.Empty || userPass_tmp == string.Empty) {
                MessageToast.Show("请输入用户名和密码", MessageToast.speed.normal);
                return;
            }

            // The login type is 0 for the form, except on the PC channel, where the SDK supplies
            // it.
            userLoginType = 0;
            if (SdkConnect.SdkOthers.getsdkSP() == "torvotecPC")
            {
                userLoginType = SdkConnect.SdkLogin.loginType();
            }

            // The name is saved before the connection is attempted, so it stays in the list even
            // if the login then fails.
            advanceUserNames(userName_tmp, userPass_tmp, userLoginType);
            int loginType = userLoginType;

            StartCoroutine(doLogin(userName_tmp, userPass_tmp, loginType));
		}

        public void guestClick(GameObject button) {
            HallController.GetOne().ShowGuestPanel ();
        }

        public void showSelectUserName(GameObject button) 
        {
            // Toggles the dropdown. Opening shows "more", moves the arrow sprite to x = 2 and
            // flips it; closing reverses both.
            if (moreUserName)
            {
                buttonSelectUserName.transform.Find("more").gameObject.SetActive(false);
                moreUserName = false;

                buttonSelectUserName.transform.Find("Sprite/Sprite").localPosition = new Vector3(0, buttonSelectUserName.transform.Find("Sprite/Sprite").localPosition.y);
                buttonSelectUserName.transform.Find("Sprite/Sprite").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
            }
            else
            {
                buttonSelectUserName.transform.Find("more").gameObject.SetActive(true);
                moreUserName = true;

                buttonSelectUserName.transform.Find("Sprite/Sprite").localPosition = new Vector3(2, buttonSelectUserName.transform.Find("Sprite/Sprite").localPosition.y);
                buttonSelectUserName.transform.Find("Sprite/Sprite").GetComponent<UISprite>().flip = UIBasicSprite.Flip.Both;
            }
        }

        public void hideSelectUserName(GameObject button) 
        {
            // Forcing the flag to true makes the toggle always take its closing branch.
            moreUserName = true;
            showSelectUserName(null);
        }

        public void SelectUserName(GameObject button)
        {
            // Rows are named after their account, so the clicked object's name is the account to
            // load.
            string userName = button.name;
            getUserLoginInfo(userName);
            setUser2UI();
            showSelectUserName(null);
        }
        //删除已选用户名
        public static void DeleteUserName(string userName_tmp)
        {
            // Removes the name from the saved list only; its stored password and type keys are not
            // touched.
            if (LoginNamesList.IndexOf(userName_tmp) != -1)
            {
                LoginNamesList.RemoveAt(LoginNamesList.IndexOf(userName_tmp));
            }
            LoginNames = string.Join(",", LoginNamesList.ToArray());
            LocalStorageUserName.SetString("LoginNames", LoginNames);
        }
        public void DeleteUserName(GameObject button) {
            //用户名
            string userName = button.transform.parent.name;

            // The delete button is a child of its row, so the parent's name is the account being
            // removed.
            DeleteUserName(userName);

            // The row is only hidden. The grid then re-lays the visible rows, and the dropdown
            // background shrinks by 40.
            button.transform.parent.gameObject.SetActive(false);
            optionUserName.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            buttonSelectUserName.transform.Find("more").GetComponent<UISprite>().height = buttonSelectUserName.transform.Find("more").GetComponent<UISprite>().height - 40;
        }



		/// <summary>
		/// Does all its work before the first yield. It stops the newbie guide and nickname sync,
		/// shows the loading bar at 100 and clears the SDK login flag for types 0 and 2. Then it
		/// caches the credentials and asks the socket to connect. The login packet is sent later,
		/// from the connect callback.
		/// </summary>
		public static IEnumerator doLogin(string userName ,string password, int loginType = 0)
		{
            //停止新手引导
            NewbieGuide.SetNewbieState(false);
            Window_FirstLoginReward.setCanOpenBeginnersGuide(false);
            //不同步昵称
            Handle_CMD_MODIFY_NICK_CACHE.needASynUserName = false;

            Window_Loading.show(100, string.Empty);
            if (loginType == 0 || loginType == 2)
            {
                SdkConnect.SdkLogin.SDKLogined = false;
            }
            // These must be set before connect, because SendLoginPack reads them once the
            // connection succeeds.
            callbackUserName = userName;
            callbackPassword = password;
            callbackLoginType = loginType;


            //建立连接
            GlobalSocket tcpSocketClient = GlobalSocket.GetInstance();
            //连接成功回调
            tcpSocketClient.connect(SendLoginPack);

            yield break;
		}
        private static void SendLoginPack()
        {
            PackSender.sendLogin(callbackUserName, callbackPassword, callbackLoginType);
        }

        public static void setGuestUser()
        {
            //登录输入的用户名密码是不完整的或不正确的，被返回有效用户名和密码，应加入本机用户缓存。
            if (callbackLoginType == 2)
            {
                // Only a guest login (type 2) is converted. The role's nickname replaces the
                // generated name, and the account is saved as type 0 with the same password.
                callbackUserName = Model.UserInfo.Role.NickName;
                callbackLoginType = 0;
                advanceUserNames(callbackUserName, callbackPassword, callbackLoginType);
            }
        }

        public static void changeLastLoginUsername() 
        {
            // Re-saves the current password and type under the role's nickname, moving that name
            // to the front of the list.
            advanceUserNames(Model.UserInfo.Role.NickName, userPass, userLoginType);
        }


        void registerClick(GameObject button)
        {
            // The PC channel opens an external registration page in the browser; other channels
            // open the in-game register panel.
            if (SdkConnect.SdkOthers.getsdkSP() == "torvotecPC")
            {
                Application.OpenURL("http://www.games-portal.example/index/register");

            }
            else
            {
                HallController.GetOne().ShowRegisterPanel();
            }
        }
	}
}
