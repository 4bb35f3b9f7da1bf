/*
 * Keeps the device's remembered login accounts and guest credentials, backed by YStorageUserName.
 * The constructor loads the comma-joined "LoginNames" list and sets up the guest account, creating
 * one with a random password when none is stored. Each account's password and type live under
 * "Login_<name>_pwd" and "Login_<name>_loginType". Each change to the list is written back at once
 * and refreshes the default name. The controller sets LastLoginType and the typed input before a
 * request, and ReceiveLoginSuccess later reads both to decide what to remember.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Common;
namespace SOLMEREN.Login
{
    public class LoginModel : Singleton<LoginModel>
    {
        /// <summary>
        /// These values are what LastLoginType holds and what ReceiveLoginSuccess switches on; only
        /// 0 and 1 have cases there.
        /// </summary>
        public const int LoginTypeNick = 0;
        public const int LoginTypeGuest = 1;
        public const int LoginTypeThird = 3; //第三方账号登陆
        /// <summary>
        /// 登录用户列表中最大数目
        /// </summary>
        private const int UserNameMaxNum = 5;
        /// <summary>
        /// 初始保存的账户列表
        /// </summary>
        private List<String> LoginNamesList = new List<String>();
        /// <summary>
        /// 最近登录账户
        /// </summary>
        private String FirstUserName;
        /// <summary>
        /// Loaded from storage by InitGuestUser and replaced by GuestUserLogin; GuestPwd is also
        /// updated when a guest login returns a new password.
        /// </summary>
        private string GuestName;
        private string GuestPwd;
        /// <summary>
        /// 最后的输入登陆内容 对于昵称登录当做昵称，对于游客登录当做游客信息
        /// </summary>
        private string InputrName;
        /// <summary>
        /// Paired with InputrName and kept between calls, so a nick login success without a
        /// password still saves the one that was typed.
        /// </summary>
        private string InputPwd;
        /// <summary>
        /// 历史登陆类型
        /// </summary>
        public int LastLoginType = -1;
        public LoginModel()
        {
            initUserNames();
            InitGuestUser();
        }
        /// <summary>
        /// 获取登录用户列表
        /// </summary>
        /// <returns></returns>
        public List<String> GetUserNameList()
        {
            // Returns the internal list itself, so a caller that modifies it changes the model
            // without writing to storage.
            return LoginNamesList;
        }
        /// <summary>
        /// 获取默认登录账号
        /// </summary>
        /// <returns></returns>
        public string GetDefaultUserName()
        {
            // Stays null until a saved list exists. It is refreshed from the head of the list, but
            // keeps its old value when the list becomes empty.
            return FirstUserName;
        }
        /// <summary>
        /// 获取某个账户的密码
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public string GetUserPwd(String userName)
        {
            // A name that was never saved through AddUserName has no such key in storage.
            return YStorageUserName.GetString(("Login_" + userName + "_pwd"));
        }
        public int GetUserLoginType(String userName)
        {
            return YStorageUserName.GetInt("Login_" + userName + "_loginType");
        }
        public string GetGuestUser()
        {
            return this.GuestName;
        }
        public string GetGuestPwd()
        {
            return this.GuestPwd;
        }
        public int GetGuestLoginType()
        {
            return LoginModel.LoginTypeGuest;
        }

        public void SetInputUser(string InputrName, string InputPwd)
        {
            this.SetInputrName(InputrName);
            this.SetInputPwd(InputPwd);
        }
        public void SetInputrName(string InputrName)
        {
            this.InputrName = InputrName;
        }
        public string GetInputrName()
        {
            return InputrName;
        }
        public void SetInputPwd(string InputPwd)
        {
            this.InputPwd = InputPwd;
        }
        public string GetInputPwd()
        {
            return InputPwd;
        }
        /// <summary>
        /// 保存当前用户登录信息
        /// </summary>
        public void SaveInputUser()
        {
            // The stored login type is always 0, whatever the account's real type.
            AddUserName(InputrName, InputPwd, 0);
        }
        public void ReceiveLoginSuccess(String nick,String pwd = "")
        {
            // The type is handed to the SDK for every value, including those with no case below,
            // such as 3 or the initial -1.
            SdkConnect.UNITY2SDK.instance.SaveLastLoginType(LastLoginType);
            switch (LastLoginType)
            {
                case LoginTypeNick:
                    SetInputrName(nick);
                    // An empty pwd keeps the password set earlier by SetInputUser, so a nick login
                    // remembers what the user typed.
                    if (pwd.Length > 0)
                    {
                        SetInputPwd(pwd);
                    }
                    AddUserName(InputrName, InputPwd, 0);
                    break;
                case LoginTypeGuest:
                    SetInputrName(nick);
                    if (pwd.Length > 0)
                    {
                        SetInputPwd(pwd);
                    }
                    else
                    {
                        // Without a returned password, the guest's current password is recorded
                        // for this name.
                        SetInputPwd(GuestPwd);
                    }
                    AddUserName(InputrName, InputPwd, 0);
                    // A password returned on success replaces the guest password both in storage
                    // and in memory, so the next guest login uses it.
                    if (InputrName.Length > 0 && pwd.Length > 0)
                    {
                        YStorageUserName.SetString("GuestPwd", pwd);
                        this.GuestPwd = pwd;
                    }
                    break;
            }
        }
        public void SaveSDKUser(string SDKName, string SDKPwd, int SDKLoginType)
        {
            // Only one SDK account is kept, and each call overwrites the previous values.
            YStorageUserName.SetString("SDKUserName", SDKName);
            YStorageUserName.SetString("SDKUserPwd", SDKPwd);
            YStorageUserName.SetInt("SDKUserLoginType", SDKLoginType);
        }
        public void SaveSDKToken(string Token)
        {
            YStorageUserName.SetString("SDKToken", Token);
        }
        public string GetSDKName()
        {
            return YStorageUserName.GetString("SDKUserName");
        }
        public string GetSDKPwd()
        {
            return YStorageUserName.GetString("SDKUserPwd");
        }
        public int GetSDKLoginType()
        {
            return YStorageUserName.GetInt("SDKUserLoginType");
        }
        /// <summary>
        /// 删除某个帐户
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="withSave"></param>
        /// <returns></returns>
        public bool DeleteUserName(String userName, bool withSave = true)
        {
            // Only the first occurrence is removed. withSave false lets AddUserName combine the
            // removal with its own insert and save once.
            if (LoginNamesList.IndexOf(userName) != -1)
            {
                LoginNamesList.RemoveAt(LoginNamesList.IndexOf(userName));
                if (withSave)
                    SaveUserNames();
                return true;
            }
            return false;
        }

        /// <summary>
        /// 删除首位账号
        /// </summary>
        public void DeleteFirstName()
        {
            if (LoginNamesList != null && LoginNamesList.Count > 0)
            {
                // The most recent account is dropped, and the next one becomes the default when
                // the list is saved.
                LoginNamesList.RemoveAt(0);
                SaveUserNames();
            }
        }

        /// <summary>
        /// 删除所有账号
        /// </summary>
        public void DeleteAllName()
        {
            // FirstUserName keeps its old value after this, because InitDefaultUserName does
            // nothing on an empty list.
            LoginNamesList.Clear();
            SaveUserNames();
        }

        /// <summary>
        /// 添加登陆用户到账户列表
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userPass"></param>
        private void AddUserName(String userName, String userPass, int loginType = LoginModel.LoginTypeNick)
        {
            // Re-adding an existing name moves it to the front instead of duplicating it. For
            // example, [a,b,c,d,e] plus c gives [c,a,b,d,e]. Adding a new name f gives six
            // entries, and index 5 (e) is dropped to keep five.
            DeleteUserName(userName, false);
            SaveUserPwd(userName, userPass);
            SaveUserLoginType(userName, loginType);
            LoginNamesList.Insert(0, userName);
            if (LoginNamesList.Count > UserNameMaxNum)
            {
                LoginNamesList.RemoveAt(UserNameMaxNum);
            }
            SaveUserNames();
        }
        /// <summary>
        /// 初始化账户列表
        /// </summary>
        private void initUserNames()
        {
            String names = YStorageUserName.GetString("LoginNames");
            // An empty stored string leaves the list empty and FirstUserName null. Because the
            // list is split on commas, a name containing a comma would come back as two entries.
            if (names != string.Empty)
            {
                LoginNamesList = new List<String>(names.Split(','));
                InitDefaultUserName();
            }
        }
        /// <summary>
        /// 保存用户账户列表
        /// </summary>
        private void SaveUserNames()
        {
            // Each change to the list rewrites the whole key and re-derives the default name.
            YStorageUserName.SetString("LoginNames", string.Join(",", LoginNamesList.ToArray()));
            InitDefaultUserName();
        }
        /// <summary>
        /// 初始化首要登陆账户
        /// </summary>
        private void InitDefaultUserName()
        {
            if (LoginNamesList.Count > 0)
            {
                FirstUserName = LoginNamesList[0];
            }
        }
        /// <summary>
        /// 保存某用户的密码
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="userPass"></param>
        private void SaveUserPwd(String userName, String userPass)
        {
            YStorageUserName.SetString("Login_" + userName + "_pwd", userPass);
        }
        private void SaveUserLoginType(String userName, int loginType)
        {
            YStorageUserName.SetInt("Login_" + userName + "_loginType", loginType);
        }
        /// <summary>
        /// 删除某用户的密码
        /// </summary>
        /// <param name="userName"></param>
        private void DeleteUserPwd(String userName)
        {
            YStorage.DeleteKey("Login_" + userName + "_pwd");
        }
        /// <summary>
        /// 删除某用户的登录类型
        /// </summary>
        /// <param name="userName"></param>
        private void DeleteUserLoginType(String userName)
        {
            YStorage.DeleteKey("Login_" + userName + "_loginType");
        }

        private void InitGuestUser()
        {
            //避免游客账号被安卓删除
            if (YStorageUserName.GetString("GuestName") == string.Empty)
            {
                // When the main guest keys are empty, values from the keys suffixed with the cps
                // id are copied back; a new guest is created only if those are empty too.
                if (YStorageUserName.GetString("GuestName_" + ProductSetting.cpsId) == string.Empty)
                {
                    CreatGuestUser();
                }
                else
                {
                    YStorageUserName.SetString("GuestName", YStorageUserName.GetString("GuestName_" + ProductSetting.cpsId));
                    YStorageUserName.SetString("GuestPwd", YStorageUserName.GetString("GuestPwd_" + ProductSetting.cpsId));
                    YStorageUserName.SetString("GuestLoginType", YStorageUserName.GetString("GuestLoginType_" + ProductSetting.cpsId));
                }
            }
            this.GuestName = YStorageUserName.GetString("GuestName");
            this.GuestPwd = YStorageUserName.GetString("GuestPwd");
        }

        private void CreatGuestUser()
        {
            // The name is "YXL" plus a timestamp plus Random.Range(0, 999). The int overload
            // yields 0 to 998, so two guests created with the same timestamp can still get the
            // same name.
            YStorageUserName.SetString("GuestName", "YXL" + TimeUtil.GetTimeStamp() + UnityEngine.Random.Range(0, 999));
            YStorageUserName.SetString("GuestPwd", CreateGuestPwd());
            YStorageUserName.SetInt("GuestLoginType", LoginModel.LoginTypeGuest);
        }

        private static string CreateGuestPwd()
        {
            byte[] bytes = new byte[16];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            // Sixteen random bytes become 32 lowercase hex characters: BitConverter gives a form
            // such as "0A-FF-…", the dashes are removed and the case lowered, so bytes 0x0A,0xFF
            // start "0aff".
            return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLower();
        }
        /// <summary>
        /// 重新生成游客账户
        /// </summary>
        public void GuestUserLogin()
        {
            // Overwrites the stored guest name and password with fresh ones, then reloads the
            // fields from storage, so the old guest credentials are gone from the main keys.
            CreatGuestUser();
            this.GuestName = YStorageUserName.GetString("GuestName");
            this.GuestPwd = YStorageUserName.GetString("GuestPwd");
        }
        //获取审核信息
        public string GetAuditInfo()
        {
            string content = string.Empty;
            // The text is config message 10000071 from CfgModel.
            content = CfgModel.Instance.GetErrMsg(10000071);
            return content;
        }
    }
}
