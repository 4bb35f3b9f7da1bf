/*
 * Builds the scrolling task list for one RushDaJiang activity and manages its draw order and entry
 * animation. setContent destroys the old rows and clones one RushItem per key returned by the
 * model's GetItemListData; the string values are not used. Each item adds itself to one of the
 * model's three sort lists, and those lists are joined into cloneGameObject, which ItemAim walks
 * to stagger scale tweens. Init must run first, because setContent and DoItemAim both use the
 * SpringPanel it sets up.
 */
namespace SOLMEREN.Activity
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using Demo.Lib;
	using GalveDor;

	public class RushDaJiangPanel : ActivityBasePanel
	{
		private SpringPanel springPanel;
		private Vector3 springPanelDefaultPos;
		public UIPanel ActivityWindowPanel;
		public UIPanel scrollViewPanel;
		public GameObject prefabItem;
		public UILabel LabelTips;
		public UILabel LabelDescribe;
		public UILabel LabelTime;
		private List<GameObject> cloneGameObject = new List<GameObject>();
		
		public override void Init(int id, Transform parent)
		{
			if (!isCreated) {
				// An existing SpringPanel is reused, and one is added only when the scroll view
				// has none.
				springPanel = scrollViewPanel.GetComponent<SpringPanel>();
				if (springPanel == null) {
					springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
				}
				springPanelDefaultPos = new Vector3(0, 0, 0);
			}
			base.Init(id, parent);
		}

		public override void setContent()
		{
			scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
			scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
			
			RushDaJiangModel model = RushDaJiangModel.GetOne(activityId);
			for (int i = 0; i < cloneGameObject.Count; i++)
			{
				// Removes the previous rows. Clear then empties the model's old SortAList, since
				// cloneGameObject points at that same list.
				Destroy(cloneGameObject[i]);
			}
			cloneGameObject.Clear();
			model.SortAList = new List<GameObject>();
			model.SortBList = new List<GameObject>();
			model.SortCList = new List<GameObject>();
			// The template is active only during cloning, so the clones start active while the
			// template stays hidden afterwards.
			prefabItem.SetActive(true);
			foreach (KeyValuePair<int, string> kv in model.GetItemListData())
			{
				GameObject go = GameObject.Instantiate(prefabItem) as GameObject;
				go.transform.SetParent(prefabItem.transform.parent);
				// Clones are parked off-screen until the grid repositions them.
				go.transform.localPosition = new Vector3(4000, 2000);
				go.transform.localScale = Vector3.one;
				go.transform.localEulerAngles = Vector3.zero;
				go.GetComponent<RushItem>().SetData(activityId,kv.Key);
			}
			// The order becomes finish-state rows, then in-progress rows, then claimed rows, and
			// the panel keeps that list for ItemAim.
			model.SortAList.AddRange(model.SortBList);
			model.SortAList.AddRange(model.SortCList);	            	
			cloneGameObject = model.SortAList;
			prefabItem.SetActive(false);
			prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			// Resetting the spring target to the origin scrolls the list back to its start.
			springPanel.target = springPanelDefaultPos;
			springPanel.enabled = true;
			//更新时间说明提示
			TextAddFunc.SetText(LabelTime, model.GetTimeString());
			TextAddFunc.SetText(LabelDescribe, model.GetDescription());
			TextAddFunc.SetText(LabelTips, model.GetTargetNum().ToString());
		}
		
		public override void Hide()
		{
			// Depths are reset only when the panel was showing, so repeated Hide calls do nothing
			// more.
			if (isShow) {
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
			// The window's sorting order is one below the scroll view's, while both depths equal
			// ActivitiesPanelDepth minus 2.
			ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
			ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
			springPanel.target = springPanelDefaultPos;
			springPanel.enabled = true;
			StartCoroutine (ItemAim());
		}
		
		IEnumerator ItemAim()
		{
			float mAimTime = 0f;
			// Row i waits (i + 1) × 0.1 s, so the third row starts at 0.3 s and finishes at 0.8 s.
			// Each row needs a TweenScale.
			for (int i = 0; i < cloneGameObject.Count; i++)
			{
				TweenScale item = cloneGameObject [i].GetComponent<TweenScale>();
				mAimTime = (i + 1) * 0.1f;
				item.ResetToBeginning ();
				item.delay = mAimTime;
				item.duration = 0.5f;
				item.enabled = true;
			}
			yield return null;
		}
		
		public override void Refresh()
		{
			// Refresh rebuilds the whole list.
			this.setContent();
		}
	}
}
