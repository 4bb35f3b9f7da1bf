/*
 * Builds a scrolling task list for the gift activity. setContent destroys the old rows, clears the
 * model's three sort lists, clones a row for each task (each row's SetData files itself into a
 * list), then joins the lists as finished, in progress, claimed and keeps that joined list as the
 * rows to destroy next time. After the build, the grid repositions and a SpringPanel scrolls the
 * view back to the top. DoItemAim sets the panel depths and plays a staggered scale-in over the
 * rows.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Activity;
using SOLMEREN.Common.View;
using UnityEngine;
using GalveDor;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu;

namespace SOLMEREN.Activity
{
    public class PaoBeiGiftPanel : ActivityBasePanel
    {

        public UIPanel ActivityWindowPanel;
        public UIPanel scrollViewPanel;
        public GameObject prefabItem;
        public UILabel LabelDescribe;

        private List<GameObject> cloneGameObject = new List<GameObject>();
        private SpringPanel springPanel;
        private Vector3 springPanelDefaultPos; //任务列表滚动回顶部位置


        public override void Init(int id, Transform parent)
        {
            // The SpringPanel is found or added only on the first Init, before base.Init runs.
            if (!isCreated)
            {
                springPanel = scrollViewPanel.GetComponent<SpringPanel>();
                if (springPanel == null)
                {
                    springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
                }
                springPanelDefaultPos = new Vector3(0, 0, 0);

            }
            base.Init(id, parent);
        }
        public override void setContent()
        {
            PaoBeiGiftModel model = PaoBeiGiftModel.GetOne(activityId);
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                GameObject.Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            // The lists are reset before cloning because each row's SetData appends to them.
            model.SortAList = new List<GameObject>();
            model.SortBList = new List<GameObject>();
            model.SortCList = new List<GameObject>();

            prefabItem.SetActive(true);
            foreach (var temp in model.GetItemListData())
            {
                GameObject obj = GameObject.Instantiate(prefabItem);
                obj.transform.SetParent(prefabItem.transform.parent);
                obj.transform.localPosition = new Vector3(4000, 2000, 0);
                obj.transform.localScale = Vector3.one;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.GetComponent<PaoBeiGiftItem>().SetData(activityId, temp.Key);
            }
            // SortAList now holds finished, then in-progress, then claimed rows, and it doubles as
            // the destroy list for the next rebuild.
            model.SortAList.AddRange(model.SortBList);
            model.SortAList.AddRange(model.SortCList);
            cloneGameObject = model.SortAList;
            prefabItem.SetActive(false);
            prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            // Moves the grid's parent to y -35 and springs the scroll panel to its default
            // position.
            prefabItem.transform.parent.localPosition = new Vector3(0, -35, 0);
            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;

            TextAddFunc.SetText(LabelDescribe, model.GetDescription());

        }
        public override void Hide()
        {
            if (isShow == false) return;
            isShow = false;
            scrollViewPanel.sortingOrder = 0;
            scrollViewPanel.depth = 0;
            ActivityWindowPanel.sortingOrder = 0;
            ActivityWindowPanel.depth = 0;
        }
        public override void DoItemAim()
        {
            // The scroll view sits two below ActivitiesPanelDepth; the window's sorting order is
            // three below while its depth is two below.
            scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
            StartCoroutine(ItemAim());

        }

        private IEnumerator ItemAim()
        {
            float mAimTime = 0;
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                TweenScale ts = cloneGameObject[i].GetComponent<TweenScale>();
                // Each row waits an extra 0.1 s, so the third row starts at 0.3 s, and each scales
                // over 0.5 s.
                mAimTime = (i + 1) * 0.1f;
                ts.ResetToBeginning();
                ts.delay = mAimTime;
                ts.duration = 0.5f;
                ts.enabled = true;
            }
            yield return null;
        }

        #region NormalPanel接口
        public override void Refresh()
        {
            setContent();
        }
        #endregion
    }
}
