/*
 * Shows a single reward activity with a target amount. It displays the target, a fixed set of
 * configured reward items, a progress text and bar comparing the current amount with the target,
 * and a claim button. setContent reads everything from ShenMiBaoZangModel and then calls BtnState
 * and RefreshDot, in that order; both read the same model and rely on the current amount BtnState
 * may have just changed. The claim button sends operation 1 for this activity with an empty
 * string.
 */
namespace SOLMEREN.Activity {
    using System.Collections.Generic;
    using Common;
    using Lib;
    using GalveDor;

    using UnityEngine;

    public class ShenMiBaoZangPanel : ActivityBasePanel {
        public UILabel LeiJiNum;     //累计元宝数额
        public GameObject[] items;   //item
        public GameObject weiwanchengBtn;
        public GameObject lingquBtn;
        public UILabel chongzhiNum;
        public UILabel activityTime;
        public GameObject jinDu;
        public UIPanel ActivityWindowPanel;
        private List<ItemsConfig> lstGiftsData = new List<ItemsConfig>();
        /// <summary>
        /// Full bar width in pixels, passed to ViewUtil.setJinDuTiao together with the current and
        /// target amounts.
        /// </summary>
        private float barWidth = 488;       // 进度条的宽

        void Start() {
            // Only the claim button gets a handler; the other button only shows status text.
            UIEventListener.Get(lingquBtn.gameObject).onClick = OnLingQuClick;
        }

        public override void Init(int id, Transform parent) {
            base.Init(id, parent);
        }

        public override void setContent() {
            var shenMiBaoZangModel = ShenMiBaoZangModel.GetOne(activityId);
            //更新时间说明提示
            TextAddFunc.SetText(activityTime, shenMiBaoZangModel.GetTimeString());
            TextAddFunc.SetText(LeiJiNum, shenMiBaoZangModel.leiJiNum.ToString());
            lstGiftsData = shenMiBaoZangModel.GetItemsConfig();
            // Fills one slot per entry in items, so the model's config list must have at least
            // items.Length entries; any extra entries are ignored.
            for (int i = 0; i < items.Length; i++) {
                items[i].GetComponent<ShenMiBaoZangItem>().SetData(lstGiftsData[i]);
            }

            // The progress text reads current/target, for example 300/500.
            TextAddFunc.SetText(chongzhiNum, shenMiBaoZangModel.chongzhiNum.ToString() + "/" + shenMiBaoZangModel.leiJiNum.ToString());
            ViewUtil.setJinDuTiao(jinDu, shenMiBaoZangModel.chongzhiNum, shenMiBaoZangModel.leiJiNum, barWidth);
            BtnState();
            RefreshDot();
        }

        void OnLingQuClick(GameObject go) {
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(activityId, 1, string.Empty);
        }

        public void BtnState() {
            // Starts from the not-reached look before the model is checked.
            weiwanchengBtn.SetActive(true);
            lingquBtn.SetActive(false);
            weiwanchengBtn.GetComponentInChildren<UILabel>().text = "未达成";
            ShenMiBaoZangModel model = ShenMiBaoZangModel.GetOne(activityId);
            // A rewardGetStatus of 1 takes priority over the amount check, so a claimed reward
            // keeps the claim button hidden and shows the claimed text.
            if (model.rewardGetStatus == 1) {
                weiwanchengBtn.SetActive(true);
                lingquBtn.SetActive(false);
                weiwanchengBtn.GetComponentInChildren<UILabel>().text = "已领取";
            }
            else if (model.chongzhiNum >= model.leiJiNum) {
				// Clamps the stored current amount to the target. With 650 against a target of
				// 500, the model is left at 500, so the next setContent shows 500/500 and a full
				// bar.
				model.chongzhiNum = model.leiJiNum;
	            weiwanchengBtn.SetActive(false);
	            lingquBtn.SetActive(true);
            }
            else {
                weiwanchengBtn.GetComponentInChildren<UILabel>().text = "未达成";
                weiwanchengBtn.SetActive(true);
                lingquBtn.SetActive(false);
            }
        }

        public void RefreshDot()
        {
            ShenMiBaoZangModel model = ShenMiBaoZangModel.GetOne(activityId);
            // The red dot uses only the reached test and ignores rewardGetStatus. Because it sits
            // under lingquBtn, it is visible only when BtnState has shown that button.
            lingquBtn.transform.Find("RedDot").gameObject.SetActive(model.chongzhiNum >= model.leiJiNum);
        }

        public override void DoItemAim()
        {
            // Only the window panel is raised here: sorting order ActivitiesPanelDepth minus 3,
            // depth minus 2.
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
        }

        public override void Hide()
        {
            if (isShow)
            {
                isShow = false;
                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }

        public override void Refresh() {
            // Refresh redraws labels, items, bar, button and dot from the model.
            this.setContent();
        }
    }
}
