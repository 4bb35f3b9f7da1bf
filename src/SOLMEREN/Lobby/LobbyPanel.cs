/*
 * Runs the lobby screen. Start binds buttons to LobbyController and to this panel's own handlers,
 * re-checks task data, shows any queued windows, and then closes the loading panel. The boss and
 * dragon entry buttons pass through the same gates in order: a channel redirect, a CurMultiple
 * threshold that offers a gift box, and a global one-download-at-a-time guard. Only after those
 * does the button's "Loading" Downloader start, and its callback asks GamePuTongController to
 * select a game server. HideWiget and ShowWiget slide the edge buttons out and back in by playing
 * their tweens in reverse and forward.
 */
using SOLMEREN.UserInfo;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using SOLMEREN.Common.Model;

namespace SOLMEREN.Lobby
{
    public class LobbyPanel : BasePanel
    {
        public GameObject SmallGame;        //免费游戏房间BTN
        public GameObject Mall;             //商城入口按钮
        public GameObject ShouLing;         //试玩射手兽灵
        public GameObject Julong;           //试玩深海巨龙
        public GameObject SelfInfo;         //个人信息
        public GameObject StartGame;        //游戏大厅开始加倍按钮
        public GameObject SHXBQiPao;        //射手兽灵气泡提示
        public GameObject SHXBXinWanFa;     //射手兽灵新玩法气泡提示

        public GameObject Bg;            //背景  
        public FunctionMenu functionMenu;

        public TweenPosition StartGameTween;    //开始按钮动画

        /// <summary>
        /// Entries named "Left" or "Right" are treated specially: they are deactivated after hiding
        /// and reactivated before showing.
        /// </summary>
        public UITweener[] HideAndShow;         //左右上下贴边的按钮列表
        public GameObject FullScreenCollider;
        /// <summary>
        /// Set to false by HideWiget and to true by ShowWiget, so it records which of the two ran
        /// last.
        /// </summary>
        bool WigetState = true;
        /// <summary>
        /// Keeps the panel fully visible but stops it taking raycasts, so a panel opened above it
        /// gets the input. If there is no CanvasGroup, nothing changes.
        /// </summary>
        public override void OnPause()
        {
            if (GetComponent<CanvasGroup>())
            {
                GetComponent<CanvasGroup>().alpha = 1;
                GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
        }

        /// <summary>
        /// The payload is cast straight to int, so anything other than a boxed int throws. Only
        /// state 0 has a visible effect here, which is hiding the bubble.
        /// </summary>
        private void ReceiveSHXBQiPaoTiShiShowState(object _data)
        {
            int state = (int)_data;

            if (1 == state && Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.SmallGame))
            {
            }
            else if (0 == state)
            {
                SHXBQiPao.SetActive(false);
            }
        }


        public void Start()
        {
            // Recorded before anything else, so code that runs later in this method already sees
            // the lobby as the current location.
            ManagerRoot.Instance.whereAmI = WhereAmI.Lobby;

            // A background click calls the same LobbyController.Init that OnExit calls with null.
            UIEventListener.Get(Bg).onClick = Singleton<LobbyController>.Instance.Init;
            UIEventListener.Get(StartGame).onClick = Singleton<LobbyController>.Instance.OnStartGame;
            UIEventListener.Get(SelfInfo).onClick = Singleton<LobbyController>.Instance.OnSelfInfo;
            UIEventListener.Get(ShouLing).onClick = OnClickBtn_Boss;                                           //首领入口
            UIEventListener.Get(Julong).onClick = OnClickBtn_JuLong;

            Singleton<TaskController>.Instance.checkTaskDataChange();

            // Queued windows are shown only when the dictionary holds at least one entry.
            if (Singleton<QueueWindows>.Instance.dicWindows.Count > 0)
            {
                Singleton<QueueWindows>.Instance.ShowQueueWindows();
            }

            // The loading panel closes last, after the bindings and queued windows are in place.
            LoadingPanel.OnClose();
        }

        private IEnumerator sendZennetiaFCM()
        {
            UnityWebRequest req;
            req = new UnityWebRequest("https://www.fcm-service.example/service/fcm", "POST");
            var postBytes = System.Text.Encoding.Default.GetBytes("ajax=1&card_id=" + FCMUtils.getIdNo() + "&card_name=" + WWW.EscapeURL(FCMUtils.getName()));
            req.uploadHandler = new UploadHandlerRaw(postBytes);
            req.downloadHandler = new DownloadHandlerBuffer();
            req.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded; charset=UTF-8");
            req.SetRequestHeader("Accept", "text/plain, */*; q=0.01");
            req.SetRequestHeader("X-Requested-With", "XMLHttpRequest");
            req.SetRequestHeader("Accept-Language", "zh-CN");
            req.SetRequestHeader("Accept-Encoding", "gzip, deflate");
            req.SetRequestHeader("Cookie", GetCookieString("https://www.fcm-service.example") + ";__DYSDKFEIHUO = 1");
            yield return req.Send();

            if (req.responseCode == 200)
            {
            }
        }

        public string GetCookieString(string url)
        {
            uint cookieDataSize = 40960;
            StringBuilder cookieData = new StringBuilder((int)cookieDataSize);
            return cookieData.ToString();
        }

        /// <summary>
        /// The checks run in a fixed order and each returns early. Channel 1087 goes to OnJingdian,
        /// a low multiple gets the gift prompt, and a running download gets a toast. Only past all
        /// three does the download start.
        /// </summary>
        void OnClickBtn_Boss(GameObject go)
        {
            if (ProductSetting.cpsId == 1087)
            {
                Singleton<LobbyController>.Instance.OnJingdian(null);
                return;
            }
            // For example, with CurMultiple at 200 a burying point is logged and a box shows error
            // 17002015 formatted with "300". Its confirm button calls ShowZhiSheng300.
            if (Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple < 300)
            {
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_ShowBox, "1");
                MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(17002015, "300"), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ShowZhiSheng300, null);
                return;
            }
            // isDownloading is static, so a download started from any entry blocks every other
            // entry until it ends.
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // The Downloader is looked up under the clicked button's child named "Loading" and is
            // handed ShouLingCallBack.
            Global.FindChild<Downloader>(go.transform, "Loading").StartDownloader(ShouLingCallBack);
        }

        public void ShowZhiSheng300(GameObject obj)
        {
            Singleton<ZhiShengLiBaoCtrl>.Instance.ShowZhiShengLiBaoById(382);
        }

        public void ShowZhiSheng3000(GameObject obj)
        {
            Singleton<ZhiShengLiBaoCtrl>.Instance.ShowZhiShengLiBaoById(393);
        }

        void ShouLingCallBack()
        {
            // The boss game is selected with true as the second argument, while ShenMiCallBack
            // passes false.
            Singleton<GamePuTongController>.Instance.SendSelectGameSvr((int)AppId.JAVA_SHOULING, true);
        }
        /// <summary>
        /// Uses the same gate sequence as OnClickBtn_Boss, including the 300 threshold and the
        /// ShowZhiSheng300 prompt, but finishes with ShenMiCallBack.
        /// </summary>
        public void OnClickBtn_JuLong(GameObject go)
        {
            if (ProductSetting.cpsId == 1087)
            {
                Singleton<LobbyController>.Instance.OnJingdian(null);
                return;
            }
            if (Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple < 300)
            {
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_ShowBox, "1");
                MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(17002015, "300"), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ShowZhiSheng300, null);
                return;
            }
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            Global.FindChild<Downloader>(go.transform, "Loading").StartDownloader(ShenMiCallBack);
        }
        void ShenMiCallBack()
        {
            Singleton<GamePuTongController>.Instance.SendSelectGameSvr((int)AppId.JAVA_SHENMI, false);
        }
        /// <summary>
        /// Applies only the download guard, with no channel or multiple check, and always uses the
        /// Julong button's own "Loading" child.
        /// </summary>
        public void OpenJuLong()
        {
            if (Downloader.isDownloading)
            {
                MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
                return;
            }
            Global.FindChild<Downloader>(Julong.transform, "Loading").StartDownloader(ShenMiCallBack);
        }

        private void OnDestroy()
        {
            // Detaches this panel's handler from the SHXBQiPaoTiShiShowState event in
            // MessageCenter.
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.SHXBQiPaoTiShiShowState, ReceiveSHXBQiPaoTiShiShowState);
        }

        void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this, false);
        }

        /// <summary>
        /// Resets the controller through Init(null) and then calls CancelPanel.
        /// </summary>
        public override void OnExit()
        {
            Singleton<LobbyController>.Instance.Init(null);
            Singleton<LobbyController>.Instance.CancelPanel();
        }

        /// <summary>
        /// Forces the Mall layout whatever the switch says; this matches the off branch of SetUI.
        /// </summary>
        public void ChangeSmallGameImage()
        {
            SmallGame.SetActive(false);
            Mall.SetActive(true);
        }

        public void SetFullScreenCollider(bool bActive)
        {
            FullScreenCollider.SetActive(bActive);
        }

        /// <summary>
        /// Exactly one of SmallGame and Mall ends up active, chosen by the SmallGame switch. Both
        /// game entries are always shown, and the share button is hidden.
        /// </summary>
        public void SetUI()
        {
            if (Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.SmallGame))
            {
                SmallGame.SetActive(true);
                Mall.SetActive(false);
            }
            else
            {
                SmallGame.SetActive(false);
                Mall.SetActive(true);
            }

            ShouLing.SetActive(true);

            Julong.SetActive(true);

            functionMenu.SetCanShowBtn(functionMenu.Share, false);
        }

        public void ShowLoginSHXBXinWanFa()
        {
            // The flag is stored under a fixed key, so it applies to the device as a whole rather
            // than to one account.
            PlayerPrefs.SetInt("ShowLoginSHXBXinWanFa", 1);
            SHXBXinWanFa.SetActive(false);
            // Deactivating and then reactivating makes the bubble go through enable again even if
            // it was already showing.
            SHXBXinWanFa.SetActive(true);
        }

        public void ShowExitRoundSHXBXinWanFa()
        {
            // The key includes the user Id, so the flag is kept per account. For example, Id 42
            // gives "ShowExitRoundNewPaTaXinWanFaWithID42".
            PlayerPrefs.SetInt("ShowExitRoundNewPaTaXinWanFaWithID" + Singleton<UserInfoModel>.Instance.Id, 1);
            SHXBXinWanFa.SetActive(false);
            SHXBXinWanFa.SetActive(true);
        }
        /// <summary>
        /// Null entries are skipped. Every tween plays in reverse, but only "Left" and "Right" get
        /// OnTweenComplete, so only those are deactivated at the end. The rest stay active at their
        /// start position.
        /// </summary>
        public void HideWiget()
        {
            SHXBXinWanFa.SetActive(false);
            WigetState = false;
            for (int i = 0; i < HideAndShow.Length; i++)
            {
                if (HideAndShow[i] != null)
                {
                    if(HideAndShow[i].name == "Left" || HideAndShow[i].name == "Right")
                    {
                        HideAndShow[i].SetOnFinished(new EventDelegate.Callback(OnTweenComplete));
                    }

                    HideAndShow[i].PlayReverse();
                }
            }
        }
        void OnFinished(UITweener tween)
        {

        }
        // 一个Delegate事件，name为OnTweenComplete的，不能传参数，
        //签名为：
        //delegate void Callback();
        // You can also use EventDelegate.Callback.(使用自带的定义EventDelegate.Callback)
        void OnTweenComplete()
        {
            // UITweener.current is the tweener whose finish is being reported, so this disables
            // the object of whichever edge tween just ended.
            UITweener.current.gameObject.SetActive(false);
        }
        /// <summary>
        /// Left and Right are reactivated and their onFinished lists cleared before playing
        /// forward. Without the clear, the hide callback would deactivate them once the show tween
        /// finished.
        /// </summary>
        public void ShowWiget()
        {
            WigetState = true;
            for (int i = 0; i < HideAndShow.Length; i++)
            {
                if (HideAndShow[i] != null && (HideAndShow[i].name == "Left" || HideAndShow[i].name == "Right"))
                {
                    HideAndShow[i].gameObject.SetActive(true);

                    HideAndShow[i].onFinished.Clear();

                }
                if (HideAndShow[i] != null)
                {
                    HideAndShow[i].PlayForward();
                }
            }
            Debug.Log("show");
        }

        public void HideStartGame()
        {
            // Reversing slides the start button back to its tween start, and ShowStartGame plays
            // it forward again.
            StartGameTween.PlayReverse();
        }

        public void ShowStartGame()
        {
            StartGameTween.PlayForward();
        }
    }
}
