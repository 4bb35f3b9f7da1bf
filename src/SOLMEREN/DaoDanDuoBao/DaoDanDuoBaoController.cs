/*
 * Keeps references to the two DaoDanDuoBao panels and forwards server-driven updates to them. The
 * Show methods push a panel through UIManager and store it. The Cancle methods set the reference
 * back to null, after which RefreshGongGao, ZaDanShow and ResetSuccess do nothing. The fail panel
 * is pushed but not kept.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.DaoDanDuoBao
{
	public class DaoDanDuoBaoController:Singleton<DaoDanDuoBaoController>
	{
		DaoDanDuoBaoPanel daoDanDuoBaoPanel;
		DuoBaoZaDanPanel duoBaoZaDanPanel;

		public DaoDanDuoBaoController()
		{

		}

		public void ShowDaoDanDuoBaoPanel()
		{
			// The PushPanel result is cast, so the panel registered for this enum must be a
			// DaoDanDuoBaoPanel or the cast throws.
			daoDanDuoBaoPanel = (DaoDanDuoBaoPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DaoDanDuoBaoPanel,true,true);
			daoDanDuoBaoPanel.Show();
		}

		public void RefreshGongGao()
		{
			if(daoDanDuoBaoPanel!= null)
			{
				daoDanDuoBaoPanel.SetGongGao();
			}
		}

		public void CancleDaoDanDuoBaoPanel()
		{
			daoDanDuoBaoPanel = null;
		}

		public void ShowDuoBaoZaDanPanel()
		{
			duoBaoZaDanPanel = (DuoBaoZaDanPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DuoBaoZaDanPanel,true,true);
			duoBaoZaDanPanel.Show();
		}

		public void CancleDuoBaoZaDanPanel()
		{
			duoBaoZaDanPanel = null;
		}

		public void ZaDanShow(int id,int position)
		{
			if (duoBaoZaDanPanel != null) 
			{
				duoBaoZaDanPanel.ZaDanSuccessShow (id, position);
			}
		}

		public void  ResetSuccess()
		{
			if (duoBaoZaDanPanel != null) 
			{
				duoBaoZaDanPanel.ResetSuccess ();
			}
		}

		public void ShowDuoBaoFailPanel()
		{
			UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DuoBaoFailPanel,true,true);
		}
	}


}
