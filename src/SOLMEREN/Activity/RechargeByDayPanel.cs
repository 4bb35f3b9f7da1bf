/*
 * Builds the scrolling task list for one recharge-by-day activity and manages its draw order and
 * entry animation. setContent destroys the previous rows and clones one row per key in the model's
 * config dictionary. Each RechargeByDayTaskItem adds itself to one of the model's three sort
 * lists, and the panel joins those lists into the display order it keeps in cloneGameObject.
 * ItemAim walks that list to stagger scale tweens. Init must run before setContent or DoItemAim,
 * because both use the SpringPanel that Init finds or adds.
 */
namespace SOLMEREN.Activity {
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using Demo.Lib;
	using GalveDor;

	public class RechargeByDayPanel : ActivityBasePanel {
		private SpringPanel springPanel;
		private Vector3 springPanelDefaultPos;
		public UIPanel ActivityWindowPanel;
		public UIPanel scrollViewPanel;
		public GameObject prefabItem;
		public UILabel LabelTips;
		public UILabel LabelDescribe;
		public UILabel LabelTime;
		private List<GameObject> cloneGameObject = new List<GameObject>();

		public override void Init(int id, Transform parent) {
			if (!isCreated) {
				// An existing SpringPanel on the scroll view is reused, and one is added only when
				// none is found.
				springPanel = scrollViewPanel.GetComponent<SpringPanel>();
				if (springPanel == null) {
					springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
				}
				springPanelDefaultPos = new Vector3(0, 0, 0);
			}
			base.Init(id, parent);
		}

		public override void setContent() {
			scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
			scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

			RechargeByDayModel model = RechargeByDayModel.GetOne(this.activityId);
			// These are the rows from the previous build. Clear then empties that same list
			// object, which was the model's old SortAList, before the model gets fresh lists
			// below.
			for(int i = 0; i < cloneGameObject.Count;i++){
				Destroy(cloneGameObject[i]);
			}
			cloneGameObject.Clear();
			model.SortAList = new List<GameObject>();
			model.SortBList = new List<GameObject>();
			model.SortCList = new List<GameObject>();
			// The template is switched on only while cloning, so the clones start active. It is
			// switched off again afterwards so the template itself stays hidden in the grid.
			prefabItem.SetActive(true);
			foreach (KeyValuePair<int, LeiChongAgainConfig> kv in model.leiChongConfigDic) {
				GameObject go = GameObject.Instantiate (prefabItem) as GameObject;
				go.transform.SetParent(prefabItem.transform.parent);
				// Clones start far off-screen, and the grid gives them their real positions when
				// it repositions.
				go.transform.localPosition = new Vector3(4000, 2000);
				go.transform.localScale = Vector3.one;
				go.transform.localEulerAngles = Vector3.zero;
				go.GetComponent<RechargeByDayTaskItem>().SetData(activityId, kv.Key);
			}
			// Each SetData call above added its row to exactly one list, so the joined order is
			// finish-state rows, then in-progress rows, then claimed rows.
			model.SortAList.AddRange(model.SortBList);
			model.SortAList.AddRange(model.SortCList);
			cloneGameObject = model.SortAList;
			prefabItem.SetActive(false);
			prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			//重置排列
			springPanel.target = springPanelDefaultPos;
			springPanel.enabled = true;
			//更新时间说明提示
			TextAddFunc.SetText(LabelTime, model.GetTimeString());
			TextAddFunc.SetText(LabelDescribe, model.GetDescription());
			TextAddFunc.SetText(LabelTips, model.userInfo.targetNum.ToString());
		}

		public override void Hide() {
			if (isShow) {
				isShow = false;
				// Both panels are reset to 0 only if the panel was showing, so a second Hide
				// changes nothing.
				scrollViewPanel.sortingOrder = 0;
				scrollViewPanel.depth = 0;
				ActivityWindowPanel.sortingOrder = 0;
				ActivityWindowPanel.depth = 0;
			}
		}

		public override void DoItemAim() {
			scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
			scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
			// The window's sorting order sits one below the scroll view's, while both depths are
			// ActivitiesPanelDepth minus 2.
			ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
			ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
			springPanel.target = springPanelDefaultPos;
			springPanel.enabled = true;
			StartCoroutine (ItemAim());
		}

		IEnumerator ItemAim() {
			float mAimTime = 0f;
			// Each row's delay grows by 0.1 s, so row 0 starts at 0.1 s and row 4 at 0.5 s. With a
			// 0.5 s duration, row 4 finishes at 1.0 s. Every row must carry a TweenScale.
			for (int i = 0; i < cloneGameObject.Count; i++) {
				var item = cloneGameObject [i].GetComponent<TweenScale> ();
				mAimTime = (i + 1) * 0.1f;
				item.ResetToBeginning ();
				item.delay = mAimTime;
				item.duration = 0.5f;
				item.enabled = true;
			}
			// All tweens are set up within a single frame; the one yield is only there because the
			// method is a coroutine.
			yield return null;
		}

		public override void Refresh() {
			// Refresh rebuilds every row from scratch rather than updating rows in place.
			this.setContent();
		}

	}
}
