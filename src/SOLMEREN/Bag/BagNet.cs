/*
 * Routes bag-related network traffic between the socket layer and the bag model and controllers.
 * The constructor registers one callback per bag reply id and, on the user-enter event, requests
 * the whole bag. Send methods push a request id, with an optional protobuf body, through the
 * socket manager. Each callback deserializes its reply and hands it to the item model or to a
 * controller.
 */
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.UserInfo;
using Msg;

namespace SOLMEREN.Bag
{
    public class BagNet : Singleton<BagNet>
    {
        public BagNet()
        {
            // Registering these in the constructor means replies are only handled once an instance
            // exists, so it must be created before requests are sent.
            MessageCenter.Instance.addObsever(PCK.GetUserBagRepId, CallBack_GetUserBagRep);
            MessageCenter.Instance.addObsever(PCK.OpenItemRepId, CallBack_OpenItemRep);
            MessageCenter.Instance.addObsever(PCK.GiveItemRepId, CallBack_GiveItemRep);
            MessageCenter.Instance.addObsever(PCK.GiveItemByNickRepId, CallBack_GiveItemByNickRep);
            MessageCenter.Instance.addObsever(PCK.GetUserBagSingleRepId, CallBack_PCK_GetUserBagSingleRep);

            // On user entry the full bag is requested automatically, so the item model is filled
            // without a caller asking.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter,
                delegate (object o) { Send_GetUserBagReq(); });
        }

        public void CallBack_GiveItemByNickRep(byte[] _data)
        {
            var msg = SocketManager.ProtoBuf_Deserialize<GiveItemByNickRep>(_data);
            BagController.Instance.SongNickCallBack(msg);
        }

        public void Send_GetUserBagReq()
        {
            // The full-bag request carries only its id, with no message body.
            SocketManager.Instance.SendMsg(PCK.GetUserBagReqId);
        }

        /// <summary>
        /// 返回用户背包
        /// </summary>
        /// <param name="_msgData"></param>
        public void CallBack_GetUserBagRep(byte[] _msgData)
        {
            GetUserBagRep msg = SocketManager.ProtoBuf_Deserialize<GetUserBagRep>(_msgData);
            // Builds a List<BagInfo> from the reply's entries; an empty reply yields an empty list
            // passed to SetItems.
            var items = new List<BagInfo>();
            foreach (var kv in msg.BagList)
            {
                items.Add(kv);
            }
            UserItemsModel.Instance.SetItems(items);
            // The refresh runs after the model is updated, so it works on the new items.
            UserInfoController.Instance.RefreshBag();
        }

        /// <summary>
        /// 请求 用户背包某个物品
        /// </summary>
        /// <param name="itemId"></param>
        public void Send_PCK_GetUserBagSingleReq(int itemId)
        {
            GetUserBagSingleReq msg = new GetUserBagSingleReq();
            msg.ItemId = itemId;
            SocketManager.Instance.SendMsg(PCK.GetUserBagSingleReqId, msg);
        }

        /// <summary>
        /// 返回 用户背包某个物品
        /// </summary>
        /// <param name="_msgData"></param>
        public void CallBack_PCK_GetUserBagSingleRep(byte[] _msgData)
        {
            GetUserBagSingleRep msg = SocketManager.ProtoBuf_Deserialize<GetUserBagSingleRep>(_msgData);
            var items = new List<BagInfo>();
            // The single-item reply holds only id and count, so it is wrapped as a one-element
            // list, e.g. id 5 and count 3 give [{5,3}].
            BagInfo bagInfo = new BagInfo();
            bagInfo.ItemId = msg.ItemId;
            bagInfo.ItemNum = msg.ItemNum;
            items.Add(bagInfo);
            UserItemsModel.Instance.SetSingleItem(items);
        }

        public void Send_OpenItemReq(OpenItemReq msg)
        {
            SocketManager.Instance.SendMsg(PCK.OpenItemReqId, msg);
        }

        public void CallBack_OpenItemRep(byte[] _msgData)
        {
            OpenItemRep msg = SocketManager.ProtoBuf_Deserialize<OpenItemRep>(_msgData);
            BagController.Instance.UseCallBack(msg);
        }

        public void Send_GiveItemReq(GiveItemReq msg)
        {
            SocketManager.Instance.SendMsg(PCK.GiveItemReqId, msg);
        }

        public void Send_GiveItemByNickReq(GiveItemByNickReq msg)
        {
            SocketManager.Instance.SendMsg(PCK.GiveItemByNickReqId, msg);
        }

        public void CallBack_GiveItemRep(byte[] _msgData)
        {
            GiveItemRep msg = SocketManager.ProtoBuf_Deserialize<GiveItemRep>(_msgData);
            BagController.Instance.SongCallBack(msg);
        }
    }

}
