/*
 * Network side of the seven-days feature. On UserEnter it requests the data. The data reply
 * updates SevenDaysModel when Tag is 1 and always posts a gift-status event. Claiming a day sends
 * a receive request, whose reply shows either the rewards or an error toast. After either, it
 * registers a DragonBall refresh config and re-requests user info, extra info, bag and seven-days
 * data.
 */
using System.Collections.Generic;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Demo.Common.Network;
using Demo.Lib;
using UnityEngine;
using SOLMEREN.Common.View;
using Google.Protobuf;

namespace SOLMEREN.SevenDays
{
	public class SevenDaysNet : Singleton<SevenDaysNet>
	{
		public SevenDaysNet ()
		{
			// Handlers are set up in the constructor, so the singleton must exist before UserEnter
			// fires for the first request to go out.
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (Msg.PCK.HappySevenDaysRepId, HappySevenDaysRep);
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener (eGameLogicEventType.UserEnter,
				s =>  SendSevenDays());
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (Msg.PCK.ReceiveHappySevenDaysRepId, ReceiveHappySevenDaysRep);
		}

		public void SendSevenDays ()
		{
			Msg.HappySevenDaysReq msg = new Msg.HappySevenDaysReq ();
			SocketManager.Instance.SendMsg (Msg.PCK.HappySevenDaysReqId, msg);
		}

		public void SendReceive (int days)
		{
			Msg.ReceiveHappySevenDaysReq msg = new Msg.ReceiveHappySevenDaysReq ();
			msg.Days = days;
			SocketManager.Instance.SendMsg (Msg.PCK.ReceiveHappySevenDaysReqId, msg);
		}

		void HappySevenDaysRep (byte[] _msgData)
		{
			Msg.HappySevenDaysRep msg = SocketManager.ProtoBuf_Deserialize<Msg.HappySevenDaysRep> (_msgData);
           
			// Tag 0 only sets states to 0 and leaves earlier data in place; any other tag changes
			// nothing, but the event below is still posted.
			if (msg.Tag == 0) {
				SevenDaysModel.Instance.states = 0;
			} else if (msg.Tag == 1) {
				SevenDaysModel.Instance.states = 1;
				SevenDaysModel.Instance.SetData (msg);				
			}
			SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.Happy7GiftStatusChange, null);
		}

		void ReceiveHappySevenDaysRep (byte[] _msgData)
		{
			 
			Msg.ReceiveHappySevenDaysRep msg = SocketManager.ProtoBuf_Deserialize<Msg.ReceiveHappySevenDaysRep> (_msgData);
			if (msg.Tag == 1) {
					
				OpenGift.Show (msg.RewardList, Vector3.zero, OpenGift.TitleType.normol, string.Empty, 0, null, "领 取", false);
			} else {
				
				MessageToast.Show (CfgModel.Instance.GetErrMsg (msg.MsgId, msg.MsgParam), MessageToast.speed.normal, "FFFFFF");
			}
			// Keyed "sevenRefresh", it lists the four reply IDs that match the requests sent
			// below, with RefreshUI as its callback. It is added before those requests go out.
			Singleton<DragonBall>.Instance.AddConfig ("sevenRefresh", new List<Msg.PCK> () {
				Msg.PCK.GetUserInfoRepId,
				Msg.PCK.GetUserMoreInfoRepId,
				Msg.PCK.GetUserBagRepId,
				Msg.PCK.HappySevenDaysRepId,
			}, () => {
				Singleton<SevenDaysController>.Instance.RefreshUI ();
			});

			// Runs on success and failure alike, so the data is fetched again either way.
			SendSevenDays ();

			Singleton<UserInfoNet>.Instance.Send ();
			Singleton<UserInfoNet>.Instance.SendMoreInfo ();
			Singleton<BagNet>.Instance.Send_GetUserBagReq ();
		}
	}
}
