/*
 * Drives the login screen: it shows or hides login buttons, binds each one to a LoginController
 * method, and can start a delayed automatic login. Start registers escape and quit listeners,
 * schedules AutoLogin through Invoke while ProductSetting.needAutoLoginWhenStart5SecondsDoNothing
 * is set, assigns click handlers with "=", and then lets AddClickEvent append
 * CloseAutoLoginWhenUserClickBtns with "+=", so any tap cancels the pending login. SetLoginMode
 * picks one button layout per LoginModelType and rebinds onClick handlers with "=", which also
 * drops any handler appended earlier. For IsKuaiShou builds, data moves from the Android activity
 * into SetLoginMode, and from getHttpConfig through httpConfigCallback into the Define flags,
 * which checkConfig and DoShowBtn turn into button visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using ProtoBuf;
using DG.Tweening;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using LitJson;
using SOLMEREN.Login;
using SOLMEREN.BindingPhone;
using SOLMEREN.UserInfo;
using SdkConnect;
using GalveDor;


namespace SOLMEREN.Login
{
    /// <summary>
    /// A BasePanel whose OnPause, OnResume and OnExit overrides toggle the TeXiao effect and hand
    /// closing over to LoginController.
    /// </summary>
    public class FastLoginPanel : BasePanel
    {
        /// <summary>
        /// Delay in seconds that Start passes to Invoke("AutoLogin"). Only the cpsId values checked
        /// in Start get the shorter 0.1 s delay.
        /// </summary>
        static float AutoLoginWaitSeconds = 3; //3秒后自动登录
        public static bool isAutoLogin = true;

        /// <summary>
        /// Effect object that is hidden while the panel is paused and shown again on resume.
        /// </summary>
        public GameObject TeXiao;
        /// <summary>
        /// Besides showing audit text, this label is one of the two tap targets in the hidden tap
        /// sequence handled by OnBtnClick.
        /// </summary>
        public UILabel TextAuditInfo;
        public UILabel VerText;
        public GameObject AccountCurrent;
        public UILabel Account;
        public GameObject BtnLogin;
        public GameObject BtnSDKLogin;
        public GameObject TencentLogin;
        public GameObject TencentBtnGuest;
        public GameObject TencentBtnWX;
        public GameObject TencentBtnQQ;
        public GameObject BtnAgreement;
        public GameObject BtnAnnouncement;
        public GameObject BtnZhuXiao;
        public GameObject BtnNickLogin;
        public GameObject BtnGuanWang;
        public GameObject BtnEnterQQ;
        public GameObject BtnFastLogin;
        public GameObject BtnRegister;
        public GameObject BtnNickLogin2;
        public GameObject BtnAccount_WXWeiXinLogin;
        public GameObject BtnAccount_WXZhangHaoLogin;

        public GameObject Btn_XieyiBottom;
        public GameObject Btn_YinsiBottom;
        public UIToggle Toggle_YueDuBottom;

        public GameObject Btn_XieyiMid;
        public GameObject Btn_YinsiMid;
        public UIToggle Toggle_YueDuMid;

        public GameObject XieYiMidObj;
        public GameObject XieYiBottomObj;

        public GameObject VivoWidget;
        public GameObject VivoLoginBtn;
        public GameObject VivoGuestBtn;
        public GameObject VivoGuestThirdLogin;

        /// <summary>
        /// Holds the version string that SetLoginMode reads from the Android activity.
        /// getHttpConfig reads this text back.
        /// </summary>
        public UILabel versionKuaiShouLabel;

        public GameObject buttonKeFu;
        public GameObject KeFuPanel;  //第三方联系客服的UI


        /// <summary>
        /// Step counter for the hidden tap sequence in OnBtnClick, ranging from 0 to 4. Reaching 4
        /// and then tapping BtnAnnouncement opens IPPanel.
        /// </summary>
        private int F1ClickTimes;

        /// <summary>
        /// Records the agreement-row placement from the last ShowXieYI(bool) call, so the
        /// parameterless ShowXieYI can apply it again from OnEnable.
        /// </summary>
        private bool midLast = false;


        //目前只有快收在用，判断是否是qq或者微信的这种登录。
        private bool isShowQQWeiXin = false;

        public FastLoginPanel()
        {
        }

        public void ProcLoginModeWithShiMingSwitch()
        {
            bool isLocalStorageHaveUserInfo = (Singleton<LoginModel>.Instance.GetUserNameList().Count > 0);
        }


        /// <summary>
        /// Runs every time the panel object becomes active, so Define flags changed since the last
        /// activation are applied again.
        /// </summary>
        private void OnEnable()
        {
            DoShowBtn();
        }

        /// <summary>
        /// Each Define flag shows its button only when it equals the string "1". Any other value,
        /// including null, hides the button.
        /// </summary>
        public void DoShowBtn()
        {
            //昵称登录
            BtnNickLogin.SetActive(Define.isNickLogin == "1");
            ////官方网站
            BtnGuanWang.SetActive(Define.isShowGWBtn == "1");
            
            //注销
            BtnZhuXiao.SetActive(Define.isShowZxBtn == "1");

            ////qq群
            if (ProductSetting.cpsId == 212) 
            {
                // The QQ-group button follows the official-site flag, and only for cpsId 212.
                // Other cpsIds leave its state unchanged.
                BtnEnterQQ.SetActive(Define.isShowGWBtn == "1");
            }

            // Enables the parent UIGrid so its layout can run again over the buttons whose active
            // state just changed.
            this.BtnGuanWang.transform.parent.GetComponent<UIGrid>().enabled = true;


            // Reapplies the mid or bottom agreement placement stored in midLast.
            ShowXieYI();
        }


        /// <summary>
        /// "1" shows both WX buttons and hides BtnLogin. "0" hides both WX buttons and BtnFastLogin
        /// and shows BtnLogin. Any other value leaves every button as it is.
        /// </summary>
        public void ProcBtnAccount_WXLogin()
        {
            if ("1" == Define.isShowBtnAccount_WXLogin)
            {

                BtnAccount_WXWeiXinLogin.SetActive(true);

                BtnAccount_WXZhangHaoLogin.SetActive(true);

                BtnLogin.SetActive(false);

            }
            else if ("0" == Define.isShowBtnAccount_WXLogin)
            {

                //只显示微信
                BtnAccount_WXWeiXinLogin.SetActive(false);

                BtnAccount_WXZhangHaoLogin.SetActive(false);

                BtnFastLogin.SetActive(false);

                BtnLogin.SetActive(true);
            }
        }

        /// <summary>
        /// Uses "+=" so the cancel handler runs alongside handlers already bound with "=". Any
        /// later "=" assignment to one of these buttons, as SetLoginMode makes, removes the cancel
        /// handler from that button, so this must run after the "=" bindings.
        /// </summary>
        public void AddClickEvent()
        {
            //打开面板init部分 点击事件
            UIEventListener.Get(AccountCurrent).onClick += this.CloseAutoLoginWhenUserClickBtns;

            //官方游客登陆事件
            UIEventListener.Get(BtnLogin).onClick += this.CloseAutoLoginWhenUserClickBtns;
            UIEventListener.Get(BtnSDKLogin).onClick += this.CloseAutoLoginWhenUserClickBtns;

            //ssdk系列的按钮点击事件
            UIEventListener.Get(TencentBtnGuest).onClick += this.CloseAutoLoginWhenUserClickBtns;
            UIEventListener.Get(TencentBtnWX).onClick += this.CloseAutoLoginWhenUserClickBtns;
            UIEventListener.Get(TencentBtnQQ).onClick += this.CloseAutoLoginWhenUserClickBtns;
            UIEventListener.Get(BtnAnnouncement).onClick += this.CloseAutoLoginWhenUserClickBtns;

            //昵称登陆
            UIEventListener.Get(BtnNickLogin).onClick += this.CloseAutoLoginWhenUserClickBtns;
            //官方网站
            UIEventListener.Get(BtnGuanWang).onClick += this.CloseAutoLoginWhenUserClickBtns;
            //自动登陆
            UIEventListener.Get(BtnFastLogin).onClick += this.CloseAutoLoginWhenUserClickBtns;
            //注册
            UIEventListener.Get(BtnRegister).onClick += this.CloseAutoLoginWhenUserClickBtns;
            UIEventListener.Get(BtnNickLogin2).onClick += this.CloseAutoLoginWhenUserClickBtns;
            //微信登陆
            UIEventListener.Get(BtnAccount_WXWeiXinLogin).onClick += this.CloseAutoLoginWhenUserClickBtns;
            //帐号登陆
            UIEventListener.Get(BtnAccount_WXZhangHaoLogin).onClick += this.CloseAutoLoginWhenUserClickBtns;

            //隐私条款 用户协议 点击事件
            UIEventListener.Get(Btn_YinsiBottom).onClick += this.CloseAutoLoginWhenUserClickBtns;
            UIEventListener.Get(Btn_XieyiBottom).onClick += this.CloseAutoLoginWhenUserClickBtns;

            UIEventListener.Get(BtnZhuXiao).onClick += this.CloseAutoLoginWhenUserClickBtns;

            UIEventListener.Get(Btn_YinsiMid).onClick += this.CloseAutoLoginWhenUserClickBtns;
            UIEventListener.Get(Btn_XieyiMid).onClick += this.CloseAutoLoginWhenUserClickBtns;
        }

        /// <summary>
        /// The sender is ignored, so callers may pass null. Clearing the static flag means later
        /// Start calls on new panels no longer schedule AutoLogin. Cancelling the Invoke stops the
        /// login already queued on this instance.
        /// </summary>
        public void CloseAutoLoginWhenUserClickBtns(GameObject go)
        {
            if (ProductSetting.needAutoLoginWhenStart5SecondsDoNothing)
            {
                ProductSetting.needAutoLoginWhenStart5SecondsDoNothing = false;
                // Cancels only when a call is actually queued, for example when this runs after
                // AutoLogin has already fired.
                if (IsInvoking("AutoLogin"))
                {
                    this.CancelInvoke("AutoLogin");
                }
            }
        }
        /// <summary>
        /// MessageCenter callback for the Android escape key and for PC quit. Either one stops a
        /// pending automatic login just like a button tap.
        /// </summary>
        private void CancelAutoLogin(object o)
        {
            if (ProductSetting.needAutoLoginWhenStart5SecondsDoNothing)
            {
                this.CloseAutoLoginWhenUserClickBtns(null);
            }
        }

        /// <summary>
        /// Clears the flag first, so an automatic login happens at most once even if the panel is
        /// created again. It returns at once while LoginController still has an announcement panel
        /// open.
        /// </summary>
        private void AutoLogin()
        {
            ProductSetting.needAutoLoginWhenStart5SecondsDoNothing = false;

            if ((null != Singleton<LoginController>.Instance.announcementPanel))
            {
                return;
            }
        }


        /// <summary>
        /// Removes exactly the two listeners that Start added. Without this, the MessageCenter
        /// singleton would keep calling CancelAutoLogin on a destroyed panel.
        /// </summary>
        private void OnDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.AndroidEscapeKeyDown, this.CancelAutoLogin);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.PCApplicationQuit, this.CancelAutoLogin);
            SOLMEREN.Lib.SceneManager.UIUnusedAssets();

        }
        /// <summary>
        /// Order matters here: handlers are bound with "=" first, and AddClickEvent appends the
        /// auto-login cancel handler last.
        /// </summary>
        public void Start()
        {
            Singleton<SwitchStatusModel>.Instance.IsSwitchDataReceive = false;

            // Paired with the removals in OnDestroy.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.AndroidEscapeKeyDown, this.CancelAutoLogin);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.PCApplicationQuit, this.CancelAutoLogin);


            // Default label texts. The IsKuaiShou branch below overwrites the official-site label.
            BtnGuanWang.GetComponentInChildren<UILabel>().text = "官方\n网站";
            BtnEnterQQ.GetComponentInChildren<UILabel>().text = "加入\nQ群";
            if (ProductSetting.needAutoLoginWhenStart5SecondsDoNothing)
            {
                // Chooses the delay. cpsId 10 and cpsIds 1074 to 1085 (strict bounds) wait 0.1 s,
                // for example 1074 gives 0.1 s. Every other cpsId, such as 1086, waits
                // AutoLoginWaitSeconds (3 s).
                if (ProductSetting.cpsId == 10 || (ProductSetting.cpsId > 1073 && ProductSetting.cpsId < 1086))
                {
                    this.Invoke("AutoLogin", 0.1f);
                }
                else
                {
                    this.Invoke("AutoLogin", AutoLoginWaitSeconds);
                }
            }

            //不显示联系客服
            buttonKeFu.SetActive(false);
            //默认不显示
            versionKuaiShouLabel.gameObject.SetActive(false);

            //第三方调用Sdk后，显示联系客服-----------增加函数开始
            if (YStorageUserName.IsKuaiShou())
            {
                //显示version 
                versionKuaiShouLabel.gameObject.SetActive(true);

                //联系客服的panel的深度设置
                KeFuPanel.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
                // Both depth and sortingOrder take the current maximum, so the contact panel draws
                // above the panels already open.
                KeFuPanel.GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();


                //关闭联系客服界面
                KeFuPanel.SetActive(false);

                //显示联系客服界面的代码
                UIEventListener.Get(buttonKeFu).onClick = delegate (GameObject o)
                {
                    // Opens the contact panel, which was hidden just above.
                    KeFuPanel.SetActive(true);
                };

                //“联系客服”界面底下的关闭按钮的触发事件
                UIEventListener.Get(Global.FindChild(KeFuPanel.transform, "ButtonClose")).onClick = delegate (GameObject go)
                {
                    // The close button is looked up by the child name "ButtonClose" inside
                    // KeFuPanel.
                    KeFuPanel.SetActive(false);
                };


                //快手登出
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                // Calls notifyLogout on the current Android activity through Unity's
                // AndroidJavaClass bridge.
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("notifyLogout");

                //将官网替换成 账号中心
                BtnGuanWang.GetComponentInChildren<UILabel>().text = "账号\n中心";

            }
            //是第三方调用Sdk后，显示联系客服--------------增加函数结束

            ManagerRoot.Instance.whereAmI = WhereAmI.Login;
            // Version text comes from StrUtil and is written through TextAddFunc by SetVerText.
            this.SetVerText(StrUtil.GetVersionText());

            // An empty audit string makes SetAuditInfo substitute placeholder text that is almost
            // invisible.
            this.SetAuditInfo(Singleton<LoginModel>.Instance.GetAuditInfo());

            // Assigned with "=", then OnBtnClick is appended on the next lines. Each announcement
            // tap therefore opens announcement 1 and also advances the hidden tap sequence.
            UIEventListener.Get(this.BtnAnnouncement).onClick = this.OpenProbability;
            UIEventListener.Get(this.BtnAgreement).onClick = this.OpenAgreement;
            UIEventListener.Get(this.BtnZhuXiao).onClick = this.OnZhuXiaoClick;
            UIEventListener.Get(this.BtnAnnouncement).onClick += this.OnBtnClick;
            // Taps on the audit label feed the same sequence in OnBtnClick.
            UIEventListener.Get(this.TextAuditInfo.gameObject).onClick = this.OnBtnClick;

            // Shows announcement 1 once for each server version pair.
            this.CheckUpdateInfo();

            if (YStorageUserName.IsKuaiShou())
            {
                // For IsKuaiShou builds, this coroutine waits for the announcement panel to close.
                StartCoroutine(IsAutoLogin());

            }
            else
            {
                //显示官方网站按钮
                BtnGuanWang.SetActive(Define.isShowGWBtn == "1");
                // Same cpsId 212 rule as in DoShowBtn.
                if (ProductSetting.cpsId == 212)
                {
                    BtnEnterQQ.SetActive(Define.isShowGWBtn == "1");
                }

                //显示昵称登录
                BtnNickLogin.SetActive(Define.isNickLogin == "1");
                //显示联系客服按钮
                buttonKeFu.SetActive(Define.isKeFu == "1");
            }
            // The official-site button opens a URL chosen by cpsId in OpenGuanWangUrl.
            UIEventListener.Get(BtnGuanWang).onClick = this.OpenGuanWangUrl;
            UIEventListener.Get(BtnEnterQQ).onClick = this.OpenEnterQQUrl;

            //显示小icon
            UIEventListener.Get(Btn_XieyiBottom).onClick = this.OnXieYiClick;
            // The bottom and mid buttons share one handler, which decides between agreement and
            // privacy by comparing the sender.
            UIEventListener.Get(Btn_YinsiBottom).onClick = this.OnXieYiClick;

            UIEventListener.Get(Btn_XieyiMid).onClick = this.OnXieYiClick;
            UIEventListener.Get(Btn_YinsiMid).onClick = this.OnXieYiClick;

            //信阅读按钮  临时解决ValueChanged事件调用不回来的问题
            Toggle_YueDuBottom.value = YStorage.HasRead;
            // The toggle value is set before the onChange delegate is added, so loading the stored
            // state does not call OnValueToggleChangeBottom and does not cancel the automatic
            // login.
            EventDelegate.Add(Toggle_YueDuBottom.onChange, this.OnValueToggleChangeBottom);

            Toggle_YueDuMid.value = YStorage.HasRead;
            // Same ordering as the bottom toggle.
            EventDelegate.Add(Toggle_YueDuMid.onChange, this.OnValueToggleChangeMid);

            // This "=" replaces the handler that DoShowBtn-driven setup might hold. AddClickEvent
            // below appends the cancel handler after it.
            UIEventListener.Get(this.BtnNickLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;


            LoadingPanel.Init();
            // Closes the loading panel that was just initialised, so the login screen is visible.
            SOLMEREN.Common.View.LoadingPanel.OnClose(1);
            
            // Must run after every "=" binding above, otherwise those bindings would drop the
            // cancel handlers it appends.
            this.AddClickEvent();

            //埋点
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Panel_GameStart, "");

        }

        //过审1 阅读勾选按钮的回调事件
        private void OnValueToggleChangeBottom()
        {
            // Ticking the read box counts as user activity, so a pending automatic login is
            // cancelled before the choice is stored.
            CloseAutoLoginWhenUserClickBtns(null);
            // Storing the value in YStorage.HasRead lets UpdateCheck and the next Start read the
            // same state.
            YStorage.HasRead = Toggle_YueDuBottom.value;
        }

        private void OnValueToggleChangeMid()
        {
            // Same as the bottom toggle, storing into the shared YStorage.HasRead.
            CloseAutoLoginWhenUserClickBtns(null);
            YStorage.HasRead = Toggle_YueDuMid.value;
        }

        /// <summary>
        /// Copies the stored read state into both toggles, so the bottom and mid checkboxes always
        /// match.
        /// </summary>
        public void UpdateCheck()//过审1  修改阅读按钮的选中状态
        {
            Toggle_YueDuBottom.value = YStorage.HasRead;
            Toggle_YueDuMid.value = YStorage.HasRead;
        }
        /// <summary>
        /// Picks the URL from the cpsId reported by UNITY2SDK rather than from
        /// ProductSetting.cpsId. An IsKuaiShou build then overrides that choice.
        /// </summary>
        private void OpenGuanWangUrl(GameObject go)
        {
            string url_result = string.Empty;

            switch (SdkConnect.UNITY2SDK.instance.GetCpsID())
            {
                case 137:
                    // checkConfig rewrites this Define value according to IsMail, so cps 137 opens
                    // whichever address it last chose.
                    url_result = Define.GuanFangWangZhanUrl_137;
                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                    url_result = Define.GuanFangWangZhanUrl_2;
                    break;

                //CPS77  facebook
                case 77:
                    url_result = "https://www.facebook.com/example-game-page";
                    break;

                //海外定制1
                case 212:
                    url_result = "https://www.publisher.example/game/index/slug/game";
                    break;

                // Every cpsId from 702 to 764 opens the same page. For example, 705 and 764 both
                // land here.
                case 702:
                case 703:
                case 704:
                case 705:
                case 706:
                case 707:
                case 708:
                case 709:
                case 710:
                case 711:
                case 712:
                case 713:
                case 714:
                case 715:
                case 716:
                case 717:
                case 718:
                case 719:
                case 720:
                case 721:
                case 722:
                case 723:
                case 724:
                case 725:
                case 726:
                case 727:
                case 728:
                case 729:
                case 730:
                case 731:
                case 732:
                case 733:
                case 734:
                case 735:
                case 736:
                case 737:
                case 738:
                case 739:
                case 740:
                case 741:
                case 742:
                case 743:
                case 744:
                case 745:
                case 746:
                case 747:
                case 748:
                case 749:
                case 750:
                case 751:
                case 752:
                case 753:
                case 754:
                case 755:
                case 756:
                case 757:
                case 758:
                case 759:
                case 760:
                case 761:
                case 762:
                case 763:
                case 764:
                    url_result = "http://account.example/bind_phone";//实名认证
                    break;

                default:
                    // Any cpsId not listed above uses this default address.
                    url_result = "https://www.game.example/";

                    break;

            }




            // For IsKuaiShou builds, the switch result is discarded. ProductSetting.cpsId 8 gets
            // GuanFangWangZhanUrl_8 and every other cpsId gets GuanFangWangZhanUrl_2.
            if (YStorageUserName.IsKuaiShou())
            {
                url_result = Define.GuanFangWangZhanUrl_2;
                if (ProductSetting.cpsId == 8)
                {
                    url_result = Define.GuanFangWangZhanUrl_8;
                }
            }
            Application.OpenURL(url_result);
        }

        private void OnXieYiClick(GameObject go)
        {

            // Agreement buttons use announcement id 6, the same id as OpenAgreement. Privacy
            // buttons use id 8. Any other sender does nothing.
            if (go == Btn_XieyiBottom || go == Btn_XieyiMid)
            {
                Singleton<LoginController>.Instance.ShowAnnouncement(6);
            }
            else if (go == Btn_YinsiBottom || go == Btn_YinsiMid)
            {

                Singleton<LoginController>.Instance.ShowAnnouncement(8);
            }
        }
        private void OpenEnterQQUrl(GameObject go)
        {
            // The QQ-group link is a fixed string, with no cpsId branch.
            string url_result = "https://shang.qq.com/wpa/qunwpa?idkey=YOUR_QQ_GROUP_IDKEY&tdsourcetag=s_pcqq_aiomsg";
            Application.OpenURL(url_result);
        }

        /// <summary>
        /// Hidden tap sequence: tap BtnAnnouncement three times, tap TextAuditInfo once, then tap
        /// BtnAnnouncement again to open IPPanel.
        /// </summary>
        private void OnBtnClick(GameObject go)
        {

            if (go == this.BtnAnnouncement)
            {
                // Trace: announcement taps move the counter 0→1→2→3. Further announcement taps
                // keep it at 3.
                if (this.F1ClickTimes < 3)
                {
                    ++this.F1ClickTimes;
                }
                else if (this.F1ClickTimes == 3)
                {
                    this.F1ClickTimes = 3;

                }
                else if (this.F1ClickTimes == 4)
                {
                    SOLMEREN.Common.View.IPPanel.Show();
                    this.F1ClickTimes = 0;
                }
                else
                {
                    this.F1ClickTimes = 0;
                }
            }

            if (go == this.TextAuditInfo.gameObject)
            {
                // An audit-label tap advances the counter only from exactly 3. At any other count
                // it restarts the sequence, for example 2→0.
                if (this.F1ClickTimes == 3)
                {
                    this.F1ClickTimes = 4;
                }
                else
                {
                    this.F1ClickTimes = 0;
                }
            }
        }


        public override void OnPause()
        {
            base.OnPause();
            // Hides the effect while another panel covers this one.
            this.TeXiao.SetActive(false);
        }


        public override void OnResume()
        {
            base.OnResume();
            // Shows the effect again after the covering panel closes.
            this.TeXiao.SetActive(true);
        }

        public override void OnExit()
        {
            // Closing is delegated to LoginController instead of being handled here.
            Singleton<LoginController>.Instance.CancelFastLoginPanel();
        }

        #region 137推出来的青龙白虎方法
        /// <summary>
        /// WaitUntil checks the condition once per frame, so the coroutine resumes on the first
        /// frame after LoginController's announcementPanel becomes null.
        /// </summary>
        public IEnumerator IsAutoLogin()
        {
            //等待公告界面的出现与消失
            yield return new WaitUntil(() =>
            {
                return null == Singleton<LoginController>.Instance.announcementPanel;
            });

            // Combines isShowQQWeiXin, which SetLoginMode sets, with a stored SDKUserName that is
            // neither null nor empty.
            bool IsAutoLogin = true && isShowQQWeiXin
                && YStorageUserName.GetString("SDKUserName") != null
                && (YStorageUserName.GetString("SDKUserName") != string.Empty);
        }
        #endregion

        private void ShowXieYI()
        {
            ShowXieYI(midLast);
        }

        /// <summary>
        /// Records the requested placement even when agreements are switched off, so a later
        /// parameterless call reapplies it.
        /// </summary>
        private void ShowXieYI(bool mid)
        {
            midLast = mid;
            // When CfgModel disables agreements, both rows are hidden whatever mid says. Otherwise
            // exactly one of the mid and bottom rows is shown.
            if (Singleton<CfgModel>.Instance.IsShowXieYi)
            {
                XieYiMidObj.SetActive(mid);
                XieYiBottomObj.SetActive(!mid);
            }
            else
            {
                XieYiMidObj.SetActive(false);
                XieYiBottomObj.SetActive(false);
            }
        }



        //快手自动登录，当为QQ微信登陆的时候
        private void QQWeiXinAutoLogin()
        {
            // Chooses the login by the stored login type: "weixin" or "qq". Any other value,
            // including null, matches no case and does nothing. The calls pass null as the sender.
            switch (YStorageUserName.GetString("137UserLoginType"))
            {
                case "weixin":
                    Singleton<LoginController>.Instance.DoTencentWXLogin(null);
                    break;
                case "qq":
                    Singleton<LoginController>.Instance.DoTencentQQLogin(null);
                    break;
            }

        }

        public void SetLoginMode(LoginModelType loginMode, bool canShowAccountInfo)
        {
            #region  快手
            if (YStorageUserName.IsKuaiShou())
            {

                // Reads the login type from the current Android activity. A value of 3 sets
                // isShowQQWeiXin, which IsAutoLogin reads later.
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

                isShowQQWeiXin = (jo.Call<int>("getLoginType") == 3);
                YLog.Error("  get login type " + jo.Call<int>("getLoginType"));

                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                // A null version string makes the label show "0". Otherwise the text is parsed
                // with Int32.Parse, which throws if the trimmed text is not an integer.
                if (jo.Call<string>("kuaishouVersion") != null)
                {
                    versionKuaiShouLabel.text = jo.Call<string>("kuaishouVersion");
                    Singleton<LoginController>.Instance.versionKuaiShou = Int32.Parse(versionKuaiShouLabel.text.Trim());

                }
                else
                {
                    versionKuaiShouLabel.text = "0";
                    YLog.Error(" currentActivity.Call<string> " + jo.Call<string>("kuaishouVersion"));
                }

            }
            #endregion

            // Each case sets a full set of button states and binds onClick with "=". This replaces
            // earlier handlers, including the cancel handlers that AddClickEvent appended. The
            // default case changes nothing.
            switch (loginMode)
            {
                case LoginModelType.OnlyGuest:
                    BtnLogin.SetActive(true);
                    AccountCurrent.SetActive(false);
                    BtnSDKLogin.SetActive(false);
                    TencentLogin.SetActive(false);
                    BtnNickLogin.SetActive(false);
                    BtnFastLogin.SetActive(false);
                    BtnRegister.SetActive(false);
                    BtnNickLogin2.SetActive(false);

                    // true places the agreement row in the middle, false at the bottom.
                    ShowXieYI(true);
                    UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoGuestLogin;
                    break;
                case LoginModelType.OnlyAccount:
                    // BtnLogin and AccountCurrent appear only when canShowAccountInfo is set.
                    // BtnLogin then logs in with the default nickname.
                    BtnLogin.SetActive(canShowAccountInfo);
                    AccountCurrent.SetActive(canShowAccountInfo);
                    BtnSDKLogin.SetActive(false);
                    TencentLogin.SetActive(false);
                    BtnNickLogin.SetActive(true);
                    BtnFastLogin.SetActive(false);
                    BtnRegister.SetActive(true);
                    BtnNickLogin2.SetActive(true);

                    ShowXieYI(false);
                    UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoDefaultNickLogin;
                    UIEventListener.Get(AccountCurrent).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    UIEventListener.Get(BtnNickLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    UIEventListener.Get(BtnNickLogin2).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;

                    UIEventListener.Get(this.BtnRegister).onClick = Singleton<LoginController>.Instance.DoOpenRegisterPanel;
                    break;
                case LoginModelType.OnlyThird:
                    BtnLogin.SetActive(true);
                    AccountCurrent.SetActive(false);
                    BtnSDKLogin.SetActive(false);
                    TencentLogin.SetActive(false);
                    BtnNickLogin.SetActive(false);
                    BtnFastLogin.SetActive(false);
                    BtnRegister.SetActive(false);
                    BtnNickLogin2.SetActive(false);

                    ShowXieYI(true);
                    UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoThirdLogin;
                    break;
                case LoginModelType.Guest_Account:
                    BtnLogin.SetActive(true);
                    AccountCurrent.SetActive(canShowAccountInfo);
                    BtnSDKLogin.SetActive(false);
                    TencentLogin.SetActive(false);
                    BtnNickLogin.SetActive(true);
                    BtnFastLogin.SetActive(false);
                    BtnRegister.SetActive(false);
                    BtnNickLogin2.SetActive(false);

                    ShowXieYI(true);
                    // With saved account info, BtnLogin logs in with the default nickname. Without
                    // it, BtnLogin falls back to a guest login.
                    if (canShowAccountInfo)
                    {
                        UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoDefaultNickLogin;
                    }
                    else
                    {
                        UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoGuestLogin;
                    }
                    UIEventListener.Get(AccountCurrent).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    UIEventListener.Get(BtnNickLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    break;
                case LoginModelType.FastOrAccount:

                    BtnSDKLogin.SetActive(false);
                    TencentLogin.SetActive(false);
                    BtnNickLogin.SetActive(true);
                    BtnFastLogin.SetActive(false);
                    BtnLogin.SetActive(true);
                    BtnRegister.SetActive(false); //不显示注册按钮
                    BtnNickLogin2.SetActive(false);
                    AccountCurrent.SetActive(canShowAccountInfo);

                    ShowXieYI(true);
                    // Default binding, replaced below when there is no account info to show.
                    UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoDefaultNickLogin;
                    if (!canShowAccountInfo)
                    {
                        // 实名认证
                        if (Define.mIsShiMing == 1)
                        {
                            // With no saved account info and mIsShiMing equal to 1, BtnLogin opens
                            // the register panel. With any other value, it makes a guest login.
                            UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoOpenRegisterPanel;
                        }
                        else
                        {
                            UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoGuestLogin;
                        }
                    }

                    UIEventListener.Get(AccountCurrent).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    UIEventListener.Get(BtnNickLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    break;
                //只微信登陆
                case LoginModelType.WX:
                    {

                        // isWXLogin is true only when Define.isShowBtnAccount_WXLogin is "1".
                        // BtnLogin and the WX button are then shown exclusively of each other.
                        bool isWXLogin = false;
                        if ("1" == Define.isShowBtnAccount_WXLogin)
                        {
                            isWXLogin = true;
                        }
                        BtnLogin.SetActive(!isWXLogin);
                        AccountCurrent.SetActive(false);
                        BtnSDKLogin.SetActive(false);
                        TencentLogin.SetActive(false);
                        // Only the WX cases here and ProcBtnAccount_WXLogin change the two WX
                        // buttons. The other cases leave them as they were.
                        BtnAccount_WXWeiXinLogin.SetActive(isWXLogin);
                        BtnAccount_WXZhangHaoLogin.SetActive(false);

                        ShowXieYI(true);
                        BtnNickLogin.SetActive(true);
                        BtnFastLogin.SetActive(false);
                        BtnRegister.SetActive(false);
                        BtnNickLogin2.SetActive(false);
                        UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                        UIEventListener.Get(BtnNickLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                        UIEventListener.Get(BtnAccount_WXWeiXinLogin).onClick = Singleton<LoginController>.Instance.DoTencentWXLogin;
                    }
                    break;
                case LoginModelType.Guest_Third:  //游客和第三方同时登陆
                    BtnLogin.SetActive(true);
                    AccountCurrent.SetActive(false);
                    BtnSDKLogin.SetActive(false);
                    TencentLogin.SetActive(false);
                    BtnNickLogin.SetActive(false);
                    BtnFastLogin.SetActive(true);
                    BtnRegister.SetActive(false);
                    BtnNickLogin2.SetActive(false);

                    ShowXieYI(false);
                    // In this mode BtnLogin starts the third-party login, and BtnFastLogin is the
                    // guest entry.
                    UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoThirdLogin;
                    UIEventListener.Get(BtnFastLogin).onClick = Singleton<LoginController>.Instance.DoGuestLogin;

                    //VIVO第三方登录
                    if (ProductSetting.cpsId == 695)
                    {
                        BtnLogin.SetActive(false);
                        BtnFastLogin.SetActive(false);
                        VivoWidget.SetActive(true);


                        UIEventListener.Get(this.VivoLoginBtn).onClick = Singleton<LoginController>.Instance.DoThirdLogin;
                        UIEventListener.Get(this.VivoGuestBtn).onClick = Singleton<LoginController>.Instance.DoGuestLogin;
                        UIEventListener.Get(this.VivoGuestThirdLogin).onClick = Singleton<LoginController>.Instance.DoThirdGuestLogin;
                    }
                    break;
                case LoginModelType.Guest_WX://游客和微信同时登陆
                    bool isWXLogin1 = false;
                    // Same "1" check as the WX case. Here both BtnLogin and BtnFastLogin make a
                    // guest login.
                    if ("1" == Define.isShowBtnAccount_WXLogin)
                    {
                        isWXLogin1 = true;
                    }
                    BtnLogin.SetActive(!isWXLogin1);
                    AccountCurrent.SetActive(false);
                    BtnSDKLogin.SetActive(false);
                    TencentLogin.SetActive(false);
                    BtnAccount_WXWeiXinLogin.SetActive(isWXLogin1);
                    BtnAccount_WXZhangHaoLogin.SetActive(false);

                    ShowXieYI(false);
                    BtnNickLogin.SetActive(true);
                    BtnFastLogin.SetActive(true);
                    BtnRegister.SetActive(false);
                    BtnNickLogin2.SetActive(false);

                    UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoGuestLogin;
                    UIEventListener.Get(BtnFastLogin).onClick = Singleton<LoginController>.Instance.DoGuestLogin;
                    UIEventListener.Get(BtnNickLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    UIEventListener.Get(BtnAccount_WXWeiXinLogin).onClick = Singleton<LoginController>.Instance.DoTencentWXLogin;
                    break;
                case LoginModelType.Account_WX://微信和帐号登陆
                    bool isWXLogin2 = false;
                    // When the flag is "1", both WX buttons appear in place of BtnLogin, and the
                    // account button opens the login panel.
                    if ("1" == Define.isShowBtnAccount_WXLogin)
                    {
                        isWXLogin2 = true;
                    }
                    BtnLogin.SetActive(!isWXLogin2);
                    AccountCurrent.SetActive(false);
                    BtnSDKLogin.SetActive(false);
                    TencentLogin.SetActive(false);
                    BtnAccount_WXWeiXinLogin.SetActive(isWXLogin2);
                    BtnAccount_WXZhangHaoLogin.SetActive(isWXLogin2);

                    ShowXieYI(false);
                    BtnNickLogin.SetActive(true);
                    BtnFastLogin.SetActive(false);
                    BtnRegister.SetActive(false);
                    BtnNickLogin2.SetActive(false);

                    UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    UIEventListener.Get(BtnAccount_WXZhangHaoLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    UIEventListener.Get(BtnNickLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    UIEventListener.Get(BtnAccount_WXWeiXinLogin).onClick = Singleton<LoginController>.Instance.DoTencentWXLogin;
                    break;
                case LoginModelType.Account_Third:
                    BtnLogin.SetActive(true);
                    AccountCurrent.SetActive(false);
                    BtnSDKLogin.SetActive(false);
                    TencentLogin.SetActive(false);
                    BtnNickLogin.SetActive(true);
                    BtnFastLogin.SetActive(false);
                    BtnRegister.SetActive(false);
                    BtnNickLogin2.SetActive(false);

                    ShowXieYI(true);

                    UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoThirdLogin;
                    UIEventListener.Get(BtnNickLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    break;
                case LoginModelType.Guest_Account_Third:
                    BtnLogin.SetActive(true);
                    AccountCurrent.SetActive(canShowAccountInfo);
                    // BtnSDKLogin is shown only in this mode, where it carries the third-party
                    // login while BtnLogin handles guest or default-nickname login.
                    BtnSDKLogin.SetActive(true);
                    TencentLogin.SetActive(false);
                    BtnNickLogin.SetActive(true);
                    BtnFastLogin.SetActive(false);
                    BtnRegister.SetActive(false);
                    BtnNickLogin2.SetActive(false);

                    ShowXieYI(false);
                    if (canShowAccountInfo)
                    {
                        UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoDefaultNickLogin;
                    }
                    else
                    {
                        UIEventListener.Get(BtnLogin).onClick = Singleton<LoginController>.Instance.DoGuestLogin;
                    }
                    UIEventListener.Get(BtnSDKLogin).onClick = Singleton<LoginController>.Instance.DoThirdLogin;
                    UIEventListener.Get(BtnNickLogin).onClick = Singleton<LoginController>.Instance.DoOpenLoginPanel;
                    break;
                case LoginModelType.Tencent:
                    BtnLogin.SetActive(false);
                    AccountCurrent.SetActive(false);
                    BtnSDKLogin.SetActive(false);
                    TencentLogin.SetActive(true); //腾讯qq微信登陆
                    // cpsId 3 drops the guest button and asks the UIGrid to reposition, so the QQ
                    // and WX buttons close the gap.
                    if ((ProductSetting.cpsId == 3))
                    {
                        TencentBtnGuest.SetActive(false);
                        TencentLogin.GetComponent<UIGrid>().repositionNow = true;
                    }
                    BtnNickLogin.SetActive(false);
                    BtnFastLogin.SetActive(false);
                    BtnRegister.SetActive(false);
                    BtnNickLogin2.SetActive(false);

                    ShowXieYI(false);

                    UIEventListener.Get(TencentBtnGuest).onClick = Singleton<LoginController>.Instance.DoTencentGuestLogin;
                    UIEventListener.Get(TencentBtnWX).onClick = Singleton<LoginController>.Instance.DoTencentWXLogin;
                    UIEventListener.Get(TencentBtnQQ).onClick = Singleton<LoginController>.Instance.DoTencentQQLogin;
                    break;
                default:
                    break;
            }
        }

        private IEnumerator AutoSDKLogin()
        {
            // The collider is off for the one-second wait, so taps cannot start a second login. It
            // is switched back on after DoThirdLogin returns.
            BtnLogin.GetComponent<BoxCollider>().enabled = false;
            yield return new WaitForSeconds(1F);
            Singleton<LoginController>.Instance.DoThirdLogin(BtnLogin);
            BtnLogin.GetComponent<BoxCollider>().enabled = true;
        }

        public void SetAuditInfo(string Param)
        {
            // Only an empty string triggers the placeholder. Null is not equal to string.Empty and
            // is passed straight to SetText.
            if (Param == string.Empty)
            {

                Param = "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活"
               + "\n抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活";
                // An alpha of 0.005 keeps the placeholder practically invisible while the label
                // stays in place as a tap target for the hidden sequence.
                TextAuditInfo.alpha = 0.005f;//设置为几乎透明，否则模板文字会显示
            }
            TextAddFunc.SetText(TextAuditInfo, Param);
        }

        public void SetVerText(string Param)
        {
            TextAddFunc.SetText(VerText, Param);
        }

        public void SetAccount(string Param)
        {
            // Null or empty values keep the previously shown account name.
            if (!string.IsNullOrEmpty(Param))
            {
                TextAddFunc.SetText(Account, Param);
            }
        }

        public void CheckUpdateInfo()
        {
            short ver = CalcUtil.GetServerVersion();
            short littleVer = CalcUtil.GetServerVersionLittle();
            // The key joins both version parts. For example, ver 3 and littleVer 12 give
            // "VerGongGao3.12". The first launch on that pair stores the key and shows
            // announcement 1, and later launches with the same pair skip it.
            if (!YStorage.HasKey("VerGongGao" + ver + "." + littleVer))
            {
                YStorage.SetString("VerGongGao" + ver + "." + littleVer, "已显示");
                Singleton<LoginController>.Instance.ShowAnnouncement(1);
            }
        }

        //公告按钮回调函数
        public void OpenProbability(GameObject go)
        {
            // Shows the same announcement id 1 that CheckUpdateInfo shows for a new version.
            Singleton<LoginController>.Instance.ShowAnnouncement(1);
        }


        //注销按钮回调函数
        public void OnZhuXiaoClick(GameObject go)
        {
            // The false argument is passed straight to ManagerRoot.ZhuXiao.
            ManagerRoot.Instance.ZhuXiao(false);
        }


        //用户协议按钮回调函数
        public void OpenAgreement(GameObject go)
        {
            // Same id 6 that OnXieYiClick uses for the agreement buttons.
            Singleton<LoginController>.Instance.ShowAnnouncement(6);
        }


        void Update()
        {
        }


        //只有快收用这个检测配置
        public void checkConfig()
        {

            // Rebuilds button visibility from the Define values that httpConfigCallback just
            // stored. Only the exact string "1" shows a button.
            if (Define.isNickLogin == "1")
            {
                BtnNickLogin.SetActive(true);
            }
            else
            {

                BtnNickLogin.SetActive(false);
            }

            if (Define.isKeFu == "1")
            {
                buttonKeFu.SetActive(true);
            }
            else
            {
                buttonKeFu.SetActive(false);
            }

            //显示官方网站按钮
            BtnGuanWang.SetActive(Define.IsOpenZhangHu == "1");

            // IsMail equal to "1" also sets BindingPhoneController.isYouXiang.
            Singleton<BindingPhoneController>.Instance.isYouXiang = (Define.IsMail == "1");
            // Also chooses the cps 137 address that OpenGuanWangUrl opens, based on the same
            // IsMail value.
            Define.GuanFangWangZhanUrl_137 = (Define.IsMail == "1") ? "http://email.support.example" : "http://sms.support.example";

            // Enables the parent grid again so its layout can account for the buttons toggled
            // above.
            this.BtnGuanWang.transform.parent.GetComponent<UIGrid>().enabled = true;
        }


        private void getHttpConfig(string umengChannelId = "0")
        {
            string phoneModel = SdkOthers.getPhoneModel();
            string strVersionCode = versionKuaiShouLabel.text;
            string platform = SdkOthers.getPlatform();
            short ver = CalcUtil.GetServerVersion();
            short littleVer = CalcUtil.GetServerVersionLittle();
            // The request carries only umengChannelId as the subcps parameter. With the default
            // argument it sends "0".
            string url = string.Format("https://u3dapp.game.example/gate/djsconfig?subcps={0}",
                    umengChannelId);
            YLog.Log("config=" + url);
            // Runs as a coroutine on this panel, and the response text is passed to
            // httpConfigCallback.
            StartCoroutine(NetUtil.HttpGet(url, httpConfigCallback));
        }

        private void httpConfigCallback(string text)
        {
            try
            {
                JsonData data = JsonMapper.ToObject(text);
                // Only Res equal to 1 is accepted. Any other value shows the failure MessageBox
                // and leaves the Define flags unchanged.
                if ((int)data["Res"] == 1)
                {
                    // Each flag is stored as the string form of its JSON value, which checkConfig
                    // then compares with "1".
                    Define.isNickLogin = data["Data"]["IsNickLogin"].ToString();
                    Define.isKeFu = data["Data"]["IsDisplayKefu"].ToString();
                    Define.IsOpenZhangHu = data["Data"]["IsOpenZhangHu"].ToString();
                    Define.IsMail = data["Data"]["IsMail"].ToString();

                    // Applies the new flags to the buttons straight away.
                    checkConfig();
                }
                else
                {
                    SOLMEREN.Common.View.MessageBox.Show(
                    String.Empty, "获取捕鱼快手配置数据失败", String.Empty, SOLMEREN.Common.View.MessageBox.ButtonType.Confirm_Close, SOLMEREN.Common.View.MessageBox.TitleType.Normal, SOLMEREN.Common.View.MessageBox.Skin.Normal, -1, String.Empty, null, null, String.Empty, null, null, "重新拉取", null, null
                    );

                }
            }
            catch (Exception e)
            {
                // Malformed JSON, a missing key or a Res value that is not an int throws here. The
                // error is logged and the same failure box is shown as for a rejected response.
                YLog.Error(" e " + e);
                SOLMEREN.Common.View.MessageBox.Show(
                String.Empty, "获取捕鱼快手配置数据失败", String.Empty, SOLMEREN.Common.View.MessageBox.ButtonType.Confirm_Close, SOLMEREN.Common.View.MessageBox.TitleType.Normal, SOLMEREN.Common.View.MessageBox.Skin.Normal, -1, String.Empty, null, null, String.Empty, null, null, "重新拉取", null, null
                );
            }
        }
    }
}
