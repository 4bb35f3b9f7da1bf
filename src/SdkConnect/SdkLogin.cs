/*
 * Drives third-party login and logout on top of native Android calls. SignLogin picks a path by
 * platform and provider string, and the Android path reaches doLogin, which marks a login as
 * pending and calls the current activity's "login" method. The native side's JSON answer is
 * handled by doLoginBack, which starts the game login coroutine and stores the account through
 * saveUserNames. doLogout and doLogoutBack make the same round trip for quitting, and the answer
 * codes follow the LoginResult values.
 */
using Demo.Common.Model;
using UnityEngine;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Network;
using Demo.Common.Controller;
using LitJson;
using SOLMEREN.Lib;


namespace SdkConnect
{
    /// <summary>
    /// 登陆类
    /// </summary>
    /// 
    public class SdkLogin : MonoBehaviour
    {
        /// <summary>
        /// Set by doLogin and cleared by the first doLoginBack, so a login answer with no pending
        /// request, or a repeat of one already handled, is dropped.
        /// </summary>
        private static bool isLogining = false; //正在登陆
        public static bool SDKLogined = false;

        /// <summary>
        /// Filled from a successful login answer; SdkPay joins the two as "uid|token" to form the
        /// channel UID for some providers.
        /// </summary>
        public static string channelToken = string.Empty;
        public static string channelUID = string.Empty;

        //平台返回使用
        private enum LoginResult
        {
            /// <summary>
            /// Matched as text against the "resultFunction" field of native answers; doLogoutBack
            /// uses the same "1" and "3" as literals.
            /// </summary>
            Success = 1,
            Fail = 2,
            ChangeUser = 3
        }


        /// <summary>
        /// 游戏登陆类型
        /// </summary>
        /// <returns></returns>
        public static int loginType ()
        {
            return 0;
        }

        /// <summary>
        /// 是否需要sdk 登陆
        /// </summary>
        /// <returns></returns>
        public static int needSdkLogin ()
        {
            return 0;
        }

        /// <summary>
        /// 强制自动登陆,只针对棋牌单机版
        /// </summary>
        /// <returns></returns>
        public static bool AutoLogin ()
        {
            return false;
        }

        /// <summary>
        /// 退出时是否需要通知sdk
        /// </summary>
        /// <returns></returns>
        public static bool needSdkLogout ()
        {
            return false;
        }

        /// <summary>
        /// 退出时是否需要弹出确认窗口
        /// </summary>
        /// <returns></returns>
        public static bool needLogoutWindow ()
        {
            return false;
        }

        /// <summary>
        /// 执行sdk登陆
        /// </summary>
        public static void SignLogin ()
        {
            // With getPlatform and getsdkSP as written ("Android" and "noSDK"), this call ends at
            // the toast below.
            if (SdkOthers.getPlatform() != "Android")
            {
                //执行pc sdk登录
                PCSdk.Login(SdkOthers.instance.GetComponent<SdkOthers>());
                return;
            }
            //执行android sdk登陆
            switch (SdkOthers.getsdkSP())
            {
                case "noSDK":
                    MessageToast.Show("暂时不支持第三方登陆", MessageToast.speed.normal);
                    break;
                default:
                    // An empty string makes doLogin call the native "login" with no argument.
                    SignLoginBack(string.Empty);
                    break;
            }
        }


        /// <summary>
        /// sdk登陆返回数据
        /// </summary>
        /// <param name="json"></param>
        public static void SignLoginBack (string json)
        {
            doLogin(json);
        }

        //开始登陆
        private static void doLogin (string json)
        {
            isLogining = true;
            // The activity is read from UnityPlayer's static currentActivity field, so these calls
            // only work inside an Android player.
            AndroidJavaClass androidJC     = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = androidJC.GetStatic<AndroidJavaObject>("currentActivity");

            YLog.Error("UNITY_ANDROID");
            if (json == string.Empty)
            {
                YLog.Error("currentActivity.Call(  login.  ) " );
                currentActivity.Call("login");
            }
            else
            {
                YLog.Error("currentActivity.Call(  login  json. ) ");
                currentActivity.Call("login", json);
            }
        }

        //sdk登陆成功
        private void doLoginBack (string json)
        {
            // Private and taking one string, so it can be reached as a Unity message sent by name
            // to this component's GameObject; it is an instance method because it needs
            // StartCoroutine.
            if (!isLogining)
            {
                return;
            }
            isLogining = false;
            Demo.Lib.DebugLog.Error("第三方登陆返回:" + json);
            Window_Waiting.Close();
            // Example: a "resultFunction" of "2" shows the failure toast and "1" goes on to log
            // in, while "3" or any other code ends the method after the waiting window has closed.
            JsonData jsonData = LitJson.JsonMapper.ToObject(json);

            //同步登陆失败
            if (jsonData["resultFunction"].ToString() == ((int)LoginResult.Fail).ToString())
            {
                MessageToast.Show("登录失败", MessageToast.speed.normal);
                return;
            }



            if (jsonData["resultFunction"].ToString() == ((int)LoginResult.Success).ToString())
            {
                string pwd = jsonData["sid"].ToString();
                string uid = jsonData["uid"].ToString();
                // For the listed provider strings the uid also serves as the password value.
                switch (SdkOthers.getsdkSP())
                {
                    case "baidu":
                    case "baidushoujizhushou":
                    case "baiduduoku":
                    case "baiduborui":
                    case "baidutieba":
                        pwd = uid;
                        break;
                }
                // The coroutine runs on this MonoBehaviour; the pair is then stored locally and
                // kept in channelToken and channelUID for later payment requests.
                StartCoroutine(Window_Login.doLogin(pwd, uid, loginType()));
                saveUserNames(pwd, uid, loginType());
                channelToken = pwd;
                channelUID = uid;
            }
        }

        /// <summary>
        /// 执行认证
        /// </summary>
        /// <param name="json"></param>
        private void auth (string json)
        {
        }

        /// <summary>
        /// 认证返回
        /// </summary>
        /// <param name="json"></param>
        private void authBack (string json)
        {
        }

        /// <summary>
        /// 执行sdk退出
        /// </summary>
        public static void doLogout (GameObject go = null)
        {
            // Platform strings are compared exactly, and any value other than "PC" and "IOS" takes
            // the Android path below.
            if (SdkOthers.getPlatform() == "PC") //PC版退出
            {
                PCSdk.Logout();
                return;
            }
            else if (SdkOthers.getPlatform() == "IOS")  //高富IOS版退出
            {
                Application.Quit();
                return;
            }

            #region ----------------Android版退出---------------------------

            // needSdkLogout returns false, so Android quits at once through
            // Demo.Main.ApplicationQuit; otherwise the activity's "logout" is called and the
            // outcome returns through doLogoutBack.
            if (!needSdkLogout())
            {
                Demo.Main.ApplicationQuit(null);
                return;
            }
            Demo.Lib.DebugLog.Info("通知sdk退出");
            AndroidJavaClass androidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = androidJC.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("logout");
            #endregion
        }

        /// <summary>
        /// 退出返回处理
        /// </summary>
        /// <param name="json"></param>
        private void doLogoutBack (string json)
        {
            Demo.Lib.DebugLog.Info("sdk退出返回" + json);
            JsonData jsonData = LitJson.JsonMapper.ToObject(json);
            // "1" quits the application and "3" hands over to Window_Exit.OnFinish to switch
            // accounts; any other code is ignored.
            switch (jsonData["resultFunction"].ToString())
            {
                case "1":
                    Demo.Main.ApplicationQuit(null);
                    break;
                case "3":
                    //sdk返回换账号
                    Window_Exit.OnFinish(null);
                    break;
            }
        }


        /// <summary>
        /// 保存账号
        /// </summary>
        /// <param name="userNameTmp"></param>
        /// <param name="userPassTmp"></param>
        /// <param name="userLoginTypeTmp"></param>
        public static void saveUserNames (string userNameTmp, string userPassTmp, int userLoginTypeTmp = (int)0)
        {
            // Marks the SDK login as done and writes both strings and the login type under fixed
            // LocalStorage keys, replacing any earlier values.
            SDKLogined = true;
            LocalStorage.SetString("SDKUserName", userNameTmp);
            LocalStorage.SetString("SDKUserPwd", userPassTmp);
            LocalStorage.SetInt("SDKUserLoginType", userLoginTypeTmp);
        }

        /// <summary>
        /// Passes a provider-specific payload through unchanged, so a non-empty string makes
        /// doLogin call "login" with it as the argument.
        /// </summary>
        public static void yingyongbaoLogin (string var)
        {
            SignLoginBack(var);
        }
    }
}
