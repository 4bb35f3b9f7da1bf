/*
 * Decodes the server's mail list reply into MailList records and hands them to MailBoxModel, which
 * also recomputes the new-mail flag. It then logs every field of each record.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
namespace Demo.Common.MailBox
{
    public class Handle_CMD_MAIL_NEWMAIL_REP : ProcAbs
    {
        public Handle_CMD_MAIL_NEWMAIL_REP() { }
        public override void Handle(NetPackage np)
        {
            byte[] content = (byte[])np.GetContent();
            List<MailList> dTmp = NetUtil.BytesToStructs<MailList>(content, 0, typeof(MailList));
            // This replaces rather than merges, so any mail missing from this reply is dropped
            // from the model.
            Singleton<MailBoxModel>.Instance.SetMailListDic(dTmp);

            foreach (MailList a in dTmp)
            {
                DebugLog.Info("返回的邮件列表->ID:" + a.ID + "->type:" + a.type + "->itemList:" + a.itemList + "->title:" + a.title + "->createTime:" + a.createTime + "->contentText:" + a.contentText);
            }


        }
    }
}
