/*
 * Handles the server's reply to a reward claim. On success it tells the open mailbox panel whether
 * all mail or one mail was claimed, then refreshes user info and bag items. The reply's reason
 * text is shown as a toast either way.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.Common.MailBox
{
    public class Handle_CMD_MAIL_GETITEM_REP : ProcAbs
    {
        public Handle_CMD_MAIL_GETITEM_REP() { }
        public override void Handle(NetPackage np)
        {
            GetMailRep dTmp = NetUtil.BytesToStruct<GetMailRep>((byte[])np.GetContent());

            if (dTmp.result)
            {
                // An id of 0 matches the claim-all request, which the panel sends with id 0.
                if(dTmp.id == 0)
                {
                    Window_MailBoxPanel.GetOne().GetedAllMail();
                }
                else
                {
                    Window_MailBoxPanel.GetOne().GetedSingleMail(dTmp.id);
                }
                
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
            MessageToast.Show(dTmp.reason, MessageToast.speed.normal, "[73BDEE]");
        }
    }
}
