/*
 * Entry tile for the giant shark activity inside the activities window. setContent loads the
 * activity picture into the texture, and a click on that picture or on the default sprite asks the
 * server for giant shark data. DoItemAim shows the activity part, hides the shark view and lifts
 * the window panel to two below the activities panel depth. Hide puts both sorting order and depth
 * back to 0.
 */
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.Activity
{
	public class GiantSharkActivity : ActivityBasePanel
	{
		public UIPanel ActivityWindowPanel;

		public UISprite DefaultSprite;

		public UITexture V6ZhiShengImg;

		public UILabel WaitingText;

		public GiantSharkRankPanel SelfPanel;

		public override void setContent()
		{
			StartCoroutine(FileUtil.LoadImage(GiantSharkModel.GetModel().PicSrc, V6ZhiShengImg));
			UIEventListener.Get(V6ZhiShengImg.gameObject).onClick = OnShowGiantSharkView;
			UIEventListener.Get(DefaultSprite.gameObject).onClick = OnShowGiantSharkView;
		}

		public override void Hide()
		{
			// The isShow guard makes a repeated Hide do nothing.
			if (isShow)
			{
				isShow = false;
				ActivityWindowPanel.sortingOrder = 0;
				ActivityWindowPanel.depth = 0;
			}
		}

		public override void DoItemAim()
		{
			SelfPanel.SharkActivity.SetActive(value: true);
			SelfPanel.SharkView.SetActive(value: false);
			ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
			ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
		}

		private void OnShowGiantSharkView(GameObject go)
		{
			Singleton<ActivityNet>.Instance.GetGiantSharkData(0);
		}

		public override void Refresh()
		{
			// Refresh only hides the waiting text.
			WaitingText.gameObject.SetActive(value: false);
		}
	}
}
