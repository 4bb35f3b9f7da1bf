/*
 * Builds the treasure-gift activity's scrolling list of items and animates it. Each setContent
 * destroys the clones from the last build and resets the model's three sort lists. It then creates
 * one TreasureGiftItem per entry in the model's item data and joins SortA, SortB and SortC, in
 * that order, into the tracked clone list. That joined list is what the next rebuild destroys and
 * what ItemAim animates in order. DoItemAim raises the panel depths and staggers a scale tween
 * over the items, and Hide drops the depths back to 0.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Activity
{
    public class TreasureGiftPanel : ActivityBasePanel
    {
        /// <summary>
        /// Taken from the scroll view, or added to it once in Init; setContent and DoItemAim use it
        /// to spring the list back to springPanelDefaultPos.
        /// </summary>
        private SpringPanel springPanel;
        private Vector3 springPanelDefaultPos;
        public UIPanel ActivityWindowPanel;
        public UIPanel scrollViewPanel;
        public GameObject prefabItem;
        public UILabel LabelTips;
        public UILabel LabelDescribe;
        public UILabel LabelTime;

        /// <summary>
        /// Clones from the last build; setContent replaces it with the model's joined sort list, so
        /// only objects placed in those lists are destroyed later or animated.
        /// </summary>
        List<GameObject> cloneGameObject = new List<GameObject>();

        public override void Init(int id, Transform parent)
        {
            // Looks up or adds the spring and fixes its target only while isCreated is false,
            // before the base Init runs.
            if (!isCreated)
            {
                springPanel = scrollViewPanel.GetComponent<SpringPanel>();
                if (springPanel == null)
                {
                    springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
                }

                springPanelDefaultPos = new Vector3(0, -131, 0);
            }

            base.Init(id, parent);
        }

        //消息响应之后刷新界面
        public override void setContent()
        {
            // Keeps the scroll view two below the activities panel depth, e.g. a depth of 100
            // gives 98 for both sortingOrder and depth.
            scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            var taGiftModel = TreasureGiftModel.GetOne(activityId);

            // 清除旧的itemList
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            // Fresh lists before any item is created, so SetData calls during this build fill
            // empty lists rather than adding to the last build's objects.
            taGiftModel.SortAList = new List<GameObject>();
            taGiftModel.SortBList = new List<GameObject>();
            taGiftModel.SortCList = new List<GameObject>();

            // The template is made active so its clones start active, and it is switched off again
            // once all copies exist so the hidden template stays out of view.
            prefabItem.SetActive(true);

            foreach (KeyValuePair<int, string> itemData in taGiftModel.GetItemListData())
            {
                GameObject go = Instantiate(prefabItem);
                go.transform.SetParent(prefabItem.transform.parent);
                // Each clone starts far off screen until the grid repositions it.
                go.transform.localPosition = new Vector3(4000f, 2000f);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;

                TreasureGiftItem giftItem = go.GetComponent<TreasureGiftItem>();
                giftItem.SetData(activityId, itemData.Key);
            }

            // Order after the join is SortA, then SortB, then SortC; this order sets each item's
            // delay in ItemAim.
            taGiftModel.SortAList.AddRange(taGiftModel.SortBList);
            taGiftModel.SortAList.AddRange(taGiftModel.SortCList);
            cloneGameObject = taGiftModel.SortAList;

            prefabItem.SetActive(false);

            // Asks the parent UIGrid to lay out its children again now that the set of items has
            // changed.
            prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;

            TextAddFunc.SetText(LabelTime, taGiftModel.GetTimeString());
            TextAddFunc.SetText(LabelDescribe, taGiftModel.GetDescription());
            // The target number is shown as plain digits, with no ToWan formatting.
            TextAddFunc.SetText(LabelTips, taGiftModel.GetTargetNum().ToString());
        }

        public override void Hide()
        {
            // Depths are reset only when the panel is showing, so a second Hide does nothing.
            if (isShow == true)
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
            scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            // 排序动画
            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
            StartCoroutine(ItemAim());
        }

        /// <summary>
        /// Item i gets a delay of (i + 1) * 0.1 seconds and a 0.5 second run, e.g. the third item
        /// starts at 0.3 s; every tween is set up at once and the coroutine ends after one frame,
        /// so each item needs a TweenScale component.
        /// </summary>
        IEnumerator ItemAim()
        {
            float mAimTime = 0;

            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                TweenScale tween = cloneGameObject[i].GetComponent<TweenScale>();
                mAimTime = (i + 1) * 0.1f;
                tween.ResetToBeginning();
                tween.delay = mAimTime;
                tween.duration = 0.5f;
                tween.enabled = true;
            }
            yield return null;
        }

        //消息响应之后刷新界面
        public override void Refresh()
        {
            // A refresh rebuilds the whole list through setContent.
            setContent();
        }
    }
}
