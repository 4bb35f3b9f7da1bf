/*
 * Holds the client's mail state as a singleton: a dictionary of MailList records keyed by ID, a
 * static unread flag, and the list-item GameObject last selected in the mailbox panel. Each update
 * copies a record out, changes one flag and writes the copy back into the dictionary, so the
 * change is kept even when MailList is a value type.
 */
using System.Collections.Generic;
using Demo.Lib;

namespace Demo.Common.MailBox
{
    class MailBoxModel : Singleton<MailBoxModel>
    {
        public Dictionary<long, MailList> mailListDic = new Dictionary<long, MailList>();
        public static bool hasNewMail = false;

        public UnityEngine.GameObject lastMailItemInfo = null;

        /// <summary>
        /// Clearing first makes the dictionary match the given list exactly. If an ID appears
        /// twice, the later record wins.
        /// </summary>
        public void SetMailListDic(List<MailList> mailListTmp)
        {
            Singleton<MailBoxModel>.Instance.mailListDic.Clear();
            for (int i = 0; i < mailListTmp.Count; i++)
            {
                Singleton<MailBoxModel>.Instance.mailListDic[mailListTmp[i].ID] = mailListTmp[i];
            }
            Tisp();
        }

        /// <summary>
        /// Sets hasNewMail when any stored mail has userRead false. An empty dictionary leaves it
        /// false.
        /// </summary>
        public static void Tisp()
        {
            hasNewMail = false;
            foreach (MailList m in Singleton<MailBoxModel>.Instance.mailListDic.Values)
            {
                if(m.userRead == false)
                {
                    hasNewMail = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Sends the read notice to the server before the local update. An id that isn't in the
        /// dictionary throws KeyNotFoundException.
        /// </summary>
        public void SetMailReaded(int id)
        {
            RequestSender.Send_CMD_MAIL_READED_REQ(id);
            MailList tmep = new MailList();
            tmep = mailListDic[id];
            tmep.userRead = true;
            mailListDic[id] = tmep;
            Tisp();
        }
        public void SetMailuserReceived(int id)
        {
            MailList tmep = new MailList();
            tmep = mailListDic[id];
            tmep.userReceived = true;
            mailListDic[id] = tmep;
        }

        /// <summary>
        /// True if any stored mail has userReceived false. This includes mail with no rewards.
        /// </summary>
        public bool isHaveUnReceived()
        {
            foreach (MailList m in mailListDic.Values)
            {
                if (m.userReceived == false)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
