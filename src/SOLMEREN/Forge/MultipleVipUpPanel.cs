/*
 * Shows the result of a VIP-driven multiple upgrade stored in ForgeModel.multipleVipUpdata: the
 * new VIP badge, a config message filled with the new VIP level and multiple, and the old and new
 * multiples. Closing it also sends two user info requests through UserInfoNet.
 */
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Forge;
using SOLMEREN.UserInfo;
using GalveDor;

namespace SOLMEREN.Forge{
	public class MultipleVipUpPanel : BasePanel {
		public GameObject BtnClose;
		public GameObject VIP;
		public UILabel Desc;

		public GameObject CannonNow;
		public GameObject CannonNext;

		public MultipleVipUpPanel(){}

		public void Start(){
			UIEventListener.Get(BtnClose).onClick = OnClose;
		}

		private void OnClose(GameObject go){
			UIManager.GetInstance.CloseWin(this);
			UserInfoNet.Instance.Send();
			UserInfoNet.Instance.SendMoreInfo();
		}

		public override void OnExit()
		{
			ForgeController.Instance.CancelMultipleVipUpPanel();
		}
			
		public void SetInfo(){
			Msg.MultipleVipUp m = Singleton<ForgeModel>.Instance.multipleVipUpdata;
			// The sprite name is the new VIP level followed by "_level".
			VIP.GetComponent<UISprite>().spriteName = m.NewVip + "_level";
			Desc.SetText(CfgModel.Instance.GetErrMsg(m.MsgID,new[] {m.NewVip.ToString(),m.NewMul.ToString()}));
			
			CannonNow.transform.Find("Icon").GetComponent<UISprite>().spriteName = "item_"+UserInfoMoreModel.Instance.UserMoreInfo.CurCannon;
			// Both icons use the current cannon sprite; only the multiple numbers differ.
			CannonNext.transform.Find("Icon").GetComponent<UISprite>().spriteName = "item_"+UserInfoMoreModel.Instance.UserMoreInfo.CurCannon;
			CannonNow.transform.Find("Sprite/Num").GetComponent<UILabel>().SetText(m.OldMul.ToString());
			CannonNext.transform.Find("Sprite/Num").GetComponent<UILabel>().SetText(m.NewMul.ToString());
		}
	}
}
