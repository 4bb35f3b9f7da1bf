/*
 * Fills a text label with a schedule of upcoming activities for one activity id, and moves its
 * window panel in front of or behind the main activities panel. DoItemAim brings it forward and
 * Hide resets it.
 */
using UnityEngine;
using System;

using SOLMEREN.UserInfo;
using SOLMEREN.Common;
using SOLMEREN.MonthCard;
using GalveDor;
using DG.Tweening;

namespace SOLMEREN.Activity
{
    using SOLMEREN.Bag;

    public class ActivitesForeshowPanel : ActivityBasePanel
    {
        public UIPanel ActivityWindowPanel;
        public GameObject mForeshow;

        public override void setContent()
        {
            // ResizeHeight with a maxLineCount of 0 lets the label grow downward to fit every
            // entry instead of cutting the list off.
            mForeshow.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
            mForeshow.GetComponent<UILabel>().maxLineCount = 0;

            string str = string.Empty;
            for (int i = 0; i < HuoDongYuGaoModel.GetOne(activityId).activitysName.Count; i++)
            {
                // Each entry keeps only the part of the time string between its first and second
                // colon, so "a:b" yields "b". A time string with no colon throws, and
                // activitysTime needs at least as many entries as activitysName.
                str += HuoDongYuGaoModel.GetOne(activityId).activitysTime[i].Split(':')[1]
                        + HuoDongYuGaoModel.GetOne(activityId).activitysName[i]
                        + "\r\n\r\n\r\n";
            }
            TextAddFunc.SetText(mForeshow.GetComponent<UILabel>(), str);
            mForeshow.SetActive(true);
        }

        public override void Hide()
        {
            if (isShow)
            {
                isShow = false;
                // The reset to 0 runs only when the panel was showing, so a second Hide call
                // changes nothing.
                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }

        //修改子界面的层级
        public override void DoItemAim()
        {
            // Placing the window two below the controller's depth keeps it behind the main
            // activities panel, which stays drawn on top.
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
        }
    }
}
