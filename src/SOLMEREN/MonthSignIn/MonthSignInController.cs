/*
 * Keeps the open MonthSignInPanel reference so network callbacks can redraw it. ShowMonthSignIn
 * pushes and fills the panel, RefreshPanel calls Show only while a reference is held, and
 * CancleMonthSignInPanel clears it.
 */
using UnityEngine;
using SOLMEREN.UserInfo;
using SOLMEREN.VIP;
using SOLMEREN.ShoppingMall;
using Google.Protobuf;
using SOLMEREN.Bag;

namespace SOLMEREN.MonthSignIn
{
	public class MonthSignInController : Singleton<MonthSignInController>
	{
		MonthSignInPanel monthSignInPanel;
		public MonthSignInController(){
		}
		public void ShowMonthSignIn(){
			monthSignInPanel =UIManager.GetInstance.PushPanel(UIPanelTypeEnum.MonthSignInPanel,true,true) as MonthSignInPanel;
			monthSignInPanel.Show();
		}

		public void CancleMonthSignInPanel(){
			monthSignInPanel = null;
		}

		public void RefreshPanel(){
			if(monthSignInPanel != null){
				monthSignInPanel.Show();
			}
		}
		
	}
}
