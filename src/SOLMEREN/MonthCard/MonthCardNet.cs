/*
 * Sends month card requests over the socket and feeds the replies into MonthCardModel and the
 * panel. The constructor registers both reply handlers and requests the card state each time the
 * user-enter event fires.
 */
using Msg;
using GalveDor;
using SOLMEREN.Common;

namespace SOLMEREN.MonthCard
{
    public class MonthCardNet : Singleton<MonthCardNet>
    {
        
        public MonthCardNet() {
            MessageCenter.Instance.addObsever(PCK.MonthCardInfoRepId, CallBack_ProtoBuff_MonthCardInfo);
            MessageCenter.Instance.addObsever(PCK.MonthCardReceiveRepId, CallBack_ProtoBuff_MonthCardReceive);

            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (o) => {
                SendMothCardInfoReq();
            });


        }

        /// <summary>
        /// 请求月卡领取状态
        /// </summary>
        public void SendMothCardInfoReq()
        {
            SocketManager.Instance.SendMsg(PCK.MonthCardInfoReqId);
        }

        /// <summary>
        /// 请求领取月卡
        ///  月卡：当IsGet为0的时候可以请求
        /// </summary>
        public void SendMonthCardReceiveReq()
        {
            SocketManager.Instance.SendMsg(PCK.MonthCardReceiveReqId);
        }

        private void CallBack_ProtoBuff_MonthCardInfo(byte[] _msgData)
        {
            // The info reply is read with the same message type as the claim reply.
            MonthCardReceiveRep msg = SocketManager.ProtoBuf_Deserialize<MonthCardReceiveRep>(_msgData);
            Singleton<MonthCardModel>.Instance.SetRecievesStatus(msg);
            Singleton<MonthCardController>.Instance.RefreshPanel();
        }

        /// <summary>
        /// 月卡领取
        /// </summary>
        /// <param name="_msgData"></param>
        private void CallBack_ProtoBuff_MonthCardReceive(byte[] _msgData)
        {
            MonthCardReceiveRep msg = SocketManager.ProtoBuf_Deserialize<MonthCardReceiveRep>(_msgData);
            // Only Tag 1 is handled. Any other tag changes nothing here.
            if (msg.Tag == 1)
            {
                OpenGift.Show(msg.RewardList, OpenGift.EndPosBag, OpenGift.TitleType.normol, CfgModel.Instance.GetErrMsg(msg.MsgId), 0, () => { MessageCenter.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent); }, "领 取");
                MonthCardReceiveRep newRep = msg;
                // IsGet is set to 1 before storing, so the model reads as claimed and the red dot
                // clears. The panel is then refreshed, and the bag and user info are requested
                // again.
                newRep.IsGet = 1;
                Singleton<MonthCardModel>.Instance.SetRecievesStatus(newRep);
                Singleton<MonthCardController>.Instance.RefreshPanel();
                SOLMEREN.Bag.BagNet.Instance.Send_GetUserBagReq();
                SOLMEREN.UserInfo.UserInfoNet.Instance.Send();
            }
        }

    }
}
