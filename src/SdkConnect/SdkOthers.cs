/*
 * 其他的sdk调用
 * 初始化sdk、登出、分享
 */
using System.Collections;
using Demo.Common.View;
using UnityEngine;
using UnityEngine.UI;
using Demo.Lib;
using SOLMEREN.Lib;

namespace SdkConnect
{
    /// <summary>
    /// Shared helper component. Start publishes its GameObject through instance, and the static
    /// methods that call into the Android activity each catch exceptions and fall back to a default
    /// value.
    /// </summary>
    public class SdkOthers : MonoBehaviour
    {
        /// <summary>
        /// sdk调用的主对象，提供回调
        /// </summary>
        public static GameObject instance;
        /// <summary>
        /// Guards the one-time native init in Start, so a second start does not repeat it; it
        /// returns to false if the call throws, which allows a retry on a later start.
        /// </summary>
        public static bool isInitAliGames = false;

        #region 回调函数区
        /// <summary>
        /// Runs once when the component starts: it sets instance, does the native init only for the
        /// "self_AliGames" provider string, and seeds "defaultCpsid" if it is absent.
        /// </summary>
        private void Start ()
        {
            // SdkLogin.SignLogin's PC path calls GetComponent on this, so the component must have
            // started before that call.
            instance = this.gameObject;
            //------------------ 初始化阿里sdk ----------------------
            if (SdkOthers.getsdkSP() == "self_AliGames" && !isInitAliGames)
            {
                try
                {
                    AndroidJavaClass androidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject currentActivity = androidJC.GetStatic<AndroidJavaObject>("currentActivity");
                    currentActivity.Call("initAliGameSdk");
                    isInitAliGames = true;
                }
                catch (System.Exception)
                {
                    isInitAliGames = false;
                }
            }
            //--------------------------------------------------------
			if(!LocalStorage.HasKey("defaultCpsid")) {
				// Seeding 0 keeps getCpsID on its built-in value, because getCpsID only uses a
				// stored value above 0.
				int defaultCpsid =0;
				LocalStorage.SetInt("defaultCpsid", defaultCpsid);
			}
        }

        #endregion


        #region 通用方法
		/// <summary>
		/// 根据登陆选择进入的默认Cpsid,有的重复投放可以多一个默认Cpsid,用于判断UI界面
		/// </summary>
		/// <returns></returns>
        public static int getCpsID ()
        {
            // Example: a Define.Cpsid of 17 with a stored defaultCpsid of 40 gives 40. A stored 0,
            // or any Cpsid other than 1, 17 and 28, returns the built-in value. The lookup reads
            // PlayerPrefs, while Start writes through LocalStorage.
            int result = Demo.Lib.Define.Cpsid;

            if (result == 1
                || result == 17
                || result == 28)
            {
                if (PlayerPrefs.HasKey("defaultCpsid") && PlayerPrefs.GetInt("defaultCpsid") > 0)
                {
                    result = PlayerPrefs.GetInt("defaultCpsid");
                }
            }
            return result;
        }

        /// <summary>
        /// 获取登陆
        /// </summary>
        /// <returns></returns>
        public static string getsdkSP ()
        {
            // Returns "noSDK" as written, which sends SdkLogin.SignLogin and SdkPay.SignPay to
            // their "not supported" toasts.
            string result = "noSDK";
            return result;
        }


        /// <summary>
        /// 获取支付方类型
        /// </summary>
        public static int ChargeType ()
        {
            int idType = 2;
            return idType;
        }
        /// <summary>
        /// 获取平台类型
        /// </summary>
        /// <returns></returns>
        public static string getPlatform ()
        {
            // The first assignment is overwritten, so the method returns "Android".
            string result = "PC";
            result = "Android";
            return result;
        }

        /// <summary>
        /// 获取平台Id
        /// </summary>
        /// <returns></returns>
        public static int getPlatformId ()
        {
            // As with getPlatform, the first value is overwritten and 1 is returned.
            int result = 3;
            result = 1;
            return result;
        }

        /// <summary>
        /// 是否需要显示人民币
        /// </summary>
        /// <returns></returns>
        public static bool isNeedShowRMB ()
        {
            return false;
        }

        /// <summary>
        /// 获取唯一设备号
        /// </summary>
        /// <returns></returns>
        public static string getDeviceId ()
        {


            // Both an exception and a null result become an empty string, so callers such as
            // SendHttpLog always get a non-null id.
            string result = string.Empty;
            try
            {
                result = SystemInfo.deviceUniqueIdentifier;
   
         
            }
            catch { }
            if (result == null)
            {
                result = string.Empty;
            }
            return result;
        }

        public static string getImei ()
        {
            // Unlike getDeviceId, this has no try block or null check, so any exception reaches
            // the caller.
            string result = string.Empty;
            result = SystemInfo.deviceUniqueIdentifier;
            return result;
        }

        /// <summary>
        /// 获取iphone手机型号
        /// </summary>
        /// <returns></returns>
        public static string getPhoneVersion ()
        {
            string result = string.Empty;
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                // If the Java call throws, result stays empty; only a successful call gets the
                // "Android" prefix, so "Android" on its own means the Java side returned an empty
                // or null string.
                result = androidRedPacket.Call<string>("getPhoneVersion");

                result = "Android" + result;
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 获取手机型号
        /// </summary>
        /// <returns></returns>
        public static string getPhoneModel()
        {
           
            // Falls back to "PC" when the Java call fails, for example outside an Android player.
            string result = "PC";
            try {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                result = androidRedPacket.Call<string> ("getPhoneModel");
            } catch {
            }
            return result;
        }

        /// <summary>
        /// 读取手机电话设置号码
        /// </summary>
        /// <returns></returns>
        public static string getNativePhoneNumber ()
        {
            // Returns an empty string on any failure.
            string result = string.Empty;
            try {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                result = androidRedPacket.Call<string> ("getNativePhoneNumber");
            } catch {
            }
            return result;
        }

        /// <summary>
        /// 获取手机品牌
        /// </summary>
        /// <returns></returns>
        public static string getPhoneBrand ()
        {
            string result = string.Empty;
            try {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                result = androidRedPacket.Call<string> ("getPhoneBrand");
            } catch {
            }
            return result;
        }

        /// <summary>
        /// 通知android安装
        /// </summary>
        /// <param name="path"></param>
        public static void install (string path)
        {
            // Errors are swallowed, so the caller gets no sign that the install request failed.
            try {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                androidRedPacket.Call("install", path);
            } catch {
            }
        }

        /// <summary>
        /// 获取ANDROID启动数据
        /// </summary>
        /// <returns></returns>
        public static string getStartKey ()
        {
            // Returns an empty string when the activity or its method cannot be reached.
            string result = string.Empty;
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                result = androidRedPacket.Call<string>("getStartKey");
            }
            catch { }
            return result;
        }

        #region SystemInfo

        /// <summary>
        /// 获取系统亮度
        /// </summary>
        /// <returns></returns>
        public static int getScreenBrightness()
        {
            // 0 is returned both on failure and when the Java side reports 0, so callers cannot
            // tell the two apart.
            int result = 0;
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                result = androidRedPacket.Call<int>("getScreenBrightness");
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 设置系统亮度
        /// </summary>
        /// <returns></returns>
        public static void setScreenBrightness(int paramInt)
        {
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                // The value is passed on unchecked, so any range rule belongs to the Java method.
                androidRedPacket.Call("setScreenBrightness", (int)paramInt);
            }
            catch { }
        }
        #endregion

        #region  数据保存
        /// <summary>
        /// 数据值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string getStorageValue(string key)
        {
            string result = string.Empty;
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                // CallStatic runs a static Java method of the activity's class. A failure yields
                // an empty string, which callers cannot tell from an empty stored value.
                result = androidRedPacket.CallStatic<string>("getData", key);
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 设置持久数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool setStorageValue(string key, string value)
        {
            bool result = false;
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                // Returns false both when the Java side reports failure and when the call throws.
                result = androidRedPacket.CallStatic<bool>("setData", key, value);
            }
            catch { }
            return result;
        }
        #endregion

        #region ----剪切版----------
        /// <summary>
        /// 剪切版数据
        /// </summary>
        /// <returns></returns>
        public static string getClipboardValue()
        {
            string result = string.Empty;
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                // Also a static Java call; returns an empty string on failure.
                result = androidRedPacket.CallStatic<string>("getCD");
            }
            catch{}
            return result;
        }

        /// <summary>
        /// 设置剪切版数据
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool setClipboardValue(string value)
        {
            bool result = false;
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                // Returns false on a reported failure or an exception.
                result = androidRedPacket.CallStatic<bool>("setCD", value);
            }
            catch { }
            return result;
        }


       


 

        /// <summary>
        /// 获取剪切版邀请码
        /// </summary>
        /// <returns></returns>
        public static int getClipboardInviterValue()
        {
            // Unlike the other wrappers, this logs the exception message before returning 0. It
            // calls the instance method "getClipboard" rather than the static "getCD".
            int result = 0;
            try
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject androidRedPacket = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
                result = androidRedPacket.Call<int>("getClipboard");
            }
            catch (System.Exception ex)
            {
                YLog.Error("------获取系统信息异常------------------ " + ex.Message);
            }
            return result;
        }
        #endregion



        //------------------------------------------------------
        private static bool openHttpLog = true;//是否开启http日志

        public static void HttpLog (int step)
        {
        }
        /// <summary>
        /// Coroutine that sends one GET request and waits for it to finish. Its query carries the
        /// step, the device id, the channel ID (also embedded in the version text) and the command
        /// line, which getCommandLine returns as empty.
        /// </summary>
        private IEnumerator SendHttpLog (int step)
        {
            string url = "http://allapp.gamehost.example/home/device/add?step={0}&uniqueKey={1}&cpsid={2}&version={3}&otherKey={4}";
            WWW w = new WWW(string.Format(url, step, getDeviceId(), getCpsID(),"版本号:1.80.0."+ getCpsID(),PCSdk.getCommandLine()));
            yield return w;
            if (w.error != null)
            {
            }
        }





        //判断是否为默认渠道号，在IOS审核状态中其他渠道版本的也同样是默认的入口
        public static bool IsDefault ()
        {
            // Calls getCpsID for each comparison. Example: a built-in 17 with a stored
            // defaultCpsid of 28 gives true, while 146 matches only as the built-in value because
            // getCpsID does not replace it.
            return getCpsID() == 28 || getCpsID() == 1 || getCpsID() == 146;
        }

        public static bool IsShiMing ()
        {
            // Passes the Define flag through unchanged.
            return Demo.Lib.Define.isShiMing;
        }

        public static bool isMustRename() {
            return false;
        }

        //高富内存读取
        private void SetSystemMemoryInfo (string memInfo)
        {
            // Private and taking one string, so it can be reached as a Unity message; it logs the
            // text and forwards it to Demo.Main.GetSystemMemoryInfo.
            YLog.Log(" memInfo " + memInfo);

            Demo.Main.GetSystemMemoryInfo(memInfo);
        }
        #endregion
    }

}
