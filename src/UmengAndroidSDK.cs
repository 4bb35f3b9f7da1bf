/*
 * Forwards login and payment success events to Android through AndroidCallUtil, but only when
 * getCpsID returns 146; for any other channel ID both methods just log.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;
using SOLMEREN.Lib;
using SdkConnect;

public class UmengAndroidSDK
{
    public static bool isLoginSuccess;

    /// <summary>
    /// 通知登录成功
    /// </summary>
    public static void NotifyLoginSucc() {
            YLog.Error("NotifyLoginSucc");
        if (SdkOthers.getCpsID() == 146)
        {
            // The role id is sent as its decimal string.
            AndroidCallUtil.Call("umengLogin", UserInfo.Role.Id.ToString());
        }
    }

    /// <summary>
    /// 通知充值成功
    /// </summary>
    /// <param name="totalPrice"></param>
    /// <param name="goodsName"></param>
    /// <param name="amount"></param>
    public static void NotifyPaySucc(string totalPrice, string goodsName, string amount)
    {
            YLog.Error("NotifyPaySucc");
        if (SdkOthers.getCpsID() == 146)
        {
            AndroidCallUtil.Call("umengPay", totalPrice, goodsName, amount);
        }
    }
}
