/*
 * Activity panel that lists rank rewards. setContent clones one BuyuRankGiftItem row per rank from
 * the model, lets the grid lay them out, springs the list back to the top and fills the time,
 * description and own-score labels. Each time the panel is shown, DoItemAim raises its panels just
 * under ActivitiesPanelDepth and plays a staggered scale-in on the rows. Refresh rebuilds the
 * whole list, and Hide zeroes both panels' order and depth.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Common;
using GalveDor;
using System.Collections.Generic;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    /// <summary>
    /// 捕鱼排行榜奖励界面
    /// </summary>
    public class BuyuRankGiftPanel : ActivityBasePanel
    {
        private SpringPanel springPanel;
        private Vector3 springPanelDefaultPos;

        /// <summary>
        /// The SpringPanel is fetched, or added, before base.Init because base.Init calls
        /// setContent on the first call and setContent uses it.
        /// </summary>
        public override void Init(int id, Transform parent)
        {
            if (!isCreated)
            {
                springPanel = scrollViewPanel.GetComponent<SpringPanel>();

                if (springPanel == null)
                {
                    springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();

                }

                // The default spring target is the scroll view's origin, used both after a rebuild
                // and on each show.
                springPanelDefaultPos = new Vector3(0, 0, 0);
            }
            base.Init(id, parent);
        }

        public UIPanel ActivityWindowPanel;
        public UIPanel scrollViewPanel;
        public GameObject prefabItem;

        public UILabel LabelTips2;//"我的珍珠数"
        public UILabel LabelDescribe;//"活动描述"
        public UILabel LabelTime;//活动时间

        /// <summary>
        /// Rows created by setContent; they are destroyed and rebuilt on every call, and ItemAim
        /// animates them.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();

        public override void setContent()
        {
            BuyuRankGiftModel buyuRankGiftModel = BuyuRankGiftModel.GetOne(activityId);
            for (int j = 0; j < cloneGameObject.Count; j++)
            {
                Destroy(cloneGameObject[j]);
            }
            cloneGameObject.Clear();
            // The template is activated while cloning so the clones start active, then hidden
            // again so it does not appear as a row.
            prefabItem.SetActive(true);
            foreach (BuyuRankGiftModel.RankInfo info in buyuRankGiftModel.rankInfoslist)
            {
                GameObject go = Instantiate(prefabItem) as GameObject;
                go.transform.SetParent(prefabItem.transform.parent);
                // Clones start far off to the side until the grid repositions them.
                go.transform.localPosition = new Vector3(4000,2000);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.GetComponent<BuyuRankGiftItem>().SetData(activityId,info);

                cloneGameObject.Add(go);
                go.SetActive(true);
            }
            prefabItem.SetActive(false);
            prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;

            LabelTime.SetText(buyuRankGiftModel.GetTimeString());
            LabelDescribe.SetText(buyuRankGiftModel.GetDescription());
            LabelTips2.SetText(buyuRankGiftModel.SelfScore.ToString());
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
            }
        }

        public override void DoItemAim()
        {
            scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            // The scroll view's sortingOrder is one above the window's, so the rows draw over the
            // window background; both use depth ActivitiesPanelDepth - 2.
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

            springPanel.target = springPanelDefaultPos;
            springPanel.enabled = true;
            StartCoroutine(ItemAim());
        }

        /// <summary>
        /// Row i starts after (i + 1) * 0.1 s and scales for 0.5 s, so the third row starts at 0.3
        /// s. Every row needs a TweenScale component, and ResetToBeginning replays the tween each
        /// time the panel is shown.
        /// </summary>
        IEnumerator ItemAim()
        {
            float mAimTime = 0;
            //动画
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                TweenScale tweenScale = cloneGameObject[i].GetComponent<TweenScale>();
                mAimTime = (i + 1) * 0.1f;
                tweenScale.ResetToBeginning();
                tweenScale.delay = mAimTime;
                tweenScale.duration = 0.5f;
                tweenScale.enabled = true;

            }
            yield return null;
        }

        public override void Refresh()
        {
            setContent();
        }
    }
}
