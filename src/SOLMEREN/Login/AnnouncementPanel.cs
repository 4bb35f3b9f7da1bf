/*
 * Shows a tabbed announcement window in which each of eight tab buttons lights its own "current"
 * marker and, for most tabs, loads notice text over HTTP into the Content label. SetUI drives both
 * steps: SetBtnStatus updates the markers and the scroll position, then GetContext builds the
 * request URL. GetContext waits in one-second steps until the network gateway flag is set, and the
 * HTTP callback writes the reply into Content. Tab handlers first put a configured placeholder
 * message into Content so the previous tab's text is not shown while the request is pending.
 * Closing goes through UIManager, and the exit hook notifies LoginController.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.Login
{
    public class AnnouncementPanel : BasePanel
    {
        public GameObject ButtonClose;
        public UILabel Content;
        public GameObject Btn1;
        public GameObject Btn2;
        public GameObject Btn3;
        public GameObject Btn4;
        public GameObject Btn5;
        public GameObject Btn6;
        public GameObject Btn7;
        public GameObject Btn8;

        int reTryTimes = 0;

        /// <summary>
        /// Each of the eight tab buttons gets its own handler, which passes its index as the tab
        /// type to SetUI.
        /// </summary>
        private void Start()
        {
            UIEventListener.Get(ButtonClose).onClick = OnClose;
            UIEventListener.Get(Btn1).onClick = OnBtn1;
            UIEventListener.Get(Btn2).onClick = OnBtn2;
            UIEventListener.Get(Btn3).onClick = OnBtn3;
            UIEventListener.Get(Btn4).onClick = OnBtn4;
            UIEventListener.Get(Btn5).onClick = OnBtn5;
            UIEventListener.Get(Btn6).onClick = OnBtn6;
            UIEventListener.Get(Btn7).onClick = OnBtn7;
            UIEventListener.Get(Btn8).onClick = OnBtn8;
        }

        /// <summary>
        /// Entry point for callers and tab handlers, which pass a tab number 1–8. The markers are
        /// updated before the request so the highlight changes at once while the text is still
        /// loading. A value outside 1–8 clears every marker but still sends a request with that
        /// type.
        /// </summary>
        public void SetUI(int type)
        {
            SetBtnStatus(type);
            GetContext(type);

        }


        void GetContext(int type)
        {
            // Placeholders are filled out of order: {1} is the cps id and goes last in the query,
            // {2} and {3} are the two server version parts, and {4} is the tab type. For example,
            // type 3 ends the URL with "&type=3&cps=" followed by the cps id.
            string url = string.Format("{0}/extend/notice?ver={2}&vers={3}&type={4}&cps={1}", Define.WebService, SdkConnect.UNITY2SDK.instance.GetCpsID(),CalcUtil.GetServerVersion(), CalcUtil.GetServerVersionLittle(),type);
            if (!Define.IsGetNetGate)
            {//如果未获取到网关 则延迟后重新获取
                // Each retry calls GetContext again, which rebuilds the URL and so reads
                // Define.WebService afresh. Nothing here caps the number of retries.
                DelayedTask.Instance.AddDelayedTask(() =>
                {
                    GetContext(type);
                }, 1f);
            }
            else
            {
                // The coroutine runs on this panel, so Unity stops it if the panel's GameObject is
                // destroyed or deactivated before the reply arrives.
                StartCoroutine(NetUtil.HttpGet(url,callBack));
            }
        }
        /// <summary>
        /// The reply string goes to the label unparsed, replacing the placeholder set by
        /// ClearContent.
        /// </summary>
        void callBack(string json)
        {
            GalveDor.TextAddFunc.SetText(Content, json);
        }

        private void OnClose(GameObject go)
        {           
            UIManager.GetInstance.CloseWin(this);
        }

        /// <summary>
        /// BasePanel exit hook. It tells LoginController that the announcement was cancelled.
        /// </summary>
        public override void OnExit()
        {
            Singleton<LoginController>.Instance.CancelAnnouncement();
        }

        private void OnDestroy()
        {
            SceneManager.UIUnusedAssets();
        }


        /// <summary>
        /// Every tab's "current" child is switched off first, so at most one marker stays lit. Each
        /// button must have a child named "current", or Find returns null and the call on it
        /// throws.
        /// </summary>
        public  void SetBtnStatus(int type)
        {
            Btn1.transform.Find("current").gameObject.SetActive(false);
            Btn2.transform.Find("current").gameObject.SetActive(false);
            Btn3.transform.Find("current").gameObject.SetActive(false);
            Btn4.transform.Find("current").gameObject.SetActive(false);
            Btn5.transform.Find("current").gameObject.SetActive(false);
            Btn6.transform.Find("current").gameObject.SetActive(false);
            Btn7.transform.Find("current").gameObject.SetActive(false);
            Btn8.transform.Find("current").gameObject.SetActive(false);


            switch (type)
            {
                case 1:
                    {
                        Btn1.transform.Find("current").gameObject.SetActive(true);
                    }
                    break;
                case 2:
                    {
                        Btn2.transform.Find("current").gameObject.SetActive(true);
                    }
                    break;
                case 3:
                    {
                        Btn3.transform.Find("current").gameObject.SetActive(true);
                    }
                    break;
                case 4:
                    {
                        Btn4.transform.Find("current").gameObject.SetActive(true);
                    }
                    break;
                case 5:
                    {
                        Btn5.transform.Find("current").gameObject.SetActive(true);
                    }
                    break;
                // Tabs 6–8 also retarget the NGUI SpringPanel on Btn1's grandparent and enable it,
                // which moves the panel toward that target; the y offsets rise 132, 250, 370 with
                // the tab index. Tabs 1–5 leave the position as it is.
                case 6:
                    {
                        Btn6.transform.Find("current").gameObject.SetActive(true);
                        Btn1.transform.parent.parent.GetComponent<SpringPanel>().target = new UnityEngine.Vector3(0, 132);
                        Btn1.transform.parent.parent.GetComponent<SpringPanel>().enabled = true;
                        
                    }
                    break;
                case 7:
                    {
                        Btn7.transform.Find("current").gameObject.SetActive(true);
                        Btn1.transform.parent.parent.GetComponent<SpringPanel>().target = new UnityEngine.Vector3(0, 250);
                        Btn1.transform.parent.parent.GetComponent<SpringPanel>().enabled = true;

                    }
                    break;
                case 8:
                    {

                        Btn8.transform.Find("current").gameObject.SetActive(true);
                        Btn1.transform.parent.parent.GetComponent<SpringPanel>().target = new UnityEngine.Vector3(0, 370);
                        Btn1.transform.parent.parent.GetComponent<SpringPanel>().enabled = true;

                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Every tab handler except tab 7 resets the content to the placeholder and then loads its
        /// own notice.
        /// </summary>
        private void OnBtn1(GameObject go)
        {
            ClearContent();
            SetUI(1);
        }
        private void OnBtn2(GameObject go)
        {
            ClearContent();
            SetUI(2);
        }
        private void OnBtn3(GameObject go)
        {
            ClearContent();
            SetUI(3);
        }
        private void OnBtn4(GameObject go)
        {
            ClearContent();
            SetUI(4);
        }
        private void OnBtn5(GameObject go)
        {
            ClearContent();
            SetUI(5);
        }
        private void OnBtn6(GameObject go)
        {
            ClearContent();
            SetUI(6);
        }
        private void OnBtn7(GameObject go)
        {
            // Tab 7 opens an external page instead of loading a notice, so case 7 of SetBtnStatus
            // is reached only through a direct SetUI(7) call.
            Web.Open("https://www.fishing-game.example/article/59.html");
        }
        private void OnBtn8(GameObject go)
        {
            ClearContent();
            SetUI(8);
        }

        /// <summary>
        /// Shows the message with id 10000007 from CfgModel as the placeholder and sets reTryTimes
        /// back to zero.
        /// </summary>
        void ClearContent()
        {
            reTryTimes = 0;
            GalveDor.TextAddFunc.SetText(Content,CfgModel.Instance.GetErrMsg(10000007));
        }
    } 
}
