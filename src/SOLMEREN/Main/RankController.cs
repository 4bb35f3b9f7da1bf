/*
 * Opens the ranking panel and keeps a reference to it so a fish gold reply can update the open
 * panel's gold label; CancelRankPanel clears that reference.
 */
using SOLMEREN.Common.View;
using Msg;
using UnityEngine;

namespace SOLMEREN.Main
{
	public class RankController : Singleton<RankController>
	{
		private RankingPanel rankPanel;

		public void ShowRankPanel()
		{
			rankPanel = (UIManager.GetInstance.PushPanel(UIPanelTypeEnum.RankingPanel, true, true) as RankingPanel);
			rankPanel.SetData();
			rankPanel.SetRankingData(0);
		}

		public void BackUserFishGold(UserFishGoldRep data)
		{
			// Tag 1 means success; the label only changes when a panel is open with Type 1, and
			// any other tag shows the error message for MsgId.
			if (data.Tag == 1)
			{
				Singleton<RankModel>.Instance.FishGold = data.FishGold;
				if ((bool)rankPanel && rankPanel.Type == 1)
				{
					rankPanel.SetMyGoldNum(Singleton<RankModel>.Instance.FishGold + string.Empty);
				}
			}
			else
			{
				MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(data.MsgId));
			}
		}

		public void CancelRankPanel()
		{
			rankPanel = null;
		}
	}
}
