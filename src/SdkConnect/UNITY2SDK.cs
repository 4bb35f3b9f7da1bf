/*
 * UNITY2SDK is a component that publishes itself in the static instance when it wakes, so callers
 * reach it through UNITY2SDK.instance only after Awake has run. Before that, instance is null.
 * Most answers are fixed strings or the device's unique identifier. The channel id and login type
 * come from ProductSetting. Only the SDK version is state that can change, and it is set through
 * SetSDKVersion. Failed actions report to the player with a MessageToast; logout ends the
 * application.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using UnityEngine;

namespace SdkConnect
{
    public enum ShareToWhere
    {
        ShareToWxFriend,
        ShareToWxTimeline
    }

    /// <summary>
    /// Bridge to the platform SDK, kept on "(SDK_CONNECT)". This desktop player has no SDK: channel
    /// and device queries get plain answers, third-party login and sharing are refused, and a
    /// payment never completes.
    /// </summary>
    public class UNITY2SDK : MonoBehaviour
    {
        public static UNITY2SDK instance;
        /// <summary>
        /// Stays empty until SetSDKVersion stores a value, so GetSDKVersion returns "" until then.
        /// </summary>
        private string sdkVersion = string.Empty;

        void Awake()
        {
            // The most recently woken component replaces any earlier one in the static field.
            instance = this;
        }

        /// <summary>Channel id; on channels 1, 17 and 28 a stored "defaultCpsid" replaces it.</summary>
        public int GetCpsID()
        {
            int result = ProductSetting.cpsId;
            // PlayerPrefs.GetInt gives 0 for a missing key, so a missing or zero "defaultCpsid"
            // keeps cpsId. For example, cpsId 17 with a stored 5 returns 5, while cpsId 2 with a
            // stored 5 returns 2.
            if ((result == 1 || result == 17 || result == 28) && PlayerPrefs.GetInt("defaultCpsid") > 0)
            {
                result = PlayerPrefs.GetInt("defaultCpsid");
            }
            return result;
        }

        public string GetPlatform()
        {
            return "PC";
        }

        public string GetSPName()
        {
            return "noSDK";
        }

        public int LoginType()
        {
            return ProductSetting.loginType;
        }

        public string GetImei()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        public string GetClientOnly()
        {
            // Returns the same identifier as GetImei, so the two ids are always equal here.
            return SystemInfo.deviceUniqueIdentifier;
        }

        public string GetPhoneModel()
        {
            return "PC";
        }

        public string GetPhoneVersion()
        {
            return string.Empty;
        }

        public string GetSDKVersion()
        {
            return sdkVersion;
        }

        public void SetSDKVersion(string version)
        {
            sdkVersion = version;
        }

        public bool IsExitShowQRCodePanel()
        {
            return false;
        }

        public void doLogin(string type)
        {
            MessageToast.Show("暂时不支持第三方登陆", MessageToast.speed.normal);
        }

        public void doLogout()
        {
            // Logging out quits the player. Unity ignores Application.Quit inside the Editor.
            Application.Quit();
        }

        public void SaveLastLoginType(int type)
        {
        }

        public void NotifyRegSucc(string userId)
        {
        }

        public void initIAP()
        {
        }

        public void Pay(Cfg_Mall mall, int num)
        {
            MessageToast.Show("支付未完成", MessageToast.speed.normal);
        }

        public void ChannelTypeChange(Cfg_Mall mall, int num, int payChannelType, int type)
        {
            // The channel and type arguments are ignored, so every channel ends in the same toast
            // as Pay.
            Pay(mall, num);
        }

        public void Share(ShareToWhere where)
        {
            MessageToast.Show("分享功能异常", MessageToast.speed.normal);
        }

        public void doCheckShake()
        {
        }

        public void doStopCheckShake()
        {
        }
    }
}
