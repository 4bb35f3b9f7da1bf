/*
 * Requests exchange records, order cancels and the channel's forbidden goods, and routes each
 * reply. Three reply handlers and a UserEnter listener are registered in the constructor, so the
 * forbidden-goods list is requested again on every UserEnter event. The records reply is stored in
 * ExchangeGiftModel before the record panel opens. A successful cancel updates that order's row
 * and re-requests user info. A failed cancel shows the configured error text.
 */
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Common.View;

namespace SOLMEREN.ExchangeGift
{
    /// <summary>Exchange records (10055), order cancel (10089) and the channel's forbidden goods (10120).</summary>
    public class ExchangeGiftNet : Singleton<ExchangeGiftNet>
    {
        public ExchangeGiftNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DuiHuanLogRepId, OnDuiHuanLogRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.MallCancelOrderRepId, OnMallCancelOrderRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetMallCpsForbidGoodsRepId, OnForbidGoodsRep);
            // Fires on every UserEnter event, not only the first one.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, o => SendGetMallCpsForbidGoodsReq());
        }

        public void SendGetMallCpsForbidGoodsReq()
        {
            GetMallCpsForbidGoodsReq req = new GetMallCpsForbidGoodsReq();
            // The CPS id comes from the SDK bridge, so the forbidden list is per channel.
            req.CpsId = SdkConnect.UNITY2SDK.instance.GetCpsID();
            SocketManager.Instance.SendMsg(PCK.GetMallCpsForbidGoodsReqId, req);
        }

        public void SendDuiHuanLogReq()
        {
            SocketManager.Instance.SendMsg(PCK.DuiHuanLogReqId, new DuiHuanLogReq());
        }

        public void SendMallCancelOrder(long orderId)
        {
            MallCancelOrderReq req = new MallCancelOrderReq();
            req.OrderId = orderId;
            SocketManager.Instance.SendMsg(PCK.MallCancelOrderReqId, req);
        }

        private void OnForbidGoodsRep(byte[] msgData)
        {
            ExchangeGiftModel.Instance.ProcGetMallCpsForbidGoodsRepId(SocketManager.ProtoBuf_Deserialize<GetMallCpsForbidGoodsRep>(msgData));
        }

        private void OnDuiHuanLogRep(byte[] msgData)
        {
            // Stored before the panel opens because ExchangeRecordPanel.Show reads the records
            // from the model.
            ExchangeGiftModel.Instance.SetDuiHuanRecords(SocketManager.ProtoBuf_Deserialize<DuiHuanLogRep>(msgData));
            ExchangeGiftController.Instance.ShowExchangeRecordPanel();
        }

        private void OnMallCancelOrderRep(byte[] msgData)
        {
            MallCancelOrderRep rep = SocketManager.ProtoBuf_Deserialize<MallCancelOrderRep>(msgData);
            if (rep.Tag == 1)
            {
                // Only rows matching rep.OrderId change, using the server's description.
                ExchangeGiftController.Instance.RefreshRecordPanel(rep.OrderId, rep.StatusDescription);
                // Re-requests user info so values from UserInfoModel, such as the points balance,
                // reload after the cancel.
                SOLMEREN.UserInfo.UserInfoNet.Instance.Send();
            }
            else
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId, rep.MsgParam), MessageToast.speed.normal);
            }
        }
    }
}
