/*
 * Builds and animates the scrolling task list of one kill-fish activity. setContent destroys the
 * earlier rows and clones the prefab row once per entry of the model's item data. Each
 * KillFishTaskItem then files itself into one of the model's three sort lists. The panel joins
 * those lists so finished rows come first, in-progress rows next and claimed rows last, and keeps
 * the joined list as its own row list. DoItemAim raises the panel depths, springs the list back to
 * its start and plays a staggered scale-in over the rows, while Hide drops the depths back to
 * zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Lobby;
using GalveDor;
using SOLMEREN.Lib;
namespace SOLMEREN.Activity
{
    public class KillFishPanel : ActivityBasePanel
    {
        /// <summary>
        /// The spring is found or added once in Init; setContent and DoItemAim aim it at
        /// springPanelDefaultPos to scroll the list back to its start.
        /// </summary>
        SpringPanel springPanel;
        Vector3 springPanelDefaultPos;

        public UIPanel ActivityWindowPanel;
        public UIPanel scrollViewPanel;
        public GameObject prefabItem;
        public UILabel LabelTips2;
        public UILabel LabelDescribe;
        public UILabel LabelTime;
        /// <summary>
        /// These are the rows on screen, in display order. After setContent this is the very list
        /// object held as the model's SortAList, so a change to one shows in the other.
        /// </summary>
        List<GameObject> cloneGameObject = new List<GameObject>();
        public override void Init(int id, Transform parent)
        {
            if (!isCreated)
            {
                springPanel = scrollViewPanel.GetComponent<SpringPanel>();
                if (springPanel == null)
                    springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
                springPanelDefaultPos = new Vector3(-65, 28, 0);
            }
            base.Init(id, parent);
        }

        public override void setContent()
        {
            KillFishModel model = KillFishModel.GetOne(activityId);
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            // Fresh lists must exist before the SetData calls below, because each item appends
            // itself to one of them.
            model.SortAList = new List<GameObject>();
            model.SortBList = new List<GameObject>();
            model.SortCList = new List<GameObject>();
            prefabItem.SetActive(true);
            foreach (var item in model.GetItemListData())
            {
                GameObject tempGameObject = Instantiate(prefabItem);
                tempGameObject.transform.SetParent(prefabItem.transform.parent);
                tempGameObject.transform.localPosition = new Vector3(4000f, 2000f);
                tempGameObject.transform.localScale = Vector3.one;
                tempGameObject.transform.localEulerAngles = Vector3.zero;
                tempGameObject.GetComponent<KillFishTaskItem>().SetData(activityId, item.Key);
            }
            // Joining gives finished rows, then in-progress rows, then claimed rows. For example,
            // A=[r1], B=[r2,r3] and C=[r4] become [r1,r2,r3,r4], the order ItemAim staggers.
            model.SortAList.AddRange(model.SortBList);
            model.SortAList.AddRange(model.SortCList);
            cloneGameObject = model.SortAList;
            prefabItem.SetActive(false);
            prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;

            LabelTime.SetText(model.GetTimeString());
            LabelDescribe.SetText(model.GetDescription());
            LabelTips2.SetText(NumberUtil.ToWan(model.GetTargetNum(), 1));
        }


        public override void Hide()
        {
            if (isShow)         //避免重复设置变量值
            {
                isShow = false;
                scrollViewPanel.sortingOrder = 0;
                scrollViewPanel.depth = 0;
                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }

        public override void DoItemAim()
        {
            // With ActivitiesPanelDepth 10, the scroll view gets sortingOrder 8 and depth 8, and
            // the window gets sortingOrder 7 and depth 8.
            scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
            StartCoroutine(ItemAim());
        }

        IEnumerator ItemAim()
        {
            float mAimTime = 0;
            // All tweens are set up in one frame and only their delays spread them out. Row 0
            // starts at 0.1s and row 4 at 0.5s, each running 0.5s. Every row must carry a
            // TweenScale.
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                var tween = cloneGameObject[i].GetComponent<TweenScale>();
                mAimTime = (i + 1) * 0.1f;
                tween.ResetToBeginning();
                tween.delay = mAimTime;
                tween.duration = 0.5f;                  //动画持续时间0.5s
                tween.enabled = true;
            }
            yield return null;
        }

        //刷新显示
        public override void Refresh()
        {
            setContent();
        }
    }
}
