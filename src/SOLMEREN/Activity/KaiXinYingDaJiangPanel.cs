/*
 * Shows the reward task list for one activity in a scrolling grid. The first Init call does
 * one-time setup: it finds or adds a SpringPanel, sets the parent and hides the row template.
 * Every call then shows the panel, raises its depth and requests user info from the server.
 * setContent destroys old rows and clears the model's sort lists, then creates one row per
 * detailCfgList entry paired with prizeGetStatusList at the same index. It takes the row order
 * from the model's combined sort lists and springs the scroll view back to its default position.
 * DoItemAim replays a staggered scale tween on those rows.
 */
using SOLMEREN.Lib;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using System.Collections;
using GalveDor;

namespace SOLMEREN.Activity
{
    /// <summary>
    /// 开心赢大奖
    /// </summary>
    public class KaiXinYingDaJiangPanel : ActivityBasePanel
    {
        List<GameObject> cloneGameObject = new List<GameObject>();
        SpringPanel springPanel;
        Vector3 springPanelDefaultPos;

        public UIPanel ActivityWindowPanel;
        public UIPanel scrollViewPanel;
        public GameObject prefabItem;
        public UILabel LabelTips1;
        public UILabel LabelTips2;
        public UILabel LabelDescribe;
        public UILabel LabelTime;

        public override void Init(int id, Transform parent)
        {
            if (!isCreated)
            {
                // A SpringPanel is added when missing, so the scroll position can be reset by
                // setting its target.
                springPanel = scrollViewPanel.GetComponent<SpringPanel>();
                if (springPanel == null)
                {
                    springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
                }
                springPanelDefaultPos = new Vector3(0, -13, 0);
                transform.SetParent(parent);
                transform.localPosition = Vector3.zero;
                transform.localScale = Vector3.one;
                transform.localEulerAngles = Vector3.zero;

                activityId = id;
			
                SetTopTitle();
         

               
                prefabItem.SetActive(false);
            }
            Show();
            // isCreated is set after the first pass. Later calls skip setup but still show the
            // panel, raise depth and request data.
            isCreated = true;
            UpDepth();

            ActivityNet.Instance.Send_Activity_UserInfo(id); ;
        }
        public override void setContent()
        {
            KaiXinYingDaJiangModel model = KaiXinYingDaJiangModel.GetOne(activityId);

            foreach (GameObject go in cloneGameObject)
            {
                Destroy(go);
            }
            cloneGameObject.Clear();


            // The sort lists are emptied before rows are built, because each row's SetData appends
            // itself to one of them.
            model.NewAllSortLists();
            for (int i = 0; i <model.detailCfgList.Count; i++)
            {
                GameObject go = Instantiate(prefabItem);
                go.transform.SetParent(prefabItem.transform.parent);
                go.transform.localPosition = new Vector3(4000, 2000);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                // Both lists are read at index i, so prizeGetStatusList needs at least as many
                // entries as detailCfgList.
                go.GetComponent<KaiXinYingDaJiangItem>().SetData(activityId, model.detailCfgList[i], model.prizeGetStatusList[i]);
                go.SetActive(true);
            }
            // The kept row list, which ItemAim animates, comes from the model in the order
            // AddRangeAllSortList returns.
            cloneGameObject = model.AddRangeAllSortList();

            prefabItem.SetActive(false);
            prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
            SetTopTitle();
        }


        private void SetTopTitle()
        {
            KaiXinYingDaJiangModel model = KaiXinYingDaJiangModel.GetOne(activityId);
            LabelTime.SetText(model.GetTimeString());
            LabelDescribe.SetText(model.GetDescription());
            LabelTips2.SetText(NumberUtil.ToWan(model.SelfScore, 1));
            LabelTips1.SetText(model.ScoreDesTxt);
        }

     

        public override void Hide()
        {
            if (isShow)
            {
                isShow = false;
                scrollViewPanel.sortingOrder = 0;
                scrollViewPanel. depth = 0;
                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }

        private  void UpDepth()//激活面板时活动面板相关UIPanel深度调整
        {

            // With ActivitiesPanelDepth 100, the scroll view gets 98 and the window 97, both below
            // the activities panel.
            scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
        }

        public override void DoItemAim()
        {
            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
           
            StartCoroutine(ItemAim());
        }

        IEnumerator ItemAim()
        {
            float mAimTime = 0;
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                TweenScale aim = cloneGameObject[i].GetComponent<TweenScale>();

                // Each row starts 0.1 s after the one before it, so the third row starts at 0.3 s,
                // and each scales over 0.5 s.
                mAimTime = (i + 1) * 0.1f;
                aim.ResetToBeginning();
                aim.delay = mAimTime;
                aim.duration = 0.5f;
                aim.enabled = true;
            }

            // All tweens are set up in one frame, and the coroutine ends after a single yield.
            yield return null;
        }

        public override void Refresh()
        {
            // Rebuilds the rows, then replays their entrance animation.
            setContent();
            DoItemAim();
        }
    }
}
