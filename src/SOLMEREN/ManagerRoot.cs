/*
 * Persistent entry behaviour for the game. Start fixes the resolution, keeps the object across
 * scenes, publishes it as Instance, starts networking, and fetches the gateway config. The gateway
 * coroutine picks a URL by channel id and copies the JSON reply into Define fields. On success it
 * runs CheckCfg to load config data; on failure it retries three times, then offers a manual retry
 * box. Update sends a heartbeat every 60 s while IsCanSend is set, handles hidden debug keys and
 * Escape, and reapplies the resolution periodically. Exit and ZhuXiao raise confirmation boxes,
 * and CloseBox destroys them after five seconds.
 */
using UnityEngine;
using System.Collections;
using SdkConnect;
using System;
using SOLMEREN.Lobby;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Login;
using SOLMEREN.GameBuyu;
using SOLMEREN.FriendlyMatch;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;
using DG.Tweening;
using LitJson;
namespace SOLMEREN
{
    /// <summary>
    /// 入口脚本
    /// </summary>
    public class ManagerRoot : MonoBehaviour
    {
        /// <summary>
        /// 单例
        /// </summary>
        /// 
        public static ManagerRoot Instance;
       
        /// <summary>
        /// Read by Exit to choose between lobby, in-game and login exit behaviour.
        /// </summary>
        public WhereAmI whereAmI;
        public LobbyPanelActive isLobbyPanelActive = LobbyPanelActive.Inactivity;

        public static float ScaleCoefficient_X = 1.0f;
        public static float ScaleCoefficient_Y = 1.0f;

        /// <summary>
        /// 是否玩过游戏
        /// </summary>
        public bool PlayedGame = false;

        /// <summary>
        /// 是否注销
        /// </summary>
        public static bool isZhuXiao = false;
        /// <summary>
        /// Only when this is true does DoLogout also delete the first saved login name.
        /// </summary>
        bool isZX = false;

        /// <summary>
        /// Gates the heartbeat in Update. Both logout paths clear it before closing the socket, so
        /// no heartbeat is sent on a closed connection.
        /// </summary>
        public static bool IsCanSend = false; // 是否可以发送信息
        //心跳包时间
        public static float CurrentTime = 0f;

        /// <summary>
        /// Instance is assigned before the network layer starts and the gateway fetch begins, so
        /// callbacks from those steps can already reach it.
        /// </summary>
        void Start()
        {
            SetScale();
            DontDestroyOnLoad(gameObject);
            Instance = this;
            //通讯模块初始化
            Singleton<SOLMEREN.Common.NetworkMgr>.Init();
            // 获得网关IP
            GetNetGate();
        }
        /// <summary>
        /// An Escape release counts only if this object also saw the press, so a release carried
        /// over from another context is ignored.
        /// </summary>
        bool escapedown = false;
        /// <summary>
        /// F1 and F2 open their panels only once their counters reach 10. cCount counts releases of
        /// the C key.
        /// </summary>
        private int F1Count = 0, F2Count = 0, cCount = 0;
        void Update()
        {
            if (IsCanSend)
            {
                // The check runs before deltaTime is added, and the timer resets to 0 rather than
                // subtracting 60. Any overshoot past 60 s is therefore dropped from the next
                // interval.
                if (CurrentTime > 60)
                {
                    // 发送心跳包
                    SocketManager.Instance.SendMsg(Msg.PCK.LobbyHeartReqId);
                    CurrentTime = 0;
                }
                CurrentTime = CurrentTime + Time.deltaTime;
            }
            // Only the F1 path resets its counter after opening its panel.
            if (Input.GetKeyUp(KeyCode.F1) && F1Count >= 10)
            {
                F1Count = 0;
                IPPanel.Show();
            }
            if (Input.GetKeyUp(KeyCode.F2) && F2Count >= 10)
            {
                GMPackage.show();
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                escapedown = true;
            }
            if (Input.GetKeyUp(KeyCode.Escape) && escapedown)
            {
                escapedown = false;
                MessageCenter.Instance.PostEvent(eGameLogicEventType.AndroidEscapeKeyDown);
                // The escape event is posted before Exit, so listeners react before any exit
                // dialog appears.
                Exit(false);
            }
            if (Input.GetKeyUp(KeyCode.C))
            {
                cCount++;
                // After five C releases, stores cpsId under the "defaultCpsid" PlayerPrefs key,
                // shows a toast with the value, and restarts the count.
                if (cCount >= 5)
                {
                    int cpsId = 0;
                    cpsId = 1;

                    if (cpsId > 0)
                    {
                        PlayerPrefs.SetInt("defaultCpsid", cpsId);
                        MessageToast.Show("渠道已重置:" + cpsId, MessageToast.speed.normal);
                    } 
                    cCount = 0;
                }
            }
            // frame is incremented after the check, so SetResolution first runs on the 12th Update
            // and then on every 11th.
            if (frame > 10)
            {
                PositionUtil.SetResolution();
                frame = 0;
            }
            frame++;
        }
        void OnDestroy()
        {
            // 关闭连接
            SocketManager.Instance.Close();
        }

        int frame = 0;
        /// <summary>
        /// 改变分辨率
        /// </summary>
        void SetScale()
        {
            PositionUtil.SetResolution();
        }

        void OnGUI()
        {
        }

        /// <summary>
        /// The GameObject argument is ignored; it exists so the method fits the message box button
        /// callback. All saved names are deleted before the fast-login UI is rebuilt.
        /// </summary>
        public void ClearAllAccount(GameObject o)
        {
            Singleton<LoginModel>.Instance.DeleteAllName();
            Singleton<LoginController>.Instance.SetFastLoginUI();
        }

        /// <summary>
        /// Returns to the "main" scene if needed and deletes the first saved name. It stops
        /// heartbeats, closes the socket and resets its header, then resets user, fish-scene, room
        /// and lobby state. UserExit is posted last so listeners see the already-cleared models.
        /// </summary>
        public void DoClearCurrent(GameObject go)
        {
            if (SceneManager.GetCurrentScene() != "main")
            {
                Singleton<SceneManager>.Instance.LoadScene("main", false);
            }
            Singleton<LoginModel>.Instance.DeleteFirstName();
            IsCanSend = false;
            SocketManager.Instance.Close();
            SocketManager.Instance.InitHead();
            Singleton<UserInfoModel>.Instance.Id = 0;
            Singleton<UserInfoModel>.Instance.FcmStates = true;
            Singleton<BuyuSceneModel>.Instance.JiJiaPanelShow = false;
            Singleton<RoomCreateModel>.Instance.ClearAll();

            PlayedGame = false;
            Singleton<LobbyModel>.Instance.ClearRedShow();
            MessageCenter.Instance.PostEvent(eGameLogicEventType.UserExit);
        }

        /// <summary>
        /// Same reset sequence as DoClearCurrent, except the saved name is removed only when isZX
        /// is set.
        /// </summary>
        public void DoLogout(GameObject go)
        {
            if (SceneManager.GetCurrentScene() != "main")
            {
                Singleton<SceneManager>.Instance.LoadScene("main", false);
            }
            if (isZX)
            {
                Singleton<LoginModel>.Instance.DeleteFirstName();
            }
            IsCanSend = false;
            SocketManager.Instance.Close();
            SocketManager.Instance.InitHead();
            Singleton<UserInfoModel>.Instance.Id = 0;
            Singleton<UserInfoModel>.Instance.FcmStates = true;
            Singleton<BuyuSceneModel>.Instance.JiJiaPanelShow = false;
            Singleton<RoomCreateModel>.Instance.ClearAll();

            PlayedGame = false;
            Singleton<LobbyModel>.Instance.ClearRedShow();
             
            MessageCenter.Instance.PostEvent(eGameLogicEventType.UserExit);
        }
        /// <summary>
        /// Clears the cancel flag before starting, so a later zhuXiao call does nothing.
        /// </summary>
        void StartGame(GameObject go)
        {
            isZhuXiao = false;
            FastStart.StartGame();
        }
        /// <summary>
        /// Counts automatic retries of the gateway fetch. The public GetNetGate resets it.
        /// </summary>
        int reTryTimes = 0;
        #region 拉取网关
        /// <summary>
        /// 拉取网关
        /// </summary>
        public void GetNetGate()
        {
            // Does nothing once a fetch has succeeded. Resetting reTryTimes here gives a manual
            // retry from the failure box three more automatic attempts.
            if (Define.IsGetNetGate == false)
            {
                reTryTimes = 0;
                StartCoroutine(GetNetGate(null));
            }
        }
        IEnumerator GetNetGate(GameObject go)
        {
            // Start time for the elapsed-seconds log written after a successful fetch.
            DateTime befor = DateTime.Now;
            yield return new WaitForSeconds(0.05f);
            WaitingPanel.Show("正在拉取网络配置,请稍后", 1f, 0 , true);
            // Default failure text. It is replaced by the server's Data.Msg when Res is "1" but
            // Status is not "0".
            string msgTips = "网络配置拉取失败!请重试!";
            string gateUrl = "http://gate-a.example/gate/config?ver={0}&vers={1}&cps={2}&pf={3}";
            // Only the URL template depends on the channel id. Ids 178–180 and 900–902 share one
            // template, and every id other than 86 in that group falls to the default.
            switch (ProductSetting.cpsId)
            {
                case 86:
                    //拉取网关站点 
                    gateUrl = "http://gate-b.example/gate/config?ver={0}&vers={1}&cps={2}&pf={3}";
                    break;
                case 178:
                case 179:
                case 180:
                case 900:
                case 901:
                case 902:
                    gateUrl = "http://gate-c.example/gate/config?ver={0}&vers={1}&cps={2}&pf={3}";
                    break;
                //拉取网关 
                default:
                    gateUrl = "http://gate-a.example/gate/config?ver={0}&vers={1}&cps={2}&pf={3}";;
                    break;
            }
            // Fills the four template slots in order: server version, minor server version, the
            // SDK's cps id and the SDK's platform.
            string url = string.Format(gateUrl, CalcUtil.GetServerVersion(), CalcUtil.GetServerVersionLittle(), UNITY2SDK.instance.GetCpsID(), UNITY2SDK.instance.GetPlatform());
            YLog.Log(url);
            StartCoroutine(NetUtil.HttpGet(url, delegate (string json)
            {
                try
                {
                    // An "error=" reply from HttpGet is not valid JSON, so parsing throws. Missing
                    // keys throw too. The catch only logs, and the finally block still runs the
                    // retry logic.
                    JsonData o = JsonMapper.ToObject(json);

                    if (o["Res"].ToString() == "1")
                    {
                        if (o["Data"]["Status"].ToString() == "0")
                        {
                            Define.IP = o["Data"]["Address"].ToString();
                            Define.Port = Convert.ToInt32(o["Data"]["Port"].ToString());
                            Define.WebService = o["Data"]["WebService"].ToString();
                            Define.ChannelAddress = o["Data"]["ChannelAddress"].ToString();
                            string LoginAddress = o["Data"]["LoginAddress"].ToString();
                            // LoginAddress fills slot {0}. The literal strings "{0}" and "{1}" are
                            // written into slots {1} and {2}, so the result keeps two placeholders
                            // for a later string.Format call.
                            Define.OpenWxLoginQRCodeUrl = string.Format(Define.OpenWxLoginQRCodeUrl, LoginAddress, "{0}", "{1}");
                            Define.AskWxLoginStateUrl = string.Format(Define.AskWxLoginStateUrl, LoginAddress, "{0}", "{1}");

                            Define.CfgAbVer = Convert.ToInt32(o["Data"]["version"].ToString());
                            Define.CfgAbUrl = o["Data"]["CfgAbUrl"].ToString();
                            Define.mIsShiMing = Convert.ToInt32(o["Data"]["IsShiMing"].ToString());
                            // The login panel may not exist yet. When it does, it is updated
                            // immediately with the real-name switch.
                            if (null != Singleton<LoginController>.Instance.fastLoginPanel)
                            {
                                Singleton<LoginController>.Instance.fastLoginPanel.ProcLoginModeWithShiMingSwitch();
                            }
                            Define.mWxRealNameIsShiMing = Convert.ToInt32(o["Data"]["WxRealName"].ToString());
                            Define.mRealIp = o["Data"]["RealIp"].ToString();
                            // DataReportOpen is read only if the raw reply contains that text
                            // anywhere, so an older reply without it does not throw and skip the
                            // remaining steps.
                            if (json.IndexOf("DataReportOpen") >= 0)
                            {
                                Define.DataReportOpen = Convert.ToInt32(o["Data"]["DataReportOpen"].ToString());
                            }
                            // Entries are keyed by Name, so a later duplicate replaces an earlier
                            // one. If an entry fails, the exception is swallowed; entries stored
                            // before it stay and the rest of the gateway handling continues.
                            try {
                                foreach (JsonData json1 in o["Data"]["SmallGame"])
                                {
                                    SmallGameABInfo info = new SmallGameABInfo();
                                    info.name = json1["Name"].ToString();
                                    info.assetName = json1["AssetName"].ToString();
                                    info.downloadUrl = json1["DownloadUrl"].ToString();
                                    info.version = json1["Version"].ToString();
                                    Define.ABInfo[info.name] = info;
                                }
                            } catch (Exception e)
                            {

                            }
                            
                            ClickMonitor.recordClick(ClickMonitorType.login_loading_gateway);
                            // Success is marked before the optional login-button settings are
                            // read. An exception in those later steps cannot undo it, and the
                            // finally block will still start CheckCfg.
                            Define.IsGetNetGate = true;

                            #region 登录按钮配置
                            // IsNickLogin, IsOpenGW and WxLogin are required together: if one is
                            // missing, the rest of this block is skipped, including the panel
                            // refresh. IsOpenZx and IsOpenYsxy have their own try blocks, so they
                            // are optional.
                            try {
                                Define.isNickLogin = o["Data"]["IsNickLogin"].ToString();//昵称登录是否开启 1-是 其他-否
                                Define.isShowGWBtn = o["Data"]["IsOpenGW"].ToString(); //是否显示公网按钮 1-是 其他-否
                                Define.isShowBtnAccount_WXLogin = o["Data"]["WxLogin"].ToString();//是否显示微信登陆按钮 1-显示  其他-不显示
                                try
                                {
                                    Define.isShowZxBtn = o["Data"]["IsOpenZx"].ToString();
                                }
                                catch (Exception e)
                                {
                                    
                                }
                                try
                                {
                                    Singleton<CfgModel>.Instance.IsShowXieYi = o["Data"]["IsOpenYsxy"].ToString() == "1";
                                }
                                catch (Exception e)
                                {
                                }
                                if (null != Singleton<LoginController>.Instance.fastLoginPanel)
                                {
                                    Singleton<LoginController>.Instance.fastLoginPanel.DoShowBtn();
                                    Singleton<LoginController>.Instance.fastLoginPanel.ProcBtnAccount_WXLogin();
                                }
                            } catch (Exception e)
                            {
                            }
                            // For these two channel ids, the first launch opens the register panel
                            // and records a "firstRun" key per id. Every later launch opens the
                            // login panel instead.
                            if (UNITY2SDK.instance.GetCpsID() == 183 || UNITY2SDK.instance.GetCpsID() == 204)
                                {
                                    if (!YStorage.HasKey("firstRun" + UNITY2SDK.instance.GetCpsID()))
                                    {
                                        Singleton<LoginController>.Instance.DoOpenRegisterPanel(null);
                                        YStorage.SetInt("firstRun" + UNITY2SDK.instance.GetCpsID(), 1);
                                    }
                                    else
                                    {
                                        Singleton<LoginController>.Instance.DoOpenLoginPanel(null);
                                }
                            }
                            #endregion
                        }
                        else {
                            msgTips = o["Data"]["Msg"].ToString();
                        }
                        // Called whenever Res is "1", whether or not Status signalled success.
                        Singleton<LoginController>.Instance.GetLoginConfigData();
                    }
                }
                catch (Exception ex)
                {
                    YLog.Error(json + "  " + ex.ToString());
                }
                finally
                {
                    // Runs for every outcome. With reTryTimes at 0, 1 and 2, the fetch is
                    // re-queued after 0.02 s, so up to four automatic attempts happen in total.
                    // After that, a box shows msgTips with a retry button that calls the public
                    // GetNetGate.
                    WaitingPanel.Close();
                    if (Define.IsGetNetGate)
                    {
                        StartCoroutine(CheckCfg());
                        TimeSpan sumTime = DateTime.Now.Subtract(befor);
                        YLog.Log(string.Format("拉取网关完毕！总共花费{0}秒", sumTime.TotalSeconds));
                    }
                    else
                    {
                        if (reTryTimes < 3)
                        {
                            DelayedTask.Instance.AddDelayedTask(delegate ()
                            {
                                StartCoroutine(GetNetGate(null));
                            }, 0.02f);
                            reTryTimes++;
                        }
                        else
                        {
                            MessageBox.Show(msgTips, MessageBox.ButtonType.Confirm, MessageBox.Skin.Normal, null, null, null, null, null, null, "重新拉取", delegate (GameObject g)
                            {
                                GetNetGate();
                            }, null);
                        }
                    }
                }
            }));
        }

        #endregion

        #region 加载配置
        /// <summary>
        ///  获得所有配置数据 1.LODING画面读取,2.进行加载好的配置数据读取
        /// </summary>
        public IEnumerator CheckCfg()
        {
            // DEBUG_MODE blanks CfgAbUrl, which forces the bundled local config. Otherwise an
            // empty URL from the gateway also selects the local path.
            yield return new WaitForSeconds(0.01f);
            DateTime befor = DateTime.Now;
            if (Define.DEBUG_MODE)
            {
                Define.CfgAbUrl = string.Empty;
            }
            if (Define.CfgAbUrl == string.Empty)
            {
                // Reads the config bundle from the assets inside the Android package, using
                // Application.dataPath.
                string resPath = Application.dataPath + "!assets/Android/";
                AssetBundle ab = AssetBundle.LoadFromFile(resPath + "cfg_data.ab1");
                TextAsset txt = ab.LoadAsset<TextAsset>("cfg_data");
                Singleton<CfgModel>.Instance.InitCfg(txt.text);

                // Unload(false) frees the bundle but keeps assets already loaded from it. The
                // config text has already been parsed by InitCfg at this point.
                ab.Unload(false);
                ab = null;
                Resources.UnloadUnusedAssets();
            }
            else
            {
                // Remote path: ABLoader receives the URL and the version from the gateway reply,
                // and calls cfg2Model when the download finishes.
                ABLoader.Show(Define.CfgAbUrl, Define.CfgAbVer, cfgProgress, cfg2Model);
            }
             
            TimeSpan ts = DateTime.Now.Subtract(befor);
            YLog.Log(string.Format("配置加载完毕！总共花费{0}秒", ts.TotalSeconds));

        }
        private void cfgProgress(float i)
        {

        }
        /// <summary>
        /// Completion callback for the remote bundle. It feeds the same "cfg_data" text asset to
        /// InitCfg as the local path does.
        /// </summary>
        private void cfg2Model(WWW ResLoader)
        {
            TextAsset txt = ResLoader.assetBundle.LoadAsset<TextAsset>("cfg_data");
            Singleton<CfgModel>.Instance.InitCfg(txt.text);
        }

        #endregion

        #region  退出

        /// <summary>
        /// The dialog Exit or ZhuXiao currently shows. Unity's null check treats a destroyed object
        /// as null, so Exit is blocked only while a box is still alive.
        /// </summary>
        GameObject box;
        /// <summary>
        /// The Lobby branch first closes an open team-info panel and stops there. PlayedGame picks
        /// message 10000005 or 10000009, and only the latter adds a StartGame button. Gaming leaves
        /// the match unless isPlayingPaTa is true. Login and unknown states either log out through
        /// the SDK or offer to quit the app.
        /// </summary>
        public void Exit(bool isZhuXiao = false)
        {
            if (box != null)
            {
                return;
            }
            CallBackBoxColse fun = null;
            switch (whereAmI)
            {
                case WhereAmI.Lobby:
                    if (FriendlyMatchController.Instance.TeamInfoPanelInstance)
                    {
                        FriendlyMatchController.Instance.TeamInfoPanelInstance.OnExit(null);
                        return;
                    }
                    if (ProductSetting.needSdkLogout)
                    {
                        if (ProductSetting.needLogoutWindow)
                        {
                                if (PlayedGame)
                                {
                                    if (UNITY2SDK.instance.IsExitShowQRCodePanel())
                                    {
                                        // The QR panel is not stored in box, so CloseBox ends at
                                        // once and nothing auto-closes this panel.
                                        DownQRCodePanel.Show(OnClose, OnClose, delegate { UNITY2SDK.instance.doLogout(); });
                                    }
                                    else
                                    {
                                        box = MessageBox.Show(CfgModel.Instance.GetErrMsg(10000005), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, null, OnClose, null, null, OnClose, null, null,
                                            (g) => { UNITY2SDK.instance.doLogout(); });
                                        // OnClose is passed to CloseBox, so the five-second
                                        // auto-close also clears isZhuXiao, just as the close
                                        // buttons do.
                                        fun += OnClose;
                                    }
                                }
                                else 
                                {
                                    box = MessageBox.Show(CfgModel.Instance.GetErrMsg(10000009), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, null, OnClose, null, null,
                                        (g) => { UNITY2SDK.instance.doLogout(); }, null, null,
                                        StartGame);
                                    fun += OnClose;
                                }
                        }
                        else
                        {
                            UNITY2SDK.instance.doLogout();
                        }
                    }
                    else
                    {
                        if (PlayedGame)
                        {
                            if (UNITY2SDK.instance.IsExitShowQRCodePanel())
                            {
                                DownQRCodePanel.Show(OnClose, OnClose, DoLogout);
                            }
                            else
                            {
                                box = MessageBox.Show(CfgModel.Instance.GetErrMsg(10000005), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, null, OnClose, null, null, OnClose, null, null,
                                DoLogout);
                                fun += OnClose;
                            }
                        }
                        else
                        {
                            box = MessageBox.Show(CfgModel.Instance.GetErrMsg(10000009), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, null, OnClose, null, null,
                           DoLogout, null, null,
                           StartGame);
                            fun += OnClose;
                        }
                    }
                    break;

                // No dialog is stored in this branch, so the CloseBox call below returns
                // immediately.
                case WhereAmI.Gaming:
                    if (!Game.GetOne().isPlayingPaTa())
                    {
                        Singleton<GamePuTongController>.Instance.OnclickLeaveGame();
                    }
                    break;
                case WhereAmI.Login:
                default:
                    if (ProductSetting.needSdkLogout)
                    {
                        if (ProductSetting.needLogoutWindow)
                        {
                            if (UNITY2SDK.instance.IsExitShowQRCodePanel())
                            {
                                DownQRCodePanel.Show(OnClose, OnClose, delegate { UNITY2SDK.instance.doLogout(); });
                            }
                            else
                            {
                                box = MessageBox.Show(CfgModel.Instance.GetErrMsg(10000005), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, null, OnClose, null, null, OnClose, null, null,
                                (g) => { UNITY2SDK.instance.doLogout(); });
                                fun += OnClose;
                            }
                        }
                        else
                            UNITY2SDK.instance.doLogout();
                    }
                    else
                    {
                        if (UNITY2SDK.instance.IsExitShowQRCodePanel())
                        {
                            // Confirming here leads to KillApplication, which sets isForce so
                            // OnApplicationQuit lets the quit go through.
                            DownQRCodePanel.Show(null, null, KillApplication);
                        }
                        else
                        {
                            // No OnClose is added here, so when this box auto-closes no callback
                            // runs before it is destroyed.
                            box = MessageBox.Show(CfgModel.Instance.GetErrMsg(10000005), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, null, null, null, null, null, null, null,
                        KillApplication);
                        }
                    }
                    break;
            }
            // Started for every branch. A null or destroyed box makes it return without waiting.
            StartCoroutine(CloseBox(box, fun));
        }

        /// <summary>
        /// Unlike Exit, this does not check for an existing box first. Without SDK logout,
        /// confirming runs DoClearCurrent when isZhuXiao is true (message 17002004), and
        /// ClearAllAccount otherwise (message 17002003).
        /// </summary>
        public void ZhuXiao(bool isZhuXiao = false)
        {
            CallBackBoxColse fun = null;
            if (ProductSetting.needSdkLogout)
            {
                if (ProductSetting.needLogoutWindow)
                {
                    box = MessageBox.Show(CfgModel.Instance.GetErrMsg(17002004), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, null, OnClose, null, null, OnClose, null, null,
                        (g) => { UNITY2SDK.instance.doLogout(); });
                    fun += OnClose;
                }
                else
                    UNITY2SDK.instance.doLogout();
            }
            else
            {
                if (isZhuXiao)
                {
                    box = MessageBox.Show(CfgModel.Instance.GetErrMsg(17002004), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, null, OnClose, null, null, OnClose, null, null,
                       DoClearCurrent
                       );
                }
                else
                {
                    box = MessageBox.Show(CfgModel.Instance.GetErrMsg(17002003), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, null, OnClose, null, null, OnClose, null, null,
                    ClearAllAccount
                    );
                }
                fun += OnClose;
            }
            StartCoroutine(CloseBox(box, fun));
        }
        /// <summary>
        /// 截取指定时间后销毁弹出框
        /// </summary>
        /// <param name="go">Go.</param>
        public IEnumerator CloseBox(GameObject go, CallBackBoxColse callBack = null)
        {
            if (go == null)
            {
                yield break;
            }
            yield return new WaitForSeconds(5);
            if (callBack != null)
            {
                callBack(null);
            }
            Destroy(go);
        }

        bool isForce = false;
        /// <summary>
        /// Same shape as a message box button handler, so OnClose can be used both as a button
        /// callback and as the auto-close callback.
        /// </summary>
        public delegate void CallBackBoxColse(GameObject btu);

        /// <summary>
        /// 杀死线程(退出)
        /// </summary>
        /// <param name="go">Go.</param>
        void KillApplication(GameObject go)
        {
            isForce = true;
            SocketManager.Instance.Close();
            Application.Quit();
        }
        /// <summary>
        /// A quit not started by this class is turned into the normal exit dialog and then
        /// cancelled.
        /// </summary>
        void OnApplicationQuit()
        {
            if (!isForce)
            {
                Exit();
                Application.CancelQuit();
            }
        }
        /// <summary>
        /// 直接退出
        /// </summary>
        /// <param name="button"></param>
        public void ApplicationQuit(GameObject button)
        {
            zhuXiao();
            isForce = true;
            Application.Quit();
        }
        /// <summary>
        /// 停止注销
        /// </summary>
        public static void zhuXiao()
        {
            if (ManagerRoot.isZhuXiao)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("zhuxiao");
                YStorageUserName.SetString ("SDKUserName", string.Empty);
                YStorageUserName.SetString ("SDKUserPwd", string.Empty);
                YStorageUserName.SetString ("137UserLoginType", string.Empty);
            }
        }

        /// <summary>
        /// Clearing the flag makes any later zhuXiao call a no-op.
        /// </summary>
        public void OnClose(GameObject btu)
        {
            isZhuXiao = false;
        }

        #endregion
    }
}
