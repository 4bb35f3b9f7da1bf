/*
 * Static senders for the mailbox's outgoing requests. Each one logs, then passes a command code to
 * NetUtil.SendGameRequest, with a mail id as payload where one is needed. The claim request takes
 * id 0 to mean all mail. The read request sends the id as a long, and the others send it as an
 * int.
 */
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.MailBox
{
    public class RequestSender
    {
        //发送所有邮件请求
        public static void Send_CMD_MAIL_GOTALL_REQ()
        {
            DebugLog.Info("所有邮件-请求");
            NetUtil.SendGameRequest(Message_First_CMD.CMD_MAIL_GOTALL_REQ);
        }

        //领取邮件请求
        public static void Send_CMD_MAIL_GETITEM_REQ(int id)
        {
            DebugLog.Info("领取邮件-请求->id:" + id);
            NetUtil.SendGameRequest<int>(Message_First_CMD.CMD_MAIL_GETITEM_REQ, id);
        }

        //删除邮件请求
        public static void Send_CMD_MAIL_DELETE_ONE_REQ(int id)
        {
            DebugLog.Info("删除邮件-请求->id:" + id);
            NetUtil.SendGameRequest<int>(Message_First_CMD.CMD_MAIL_DELETE_ONE_REQ, id);
        }

        //阅读邮件请求
        public static void Send_CMD_MAIL_READED_REQ(long id)
        {
            DebugLog.Info("阅读邮件-请求->id:" + id);
            NetUtil.SendGameRequest<long>(Message_First_CMD.CMD_MAIL_READED_REQ, id);
        }

    }
}
