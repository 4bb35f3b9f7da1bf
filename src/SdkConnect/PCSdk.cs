/*
 * Holds a desktop purchase flow as static state. Pay records the goods id and count. A later doPay
 * call combines them with the current role id, a fixed "pc" channel UID and a chosen channel type
 * into a paySign request, which SdkPay.SignPaySend sends to the server. The server's answer comes
 * back through SignPayBack, which closes the waiting window that SignPaySend opened, and Logout
 * simply quits the application.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using UnityEngine;
using LitJson;
using Demo.Lib;
using Demo.Common.Controller;

namespace SdkConnect
{
    /// <summary>
    /// PC电脑SDK
    /// 登入、充值
    /// 改为手游后，pc版暂停维护。
    /// </summary>
    public class PCSdk : MonoBehaviour
    {
        public static string uid;
        public static string token = null;

        /// <summary>
        /// Set only by Pay and read by doPay, so Pay must run first; until then doPay sends the int
        /// default of 0 for both goods fields.
        /// </summary>
        private static int goodsId;
        private static int goodsNum;
        private static int payChannelType;


        public static string getCommandLine() {
            return string.Empty;
        }
        public static void initSDK(string commandLine) {
        }
        public static void Login(MonoBehaviour mb) {
        }
        public static void Pay(int BuyThingsID = 26, int BuyNum = 1) {
            goodsId = BuyThingsID;
            goodsNum = BuyNum;
        }
        public static void doPay(int payChannelTypeTmp) {
            payChannelType = payChannelTypeTmp;
            paySign data = new paySign();
            data.UserID = UserInfo.Role.Id;
            data.BuyThingsID = goodsId;
            data.BuyNum = goodsNum;
            data.CpsID = SdkOthers.getCpsID();
            data.channel_type = payChannelType;
            data.channelUID = "pc";
            SdkPay.SignPaySend(data);
        }
        /// <summary>
        /// 充值sdk返回数据
        /// </summary>
        /// <param name="json"></param>
        public static void SignPayBack(string json) {
            JsonData jsonData = LitJson.JsonMapper.ToObject(json);
            Window_Waiting.Close();
        }

        /// <summary>
        /// 退出游戏
        /// </summary>
        public static void Logout() {
            Application.Quit();
        }
    }
}
