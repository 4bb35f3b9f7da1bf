/*
 * Shows a set of cloned chest items, lets the player open one, and reveals the award once the
 * server replies. Show makes four clones of the `item` template and wires each clone's "BaoXiang"
 * child to OnClick_Item. A click marks that chest, locks every chest and sends the award request.
 * The reply arrives through ClickCallBack, which runs ClickEvent. ClickEvent reveals the won item
 * on the clicked chest and spreads the remaining award entries over the other chests. It then
 * animates the clicked chest's parent away and leaves the table. `oldGameObject` carries the
 * clicked chest from the click to the reply.
 */
using Msg;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using GalveDor;
using SOLMEREN.Lib;

public class BossModelWin : MonoBehaviour {
	public GameObject item;

	/// <summary>
	/// The "BaoXiang" child clicked last; ClickCallBack reads it, so a reply must follow a click.
	/// </summary>
	GameObject oldGameObject;

	List<GameObject> itemList = new List<GameObject>();

	void Start() {

	}

    /// <summary>
    /// Set only inside Show, so it stays null until the first Show.
    /// </summary>
    public static BossModelWin Instance = null;


    public void Show() {
		gameObject.SetActive (true);
		// The template stays hidden and only the clones show; the clones share the template's
		// parent.
		item.SetActive (false);
        Instance = this;

        for (int i = 0; i < 4; i++) {
			GameObject temp = GameObject.Instantiate(item);
			temp.transform.parent = item.transform.parent;
			temp.transform.localEulerAngles = Vector3.zero;
			temp.transform.localPosition = Vector3.zero;
			temp.transform.localScale = Vector3.one;
			temp.SetActive (true);
			// The handler is attached to the "BaoXiang" child, so OnClick_Item receives that child
			// and reaches the chest through its parent.
			UIEventListener.Get (temp.transform.Find ("BaoXiang").gameObject).onClick = OnClick_Item;

			itemList.Add (temp);
		}

		// The current stage is added to the controller's BossStageID only when it equals
		// HitTopBossStageID.
		if (Singleton<StoryModeModel>.Instance.HitTopBossStageID == Singleton<StoryModeModel>.Instance.CurrectStageID) {
			SingletonMonoBehaviour<StoryModeController>.Instance.BossStageID.Add(Singleton<StoryModeModel>.Instance.CurrectStageID);
		}
	}

	void OnClick_Item(GameObject btu) {
		GameObject temp = Global.FindChild (btu.transform.parent.transform, "dianji_effect");
		temp.SetActive (true);

		oldGameObject = btu;

		// The sprite name gets an "open" prefix, e.g. "box" becomes "openbox".
		btu.GetComponent<UISprite> ().spriteName = "open" + btu.GetComponent<UISprite> ().spriteName;

		// All colliders are disabled so no second chest can be clicked before the reply.
		for (int i = 0; i < itemList.Count; i++) {
			itemList [i].transform.Find ("BaoXiang").GetComponent<BoxCollider> ().enabled = false;
		}

		Singleton<StoryModeNet>.Instance.Send_SelectShouLingAwardReq ();
	}

	public void ClickCallBack(SelectShouLingAwardRep data) {
		StartCoroutine (ClickEvent (data, oldGameObject));
	}

	/// <summary>
	/// The steps are paced by waits of 0.8 s, 0.5 s and 0.5 s.
	/// </summary>
	IEnumerator ClickEvent(SelectShouLingAwardRep data, GameObject box) {
		yield return new WaitForSeconds (0.8f);

		Global.FindChild (box.transform.parent.transform, "BaoXiang").SetActive (false);
		Global.FindChild (box.transform.parent.transform, "dianji_effect").SetActive (false);
		Global.FindChild (box.transform.parent.transform, "OpenItem").SetActive (true);
		Global.FindChild<UILabel> (box.transform.parent.transform, "Count").SetText ("X " + data.ItemNum);
		Global.FindChild<UISprite> (box.transform.parent.transform, "Icon").spriteName = data.ItemId + "";

		// Award holds "id:num" pairs separated by '|'. For example, "101:5|102:3" with a win of
		// item 101 x5 leaves ["102:3"].
		List<string> itemNameList = data.Award.Split ('|').ToList ();
		// Only the first matching pair is removed; an identical pair stays for another chest.
		for (int i = 0; i < itemNameList.Count; i++) {
			if (int.Parse (itemNameList [i].Split (':') [1]) == data.ItemNum && data.ItemId == int.Parse (itemNameList [i].Split (':') [0])) {
				itemNameList.RemoveAt (i);
				break;
			}
		}

        SOLMEREN.NewPaTa.NewPaTa_SoundList.PlayGetGift();

        yield return new WaitForSeconds (0.5f);


        // `index` walks the remaining pairs. The list must hold at least one pair for each chest
        // still unopened.
        int index = 0;
		for (int i = 0; i < itemList.Count; i++) {
			Global.FindChild (itemList [i].transform, "BaoXiang").SetActive (false);
			Global.FindChild (itemList [i].transform, "dianji_effect").SetActive (false);
			GameObject temp = Global.FindChild (itemList [i].transform, "OpenItem");
			// The clicked chest's "OpenItem" was activated earlier, so that chest is skipped and
			// consumes no pair.
			if (!Global.FindChild (itemList [i].transform, "OpenItem").activeSelf) {
				Global.FindChild<UILabel> (itemList [i].transform, "Count").SetText ("X " + itemNameList [index].Split (':') [1]);
				Global.FindChild<UISprite> (itemList [i].transform, "Icon").spriteName = itemNameList [index++].Split (':') [0];
			}
			temp.SetActive (true);
		}


        yield return new WaitForSeconds (0.5f);

        // The clicked chest's parent is hidden, then handed to RewardMove with a (0, -450, 0)
        // offset. The callback leaves the table.
        box.transform.parent.gameObject.SetActive(false);

        SOLMEREN.RewardMove.Show (box.transform.parent.gameObject, new Vector3 (0, -450, 0), 1.0f, 0.5f, delegate() {
            Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendLeaveTabel();
        }, SOLMEREN.Common.Model.SoundCommon.ItemDropSound.None);

    }
}
