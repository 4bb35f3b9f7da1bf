/*
 * Fills one offer view from a ZhiShengLiBaoDataItem and forwards the close and buy clicks to
 * ParentPanel with the stored goods and gift ids. Init must run first to wire the buttons.
 * OnPosTweenToLeft slides the view in or out horizontally.
 */
using UnityEngine;

public class ZhiShengLiBaoViewPanel : MonoBehaviour {

	public ZhiShengLiBaoUIPanel ParentPanel;

	public TweenPosition PosTween;

	public UILabel MessageLabel;

	public UILabel PaoBeiNum;

	public UILabel OldPriceNum;

	public UILabel BuyItemPiceNum;

	public ZhiShengLiBaoItem[] BuyItems;

	public GameObject BuyItemBtn;

	public GameObject ClosePanelBtn;

	private int buyItemId = 0;

	private int buyGiveItemId = 0;

	public void Init()
	{
		AddObjListener ();
	}

	public void UpPanelByData(ZhiShengLiBaoDataItem data)
	{
		buyItemId = data.GoodsId;
		buyGiveItemId = data.GiveItemId;

		MessageLabel.text = data.ExtraField;

		PaoBeiNum.text = data.PaoBeiNum + "倍";

		OldPriceNum.text = data.OldPice + "元";

		BuyItemPiceNum.text = data.NowPice + "元";

		// Item slots beyond the offer's item count are locked. PagItemNums is read at the same
		// index as PagItemIds.
		for (int i = 0; i < BuyItems.Length ;i++) {
			if(i < data.PagItemIds.Count)
			{
				BuyItems[i].UpItemView(data.PagItemIds[i],data.PagItemNums[i]);
			}else{
				BuyItems[i].LockItem();
			}
		}
	}

	public void AddObjListener()
	{
		UIEventListener.Get (ClosePanelBtn).onClick = ClosePanel;

		UIEventListener.Get (BuyItemBtn).onClick = OnBuyBtnClick;

	}

	private void ClosePanel(GameObject obj)
	{
		this.ParentPanel.OnClose ();
	}

	private void OnBuyBtnClick(GameObject obj)
	{
		this.ParentPanel.OnBuyItem (this.buyItemId,buyGiveItemId);
	}

	public void OnPosTweenToLeft(int toState)
	{
		Vector3 from = Vector3.zero;
		
		Vector3 to = Vector3.zero;
		
		// 1 slides in from the left, 2 slides out to the right, 3 slides out to the left and 4
		// slides in from the right. Any other value tweens zero to zero.
		switch (toState) {
		case 1:
			from = new Vector3(-2500,0,0);
			to = Vector3.zero;
			break;
		case 2:
			from = Vector3.zero;			
			to = new Vector3(2500,0,0);

			break;
		case 3:
			
			from = Vector3.zero;
			to = new Vector3(-2500,0,0);
			
			break;
		case 4:
			
			from = new Vector3(2500,0,0);
			to = Vector3.zero;
			
			break;
		}
		
		PosTween.ResetToBeginning();

		PosTween.from = from;
		
		PosTween.to = to;
		
		PosTween.PlayForward();
		
	}

}
