/*
 * Talks to the server for the gift package. The constructor subscribes to two reply ids and to the
 * user-enter event, so these handlers exist only once Instance has first been created. A status
 * reply goes to the model and raises a status-change event. A claim reply either plays the gift
 * animation or closes the panel with an error toast, then asks again for user info, more info, bag
 * and package status, with a panel refresh tied to those four replies.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using UnityEngine;
using System.Collections.Generic;

namespace SOLMEREN.TomorrowGift
{
    public class TomorrowGiftNet : Singleton<TomorrowGiftNet>
    {
        public TomorrowGiftNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.TomorrowPackageRepId, TomorrowPackageRep);
            // User entry triggers a status request, so the model's data and countdown start from
            // the server's reply.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (object o) => { SendTomorrow(); });
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReceiveTomorrowPackageRepId, ReceiveTomorrowPackageRep);
        }
        public void SendTomorrow()
        {
            Msg.TomorrowPackageReq data = new Msg.TomorrowPackageReq();
            SocketManager.Instance.SendMsg(Msg.PCK.TomorrowPackageReqId, data);
        }
        public void SendReceive()
        {
            Msg.ReceiveTomorrowPackageReq data = new Msg.ReceiveTomorrowPackageReq();
            SocketManager.Instance.SendMsg(Msg.PCK.ReceiveTomorrowPackageReqId, data);
        }
        private void TomorrowPackageRep(byte[] _msgData)
        {
            // SetData runs before the event is posted, so listeners see the new status.
            TomorrowGiftModel.Instance.SetData(SocketManager.ProtoBuf_Deserialize<Msg.TomorrowPackageRep>(_msgData));
            MessageCenter.Instance.PostEvent(eGameLogicEventType.TomorrowGiftStatusChange, null);
        }
        private void ReceiveTomorrowPackageRep(byte[] _msgData)
        {
            Msg.ReceiveTomorrowPackageRep data = SocketManager.ProtoBuf_Deserialize<Msg.ReceiveTomorrowPackageRep>(_msgData);
            // Tag 1 animates only when the panel is open. Tags other than 0 and 1 skip both
            // branches but still reach the refresh below.
            if (data.Tag == 1)
            {
                if (TomorrowGiftController.Instance.tomorrowGiftPanel != null)
                {
                    TomorrowGiftController.Instance.tomorrowGiftPanel.giftsFly();
                    MessageCenter.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent, null);
                }
            }
            else if (data.Tag == 0)
            {
                TomorrowGiftController.Instance.CloseWindow();
                MessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgId, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
            // This runs for every tag, and the callback is handed to AddConfig before the four
            // requests below are sent.
            List<Msg.PCK> netPathList = new List<Msg.PCK>() { Msg.PCK.GetUserInfoRepId, Msg.PCK.GetUserMoreInfoRepId, Msg.PCK.GetUserBagRepId, Msg.PCK.TomorrowPackageRepId };
            Lib.DragonBall.Instance.AddConfig("tomorrowRefresh", netPathList, () =>
            {
                TomorrowGiftController.Instance.RefreshUI();
            });
            UserInfo.UserInfoNet.Instance.Send();
            UserInfo.UserInfoNet.Instance.SendMoreInfo();
            Bag.BagNet.Instance.Send_GetUserBagReq();
            SendTomorrow();
        }
    }
}
