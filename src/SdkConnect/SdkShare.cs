/*
 * Starts shares through two static Java methods and handles the native result in doShareBack. Each
 * share call reports a failure with a toast and closes the waiting window. The result handler
 * reads "resultFunction", shows the native message on failure, and otherwise maps "resultCode" to
 * a share request sent to the server.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Common.Network;

using SOLMEREN.Lib;
using LitJson;

namespace SdkConnect
{
    /// <summary>
    /// 分享类
    /// </summary>
    /// 
    public class SdkShare : MonoBehaviour
    {

        //分享成功返回
        private enum ShareResult
        {
            Success = 1,
            Fail = 2
        }

        public enum ShareToWhere
        {
            WxToFriend = 0,        //微信好友分享
            WxToFriendCircle = 1   //微信朋友圈分享
        }


        private static SdkShare thisSdkShare = null;
        void Start ()
        {
            thisSdkShare = this.gameObject.GetComponent<SdkShare>();
        }

        /// <summary>
        /// sdk 分享到朋友圈
        /// </summary>
        public static void doShareToWXSTimeline(string title, string desc, string url)
        {
            Demo.Lib.DebugLog.Info("请求分享SDK");
            try {
                AndroidJavaClass androidJC = new AndroidJavaClass("com.yxl.fish.wxapi.WXEntryActivity");
                // A static call on the named Java class, so no activity object is needed.
                androidJC.CallStatic("sendMessageToWXSTimeline", title, desc, url);
            } catch {
                Window_Waiting.Close();
                MessageToast.Show("分享功能异常", MessageToast.speed.normal);
            }
        }


        /// <summary>
        /// sdk 分享给好友
        /// </summary>
        public static void doShareToWXSSession(string title, string desc, string url)
        {
            Demo.Lib.DebugLog.Info("请求分享SDK");
            try {
                AndroidJavaClass androidJC = new AndroidJavaClass("com.yxl.fish.wxapi.WXEntryActivity");
                androidJC.CallStatic("sendMessageToWXSSession", title, desc, url);
            } catch {
                Window_Waiting.Close();
                MessageToast.Show("分享功能异常", MessageToast.speed.normal);
            }
        }

        /// <summary>
        /// sdk分享返回
        /// </summary>
        /// <param name="json"></param>
        private void doShareBack (string json)
        {
            // Private and taking one string, so it can be reached as a Unity message sent by name.
            Window_Waiting.Close();
            JsonData jsonData = LitJson.JsonMapper.ToObject(json);
            // A "resultFunction" of "2" shows "resultMsg"; any other code goes on to the
            // resultCode check.
            YLog.Log("resultFunction" + jsonData["resultFunction"].ToString());
            //分享失败
            if (jsonData["resultFunction"].ToString() == ((int)ShareResult.Fail).ToString())
            {
                MessageToast.Show(jsonData["resultMsg"].ToString(), MessageToast.speed.normal);
                return;
            }
            // resultCode "0" sends 2 and "1" sends 1; any other code sends nothing to the server.
            YLog.Log("resultCode" + jsonData["resultCode"].ToString());

            //分享成功，发送给服务器
            if (jsonData["resultCode"].ToString() == "0")
            {
                PackSender.Send_CMD_SHARE_REQ(2);         //通知后台用户分享朋友圈
            }
            else if (jsonData["resultCode"].ToString() == "1")
            {
                PackSender.Send_CMD_SHARE_REQ(1);         //通知后台用户分享朋友
            }
        }


    }

}
