/*
 * Registers handlers for this mode's server replies in its constructor, and provides senders for
 * the matching requests. Each reply is deserialized with protobuf and then either stored in
 * NewPaTaModel or passed to the controller to show UI. A reply whose Tag is not 1 shows the
 * server's error message as a toast. After a successful upgrade or treasure action, the handler
 * re-requests player info, tower info, items and, where relevant, treasure status. It then passes
 * DragonBall a list of reply ids under the key "HJRefresh", together with a delegate that
 * refreshes the panels. Because the handlers are added in the constructor, the singleton must
 * exist before any of these replies come in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Msg;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Bag;
using SOLMEREN.Lobby;

namespace SOLMEREN.NewPaTa
{
	public class NewPaTaNet : Singleton<NewPaTaNet>
	{	
		static DragonBall.DragonBallTask task1;
		static DragonBall.DragonBallTask task2;
		static DragonBall.DragonBallTask task3;
		static DragonBall.DragonBallTask task4;

		public NewPaTaNet()
		{			
			MessageCenter.Instance.addObsever (Msg.PCK.GetPataUserInfoRepId, CallBack_GetPataUserInfoRep);
			MessageCenter.Instance.addObsever (Msg.PCK.GetPataUserItemRepId, CallBack_GetPataUserItemRep);
			MessageCenter.Instance.addObsever (Msg.PCK.UpPataSkillLevelRepId, CallBack_UpPataSkillLevelRep);
			MessageCenter.Instance.addObsever(Msg.PCK.GetTreasureStatusRepId,CallBack_GetTreasureStatusRep);
			MessageCenter.Instance.addObsever(Msg.PCK.OpenOrPutInTreasureRepId,CallBack_OpenOrPutInTreasureRep);
			MessageCenter.Instance.addObsever(Msg.PCK.UpTreasureLevelRepId,CallBack_UpTreasureLevelRep);
			MessageCenter.Instance.addObsever(Msg.PCK.GetPataRankRepId,CallBack_GetPataRankRep);
			MessageCenter.Instance.addObsever(Msg.PCK.OpenTreasureQuicklyRepId,CallBack_OpenTreasureQuickly);
			//开始游戏
			MessageCenter.Instance.addObsever (Msg.PCK.SelectGameSvrRepId, CallBack_SelectGameSvrRep);
		}

		/// <summary>
		/// On success, the game type is set from the reply. Story mode then asks for its story
		/// config, boss mode opens the boss panel, and any other server type only sets the type.
		/// </summary>
		void CallBack_SelectGameSvrRep(byte[] _data)
		{
			SelectGameSvrRep rep = SocketManager.ProtoBuf_Deserialize<SelectGameSvrRep> (_data);
			if (rep.Tag == 1) {
				Game.GetOne().SetGameType ((GameType)rep.GameServerType);

				if (rep.GameServerType == (int)GameType.NewPaTa_JuQing) {
					Singleton<StoryModeNet>.Instance.Send_GetJuQingConfigReq ();
				}else if (rep.GameServerType == (int)GameType.NewPaTa_BossModel) {
					Singleton<NewPaTaController>.Instance.ShowBossModelPanel ();
				}
			} else {

				if (ABManager.ResLoader != null) {
					// Unload(false) frees the asset bundle but keeps objects already loaded from
					// it. The loader is then disposed and cleared, so a later attempt starts with
					// no loader.
					ABManager.ResLoader.assetBundle.Unload(false);
					ABManager.ResLoader.Dispose();
					ABManager.ResLoader = null;
				}
				if( LobbyController.Instance.jingDianpanel )
				{
					// Clears the lobby panel's click setting only when that panel exists.
					LobbyController.Instance.jingDianpanel.SetBtuClick(null);
				}
				MessageToast.Show( CfgModel.Instance.GetErrMsg(rep.MsgId,rep.MsgParam) ,MessageToast.speed.normal,"FFFFFF");
			} 

		}
		//获取状态信息返回
		void CallBack_GetPataUserInfoRep(byte[] _data){
			GetPataUserInfoRep rep = SocketManager.ProtoBuf_Deserialize<GetPataUserInfoRep> (_data);
			// The raw reply is stored before the levels are recomputed, so both reflect the same
			// reply.
			NewPaTaModel.Instance.userPataInfo = rep;
			NewPaTaModel.Instance.SetLevelByExp (rep);
		}
		//获取道具信息返回
		void CallBack_GetPataUserItemRep(byte[] _data){
			GetPataUserItemRep rep = SocketManager.ProtoBuf_Deserialize<GetPataUserItemRep> (_data);
			// The map is cleared first, so items left out of this reply read as 0 through
			// GetItemNum. A duplicate ItemId in the reply keeps the last count.
			NewPaTaModel.Instance.userPataItem.Clear ();
			foreach(var item in rep.UserItemList)
			{
				NewPaTaModel.Instance.userPataItem[item.ItemId] = item.ItemNum ;
			}
		}
		//升级返回
		void CallBack_UpPataSkillLevelRep(byte[] _data){
			UpPataSkillLevelRep rep = SocketManager.ProtoBuf_Deserialize<UpPataSkillLevelRep> (_data);
			if(rep.Tag == 1)
			{	
				// ShowUpLevel runs on every successful upgrade. The level-up sound and popup run
				// only when IsUp is 1.
				NewPaTaController.Instance.ShowUpLevel (rep.Type,rep.RewardExp);
				if(rep.IsUp ==1)
				{
					NewPaTa_SoundList.PlayLevelUp ();
					UpLevel.Show((PataExpType)rep.Type,rep.Level);
				}
				// Re-requests the player, tower and item data that the upgrade changed. The list
				// below names the reply ids of these three requests.
				UserInfoNet.Instance.Send ();
				Send_GetPataUserInfoReqId ();
				Send_GetPataUserItemReqId ();

				List<Msg.PCK> list = new List<Msg.PCK> {
					Msg.PCK.GetPataUserInfoRepId,
					Msg.PCK.GetPataUserItemRepId,
					Msg.PCK.GetUserInfoRepId
				};
				// The delegate refreshes both the main panel and the upgrade panel.
				DragonBall.Instance.AddConfig ("HJRefresh", list, 
					delegate() {
						NewPaTaController.Instance.RefreshMainUI ();
						NewPaTaController.Instance.RefreshUpUserUI ();
					});
			}else
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId,rep.MsgParam) ,MessageToast.speed.normal,"FFFFFF");
			}
		}

		//获取状态信息返回
		void CallBack_GetTreasureStatusRep(byte[] _data){
			GetTreasureStatusRep rep = SocketManager.ProtoBuf_Deserialize<GetTreasureStatusRep> (_data);
			// The treasure list is replaced as a whole, not merged, before the treasure view is
			// shown.
			NewPaTaModel.Instance.TreasureList.Clear ();
			for (int i = 0; i < rep.TreasureStatusList.Count; i++) {
				NewPaTaModel.Instance.TreasureList.Add (rep.TreasureStatusList [i]);
			}

			NewPaTaController.Instance.ShowTreasure ();
		}
		//开宝箱或放入宝箱返回
		void CallBack_OpenOrPutInTreasureRep(byte[] _data){
			OpenOrPutInTreasureRep rep = SocketManager.ProtoBuf_Deserialize<OpenOrPutInTreasureRep> (_data);
			if(rep.Tag == 1)
			{	
				// Type 1 is the put-in case and gets a toast and the put-box sound. Any other type
				// is treated as an open and shows the reward popup with the opened item id and
				// count.
				if(rep.Type ==1)
				{
					MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId,rep.MsgParam) ,MessageToast.speed.normal,"FFFFFF");
					NewPaTa_SoundList.PlayPut_box ();
				}else
				{
					OpenComplete.Show(rep.RewardList,rep.ItemID,rep.ItemNum,null);
					NewPaTa_SoundList.PlayOpenBox ();
				}
				UserInfoNet.Instance.Send ();
				Send_GetPataUserInfoReqId ();
				Send_GetPataUserItemReqId ();
				Send_GetTreasureStatusReqId ();
				// Names the reply ids of the four refresh requests just sent.
				List<Msg.PCK> list = new List<Msg.PCK> {
					Msg.PCK.GetPataUserInfoRepId,
					Msg.PCK.GetPataUserItemRepId,
					Msg.PCK.GetPataUserInfoRepId,
					Msg.PCK.GetTreasureStatusRepId,
					Msg.PCK.GetUserInfoRepId
				};
				DragonBall.Instance.AddConfig ("HJRefresh", list, 
					delegate() {
						NewPaTaController.Instance.RefreshMainUI ();
						NewPaTaController.Instance.RefreshTreasureUI ();
					});
			}else
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId,rep.MsgParam) ,MessageToast.speed.normal,"FFFFFF");
			}
		}
		//右下方开宝箱
		void CallBack_OpenTreasureQuickly (byte[] _data){
			// Same flow as the open-or-put handler, without a type check: it always shows the
			// reward popup.
			OpenTreasureQuicklyRep rep = SocketManager.ProtoBuf_Deserialize<OpenTreasureQuicklyRep> (_data);
			if(rep.Tag == 1)
			{	
				OpenComplete.Show(rep.RewardList,rep.ItemID,rep.ItemNum,null);
				UserInfoNet.Instance.Send ();
				Send_GetPataUserInfoReqId ();
				Send_GetPataUserItemReqId ();
				Send_GetTreasureStatusReqId ();
				List<Msg.PCK> list = new List<Msg.PCK> {
					Msg.PCK.GetUserInfoRepId,
					Msg.PCK.GetPataUserInfoRepId,
					Msg.PCK.GetPataUserItemRepId,
					Msg.PCK.GetPataUserInfoRepId,
					Msg.PCK.GetTreasureStatusRepId
				};
				DragonBall.Instance.AddConfig ("HJRefresh", list, 
					delegate() {
						NewPaTaController.Instance.RefreshMainUI ();
						NewPaTaController.Instance.RefreshTreasureUI ();
						// Unlike the other treasure handlers, this one also closes the treasure
						// item view after refreshing.
						NewPaTaController.Instance.CloseTreasureItemUI ();
					});
			}else
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId,rep.MsgParam) ,MessageToast.speed.normal,"FFFFFF");
			}
		}

		//宝箱排行榜返回
		void CallBack_GetPataRankRep(byte[] _data){
			GetPataRankRep rep = SocketManager.ProtoBuf_Deserialize<GetPataRankRep> (_data);
			// The rank list is rebuilt from the reply and then shown.
			NewPaTaModel.Instance.PataItemRankInfo.Clear ();
			for (int i = 0; i < rep.PataRankUserInfoList.Count; i++) {
				NewPaTaModel.Instance.PataItemRankInfo.Add (rep.PataRankUserInfoList [i]);
			}

			NewPaTaController.Instance.ShowRank ();
		}

		//宝箱开启状态返回
		void CallBack_UpTreasureLevelRep(byte[] _data){
			UpTreasureLevelRep rep = SocketManager.ProtoBuf_Deserialize<UpTreasureLevelRep> (_data);
			if(rep.Tag == 1)
			{	
				// The unlock sound and coroutine run only when the treasure panel exists. The
				// coroutine is started on the panel itself, and the refresh requests are sent
				// either way.
				if(NewPaTaController.Instance.treasurePanel != null)
				{
					NewPaTa_SoundList.PlayOpenBox();
					NewPaTaController.Instance.treasurePanel.StartCoroutine(NewPaTaController.Instance.treasurePanel.Unlocked(rep.Pos));
				}
				UserInfoNet.Instance.Send ();
				Send_GetPataUserInfoReqId ();
				Send_GetPataUserItemReqId ();
				Send_GetTreasureStatusReqId ();
				List<Msg.PCK> list = new List<Msg.PCK> {
					Msg.PCK.GetPataUserInfoRepId,
					Msg.PCK.GetPataUserItemRepId,
					Msg.PCK.GetTreasureStatusRepId
				};
				DragonBall.Instance.AddConfig ("HJRefresh", list, 
					delegate() {
						NewPaTaController.Instance.RefreshMainUI ();
						NewPaTaController.Instance.RefreshTreasureUI ();
					});
			}else
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId,rep.MsgParam) ,MessageToast.speed.normal,"FFFFFF");
			}
		}


		#region 发送消息
		//向服务器发送获取信息
		public void Send_GetPataUserInfoReqId()
		{
			GetPataUserInfoReq req= new GetPataUserInfoReq();
			// A fresh empty request; the server identifies the player without any fields set here.
			SocketManager.Instance.SendMsg(Msg.PCK.GetPataUserInfoReqId, req);
		}
		//向服务器发送获取道具信息
		public void Send_GetPataUserItemReqId()
		{
			GetPataUserItemReq req= new GetPataUserItemReq();
			SocketManager.Instance.SendMsg(Msg.PCK.GetPataUserItemReqId, req);
		}
		//向服务器升级
		public void Send_UpPataSkillLevelReqId(int pataType)
		{
			// pataType is sent as is. Its reply carries Type back, and the handler casts it to
			// PataExpType.
			UpPataSkillLevelReq req= new UpPataSkillLevelReq();
			req.Type = pataType;
			SocketManager.Instance.SendMsg(Msg.PCK.UpPataSkillLevelReqId, req);
		}
		//向服务器发送获取宝箱状态信息
		public void Send_GetTreasureStatusReqId()
		{
			// Sent with the overload that takes no message body, as is the rank request below.
			SocketManager.Instance.SendMsg(Msg.PCK.GetTreasureStatusReqId);
		}
		//向服务器发送开宝箱或者放宝箱
		public void Send_OpenOrPutInTreasureReqId(int type ,int pos ,int itemID ,int itemNum)
		{
			// The fields mirror the reply handler: the same Type value later picks between the
			// put-in branch (1) and the open branch.
			OpenOrPutInTreasureReq req= new OpenOrPutInTreasureReq();
			req.Pos = pos;
			req.ItemID = itemID;
			req.ItemNum = itemNum;
			req.Type = type;
			SocketManager.Instance.SendMsg(Msg.PCK.OpenOrPutInTreasureReqId, req);
		}

		//向服务器发送右下方立即开启
		public void Send_OpenTreasureQuicklyReqId(int pos)
		{
			// Only the slot position is sent. The reply reuses the reward popup and refresh flow
			// of a normal open.
			OpenTreasureQuicklyReq req= new OpenTreasureQuicklyReq();
			req.Pos = pos;
			SocketManager.Instance.SendMsg(Msg.PCK.OpenTreasureQuicklyReqId, req);
		}

		//向服务器发送解锁
		public void Send_UpTreasureLevelReqId(int pos)
		{
			UpTreasureLevelReq req= new UpTreasureLevelReq();
			req.Pos = pos;
			SocketManager.Instance.SendMsg(Msg.PCK.UpTreasureLevelReqId, req);
		}

		//向服务器排行榜信息
		public void Send_GetPataRankReqId()
		{
			SocketManager.Instance.SendMsg(Msg.PCK.GetPataRankReqId);
		}

		#endregion
	}
}
