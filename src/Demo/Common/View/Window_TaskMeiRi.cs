/*
 * Builds and refreshes the single daily-task window. The static show creates the panel once under
 * the UI root and then calls setContent on every call; setContent rebuilds the task rows, the
 * progress markers and bar, and the big-chest reward strip from the two lists it is given. Each
 * task's state is read from completeNum: a negative value means claimed, a value at or above
 * requirNum means finished but not claimed, and anything else means in progress. Clicking the
 * chest disables it and sends the claim-all request. The static instance field is the only handle
 * to the open window and is cleared whenever the window closes.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.View
{
    public class Window_TaskMeiRi : MonoBehaviour
    {
        public UnityEngine.GameObject close;

        public GameObject tips;

        /// <summary>
        /// Row template. Its parent holds the UIGrid that lays out the clones, and the parent's
        /// parent is the task list's own UIPanel.
        /// </summary>
        public UnityEngine.GameObject TaskItemPrefab;

        /// <summary>
        /// Progress bar sprite. setContent sizes it through its width, not its fill amount.
        /// </summary>
        public GameObject jindutiao_jindu;

        /// <summary>
        /// Marker template, cloned between tasks along the width of its parent sprite.
        /// </summary>
        public GameObject jinduItem;

        public UILabel taskFinishLabel;

        public GameObject baoxiang;

        /// <summary>
        /// Chest reward template, cloned once per reward. Its parent sprite is resized to fit the
        /// clones.
        /// </summary>
        public GameObject baoxiangRewardItem;

        public float[] jindushu;

        /// <summary>
        /// Task rows made by the last setContent, destroyed at the start of the next one so that a
        /// refresh does not stack rows.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();

        /// <summary>
        /// Chest reward clones, handled the same way as the task rows.
        /// </summary>
        private List<GameObject> cloneGameObject2 = new List<GameObject>();

        /// <summary>
        /// The open window's root object, or null when no window is open. show and the static
        /// OnClose rely on it.
        /// </summary>
        public static GameObject instance;

        private void Start()
        {
            UIEventListener.Get(this.close).onClick = new UIEventListener.VoidDelegate(this.OnClose);
            UIEventListener.Get(this.baoxiang).onClick = new UIEventListener.VoidDelegate(this.OnGetBaoxiang);
        }

        /// <summary>
        /// Returns the component on the open window, or null. show calls it right after creating
        /// the window.
        /// </summary>
        public static Window_TaskMeiRi GetOne()
        {
            if (Window_TaskMeiRi.instance != null)
            {
                return Window_TaskMeiRi.instance.GetComponent<Window_TaskMeiRi>();
            }
            return null;
        }

        public static void show(List<DailyTaskConfig> data, List<CommonItemNum> dabaoxiangConfig)
        {
            if (Window_TaskMeiRi.instance == null)
            {
                // The window is made only when none exists; later calls to show reuse it and only
                // refill it.
                GameObject original = ResManager.getOne().Load(ResKey.Common_Window_TaskMeiRiPanel, string.Empty) as GameObject;
                Transform parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                Window_TaskMeiRi.instance = UnityEngine.Object.Instantiate<GameObject>(original);
                Window_TaskMeiRi.instance.transform.parent = parent;
                Window_TaskMeiRi.instance.transform.localPosition = Vector3.zero;
                Window_TaskMeiRi.instance.transform.localScale = Vector3.one;
                Window_TaskMeiRi.instance.transform.localEulerAngles = Vector3.zero;
                Window_TaskMeiRi.instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                Window_TaskMeiRi.instance.GetComponent<UIPanel>().sortingOrder = 400;
                GetOne().TaskItemPrefab.transform.parent.parent.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                GetOne().TaskItemPrefab.transform.parent.parent.GetComponent<UIPanel>().sortingOrder = 400;
            }
            GetOne().setContent(data, dabaoxiangConfig);
        }

        private void setContent(List<DailyTaskConfig> data, List<CommonItemNum> dabaoxiangConfig)
        {
            // Both counters go up only for negative completeNum, so each one holds the number of
            // claimed tasks. num sizes the bar, and num2 drives the "x/y" label and the chest
            // check.
            int num = 0;
            int num2 = 0;
            // Set when any task holds -2, the value setFinishAll writes after the big chest is
            // claimed.
            bool flag = false;
            // Clears the rows made by the previous refresh before any new rows are made.
            for (int i = 0; i < GetOne().cloneGameObject.Count; i++)
            {
                UnityEngine.Object.Destroy(GetOne().cloneGameObject[i]);
            }
            this.cloneGameObject.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.TaskItemPrefab);
                gameObject.transform.parent = this.TaskItemPrefab.transform.parent;
                gameObject.transform.localPosition = new Vector3(4000f, 2000f);
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.localEulerAngles = Vector3.zero;
                gameObject.SetActive(true);
                cloneGameObject.Add(gameObject);
                gameObject.GetComponent<Window_TaskMeiRiItem>().SetTaskId(data[i].taskId);
                gameObject.GetComponent<Window_TaskMeiRiItem>().SetTaskType(data[i].taskType);
                gameObject.GetComponent<Window_TaskMeiRiItem>().SetTasksName(data[i].taskName);
                // Caps the shown count at requirNum and shows claimed tasks as full. For example,
                // completeNum 7 with requirNum 5 shows 5/5, and so does completeNum -1.
                int shownNum = (data[i].completeNum > data[i].requirNum || data[i].completeNum < 0) ? data[i].requirNum : data[i].completeNum;
                gameObject.GetComponent<Window_TaskMeiRiItem>().SetTaskJinDuNum(shownNum, data[i].requirNum);
                // Markers go only between tasks, so n tasks get n-1 markers.
                if (i < data.Count - 1)
                {
                    GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(this.jinduItem);
                    gameObject2.transform.parent = this.jinduItem.transform.parent;
                    // Spacing is the parent sprite's width divided by the task count. For example,
                    // width 800 with 4 tasks places markers at +200, +400 and +600 from the
                    // template.
                    float num3 = this.jinduItem.transform.parent.GetComponent<UISprite>().localSize.x / (float)data.Count;
                    gameObject2.transform.localPosition = new Vector3(this.jinduItem.transform.localPosition.x + (float)(i + 1) * num3, this.jinduItem.transform.localPosition.y);
                    gameObject2.transform.localScale = Vector3.one;
                    gameObject2.transform.localEulerAngles = Vector3.zero;
                    gameObject2.SetActive(true);
                }
                // Only the first item of a task's reward list is shown on its row.
                List<CommonItemNum> itemList = ArrayUtil.GetItemList(data[i].reward);
                if (itemList.Count > 0)
                {
                    ItemInfo itemById = Items.getItemById(itemList[0].itemId);
                    gameObject.GetComponent<Window_TaskMeiRiItem>().SetRewardImgs(itemById.ImgID);
                    gameObject.GetComponent<Window_TaskMeiRiItem>().SetRewardNum((int)itemList[0].itemNum);
                }
                // The name prefixes 10, 20 and 30 order the rows' names as finished, then in
                // progress, then claimed.
                if (data[i].completeNum < 0)
                {
                    gameObject.name = "Item30" + i;
                    gameObject.GetComponent<Window_TaskMeiRiItem>().showGeted();
                    num++;
                    num2++;
                    if (data[i].completeNum == -2)
                    {
                        flag = true;
                    }
                }
                else if (data[i].completeNum >= data[i].requirNum)
                {
                    gameObject.name = "Item10" + i;
                    gameObject.GetComponent<Window_TaskMeiRiItem>().showFinish();
                }
                else
                {
                    gameObject.GetComponent<Window_TaskMeiRiItem>().showTasking();
                    gameObject.name = "Item20" + i;
                }
            }
            // The template is hidden after cloning so that it does not show among the rows; the
            // clones were activated one by one.
            this.TaskItemPrefab.SetActive(false);
            // The grid lays the active rows out on its next update.
            this.TaskItemPrefab.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // The tip shows the first task's cannonMultiple. With no tasks, the label keeps its
            // earlier text.
            if (data.Count > 0)
            {
                this.tips.GetComponent<UILabel>().text =
                    "[B6EDF2FF]提醒，完成任务所需使用最低炮倍 [-][FFF272FF]" + data[0].cannonMultiple + " 倍[-]";
            }
            // The bar is 810 units per full set plus 20 while incomplete; for example, 2 of 5
            // claimed gives 324+20 = 344. With no tasks the bar is empty.
            if (num2 < data.Count) 
            {
                this.jindutiao_jindu.GetComponent<UISprite>().width = System.Convert.ToInt32((float)num / (float)data.Count * 810f) + 20;
            }
            else
            {
                // Once every task is claimed, num equals the task count and the bar is exactly
                // 810, without the extra 20.
                this.jindutiao_jindu.GetComponent<UISprite>().width = System.Convert.ToInt32((float)num / (float)Math.Max(data.Count, 1) * 810f);
            }
            for (int i = 0; i < GetOne().cloneGameObject2.Count; i++)
            {
                UnityEngine.Object.Destroy(GetOne().cloneGameObject2[i]);
            }
            this.cloneGameObject2.Clear();
            for (int i2 = 0; i2 < dabaoxiangConfig.Count; i2++)
            {
                GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(this.baoxiangRewardItem);
                gameObject3.transform.parent = this.baoxiangRewardItem.transform.parent;
                // Chest rewards sit 78 units apart, starting from the template's position.
                gameObject3.transform.localPosition = new Vector3(this.baoxiangRewardItem.transform.localPosition.x + (float)(i2 * 78), this.baoxiangRewardItem.transform.localPosition.y);
                gameObject3.transform.localScale = Vector3.one;
                gameObject3.transform.localEulerAngles = Vector3.zero;
                gameObject3.SetActive(true);
                cloneGameObject2.Add(gameObject3);
                ItemInfo itemById2 = Items.getItemById(dabaoxiangConfig[i2].itemId);
                gameObject3.transform.Find("icon").GetComponent<UISprite>().spriteName = itemById2.ImgID.ToString();
                gameObject3.transform.Find("num").GetComponent<UILabel>().text = dabaoxiangConfig[i2].itemNum.ToString();
            }
            this.baoxiangRewardItem.SetActive(false);
            // The background is 110 units per reward plus 20. For example, 3 rewards give 350.
            this.baoxiangRewardItem.transform.parent.GetComponent<UISprite>().width = dabaoxiangConfig.Count * 110 + 20;
            this.taskFinishLabel.text = string.Concat(new object[]
            {
                "[F4E75BFF]",
                num2,
                "/",
                data.Count,
                "  [-][39E2FCFF]完成所有任务可获取奖励[-]"
            });
            // The chest becomes clickable only when every task is claimed and there is at least
            // one task.
            if (num2 == data.Count && num2 > 0)
            {
                this.showBaoxiang();
            }
            // This runs after the show step, so a -2 task keeps the chest disabled even when every
            // task is claimed.
            if (flag)
            {
                this.hideBaoxiang();
            }
        }

        /// <summary>
        /// Waits one second and ends without changing anything.
        /// </summary>
        private IEnumerator SetJindushu(int index)
        {
            yield return new WaitForSeconds(1f);
            yield break;
        }

        /// <summary>
        /// Sets the bar's fill fraction in the range 0 to 1. This is a different property from the
        /// width that setContent sets.
        /// </summary>
        private void onupdateSetJindushu(float val)
        {
            this.jindutiao_jindu.GetComponent<UISprite>().fillAmount = val;
        }

        private void showBaoxiang()
        {
            // The collider is what lets the chest receive the click wired in Start. The "tishi"
            // child is shown along with it.
            this.baoxiang.GetComponent<BoxCollider>().enabled = true;
            this.baoxiang.transform.Find("tishi").gameObject.SetActive(true);
        }

        private void hideBaoxiang()
        {
            this.baoxiang.GetComponent<BoxCollider>().enabled = false;
            this.baoxiang.transform.Find("tishi").gameObject.SetActive(false);
        }

        /// <summary>
        /// The chest is disabled before the request, so it cannot be clicked again. It stays
        /// disabled until setContent shows it again, and setFinishAll handles the reply.
        /// </summary>
        private void OnGetBaoxiang(GameObject button)
        {
            this.hideBaoxiang();
            PackSender.Send_CMD_TASK_REWARD_FINISHALL_REQ();
        }

        public void OnClose(GameObject button)
        {
            // Cleared before the destroy so that the next show builds a fresh window.
            Window_TaskMeiRi.instance = null;
            UnityEngine.Object.Destroy(base.gameObject);
        }

        /// <summary>
        /// Static close that does nothing when no window is open. It clears instance in both cases.
        /// </summary>
        public static void OnClose()
        {
            if (Window_TaskMeiRi.instance != null)
            {
                GetOne().OnClose(null);
            }
            Window_TaskMeiRi.instance = null;
        }
    }
}
