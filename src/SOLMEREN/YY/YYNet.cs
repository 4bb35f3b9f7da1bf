/*
 * Handles YY network traffic. The constructor registers reply handlers and asks for user info
 * silently when the user enters the game. Each claim reply either refreshes the YY data with the
 * panel open, shows the prize and reloads user info and bag, or shows the server's error message.
 * isOpenWindow links a user-info request to its reply.
 */
using Msg;
using Demo.Common.Network;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;
using SOLMEREN.WorldBoss;

using System;

using SOLMEREN;
namespace SOLMEREN.YY
{
	public class YYNet : Singleton<YYNet>
	{
		/// <summary>
		/// Set by each user-info request and read, then cleared, by the reply, so the flag from the
		/// latest request decides whether the panel is refreshed.
		/// </summary>
		private bool isOpenWindow = false;

		public YYNet()
		{

			//查询用户信息
			MessageCenter.Instance.addObsever(PCK.GetYyuserInfoRepId, GetYyuserInfoRep);
			//领取新手奖励
			MessageCenter.Instance.addObsever(PCK.GetYynewPlayerRewardRepId, GetYynewPlayerRewardRep);
			//领取累计登录奖励
			MessageCenter.Instance.addObsever(PCK.GetYyloginRewardRepId, GetYYLoginRewardRep);
			//领取泡倍奖励
			MessageCenter.Instance.addObsever(PCK.GetYymultipleRewardRepId, GetYYMultipleRewardRep);
			//领取YY等级奖励
			MessageCenter.Instance.addObsever(PCK.GetYylevelRewardRepId, GetYYLevelRewardRep);

			//进入游戏时请求
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, (object o) =>
			{
				// false keeps the lobby panel closed; only the model is updated.
				GetYyuserInfoReq(false);
			});
		}


		///<summary>
		///查询YY用户信息
		///请求：GetYYUserInfoReq
		///回复：GetYYUserInfoRep
		///</summary>
		public void GetYyuserInfoReq(Boolean isOpen)
		{
			isOpenWindow = isOpen;
			GetYYUserInfoReq ret = new GetYYUserInfoReq();
			SocketManager.Instance.SendMsg(PCK.GetYyuserInfoReqId, ret);
		}

		/// <summary>
		/// 查询YY用户信息回复
		/// 回复：GetYYUserInfoRep
		/// </summary>
		/// <param name="_msgData"></param>
		private void GetYyuserInfoRep(byte[] _msgData)
		{
			// The model is updated before refresh so the panel draws the new values.
			GetYYUserInfoRep recieve = SocketManager.ProtoBuf_Deserialize<GetYYUserInfoRep>(_msgData);
			YYModel.Instance.setData(recieve);
			if (isOpenWindow)
			{
				YYController.Instance.refresh();
			}
			isOpenWindow = false;
		}

		/// <summary>
		/// 领取新手奖励
		/// 请求：GetYYNewPlayerRewardReq
		/// 回复：GetYYNewPlayerRewardRep
		/// </summary>
		public void GetYYNewPlayerRewardReq()
		{
			GetYYNewPlayerRewardReq ret = new GetYYNewPlayerRewardReq();
			SocketManager.Instance.SendMsg(PCK.GetYynewPlayerRewardReqId, ret);
		}

		/// <summary>
		/// 领取新手奖励回复
		/// 回复：GetYYNewPlayerRewardRep
		/// </summary>
		/// <param name="_msgData"></param>
		private void GetYynewPlayerRewardRep(byte[] _msgData)
		{
			GetYYNewPlayerRewardRep recieve = SocketManager.ProtoBuf_Deserialize<GetYYNewPlayerRewardRep>(_msgData);
			// On Tag 1, the user info request is sent with true so the open panel redraws with new
			// claim states. Any other Tag shows the message configured for MsgId.
			if (recieve.Tag == 1)
			{
				GetYyuserInfoReq(true);
				YYController.Instance.showPrize(recieve.RewardList);
				UserInfoNet.Instance.Send();
				BagNet.Instance.Send_GetUserBagReq();
			}
			else
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(recieve.MsgId), MessageToast.speed.normal, "FFFFFF");
			}
		}

		/// <summary>
		/// 领取累计登录奖励
		/// 请求：GetYYLoginRewardReq
		/// 回复：GetYYLoginRewardRep
		/// </summary>
		public void GetYYLoginRewardReq()
		{
			GetYYLoginRewardReq ret = new GetYYLoginRewardReq();
			SocketManager.Instance.SendMsg(PCK.GetYyloginRewardReqId, ret);
		}

		/// <summary>
		/// 领取累计登录奖励回复
		/// 回复：GetYYLoginRewardRep
		/// </summary>
		/// <param name="_msgData"></param>
		private void GetYYLoginRewardRep(byte[] _msgData)
		{
			GetYYLoginRewardRep recieve = SocketManager.ProtoBuf_Deserialize<GetYYLoginRewardRep>(_msgData);
			// Same success and failure handling as the new-player reply.
			if (recieve.Tag == 1)
			{
				GetYyuserInfoReq(true);
				YYController.Instance.showPrize(recieve.RewardList);
				UserInfoNet.Instance.Send();
				BagNet.Instance.Send_GetUserBagReq();
			}
			else
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(recieve.MsgId), MessageToast.speed.normal, "FFFFFF");
			}
		}

		/// <summary>
		/// 领取泡倍奖励
		/// 请求：GetYYMultipleRewardReq
		/// 回复：GetYYMultipleRewardRep
		/// </summary>
		/// <param name="id">活动ID 也就是炮倍数量</param>
		public void GetYYMultipleRewardReq(int id)
		{
			GetYYMultipleRewardReq ret = new GetYYMultipleRewardReq();
			// The activity is identified by its requirement number, which is the same key YYModel
			// uses for paopeiList.
			ret.RequirNum = id;
			SocketManager.Instance.SendMsg(PCK.GetYymultipleRewardReqId, ret);
		}

		/// <summary>
		/// 领取泡倍奖励回复
		/// 回复：GetYYMultipleRewardRep
		/// </summary>
		/// <param name="_msgData"></param>
		private void GetYYMultipleRewardRep(byte[] _msgData)
		{
			GetYYMultipleRewardRep recieve = SocketManager.ProtoBuf_Deserialize<GetYYMultipleRewardRep>(_msgData);
			// Same success and failure handling as the other claim replies.
			if (recieve.Tag == 1)
			{
				GetYyuserInfoReq(true);
				YYController.Instance.showPrize(recieve.RewardList);
				UserInfoNet.Instance.Send();
				BagNet.Instance.Send_GetUserBagReq();
			}
			else
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(recieve.MsgId), MessageToast.speed.normal, "FFFFFF");
			}
		}

		/// <summary>
		/// 领取YY等级奖励
		/// 请求：GetYYLevelRewardReq
		/// 回复：GetYYLevelRewardRep
		/// </summary>
		/// <param name="id">对应的活动ID</param>
		public void GetYYLevelRewardReq(int id)
		{
			GetYYLevelRewardReq ret = new GetYYLevelRewardReq();
			// The requirement number matches the yyLevelList key in YYModel.
			ret.RequirNum = id;
			SocketManager.Instance.SendMsg(PCK.GetYylevelRewardReqId, ret);
		}

		/// <summary>
		/// 领取YY等级奖励回复
		/// 回复：GetYYLevelRewardRep
		/// </summary>
		/// <param name="_msgData"></param>
		private void GetYYLevelRewardRep(byte[] _msgData)
		{
			GetYYLevelRewardRep recieve = SocketManager.ProtoBuf_Deserialize<GetYYLevelRewardRep>(_msgData);
			// Same success and failure handling as the other claim replies.
			if (recieve.Tag == 1)
			{
				GetYyuserInfoReq(true);
				YYController.Instance.showPrize(recieve.RewardList);
				UserInfoNet.Instance.Send();
				BagNet.Instance.Send_GetUserBagReq();
			}
			else
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(recieve.MsgId), MessageToast.speed.normal, "FFFFFF");
			}
		}


		/// <summary>
		/// 兑换码领取礼物
		/// 请求：RedeemCodeReq
		/// 回复：RedeemCodeRep
		/// </summary>
		/// <param name="id">兑换码</param>
		public void RedeemCodeReq(string id)
		{
			RedeemCodeReq ret = new RedeemCodeReq();
			// The code is sent exactly as given, with no trimming or empty check.
			ret.Cdkey = id;
			SocketManager.Instance.SendMsg(PCK.UserRedeemCodeReqId, ret);
		}
	}
}
