/*
 * Registers the handler for the purchased-goods reply and asks the server for that list on each
 * UserEnter event. The reply is deserialized and stored in the model first. Then any open panel is
 * redrawn, so the panel reads the new ids.
 */
using UnityEngine;

namespace SOLMEREN.HappyPlayBuyBags
{
    public class HappyPlayBuyBagsNet : Singleton<HappyPlayBuyBagsNet>
    {
        public HappyPlayBuyBagsNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetChangWanAlreadyBuyRepId, CallBack_ProtoBuff_GetChangWanAlreadyBuy);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (object o) =>
                {
                    SendGetAlreadyBuyGoodsId();
                });
        }

        public void SendGetAlreadyBuyGoodsId()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.GetChangWanAlreadyBuyReqId);
        }

        private void CallBack_ProtoBuff_GetChangWanAlreadyBuy(byte[] _msgData)
        {
            Msg.GetChangWanAlreadyBuyRep rep = SocketManager.ProtoBuf_Deserialize<Msg.GetChangWanAlreadyBuyRep>(_msgData);
            Singleton<HappyPlayBuyBagsModel>.Instance.GetAlreadyBuyGoodsIds(rep);
            Singleton<HappyPlayBuyBagsController>.Instance.RefreshShow();
        }
    }
}
