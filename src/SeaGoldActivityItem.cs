/*
 * Shows one reward slot: the icon and count from the item config, plus a cover sprite and a mark
 * chosen by a state code. State 0 shows neither, 1 shows the cover and the first mark sprite, and
 * 2 shows only the cover. Any other value shows the cover and the second mark sprite.
 * InitZhengItemData does the same and also hides the new-name line and label.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using DG.Tweening;
using Google.Protobuf;
using UnityEngine;

public class SeaGoldActivityItem : MonoBehaviour
{
	public UISprite ZheZhao;
	public UISprite MarkSpr;
	public UILabel ItemName;
	public UISprite ItemIcon;

	private bool isAddItem = false;
	public UISprite NewNameLine;
	public UILabel NewItemName;

	// Use this for initialization
	public void InitItemData (int itemId, long itemCount, int state)
	{
		isAddItem = false;
		Cfg_Item cfgItem = CfgModel.Instance.GetCfgItem (itemId);
		ItemIcon.spriteName = CfgModel.Instance.GetItemPic (itemId);
		// For item types 200 and 500, the count is divided by 24 with integer division before a
		// unit suffix is added, so 72 shows 3 and 30 shows 1.
		if (cfgItem.ItemType == 200 || cfgItem.ItemType == 500) {
			ItemName.text = "X" + itemCount / 24 + "天";
		} else {
			ItemName.text = "X" + itemCount;
		}

		// Cover for every nonzero state; the mark is skipped only for 0 and 2.
		ZheZhao.gameObject.SetActive (state != 0);
		MarkSpr.gameObject.SetActive (state != 0 && state != 2);
		MarkSpr.spriteName = ((state == 1) ? "bq_yihuode" : "bq_shixiao");
	}

	public void InitZhengItemData (int itemId, long itemCount, int state)
	{
		isAddItem = true;
		Cfg_Item cfgItem = CfgModel.Instance.GetCfgItem (itemId);
		ItemIcon.spriteName = CfgModel.Instance.GetItemPic (itemId);
		if (cfgItem.ItemType == 200 || cfgItem.ItemType == 500) {
			ItemName.text = "X" + itemCount / 24 + "天";
		} else {
			ItemName.text = "X" + itemCount;
		}
		ZheZhao.gameObject.SetActive (state != 0);
		MarkSpr.gameObject.SetActive (state != 0 && state != 2);
		MarkSpr.spriteName = ((state == 1) ? "bq_yihuode" : "bq_shixiao");

		NewNameLine.gameObject.SetActive (false);
		NewItemName.gameObject.SetActive (false);
	}
}
