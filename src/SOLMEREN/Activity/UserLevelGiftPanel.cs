/*
 * Builds the user-level-gift activity's list and plays its entry animation. Each setContent
 * destroys the previous clones and resets the model's sort lists. It then creates one
 * UserLevelGiftItem per model entry, and each item's SetData files itself into SortA (finished),
 * SortB (in progress) or SortC (claimed). Joining those lists gives the tracked clone list, in
 * finished, in-progress, claimed order, which the next rebuild destroys and ItemAim animates.
 * DoItemAim sets panel depths, and Hide resets them to 0.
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
    public class UserLevelGiftPanel : ActivityBasePanel
    {
        /// <summary>
        /// Found on or added to the scroll view in Init, then used to spring the list back to the
        /// origin.
        /// </summary>
        private SpringPanel springPanel;
        private Vector3 springPanelDefaultPos;
        public UIPanel ActivityWindowPanel;
        public UIPanel scrollViewPanel;
        public GameObject prefabItem;
        public UILabel LabelDescribe;
        /// <summary>
        /// Holds the joined sort list from the last build, so it holds every row, because
        /// UserLevelGiftItem.SetData adds each row to one of the three lists.
        /// </summary>
        List<GameObject> cloneGameObject = new List<GameObject>();

        public override void Init(int id, Transform parent)
        {
            if (!isCreated)
            {
                springPanel = scrollViewPanel.GetComponent<SpringPanel>();
                if (springPanel == null)
                {
                    springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
                }

                // The spring target is the origin.
                springPanelDefaultPos = new Vector3(0, 0, 0);
            }

            base.Init(id, parent);
        }

        //消息响应之后刷新界面
        public override void setContent()
        {
            var m = UserLevelGiftModel.GetOne(activityId);

            // 清除旧的itemList
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            // Reset before items are created because SetData appends each row to one of these
            // lists.
            m.SortAList = new List<GameObject>();
            m.SortBList = new List<GameObject>();
            m.SortCList = new List<GameObject>();

            prefabItem.SetActive(true);
            foreach (KeyValuePair<int, string> itemData in m.GetItemListData())
            {
                GameObject go = Instantiate(prefabItem);
                go.transform.SetParent(prefabItem.transform.parent);
                go.transform.localPosition = new Vector3(4000f, 2000f);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;

                UserLevelGiftItem giftItem = go.GetComponent<UserLevelGiftItem>();
                giftItem.SetData(activityId, itemData.Key);
            }

            // Finished rows first, then in-progress rows, then claimed ones; ItemAim staggers them
            // in this order.
            m.SortAList.AddRange(m.SortBList);
            m.SortAList.AddRange(m.SortCList);
            cloneGameObject = m.SortAList;

            prefabItem.SetActive(false);
            prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            // The grid's container is moved 35 units down on every build, and the spring brings
            // the scroll view back to the origin.
            prefabItem.transform.parent.localPosition = new Vector3(0f, -35f, 0f);
            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
            TextAddFunc.SetText(LabelDescribe, m.GetDescription());
        }

        public override void Hide()
        {
            if (isShow == true)
            {
                // Runs only while shown, so repeat calls do nothing.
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
            // Window sortingOrder sits three below the activities depth while its depth sits two
            // below, e.g. 100 gives 97 and 98.
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            // 排序动画
            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
            StartCoroutine(ItemAim());
        }

        /// <summary>
        /// Row i is delayed (i + 1) * 0.1 s with a 0.5 s duration, e.g. the fifth row starts at 0.5
        /// s; every row needs a TweenScale.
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
            // Refresh rebuilds the whole list.
            setContent();
        }
    }
}
