/*
 * Win panel for a story stage. Show fills the reward from RewardList, lights one star per StarNum
 * and shows duiHao at three or more stars. It routes the confirm button to the parent's
 * reward-stage handler when IsHasRewardStage is 1, and otherwise to leaving the table. OnDestroy
 * records the stage in the controller's StageID when it is the top-hit stage and not stage -1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SOLMEREN.Common;

public class ChallengeWin : MonoBehaviour {
	public GameObject colseBtu;
	public UISprite itemSprite;
	public UILabel itemNum;
	public UILabel TasketLabel;
	public GameObject duiHao;
	public GameObject confirmBtu;

	public List<GameObject> stars;

	void Start() {
		UIEventListener.Get (colseBtu).onClick = transform.parent.GetComponent<SettleAccountsPanel> ().OnClose;
    }


    public void Show(Msg.ReportJuQingEnd data) {
		// RewardList is read as "id:num". For example, "101:5" gives sprite "101" and "X 5".
		itemSprite.spriteName = data.RewardList.Split (':') [0];
		itemNum.text = "X " + data.RewardList.Split (':') [1];

		Cfg_NPLevelConfig temp = Singleton<CfgModel>.Instance.GetCfg_NPLevelConfig (Singleton<StoryModeModel>.Instance.CurrectStageID);
		TasketLabel.text = temp.StageTask;

		// All stars are hidden first so a lower StarNum than last time shows correctly. StarNum
		// must not exceed stars.Count.
		for (int i = 0; i < stars.Count; i++) {
			stars [i].SetActive (false);
		}
		for (int i = 0; i < data.StarNum; i++) {
			stars [i].SetActive (true);
		}

		duiHao.SetActive (data.StarNum >= 3);

		if (data.IsHasRewardStage == 1) {
			UIEventListener.Get (confirmBtu).onClick = GetComponentInParent<SettleAccountsPanel> ().OnClick_HasRewardStage;
		} else {
			UIEventListener.Get (confirmBtu).onClick = OnClick_ConfirmBtu;
		}
	}

	void OnDestroy() {
		if (Singleton<StoryModeModel>.Instance.CurrectStageID != -1 && Singleton<StoryModeModel>.Instance.HitTopStageID == Singleton<StoryModeModel>.Instance.CurrectStageID) {
			SingletonMonoBehaviour<StoryModeController>.Instance.StageID.Add (Singleton<StoryModeModel>.Instance.CurrectStageID);
		}
	}

	void OnClick_ConfirmBtu(GameObject Btu) {
		Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendLeaveTabel();
	}
}
