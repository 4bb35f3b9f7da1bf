/*
 * Builds and sends payment requests and handles their answers. SignPay stores the request in the
 * static PayData, fills its channel fields by platform and provider string, and sets
 * CallAndriodFunction. SignPaySend then shows a waiting window and sends the sign request to the
 * server. The reply enters SignPayBack, which either passes it to the activity method named in
 * CallAndriodFunction or opens the URL it carries. The native result returns through doPayBack,
 * which reports a confirmed order to the server, and SignPay must run before these later steps
 * because they read PayData.
 */
using System.Collections.Generic;
using Demo.Common.Model;
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Common.Controller;
using Demo.Lib;
using LitJson;
using SOLMEREN.Lib;

namespace SdkConnect
{
    /// <summary>
    /// 充值类,针对android环境
    /// 请求支付，收银台，sdk支付
    /// </summary>
    /// 
    public class SdkPay : MonoBehaviour
    {

        /// <summary>
        /// Set by SignPay and read by channel_typeChange, the private SignPaySend and doPayBack.
        /// </summary>
        private static paySign PayData;
        private static Dictionary<string, int> channelTable;

        /// <summary>
        /// 充值成功返回
        /// </summary>
        private enum PayResult
        {
            Success = 1,
            Fail = 2
        }

        /// <summary>
        /// 当前通知安卓sdk，调用的函数名
        /// </summary>
        private static string CallAndriodFunction = string.Empty;

        private void Start ()
        {

        }

        /// <summary>
        /// 第三方充值
        /// </summary>
        /// <param name="data"></param>
        public static void SignPay (paySign data)
        {
            // The PC path returns before any of the fields below is set.
            PayData = data;
            if(SdkOthers.getPlatform()=="PC")//PC版充值
            {
                PCSdk.Pay(data.BuyThingsID, data.BuyNum);
                return;
            }

            int payChannel = 0;
            //设置渠道id
            PayData.CpsID = SdkOthers.getCpsID();
            PayData.lenChannelUID = 0;
            PayData.channelUID = string.Empty;
            CallAndriodFunction = "pay";
            //设置请求支付的请求参数
            switch (SdkOthers.getsdkSP())
            {
                #region 其他sdk
                case "bydjs_self_huawei":
                case "huawei":
                    PayData.channelUID = "new";
                    break;
               
                case "qihu":
                case "qihu2":
                case "bydjs_self_qihu":
                    // Joins the values SdkLogin kept from the last successful login; for example,
                    // uid "A1" and token "T9" give "A1|T9".
                    PayData.channelUID = SdkLogin.channelUID + "|" + SdkLogin.channelToken;
                    break;
                // The native parameters are fetched only when the role's VIP level is below the
                // level from Handle_CMD_GETPAYTYPE_REP. An empty result shows a toast, but the
                // method still carries on.
                case "yingyongbao":
                    //修改为vip只有1，2级可以走第三方支付
                    if (Handle_CMD_GETPAYTYPE_REP.AndroidPayVipLevel > UserInfo.Role.viplv)
                    {
                        string text = string.Empty;
                        AndroidJavaClass androidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject currentActivity = androidJC.GetStatic<AndroidJavaObject>("currentActivity");
                        text = currentActivity.Call<string>("getPayParams");
                        if (text.Length == 0)
                        {
                            MessageToast.Show("支付失败，请重新登陆游戏", MessageToast.speed.normal);
                        }
                        else
                        {
                            PayData.channelUID = text;
                        }
                    }
                    else
                    {
                        payChannel = 0;
                    }

                    break;
                    #endregion
                //----------其他sdk------------
                case "noSDK":
                    MessageToast.Show("暂时不支持支付", MessageToast.speed.normal);
                    // Returns before the channel UID is set, although CpsID, channelUID and
                    // CallAndriodFunction have already been changed.
                    return;
            }


            // With payChannel at 0, the UID becomes "android" and replaces any value the switch
            // set; a nonzero value would be cast to PayChannelTypeOld and applied through
            // channel_typeChange.
            if (payChannel == 0)
            {
                PayData.channelUID = "android";
            }
            else
            {
                channel_typeChange((PayChannelTypeOld) payChannel); //第三方充值
            }


        }



        /// <summary>
        /// 修改充值类型
        /// </summary>
        /// <param name="channel_type"></param>
        public static void channel_typeChange (PayChannelTypeOld channel_type)
        {
            // A BuyThingsID of 0 or below leaves channel_type as it was.
            if (PayData.BuyThingsID > 0)
            {
                PayData.channel_type = (int)channel_type;
            }
        }

        /// <summary>
        /// 请求充值
        /// </summary>
        public static void SignPaySend (paySign Data)
        {
            // The waiting window shown here is closed again by the paths of SignPayBack, by
            // doPay's error handler and by doPayBack.
            Window_Waiting.Show(0.7f, "正在前往充值页面，请稍后...");
            PackSender.Send_CMD_DEP_GOT_SIGN_REQ(Data);
        }
        private static void SignPaySend ()
        {
            SignPaySend(PayData);
        }


        /// <summary>
        /// 处理充值sdk返回数据
        /// </summary>
        /// <param name="json"></param>
        public static void SignPayBack (string json)
        {
            if(SdkOthers.getPlatform()=="PC")//PC版充值
            {
                PCSdk.SignPayBack(json);
                return;
            }
            // Any value other than "web", including the "pay" set by SignPay, goes to the native
            // call; "web" instead opens the reply's "url" field.
            if (CallAndriodFunction != "web")  //本地sdk支付
            {
                doPay(json);
            }
            else  //调用网页
            {
                JsonData jsonData = LitJson.JsonMapper.ToObject(json);
                Window_Waiting.Close();
                Application.OpenURL(jsonData["url"].ToString());
            }
        }

       
        /// <summary>
        /// 调用android sdk充值
        /// </summary>
        /// <param name="json"></param>
        private static void doPay (string json)
        {
            try {
                Demo.Lib.DebugLog.Error("CallAndriodFunction->"+CallAndriodFunction + ",json->"+json);
                AndroidJavaClass androidJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = androidJC.GetStatic<AndroidJavaObject>("currentActivity");
                // The Java method name comes from CallAndriodFunction, and the server's reply is
                // its only argument.
                currentActivity.Call(CallAndriodFunction, json);

            } catch {
                Window_Waiting.Close();
                MessageToast.Show("支付异常", MessageToast.speed.normal);
            }
        }

        /// <summary>
        /// sdk充值返回
        /// </summary>
        /// <param name="json"></param>
        private void doPayBack (string json)
        {
            // Private and taking one string, so it can be reached as a Unity message sent by name.
            Demo.Lib.DebugLog.Error(json);
            Window_Waiting.Close();
            JsonData jsonData = LitJson.JsonMapper.ToObject(json);

            //充值失败
            if (jsonData["resultFunction"].ToString() == ((int)PayResult.Fail).ToString())
            {
                MessageToast.Show("未成功支付,游戏里又少了一个高富帅", MessageToast.speed.normal);
                return;
            }

            if (jsonData["resultFunction"].ToString() == ((int)PayResult.Success).ToString())
            {
                //发送充值通知服务器
                DepGotCallServer data = new DepGotCallServer();
                data.channelType = PayData.channel_type;
                data.cpsId = SdkOthers.getCpsID();
                data.orderId = jsonData["orderId"].ToString();
                // An orderId of "0" skips the server notice, but user info is still refreshed.
                if (jsonData["orderId"].ToString() != "0")
                {
                    PackSender.Send_CMD_DEP_GOT_CALL_SERVER_REQ(data);
                }
                
                PackSender.GetUserInfo(true);
            }
        }
    }
}
