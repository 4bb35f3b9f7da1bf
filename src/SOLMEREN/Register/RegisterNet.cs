/*
 * Sends registration and SMS-code requests over the socket and handles the server's replies to
 * them. The constructor subscribes ProcRegRep and ProcSendPhoneCodeRep to MessageCenter under the
 * reply ids, so replies are handled only after this singleton has been created. Send completes the
 * request through FixRegReqData and shows a waiting panel, which ProcRegRep closes when the reply
 * arrives. A successful registration reply goes to the lobby, the login model, the SDK, analytics
 * and the real-name prompt. A failed one shows a configured error toast.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.Login;
using SOLMEREN.UserInfo;
using Msg;
using SdkConnect;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Register
{
    public class RegisterNet : Singleton<RegisterNet>
    {

        public RegisterNet()
        {
            // The handlers are registered in the constructor, so each singleton instance
            // subscribes once and the two reply ids are routed to the methods below.
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.RegRepId, ProcRegRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.SendPhoneCodeRepId, ProcSendPhoneCodeRep);
        }

        //注册网络

        public void Send(RegReq data)
        {

            YLog.Log("请求注册");
            WaitingPanel.Show("正在进入游戏", 1, 0, true);
            // The caller's RegReq is changed in place by FixRegReqData, and that same object is
            // the one serialized and sent.
            SocketManager.Instance.SendMsg(PCK.RegReqId, FixRegReqData(data));
        }

        private void ProcRegRep(byte[] _msgData)
        {
            RegRep data = (RegRep)SocketManager.ProtoBuf_Deserialize<RegRep>(_msgData);
            YLog.Log("注册回包" + data.Tag + "  " + data.MsgId);
            // The panel is closed before Tag is checked, so both the success and the failure
            // branch clear it.
            WaitingPanel.Close();
            // Tag 1 means success; any other value falls to the toast, whose text CfgModel builds
            // from MsgId and MsgParam.
            if (data.Tag == 1)
            {

                LobbyController.Instance.Show(data.IsNew == 1);

                LoginModel.Instance.ReceiveLoginSuccess(data.Nick, string.Empty);
                SdkConnect.UNITY2SDK.instance.NotifyRegSucc(data.UserId.ToString());

                // Both Android blocks get UnityPlayer's currentActivity and call a Java method by
                // name, passing the user id as a string.
                if (SOLMEREN.Lib.YStorageUserName.IsKuaiShou())
                {
                    AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject>("currentActivity");
                    jo2.Call("reportUserId", data.UserId.ToString());

                }
                // Runs only for this cpsId and only when the account is new.
                if (ProductSetting.cpsId == 1107 && data.IsNew == 1)
                {
                    AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject>("currentActivity");
                    jo2.Call("TalkingDataOnRegister", data.UserId.ToString(), string.Empty);
                }

                // IsNew and IsNeedGuide arrive as integers and become flags by comparing them with
                // 1.
                Singleton<LoginNet>.Instance.PostEvent(data.IsNew == 1, data.IsNeedGuide == 1);
                // 确定是新手
                if (data.MsgId == 410)
                {
                    // The real-name panel opens only when the reply's MsgId equals 410.
                    Singleton<UserInfoController>.Instance.ShowRealName(true);
                }
                //新手注册成功
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.NewUserRegisterEnterGame);
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgId, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// Fills device fields from a string returned by the Java method GetSystemMemoryInfo.
        /// Entries are split on '|' and key from value on ':'. For example,
        /// "model:X|androidVersion:10" yields model→X and androidVersion→10. Entries with fewer
        /// than two parts, and those whose value is exactly "null", are skipped. Channel, version,
        /// client and IP fields are set after the try block, so they are filled on every path.
        /// </summary>
        public RegReq FixRegReqData(RegReq data)
        {
            string id = "0";
            Dictionary<string, string> dict = new Dictionary<string, string>();
            // Any exception in this block is logged and skips the rest of it. This covers a
            // failing Java call, a duplicate key thrown by dict.Add, or clipboard text that does
            // not parse as an int. Fields not yet assigned keep the values the caller gave.
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                string unityinfo = jo.Call<string>("GetSystemMemoryInfo");

                if (unityinfo != null && unityinfo.Trim() != string.Empty)
                {
                    string[] s = unityinfo.Split('|');
                    for (int i = 0; i < s.Length; i++)
                    {
                        string[] s1 = s[i].Split(':');
                        if (s1.Length >= 2)
                        {
                            if (!"null".Equals(s1[1]))
                            {
                                string key = s1[0];
                                string value = string.Empty;
                                // Parts after the first are joined with the colons removed, so
                                // "t:12:30" gives key t and value "1230".
                                for (int j = 1; j < s1.Length; j++)
                                {
                                    value += s1[j];
                                }
                                dict.Add(key, value);
                            }
                        }
                    }
                }

                // Each device field falls back to the SDK getter when its key was missing from the
                // Java string or was skipped.
                data.Imei = dict.ContainsKey("IMEI") ? dict["IMEI"] : SdkConnect.UNITY2SDK.instance.GetImei();
                data.PhoneModel = dict.ContainsKey("model") ? dict["model"] : SdkConnect.UNITY2SDK.instance.GetPhoneModel();
                data.SysVer = dict.ContainsKey("androidVersion") ? dict["androidVersion"] : SdkConnect.UNITY2SDK.instance.GetPhoneVersion();

                // The invite id comes from the clipboard. Text with exactly two ':'-separated
                // parts, such as "code: 123", gives InviteUid 123. Any other shape leaves id at
                // "0", so InviteUid becomes 0.
                string str = UnityEngine.GUIUtility.systemCopyBuffer;
                string[] tt = str.Split(':');
                if (tt.Length == 2)
                {
                    id = tt[1].Trim();
                }
                data.InviteUid = Int32.Parse(id);
            }
            catch (Exception)
            {
                Debug.LogError("========================      ");
            }

            data.ChannelId = 1;
            data.ClientOnly = SdkConnect.UNITY2SDK.instance.GetClientOnly();
            data.CpsId = SdkConnect.UNITY2SDK.instance.GetCpsID();
            data.RegVer = SOLMEREN.Lib.CalcUtil.GetClientVersionFull().ToString();
            data.SubCpsId = LoginController.Instance.versionKuaiShou;
            data.RealIP = SOLMEREN.Lib.Define.mRealIp;
            return data;
        }


        public void SendSendPhoneCodeReq(SendPhoneCodeReq data)
        {
            YLog.Log("请求注册的手机验证码");
            // Unlike Send, no waiting panel is shown, so nothing needs closing when the reply
            // arrives.
            SocketManager.Instance.SendMsg(PCK.SendPhoneCodeReqId, data);
        }

        private void ProcSendPhoneCodeRep(byte[] _msgData)
        {
            SendPhoneCodeRep data = (SendPhoneCodeRep)SocketManager.ProtoBuf_Deserialize<SendPhoneCodeRep>(_msgData);
            YLog.Log("返回注册的手机验证码" + data.Tag);
            // The toast is shown whatever the Tag, with text chosen from MsgId alone.
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgId), MessageToast.speed.normal, "FFFFFF");
        }



    }
}
