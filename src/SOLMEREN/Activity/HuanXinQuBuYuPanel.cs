/*
 * Ranking activity panel. Init sets the panel up once, then on every call shows it, raises its
 * depths and requests user info for the activity id. setContent rebuilds one HuanXinQuBuYuItem
 * clone per RankInfo under the prefab's parent. Refresh follows that with DoItemAim, which springs
 * the list to its default position and plays staggered scale tweens on the clones. Hide lowers the
 * depths and destroys the clones.
 */
using System.Collections.Generic;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Activity
{
    public class HuanXinQuBuYuPanel : ActivityBasePanel
    {
        public UIPanel ActivityWindowPanel;
        public UIPanel scrollViewPanel;
        SpringPanel springPanel;
        Vector3 springPanelDefaultPos;
        public GameObject prefabItem;
        public UILabel LabelTips2;
        public UILabel LabelDescribe;
        public UILabel LabelTime;

        private List<GameObject> cloneGameObject = new List<GameObject>();

        public override void Init(int id, Transform parent)
        {
            // Setup runs only on the first Init. A SpringPanel is added if the scroll view has
            // none, because setContent and DoItemAim both drive it.
            if (isCreated == false)
            {
                springPanel = scrollViewPanel.GetComponent<SpringPanel>();
                if (springPanel == null)
                {
                    springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
                }
                springPanelDefaultPos = new Vector3(0, -15, 0);
                this.transform.SetParent(parent);
                this.transform.localPosition = Vector3.zero;
                this.transform.localScale = Vector3.one;
                this.transform.localEulerAngles = Vector3.zero;
                activityId = id;
                SetTopTitle();
                prefabItem.SetActive(false);
            }

            Show();
            isCreated = true;
            UpDepth();
            Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(id);
        }


        public override void setContent()
        {
            HuanXinQuBuYuModel model = HuanXinQuBuYuModel.GetOne(activityId);
            for (int index = 0; index < cloneGameObject.Count; index++)
            {
                GameObject.Destroy(cloneGameObject[index]);
            }
            cloneGameObject.Clear();
            // The prefab is activated while cloning so every clone starts active, then deactivated
            // again after the loop.
            prefabItem.SetActive(true);
            foreach (HuanXinQuBuYuModel.RankInfo item in model.rankInfoslist)
            {
                GameObject go = GameObject.Instantiate(prefabItem);
                go.transform.SetParent(prefabItem.transform.parent);
                // Clones start at (4000, 2000) until the grid repositions them, which the
                // repositionNow request below triggers.
                go.transform.localPosition = new Vector3(4000, 2000);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;

                go.GetComponent<HuanXinQuBuYuItem>().SetData(item);
                cloneGameObject.Add(go);
            }
            prefabItem.SetActive(false);
            prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // Enabling the SpringPanel with springPanelDefaultPos (0, -15, 0) moves the scroll
            // view back to that position after the list changes.
            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
            SetTopTitle();
        }

        private void SetTopTitle()
        {
            HuanXinQuBuYuModel model = HuanXinQuBuYuModel.GetOne(activityId);
            TextAddFunc.SetText(LabelTime, model.GetTimeString());
            TextAddFunc.SetText(LabelDescribe, model.GetDescription());
            TextAddFunc.SetText(LabelTips2, Lib.NumberUtil.ToWan(model.SelfScore, 1) + "条");
        }

        public override void Hide()
        {
            if (isShow)
            {
                isShow = false;
                scrollViewPanel.sortingOrder = 0;
                scrollViewPanel.depth = 0;
                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
                for (int index = 0; index < cloneGameObject.Count; index++)
                {
                    GameObject.Destroy(cloneGameObject[index]);
                }
                cloneGameObject.Clear();
            }
        }
        private void UpDepth()
        {
            // The scroll view sits one order above the window panel: ActivitiesPanelDepth - 2
            // versus - 3, so a depth of 100 gives 98 and 97.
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

        /// <summary>
        /// All tweens are configured before the single yield, so the work happens when
        /// StartCoroutine is called. Clone i waits (i + 1) * 0.1 s, so the third clone starts at
        /// 0.3 s and ends at 0.8 s. Each clone needs a TweenScale.
        /// </summary>
        private System.Collections.IEnumerator ItemAim()
        {
            float mAimTime = 0;
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                TweenScale tweenScale = cloneGameObject[i].GetComponent<TweenScale>();
                mAimTime = (i + 1) * 0.1f;
                tweenScale.delay = mAimTime;
                tweenScale.duration = 0.5f;
                tweenScale.ResetToBeginning();
                tweenScale.PlayForward();
                tweenScale.enabled = true;
            }
            yield return null;
        }

        public override void Refresh()
        {
            setContent();
            DoItemAim();
        }
    }
}
