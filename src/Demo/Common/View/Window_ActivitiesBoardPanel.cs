/*
 * Runs an activities board. The static GetActivyInfo fetches the activity list over HTTP, and
 * httpCallback stores each entry's link, picture URL, title and type number in static collections
 * keyed by id, so the data outlives any panel. Show creates at most one panel, which it keeps in
 * the static instance field. Show then records the requested type and calls OnHuoDong, which
 * builds the left-hand item buttons through SetValue only once ids exist; if the panel is already
 * open when data arrives, the callback rebuilds it. Clicking a button highlights it, activates one
 * of six content areas by its type and may load its picture. OnClose clears instance before
 * destroying the panel.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Demo.Common.Model;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.View
{
    public class Window_ActivitiesBoardPanel : MonoBehaviour
    {
        public ActivityType showType = ActivityType.none;
        public GameObject closeBtn;
        public GameObject itemButtonPrefab;

        public GameObject LeftScroll1;

        //type 1, 跳转链接，背景图，类型0
        public GameObject contentType1;
        public UITexture contentType1Img;
        //type 2, 兑换处理，兑换码输入框，兑换按钮，兑换结果，背景颜色：紫，兑换码提交，类型1
        public GameObject contentType2;
        public GameObject inputExchangeKey;
        public GameObject sendKeyBtn;
        private CDkey key;
        //type 3, 跳转extend，背景图，点击打开GamePandora
        public GameObject contentType3;
        public UITexture contentType3Img;
        public GameObject contentType4;
        //type 5, 图片
        public GameObject contentType5;
        public UITexture contentType5Img;
        //type 6, 图片
        public GameObject contentType6;
        public UITexture contentType6Img;

        /// <summary>
        /// Id of the item whose content is shown; the type 1 and type 3 click handlers read its
        /// link through this id.
        /// </summary>
        private int currentOpenItemId = 0;

        #region Server CallBack
        /// <summary>
        /// These static collections hold the server list across panel openings. Later responses
        /// overwrite entries per id and only append new ids, so a button's position follows the
        /// order its id was first received.
        /// </summary>
        private static List<int> idList = new List<int>();
        private static Dictionary<int, string> linkUrlList = new Dictionary<int, string>();
        private static Dictionary<int, string> picUrlList = new Dictionary<int, string>();
        private static Dictionary<int, string> titleList = new Dictionary<int, string>();
        private static Dictionary<int, int> typeList = new Dictionary<int, int>();
        #endregion

        /// <summary>
        /// Maps id to its button clone for this panel only; SetValue rebuilds it.
        /// </summary>
        private Dictionary<int, GameObject> itemButtonMap = new Dictionary<int, GameObject>();

        private void Start()
        {
            UIEventListener.Get(closeBtn).onClick = OnClose;
            UIEventListener.Get(sendKeyBtn).onClick = OnSendKey;
        }

        /// <summary>
        /// 活动（玩法）按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnHuoDong(GameObject go)
        {
            // With no ids yet no buttons are built; the list is filled once httpCallback handles
            // the response.
            if (idList.Count == 0)
            {
                string url = WebViewConfig.getUrl(5);
            } else {
                SetValue();
            }
        }

        /// <summary>
        /// Expects "ret" equal to 0 and a "data" array whose entries have id, linkUrl, picUrl,
        /// title and type. A missing key or non-numeric id or type throws, and the exception is
        /// caught, logged and reported by a toast. Example: an entry with id "7" and type "3" adds
        /// 7 to idList if new and sets typeList[7] to 3. Entries parsed before the throw stay
        /// stored.
        /// </summary>
        private static void httpCallback(string json)
        {
            try
            {
                JsonData jsonObj = JsonMapper.ToObject(json);
                if ((int)jsonObj["ret"] == 0)
                {
                    JsonData data = JsonMapper.ToObject(jsonObj["data"].ToJson());

                    for (int i = 0; i < data.Count; i++)
                    {
                        int id = int.Parse(data[i]["id"].ToString());

                        if (!idList.Contains(id))
                        {
                            idList.Add(id);
                        }
                        linkUrlList[id] = data[i]["linkUrl"].ToString();
                        picUrlList[id] = data[i]["picUrl"].ToString();
                        titleList[id] = data[i]["title"].ToString();
                        typeList[id] = int.Parse(data[i]["type"].ToString());

                    }

                    // Queued with a one-second delay; preloadImg has an empty body.
                    GlobalTaskQueue.AddTask(preloadImg, 1.0f);

                    // Rebuilds the list only if a panel is currently open.
                    if (GetOne() != null) GetOne().SetValue();
                }
            }
            catch (System.Exception e)
            {
                SOLMEREN.Lib.YLog.Error(" e " + e.Message);
                MessageToast.Show("活动获取失败，请联系管理员", MessageToast.speed.normal, "[73BDEE]");
            }

        }
        
        private static void preloadImg() { }

        /// <summary>
        /// A new CDkey is built on each press and the input text is sent unchanged, empty text
        /// included.
        /// </summary>
        private void OnSendKey(GameObject go)
        {
            key = new CDkey();
            key.cdkey = inputExchangeKey.GetComponent<UIInput>().value;
            PackSender.Send_CMD_CDKEY_REQ(key);
        }
        private void OnClose(GameObject go)
        {
            // Clearing instance first makes GetOne return null and lets the next Show create a
            // fresh panel.
            instance = null;
            GameObject.Destroy(gameObject);
        }

        private void currentTypeButtons(int showType)
        {

        }


        /// <summary>
        /// Buttons are matched by the id stored on them through GameObjectData, not by map key;
        /// each button's "current" child marks the selected one.
        /// </summary>
        private void currentItemButton(int itemId)
        {
            foreach (GameObject go in itemButtonMap.Values)
            {
                if ((int)GameObjectData.Get(go).GetValue() == itemId)
                {
                    go.transform.Find("current").gameObject.SetActive(true);
                }
                else
                {
                    go.transform.Find("current").gameObject.SetActive(false);
                }
            }
        }

        private void SetValue()
        {
            // The prefab is a template inside the grid. It is enabled while cloning so the clones
            // start active, then disabled again.
            itemButtonPrefab.SetActive(true);
            UIGrid grid = itemButtonPrefab.transform.parent.GetComponent<UIGrid>();

            // Old buttons are destroyed and forgotten first so repeated calls do not stack
            // duplicates.
            foreach (GameObject go in itemButtonMap.Values)
            {
                GameObject.Destroy(go);
            }
            itemButtonMap.Clear();

            for (int i = 0; i < idList.Count; i++)
            {
                int id = idList[i];

                // Type 4 is hidden once the phone is bound, type 5 once MyCurrentMaxPaoBeishu
                // reaches 1000, and type 6 once it reaches 5000. Example: a value of 1500 hides
                // type 5 but still shows type 6. An id missing from typeList throws here.
                if (typeList[id] == 4 && UserInfo.Role.isBindPhone)
                {
                    continue;
                } 
                else if (typeList[id] == 5 && UserInfo.MyCurrentMaxPaoBeishu >= 1000)
                {
                    continue;
                }
                else if (typeList[id] == 6 && UserInfo.MyCurrentMaxPaoBeishu >= 5000)
                {
                    continue;
                }

                GameObject button = GameObject.Instantiate<GameObject>(itemButtonPrefab);
                button.transform.parent = itemButtonPrefab.transform.parent;
                button.transform.localPosition = Vector3.zero;
                button.transform.localScale = Vector3.one;
                button.transform.localEulerAngles = Vector3.zero;

                // Storing the id on the button lets onItemButton and currentItemButton recover it
                // from the clicked GameObject.
                GameObjectData.Get(button).SetValue(id);//记录按钮包含的ID值

                button.transform.Find("Label").GetComponent<UILabel>().text = titleList[id];
                button.transform.Find("current/Label").GetComponent<UILabel>().text = titleList[id];
                UIEventListener.Get(button).onClick = onItemButton;
                itemButtonMap[id] = button;
            }
            itemButtonPrefab.SetActive(false);

            // The grid is repositioned later by a coroutine rather than here.
            StartCoroutine(refreshGrid());

            // A showType with integer value 0 opens the first visible item. Otherwise the first
            // visible item whose type number equals showType opens; if none match, nothing is
            // selected and the content areas stay as they were.
            if ((int)showType == 0)
            {
                for (int i = 0; i < idList.Count; i++)
                {
                    if (itemButtonMap.ContainsKey(idList[i]))
                    {
                        onItemButton(itemButtonMap[idList[i]]);
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < idList.Count; i++)
                {
                    if (typeList[idList[i]] == (int)showType && itemButtonMap.ContainsKey(idList[i]))
                    {
                        onItemButton(itemButtonMap[idList[i]]);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Waits for a fixed update before asking the UIGrid to reposition. Destroy takes effect at
        /// the end of the frame, so the delayed layout sees the removed buttons gone and the new
        /// ones in place.
        /// </summary>
        IEnumerator refreshGrid()
        {
            yield return new WaitForFixedUpdate();
            itemButtonPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        /// <summary>
        /// Exactly one content area is activated per click. Type numbers other than 2 to 6,
        /// including 0 and 1, fall through to the type 1 area.
        /// </summary>
        private void onItemButton(GameObject button)
        {
            int id = (int)GameObjectData.Get(button).GetValue();
            currentItemButton(id);
            currentOpenItemId = id;
            if (typeList[id] == 6)
            {
                //图片为背景
                contentType1.SetActive(false);
                contentType2.SetActive(false);
                contentType3.SetActive(false);
                contentType4.SetActive(false);
                contentType5.SetActive(false);
                contentType6.SetActive(true);
                StartCoroutine(FileUtil.LoadImage(picUrlList[id], contentType6Img));
            }
            else if (typeList[id] == 5)
            {
                //图片为背景
                contentType1.SetActive(false);
                contentType2.SetActive(false);
                contentType3.SetActive(false);
                contentType4.SetActive(false);
                contentType5.SetActive(true);
                contentType6.SetActive(false);
                StartCoroutine(FileUtil.LoadImage(picUrlList[id], contentType5Img));
            }
            else if (typeList[id] == 4)
            {
                //type 4, 输入手机号码绑定
                contentType1.SetActive(false);
                contentType2.SetActive(false);
                contentType3.SetActive(false);
                contentType4.SetActive(true);
                contentType5.SetActive(false);
                contentType6.SetActive(false);

            }
            else if (typeList[id] == 3)
            {
                contentType1.SetActive(false);
                contentType2.SetActive(false);
                contentType3.SetActive(true);
                contentType4.SetActive(false);
                contentType5.SetActive(false);
                contentType6.SetActive(false);
                StartCoroutine(FileUtil.LoadImage(picUrlList[id], contentType3Img));
                // Assigning onClick replaces any earlier handler instead of adding another.
                UIEventListener.Get(contentType3Img.gameObject).onClick = onContentType3Click;
            }
            //type 2, 兑换处理，兑换码输入框，兑换按钮，兑换结果，背景颜色：紫，兑换码提交，类型1
            else if (typeList[id] == 2)
            {
                contentType1.SetActive(false);
                contentType2.SetActive(true);
                contentType3.SetActive(false);
                contentType4.SetActive(false);
                contentType5.SetActive(false);
                contentType6.SetActive(false);
            }
            //type 1, 跳转链接，背景图，类型0
            else
            {
                contentType1.SetActive(true);
                contentType2.SetActive(false);
                contentType3.SetActive(false);
                contentType4.SetActive(false);
                contentType5.SetActive(false);
                contentType6.SetActive(false);
                StartCoroutine(FileUtil.LoadImage(picUrlList[id], contentType1Img));
                UIEventListener.Get(contentType1Img.gameObject).onClick = onContentType1Click;
            }

        }

        /// <summary>
        /// An empty link does nothing; otherwise the web view opens with the item's title and the
        /// panel closes.
        /// </summary>
        private void onContentType1Click(GameObject go)
        {
            if (linkUrlList[currentOpenItemId] != string.Empty)
            {
                UniWebDemo.show(linkUrlList[currentOpenItemId], titleList[currentOpenItemId]);
                OnClose(null);
            }
        }

        private void onContentType3Click(GameObject go)
        {
            // For type 3 the link field must hold integer text, which is cast to
            // GamePandora.OPTION_TYPE. Non-numeric text throws before the panel closes.
            int id = int.Parse(linkUrlList[currentOpenItemId]);
            GamePandora.Open((GamePandora.OPTION_TYPE)id);
            OnClose(null);
        }

        public void Refresh()
        {
            OnHuoDong(null);
        }
        
        /// <summary>
        /// The single panel's GameObject, shared through static access; null when no panel is open.
        /// </summary>
        public static GameObject instance = null;
        /// <summary>
        /// Runs the request on Main's coroutine runner, so it works without an open panel.
        /// </summary>
        public static void GetActivyInfo()
        {
            string url = WebViewConfig.getUrl(5);
            Main.GetOne().StartCoroutine(NetUtil.HttpGet(url, httpCallback));
        }
        public static Window_ActivitiesBoardPanel GetOne()
        {
            if (instance == null) return null;
            return instance.GetComponent<Window_ActivitiesBoardPanel>();
        }
        /// <summary>
        /// Reuses an existing panel. Each call updates showType and rebuilds the list, so a second
        /// call can switch the selected item.
        /// </summary>
        public static void Show(ActivityType type = ActivityType.none)
        {
            if (instance == null)
            {
                GameObject goR = ResManager.getOne().Load(ResKey.Common_Window_ActivitiesBoardPanel, string.Empty) as GameObject;
                instance = GameObject.Instantiate<GameObject>(goR);
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth(); //UI层级
                // The scroll panel takes its depth from a separate PanelDepth.getDepth call made
                // after the window's own.
                instance.GetComponent<Window_ActivitiesBoardPanel>().LeftScroll1.GetComponent<UIPanel>().depth = PanelDepth.getDepth(); //子元素层级(scroll panel)
                instance.GetComponent<UIPanel>().sortingOrder = 400;
            }
            instance.GetComponent<Window_ActivitiesBoardPanel>().showType = type;
            instance.GetComponent<Window_ActivitiesBoardPanel>().OnHuoDong(null);
        }
    }
}
