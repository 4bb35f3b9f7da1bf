/*
 * Sends the four mail requests through SocketManager and turns the matching replies, registered
 * with MessageCenter in the constructor, into MailController calls. The replies are handled
 * without a request id, so the ids of the last attachment and delete requests are kept in fields
 * and passed along with their replies. The isDeleMailAll flag links a delete-all to the next mail
 * list reply, which goes to OnDelAllGetMailList. A mail list is also requested on the UserEnter
 * event and after every detail request.
 */
using UnityEngine;
using Msg;

namespace SOLMEREN.Mail 
{
    //---------------------------邮件系统（Mail_）----------------------------
    public class MailNet : Singleton<MailNet>
    {
        #region 
        private bool isDeleMailAll;
        int GetMailID = 1;
        int DelMailID = 1;
        public MailNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetMailListRepId, CallBack_GetMailListRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetMailDetailRepId, CallBack_GetMailDetailRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetMailAttachmentRepId, CallBack_GetMailAttachmentRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DelMailRepId, CallBack_DelMailRep);

            // The mail list is fetched each time the UserEnter event is posted.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, o => Send_GetMailListReq());
        }

        //获取邮件列表
        public void Send_GetMailListReq()
        {
            SocketManager.Instance.SendMsg(PCK.GetMailListReqId);
        }
        public void CallBack_GetMailListRep(byte[] _msgData)
        {
            if (isDeleMailAll)
            {
                Singleton<MailController>.Instance.OnDelAllGetMailList(SocketManager.ProtoBuf_Deserialize<GetMailListRep>(_msgData));
            }
            else
            {
                Singleton<MailController>.Instance.CallBack_GetMailList(SocketManager.ProtoBuf_Deserialize<GetMailListRep>(_msgData));
            }
            // The flag is reset after every list reply, so only the first list reply after a
            // delete-all takes the delete-all path.
            isDeleMailAll = false;
        }

        //查看邮件详情
        public void Send_GetMailDetailReq(GetMailDetailReq id)
        {
            SocketManager.Instance.SendMsg(PCK.GetMailDetailReqId, id);
            Send_GetMailListReq();
        }
        public void CallBack_GetMailDetailRep(byte[] _msgData)
        {
            Singleton<MailController>.Instance.CallBack_GetMailDetail(SocketManager.ProtoBuf_Deserialize<GetMailDetailRep>(_msgData).Mail);
        }

        //领取邮件附件
        public void Send_GetMailAttachmentReq(GetMailAttachmentReq id)
        {
            // Kept for the reply. If another request is sent before the first reply arrives, this
            // field is overwritten, and the first reply is reported with the later id.
            GetMailID = id.MailId;
            SocketManager.Instance.SendMsg(PCK.GetMailAttachmentReqId, id);
        }
        public void CallBack_GetMailAttachmentRep(byte[] _msgData)
        {
            GetMailAttachmentRep data = new GetMailAttachmentRep();
            data = SocketManager.ProtoBuf_Deserialize<GetMailAttachmentRep>(_msgData);
            Singleton<MailController>.Instance.CallBack_GetMailAttachment(data, GetMailID);
        }

        //删除邮件
        public void Send_DelMailReq(DelMailReq id, bool isDelAll = false)
        {
            isDeleMailAll = isDelAll;
            DelMailID = id.MailId;
            SocketManager.Instance.SendMsg(PCK.DelMailReqId, id);
        }
        public void CallBack_DelMailRep(byte[] _msgData)
        {
            DelMailRep data = new DelMailRep();
            data = SocketManager.ProtoBuf_Deserialize<DelMailRep>(_msgData);
            Singleton<MailController>.Instance.CallBack_Send_DelMailReq(data, DelMailID);

            // After a delete-all the list is requested again; the still-set flag then routes that
            // reply to OnDelAllGetMailList.
            if (isDeleMailAll)
            {
                Send_GetMailListReq();
            }
        }
        #endregion
    }
}
