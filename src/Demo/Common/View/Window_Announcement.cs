/*
 * Shows a text window for update notes, notices or the user agreement. Show picks the small prefab
 * for type 0 and the larger one for any other type, sets panel depths and stores type. Unity runs
 * Start after Show returns, so SetUI already sees the stored type. SetUI chooses the heading and
 * endpoint, retries while the web service base is empty, and callBack fills title and content from
 * the JSON reply.
 */
using LitJson;
using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    public class Window_Announcement : MonoBehaviour
    {
        public GameObject ButtonClose;
        public UILabel BigTitle;
        public UILabel Title;
        public UILabel Content;

        private int type = 0;   //0: 更新公告  1: 公告  2: 用户协议
        /// <summary>
        /// Counts SetUI retries made while Define.WebService is still empty.
        /// </summary>
        private int reTryTimes = 0;
        private void Start()
        {
            UIEventListener.Get(ButtonClose).onClick = OnClose;
            SetUI();
        }

        /// <summary>
        /// There is no single-window check, so each call creates a new window.
        /// </summary>
        public static void Show(int type)
        {
            ResKey rKey = ResKey.Common_Window_AnnouncementSmallPanel;

            if (type == 0)
            {
                rKey = ResKey.Common_Window_AnnouncementSmallPanel;
            }
            else
            {
                rKey = ResKey.Common_Window_AnnouncementPanel;
            }

            GameObject goR = ResManager.getOne().Load(rKey, string.Empty) as GameObject;
            GameObject go = GameObject.Instantiate<GameObject>(goR);
            go.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, false).transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;

            //层级
            go.GetComponent<UIPanel>().depth = PanelDepth.getDepth(); //Panel最低层级
            go.GetComponent<UIPanel>().sortingOrder = 400;
            
            // The scroll panel holding the content label gets its own depth and the same sorting
            // order as the window.
            go.GetComponent<Window_Announcement>().Content.parent.GetComponent<UIPanel>().depth = PanelDepth.getDepth(); //Scroll最低层级
            go.GetComponent<Window_Announcement>().Content.parent.GetComponent<UIPanel>().sortingOrder = 400;
            go.GetComponent<Window_Announcement>().type = type;
        }

        private void SetUI()
        {
            string url = string.Empty;
            // Any type other than 1 or 2 uses the update-notice heading and endpoint.
            switch (type)
            {
                case 1:
                    BigTitle.text = "公告";
                    url = Define.WebService + "/home/news/probability?cpsId=" + SdkConnect.SdkOthers.getCpsID() + "&ver=" + CalcUtil.GetServerVersion() + "&model=json";
                    break;
                case 2:
                    BigTitle.text = "用户协议";
                    url = Define.WebService + "/home/news/agreement?cpsId=" + SdkConnect.SdkOthers.getCpsID() + "&ver=" + CalcUtil.GetServerVersion() + "&model=json";
                    break;
                default:
                    BigTitle.text = "更新公告";
                    url = Define.WebService + "/home/news/notice?cpsId=" + SdkConnect.SdkOthers.getCpsID() + "&ver=" + CalcUtil.GetServerVersion() + "&model=json";
                    break;
            }
            // The URL is built before this check. After three delayed retries, one second apart,
            // with the base still empty, the window stays without content.
            if (Define.WebService == string.Empty)
            {
                if (reTryTimes < 3)
                {
                    GlobalTaskQueue.AddTask(SetUI, 1.0f);
                    reTryTimes++;
                }
            }
            else
            {
                StartCoroutine(NetUtil.HttpGet(url, callBack));
            }
        }

        /// <summary>
        /// Reads "title" and "content" directly from the reply; a missing key throws here and the
        /// labels keep their previous text.
        /// </summary>
        private void callBack(string json)
        {
            JsonData jsonObj = JsonMapper.ToObject(json);

            Title.text = jsonObj["title"].ToString();
            Content.text = jsonObj["content"].ToString();
        }

        private void OnClose(GameObject go)
        {
            GameObject.Destroy(gameObject);
        }
    }
}
