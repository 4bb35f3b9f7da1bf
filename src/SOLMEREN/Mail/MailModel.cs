/*
 * Holds the client-side mail cache: mailListDic keyed by mail id, mailDetailInfoDic for details
 * already fetched, and the static hasNewMail flag. SetMailListDic replaces the list, and Tisp
 * recomputes the flag and posts MailRedDotStatusChange with 1 or 0. GetMailDetailInfoDic shows
 * cached details on the open panel, or else asks MailNet for them. That reply later reaches
 * SetMailDetailInfoDic through MailController.
 */
using Google.Protobuf.Collections;
using System.Collections.Generic;
using UnityEngine;
using Msg;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;

namespace SOLMEREN.Mail
{
    public class MailModel : Singleton<MailModel>
    {
        public GameObject lastMailItemInfo;
        public Dictionary<long, MailInfo> mailListDic = new Dictionary<long, MailInfo>();
        public Dictionary<long, MailDetailInfo> mailDetailInfoDic = new Dictionary<long, MailDetailInfo>();
        public static bool hasNewMail = false;
        public void SetMailListDic(List<MailInfo> mailListTmp)
        {
            mailListDic.Clear();

            MailInfo[] mlArr = mailListTmp.ToArray();
            
			ArrayHelperUtil.OrderBy4<MailInfo, int>(mlArr, t => t.MailId);

            // Entries are keyed by MailId, so a later entry with the same id overwrites an earlier
            // one.
            for (int i = 0; i < mlArr.Length; i++)
            {
                mailListDic[mailListTmp[i].MailId] = mailListTmp[i];
            }
            Tisp();
        }

        public MailInfo GetMailListDic(int id)
        {
            if (mailListDic.ContainsKey(id))
            {
                return mailListDic[id];
            }
            return null;
        }

        public void SetMailDetailInfoDic(MailDetailInfo mDInfo)
        {
            // A detail that is already cached is kept, and a newer one for the same id is ignored
            // until RemoveMailDetailInfo drops the old one.
            if (!mailDetailInfoDic.ContainsKey(mDInfo.MailId))
            {
                mailDetailInfoDic.Add(mDInfo.MailId, mDInfo);
            }
        }

        public void GetMailDetailInfoDic(int id)
        {
            if (mailDetailInfoDic.ContainsKey(id))
            {
                if (Singleton<MailController>.Instance.MailPanel != null)
                {
                    Singleton<MailController>.Instance.MailPanel.ShowSingleMailInfo(mailDetailInfoDic[id]);
                }
            }
            else
            {
                GetMailDetailReq data = new GetMailDetailReq();
                data.MailId = id;
                Singleton<MailNet>.Instance.Send_GetMailDetailReq(data);
            }
        }
        public void RemoveMailDetailInfo(int id)
        {
            if (mailDetailInfoDic.ContainsKey(id))
            {
                mailDetailInfoDic.Remove(id);
            }
        }


        public void Tisp()
        {
            hasNewMail = false;
            foreach (var mail in mailListDic.Values)
            {
                // Any mail whose IsRead is not 1 counts as new, so one such mail makes the flag
                // true. An empty list leaves it false.
                if(mail.IsRead != 1)
                {
                    hasNewMail = true;
                }
            }
			SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.MailRedDotStatusChange, hasNewMail?1:0);
        }

        public void SetMailReaded(int id)
        {
            MailInfo data = new MailInfo();
            // The dictionary indexer throws KeyNotFoundException if the id is not in the list.
            data = mailListDic[id];
            data.IsRead = 1;
            mailListDic[id] = data;
            Tisp();
        }

        public void SetMailuserReceived(int id)
        {
            MailInfo data = new MailInfo();
            data = mailListDic[id];
            // An IsReceive of 0 stays 0, while 1 or any other non-zero value becomes 2. After
            // that, isHaveUnReceived no longer counts the mail.
            if(data.IsReceive != 0)
            {
                data.IsReceive = 2;
            }
            mailListDic[id] = data;
        }
        public bool isHaveUnReceived()
        {
            foreach (var mail in mailListDic.Values)
            {
                // Only an IsReceive of exactly 1 counts here.
                if (mail.IsReceive == 1)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
