/*
 * Sends ticket info and draw requests and routes their replies into ChouJiangModel and
 * ChouJiangController, with handlers registered in the constructor. Each system time reply
 * triggers an info request that does not open the panel. isOpenWindow passes the caller's intent
 * from an info request to its reply, which also refreshes the button and resets the flag.
 */
using Msg;
using System;
using UnityEngine;
using SOLMEREN;

public class ChouJiangNet : Singleton<ChouJiangNet>
{
    public ChouJiangNet()	// 构造函数
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetTicketInfoRepId, new Callback_NetMessage_Handle(GetTicketInfoRep));
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetTicketRepId, new Callback_NetMessage_Handle(GetTicketRep));
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetSystemTimeRepId, new Callback_NetMessage_Handle(GetSystemTimeRep));
    }

    private void GetSystemTimeRep(byte[] _msgData)
    {
        GetTicketInfoReq();
    }

    public Boolean isOpenWindow = false;

    public void GetTicketInfoReq(Boolean isOpen = false)
    {
        isOpenWindow = isOpen;
        GetTicketInfoReq req = new GetTicketInfoReq();
        SocketManager.Instance.SendMsg(PCK.GetTicketInfoReqId, req);
    }

    /// <summary>
    /// Public so ChouJiangController.firstGuide can pass a locally serialized reply.
    /// </summary>
    public void GetTicketInfoRep(byte[] _msgData)
    {
        GetTicketInfoRep data = SocketManager.ProtoBuf_Deserialize<GetTicketInfoRep>(_msgData);
        Singleton<ChouJiangModel>.Instance.setData(data);

        if (isOpenWindow)
        {
            Singleton<ChouJiangController>.Instance.refresh();
        }

        Singleton<ChouJiangController>.Instance.refreshChouJiangButton();
        isOpenWindow = false;
    }

    public void GetTicketReq()
    {
        GetTicketReq req = new GetTicketReq();
        SocketManager.Instance.SendMsg(PCK.GetTicketReqId, req);
    }

    private void GetTicketRep(byte[] _msgData)
    {
        GetTicketRep data = SocketManager.ProtoBuf_Deserialize<GetTicketRep>(_msgData);
        // Tag 1 stores the prize, runs the animation panel's result step and requests user info
        // and bag again; any other tag closes the animation, reopens the panel through a new info
        // request and shows the error text for MsgId.
        if (data.Tag == 1)
        {
            Singleton<ChouJiangModel>.Instance.setPrizeId(data.PrizeId, data.RewardList);
            Singleton<ChouJiangController>.Instance.xuanZhuan();
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
            Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
        }
        else
        {
            //抽奖失败
            UIManager.GetInstance.CloseWin(UIPanelTypeEnum.ChouJiangAnim);
            Singleton<ChouJiangController>.Instance.Show();
            SOLMEREN.Common.View.MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(data.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
        }
    }
}
