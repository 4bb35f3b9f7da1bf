/*
 * Seven-days panel that rebuilds its task list from the HappySevenDays config on each SetInfo. Old
 * clones are destroyed, and one clone of the TaskItem template is made per config entry, placed
 * under the template's parent. The grid is then told to reposition, and each clone's TweenScale
 * gets a staggered delay.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common.Model;
namespace SOLMEREN.SevenDays
{
    public class SevenDaysPanel : BasePanel
    {
        public GameObject BtnClose;
        private List<GameObject> TaskItemList = new List<GameObject>();
        public GameObject TaskItem;
        public static bool isOpen = false;
        public static bool hasNew = false;
        public void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
        }
        public void SetInfo(int type)
        {
            Dictionary<int, Cfg_HappySevenDays> info = CfgModel.Instance.Getcfg_HappySevenDays();
            // Clearing first keeps rows from doubling when a refresh calls SetInfo again.
            for (int i = 0; i < TaskItemList.Count; i++)
            {
                Destroy(TaskItemList[i]);
            }
            TaskItemList.Clear();
            foreach (var item in info)
            {
                GameObject task = Instantiate(TaskItem);
                // Clones share the template's parent so the UIGrid lays them out beside it.
                task.transform.SetParent(TaskItem.transform.parent);
                TaskItemList.Add(task);
                task.GetComponent<TaskItem>().SetInfo(item.Value);
                task.SetActive(true);
            }
            // The template is hidden only after cloning, and each clone was activated on its own,
            // so the clones stay visible.
            TaskItem.SetActive(false);
            TaskItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            float delay = 0f;
            for (int i = 0; i < TaskItemList.Count; i++)
            {
                TweenScale tween = TaskItemList[i].GetComponent<TweenScale>();
                // The delay grows by 0.1 s per row, so the first row starts at 0.1 s and the
                // seventh at 0.7 s, each scaling over 0.5 s.
                delay = (i + 1) * 0.1f;
                tween.delay = delay;
                tween.duration = .5f;
            }
            if (type == 1)
            {
                var offsetY = TaskItem.transform.parent.parent.GetComponent<UIPanel>().clipOffset.y;
                if (SevenDaysModel.Instance.SevenData.Days >= 5)
                {
                }
            }
        }

        public void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
        }

        /// <summary>
        /// SevenDaysController destroys this panel and clears its reference.
        /// </summary>
        public override void OnExit()
        {
            Singleton<SevenDaysController>.Instance.CancelPanel();
        }
        void OnDestroy()
        {
            SceneManager.UIUnusedAssets();
        }
    }
}
