/*
 * Sends the box round's requests and routes their replies into ChenChuanModel and
 * ChenChuanController. The handlers are registered in the constructor, so the singleton must exist
 * before any reply arrives. isOpenWindow carries the caller's intent from a request to its reply:
 * only a reply to a request made with isOpen true refreshes the window, and the flag is reset
 * after every reply.
 */
using Msg;
using System;
using UnityEngine;

public class ChenChuanNet : Singleton<ChenChuanNet>
{
    public ChenChuanNet()	// 构造函数
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ShipwreckTreasureId, new Callback_NetMessage_Handle(ShipwreckTreasureRep));
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetShipwreckTreasureRepId, new Callback_NetMessage_Handle(GetShipwreckTreasureRep));
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ReceiveShipwreckTreasureRepId, new Callback_NetMessage_Handle(ReceiveShipwreckTreasureRep));
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetSystemTimeRepId, new Callback_NetMessage_Handle(GetSystemTimeRep));
    }

    private void GetSystemTimeRep(byte[] _msgData)
    {
    }

    public Boolean isOpenWindow = false;

    private void ShipwreckTreasureRep(byte[] _msgData)
    {
        ShipwreckTreasure data = SocketManager.ProtoBuf_Deserialize<ShipwreckTreasure>(_msgData);
        Singleton<ChenChuanModel>.Instance.setPlayCount(data);
        // Refreshing the button after the count is stored lets it show the new count or the star
        // effect.
        Singleton<ChenChuanController>.Instance.refreshSceneButton();
    }

    public void GetShipwreckTreasureReq(Boolean isOpen = false)
    {
        isOpenWindow = isOpen;
        GetShipwreckTreasureReq req = new GetShipwreckTreasureReq();
        SocketManager.Instance.SendMsg(PCK.GetShipwreckTreasureReqId, req);
    }

    private void GetShipwreckTreasureRep(byte[] _msgData)
    {
        GetShipwreckTreasureRep data = SocketManager.ProtoBuf_Deserialize<GetShipwreckTreasureRep>(_msgData);
        Singleton<ChenChuanModel>.Instance.setData(data);
        if (isOpenWindow)
        {
            Singleton<ChenChuanController>.Instance.refresh();
        }
        isOpenWindow = false;
    }

    public void ReceiveShipwreckTreasureReq(int index)
    {
        ReceiveShipwreckTreasureReq req = new ReceiveShipwreckTreasureReq();
        req.Position = index;
        SocketManager.Instance.SendMsg(PCK.ReceiveShipwreckTreasureReqId, req);
    }

    private void ReceiveShipwreckTreasureRep(byte[] _msgData)
    {
        ReceiveShipwreckTreasureRep data = SocketManager.ProtoBuf_Deserialize<ReceiveShipwreckTreasureRep>(_msgData);
        // Tag 1 means success: the model records the box and posts the open event to the panel,
        // then user info is requested again. Any other tag shows the error text looked up by MsgId
        // and changes no model state.
        if (data.Tag == 1)
        {
            Singleton<ChenChuanModel>.Instance.setPrizeId(data);
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
        }
        else
        {
            //抽奖失败
            SOLMEREN.Common.View.MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(data.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
        }
    }
}
