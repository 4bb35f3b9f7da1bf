/*
 * Connects the bounty logic to the server and to game events. The constructor registers a handler
 * for each server message ID; each handler deserializes the protobuf payload and hands it to
 * WantedController or WantedModel. It also subscribes to game events: GameBegin requests the next
 * beginner task, the newbie guide locks and later unlocks shot counting, and world boss status
 * locks counting and hides the beginner panel. Outgoing requests go through SocketManager.
 */
using SOLMEREN.Lib;
using Google.Protobuf;
using Msg;

namespace SOLMEREN.Wanted {
	public class WantedNet:Singleton<WantedNet>
	{
		public WantedNet ()
		{
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.NewPlayerXuanShangGetNextRepId,HandleNewPlayerXuanShangGetNextRepId);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.NewPlayerXuanShangGetRewardRepId,HandleNewPlayerXuanShangGetRewardRepId);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BigRaceXuanShangStartId,HandleBigRaceXuanShangStartId);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BigRaceXuanShangUpdateId,HandleBigRaceXuanShangUpdateId);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BigRaceXuanShangEndId,HandleBigRaceXuanShangEndId);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.PublicXuanShangStartReportId,HandlePublicXuanShangStartReportId);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.PublicXuanShangUpdateReportId,HandlePublicXuanShangUpdateReport);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.PublicXuanShangEndReportId,HandlePublicXuanShangEndReport);
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.GameBegin, (o) =>
			{
				// Each game start asks the server for the next beginner task; the reply arrives in
				// HandleNewPlayerXuanShangGetNextRepId.
				this.SendNewPlayerXuanShangGetNextReqId();
			});

			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.NewbieGuideStart, (o) =>
			{
				// Shots are not counted during the newbie guide, and the count restarts from zero
				// when it finishes.
				WantedController.Instance.XSBSetUnlock(false);
			});

			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.NewbieGuideFinish, (o) =>
			{
				WantedController.Instance.XSBSetUnlock(true);
			});
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.WorldBossStatus, (o) =>
			{
				// The payload must be a bool. True means a world boss is active, which locks
				// counting and moves the panel off-screen; false reverses both.
				bool isBoss = (bool)o;
				WantedController.Instance.XSBSetUnlock(!isBoss);
				if(isBoss == true)
				{
					WantedController.Instance.BXSHide();
				}
				else
				{
					WantedController.Instance.BXSShow();
				}
			});
		}
		/// <summary>
		/// 请求下一个新手悬赏
		/// </summary>
		public void SendNewPlayerXuanShangGetNextReqId()
		{
			
			SocketManager.Instance.SendMsg(Msg.PCK.NewPlayerXuanShangGetNextReqId);
		}
		




		/// <summary>
		/// 发送悬赏任务完成
		/// </summary>
		/// <param name="data">Data.</param>
		public void SendNewPlayerXuanShangGetRewardReqId(int data)
		{
				NewPlayerXuanShangGetRewardReq req = new NewPlayerXuanShangGetRewardReq ();
				// RequirId carries the finished task's TaskID.
				req.RequirId = data;

				SocketManager.Instance.SendMsg(Msg.PCK.NewPlayerXuanShangGetRewardReqId, req);
		}
		


		#region 返回

		/// <summary>
		/// 接受收到下个悬赏的消息
		/// </summary>
		/// <param name="_msgData">_message data.</param>
		public void HandleNewPlayerXuanShangGetNextRepId(byte[] _msgData)
		{


				NewPlayerXuanShangGetNextRep response = SocketManager.ProtoBuf_Deserialize<NewPlayerXuanShangGetNextRep>(_msgData);
				//设置为新的悬赏
				if (WantedModel.Instance.SetXSBData(response)) {
				WantedController.Instance.XSBStart ();
				}
		}

		/// <summary>
		///新手悬赏 领奖返回 
		/// </summary>
		/// <param name="_msgData">_message data.</param>
		public void HandleNewPlayerXuanShangGetRewardRepId(byte[] _msgData)
		{
			
				NewPlayerXuanShangGetRewardRep response = SocketManager.ProtoBuf_Deserialize<NewPlayerXuanShangGetRewardRep>(_msgData);
				// The controller stores the reply for the next task and passes it to the panel if
				// one is open.
				WantedController.Instance.XSBGetRewardBack (response);
		}
		#endregion




		/// <summary>
		/// 多人悬赏任务开始
		/// </summary>
		/// <param name="_msgData">_message data.</param>
		public void HandlePublicXuanShangStartReportId(byte[] _msgData)
		{
				YLog.Log("多人悬赏开始");
				// A multiplayer bounty is ignored, without deserializing, while the player still
				// has a beginner task with a positive TaskID.
				if(WantedModel.Instance.XSBData.TaskID > 0){
						YLog.Log("因本人新手悬赏未全部完成,所以放弃多人悬赏");
						return;
				}
				PublicXuanShangStartReport response = SocketManager.ProtoBuf_Deserialize<PublicXuanShangStartReport>(_msgData);
				WantedController.Instance.ShowXST (response);
		}

		/// <summary>
		/// 多人悬赏任务进度持续播报
		/// </summary>
		/// <param name="_msgData">_message data.</param>
		public void HandlePublicXuanShangUpdateReport(byte[] _msgData)
		{
			//玩家获得了某种鱼,接受后渲染多人悬赏界面
			YLog.Log("多人悬赏更新");
				PublicXuanShangUpdateReport response = SocketManager.ProtoBuf_Deserialize<PublicXuanShangUpdateReport>(_msgData);
				WantedController.Instance.UpdateXST (response);
		}

		/// <summary>
		/// 多人悬赏任务结束
		/// </summary>
		/// <param name="_msgData">_message data.</param>
		public void HandlePublicXuanShangEndReport(byte[] _msgData)
		{
			//有人触发彩金或者 玩家已经完成悬赏,渲染多人悬赏界面
			YLog.Log("多人悬赏结束");
				PublicXuanShangEndReport response = SocketManager.ProtoBuf_Deserialize<PublicXuanShangEndReport>(_msgData);
				WantedController.Instance.EndXST (response);
		}

		/// <summary>
		/// 打将悬赏开始
		/// </summary>
		/// <param name="_msgData">_message data.</param>
		public void HandleBigRaceXuanShangStartId(byte[] _msgData)
		{
			BigRaceXuanShangStart response = SocketManager.ProtoBuf_Deserialize<BigRaceXuanShangStart>(_msgData);
			// Big-race reports go straight to the controller, which drops updates and ends when no
			// panel is active.
			WantedController.Instance.ShowXSDJ (response);
		}

		/// <summary>
		/// 打将悬赏进度播报
		/// </summary>
		/// <param name="_msgData">_message data.</param>
		public void HandleBigRaceXuanShangUpdateId(byte[] _msgData)
		{
			BigRaceXuanShangUpdate response = SocketManager.ProtoBuf_Deserialize<BigRaceXuanShangUpdate>(_msgData);
			WantedController.Instance.UpdateXSDJ (response);
		}

		/// <summary>
		/// 打将悬赏结束
		/// </summary>
		/// <param name="_msgData">_message data.</param>
		public void HandleBigRaceXuanShangEndId(byte[] _msgData)
		{
			BigRaceXuanShangEnd response = SocketManager.ProtoBuf_Deserialize<BigRaceXuanShangEnd>(_msgData);
			WantedController.Instance.EndXSDJ (response);
		}
	}
}
