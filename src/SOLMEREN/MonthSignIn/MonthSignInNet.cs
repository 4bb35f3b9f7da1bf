/*
 * Sends month sign-in requests and feeds the replies into MonthSignInModel. The constructor
 * registers both reply handlers and asks for the state on every UserEnter event. A state reply
 * replaces the stored data and broadcasts the red dot as 1 or 0. A sign-in reply always requests
 * fresh state; on success it also shows the reward popup, refreshes bag and user info, and redraws
 * the open panel once the popup is closed.
 */
using System;
using UnityEngine;
using Google.Protobuf;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Bag;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;

namespace SOLMEREN.MonthSignIn
{
	public class MonthSignInNet : Singleton<MonthSignInNet>
	{
		public MonthSignInNet()
        {
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetMonthSignInStateRepId, new Callback_NetMessage_Handle(CallBackSignInState));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.MonthSignInRepId, new Callback_NetMessage_Handle(CallBackSignInReceive));
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, o =>
            {
                SendMonthSignInReq();
            });
		}

		public void SendMonthSignInReq()
		{
			SocketManager.Instance.SendMsg(PCK.GetMonthSignInStateReqId);
		}

		/// <summary>
		/// The panel sends 1 from its sign-in controls and 2 from the check-in button.
		/// </summary>
		public void SendMonthSignInReceiveReq(int type)
		{
			MonthSignInReq requestReceiveMsg=new MonthSignInReq();
			requestReceiveMsg.Type = type;
			SocketManager.Instance.SendMsg(PCK.MonthSignInReqId, requestReceiveMsg);
		}

		void CallBackSignInState(byte[] _msgData)
		{
			GetMonthSignInStateRep dataInfo=SocketManager.ProtoBuf_Deserialize<GetMonthSignInStateRep>(_msgData);
			Singleton<MonthSignInModel>.Instance.SignInStatedata = dataInfo;
			Singleton<MonthSignInModel>.Instance.SignInState = dataInfo.SignInState;
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SignInRedDotStatusChange, MonthSignInModel.Instance.IsRedDot()?1:0);
		}

		/// <summary>
		/// SendMonthSignInReq runs before the tag check, so the stored state is reloaded whether
		/// the claim succeeded or not.
		/// </summary>
		void CallBackSignInReceive(byte[] _msgData)
		{
			SendMonthSignInReq();
			MonthSignInRep dataInfo = SocketManager.ProtoBuf_Deserialize<MonthSignInRep>(_msgData);
			if (dataInfo.Tag == 1)
			{
				// Set locally so that the red dot posted next is off before the new state reply
				// arrives. Any success reply sets it, whatever the request type.
				Singleton<MonthSignInModel>.Instance.SignInState = 1;
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SignInRedDotStatusChange, MonthSignInModel.Instance.IsRedDot() ? 1 : 0);
                OpenGift.Show(dataInfo.RewardList, OpenGift.EndPosBag, OpenGift.TitleType.normol,
                    CfgModel.Instance.GetErrMsg(dataInfo.MsgId), 0, () => 
                    { 
                        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent,null); 
                        MonthSignInController.Instance.RefreshPanel();
                    }, "领 取", false);
                BagNet.Instance.Send_GetUserBagReq();
                UserInfoNet.Instance.Send();

            }else
			{
	            Common.View.MessageToast.Show(CfgModel.Instance.GetErrMsg(dataInfo.MsgId,dataInfo.MsgParam), Common.View.MessageToast.speed.normal,"FFFFFF");
			}
		}

	}
}
