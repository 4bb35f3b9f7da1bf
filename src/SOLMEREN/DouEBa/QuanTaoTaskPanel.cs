/*
 * Task panel with two rewards read from DouEBaController's model. The free reward unlocks when
 * taskFreeFishGold reaches taskFreeReqGold, and the charge reward unlocks once taskChargeNum is at
 * least 1. Start wires the buttons and calls GetData, which writes the progress and reward labels
 * and then sets both buttons' states. Claims go to the server through Send_Activity_UserOperation
 * with the QuanTao activity id: operation 3 for the free reward and 4 for the charge reward.
 */
using SOLMEREN.Activity;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.ShoppingMall;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.DouEBa
{
	public class QuanTaoTaskPanel : BasePanel
	{
		
		#region INSPECTOR_FIELDS

		public GameObject close;

		public GameObject BtnStartGame;
		public GameObject BtnLiJiGet;
		public GameObject BtnShop;

		public UILabel taskText;
		public UILabel taskCount;
		public UILabel chongzhiCount;
        
		#endregion

		#region IBaseEvents implementation

		private void Start()
		{
			
			UIEventListener.Get(close).onClick = OnClose;

			UIEventListener.Get(BtnStartGame.gameObject).onClick = Singleton<LobbyController>.Instance.OnStartGame;
			UIEventListener.Get(BtnLiJiGet.gameObject).onClick = OnClickLeiJiGet;
			UIEventListener.Get(BtnShop.gameObject).onClick = GoToCharge;

			GetData();

		}

		private void GetData()
		{
			// Caps the progress stored in the shared model at the requirement, so 1500 of 1000 is
			// saved and shown as 1000/1000.
			if (Singleton<DouEBaController>.Instance.model.taskFreeFishGold >= Singleton<DouEBaController>.Instance.model.taskFreeReqGold)
			{
				Singleton<DouEBaController>.Instance.model.taskFreeFishGold = Singleton<DouEBaController>.Instance.model.taskFreeReqGold;
			}
			TextAddFunc.SetText(taskText, Singleton<DouEBaController>.Instance.model.taskFreeFishGold + "/" + Singleton<DouEBaController>.Instance.model.taskFreeReqGold);
			TextAddFunc.SetText(taskCount, "X" + Singleton<DouEBaController>.Instance.model.taskFreeReward);
			TextAddFunc.SetText(chongzhiCount, "X" + Singleton<DouEBaController>.Instance.model.taskChargeReward);

			SetBtnStatus();
			SetBtnChongZhi();
		}
		public void SetBtnStatus()
		{
			// Every state is reset before one of three branches runs, because the same buttons are
			// reused. If claimed (taskFreeAlreadyGet == 1), the claim button shows greyed with its
			// collider off. If the requirement is met, it shows as an active claim button.
			// Otherwise only the start-game button is shown.
			BtnStartGame.SetActive(false);
			BtnLiJiGet.SetActive(false);
			BtnShop.transform.GetComponent<UISprite>().color = ColorUtil.GetColorByString("FFFFFFFF");
			BtnLiJiGet.GetComponent<BoxCollider>().enabled = true;
			BtnLiJiGet.transform.Find("Label").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("FF7900FF");
            if (Singleton<DouEBaController>.Instance.model.taskFreeAlreadyGet == 1)
			{
				BtnLiJiGet.SetActive(true);
				BtnLiJiGet.transform.GetComponent<UISprite>().color = ColorUtil.GetColorByString("000000FF");
				TextAddFunc.SetText(BtnLiJiGet.transform.Find("Label").GetComponent<UILabel>(), "已领取");
				BtnLiJiGet.transform.Find("Label").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("727272FF");
				BtnLiJiGet.GetComponent<BoxCollider>().enabled = false;
			}
            else if (Singleton<DouEBaController>.Instance.model.taskFreeFishGold >= Singleton<DouEBaController>.Instance.model.taskFreeReqGold)
            {
                BtnLiJiGet.SetActive(true);
                TextAddFunc.SetText(BtnLiJiGet.transform.Find("Label").GetComponent<UILabel>(), "立即领取");
            }
			else
            {
                BtnStartGame.SetActive(true);
            }
		}
		public void SetBtnChongZhi()
		{
            // The shop button follows the same three-way pattern but always stays visible. If
            // claimed, it is greyed and disabled; with at least one charge, its caption switches
            // to claim; otherwise it invites charging.
            BtnShop.transform.GetComponent<UISprite>().color = ColorUtil.GetColorByString("FFFFFFFF");
            BtnShop.GetComponent<BoxCollider>().enabled = true;
            BtnShop.transform.Find("Label").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("FF7900FF");
            if (Singleton<DouEBaController>.Instance.model.taskChargeAlreadyGet == 1)
            {
                BtnShop.transform.GetComponent<UISprite>().color = ColorUtil.GetColorByString("000000FF");
                TextAddFunc.SetText(BtnShop.transform.Find("Label").GetComponent<UILabel>(), "已领取");
                BtnShop.transform.Find("Label").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("727272FF");
                BtnShop.GetComponent<BoxCollider>().enabled = false;
            }
            else if (Singleton<DouEBaController>.Instance.model.taskChargeNum >= 1)
            {
                TextAddFunc.SetText(BtnShop.transform.Find("Label").GetComponent<UILabel>(), "立即领取");
            }
			else
            {
                TextAddFunc.SetText(BtnShop.transform.Find("Label").GetComponent<UILabel>(), "去充值");
            }
		}
		private void OnClose(GameObject go)
		{
			gameObject.SetActive(false);
		}

		private void GoToCharge(GameObject button)
		{
			// Without a charge, the panel closes and the YuanBao mall opens. With a charge, the
			// claim is sent only while taskChargeAlreadyGet is 0; once it is claimed, a click does
			// nothing.
			if (Singleton<DouEBaController>.Instance.model.taskChargeNum < 1)
			{
				OnClose(button);
				Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.YuanBao);
			}
			else
			{
				if (Singleton<DouEBaController>.Instance.model.taskChargeAlreadyGet == 0)
				{
					Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(Singleton<ActivityBaseModel>.Instance.GetIdByType(DouEBaPanelType.QuanTao), 4);
				}
			}
		}

		private void OnClickLeiJiGet(GameObject go)
		{
			Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(Singleton<ActivityBaseModel>.Instance.GetIdByType(DouEBaPanelType.QuanTao), 3);
        }


		#endregion
	}
}
