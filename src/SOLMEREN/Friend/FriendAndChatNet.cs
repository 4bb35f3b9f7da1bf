/*
 * Connects the friend and chat features to the socket layer. The constructor subscribes to login
 * and logout events and to each incoming reply packet id; every handler deserializes the raw bytes
 * into its protobuf type and passes the result straight to FriendAndChatController. On user enter
 * it requests the friend, applicant, blacklist and customer-service chat lists; on user exit it
 * clears the cached model data and empties and closes the notice window. Send methods only post a
 * packet id, plus a message body where one is given, so results arrive later through the
 * registered handlers rather than as return values.
 */
using UnityEngine;
using Msg;
using SOLMEREN.Common.View;
namespace SOLMEREN.Friend
{
    public class FriendAndChatNet : Singleton<FriendAndChatNet>
    {
        static Callback_GameLogic_Handle UserEnterCallback;
        public FriendAndChatNet()
        {
            // Each login fires four independent list requests, and each reply is decoded by its
            // own observer registered below.
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, new Callback_GameLogic_Handle((object o) => { Send_FriendsListReq(); Send_ApplyFriendsListReq(); Send_BlackFriendsListReq(); Send_CustomerServiceChatListReq(); }));
            
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserExit, new Callback_GameLogic_Handle((object o) => {
                Singleton<FriendAndChatModel>.Instance.CloseAllData();
                // Unity's object test skips this block when the notice window was never created or
                // has been destroyed, so logout still clears the model data.
                if (Window_Notice.instance)
                {
                    Window_Notice.instance.GetComponent<Window_Notice>().notices.Clear();
                    Window_Notice.instance.GetComponent<Window_Notice>().Close();
                }
            }));
            

            // Each observer maps a reply packet id to the method that decodes it; these handlers
            // exist only once this constructor has run.
            MessageCenter.Instance.addObsever(Msg.PCK.FriendsListRepId, new Callback_NetMessage_Handle(CallBack_FriendsListRep));
            MessageCenter.Instance.addObsever(Msg.PCK.ApplyFriendsListRepId, new Callback_NetMessage_Handle(CallBack_ApplyFriendsListRep));
            MessageCenter.Instance.addObsever(Msg.PCK.BlackFriendsListRepId, new Callback_NetMessage_Handle(CallBack_BlackFriendsListRep));
            
            // Receives replies to the add and shield requests that ChatItem sends through
            // Send_FriendsActionReq.
            MessageCenter.Instance.addObsever(Msg.PCK.FriendsActionRepId, new Callback_NetMessage_Handle(CallBack_FriendsActionRep));

            MessageCenter.Instance.addObsever(Msg.PCK.FriendsAnswerReportId, new Callback_NetMessage_Handle(Back_FriendsAnswerReport));//新的朋友应答上报
            
            // Receives replies to Send_ChatPersonalReq and Send_ChatSceneReq.
            MessageCenter.Instance.addObsever(Msg.PCK.ChatPersonalRepId, new Callback_NetMessage_Handle(CallBack_ChatPersonalRep));
            MessageCenter.Instance.addObsever(Msg.PCK.ChatSceneRepId, new Callback_NetMessage_Handle(CallBack_ChatSceneRep));
            
            //群聊上报消息
            MessageCenter.Instance.addObsever(Msg.PCK.ReportGrounpMsgId, new Callback_NetMessage_Handle(CallBack_ReportGroupMsg));
            //聊天室聊天上报消息
            MessageCenter.Instance.addObsever(Msg.PCK.ReportRoomMsgId, new Callback_NetMessage_Handle(Back_ReportRoomMsg));
            //游戏公告消息
            MessageCenter.Instance.addObsever(Msg.PCK.ReportGameNoticeId, new Callback_NetMessage_Handle(Back_ReportGameNotice));

            //客服消息
            MessageCenter.Instance.addObsever(PCK.CustomerServiceChatRepId, new Callback_NetMessage_Handle(CallBack_CustomerServiceChatRep));
            //客服消息记录
            MessageCenter.Instance.addObsever(PCK.CustomerServiceChatListRepId, new Callback_NetMessage_Handle(CallBack_CustomerServiceChatListRep));
            //后台聊天客服
            MessageCenter.Instance.addObsever(PCK.BrowserSendMessageToClientRepId, new Callback_NetMessage_Handle(Back_BrowserSendMessageToClientRep));
        }

        #region 好友列表协议

        /// <summary>
        /// Sends only the packet id with no body; the list comes back through
        /// CallBack_FriendsListRep.
        /// </summary>
        public void Send_FriendsListReq()
        {
            SocketManager.Instance.SendMsg(PCK.FriendsListReqId);//IM服获取好友列表
        }
        /// <summary>
        /// Decodes the bytes as FriendsListRep and hands the object unchanged to the controller.
        /// </summary>
        public void CallBack_FriendsListRep(byte[] _msgData)
        {
            Singleton<FriendAndChatController>.Instance.CallBackFriendList(SocketManager.ProtoBuf_Deserialize<Msg.FriendsListRep>(_msgData));
        }

        #endregion

        #region 申请好友列表

        /// <summary>
        /// Body-less request; the reply is handled by CallBack_ApplyFriendsListRep.
        /// </summary>
        public void Send_ApplyFriendsListReq()
        {
            SocketManager.Instance.SendMsg(PCK.ApplyFriendsListReqId);//获取申请好友列表
        }
        public void CallBack_ApplyFriendsListRep(byte[] _msgData)
        {
            Singleton<FriendAndChatController>.Instance.CallBackApplyFriendList(SocketManager.ProtoBuf_Deserialize<Msg.ApplyFriendsListRep>(_msgData));
        }

        #endregion

        #region 黑名单列表

        /// <summary>
        /// Body-less request; the reply is handled by CallBack_BlackFriendsListRep.
        /// </summary>
        public void Send_BlackFriendsListReq()
        {
            SocketManager.Instance.SendMsg(PCK.BlackFriendsListReqId);//获取黑名单
        }
        public void CallBack_BlackFriendsListRep(byte[] _msgData)
        {
            Singleton<FriendAndChatController>.Instance.CallBackBlackFriendList((Msg.BlackFriendsListRep)SocketManager.ProtoBuf_Deserialize<Msg.BlackFriendsListRep>(_msgData));
        }

        #endregion

        #region 好友操作
        
        /// <summary>
        /// Posts the given request as is, so callers must set Type and TargetUserID first, as
        /// ChatItem does with its shared request object.
        /// </summary>
        public void Send_FriendsActionReq(Msg.FriendsActionReq type)
        {
            SocketManager.Instance.SendMsg(PCK.FriendsActionReqId,type);
        }
        /// <summary>
        /// Decodes the result of an add or shield action and hands it to CallBack_FriendsAction.
        /// </summary>
        public void CallBack_FriendsActionRep(byte[] _msgData)
        {
            Singleton<FriendAndChatController>.Instance.CallBack_FriendsAction(SocketManager.ProtoBuf_Deserialize<Msg.FriendsActionRep>(_msgData));
        }

        //新的朋友应答上报
        public void Back_FriendsAnswerReport(byte[] _msgData)
        {
            // Decoded and forwarded like the action reply, but it arrives under its own packet id.
            Singleton<FriendAndChatController>.Instance.BackFriendsAnswerReport(SocketManager.ProtoBuf_Deserialize<Msg.FriendsAnswerReport>(_msgData));
        }

        #endregion

        #region 私聊

        /// <summary>
        /// The reply returns through CallBack_ChatPersonalRep as a ChatPersonalRep, one of the
        /// types ChatItem can render as a friend row.
        /// </summary>
        public void Send_ChatPersonalReq(Msg.ChatPersonalReq data)
        {
            SocketManager.Instance.SendMsg(PCK.ChatPersonalReqId,data);
        }
        public void CallBack_ChatPersonalRep(byte[] _msgData)
        {
            Singleton<FriendAndChatController>.Instance.CallBack_ChatPersonal(SocketManager.ProtoBuf_Deserialize<Msg.ChatPersonalRep>(_msgData));
        }

        #endregion

        #region 场地聊天

        /// <summary>
        /// The scene chat reply comes back as ChatSceneRep and is passed to CallBackChatScene.
        /// </summary>
        public void Send_ChatSceneReq(Msg.ChatSceneReq data)
        {
            SocketManager.Instance.SendMsg(PCK.ChatSceneReqId,data);
        }
        public void CallBack_ChatSceneRep(byte[] _msgData)
        {
            Singleton<FriendAndChatController>.Instance.CallBackChatScene(SocketManager.ProtoBuf_Deserialize<Msg.ChatSceneRep>(_msgData));
        }

        //服务器主动上报群聊消息
        public void CallBack_ReportGroupMsg(byte[] _msgData)
        {
            // Produces ReportGroupMsg objects, which ChatItem renders as global rows.
            Singleton<FriendAndChatController>.Instance.BackReportGroupMsg(SocketManager.ProtoBuf_Deserialize<Msg.ReportGroupMsg>(_msgData));
        }

        //服务器主动上报聊天室聊天消息
        public void Back_ReportRoomMsg(byte[] _msgData)
        {
            // Produces ReportRoomMsg objects, which ChatItem renders as room rows.
            Singleton<FriendAndChatController>.Instance.BackReportRoomMsg(SocketManager.ProtoBuf_Deserialize<Msg.ReportRoomMsg>(_msgData));
        }

        //游戏公告消息
        public void Back_ReportGameNotice(byte[] _msgData)
        {
            // Decodes game notice packets and passes them to the controller.
            Singleton<FriendAndChatController>.Instance.BackReportGameNotice(SocketManager.ProtoBuf_Deserialize<Msg.ReportGameNotice>(_msgData));
        }

        #endregion





        #region 客服

        /// <summary>
        /// Sends a customer-service chat message; the reply is decoded as CustomerServiceChatRep.
        /// </summary>
        public void Send_CustomerServiceChatReq(Msg.CustomerServiceChatReq data)
        {
            SocketManager.Instance.SendMsg(PCK.CustomerServiceChatReqId,data);
        }
        public void CallBack_CustomerServiceChatRep(byte[] _msgData)
        {
            Singleton<FriendAndChatController>.Instance.CallBackServiceChatRep(SocketManager.ProtoBuf_Deserialize<Msg.CustomerServiceChatRep>(_msgData));
        }

        /// <summary>
        /// Also sent on every UserEnter event, so the customer-service history is fetched again
        /// after each login.
        /// </summary>
        public void Send_CustomerServiceChatListReq()
        {
            SocketManager.Instance.SendMsg(PCK.CustomerServiceChatListReqId);
        }
        /// <summary>
        /// The decoded history is forwarded unchanged to CallBackCustomerServiceChatListRep.
        /// </summary>
        public void CallBack_CustomerServiceChatListRep(byte[] _msgData)
        {
            Singleton<FriendAndChatController>.Instance.CallBackCustomerServiceChatListRep(SocketManager.ProtoBuf_Deserialize<Msg.CustomerServiceChatListRep>(_msgData));
        }

        //后台聊天客服
        public void Send_UpdateCustomerServiveChatReq()
        {
            // Sends only the packet id, like the list requests.
            SocketManager.Instance.SendMsg(PCK.UpdateCustomerServiveChatReqId);
        }

        //后台聊天客服
        public void Back_BrowserSendMessageToClientRep(byte[] _msgData)
        { 
            // Decodes the packet as BrowserSendMessageToClientRep and forwards it to the
            // controller's matching callback.
            Singleton<FriendAndChatController>.Instance.BackBrowserSendMessageToClientRep(SocketManager.ProtoBuf_Deserialize<Msg.BrowserSendMessageToClientRep>(_msgData));
        }
        #endregion

    }

}
