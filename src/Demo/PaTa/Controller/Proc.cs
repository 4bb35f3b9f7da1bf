/*
 * Dispatches incoming packets for the PaTa game. Init fills ProcMap with handlers keyed by the
 * secondary command code, and Handle invokes the matching one with the content bytes. Commands
 * with no handler are dropped. Handlers decode structs with NetUtil and update the models, panels
 * and Director. Entry is chained: a successful server selection sends the table request, and a
 * successful table entry loads the game scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Controller;
using SOLMEREN.Lib;          //算作实时日志扩展吧
using Demo.Lib;
using NetUtil = Demo.Lib.NetUtil;
using Demo.Common.View;
using Demo.Common.Network;
using Demo.Common.Model;


using Demo.PaTa.View;
using Demo.PaTa.Network;
using Demo.PaTa.Model;

namespace Demo.PaTa.Controller
{
	public class Proc : Demo.Common.Controller.ProcSmallGame
	{


		
		public static Proc instance= null;
		/// <summary>
		/// Creates the instance on the first call.
		/// </summary>
		public static Proc GetOne ()
		{
			if (instance == null) {
				instance = new Proc ();
			}
			return instance;
		}

		public void Init ()
		{
			// Emptied first, so only the handlers added below remain registered.
			ProcMap.Clear ();		
			AddProcMethods ();
		}

		override public void Handle (NetPackage np)
		{
			var cmd= np.GetSecCmd();					
			if (ProcMap.ContainsKey (cmd)) {
				ProcMap [cmd].Invoke (np.GetContent (), np.GetContentLength ());
			}
		}

		
		private void AddProcMethods ()
		{
			// Keys: 0–8 for server, table and user-info replies, odd codes 201–213 for game
			// actions, and 500 for the user-info report.
			ProcMap [0u] = Proc_SELECT_GAME_SERVER_RESPONSE;
			ProcMap [4u] = Proc_ENTER_GAME_TABLE_RESPONSE;
			ProcMap [6u] = Proc_LEAVE_GAME_TABLE_RESPONSE;
			ProcMap [2u] = Proc_LEAVE_GAME_SERVER_RESPONSE;
			ProcMap [8u] = Proc_GET_USER_INFO_RESPONSE;
			ProcMap [201u] = Proc_GET_PATA_CONFIG_ARRAY_RESPONSE;			
			ProcMap [203u] = Proc_START_PATA_RESPONSE;
			ProcMap [205u] = Proc_SELECT_AWARD_RESPONSE;			
			ProcMap [207u] = Proc_GET_AWARD_RESPONSE;
			ProcMap [209u] = Proc_BIBEI_RESPONSE;
			ProcMap [211u] = Proc_SELECT_DOOR_RESPONSE;
			ProcMap [213u] = Proc_USE_ITEM_RESPONSE;
			ProcMap [500u] = Proc_REPORT_USER_INFO;
		}

		private void Proc_SELECT_GAME_SERVER_RESPONSE (byte[] response, int length)
		{
			ResultResponse data = NetUtil.BytesToStruct<ResultResponse> (response);
			// The waiting window closes on both outcomes; the loading window closes only on
			// failure, because success goes on to table entry.
			Window_Waiting.Close();
			if (!data.isSuccessed) {
				Window_Loading.OnClose();
				MessageBox.ShowResultReasonCode (data, "进入游戏失败");					
			} else {
                Singleton<PaTa.Network.RequestSender>.Instance.Send_ENTER_GAME_TABLE_REQUEST();
			}
		}

		private void Proc_ENTER_GAME_TABLE_RESPONSE (byte[] response, int length)
		{
			ResultResponse data = NetUtil.BytesToStruct<ResultResponse> (response);
			if (!data.isSuccessed) {
				MessageBox.ShowResultReasonCode (data, "进入游戏失败");
			} else {
                //秒换场景
				Lib.SceneManager.GetOne().LoadScene("SmallGame", true);
			}
		}

		private void Proc_LEAVE_GAME_TABLE_RESPONSE (byte[] response, int length)
		{
			ResultResponse data = NetUtil.BytesToStruct<ResultResponse> (response);
			if (!data.isSuccessed) {
				MessageToast.Show (data.reason,MessageToast.speed.normal);
			} else {
				// Models, queued tasks and static panel and Director instances are cleared before
				// the main scene loads, so none of this scene's references are kept.
				Demo.Buyu.View.FishBase.ClearAll ();
				PaTaGameModel.Instance.Clear ();
				PaTaConfigModel.Instance.Clear ();
				Lib.GlobalTaskQueue.RemoveAllTask ();
				FishCreator.Instance = null;
				AwardPanel.Instance = null;
				BiBeiPanel.Instance = null;
				MenPanel.Instance = null;
				MousePos.instance = null;
				Director.Instance = null;
				PackSender.GetUserInfo(true);
				Lib.SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_Main);
				// Marks that no game is selected.
				Game.GetOne().SetGameType(GameType.NULL);
				Game.GetOne().SetGameId(0);
			}
		}

		private void Proc_LEAVE_GAME_SERVER_RESPONSE (byte[] response, int length)
		{
			ResultResponse data = NetUtil.BytesToStruct<ResultResponse> (response);
		}

		private void Proc_GET_USER_INFO_RESPONSE (byte[] response, int length)
		{		
			Network.UserInfo data = NetUtil.BytesToStruct<Network.UserInfo> (response);
			PaTa.Model.User.Role.SetUserInfo(data);
		}

		private void Proc_REPORT_USER_INFO (byte[] response, int length)
		{		
			Network.UserInfo data = NetUtil.BytesToStruct<Network.UserInfo> (response);
			PaTa.Model.User.Role.SetUserInfo(data);
		}

		private void Proc_GET_PATA_CONFIG_ARRAY_RESPONSE (byte[] response, int length)
		{
			// Decodes a list of config structs starting at offset 0.
			List<PaTaConfigArray> data = NetUtil.BytesToStructs<PaTaConfigArray> (response, 0, typeof(PaTaConfigArray));
			PaTaConfigModel.Instance.SetConfig (data);
		}

		private void Proc_START_PATA_RESPONSE (byte[] response, int length)
		{
			ResultResponse data = NetUtil.BytesToStruct<ResultResponse> (response);
		
			if (!data.isSuccessed) {	
				// On failure the model rolls back its level, and a dialog offers cancel (goout) or
				// buy (notEnoughCallback3).
				PaTaGameModel.Instance.RollbackLastLevel ();
				MessageBox.Show (string.Empty, data.reason, 4, "取消", goout, null, "购买", notEnoughCallback3, null, string.Empty, 0, 1);
			} else {
				// Above level 1, the bag is refreshed and that level is restarted directly; at
				// level 1 the main view is shown.
				if(PaTaGameModel.Instance.GetCurrLevel() > 1) 
				{
					PackSender.Send_CMD_GET_BAGITEM_REQ();
					Director.Instance.panelStart.SetActive(false);
					Director.Instance.StopGame(false);
					Director.Instance.StartLevelGame(PaTaGameModel.Instance.GetCurrLevel());
				} 
				else 
				{
					Director.Instance.showMain ();
				}
			}
		}

		//返回当前选中情况
		private void Proc_SELECT_AWARD_RESPONSE (byte[] response, int length)
		{
			AwardItem data = NetUtil.BytesToStruct<AwardItem> (response);
			PaTaGameModel.Instance.SetCurrAward (data);
			AwardPanel.Instance.ShowSelectedItem ();
		}



		//奖励有结果了。
		private void Proc_GET_AWARD_RESPONSE (byte[] response, int length)
		{
			ResultResponse data = NetUtil.BytesToStruct<ResultResponse> (response);
			if (data.isSuccessed) {
				PackSender.Send_CMD_GET_BAGITEM_REQ();
				PackSender.GetUserInfo(true);
			}
		}

		private void Proc_BIBEI_RESPONSE (byte[] response, int length)
		{
			BetResponse data = NetUtil.BytesToStruct<BetResponse>(response);
			BiBeiPanel.Instance.SetResult(data);
		}
		private void Proc_USE_ITEM_RESPONSE(byte[] response, int length)
		{
			ResultResponse data = NetUtil.BytesToStruct<ResultResponse> (response);
			YLog.Error (" -----------Proc_USE_ITEM_RESPONSE- " + data.isSuccessed);
		}

		private void Proc_SELECT_DOOR_RESPONSE (byte[] response, int length)
		{
			ResultResponse data = NetUtil.BytesToStruct<ResultResponse> (response);
			if (data.isSuccessed) {
				// On success, reasonCode is passed as the new level.
				Director.Instance.LevelUp (data.reasonCode);
				YLog.Error (" -----------Proc_SELECT_DOOR_RESPONSE  level- "+data.reasonCode);
			} else {
				MessageBox.Show (string.Empty, data.reason, 4, "取消", goout, null, "购买", notEnoughCallback3, null, string.Empty, 0, 1);
			}	
		}	

		private void goout (GameObject button)
		{
			// Stops the game and returns to the start screen.
			Director.Instance.StopGame(false);
			Director.Instance.showStart();
		}

		private void notEnoughCallback3 (GameObject button)
		{
			Window_Mall.AutoShow(12, false);
		}
	}
}
