/*
 * Shows the intro panel for a stage id before play starts. Id -1 marks a hidden stage: it sets
 * CurrectStageID to -1, clears IsFire and shows Mission2 instead of Mission1. Labels and the award
 * are filled from the NPLevelConfig entry for the id. A position tween replays after a 1.5 s
 * delay. The Begin button sends the story start request and the close button leaves the table.
 */
using UnityEngine;
using System;
using SOLMEREN.Common;
using GalveDor;

public class ChallengeMission : MonoBehaviour {
	public UILabel StageLabel;
	public UILabel StageTask;
	public UILabel SanXing;
	public UISprite AwardSprite;
	public UILabel AwardNum;
	public GameObject BeginBtu;
	public GameObject CloseGameObject;
	public UILabel AwardLabel;

    public GameObject Mission1;
    public GameObject Mission2;

    void Start() {


	}

	public void Show(int id) {
		gameObject.SetActive (true);

		if (id == -1) {
			// Only the -1 case writes CurrectStageID here; other ids leave it as already set.
			Singleton<StoryModeModel>.Instance.CurrectStageID = -1;
			AwardLabel.SetText ("可获得奖励");
            Mission1.SetActive(false);
            Mission2.SetActive(true);
            SingletonMonoBehaviour<StoryModeController>.Instance.IsFire = false;
		} else {
            Mission1.SetActive(true);
            Mission2.SetActive(false);
            Mission2.GetComponentInChildren<UILabel>(true).SetText(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(17000025));
            AwardLabel.SetText ("可获得奖励");
		}

		TweenPosition temp = GetComponentInChildren<TweenPosition> ();
		// The tween is reset before PlayForward so that it replays from the start on every Show.
		temp.ResetToBeginning ();
		temp.enabled = true;
		temp.delay = 1.5f;
		temp.PlayForward ();

		StageLabel.text = id == -1 ? "隐藏关卡" : "第" + id + "关  不可避免的战斗";
		Cfg_NPLevelConfig tempConfig = Singleton<CfgModel>.Instance.GetCfg_NPLevelConfig (id);
		StageTask.text = tempConfig.Task;
		SanXing.text = tempConfig.StageTask;
		// Award is "id:num". For example, "101:5" gives sprite "101" and text "x5".
		AwardSprite.spriteName = tempConfig.Award.Split (':') [0];
		AwardNum.text = "x" + tempConfig.Award.Split (':') [1];

		// Assigning with = replaces the handlers, so repeated Show calls do not stack them.
		UIEventListener.Get (BeginBtu).onClick = OnClick_Begin;
		UIEventListener.Get (CloseGameObject).onClick = OnClickClose;
	}

	void OnClick_Begin(GameObject btu) {
        Singleton<StoryModeNet>.Instance.Send_StartJuQingReq();
    }

	void OnClickClose(GameObject btu) {
		Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendLeaveTabel();
	}
}
