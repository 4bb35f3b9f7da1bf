/*
 * Offers a DaJiangSai reset. Start fills the current bonus and the reset cost from
 * DaJiangSaiUserModel.DaJiangSaiResetInfo and wires six buttons. The reset button opens a
 * confirmation sub-panel while DaJiangSaiUserModel.IsTanChuang is true; otherwise it sends the
 * reset request at once. Confirming sends the same request and closes the panel. The request
 * argument is 1 when isAll is set and 0 otherwise.
 */
using SOLMEREN.Common.Model;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	public class ResetDaJiangSaiPanel:BasePanel
	{
		public UILabel curJiFenJiaCheng;
		public UILabel mNeedGold;
		public UISprite mNeedItem;
		public UILabel newJiFenJiaCheng;

		public GameObject mClose;
		public GameObject mChongZhiBtu;

		public bool isAll = false;

		public GameObject ResetMessagePanel;
		public GameObject mKaiGuan;
		public GameObject mQuXiao;
		public GameObject mQueDing;
		public GameObject mMessClose;

		private void Start()
		{
			// The shown bonus percentage is filled from AlreadyResetCount.
			this.curJiFenJiaCheng.text = SOLMEREN.Lib.YLanguage.Format("[1E70A4]当前积分加成：[FF7800]{0}%[-]", new object[]{Singleton<DaJiangSaiUserModel>.Instance.DaJiangSaiResetInfo.AlreadyResetCount});
			this.mNeedItem.spriteName = Singleton<DaJiangSaiUserModel>.Instance.DaJiangSaiResetInfo.ResetCostItemID + string.Empty;
			this.mNeedGold.text = Singleton<DaJiangSaiUserModel>.Instance.DaJiangSaiResetInfo.ResetCostItemNum + string.Empty;

			UIEventListener.Get(this.mChongZhiBtu).onClick = OnClckChongZhiBtu;
			UIEventListener.Get(this.mClose).onClick = OnClose;
			UIEventListener.Get(this.mKaiGuan).onClick = OnKaiGuan;
			UIEventListener.Get(this.mQuXiao).onClick = OnClose;
			UIEventListener.Get(this.mMessClose).onClick = OnClose;
			UIEventListener.Get(this.mQueDing).onClick = OnQueDing;
		}

		private void OnClckChongZhiBtu(GameObject btu)
		{
			if(btu)
			{
				SoundCommon.PlayButton();
			}
			
			// The reset button's collider is switched off here, and nothing in this class turns it
			// back on, so it answers one click per panel.
			btu.GetComponent<BoxCollider>().enabled = false;
			
			if(DaJiangSaiUserModel.IsTanChuang == true)
			{
				this.ResetMessagePanel.SetActive(true);

				// The confirmation is placed at the current highest depth so it draws level with
				// the top panels.
				this.ResetMessagePanel.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
				this.ResetMessagePanel.GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
			}
			else
			{
				Singleton<DaJiangSaiNet>.Instance.Send_BigRaceUserResetReq_ID(isAll == true ? 1 : 0);
			}
		}
		
		public void OnClose(GameObject btu)
		{
			if (btu)
			{
				SoundCommon.PlayClose();
			}

			UIManager.GetInstance.CloseWin(this);
		}

		private void OnKaiGuan(GameObject btu)
		{
			if(btu)
			{
				SoundCommon.PlayButton();
			}

			// IsTanChuang is static, so the choice carries over to later panels. The Right child
			// is visible while confirmations are off.
			DaJiangSaiUserModel.IsTanChuang = !DaJiangSaiUserModel.IsTanChuang;

			btu.transform.Find("Right").gameObject.SetActive(!DaJiangSaiUserModel.IsTanChuang);
		}

		private void OnQueDing(GameObject btu)
		{
			if(btu)
			{
				SoundCommon.PlayButton();
			}

			Singleton<DaJiangSaiNet>.Instance.Send_BigRaceUserResetReq_ID(isAll == true ? 1 : 0);

			UIManager.GetInstance.CloseWin(this);
		}
	}
}
