/*
 * Shows the jackpot activity page from the JinZhuJiangFuModel: per-scene jackpot rows, each with a
 * button that sends a select-game request for its scene, the top winner, and a scrolling list of
 * recent winners. Init places the panel once, adjusts panel depths and requests user info, and
 * setContent rebuilds the rows and the list from the model. The first setContent for a model
 * starts a self-rescheduling task that rewrites the row numbers from the model's fake stock
 * values. OnDestroy clears that model flag and removes the task, so the next panel starts its own
 * loop. Each GoTo button carries its scene ID, which both the click handler and the loop read
 * back.
 */
using SOLMEREN;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Activity
{
    public class JInZhuJiangFuPanel : ActivityBasePanel
    {
        private SpringPanel springPanel;

        /// <summary>
        /// 游戏规则面板
        /// </summary>
        public GameObject RulePanel;

        public GameObject prefabItem;

        /// <summary>
        /// 获奖记录的滚动容器
        /// </summary>
        public UIPanel scrollViewPanel;

        /// <summary>
        /// 游戏规则按钮
        /// </summary>
        public GameObject GuiZeiButton;

        public GameObject MaxWinnerInfoGo;
        public GameObject RulePanelClose;
        public UIPanel ActivityWindowPanel;

        /// <summary>
        /// Spring target that scrolls the winner list back to its top position. It is set to (0,
        /// -15, 0) in Init and reused by SetWinnerInfoList and DoItemAim.
        /// </summary>
        private Vector3 springPanelDefaultPos;

        /// <summary>
        /// Winner rows instantiated from prefabItem. setContent destroys and clears them before
        /// building new ones, and ItemAim animates them in this order.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();

        public List<GameObject> SceneJackpotList = new List<GameObject>();

        private Dictionary<GameType, long> IDDic = new Dictionary<GameType, long>();
        private Dictionary<GameType, long> oldNum = new Dictionary<GameType, long>();

        private void Start()
        {
            RulePanel.SetActive(false);
            // Sorted one above the activities depth so the rule popup draws over the activity
            // window.
            UIManager.RChangeSortOrder(RulePanel.transform, Singleton<ActivityController>.Instance.ActivitiesPanelDepth + 1);
            UIEventListener.Get(GuiZeiButton).onClick = (GameObject btu) =>
            {
                RulePanel.SetActive(true);
            };

            UIEventListener.Get(RulePanelClose).onClick = (GameObject btu) =>
            {
                RulePanel.SetActive(false);
            };
        }

        /// <summary>
        /// Id of the most recently queued tick task. Each reschedule overwrites it, so OnDestroy
        /// removes only the pending one.
        /// </summary>
        private long GlobalTaskId;

        private void OnDestroy()
        {
            JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).IsCreated = false;
            GlobalTaskQueue.RemoveTask(GlobalTaskId);
        }

        private void AutoSceneNum()
        {
            // Unity's overloaded bool test is false once this component is destroyed, which stops
            // the loop both here and inside the queued callback.
            if (!this)
            {
                return;
            }
            // Runs after 0.081 s and re-queues itself, so the labels refresh about twelve times a
            // second until the panel is destroyed.
            GlobalTaskId = GlobalTaskQueue.AddTask(delegate
            {
                if (!this)
                {
                    return;
                }
                SetTweenStart();
                AutoSceneNum();
            }, 0.081f, string.Empty);
        }

        private void SetTweenStart()
        {
            for (int i = 0; i < SceneJackpotList.Count; i++)
            {
                // The value is the scene ID that setContent stored on the button. 2 reads the
                // JingDian_30 entry, 3 the JingDian_300 entry, and any other ID the ShouLing
                // entry.
                int d = (int)GameObjectData.Get(Global.FindChild(SceneJackpotList[i].transform, "GoToButton")).Data;
                long num = 0;
                if (d == 2)
                {
                    num = JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).fakeSceneStockNumDic[GameType.JingDian_30];
                }
                else if (d == 3)
                {
                    num = JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).fakeSceneStockNumDic[GameType.JingDian_300];
                }
                else
                {
                    num = JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).fakeSceneStockNumDic[GameType.ShouLing];
                }
                SetNum(num, Global.FindChild<UILabel>(SceneJackpotList[i].transform, "Num").gameObject, d);
            }
        }

        private void SetNum(long num, GameObject go , int type)
        {
            //动画有点坑爹，开服时会有较长时间跳动，先直接设置为服务器发来的数值
            go.GetComponentInChildren<UILabel>().text = num + string.Empty;
        }

        public override void Init(int id, Transform parent)
        {
            // Parenting, transform reset and spring setup run only on the first Init; later calls
            // just show the panel, set depths and re-request data.
            if (!isCreated)
            {
                this.springPanel = scrollViewPanel.GetComponent<SpringPanel>();
                if (this.springPanel == null)
                {
                    this.springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
                }
                this.springPanelDefaultPos = new Vector3(0, -15, 0);
                base.transform.SetParent(parent);
                base.transform.localPosition = Vector3.zero;
                base.transform.localScale = Vector3.one;
                base.transform.localEulerAngles = Vector3.zero;
                this.activityId = id;
                this.prefabItem.SetActive(false);
            }
            Show();
            UpDepth();

            Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(id);
        }

        public override void setContent()
        {
            JinZhuJiangFuModel model = JinZhuJiangFuModel.GetOne(activityId);
            // Clears the previous winner rows so repeated refreshes do not stack duplicates.
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            prefabItem.SetActive(false);

            for (int i = 0; i < SceneJackpotList.Count; i++)
            {
                // Rows map to StockInfoList by index, so the model must hold at least as many
                // entries as SceneJackpotList.
                long num = model.StockInfoList[i].StockNum;
                // Scene 5's row also adds the stock of scene 28 when that entry directly follows
                // it and the list has four or more entries. For example, 1000 plus 500 shows 1500.
                if (model.StockInfoList[i].SceneID == 5 && model.StockInfoList.Count >= 4 && i + 1 < model.StockInfoList.Count)
                {
                    if (model.StockInfoList[i + 1].SceneID == 28)
                    {
                        num += model.StockInfoList[i + 1].StockNum;
                    }
                }
                Global.FindChild<UILabel>(SceneJackpotList[i].transform, "Num").text = num.ToString();
                Global.FindChild<UILabel>(SceneJackpotList[i].transform, "SceneName").text = model.StockInfoList[i].SceneName;
                GameObject childButton = Global.FindChild(SceneJackpotList[i].transform, "GoToButton");
                GameObjectData.Get(childButton).SetValue(model.StockInfoList[i].SceneID);
                UIEventListener.Get(childButton).onClick = OnClickGoToButton;
            }

            // IsCreated lives on the shared model, so only the first setContent since the last
            // OnDestroy starts the ticking loop. Without this check, every later refresh would
            // queue another parallel loop.
            if (!model.IsCreated)
            {
                model.IsCreated = true;
                SetTweenStart();
                AutoSceneNum();
            }

            MaxWinnerInfoGo.GetComponent<WinnerInfoItem>().SetData(model.MaxWinnerInfo, model.TimeNow);

            //获奖名单按时间排序
            ArrayHelperUtil.OrderBy5<WinnerInfo, long>(model.WinnerInfoList, delegate(WinnerInfo t)
            {
                return t.WinTime;
            });
            // Reverses the WinTime-sorted list in place, so rows are built in the opposite of the
            // sorted order and the model keeps that order.
            model.WinnerInfoList.Reverse();
            SetWinnerInfoList(model);
        }

        private void SetWinnerInfoList(JinZhuJiangFuModel model)
        {
            for (int i = 0; i < model.WinnerInfoList.Count; i++)
            {
                GameObject go = Instantiate<GameObject>(this.prefabItem);
                go.transform.SetParent(this.prefabItem.transform.parent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                go.GetComponent<WinnerInfoItem>().SetData(model.WinnerInfoList[i], model.TimeNow);
                cloneGameObject.Add(go);
            }
            // Asks the grid to lay out the new rows and lets the spring panel scroll back to the
            // default position.
            this.prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            this.springPanel.target = this.springPanelDefaultPos;
            this.springPanel.enabled = true;
        }

        private void UpDepth()
        {
            // The scroll view sits two below the activities depth and the window three below, so
            // the list draws above the window frame.
            this.scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            this.scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            this.ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
            this.ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
        }

        public override void DoItemAim()
        {
            this.springPanel.target = this.springPanelDefaultPos;
            this.springPanel.enabled = true;
            base.StartCoroutine(ItemAim());
        }

        private IEnumerator ItemAim()
        {
            float mAimTime = 0;
            // Waits one frame per row and staggers start delays by (i + 1) × 0.1 s, so the first
            // row starts at 0.1 s and the third at 0.3 s, each scaling over 0.5 s.
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                yield return null;
                TweenScale tp = cloneGameObject[i].GetComponent<TweenScale>();
                mAimTime = (i + 1) * 0.1f;
                tp.ResetToBeginning();
                tp.delay = mAimTime;
                tp.duration = 0.5f;
                tp.enabled = true;
            }
        }

        public override void Refresh()
        {
            setContent();
            DoItemAim();
        }


        public override void Hide()
        {
            // Depths are reset to 0 only when the panel is currently shown.
            if (isShow)
            {
                isShow = false;
                scrollViewPanel.sortingOrder = 0;
                scrollViewPanel.depth = 0;

                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }

        private void OnClickGoToButton(GameObject btu)
        {
            if (!btu)
            {
                return;
            }
            // Sends the scene ID that setContent stored on this button as the game server to
            // select.
            int i = (int)GameObjectData.Get(btu).Data;
            Singleton<GamePuTongController>.Instance.SendSelectGameSvr(i, false);
        }
    }
}
