/*
 * Opens the week rank panel in two steps. DoShowWeekRankPanel only sends the info request, and the
 * panel is pushed later through PushWeekRankPanel when the model handles the reply. The pushed
 * instance is kept so callers can check for it before pushing again, and ReSet clears it.
 */
using UnityEngine;

using SOLMEREN.Common;
using SOLMEREN.Lobby;
using SOLMEREN.Common.View;

namespace SOLMEREN.SmallGameWeekRank
{
	public class SmallGameWeekRankController : Singleton<SmallGameWeekRankController>
	{
		private SmallGameWeekRankPanel smallGameWeekRankPanelInstance;
		public SmallGameWeekRankPanel SmallGameWeekRankPanelInstance{get{return smallGameWeekRankPanelInstance;}}


		public void ReSet()
		{
			this.smallGameWeekRankPanelInstance = null;
		}

		public void DoShowWeekRankPanel()
		{
			Singleton<SmallGameWeekRankNet>.Instance.Send_GetSmallGameWeekInfoReq();
		}

		public void PushWeekRankPanel()
		{
			this.ShowSmallGameWeekRankPanel();
		}

		private void ShowSmallGameWeekRankPanel()
		{
			// After the push, the new panel's Init runs and the lobby's small-game selector is
			// made clickable again.
			smallGameWeekRankPanelInstance = (SmallGameWeekRankPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.SmallGameWeekRankPanel, true, true);

			SetActivityUI();
			if(LobbyController.Instance.SeletSmallGame){
				LobbyController.Instance.SeletSmallGame.SetBtuClick(true);
			}
		}

		public void SetActivityUI(){
			if (smallGameWeekRankPanelInstance != null) {
				smallGameWeekRankPanelInstance.Init ();
			}
		}

	}
}
