/*
 * Connects the week card screen to the server. The constructor subscribes to the info and receive
 * replies. On each user entry it resets the first-open flag, posts the red-dot state and asks for
 * card info. An info reply is stored in WeekCardModel and then the panel is refreshed. A receive
 * reply with Tag 1 shows the reward popup, marks the reward as taken, stores it and refreshes,
 * then asks for the bag and the user info again. Replies are only handled once this singleton has
 * been constructed, because the subscriptions are made in the constructor.
 */
using SOLMEREN.Common;
using SOLMEREN.Bag;

namespace SOLMEREN.MonthCard
{
    public class WeekCardNet : Singleton<WeekCardNet>
    {
        public WeekCardNet()
        {
            MessageCenter.Instance.addObsever(Msg.PCK.WeekCardInfoRepId, CallBack_ProtoBuff_MonthCardInfo);
            MessageCenter.Instance.addObsever(Msg.PCK.WeekCardReceiveRepId, CallBack_ProtoBuff_MonthCardReceive);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, (eventArgs) =>
            {
                // isFirstOpen is set before IconCanShowRedDot is evaluated, so the posted red-dot
                // state is computed with the flag already true.
                WeekCardModel.Instance.isFirstOpen = true;
                MessageCenter.Instance.PostEvent(eGameLogicEventType.WeekCardRedDotStatusChange, WeekCardModel.Instance.IconCanShowRedDot());
                SendMothCardInfoReq();
            });
        }

        public void SendMothCardInfoReq()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.WeekCardInfoReqId);
        }

        /// <summary>
        /// 领取周卡
        /// </summary>
        public void SendMonthCardReceiveReq()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.WeekCardReceiveReqId);
        }

        /// <summary>
        /// 周卡
        /// </summary>
        /// <param name="_msgData"></param>
        private void CallBack_ProtoBuff_MonthCardInfo(byte[] _msgData)
        {
            Msg.WeekCardInfoRep msg = SocketManager.ProtoBuf_Deserialize<Msg.WeekCardInfoRep>(_msgData);
            WeekCardModel.Instance.SetRecievesStatus(msg);
            WeekCardController.Instance.RefreshPanel();
        }

        /// <summary>
        /// 领取周卡返回
        /// </summary>
        /// <param name="_msgData"></param>
        private void CallBack_ProtoBuff_MonthCardReceive(byte[] _msgData)
        {
            Msg.WeekCardReceiveRep msg = SocketManager.ProtoBuf_Deserialize<Msg.WeekCardReceiveRep>(_msgData);
            // Only Tag 1 changes anything; any other tag leaves the model and panel as they were
            // and shows no popup.
            if(msg.Tag == 1)
            {
                OpenGift.Show(msg.RewardList, OpenGift.EndPosBag, OpenGift.TitleType.normol, CfgModel.Instance.GetErrMsg(msg.MsgId), callBack: () =>
                {
                    MessageCenter.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent);
                }, ButtonText: "领 取");
                // IsGet is set to 1 on the reply before it is stored, so the model records the
                // reward as received without waiting for another info reply.
                Msg.WeekCardReceiveRep newMsg = msg;
                newMsg.IsGet = 1;
                WeekCardModel.Instance.SetRecievesStatus(newMsg);
                WeekCardController.Instance.RefreshPanel();
                // The bag and user data are requested again after the reward so the client reloads
                // them from the server.
                BagNet.Instance.Send_GetUserBagReq();
                UserInfo.UserInfoNet.Instance.Send();
            }
        }
    }
}
