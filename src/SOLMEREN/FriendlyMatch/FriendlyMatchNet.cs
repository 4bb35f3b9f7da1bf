/*
 * Network layer for friendly match rooms. Public Send_ methods build requests for create, search,
 * enter, exit and start and hand them to SocketManager, and private callbacks deserialize the
 * replies. The constructor registers all seven callbacks, so replies are handled only once the
 * singleton Instance exists. Replies with a Tag are checked for 1, the success value. Success is
 * forwarded to FriendlyMatchModel for search, enter and exit, while create and start do nothing
 * further. Any other Tag shows an error toast. Room updates and end reports skip the Tag check and
 * go straight to the model.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Login;
using Msg;
using System;
using UnityEngine;
using GalveDor;


namespace SOLMEREN.FriendlyMatch
{
    //===============数据网络===============

    public class FriendlyMatchNet : Singleton<FriendlyMatchNet>
    {
        /// <summary>
        /// Each registration maps a server message id to the handler that decodes its payload.
        /// </summary>
        public FriendlyMatchNet()
        {
            MessageCenter.Instance.addObsever(PCK.YouYiSaiCreateRoomRepId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_YouYiSaiCreateRoomRepId));
            MessageCenter.Instance.addObsever(PCK.YouYiSaiSearchRoomRepId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_YouYiSaiSearchRoomRepId));
            MessageCenter.Instance.addObsever(PCK.YouYiSaiEnterRoomRepId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_YouYiSaiEnterRoomRepId));
            MessageCenter.Instance.addObsever(PCK.YouYiSaiRoomInfoUpdId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_YouYiSaiRoomInfoUpdId));
            MessageCenter.Instance.addObsever(PCK.YouYiSaiStartGameRepId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_YouYiSaiStartGameRepId));
            MessageCenter.Instance.addObsever(PCK.YouYiSaiEndReportId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_YouYiSaiEndReportId));
            MessageCenter.Instance.addObsever(PCK.YouYiSaiExitRoomRepId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_YouYiSaiExitRoomRepId));
        }
        #region 请求创建房间
        /// <summary>
        /// Unlike the other senders, this one takes a request the caller has already built, so
        /// every room setting comes from the caller.
        /// </summary>
        public void Send_RoomCreateReq(Msg.YouYiSaiCreateRoomReq roomCreateInfo)
        {
            SocketManager.Instance.SendMsg(Msg.PCK.YouYiSaiCreateRoomReqId, roomCreateInfo);
        }
        private void CallBack_ProtoBuff_YouYiSaiCreateRoomRepId(byte[] _msgData)
        {
            YouYiSaiCreateRoomRep dataMsg = SocketManager.ProtoBuf_Deserialize<YouYiSaiCreateRoomRep>(_msgData);
            switch (dataMsg.Tag)
            {
                // A successful create needs no action here, since nothing in this class updates
                // the model for it.
                case 1://成功
                    break;

                default://失败
                    // The error text is looked up from the reply's message id and parameters and
                    // shown as a normal-speed toast in white.
                    MessageToast.Show(CfgModel.Instance.GetErrMsg(dataMsg.MsgId, dataMsg.MsgParam), MessageToast.speed.normal, "FFFFFF");
                    break;
            }
        }
        #endregion

        #region 搜索房间信息
        /// <summary>
        /// The result does not come back as a return value; it arrives later in the search reply
        /// callback below.
        /// </summary>
        public void Send_RoomSearchReq(Int32 roomID)
        {
            YouYiSaiSearchRoomReq msg = new YouYiSaiSearchRoomReq();
            msg.RoomID = roomID;
            SocketManager.Instance.SendMsg(Msg.PCK.YouYiSaiSearchRoomReqId, msg);
        }
        private void CallBack_ProtoBuff_YouYiSaiSearchRoomRepId(byte[] _msgData)
        {
            YouYiSaiSearchRoomRep dataMsg = SocketManager.ProtoBuf_Deserialize<YouYiSaiSearchRoomRep>(_msgData);
            if (dataMsg.Tag == 1)//成功
            {
                // The whole reply goes to the model, and nothing else happens here on success.
                FriendlyMatchModel.Instance.ProcRoomSearchRep(dataMsg);
            }
            else//失败
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(dataMsg.MsgId, dataMsg.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion

        #region 请求进入房间
        /// <summary>
        /// Entering counts as done only when a Tag 1 reply reaches the callback below and the model
        /// processes it.
        /// </summary>
        public void Send_RoomEnterReq(Int32 roomID)
        {
            YouYiSaiEnterRoomReq msg = new YouYiSaiEnterRoomReq();
            msg.RoomID = roomID;
            SocketManager.Instance.SendMsg(Msg.PCK.YouYiSaiEnterRoomReqId, msg);
        }
        private void CallBack_ProtoBuff_YouYiSaiEnterRoomRepId(byte[] _msgData)
        {
            YouYiSaiEnterRoomRep dataMsg = SocketManager.ProtoBuf_Deserialize<YouYiSaiEnterRoomRep>(_msgData);
            if (dataMsg.Tag == 1)//成功
            {
                FriendlyMatchModel.Instance.ProcRoomEnterRep(dataMsg);
            }
            else//失败
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(dataMsg.MsgId, dataMsg.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion

        #region 请求离开房间
        public void Send_RoomExitReq(Int32 roomID)
        {
            YouYiSaiExitRoomReq msg = new YouYiSaiExitRoomReq();
            msg.RoomID = roomID;
            SocketManager.Instance.SendMsg(Msg.PCK.YouYiSaiExitRoomReqId, msg);
        }
        private void CallBack_ProtoBuff_YouYiSaiExitRoomRepId(byte[] _msgData)
        {
            YouYiSaiExitRoomRep dataMsg = SocketManager.ProtoBuf_Deserialize<YouYiSaiExitRoomRep>(_msgData);
            if (dataMsg.Tag == 1)//成功
            {
                // ProcRoomExitRep takes no argument, so the reply body is used only for its Tag
                // and error fields.
                FriendlyMatchModel.Instance.ProcRoomExitRep();
            }
            else//失败
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(dataMsg.MsgId, dataMsg.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion

        #region 房间数据更新
        //不管自己是Owner还是非Owner，当收到该协议，就刷新UI界面显示信息
        private void CallBack_ProtoBuff_YouYiSaiRoomInfoUpdId(byte[] _msgData)
        {
            YouYiSaiRoomInfoUpd dataMsg = SocketManager.ProtoBuf_Deserialize<YouYiSaiRoomInfoUpd>(_msgData);
            // No Tag check here: every update is decoded and passed to the model as it is.
            FriendlyMatchModel.Instance.ProcRoomInfoUpdate(dataMsg);
        }
        #endregion

        #region 开始游戏请求
        public void Send_OwnerStartGameReq(Int32 roomID)
        {
            YouYiSaiStartGameReq msg = new YouYiSaiStartGameReq();
            msg.RoomID = roomID;
            SocketManager.Instance.SendMsg(Msg.PCK.YouYiSaiStartGameReqId, msg);
        }
        /// <summary>
        /// Only the reply's Tag is checked, and a successful start does nothing further in this
        /// class.
        /// </summary>
        private void CallBack_ProtoBuff_YouYiSaiStartGameRepId(byte[] _msgData)
        {
            YouYiSaiStartGameRep dataMsg = SocketManager.ProtoBuf_Deserialize<YouYiSaiStartGameRep>(_msgData);
            switch (dataMsg.Tag)
            {
                case 1://成功
                    break;

                default://失败
                    MessageToast.Show(CfgModel.Instance.GetErrMsg(dataMsg.MsgId, dataMsg.MsgParam), MessageToast.speed.normal, "FFFFFF");
                    break;
            }
        }
        #endregion

        #region 结算报告
        private void CallBack_ProtoBuff_YouYiSaiEndReportId(byte[] _msgData)
        {
            YouYiSaiEndReport dataMsg = SocketManager.ProtoBuf_Deserialize<YouYiSaiEndReport>(_msgData);
            // The end report is forwarded without a Tag check, and FriendlyMatchModel.ProcGameEnd
            // handles what happens at match end.
            FriendlyMatchModel.Instance.ProcGameEnd(dataMsg);
        }
        #endregion
    }
}
