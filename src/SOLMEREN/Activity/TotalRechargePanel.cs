/*
 * Builds the list view for a cumulative-recharge activity. Init prepares a SpringPanel once.
 * setContent destroys the old rows, gives TotalRechargeModel three fresh sort lists, clones the
 * prefab per item, and joins the lists in the order ready, in progress, claimed. That joined list
 * becomes cloneGameObject. It also fills the time, description and target labels. Hide and
 * DoItemAim adjust the sorting of the scroll view and the window, and DoItemAim plays staggered
 * scale tweens. Refresh reruns setContent.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using System.Collections;
using GalveDor;


namespace SOLMEREN.Activity
{
    public class TotalRechargePanel : ActivityBasePanel
    {
        /// <summary>
        /// Used to spring the scroll view back to springPanelDefaultPos.
        /// </summary>
        private SpringPanel springPanel;
        Vector3 springPanelDefaultPos;

        //背景面板层级设置-改底板不刷新
        public UIPanel ActivityWindowPanel;
        
        public UIPanel scrollViewPanel;
        public GameObject prefabItem;
        public UILabel LabelTips;
        public UILabel LabelDescribe;
        public UILabel LabelTime;

        /// <summary>
        /// Rows from the last setContent in display order, destroyed on the next rebuild.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();

        // Use this for initialization
        public override void Init(int id, Transform parent)
        {
            // The SpringPanel is looked up, or added when absent, only while isCreated is false.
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
            // Scroll view set two below the controller depth, for example 48 when the depth is 50.
            scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            TotalRechargeModel taskModel = TotalRechargeModel.GetOne(activityId);


            //删除cloneItem
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                // Removes the rows of the previous build.
                Destroy(cloneGameObject[i]);
            }
            //清除list
            cloneGameObject.Clear();
            // Replaced before cloning because each row's SetData appends itself to one of these
            // lists.
            taskModel.SortAList = new List<GameObject>();
            taskModel.SortBList = new List<GameObject>();
            taskModel.SortCList = new List<GameObject>();


            // Active during cloning so the copies start active, then hidden so the template stays
            // out of the grid.
            prefabItem.SetActive(true);
            foreach (KeyValuePair<int, string> pairs in taskModel.GetItemListData())
            {
                GameObject newObject = Instantiate(prefabItem);
                newObject.transform.SetParent(prefabItem.transform.parent);
                // Off-screen until the grid repositions it.
                newObject.transform.localPosition = new Vector3(4000, 2000);
                newObject.transform.localScale = Vector3.one;
                newObject.transform.localEulerAngles = Vector3.zero;
                // Files the row into SortAList, SortBList or SortCList.
                newObject.GetComponent<TotalRechargeItem>().SetData(activityId, pairs.Key);

            }
            //排序
            taskModel.SortAList.AddRange(taskModel.SortBList);
            // The final order is ready, then in progress, then claimed. cloneGameObject becomes
            // this same list object.
            taskModel.SortAList.AddRange(taskModel.SortCList);
            cloneGameObject = taskModel.SortAList;
            prefabItem.SetActive(false);
            // Requests a fresh grid layout.
            prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            //Resume scrollviewPanel
            springPanel.target = springPanelDefaultPos;
            // Springs the scroll view back to the origin.
            springPanel.enabled = true;

            TextAddFunc.SetText(LabelTime, taskModel.GetTimeString());
            TextAddFunc.SetText(LabelDescribe, taskModel.GetDescription());
            // The target amount is formatted by NumberUtil.ToWan with argument 1.
            TextAddFunc.SetText(LabelTips, NumberUtil.ToWan(taskModel.GetTargetNum(), 1));

            
        }


        /// <summary>
        /// Only acts while shown, and resets both panels to order and depth 0.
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
            // The window is one sorting step below the scroll view but shares its depth, for
            // example 47 and 48 when the depth is 50.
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
                // The first row starts after 0.1s and the n-th after n×0.1s. Each row runs for
                // 0.5s.
                mAimTime = (i + 1) * 0.1f;
                tweenScale.ResetToBeginning();
                tweenScale.delay = mAimTime;
                tweenScale.duration =  0.5f;
                tweenScale.enabled = true;
            }
            // Everything is set up in one frame before the single yield.
            yield return null;
        }
        
        public override void Refresh()
        {
            setContent();
        }
    }
}
