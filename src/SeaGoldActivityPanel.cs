/*
 * Package activity panel. InitData fills the date range and one left button per package, hides the
 * rest, and selects the current button. OnSelectActivity shows the two goodsId mall entries in the
 * top and center rows and the giveItemStr gifts in the bottom row, with states and buy-button look
 * set by the package status. For status 1, Update counts the end time down each second; at zero it
 * marks the package expired and reselects it.
 */
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using DG.Tweening;
using Demo.Common.Network;
using Demo.Lib;
using Google.Protobuf;
using Google.Protobuf.Collections;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeaGoldActivityPanel : BasePanel
{
	public GameObject BackOut;
	public SeaGoldActivityTypeItem[] LeftBtnItems;

	public UILabel ActivityTimeLabel;
	public SeaGoldActivityItem[] TopActivityItems;
	public SeaGoldActivityItem[] CenterActivityItems;
	public SeaGoldActivityItem[] DownActivityItems;

	public UILabel DownJianGeTime;
	public UILabel EndJianGeTime;
	public GameObject DwonBuyBtn;
	public GameObject DownBtnEffect;
	public UISprite DownBtnName;
	public UISprite DownBtnBg;


	/// <summary>
	/// Index into LeftBtnItems of the selected package; it must point at a button that InitData has
	/// set up.
	/// </summary>
	private int nowSelectBtn;
	private int endLastTime;
	private bool needUpEndTime;
	private float startTime;

	// Use this for initialization
	void Start ()
	{
		nowSelectBtn = 0;
		AddListener ();
	}
	void Update ()
	{
		if (needUpEndTime) {
			// Ticks at most once per frame, when over a second of Time.time has passed, so a long
			// frame still removes only one second.
			if (Time.time - startTime > 1.0f) {
				startTime = Time.time;
				
				endLastTime -= 1;
				LeftBtnItems [nowSelectBtn].EndLastTime -= 1;
				OnUpEndLastTime();
			}
			// Checked every frame. When the button's count drops below 1, it is set to status 2
			// and reselected, which redraws the expired layout with the countdown off.
			if(LeftBtnItems [nowSelectBtn].EndLastTime < 1){
				LeftBtnItems [nowSelectBtn].UpNowTimeOutState();
				needUpEndTime = false;
				OnSelectActivity(nowSelectBtn);
			}
		}

	}

	void OnUpEndLastTime(){
		// Formats seconds as mm:ss with zero padding: 125 gives "02:05", and 3725 gives "62:05"
		// because minutes never roll into hours.
		EndJianGeTime.text = ((endLastTime/60 >9)?""+(endLastTime/60):"0"+endLastTime/60)+":" +((endLastTime%60 > 9)?"":"0")+endLastTime%60;
	}

	public void InitData (SeaGoldActivityData actData)
	{		
		// Convert.ToDateTime parses with the current culture; the label shows year/month/day
		// without padding.
		DateTime time1 = Convert.ToDateTime (actData.startTime);
		DateTime time2 = Convert.ToDateTime (actData.endTime);
		ActivityTimeLabel.text = time1.Year + "/" + time1.Month + "/" + time1.Day + "-" + time2.Year + "/" + time2.Month + "/" + time2.Day;
		int sum=0;
		// LeftBtnItems needs at least as many entries as packageList; the unused buttons are
		// hidden below.
		for (int i = 0; i < actData.packageList.Count; i++) {
			LeftBtnItems [i].InitBtnData (this, i, actData.packageList [i]);
			LeftBtnItems [i].gameObject.SetActive (true);
			sum++;
		}
		for (int i = sum; i < LeftBtnItems.Length; i++) {
			LeftBtnItems [i].gameObject.SetActive (false);
		}
		OnSelectActivity (nowSelectBtn);
	}

	public void OnSelectActivity (int bid)
	{
		// The reported button number is 1-based.
		string reportStr = ""+(bid+1);
		TelephoneBillActivityCtrl.Instance.BuryIngPointEvent (BuryingPointType.HaiShen_LeftBtnClick, reportStr);

		// The old button is deselected before the new index is stored.
		LeftBtnItems[nowSelectBtn].UpSelectState (false);
		nowSelectBtn = bid;
		LeftBtnItems[nowSelectBtn].UpSelectState (true);

		SeaGoldActivityItemData itemData = LeftBtnItems [bid].GetItemData ();
		// goodsId holds two mall ids split by '|'. The first fills the top row and the second the
		// center row, and GetNowBuyItemId picks one of them to buy.
		string[] itemIds = itemData.goodsId.Split ('|');
		Cfg_Mall mList = CfgModel.Instance.GetCfgMall (int.Parse (itemIds [0]));
		List<Demo.Common.Network.CommonItemNum> buyList = Demo.Lib.ArrayUtil.GetItemList (mList.Detail);
		int btnState = itemData.status;
		// Top row: status 0 gives state 0 with no cover, and any other status gives state 1.
		int state = (btnState == 0) ? 0 : 1;
		for (int i = 0; i < buyList.Count; i++) {
			TopActivityItems [i].InitItemData (buyList [i].itemId, buyList [i].itemNum, state);
		}
		mList = CfgModel.Instance.GetCfgMall (int.Parse (itemIds [1]));
		buyList = Demo.Lib.ArrayUtil.GetItemList (mList.Detail);
		int state2 = 0;
		// Center row: status 0 gives state 2 (cover only), 3 or 4 give state 1, and 1 or 2 give 0.
		if (btnState == 0) {
			state2 = 2;
		} else {
			if (btnState == 3 || btnState == 4) {
				state2 = 1;
			}
		}
		for (int i = 0; i < buyList.Count; i++) {
			CenterActivityItems [i].InitItemData (buyList [i].itemId, buyList [i].itemNum, state2);
		}

		// overdueSec is shown in whole minutes, so 150 shows "2".
		int overLastTimeStamp = itemData.overdueSec / 60;
		DownJianGeTime.text = "" + overLastTimeStamp;
		EndJianGeTime.gameObject.SetActive (true);
		DownBtnEffect.SetActive (true);

		endLastTime = LeftBtnItems [nowSelectBtn].EndLastTime;
		OnUpEndLastTime ();
		// The countdown is off by default; only status 1 turns it on below.
		needUpEndTime = false;
		DownBtnName.spriteName = "zi_lijigoumai";
		DownBtnBg.spriteName = "btn_lijigoumai";

		int downState = 0;
		// Bottom-row state: status 0 gives 2 and hides the end time, 1 gives 0 and starts the
		// countdown, and 2 gives 3. Statuses 3 and 4 give 1 and 3, both using the second button
		// sprites with no effect. Other values keep 0 and the default look.
		switch (btnState) {
		case 0:
			downState = 2;
			EndJianGeTime.gameObject.SetActive (false);
			break;
		case 1:
			downState = 0;
			needUpEndTime = true;
			break;
		case 2:
			downState = 3;
			break;
		case 3:
			downState = 1;
			DownBtnEffect.SetActive (false);
			DownBtnName.spriteName = "zi_mingrizailai2";
			DownBtnBg.spriteName = "btn_lijigoumai2";
			break;
		case 4:
			downState = 3;
			DownBtnEffect.SetActive (false);
			DownBtnName.spriteName = "zi_mingrizailai2";
			DownBtnBg.spriteName = "btn_lijigoumai2";
			break;
		default:
			break;
		}



		// giveItemStr is "id:count" pairs split by '|', such as "1001:5|1002:1"; DownActivityItems
		// needs one slot per pair.
		string[] giftItems = itemData.giveItemStr.Split ('|');
		for (int i = 0; i < giftItems.Length; i++) {
			string[] itds = giftItems [i].Split (':');
			DownActivityItems [i].InitZhengItemData (int.Parse (itds [0]), long.Parse (itds [1]), downState);
		}
	}

	void AddListener ()
	{
		UIEventListener.Get (BackOut).onClick = OnClose;
		UIEventListener.Get (DwonBuyBtn).onClick = OnBuyItems;
	}

	void OnBuyItems (GameObject obj)
	{		
		// Status 0 buys the first mall id and 1 or 2 the second; any other status returns 0, so
		// nothing is sent.
		int buyItemId = LeftBtnItems [nowSelectBtn].GetNowBuyItemId ();
		if (buyItemId > 0) {
			// The report string is "button,itemId" with a 1-based button number.
			string reportStr = "" + (nowSelectBtn + 1) + "," + buyItemId;
			TelephoneBillActivityCtrl.Instance.BuryIngPointEvent (BuryingPointType.HaiShen_BuyItemClick, reportStr);
				
			Cfg_Mall cfgItem = CfgModel.Instance.GetCfgMall (buyItemId);
			SOLMEREN.ShoppingMall.ShoppingMallController.Instance.SendGoodsReq (cfgItem, 1);
		} else {
			
		}
	}

	public void OnClose (GameObject obj)
	{
		SoundCommon.PlayClose ();
		UIManager.GetInstance.CloseWin (this);
		// Also tells SeaGoldActivityCtrl that the panel closed.
		SeaGoldActivityCtrl.Instance.ClosePanel ();
	}

	void OnDestroy ()
	{
		Demo.Lib.SceneManager.UIUnusedAssets ();
	}
}
