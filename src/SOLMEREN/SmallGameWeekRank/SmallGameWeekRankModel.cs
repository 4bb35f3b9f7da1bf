/*
 * Handles the two week-rank replies. An info reply is stored, and the panel is pushed only if the
 * scene id is in the fixed map and that small game is switched on; otherwise a toast is shown. A
 * status reply checks the server time against today's window and either starts the game at once or
 * asks for confirmation first. Starting reads the stored info reply, so an info reply must have
 * arrived before.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using SOLMEREN.Lobby;
using SOLMEREN.Common.View;

namespace SOLMEREN.SmallGameWeekRank
{
	public class SmallGameWeekRankModel : Singleton<SmallGameWeekRankModel>
	{
		private Msg.SmallGameWeekInfoRep smallGameWeekInfoRep;

		public Msg.SmallGameWeekInfoRep SmallGameWeekInfoRep{get{return smallGameWeekInfoRep;}}

		public void ProcSmallGameWeekInfoRepId(Msg.SmallGameWeekInfoRep temp){
			smallGameWeekInfoRep = temp;
			// Maps scene id to a SmallGameType value. For example, CurSceneID 25 looks up type 103
			// in SwitchStatusModel.
			Dictionary<int,int> GetPackageExistSceneIDListTemp = GetPackageExistSceneIDList ();
			if(GetPackageExistSceneIDListTemp.ContainsKey(smallGameWeekInfoRep.CurSceneID)){
				if(Singleton<SwitchStatusModel>.Instance.GetSmallGameStatu((SmallGameType)GetPackageExistSceneIDListTemp[smallGameWeekInfoRep.CurSceneID])){
					// The panel is pushed only if none is held, so repeated replies do not stack
					// panels.
					if(null == SmallGameWeekRankController.Instance.SmallGameWeekRankPanelInstance){
						SmallGameWeekRankController.Instance.PushWeekRankPanel();
					}
				}else{
					MessageToast.Show ("当前游戏暂未开放，请尝试其他玩法。", MessageToast.speed.normal, "FFFFFF");
				}
			}else{
				MessageToast.Show ("当前游戏暂未开放，请尝试其他玩法。！", MessageToast.speed.normal, "FFFFFF");
			}
			// The selector is re-enabled in every branch, whether the panel opened or not.
			if(LobbyController.Instance.SeletSmallGame){
				LobbyController.Instance.SeletSmallGame.SetBtuClick(true);
			}
		}



		public void ProcSmallGameWeekStatusRepId(Msg.SmallGameWeekStatusRep temp)
		{
			DateTime nowTime = TimeUtil.Timestamp2Datetime (temp.TimeUnix);

			string data = nowTime.ToString ("yyyy-MM-dd");
			// StartTime and EndTime are times of day joined to the server date. The window
			// includes both ends.
			DateTime startTime = Convert.ToDateTime(data + " " + temp.StartTime);
			DateTime endTime = Convert.ToDateTime(data + " " + temp.EndTime);

			if (DateTime.Compare (nowTime,startTime) >= 0 && DateTime.Compare (nowTime,endTime) <= 0) {
				this.StartSmallGameWithSceneId(null);
			} else {
				// Outside the window, only the confirm button starts the game; close and cancel
				// have no callback.
				MessageBox.Show (CfgModel.Instance.GetErrMsg (17000013),
					MessageBox.ButtonType.Back_Confirm, MessageBox.Skin.Normal,
					"关闭", null, null,
					"取消", null, null,
					"确定", StartSmallGameWithSceneId, null);
			}
		}

		public void StartSmallGameWithSceneId(GameObject go)
		{
			if (null != SmallGameWeekRankController.Instance.SmallGameWeekRankPanelInstance) {
				SmallGameWeekRankController.Instance.SmallGameWeekRankPanelInstance.OnClose (go);
			}
			if (LobbyController.Instance.SeletSmallGame) {
				// CurSceneID is cast straight to GameType to open the game.
				LobbyController.Instance.SeletSmallGame.OpenSmallGame ((GameType)smallGameWeekInfoRep.CurSceneID);
			}
		}
		public Dictionary<int,int> GetPackageExistSceneIDList()
		{
			Dictionary<int,int> GetPackageExistSceneIDList = new Dictionary<int, int> ();
			GetPackageExistSceneIDList.Add (9, 101);
			GetPackageExistSceneIDList.Add (25, 103);
			GetPackageExistSceneIDList.Add (12, 104);
			GetPackageExistSceneIDList.Add (13, 105);
			return GetPackageExistSceneIDList;
		}
	}
}
