/*
 * Runs the LongGong entry screen. It wires the close button and the two entry buttons, fills the
 * cost and VIP labels, and requests the LongGong config whenever the panel is enabled. The entry
 * buttons show a waiting overlay and ask GameListPanel to enter a game id. ShowGameMain and
 * ShowEnterPanel swap this panel with the game panel, and Shake is the static hook BaoTa uses for
 * its impact.
 */
using UnityEngine;
using System;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Common.Network;

using Demo.LongGong.Model;
using Demo.LongGong.Network;
using Demo.Lib;
using Demo.Buyu.Logic;
using Demo.Buyu.View;
using Demo.LongGong.View;

public class EnterPanel : MonoBehaviour {
	/// <summary>
	/// 静态对象
	/// </summary>
	public static EnterPanel Instance = null;

	public GameObject buttonClose;
	public GameObject buttonJinBiChang;
	public GameObject buttonDaoJuChang;
	public GameObject LongGongGamePanel;

	public UILabel labelZuanShiLimit;
	public UILabel labelJinBiLimit1;
	public UILabel labelJinBiLimit2;
	public UILabel labelJinBiTimes;
	public UILabel labelDaoJuTimes;
	public UILabel labelDaoJuVipLimit;

	private long needGold = 100000;
	private long needZuanshi = 20;
	
	// Use this for initialization
	void Start () {
		Instance = gameObject.GetComponent<EnterPanel>();
		Window_Loading.OnClose(0f, LaddingStyleTypeNum.GAME_STANDARD);

		UIEventListener.Get(buttonClose).onClick = onClose;
		UIEventListener.Get(buttonJinBiChang).onClick = onJinBiChang;
		UIEventListener.Get(buttonDaoJuChang).onClick = onDaoJuChang;

		labelJinBiLimit1.text = needGold.ToString();
		labelJinBiLimit2.text = needGold.ToString();
		labelZuanShiLimit.text = needZuanshi.ToString();

		// Game id 10300 is the one onDaoJuChang enters, so the VIP label follows that game's
		// config. The label is left unchanged when the key is absent.
		if(GameConfig.GameConfigMap.ContainsKey(10300)){
			labelDaoJuVipLimit.text = "贵族" + GameConfig.GameConfigMap[10300].NeedVipLevel + "及以上";
		}
	}

	/// <summary>
	/// Runs on every activation, including after ShowEnterPanel, so the config is requested again
	/// each time the panel is shown.
	/// </summary>
	void OnEnable(){
		PackSender.Send_CMD_LONGGONG_CONGIF();
	}

	void onClose(GameObject go){
		Game.GetOne().SetGameType(GameType.NULL);
		Game.GetOne().SetGameId(0);
		Window_Loading.show(UnityEngine.Random.Range(20,50), string.Empty);
		// The main scene loads after 0.5 s. It returns to the JingJiChang panel only if the hall
		// asked for it; otherwise it returns to the main panel.
		GlobalTaskQueue.AddTask(()=>{
			SceneManager.GetOne().LoadMainScene((HallController.needShowPanel==ShowPanel.ShowPanel_JingJiChang)?ShowPanel.ShowPanel_JingJiChang:ShowPanel.ShowPanel_Main,false);
		},0.5f);
	}
	
	void onJinBiChang(GameObject go){
		Window_Waiting.Show(0.7f);
		GameListPanel.enterGame(10500);
	}
	
	void onDaoJuChang(GameObject go){
		Window_Waiting.Show(0.7f);
		GameListPanel.enterGame(10300);
	}

	public void SetRequirement(int jinbiAlreadyTimes, int daojuAlreadyTimes){
		// Shows the number used against the VIP-based limit; for example, 2 used with a limit of 5
		// reads 2/5次.
		labelJinBiTimes.text = jinbiAlreadyTimes + "/" + GameCommonConfig.GetLonggongJBTimes(UserInfo.Role.viplv) + "次";
		labelDaoJuTimes.text = daojuAlreadyTimes + "/" + GameCommonConfig.GetLonggongDJTimes(UserInfo.Role.viplv) + "次";
	}

	public void ShowGameMain(){
		Window_Waiting.Close();
		this.gameObject.SetActive(false);
		LongGongGamePanel.SetActive(true);
	}

	public void ShowEnterPanel(){
		this.gameObject.SetActive(true);
		LongGongGamePanel.SetActive(false);
	}

	public static void Shake(){
		ShiKuaiDiaoLuo.Show();
		// Shakes the object named background by up to 30 units in x and y for 1.5 s. If that
		// object is absent, Find returns null and this throws.
		iTween.ShakePosition(GameObject.Find("background").gameObject, iTween.Hash("isLocal", true, "x", (30), "y", (30), "time", 1.5f));
	}
}
