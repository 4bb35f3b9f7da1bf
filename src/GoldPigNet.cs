/*
 * Sends the gold pig info and hit requests and routes their replies into GoldPigModel and
 * GoldPigController. The constructor subscribes the handlers, and an info request is also sent on
 * UserEnter and on each system time reply. isOpenWindow carries the open flag from a request to
 * the next info reply, so only replies to Show redraw the panel.
 */
using UnityEngine;
using SOLMEREN.Lib;
using Google.Protobuf.Collections;

public class GoldPigNet : Singleton<GoldPigNet>
{
    private bool isOpenWindow = false;
    private bool isFirst = true;
    public GoldPigNet()
    {


        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ZaJinZhuInfoRepId, new Callback_NetMessage_Handle(ZaJinZhuInfoRep));

        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ZaJinZhuOperationRepId, new Callback_NetMessage_Handle(ZaJinZhuOperationRep));

        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, delegate (object o)
        {
            ZaJinZhuInfoReq();
        });

        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetSystemTimeRepId, new Callback_NetMessage_Handle(GetSystemTimeRep));
    }

    private void GetSystemTimeRep(byte[] _msgData)
    {
        ZaJinZhuInfoReq();
    }

    /// <summary>
    /// If a later call with the default false comes before the reply arrives, it clears the flag,
    /// and the panel is not redrawn.
    /// </summary>
    public void ZaJinZhuInfoReq(bool isOpen = false)
    {
        isOpenWindow = isOpen;
    
        Msg.ZaJinZhuInfoReq msg = new Msg.ZaJinZhuInfoReq();
        SocketManager.Instance.SendMsg(Msg.PCK.ZaJinZhuInfoReqId, msg);
    }

    void ZaJinZhuInfoRep(byte[] _msgData)
    {
        Msg.ZaJinZhuInfoRep data = SocketManager.ProtoBuf_Deserialize<Msg.ZaJinZhuInfoRep>(_msgData);
        GoldPigModel.Instance.setData(data);
        if (GoldPigModel.Instance.isFree == 0)
        {
            // When an item was granted, this also requests the bag entry with id SUI_PIAN_ID.
            SOLMEREN.Bag.BagNet.Instance.Send_PCK_GetUserBagSingleReq(GoldPigModel.Instance.SUI_PIAN_ID);
        }
        if (isOpenWindow)
        {
            GoldPigController.Instance.refresh();
        }
        isOpenWindow = false;

    }

    public void ZaJinZhuOperationReq()
    {
        Msg.ZaJinZhuOperationReq msg = new Msg.ZaJinZhuOperationReq();
        SocketManager.Instance.SendMsg(Msg.PCK.ZaJinZhuOperationReqId, msg);
    }

    void ZaJinZhuOperationRep(byte[] _msgData)
    {
        Msg.ZaJinZhuOperationRep data = SocketManager.ProtoBuf_Deserialize<Msg.ZaJinZhuOperationRep>(_msgData);
        // Tag 1 means success. The model is updated before the panel callback reads it, and then
        // user info and the bag are requested again. Otherwise the server's message id and
        // parameters are shown as a toast.
        if (data.Tag == 1)
        {
            GoldPigModel.Instance.setPrize(data.CurType, data.RewardList, data.NextType,data.TypeName,data.OperationType);
            GoldPigController.Instance.actionCallBack();
            SOLMEREN.UserInfo.UserInfoNet.Instance.Send();
            SOLMEREN.Bag.BagNet.Instance.Send_GetUserBagReq();
        }
        else
        {
            SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(data.MsgId, data.MsgParam));
        }
    }



   
}
