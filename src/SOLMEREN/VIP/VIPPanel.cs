/*
 * Shows the player's VIP status and a horizontally scrolling list with one card per configured VIP
 * level, each card holding a VIPItemPanel. Start wires the buttons and runs SetVIPInfo, which
 * fills the header from VIPModel and then builds the cards. A card's check button expands every
 * card to full width through ShowSecondPlane, and pressing it again collapses them through
 * closeSecondPlane. The left and right buttons, shown only on PC, work out the page in view from
 * the SpringPanel's x and step it, and setcurrent springs the panel to that page.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.VIP;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GalveDor;
using SOLMEREN.Common.View;
using SOLMEREN.ShoppingMall;

namespace SOLMEREN.VIP
{
public class VIPPanel : BasePanel {
	
	public GameObject BtnClose;
	//切换
	public GameObject BtnLeft;
	public GameObject BtnRight;
	//充值
	public GameObject BtnCharge;
    public GameObject BtnCheck;

	//当前VIP等级
	public GameObject VipNow;
	//下一个VIP等级
	public GameObject VipNext;
	//充值判断
	public ProgressBar Progress;
	//充值距离
	public UILabel ProgressText;

	public UILabel NormalText;
	public UILabel FullText;
	public GameObject VipItem;
	public GameObject VipGrid;

	public SpringPanel ScrollViewSpringPanel;


	/// <summary>
	/// True while the cards are expanded, with one 1400-wide card per page instead of three
	/// 380-wide cards per page.
	/// </summary>
	private bool isBig = false;
	private int max = 10;
	private List<GameObject> VipItems = new List<GameObject>();
	/// <summary>
	/// 1-based page index that setcurrent scrolls to.
	/// </summary>
	private int current = 1;

	private float VipWidth = 380;
	private float VipWidthBig = 1400;
    // Use this for initialization
    public void Start () {
        if(!ViewUtil.IsPCClient())
        {
            BtnLeft.SetActive(false);
            BtnRight.SetActive(false);
        }
        UIEventListener.Get(BtnClose).onClick = OnClose;
        UIEventListener.Get(BtnCharge).onClick = GoToCharge;
        UIEventListener.Get(BtnLeft).onClick = OnLeft;
        UIEventListener.Get(BtnRight).onClick = OnRight;
        StartCoroutine(SetVIPInfo(true));
	} 
   
    void OnClose(GameObject go) {
		UIManager.GetInstance.CloseWin(this, false);
    }
    /// <summary>
    /// Waits a frame before touching the UI. When the next level equals the current one, the player
    /// is treated as at the top level. Otherwise the bar gets a 0..1 ratio, with ChargedMoney cast
    /// to float so 150 of 300 gives 0.5 rather than integer 0.
    /// </summary>
    IEnumerator SetVIPInfo(bool neelWait = false) {
		yield return null;
		VipItem.SetActive (false);
		VIPModel.VipLevelStatus tmp = Singleton<VIPModel>.Instance.GetVipLevelStatus();
		if (tmp.CurrentLevel == tmp.NextLevel)  {
			FullText.gameObject.SetActive (true);
			NormalText.gameObject.SetActive (false);
			VipNext.GetComponent<UISprite>().spriteName = "vipMax";
			Progress.SetProgress(100);
		} else  {
			FullText.gameObject.SetActive (false);
			NormalText.gameObject.SetActive (true);
			NormalText.SetText(CfgModel.Instance.GetErrMsg(13000007, new string[]{tmp.RemainMoney.ToString(), tmp.NextLevel.ToString()}));
			VipNext.GetComponent<UISprite>().spriteName = "vip" + tmp.NextLevel;
            Progress.SetProgress(tmp.ChargedMoney * 1f / tmp.NeedMoney);
        }
		ProgressText.SetText(tmp.ChargedMoney + "/" + tmp.NeedMoney);
		VipNow.GetComponent<UISprite>().spriteName = "vip" + tmp.CurrentLevel;
		yield return null;
		// Two more frames pass before the cards are built, plus 0.25 s when neelWait is true, as
		// it is from Start.
		yield return neelWait ? new WaitForSeconds(0.25f) : null;
		SetVipItem ();
    }
    void GoToCharge(GameObject button) {
		Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel (MallType.YuanBao);
    }
	/// <summary>
	/// Destroys cards from an earlier build and clones one card per config entry except level 0, in
	/// the dictionary's enumeration order. Each card's title and icon come from its first present,
	/// so every shown level needs at least one present. Levels above 4 show "?????" in place of the
	/// price. The price is NeedRMB/100, so 3000 shows as 30. The check button stores the level
	/// through GameObjectData for ShowSecondPlane to read.
	/// </summary>
	void SetVipItem() {
		Dictionary<int,Cfg_Vip> infos = CfgModel.Instance.GetCfgVip ();

		for(int i =0; i < VipItems.Count; i++)
		{
			Destroy (VipItems [i]);
		}
		VipItems.Clear ();
		foreach (KeyValuePair<int, Cfg_Vip > info in infos) {
			if(info.Value.VipLevel==0) continue;
			GameObject child;
			child = (GameObject)Instantiate (VipItem);
			child.transform.parent = VipItem.transform.parent;
			child.transform.localEulerAngles = Vector3.zero;
			child.transform.localScale = Vector3.one;
			child.transform.localPosition = new Vector3 (0,0,0);
			List<CommonItemNum> items = ArrayUtil.GetItemList (info.Value.VipPresents);

			child.transform.Find ("VIPLevel").GetComponent<UILabel> ().text = "贵族"+info.Value.VipLevel+"特权";
			child.transform.Find ("Name").GetComponent<UILabel> ().text = Singleton<CfgModel>.Instance.GetCfgItem(items[0].itemId).ItemName;
			child.transform.Find ("CannonIcon").GetComponent<UISprite> ().spriteName = "item_"+items[0].itemId;
			if (info.Value.VipLevel > 4) {
				child.transform.Find ("SecondPanel").GetComponent<VIPItemPanel> ().SetVipInfoItem (info.Value ,"?????");
			} else {
				child.transform.Find ("SecondPanel").GetComponent<VIPItemPanel> ().SetVipInfoItem (info.Value ,(info.Value.NeedRMB / 100).ToString());
			}
			child.transform.Find ("SecondPanel").GetComponent<VIPItemPanel> ().SetVipGoodsItem (info.Value);
			child.transform.Find ("SecondPanel").gameObject.SetActive(false);
			UIEventListener.Get (child.transform.Find ("BtnCheck").gameObject).onClick = ShowSecondPlane;
			GameObjectData.Get (child.transform.Find ("BtnCheck").gameObject).SetValue (info.Value.VipLevel);
			child.SetActive (true);
			VipItems.Add (child);
		}
		VipItem.SetActive (false);
		VipItem.transform.parent.GetComponent<UIGrid> ().repositionNow = true;
	}

	IEnumerator ItemAnim()
	{
		VipItem.transform.parent.GetComponent<UIGrid> ().enabled = false;
		float allTime = 0;
		for(int i=0; i < VipItems.Count; i++)
		{
			allTime = i * 0.05f;
			VipItems[i].GetComponent<TweenPosition> ().delay = allTime;
			VipItems[i].GetComponent<TweenPosition> ().from = new UnityEngine.Vector3 ( VipItems[i].transform.parent.parent.parent.GetComponent<UnityEngine.RectTransform> ().sizeDelta.x + VipItems[i].GetComponent<RectTransform>().sizeDelta.x  , 0);
		}
		allTime += VipItems [VipItems.Count - 1].GetComponent<TweenPosition> ().duration;
		yield return new WaitForSeconds (allTime);
		VipItem.transform.parent.GetComponent<UIGrid> ().enabled = true;
	}


	/// <summary>
	/// Expands every card, not only the clicked one, and rebinds each check button to
	/// closeSecondPlane. The clicked level becomes the page, so level 3 springs the panel to x =
	/// -1400 * 2 = -2800.
	/// </summary>
	void ShowSecondPlane(GameObject go)
	{
		int level = (int)SOLMEREN.Lib.GameObjectData.Get (go).GetValue ();
		foreach (GameObject child in VipItems) {
			child.transform.Find ("SecondPanel").gameObject.SetActive (true);
			UIEventListener.Get (child.transform.Find ("BtnCheck").gameObject).onClick = closeSecondPlane;
			child.transform.Find ("BtnCheck/Label").GetComponent<UILabel> ().text = "返回";
		}

		isBig = true;
		current = level;
		VipGrid.GetComponent<UIGrid> ().cellWidth = VipWidthBig;
		VipGrid.GetComponent<UIGrid> ().repositionNow = true;
		setcurrent ();
	}

	/// <summary>
	/// Reverses ShowSecondPlane, re-enables card dragging and returns to page 1 at the 380 width.
	/// </summary>
	public void closeSecondPlane(GameObject go)
	{
		for (int i = 0; i < VipItems.Count; i++) {
			VipItems[i].transform.Find ("SecondPanel").gameObject.SetActive(false);
			UIEventListener.Get (VipItems[i].transform.Find ("BtnCheck").gameObject).onClick = ShowSecondPlane;
			VipItems[i].transform.Find ("BtnCheck/Label").GetComponent<UILabel> ().text = "查看奖励";
			VipItems [i].GetComponent<UIDragScrollView> ().enabled = true;
		}

		isBig = false;
		current = 1;
		VipGrid.GetComponent<UIGrid> ().cellWidth = VipWidth;
		VipGrid.GetComponent<UIGrid> ().repositionNow = true;
		setcurrent ();
	}

	/// <summary>
	/// The page is recomputed from the panel's x, so it also tracks positions reached by dragging.
	/// Expanded mode uses |trunc((x - 700) / 1400)| + 1, so x = -2800 gives 3 and the step goes to
	/// 2. Normal mode uses 1140-wide pages of three cards, so x = -1140 gives |trunc(-1.5)| + 1 = 2
	/// and the step goes to 1. The page never goes below 1.
	/// </summary>
	void OnLeft(GameObject button) {
		if (isBig) {
			float temp = (ScrollViewSpringPanel.transform.localPosition.x - VipWidthBig / 2);
			int tempx = (int)(temp / VipWidthBig);
			current = Math.Abs (tempx) + 1;
		} else {
			float temp = (ScrollViewSpringPanel.transform.localPosition.x - VipWidth * 1.5f);
			int tempx = (int)(temp / (VipWidth * 3));
            YLog.Log(tempx);
			current = Math.Abs (tempx) + 1;
		}
		if (current > 1) {
			current--;
		}
		setcurrent ();
	}
	/// <summary>
	/// Uses the same page derivation as OnLeft, then steps forward with a clamp. The limit is
	/// VipItems.Count pages when expanded or ceil(Count / 3) when not, so 10 cards give at most 4
	/// pages.
	/// </summary>
	void OnRight(GameObject button) {
		if (isBig) {
			float temp = (ScrollViewSpringPanel.transform.localPosition.x - VipWidthBig / 2);
			int tempx = (int)(temp / VipWidthBig);
			current = Math.Abs (tempx) + 1;
		} else {
			float temp = (ScrollViewSpringPanel.transform.localPosition.x - VipWidth * 1.5f);
			int tempx = (int)(temp / (VipWidth * 3));
			current = Math.Abs (tempx) + 1;
		}
		if (isBig) {
			if (current < VipItems.Count) {
				current++;
			} else {
				current = VipItems.Count;
			}
		} else {
			if (current < Math.Ceiling((double)(VipItems.Count /3f))) {
				current++;
			} else {
				current = (int)(Math.Ceiling ((double)(VipItems.Count / 3f)));
			}
		}
		setcurrent ();
	}

	/// <summary>
	/// Sets the SpringPanel target to -width * (current - 1), keeping y, and enables the panel so
	/// it moves there. Page 1 is then overwritten with an x of 1 when expanded and 0 otherwise.
	/// </summary>
	void setcurrent() {
		if (isBig) {
			ScrollViewSpringPanel.target = new Vector3 (0 - VipWidthBig*(current-1), ScrollViewSpringPanel.transform.localPosition.y, 0);
		} else {
			ScrollViewSpringPanel.target = new Vector3 (0 - VipWidth*3*(current-1), ScrollViewSpringPanel.transform.localPosition.y, 0);
		}
		ScrollViewSpringPanel.enabled = true;
		if (current == 1) {
			ScrollViewSpringPanel.target = new Vector3 (isBig ?1: 0, ScrollViewSpringPanel.transform.localPosition.y, 0);
			ScrollViewSpringPanel.enabled = true;
		}
	}
}
}
