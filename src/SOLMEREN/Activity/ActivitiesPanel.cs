/*
 * Runs the activity window: a scrolling list of left-side buttons, one for each configured
 * activity whose model lets it show, plus a right area that shows the selected activity's child
 * panel. Init loads the config map and rebuilds the buttons from a hidden template. It then
 * selects the requested activity and scrolls the list to its row, or selects the first one, or
 * shows a toast and closes when no button exists. Selecting a button moves the highlight off the
 * previous button, hides every child panel and asks ActivityController to show the chosen one.
 * Each frame the buttons' red dots are synced from the activity models, and Awake must run before
 * Init because it caches the grid, spring panel and row height.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Lib;
using System;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using GalveDor;

namespace SOLMEREN.Activity
{
    public class ActivitiesPanel : BasePanel
    {
        /// <summary>
        /// Config per activity id, loaded in Init; InitActivitesPanel reads it, so it is only set
        /// once Init has run.
        /// </summary>
        private Dictionary<int, Activity_Daily_Config> activityCfgDic;

        private SpringPanel springPanel;
        private UIGrid Grid;
        private float cellHeight;
        public GameObject BtnClose;
        /// <summary>
        /// Rest position of the scroll view, cached in Awake; every scroll target is an offset from
        /// it.
        /// </summary>
        private Vector3 ScrollViewLocalPos;

        public GameObject RightContentBg;//右侧背景布

        /// <summary>
        /// Template button; clones become its siblings under the parent grid, and the template is
        /// hidden once the list is built.
        /// </summary>
        public GameObject activityItemPrefab;

        /// <summary>
        /// Buttons keyed by activity id, used to reach each button's red dot.
        /// </summary>
        private Dictionary<int, GameObject> leftButtonMap = new Dictionary<int, GameObject>();
        /// <summary>
        /// The same buttons in creation order; a button's index is the row used to compute the
        /// scroll offset in Init.
        /// </summary>
        private List<GameObject> leftButtonList = new List<GameObject>();

        /// <summary>
        /// Currently highlighted button; OnActivityButton un-highlights it before highlighting the
        /// new one, so it must be set before the first selection.
        /// </summary>
        private GameObject tempBtu;
        /// <summary>
        /// Id of the last selected activity, written on every selection.
        /// </summary>
        [HideInInspector]
        public int LastButtonDownActivityId;

        void Awake()
        {
            // Grid, spring panel, row height and rest position all come from the template's place
            // in the hierarchy: the template sits under a UIGrid, and the grid sits under the
            // scroll view that carries the SpringPanel.
            Grid = activityItemPrefab.transform.parent.GetComponent<UIGrid>();
            springPanel = Grid.transform.parent.GetComponent<SpringPanel>();
            cellHeight = Grid.cellHeight;
            ScrollViewLocalPos = Grid.transform.parent.localPosition;
            UIEventListener.Get(BtnClose).onClick = OnClose;
        }

        /// <summary>
        /// Polls every frame so red dots follow the model state; ids that have no button are
        /// ignored by SetButtonRedDotShow.
        /// </summary>
        private void Update()
        {
            // 活动红点检查，收轮询放此，进界面补发检查。
            foreach (KeyValuePair<int, ActivityBaseModel> kv in Singleton<ActivityBaseModel>.Instance.activityModelMap)
            {
                SetButtonRedDotShow(kv.Key, kv.Value.canShowRedDot);
            }
        }

        /// <summary>
        /// 控制左侧活动列表红点的显示
        /// </summary>
        /// <param name="acId"></param>
        /// <param name="isShow"></param>
        public void SetButtonRedDotShow(int acId, bool isShow)
        {
            // Activities without a button (not configured, or hidden by CanShow) are skipped.
            if (leftButtonMap.ContainsKey(acId))
            {
                leftButtonMap[acId].transform.Find("RedDot").gameObject.SetActive(isShow);
            }
        }

        /// <summary>
        /// Hides every child activity panel and rebuilds the controller's panel map with only ids
        /// still in activityCfgDic, so panels of activities no longer configured are dropped from
        /// the map.
        /// </summary>
        public void InitActivitesPanel()
        {
            Dictionary<int, ActivityBasePanel> temp = new Dictionary<int, ActivityBasePanel>();
            foreach (KeyValuePair<int, ActivityBasePanel> kv in Singleton<ActivityController>.Instance.DicChildActivityPanel)
            {
                kv.Value.Hide();
                if (activityCfgDic.ContainsKey(kv.Key))
                {
                    temp[kv.Key] = kv.Value;
                }
            }
            Singleton<ActivityController>.Instance.DicChildActivityPanel = temp;
        }

        /// <summary>
        /// 初始化界面，活动ID可以确定那个活动点亮
        /// </summary>
        /// <param name="activityId"></param>
        public void Init(int activityId = 0)
        {
            activityCfgDic = Singleton<ActivityBaseModel>.Instance.GetConfigMap();
            SetActivityButton();
            // A nonzero id selects that activity's button. If it is the fourth button (i = 3) and
            // cellHeight is 80, the scroll target is 240 above the rest position. If no button
            // carries the id, nothing is selected.
            if (activityId != 0)
            {
                for (int i = 0; i < leftButtonList.Count; i++)
                {
                    if (activityId == (int)GameObjectData.Get(leftButtonList[i]).GetValue())
                    {
                        // tempBtu is set to the target itself so the un-highlight step in
                        // OnActivityButton has a button to work on; the same button is then
                        // highlighted.
                        tempBtu = leftButtonList[i];
                        springPanel.target = new Vector3(ScrollViewLocalPos.x, ScrollViewLocalPos.y + i * cellHeight, 0);
                        springPanel.enabled = true;
                        StartCoroutine(EnableUIGrid());
                        OnActivityButton(tempBtu);
                        break;
                    }
                }
            }
            else if (leftButtonList.Count > 0)
            {
                // With no id, the first button is selected and the list springs back to its rest
                // position.
                tempBtu = leftButtonList[0];
                springPanel.target = ScrollViewLocalPos;
                springPanel.enabled = true;
                StartCoroutine(EnableUIGrid());
                OnActivityButton(tempBtu);
            }
            else
            {
                // With no button to show, a toast is shown and the window closes.
                MessageToast.Show(CfgModel.Instance.GetErrMsg(16000009), MessageToast.speed.normal);
                Close();
            }
        }

        /// <summary>
        /// Waits one frame before asking the grid to reposition, so buttons created this frame are
        /// laid out together.
        /// </summary>
        private IEnumerator EnableUIGrid()
        {
            yield return null;
            Grid.repositionNow = true;
        }

        /// <summary>
        /// Destroys every clone and empties both collections; the template is in neither and
        /// survives.
        /// </summary>
        public void RemoveLeftButton()
        {
            foreach (KeyValuePair<int, GameObject> kv in leftButtonMap)
            {
                Destroy(kv.Value);
            }
            leftButtonMap.Clear();
            leftButtonList.Clear();
        }

        private void SetActivityButton()
        {
            if (activityItemPrefab != null)
            {
                RemoveLeftButton();
                foreach (Activity_Daily_Config cfg in activityCfgDic.Values)
                {
                    // Every config id is expected to have an entry in activityModelMap, because
                    // the dictionary indexer throws otherwise; activities whose model returns
                    // false from CanShow get no button.
                    if (!Singleton<ActivityBaseModel>.Instance.activityModelMap[cfg.id].CanShow()) continue;
                    GameObject go = GameObject.Instantiate(activityItemPrefab);
                    go.transform.SetParent(activityItemPrefab.transform.parent);
                    go.transform.localScale = Vector3.one;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.transform.localPosition = Vector3.zero;
                    // The activity id is stored on the button object, and Init and
                    // OnActivityButton read it back from there.
                    GameObjectData.Get(go).SetValue(cfg.id);
                    Global.FindChild<UILabel>(go.transform, "Label").SetText(cfg.title);
                    // The title goes on both the normal label and the label under "current", which
                    // is the highlighted state.
                    Global.FindChild(go.transform, "current").GetComponentInChildren<UILabel>().SetText(cfg.title);
                    UIEventListener.Get(go).onClick = OnActivityButton;

                    GameObject TagType = go.transform.Find("TagType").gameObject;
                    // The festival tag shows only when festivalName is neither null nor empty.
                    if ((cfg.festivalName != null) && (cfg.festivalName != string.Empty))
                    {
                        TagType.transform.Find("Label").GetComponent<UILabel>().SetText(cfg.festivalName);
                        TagType.SetActive(true);
                    }
                    else
                    {
                        TagType.SetActive(false);
                    }
                    go.SetActive(true);
                    leftButtonList.Add(go);
                    leftButtonMap[cfg.id] = go;
                }
                // The template is hidden after cloning so it does not appear as a row.
                activityItemPrefab.SetActive(false);
            }
        }

        public void OnActivityButton(GameObject btu)
        {
            int activityId = (int)GameObjectData.Get(btu).GetValue();
            LastButtonDownActivityId = activityId;
            // Highlight swap: the selected button shows its "current" child and disables its own
            // sprite, and the previous button gets the reverse.
            Global.FindChild(tempBtu.transform, "current").SetActive(false);
            tempBtu.GetComponent<UISprite>().enabled = true;
            Global.FindChild(btu.transform, "current").SetActive(true);
            btu.GetComponent<UISprite>().enabled = false;
            tempBtu = btu;
            SetActivityInfo(activityId);
            ActivitiesType activitiesType = Singleton<ActivityBaseModel>.Instance.GetTypeById(activityId);
            // A click is recorded only when ClickMonitorType has a member named after the numeric
            // type; a type whose value is 3 maps to "Activity_3".
            if (Enum.IsDefined(typeof(ClickMonitorType), "Activity_" + (int)activitiesType))
            {
                ClickMonitor.recordClick((ClickMonitorType)Enum.Parse(typeof(ClickMonitorType), "Activity_" + (int)activitiesType));
            }
        }

        /// <summary>
        /// Resets the activity controller before closing the window, then posts QueueWindowEvent
        /// with no payload; the close button calls it with the button, Close calls it with null.
        /// </summary>
        public void OnClose(GameObject button)
        {
            Singleton<ActivityController>.Instance.ReSet();
            UIManager.GetInstance.CloseWin(this);
            ClickMonitor.recordClick(ClickMonitorType.Activity_close);
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent, null);
        }

        /// <summary>
        /// Close without a button, as Init does when nothing can show; it also clears the lobby
        /// controller's FastJULong flag.
        /// </summary>
        public void Close()
        {
            OnClose(null);
            Singleton<SOLMEREN.Lobby.LobbyController>.Instance.FastJULong = false;
        }

        /// <summary>
        /// 活动界面显示，先初始化大量的活动UI，用简单的活动list
        /// </summary>
        /// <param name="activityId"></param>
        private void SetActivityInfo(int activityId)
        {
            // All child panels are hidden first, so only the chosen activity's panel stays shown.
            InitActivitesPanel();
            Singleton<ActivityController>.Instance.DoShowChildActivityUI(activityId);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        private void OnDestroy()
        {
            SceneManager.UIUnusedAssets();
        }
    }
}
