/*
 * Result panel for a score reward. Show sets the win or lose title and sound from Tag (2 wins, 1
 * loses) and the three score labels. It rebuilds one cloned `Item` per '|'-separated "id:num"
 * reward inside a UIGrid. The zhezhao mask's collider stays off for 2 seconds; then clicking it
 * hides the panel and warns when IsGetItem is 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN;
using Msg;
using SOLMEREN.Lib;

public class DuoRenMode_Challenge : MonoBehaviour {
	public UILabel KillFishScore;
	public UILabel KillHDScore;
	public UILabel KillBossScore;

	public GameObject Win_Title;
	public GameObject Fail_Title;
	public GameObject Item;
	public GameObject zhezhao;
	public GameObject title;

	List<GameObject> itemList = new List<GameObject>();

	public void Show(ReportUserScoreReward data) {
		gameObject.SetActive (true);

		// Starts unclickable; AddClickEvent turns the collider back on.
		zhezhao.GetComponent<BoxCollider> ().enabled = false;

        // Sorting order and depth 800 place this panel above panels with lower values.
        GetComponent<UIPanel>().sortingOrder = 800;
        GetComponent<UIPanel>().depth = 800;

        // A Tag other than 1 or 2 shows neither title and plays no sound.
        Win_Title.SetActive (data.Tag == 2);
		Fail_Title.SetActive (data.Tag == 1);

        if(data.Tag == 2) {
            SOLMEREN.Common.Model.SoundCommon.selectJingJiChang();
        }

        if (data.Tag == 1) {
            SOLMEREN.Common.Model.SoundCommon.PlayLose();
        }

        KillFishScore.text = data.FishScore + "";
		KillHDScore.text = data.HDScore + "";
		KillBossScore.text = data.BossScore + "";

		Item.SetActive (false);
		title.SetActive (false);

		if (!string.IsNullOrEmpty (data.RewardList)) {
			string[] rewardList = data.RewardList.Split ('|');
			// Earlier clones are destroyed only when new rewards arrive; with an empty RewardList
			// the whole grid parent is hidden instead.
			for (int i = 0; i < itemList.Count; i++) {
				Destroy (itemList [i]);
			}
			itemList.Clear ();

			title.SetActive (true);
			Item.transform.parent.gameObject.SetActive (true);

			for (int i = 0; i < rewardList.Length; i++) {
				GameObject temp = GameObject.Instantiate (Item);
				temp.transform.SetParent (Item.transform.parent);
				temp.transform.localScale = Vector3.one;
				temp.transform.localPosition = Vector3.zero;
				temp.transform.localEulerAngles = Vector3.zero;

				// For example, "101:5" gives sprite "101" and label "x5".
				Global.FindChild<UISprite> (temp.transform, "ItemSprite").spriteName = rewardList [i].Split (':') [0];
				Global.FindChild<UILabel> (temp.transform, "Label").text = "x" + rewardList [i].Split (':') [1];

				temp.SetActive (true);

				itemList.Add (temp);
			}

			Item.transform.localPosition = itemList [0].transform.localPosition;
		} else {
			Item.transform.parent.gameObject.SetActive (false);
		}

		StartCoroutine (AddClickEvent (data));

		// repositionNow makes the UIGrid lay out the new clones.
		Item.transform.parent.GetComponent<UIGrid> ().repositionNow = true;
	}

	IEnumerator AddClickEvent(ReportUserScoreReward data) {
		// This 2-second wait keeps the mask from closing the panel right away.
		yield return new WaitForSeconds (2.0f);

		zhezhao.GetComponent<BoxCollider> ().enabled = true;

		// = replaces any earlier handler, so only the latest Show's closure runs.
		UIEventListener.Get (zhezhao).onClick = (GameObject btu) => {
			gameObject.SetActive (false);

			// The closure keeps the `data` of its own Show call, so IsGetItem comes from that
			// report.
			if(data.IsGetItem == 0) {
                SOLMEREN.Common.View.MessageBox.Show("提示", "您的宝箱过多不能获取宝箱！", "", SOLMEREN.Common.View.MessageBox.ButtonType.Confirm, SOLMEREN.Common.View.MessageBox.TitleType.Normal, SOLMEREN.Common.View.MessageBox.Skin.PaTa);
            }
		};
	}
}
