/*
 * Fills one VIP level's detail panel from a Cfg_Vip row: a money label, description rows and
 * present icons, each laid out by the UIGrid that parents its template. Description rows are
 * pooled and reused across calls, while present icons are destroyed and cloned anew each call.
 * Both templates stay hidden and only serve as the source for clones.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.VIP;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN.VIP
{
public class VIPItemPanel : BasePanel {

	public VIPDescItem VipInfoItem;
	List<VIPDescItem> VipInfoItems = new List<VIPDescItem>();

	public GameObject VipGoodsItem;
	List<GameObject> VipGoodsItems = new List<GameObject>();


	public UILabel VipMoineyLabel;
	/// <summary>
	/// Hides every pooled row, then refills and reactivates the first N rows for N parsed
	/// descriptions. It clones the template only when the pool is short. With 3 pooled rows and 5
	/// descriptions, rows 0-2 are reused and 2 clones are added, so a later call with 2
	/// descriptions leaves 3 rows hidden.
	/// </summary>
	public void SetVipInfoItem(Cfg_Vip vipConfig, string money) {
		VipMoineyLabel.text = money;
		VipInfoItem.gameObject.SetActive (false);
		for(int i =0; i < VipInfoItems.Count; i++)
		{
			VipInfoItems[i].gameObject.SetActive (false);
		}
		List<VIPModel.VipDescription> vips = Singleton<VIPModel>.Instance.Description(vipConfig.VipLevel);
		for(int i = 0 ; i < vips.Count ; i++)
		{
			if (i < VipInfoItems.Count) {
				VipInfoItems [i].UpDescView (vips [i]);
				VipInfoItems [i].gameObject.SetActive (true);
			} else {
				VIPDescItem newItem = (VIPDescItem)Instantiate (VipInfoItem);
				newItem.transform.parent = VipInfoItem.transform.parent;
				newItem.transform.localEulerAngles = Vector3.zero;
				newItem.transform.localScale = Vector3.one;
				newItem.transform.localPosition = new Vector3 (0, 0, 0);

				VipInfoItems.Add (newItem);
				newItem.UpDescView (vips [i]);
				newItem.gameObject.SetActive (true);
			}
		}


		VipInfoItem.transform.parent.GetComponent<UIGrid> ().repositionNow = true;
	}


	public void SetVipGoodsItem(Cfg_Vip vipConfig)
	{
		for (int i = 0; i < VipGoodsItems.Count; i++) {
			Destroy (VipGoodsItems [i]);
		}
		VipGoodsItems.Clear ();
		List<CommonItemNum> items = SOLMEREN.Lib.ArrayUtil.GetItemList (vipConfig.VipPresents);
		// Starts at index 1 because VIPPanel.SetVipItem shows the first present as the card's name
		// and cannon icon, so only the rest appear here.
		for (int i = 1; i < items.Count; i++) {
			GameObject child;
			child = (GameObject)Instantiate (VipGoodsItem);
			child.transform.parent = VipGoodsItem.transform.parent;
			child.transform.localEulerAngles = Vector3.zero;
			child.transform.localScale = Vector3.one;
			child.transform.localPosition = new Vector3 (0, 0, 0);
			//每次添加子项后items数组会增加一个,child指向最后一位
			child.transform.Find ("GoodsIcon").GetComponent<UISprite> ().spriteName = Singleton<CfgModel>.Instance.GetCfgItem(items[i].itemId).PicID.ToString();
			child.transform.Find ("Num").GetComponent<UILabel> ().text = items[i].itemNum.ToString();
			child.SetActive (true);
			VipGoodsItems.Add (child);
		}
		VipGoodsItem.SetActive (false);
		VipGoodsItem.transform.parent.GetComponent<UIGrid> ().repositionNow = true;
	}
}
}
