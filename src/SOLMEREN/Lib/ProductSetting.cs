/*
 * Holds one build's product settings: fixed values as constants, and a few static fields that can
 * change at runtime.
 */
using SOLMEREN.Common;
using UnityEngine;

namespace SOLMEREN.Lib
{
    /// <summary>
    /// 产品setting
    /// </summary>
    public class ProductSetting
    {
        public const int ProductType = 1;//产品类型管理
        public const string ProductName = "人人捕鱼";//产品名称管理
        public const string PackageName = "renrenbuyu";//安装包名管理
        public const string cpsName = "default";//默认为空，不填的时候即从CPS表里出
        public const LoginModelType loginMode = LoginModelType.Account_WX;//默认为Account_WX
        public const RegisterModel registerMode = RegisterModel.FastNick;//当是微信登录的时候，希望账号登录的页面上有快速注册
        public const int loginType = 0;//默认为0
        public const bool autoLogin = false;//默认为false
        /// <summary>
        /// A static field rather than a const, so it starts at 1 but can be reassigned while
        /// running.
        /// </summary>
        public static int cpsId = 1;
        /// <summary>
        /// This flag, the next one and the last field start false, the default for unset static
        /// bools.
        /// </summary>
        public static bool needSdkLogout;
        public static bool needLogoutWindow;
        public const string clientType = "4";
        public const int payChannelType = 0;
        public static bool needAutoLoginWhenStart5SecondsDoNothing;
    }
}
