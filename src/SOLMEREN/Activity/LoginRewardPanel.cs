/*
 * Builds and animates the login-reward list for one activity. setContent rebuilds the rows from
 * LoginRewardModel, and each LoginRewardItem appends itself to one of four model sort lists. The
 * lists are joined in finished, in-progress, claimed and notGet order, and the joined list becomes
 * the rows ItemAim animates. DoItemAim raises the panel depths, springs the scroll view back to
 * the origin and starts the staggered tween, while Hide resets the depths to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Lobby;
using GalveDor;
using SOLMEREN.Lib;
namespace SOLMEREN.Activity
{
	public class LoginRewardPanel : ActivityBasePanel
	{
		SpringPanel springPanel;
		Vector3 springPanelDefaultPos;
		
		public UIPanel scrollViewPanel;
		public UIPanel ActivityWindowPanel;
		public GameObject prefabItem;
		public UILabel LabelDescribe;
		public UILabel LabelTime;
		List<GameObject> cloneGameObject = new List<GameObject>();
		public override void Init(int id, Transform parent)
		{
			if (!isCreated)
			{
                springPanel = scrollViewPanel.GetComponent<SpringPanel>();
                if (springPanel == null)
                    springPanel = scrollViewPanel.gameObject.AddComponent<SpringPanel>();
                // The list rests at the scroll view's local origin. DoItemAim springs back here,
                // while setContent leaves the scroll position as it is.
                springPanelDefaultPos = new Vector3(0, 0, 0);
			}
			base.Init(id, parent);
		}
		
		public override void setContent()
		{
			LoginRewardModel model = LoginRewardModel.GetOne(activityId);
			
			for (int i = 0; i < cloneGameObject.Count; i++)
			{
				Destroy(cloneGameObject[i]);
			}
			cloneGameObject.Clear();
			model.SortAList = new List<GameObject>();
			model.SortBList = new List<GameObject>();
			model.SortCList = new List<GameObject>();
			// SortDList is reset as well, because items in the notGet state append to it.
			model.SortDList = new List<GameObject>();
			
			prefabItem.SetActive(true);
			foreach (var item in model.GetItemListData())
			{
				GameObject tempGameObject = Instantiate(prefabItem);
				tempGameObject.transform.SetParent(prefabItem.transform.parent);
				tempGameObject.transform.localPosition = new Vector3(4000f, 2000f);
				tempGameObject.transform.localScale = Vector3.one;
				tempGameObject.transform.localEulerAngles = Vector3.zero;
				tempGameObject.GetComponent<LoginRewardItem>().SetData(activityId, item.Key);
			}
			
			// For example, A=[r1], B=[], C=[r2] and D=[r3,r4] become [r1,r2,r3,r4];
			// cloneGameObject then shares this list with the model.
			model.SortAList.AddRange(model.SortBList);
			model.SortAList.AddRange(model.SortCList);
			model.SortAList.AddRange(model.SortDList);
			cloneGameObject = model.SortAList;
			
			prefabItem.SetActive(false);
			prefabItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			
			LabelTime.SetText(model.GetTimeString());
			LabelDescribe.SetText(model.GetDescription());
		}
		
		public override void Hide()
		{
			if (isShow)         //避免重复设置变量值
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
			// With ActivitiesPanelDepth 20, the scroll view's order and depth become 18, and the
			// window gets order 17 and depth 18.
			scrollViewPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
			scrollViewPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
			ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 3;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;

			springPanel.target = springPanelDefaultPos;
			springPanel.enabled = true;
			StartCoroutine(ItemAim());
		}
		
		IEnumerator ItemAim()
		{
			float mAimTime = 0;
			for (int i = 0; i < cloneGameObject.Count; i++)
			{
				var tween = cloneGameObject[i].GetComponent<TweenScale>();
				// Row i waits (i+1)*0.1s, so the fourth row starts at 0.4s and finishes at 0.9s.
				mAimTime = (i + 1) * 0.1f;
				tween.ResetToBeginning();
				tween.delay = mAimTime;
				tween.duration = 0.5f;                  //动画持续时间0.5s
				tween.enabled = true;
			}
			yield return null;
		}
		
		//刷新显示
		public override void Refresh()
		{
			setContent();
		}
	}
}
