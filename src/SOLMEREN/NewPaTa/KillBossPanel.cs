/*
 * Panel for a kill-boss activity. setContent writes the title into LabelTitle and its "Title2"
 * child, writes the description, and hands one reward-map target id to each fixed KillBossItem
 * slot. Refresh re-runs setContent so new claim state from the model reaches the rows.
 */
using System.Collections.Generic;
using SOLMEREN;
using GalveDor;
using SOLMEREN.NewPaTa;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    public class KillBossPanel : NewPaTaBasePanel
    {



        public UIPanel ActivityWindowPanel;
        public UILabel LabelTips;
        public UILabel LabelTitle;
        public GameObject[] BossItemList;

        List<GameObject> cloneGameObject = new List<GameObject>();

        public override void Init(int id, Transform parent)
        {
            base.Init(id, parent);
        }

        public override void setContent()
        {
            KillBossModel model = KillBossModel.GetOne(base.activityId);
            TextAddFunc.SetText(LabelTitle, model.GetTitle());
            TextAddFunc.SetText(LabelTitle.transform.Find("Title2").GetComponent<UILabel>() , model.GetTitle());
            TextAddFunc.SetText(LabelTips, model.GetDescription());
            int i = 0;
            // Slots are filled only when there are at least as many targets as slots: with 3
            // targets and 4 slots none are set, and with 5 targets and 4 slots the first 4 targets
            // in enumeration order are used.
            if (model.GetItemListData().Count >= BossItemList.Length)
            {
                foreach (var k in model.GetItemListData())
                {
                    if (i >= BossItemList.Length)
                    {
                        break;
                    }
                    BossItemList[i].GetComponent<KillBossItem>().SetData(activityId,k.Key);
                    i++;
                }
            }
        }



        public override void Hide()
        {
            // Only clears isShow, so the next Init→Show call runs SetActive(true) again; the
            // GameObject's active state itself is left as is.
            if (isShow)
            {
                isShow = false;
            }
        }

        public override void DoItemAim()
        {
        }

        public override void Refresh()
        {
            setContent();
        }

    }
}
