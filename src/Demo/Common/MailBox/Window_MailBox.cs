/*
 * Builds the mailbox UI with NGUI from MailBoxModel's dictionary. Window_MailBoxPanel is a
 * single-instance panel that lists one Window_MailListItem per mail and shows the selected mail's
 * title, text and up to four rewards. It sends claim, claim-all and delete requests through
 * RequestSender. The selection is tracked by currentMailId in the panel and by
 * MailBoxModel.lastMailItemInfo, and selecting a mail marks it read both locally and on the
 * server. Server replies call GetedAllMail and GetedSingleMail, which update the model and the
 * items, rebuild the view and open reward popups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Common.MailBox;
using Demo.Lib;

namespace Demo.Common.MailBox
{
    public class Window_MailBoxPanel : MonoBehaviour
    {
        /// <summary>
        /// The panel's root GameObject. Null means the panel is closed; Show creates the panel only
        /// then, and GetOne returns null then.
        /// </summary>
        public static GameObject instance = null;
        public static GameObject nowtype;
        public GameObject closeBtn;
        public GameObject getAllBtn;
        public GameObject singleBtnSp;
        public GameObject leftC;
        public GameObject rightC;
        public GameObject emptyMail;
        public GameObject mailItem;
        public GameObject rewardItem;
        public UILabel contentMailTitle;
        public UILabel contentMailText;

        /// <summary>
        /// Row clones spawned from the mailItem template. Every ShowMailList call destroys and
        /// rebuilds them.
        /// </summary>
        List<GameObject> mailListItems = new List<GameObject>();
        /// <summary>
        /// Reward clones for the mail shown on the right. They are rebuilt whenever
        /// ShowSingleMailInfo reaches its reward step.
        /// </summary>
        List<GameObject> rewardListItems = new List<GameObject>();

        /// <summary>
        /// A queue of mails claimed by claim-all. ShowPopReward consumes it one popup at a time.
        /// </summary>
        List<MailList> allHasRewardMail = new List<MailList>();

        void Start()
        {
            UIEventListener.Get(closeBtn).onClick = OnClose;
            UIEventListener.Get(singleBtnSp).onClick = OnSingleBtnState;
            UIEventListener.Get(getAllBtn).onClick = SendGetMailAllClick;
        }
        /// <summary>
        /// ID of the mail shown on the right. It starts at 0 and gets a real ID only from Show, a
        /// row click or a delete.
        /// </summary>
        int currentMailId;
        /// <summary>
        /// Copy of the selected row's singleBtnStatu. 1 makes the single button claim rewards; any
        /// other value makes it delete.
        /// </summary>
        int singleStatu = 0;
        /// <summary>
        /// On the first call this creates the panel from the MailBox_MailBoxPanel resource under UI
        /// Root/Resolution and hides the hall's main panel; later calls reuse it. Every call raises
        /// the panel and its scroll view to a fresh depth with sortingOrder 400.
        /// </summary>
        public static void Show()
        {
            if (instance == null)
            {
                HallController.HideMainPanel(true);
                GameObject pb = ResManager.getOne().Load(ResKey.MailBox_MailBoxPanel, string.Empty) as GameObject;
                instance = GameObject.Instantiate(pb);
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.transform.localScale = Vector3.one;
            }
            instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            instance.transform.Find("body/Left/ScrollView").GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
            instance.transform.Find("body/Left/ScrollView").GetComponent<UIPanel>().sortingOrder = 400;

            // Preselects the first mail in dictionary order and marks it read. When any mail
            // exists, opening the box therefore sends one read request.
            var oneTipsList = new List<MailList>(Singleton<MailBoxModel>.Instance.mailListDic.Values);
            if (oneTipsList.Count > 0)
            {
                GetOne().currentMailId = oneTipsList[0].ID;
                Singleton<MailBoxModel>.Instance.SetMailReaded(GetOne().currentMailId);
            }
            GetOne().ShowMailList();
        }

        public static Window_MailBoxPanel GetOne()
        {
            if (instance == null)
            {
                return null;
            }

            return instance.GetComponent<Window_MailBoxPanel>();
        }


        /// <summary>
        /// Rebuilds the left list from the model. It destroys the old rows, clones the template
        /// once per mail and shows either the empty-mail hint or both columns with currentMailId's
        /// details.
        /// </summary>
        public void ShowMailList()
        {
            //清空邮件列表
            for (int i = 0; i < GetOne().mailListItems.Count; i++)
            {
                UnityEngine.Object.Destroy(GetOne().mailListItems[i]);
            }
            mailListItems.Clear();

           // 默认设置左右为闲置
            leftC.SetActive(false);
            rightC.SetActive(false);
            emptyMail.SetActive(false);

            //生成邮件列表
            bool isChooseOne = true;
            foreach (MailList m in Singleton<MailBoxModel>.Instance.mailListDic.Values)
            {
                GameObject go1 = GameObject.Instantiate(mailItem);
                go1.transform.parent = mailItem.transform.parent;
                go1.transform.localPosition = Vector3.zero;
                go1.transform.localEulerAngles = Vector3.zero;
                go1.transform.localScale = Vector3.one;
                // The first clone in dictionary order gets the highlight and becomes
                // lastMailItemInfo. After Show or a delete, that is also the mail currentMailId
                // points to.
                if (isChooseOne == true)
                {
                    go1.GetComponent<Window_MailListItem>().isChoose = true;
                    Singleton<MailBoxModel>.Instance.lastMailItemInfo = go1;
                    isChooseOne = false;
                }
                go1.GetComponent<Window_MailListItem>().SetMailInfoData(m);
                UIEventListener.Get(go1).onClick = MailItemInfo;
                go1.SetActive(true);
                mailListItems.Add(go1);
            }

            // The template is hidden after cloning so it never shows as an extra row.
            // repositionNow makes the grid lay out the clones on its next update.
            mailItem.SetActive(false);
            mailItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // The empty hint needs both no rows and no remembered selection. A delete that empties
            // the box clears lastMailItemInfo first, so this branch is reached.
            if (mailListItems.Count == 0 && Singleton<MailBoxModel>.Instance.lastMailItemInfo == null)
            {
                emptyMail.SetActive(true);
            }
            else
            {
                //初始化默认第一个 右侧信息
                leftC.SetActive(true);
                rightC.SetActive(true);
                ShowSingleMailInfo(currentMailId);
            }
        }

        /// <summary>
        /// Fills the right side for one mail. An unknown ID returns at once and leaves the previous
        /// text in place. The button state comes from the row whose ID is currentMailId, not from
        /// mailID.
        /// </summary>
        public void ShowSingleMailInfo(int mailID)
        {
            if (!Singleton<MailBoxModel>.Instance.mailListDic.ContainsKey(mailID))
            {
                return;
            }
            MailList no = Singleton<MailBoxModel>.Instance.mailListDic[mailID];
            contentMailTitle.text = no.title;
            contentMailText.text = no.contentText;
            rewardItem.SetActive(false);

            foreach (GameObject ma in mailListItems)
            {
                if (ma.GetComponent<Window_MailListItem>().seltMallInfo.ID == currentMailId)
                {
                    singleStatu = ma.GetComponent<Window_MailListItem>().singleBtnStatu;
                    break;
                }
            }
            // State 1 (rewards not yet claimed) hides the delete graphic and shows the reward
            // area. Any other state shows delete, hides the rewards and returns before building
            // them.
            if (singleStatu == 1)
            {
                singleBtnSp.transform.Find("ShanChu").gameObject.SetActive(false);
                rewardItem.transform.parent.parent.gameObject.SetActive(true);
            }
            else
            {
                singleBtnSp.transform.Find("ShanChu").gameObject.SetActive(true);
                rewardItem.transform.parent.parent.gameObject.SetActive(false);
                return;
            }


            //生成奖励列表
            for (int i = 0; i < GetOne().rewardListItems.Count; i++)
            {
                UnityEngine.Object.Destroy(GetOne().rewardListItems[i]);
            }
            rewardListItems.Clear();
            // itemList is a '|'-separated list of reward entries, and an empty string builds
            // nothing. Only the first four entries get clones: a counts from 0 to 3, and the loop
            // breaks when a reaches 4. For example, 'a|b|c|d|e' shows a to d and skips e.
            if (no.itemList.Length > 0)
            {
                var tmpArr = no.itemList.Split('|');
                int a = 0;
                foreach (string m in tmpArr)
                {
                    if (a > 3)
                    {
                        break;
                    }
                    GameObject go1 = GameObject.Instantiate(rewardItem);
                    go1.transform.parent = rewardItem.transform.parent;
                    go1.transform.localEulerAngles = Vector3.zero;
                    go1.transform.localPosition = Vector3.one;
                    go1.transform.localScale = Vector3.one;
                    go1.SetActive(true);
                    rewardListItems.Add(go1);
                    go1.GetComponent<Window_MailRewardItem>().SetRewardItemInfo(m);
                    a = a + 1;
                }
                rewardItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            }
        }

        //邮件item点击事件
        public void MailItemInfo(GameObject button)
        {
            // Handles a click on a row. A click on the mail already shown is ignored. Otherwise it
            // unhighlights the previous row, marks this mail read, refreshes the row's icon and
            // label, highlights it and shows it on the right.
            MailList ifm = button.GetComponent<Window_MailListItem>().seltMallInfo;
            if (currentMailId == ifm.ID)
            {
                return;
            }
            currentMailId = ifm.ID;
            GameObject lastOne = Singleton<MailBoxModel>.Instance.lastMailItemInfo;
            if (lastOne != null)
            {
                lastOne.GetComponent<Window_MailListItem>().isChoose = false;
                lastOne.GetComponent<Window_MailListItem>().IsChooseHigh();
            }
            Singleton<MailBoxModel>.Instance.SetMailReaded(currentMailId);
            // The row's own seltMallInfo is set as well, because its icon and status label read
            // that field, not the model.
            button.GetComponent<Window_MailListItem>().seltMallInfo.userRead = true;
            button.GetComponent<Window_MailListItem>().MailSpriteStatu();
            button.GetComponent<Window_MailListItem>().GetMailTextStatu();

            button.GetComponent<Window_MailListItem>().isChoose = true;
            button.GetComponent<Window_MailListItem>().IsChooseHigh();
            ShowSingleMailInfo(ifm.ID);
            // Remembering this row lets the next click remove its highlight.
            Singleton<MailBoxModel>.Instance.lastMailItemInfo = button;
        }
        /// <summary>
        /// Restores the hall panel and recomputes the new-mail flag. Clearing instance before
        /// destroying the panel makes the next Show build a fresh one.
        /// </summary>
        void OnClose(GameObject button)
        {
            HallController.HideMainPanel(false);
            MailBoxModel.Tisp();
            instance = null;
            GameObject.Destroy(this.gameObject);

        }

        private void SendGetMailAllClick(GameObject go)
        {
            // Sends a claim with id 0 (all mail) only when some mail is still unreceived.
            // Otherwise it shows a toast.
            if (Singleton<MailBoxModel>.Instance.isHaveUnReceived())
            {
                RequestSender.Send_CMD_MAIL_GETITEM_REQ(0);
            }
            else
            {
                //没有邮件可领取
                MessageToast.Show("您已经领过了", MessageToast.speed.normal, "[73BDEE]");
            }
        }

        //单个邮件-1：删除、2：领取
        //按钮切换
        private void OnSingleBtnState(GameObject go)
        {
            // Reads the button state from the selected row. State 1 sends a claim for
            // currentMailId, and the result arrives later through GetedSingleMail.
            foreach (GameObject ma in mailListItems)
            {
                if (ma.GetComponent<Window_MailListItem>().seltMallInfo.ID == currentMailId)
                {
                    singleStatu = ma.GetComponent<Window_MailListItem>().singleBtnStatu;
                    break;
                }
            }
            if (singleStatu == 1)  //领取请求
            {
                RequestSender.Send_CMD_MAIL_GETITEM_REQ(currentMailId);
            }
            else  //删除请求
            {
                // The delete is applied locally at once, without waiting for a reply. The record
                // is removed, then the first remaining mail becomes current and is marked read, or
                // the selection is cleared when none remain. Finally the list is rebuilt.
                RequestSender.Send_CMD_MAIL_DELETE_ONE_REQ(currentMailId);
                Singleton<MailBoxModel>.Instance.mailListDic.Remove(currentMailId);
                var oneTipsList = new List<MailList>(Singleton<MailBoxModel>.Instance.mailListDic.Values);
                if (oneTipsList.Count > 0)
                {
                    GetOne().currentMailId = oneTipsList[0].ID;
                    Singleton<MailBoxModel>.Instance.SetMailReaded(GetOne().currentMailId);
                }
                else
                {
                    Singleton<MailBoxModel>.Instance.lastMailItemInfo = null;
                }
                ShowMailList();
            }
        }

        /// <summary>
        /// Runs on a successful claim-all reply. Each row that has rewards and is not yet received
        /// is queued for a popup and marked read and received in the model, which also sends one
        /// read request per mail. Only the model changes here; the rebuild then creates fresh rows
        /// from it, so their labels show the claimed state.
        /// </summary>
        public void GetedAllMail()
        {
            for (int i = 0; i < mailListItems.Count; i++)
            {
                if(mailListItems[i].GetComponent<Window_MailListItem>().hasRewards == true
                   && mailListItems[i].GetComponent<Window_MailListItem>().seltMallInfo.userReceived == false)
                {
                    allHasRewardMail.Add(mailListItems[i].GetComponent<Window_MailListItem>().seltMallInfo);
                    Singleton<MailBoxModel>.Instance.SetMailReaded(mailListItems[i].GetComponent<Window_MailListItem>().seltMallInfo.ID);
                    Singleton<MailBoxModel>.Instance.SetMailuserReceived(mailListItems[i].GetComponent<Window_MailListItem>().seltMallInfo.ID);
                }
            }
            ShowMailList();
            ShowPopReward();
        }

        /// <summary>
        /// Shows the rewards of the first queued mail and passes itself to Window_OpenGift.show as
        /// the callback. Each callback then shows the next queued mail, until the queue is empty.
        /// For example, three claimed mails give three popups in list order.
        /// </summary>
        void ShowPopReward()
        {
            if(allHasRewardMail.Count == 0)
            {
                return;
            }

            int no = allHasRewardMail[0].ID;
            allHasRewardMail.RemoveAt(0);
            Window_OpenGift.show(Singleton<MailBoxModel>.Instance.mailListDic[no].itemList, string.Empty, string.Empty, 0,ShowPopReward,Window_OpenGift.titleType.congregation,"领 取");
        }

        /// <summary>
        /// Runs on a successful single-claim reply. It marks the mail received in the model and in
        /// its row, and sets the row's button state to 0, so the right side switches to delete when
        /// this mail is the one shown. It then opens one reward popup.
        /// </summary>
        public void GetedSingleMail(int mailId)
        {
            Singleton<MailBoxModel>.Instance.SetMailuserReceived(mailId);
            foreach (GameObject ma in mailListItems)
            {
                if (ma.GetComponent<Window_MailListItem>().seltMallInfo.ID == mailId)
                {
                    ma.GetComponent<Window_MailListItem>().singleBtnStatu = 0;
                    ma.GetComponent<Window_MailListItem>().seltMallInfo.userReceived = true;
                    ma.GetComponent<Window_MailListItem>().GetMailTextStatu();
                    break;
                }
            }
            ShowSingleMailInfo(mailId);
            Window_OpenGift.show(Singleton<MailBoxModel>.Instance.mailListDic[mailId].itemList, string.Empty, string.Empty, 0, null,Window_OpenGift.titleType.congregation, "领 取");
        }
    }


    /// <summary>
    /// One row of the mail list. It stores its mail record, derives hasRewards and singleBtnStatu
    /// from it, and shows the title, date, read icon, status text and highlight.
    /// </summary>
    public class Window_MailListItem : MonoBehaviour
    {
        public GameObject choose_S;
        public UISprite mailType_S;
        public UILabel mailTitle_L;
        public UILabel mailTime_L;
        public UILabel mailStatu_L;
        [HideInInspector]
        public MailList seltMallInfo = new MailList();
        [HideInInspector]
        public bool hasRewards;
        [HideInInspector]
        public int singleBtnStatu;
        public void SetMailInfoData(MailList mailData)
        {
            seltMallInfo = mailData;
            SetMailListItemData();
        }
        [HideInInspector]
        public bool isChoose;
        /// <summary>
        /// Call this only after seltMallInfo is set. It fills every visual from the record.
        /// </summary>
        public void SetMailListItemData()
        {
            mailTitle_L.text = seltMallInfo.title;
            // createTime is passed to DateTime as ticks, units of 100 ns counted from 0001-01-01.
            mailTime_L.text = new DateTime(seltMallInfo.createTime).ToString("yyyy-MM-dd");
            // Split always returns at least one element, so any non-empty itemList counts as
            // having rewards. Button state 1 is set only while those rewards are unclaimed.
            if (seltMallInfo.itemList.Length > 0)
            {
                if (seltMallInfo.userReceived == false)
                {
                    singleBtnStatu = 1;
                }
                var oneArr = seltMallInfo.itemList.Split('|');
                if (oneArr.Length > 0)
                {
                    hasRewards = true;
                }
            }


            MailSpriteStatu();
            GetMailTextStatu();
            IsChooseHigh();
        }

        /// <summary>
        /// Mail with rewards shows claimed or unclaimed; other mail shows read or unread.
        /// </summary>
        public void GetMailTextStatu()
        {
            if (hasRewards)
            {
                if (seltMallInfo.userReceived)
                {
                    mailStatu_L.text = "已领取";
                }
                else
                {
                    mailStatu_L.text = "未领取";
                }
            }
            else
            {
                if (seltMallInfo.userRead)
                {
                    mailStatu_L.text = "已读";
                }
                else
                {
                    mailStatu_L.text = "未读";
                }
            }
        }

        /// <summary>
        /// The open-envelope icon marks read mail.
        /// </summary>
        public void MailSpriteStatu()
        {
            if (seltMallInfo.userRead == true)
            {
                mailType_S.spriteName = "icon_mailopen";
            }
            else
            {
                mailType_S.spriteName = "icon_mail";
            }
        }

        /// <summary>
        /// The highlight sprite simply mirrors isChoose.
        /// </summary>
        public void IsChooseHigh()
        {
            choose_S.SetActive(false);
            if (isChoose == true)
            {
                choose_S.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows one reward entry of the form 'id:amount' as an icon and an amount label.
    /// </summary>
    public class Window_MailRewardItem : MonoBehaviour
    {
        [HideInInspector]
        public string rewardData;
        public UISprite rewardIcon;
        public UILabel rewardNum;
        public void SetRewardItemInfo(string reward)
        {
            rewardData = reward;
            ShowRewardItemInfo();
        }
        private void ShowRewardItemInfo()
        {
            // When the item's UseType is 17, the amount is divided by 24, rounded up and shown
            // with a day suffix: 30 gives 2, 48 gives 2 and 49 gives 3. Otherwise the raw amount
            // is shown.
            var tmpArr = rewardData.Split(':');
            if (Demo.Common.Model.Items.getItemById(int.Parse(tmpArr[0])).UseType == 17)
            {
                var time = Math.Ceiling(int.Parse(tmpArr[1]) / 24.0f);
                rewardNum.text = time + "天";
            }

            else
            {
                rewardNum.text = "" + tmpArr[1];
            }
            // The icon is set only when the item id is present in Items.itemDict.
            if (Demo.Common.Model.Items.itemDict.ContainsKey(int.Parse(tmpArr[0])))
            {

                rewardIcon.spriteName = "" + Demo.Common.Model.Items.getItemById(int.Parse(tmpArr[0])).ImgID;
            }
        }




    }
}
