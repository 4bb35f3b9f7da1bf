/*
 * Builds the list view for a time-limited gift-bag activity. Init finds or adds a SpringPanel
 * once. setContent then does a full rebuild: it destroys the previous rows, resets the model's
 * sort lists, clones the prefab once per item, lets each row register itself, and adopts the
 * combined list as cloneGameObject. Hide drops both panels to depth 0. DoItemAim raises the panels
 * and plays staggered scale tweens over the rows in sorted order. Refresh simply rebuilds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using GalveDor;

namespace SOLMEREN.Activity
{
    public class TimeLimitedGiftBagPanel : ActivityBasePanel
    {
        /// <summary>
        /// Used to pull the scroll view back to springPanelDefaultPos after a rebuild or an aim.
        /// </summary>
        private SpringPanel springPanel;
        Vector3 springPanelDefaultPos;

        //背景面板层级设置-改底板不刷新
        public UIPanel ActivityWindowPanel;
        
        public UIPanel scrollViewPanel;
        public GameObject prefabItem;
        public UILabel LabelDescribe;
        public UILabel LabelTime;

        /// <summary>
        /// Rows built by the last setContent, in display order. They are destroyed at the start of
        /// the next rebuild.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();


        // Use this for initialization
        public override void Init(int id, Transform parent)
        {
            // isCreated comes from the base class. The SpringPanel lookup runs only before
            // creation, and the component is added when missing so later target and enabled writes
            // always have one.
            if (!isCreated)
            {
                springPanel = scrollViewPanel.GetComponent<SpringPanel>();
                if (springPanel == null)
                {
                    springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
                }

                springPanelDefaultPos = new Vector3(0f, 0f, 0f);

            }

            base.Init(id, parent);
        }

        public override void setContent()
        {

            // Places the scroll view two below the controller depth. For example, a depth of 50
            // gives 48.
            scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            TimeLimitedGiftBagModel model = TimeLimitedGiftBagModel.GetOne(activityId);

            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                // Removes the rows built by the previous call before new ones are cloned.
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            // New lists are created before cloning, because each row's SetData appends itself to
            // one of them.
            model.SortAList = new List<GameObject>();
            model.SortBList = new List<GameObject>();


            // The template is active while cloning so the copies start active, and it is
            // deactivated afterwards so it does not appear in the grid.
            prefabItem.SetActive(true);
            foreach (KeyValuePair<int, string> pairs in model.GetItemListData())
            {
                GameObject newObject = Instantiate(prefabItem);
                newObject.transform.SetParent(prefabItem.transform.parent);
                // Parked far off-screen until the grid repositions it.
                newObject.transform.localPosition = new Vector3(4000, 2000);
                newObject.transform.localScale = Vector3.one;
                newObject.transform.localEulerAngles = Vector3.zero;
                // Adds this row to SortAList or SortBList according to its claim state.
                newObject.GetComponent<TimeLimitedGiftBagItem>().SetData(activityId, pairs.Key);
            }
            //排序
            model.SortAList.AddRange(model.SortBList);
            // After this line, cloneGameObject and model.SortAList are the same list, holding
            // unclaimed rows and then claimed ones.
            cloneGameObject = model.SortAList;

            prefabItem.SetActive(false);
            // Asks UIGrid to lay the children out again.
            prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            //Resume scrollviewPanel
            springPanel.target = springPanelDefaultPos;
            // Enabling the spring moves the scroll view back to the origin.
            springPanel.enabled = true;

            
            TextAddFunc.SetText(LabelTime, model.GetTimeString());
            TextAddFunc.SetText(LabelDescribe, model.GetDescription());
           

        }
        
        /// <summary>
        /// Acts only while shown. It resets the order and depth of both panels to 0.
        /// </summary>
        public override void Hide()
        {
            if (isShow)
            {
                isShow = false;
                scrollViewPanel.sortingOrder = 0;
                scrollViewPanel.depth = 0;

                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }
        



         //点项目滚轮设置层级位置
        public override void DoItemAim()
        {
            scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2; 
            // The window sits one sorting step below the scroll view (47 against 48 when the depth
            // is 50), but shares its depth.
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
                TweenScale tweenScale = cloneGameObject[i].GetComponent<TweenScale>();
                // Staggered start: the first row waits 0.1s and the fifth waits 0.5s, and each row
                // then scales for 0.5s.
                mAimTime = (i + 1) * 0.1f;
                tweenScale.ResetToBeginning();
                tweenScale.delay = mAimTime;
                tweenScale.duration =  0.5f;
                tweenScale.enabled = true;
            }
            // All tweens are configured in the first frame; the coroutine only yields once.
            yield return null;
        }


        public override void Refresh()
        {
            setContent();
        }
    }
}
