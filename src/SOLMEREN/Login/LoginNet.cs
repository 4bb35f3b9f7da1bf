/*
 * Sends login requests to the game server over the socket and handles the server's replies for
 * login, login configuration and duplicate login. The constructor registers the message observers
 * and game-event listeners, so those replies come into the callbacks here. Account login (Send)
 * and third-party login (Send1) both pass the request through FixLoginReqData, which fills device
 * and SDK fields from the Android activity's info string and falls back to the SDK. A successful
 * LoginRep updates LoginModel, opens the lobby and calls PostEvent, which closes the login
 * windows, posts new-user or returning-user events and registers popup-queue triggers. A failed
 * reply shows an error, or under set conditions switches to guest login.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Newbie;
using SOLMEREN.UserInfo;
using DG.Tweening;
using Google.Protobuf;
using Msg;
using UnityEngine;
using SOLMEREN.Common.Model;

namespace SOLMEREN.Login
{
    public class LoginNet : Singleton<LoginNet>
    {
        /// <summary>
        /// Set true only in Send1 when the SP name is "default", which is rewritten to "weixin".
        /// Both Send methods reset it first, so it always reflects the latest request.
        /// </summary>
        public bool lastLoginIsWX = false;
        /// <summary>
        /// Counts guest-login fallbacks after failed replies with MsgId 5. It is capped at 10 and
        /// is not reset anywhere in this class, so the cap applies over the singleton's lifetime.
        /// </summary>
        private int flagNum = 0;
        /// <summary>
        /// Handlers are registered when this instance is constructed, so replies are handled only
        /// once the singleton exists.
        /// </summary>
        public LoginNet() 
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.LoginRepId, CallBack_ProtoBuff_LoginServer);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetLoginConfigRepId, CallBack_LoginConfig);

            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ReportDuplicateLoginId,ProcReportDuplicateLoginId);
            // On user exit, the newbie guide is switched off if it was on, all panels are cleared
            // and the fast-login screen is shown.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserExit,
                (o) =>
                {
                    if (NewbieGuide.GetNewbieState())
                    {
                        NewbieGuide.SetNewbieState(false);
                    }
                    UIManager.GetInstance.ClearPanel();
                    Singleton<LoginController>.Instance.ShowFastLogin();
                });
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserNickChange,
                                                    (o) =>
                                                    {

                                                        YLog.Error(Singleton<LoginModel>.Instance.GetInputrName());
                                                        YLog.Error(Singleton<UserInfoModel>.Instance.UserInfo.Nick);
                                                        // Only for LastLoginType 0 or 1: the saved entry
                                                        // under the name typed at login is deleted and
                                                        // re-saved under the new nick, using
                                                        // ChangeNickNet.LastChangePwd, so the stored
                                                        // credentials follow the renamed account.
                                                        if (Singleton<LoginModel>.Instance.LastLoginType == 0||Singleton<LoginModel>.Instance.LastLoginType == 1)
                                                        {
                                                            YLog.Error("换帐号");
                                                            Singleton<LoginModel>.Instance.DeleteUserName(Singleton<LoginModel>.Instance.GetInputrName(), true);
                                                            Singleton<LoginModel>.Instance.ReceiveLoginSuccess(Singleton<UserInfoModel>.Instance.UserInfo.Nick, ChangeNick.ChangeNickNet.Instance.LastChangePwd);
                                                        }
                                                    });
        }

        /// <summary>
        /// 发送登录请求
        /// </summary>
        /// <param name="name"></param>
        /// <param name="password"></param>
        public void Send(string name, string password,int LoginType)
        {
            // This waiting panel is closed in CallBack_ProtoBuff_LoginServer when the login reply
            // arrives.
            WaitingPanel.Show("正在进入游戏", 1f, 0f, true);
            lastLoginIsWX = false;
            LoginReq m = new LoginReq();



            m.UserName = name;
            m.Password = password;
            m.Type = LoginType;
            // FixLoginReqData runs after UserName, Password and Type are set and does not touch
            // them, but it does overwrite SPName, CpsId and the device fields.
            SocketManager.Instance.SendMsg(PCK.LoginReqId, FixLoginReqData(m));
            UnityEngine.Debug.Log("登录");



        }

        /// <summary>
        /// 第三方登陆
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="sid"></param>
        public void Send1(string uid, string sid,int ChannelId = -1)
        {
            YLog.Log("请求第三方登陆");
            WaitingPanel.Show("正在进入游戏", 1f, 0f, true);
            LoginReq m = new LoginReq();
            lastLoginIsWX = false;
            string SPName = SdkConnect.UNITY2SDK.instance.GetSPName();

            // The SDK's login type is the default channel. A ChannelId argument other than -1
            // overrides it.
            int cID = SdkConnect.UNITY2SDK.instance.LoginType();

            string ext = string.Empty;
            switch (SPName)
            {
                // The "default" SP name is sent as "weixin": cps id 146 selects WEIXIN_UNION and
                // any other id selects WEIXIN. The platform string goes into Ext.
                case "default":
                    int cpsid = ProductSetting.cpsId;
                    if (cpsid == 146)
                    {
                        cID = (int)E_THIRD_CHANNEL.WEIXIN_UNION;
                    }
                    else
                        cID = (int)E_THIRD_CHANNEL.WEIXIN;
                    SPName = "weixin";
                    ext = SdkConnect.UNITY2SDK.instance.GetPlatform();
                    lastLoginIsWX = true;
                    break;
                default:
                    break;
            }
            m.Ext = ext;
            m.ThirdUID = uid;
            m.ThirdToken = sid;
            m.Type = 3;
            m.ChannelId = ChannelId == -1 ? cID : ChannelId;

            m = FixLoginReqData(m);

            // Assigned after FixLoginReqData because that method overwrites SPName with the SDK's
            // raw value; setting it here keeps the "weixin" rewrite.
            m.SPName = SPName;

            // When guestThirdLoginType is 2, the stored guest name and password are added and Type
            // becomes 4 instead of 3, while the third-party uid, token and channel stay set.
            if (LoginController.guestThirdLoginType == 2)
            {
                m.UserName = Singleton<LoginModel>.Instance.GetGuestUser();
                m.Password = Singleton<LoginModel>.Instance.GetGuestPwd();
                m.Type = 4;
            }
            
            SocketManager.Instance.SendMsg(PCK.LoginReqId, m);
        }

        /// <summary>
        /// Reads the activity's GetSystemMemoryInfo string as pipe-separated key:value pairs. For
        /// example, "IMEI:123|OAID:a:b|model:null" yields IMEI "123" and OAID "ab", because the
        /// extra colon parts are joined without separators, and skips model because its value is
        /// "null". The resulting Imei is "123|ab||".
        /// </summary>
        public Msg.LoginReq FixLoginReqData(Msg.LoginReq data)
        {
            Dictionary<string, string> retdic = new Dictionary<string, string>();
            // Any exception in this block, such as a key repeated in the info string reaching
            // retdic.Add, goes to the empty catch. Fields after that point stay unset, but the
            // request is still returned and sent.
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                //获取设备信息
                string strInfo = jo.Call<string>("GetSystemMemoryInfo");
                if (strInfo != null && strInfo.Trim() != "")
                {
                    string[] _info = strInfo.Split('|');
                    for (int i = 0; i < _info.Length; i++)
                    {
                        string[] key_value = _info[i].Split(':');
                        if (key_value.Length >= 2 && !key_value[1].Equals("null"))
                        {
                            string key = key_value[0];
                            string value = "";
                            for (int j = 1; j < key_value.Length; j++)
                            {
                                value += key_value[j];
                            }
                            retdic.Add(key, value);
                        }
                    }
                }

                // The SDK version is cleared here and set again further down from the info string
                // or the SDK, so it stays empty if the block throws in between.
                SdkConnect.UNITY2SDK.instance.SetSDKVersion("");
                data.CpsId = SdkConnect.UNITY2SDK.instance.GetCpsID();
                data.LoginVer = CalcUtil.GetClientVersionFull().ToString();

                // Imei always holds four pipe-separated slots: IMEI|OAID|VAID|AAID. A missing IMEI
                // falls back to the SDK's GetImei, and any other missing slot stays empty.
                string imeiOAIDVAIDAAID = "";
                if (retdic.ContainsKey("IMEI"))
                {
                    imeiOAIDVAIDAAID += retdic["IMEI"];
                }
                else
                {

                    imeiOAIDVAIDAAID += SdkConnect.UNITY2SDK.instance.GetImei();
                }
                if (retdic.ContainsKey("OAID"))
                {
                    imeiOAIDVAIDAAID += "|" + retdic["OAID"];
                }
                else
                {

                    imeiOAIDVAIDAAID += "|";
                }
                if (retdic.ContainsKey("VAID"))
                {
                    imeiOAIDVAIDAAID += "|" + retdic["VAID"];
                }
                else
                {

                    imeiOAIDVAIDAAID += "|";
                }
                if (retdic.ContainsKey("AAID"))
                {
                    imeiOAIDVAIDAAID += "|" + retdic["AAID"];
                }
                else
                {

                    imeiOAIDVAIDAAID += "|";
                }

                data.Imei = imeiOAIDVAIDAAID;


                // Values for model and androidVersion in the info string take priority over the
                // SDK's phone model and version.
                data.PhoneModel = retdic.ContainsKey("model") ? retdic["model"] : SdkConnect.UNITY2SDK.instance.GetPhoneModel();
                data.SysVer = retdic.ContainsKey("androidVersion") ? retdic["androidVersion"] : SdkConnect.UNITY2SDK.instance.GetPhoneVersion();
    #region gamecenter
                data.SPName = SdkConnect.UNITY2SDK.instance.GetSPName();
    #endregion
                data.ClientOnly = SdkConnect.UNITY2SDK.instance.GetClientOnly();

                string sdkVersion = retdic.ContainsKey("sdkVersion") ? retdic["sdkVersion"] : SdkConnect.UNITY2SDK.instance.GetSDKVersion();

                SdkConnect.UNITY2SDK.instance.SetSDKVersion(sdkVersion);
                data.SdkVer = sdkVersion;
                data.SubCpsId = YStorageUserName.IsKuaiShou()?(Singleton<LoginController>.Instance.versionKuaiShou):0;
                data.RealIP = Define.mRealIp;
            }
            catch (Exception)
            {
            }
            return data;
        }

        private void CallBack_LoginConfig(byte[] _msgData)
        {
            // The deserialized login configuration is passed to LoginController unchanged.
            GetLoginConfigRep m = SocketManager.ProtoBuf_Deserialize<GetLoginConfigRep>(_msgData);
            Singleton<LoginController>.Instance.SetLoginConfigData(m);
        }

        void CallBack_ProtoBuff_LoginServer(byte[] _msgData)
        {
            LoginRep m = SocketManager.ProtoBuf_Deserialize<LoginRep>(_msgData);
            YLog.Log("登陆回包"+m.Tag +","+m.Nick+"    "+m.UserId+"  "+m.MsgId);
            // The waiting panel shown by Send or Send1 is closed whatever the outcome. Tag 1 is
            // success and any other tag takes the failure branch.
            WaitingPanel.Close();

            if (m.Tag == 1)
            {
                //登陆成功
                if (YStorageUserName.IsKuaiShou())
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                    jo.Call("reportUserId", m.UserId.ToString());
                }
                // LoginModel stores the nick with an empty password before the lobby is shown and
                // before PostEvent closes the login panels.
                Singleton<LoginModel>.Instance.ReceiveLoginSuccess(m.Nick, "");
                Singleton<SOLMEREN.Lobby.LobbyController>.Instance.Show(m.IsNew == 1);
                PostEvent(m.IsNew == 1, m.IsNeedGuide == 1);
                if (m.MsgId == 410)
                {
                    //打开实名认证
                    Singleton<SOLMEREN.UserInfo.UserInfoController>.Instance.ShowRealName(true);
                }

                // Calls for specific cps ids on the current Android activity: 671 sends MsgParam
                // with "|0|1" appended, 1073 sends id|nick|Money1|Vip from UserInfoModel, and 1107
                // sends the user id. They read UserInfoModel as it stands when the reply is
                // handled.
                if (SOLMEREN.Lib.ProductSetting.cpsId == 671)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");


                    string info = m.MsgParam + "|0|1";
                    jo.Call("onLoginResult", info);
                }

                if (SOLMEREN.Lib.ProductSetting.cpsId == 1073)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    string info = Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id + "|" + m.Nick + "|" + Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Money1 + "|" + Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Vip;
                    jo.Call("onLoginResult", info);
                }
                if (SOLMEREN.Lib.ProductSetting.cpsId == 1107)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    jo.Call("TalkingDataOnLogin", m.UserId.ToString());
                }
            }
            else
            {
                // When all four conditions hold (SDK save needed, last login type 1, MsgId 5,
                // fewer than 10 earlier fallbacks), a guest login is started instead of showing
                // the error. From the 11th such reply on, the error toast is shown.
                if (YStorageUserName.isNeedSaveToSDK()&& Singleton<LoginModel>.Instance.LastLoginType == 1 && m.MsgId == 5 && flagNum < 10)
                {
                    flagNum++;
                    Singleton<LoginModel>.Instance.GuestUserLogin();
                    Singleton<LoginController>.Instance.DoGuestLogin(null);
                }
                else
                {
                    MessageToast.Show(CfgModel.Instance.GetErrMsg(m.MsgId,m.MsgParam));
                }
            }
        }

        /// <summary>
        /// 重复登陆通知
        /// </summary>
        /// <param name="_msgData"></param>
        void ProcReportDuplicateLoginId(byte[] _msgData)
        {
            ReportDuplicateLogin m = SocketManager.ProtoBuf_Deserialize<ReportDuplicateLogin>(_msgData);
            // Shows the server's message in a confirm-only box. DoLogout is passed as the last
            // callback argument and forwards to ManagerRoot.DoLogout.
            MessageBox.Show(CfgModel.Instance.GetErrMsg(m.MsgID), MessageBox.ButtonType.Confirm,MessageBox.Skin.Normal,null,null,null,null,null,null,null,DoLogout);
        }

        void DoLogout(GameObject go)
        {
            ManagerRoot.Instance.DoLogout(go);
        }

        /// <summary>
        /// Sets ManagerRoot.IsCanSend and closes the three login-related panels. New accounts then
        /// get RegSuccess, the newbie flags and the first-login reward panel, while returning
        /// accounts get IAP initialisation and LoginSuccess. UserEnter is posted last in both
        /// cases.
        /// </summary>
        public void PostEvent(bool isNew,bool isGuide)
        {
            ManagerRoot.IsCanSend = true;
            UIManager.GetInstance.CloseWin(UIPanelTypeEnum.FastLoginPanel);
            UIManager.GetInstance.CloseWin(UIPanelTypeEnum.LoginPanel);
            UIManager.GetInstance.CloseWin(UIPanelTypeEnum.RegisterPanel);
        
            if (isNew)
            {
                SingletonMonoBehaviour <MessageCenter>.Instance.PostEvent(eGameLogicEventType.RegSuccess);
                NewbieGuide.isXinShou = true;
                NewbieGuide.isNeedGuide = isGuide;
                SOLMEREN.Newbie.FirstLoginRewardPanel.Show();
            }
            else
            {
                SdkConnect.UNITY2SDK.instance.initIAP();
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.LoginSuccess);
            }

            // Registers two DragonBall configs, each with a list of reply ids and a callback. The
            // first queues popup windows only when isNew, captured by the lambda, is false. The
            // second adds a delayed task for the lobby popup queue together with a condition
            // lambda that returns QueueWindowNet.IsAddActicity.
            DragonBall.Instance.AddConfig("弹窗集齐触发", new List<PCK>() { PCK.MonthCardInfoRepId, PCK.GetTurntableInfoRepId, PCK.TomorrowPackageRepId, PCK.GetMonthSignInStateRepId }, () => { if (!isNew) { QueueWindowNet.Instance.AddQueueWindowEvent(); } });
            DragonBall.Instance.AddConfig("主界面弹窗集齐", new List<PCK>() { PCK.FirstChargeLiBaoStatusRepId, PCK.GetChangWanAlreadyBuyRepId }, () =>
            {
                DelayedTask.Instance.AddDelayedTask(() => { QueueWindowNet.Instance.AddLobbyQueueWindowEvent(); }, () => { return QueueWindowNet.Instance.IsAddActicity; });
            });

            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserEnter);




        }
    }
}
