/*
 * Receives the mail replies that MailNet decodes and routes them into MailModel and the open
 * Window_MailPanel. ShowBag pushes the panel through UIManager and keeps it in MailPanel;
 * CancelMailPanel destroys it and clears that field. The list, delete-all and detail callbacks
 * check the field before touching the panel. List replies are copied into a reused list and handed
 * to MailModel, which rebuilds its dictionary from them. Attachment and delete replies with Tag 1
 * update the panel, and any other Tag shows a toast built from the reply's message id and
 * parameters.
 */
using UnityEngine;
using System.Collections.Generic;
using Msg;
using SOLMEREN.Lib;
using SOLMEREN.Common;

namespace SOLMEREN.Mail
{
    public class MailController : Singleton<MailController>
    {
        public Window_MailPanel MailPanel;
        private List<MailInfo> mailInfo = new List<MailInfo>();
        /// <summary>
        ///  显示邮件面板
        /// </summary>
        public void ShowBag()
        {
            MailPanel = (Window_MailPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.MailPanel, true);
            MailPanel.Show();
        }

        /// <summary>
        /// 注销对应面板
        /// </summary>
        public void CancelMailPanel()
        {
            UnityEngine.GameObject.Destroy(MailPanel.gameObject);
            MailPanel = null;
        }

        /// <summary>
        /// 返回邮件数据
        /// </summary>
        /// <param name="MailList"></param>
        public void CallBack_GetMailList(GetMailListRep MailList)       
        {
            // The list is reused across replies, so it is cleared first. SetMailListDic then
            // clears and rebuilds its own dictionary from it.
            mailInfo.Clear();
            foreach (var item in MailList.MailList)
            {
                mailInfo.Add(item);
            }

            YLog.Log("获得邮件！");
            Singleton<MailModel>.Instance.SetMailListDic(mailInfo);
        }


        /// <summary>
        /// Same as CallBack_GetMailList, but it also re-shows the panel if one is open. MailNet
        /// picks this path for the first list reply after a delete-all.
        /// </summary>
        public void OnDelAllGetMailList(GetMailListRep MailList)
        {
            mailInfo.Clear();
            foreach (var item in MailList.MailList)
            {
                mailInfo.Add(item);
            }

            YLog.Log("删除后 获得 剩余邮件！");
            Singleton<MailModel>.Instance.SetMailListDic(mailInfo);

            if (MailPanel != null)
            {
                MailPanel.Show();
            }
        }


        /// <summary>
        /// 返回邮件详细返回数据
        /// </summary>
        /// <param name="mailDetailInfo"></param>
        public void CallBack_GetMailDetail(MailDetailInfo mailDetailInfo)
        {
            Singleton<MailModel>.Instance.SetMailDetailInfoDic(mailDetailInfo);
            if (MailPanel != null)
            {
                MailPanel.ShowSingleMailInfo(mailDetailInfo);
            }
        }

        /// <summary>
        /// 返回收取附件数据
        /// </summary>
        /// <param name="data"></param>
        public void CallBack_GetMailAttachment(GetMailAttachmentRep data,int id)
        {
            if (data.Tag == 1)
            {
                // The id is the one MailNet kept from the last attachment request; 0 refreshes
                // every entry and any other id refreshes that single entry. This branch calls
                // MailPanel without a null check, so the panel must be open.
                if(id == 0)
                {
                    MailPanel.GetedAllMail(data.RewardList);
                }
                else
                {
                    MailPanel.GetedSingleMail(id,data.RewardList);
                }
                // After a successful claim, the user data is requested again through UserInfoNet.
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.SendMoreInfo();
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.GetUserMoneyReq(12);
            }
            else
            {
                Common.View.MessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgId, data.MsgParam), Common.View.MessageToast.speed.normal);
            }
        }

        /// <summary>
        /// 删除邮件信息
        /// </summary>
        /// <param name="data"></param>
        public void CallBack_Send_DelMailReq(DelMailRep data, int id)
        {
            if (data.Tag == 1)
            {
                // Only id 0 (delete-all) changes state here: it clears the list cache, the detail
                // cache and the last selected item. A successful reply for a non-zero id does
                // nothing in this method.
                if(id == 0)
                {
                    Singleton<MailModel>.Instance.mailListDic.Clear();
                    Singleton<MailModel>.Instance.mailDetailInfoDic.Clear();
                    Singleton<MailModel>.Instance.lastMailItemInfo = null;
                    MailPanel.CallBack_DelMailReq();
                }
            }
            else
            {
                Common.View.MessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgId, data.MsgParam), Common.View.MessageToast.speed.normal);
            }
        }

    }
}
