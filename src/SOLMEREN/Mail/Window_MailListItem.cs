/*
 * Renders one row of the mail list from a MailInfo. SetMailInfoData stores the data and runs
 * SetMailListItemData. That method sets the title and days-left text and derives singleBtnStatu
 * from IsReceive. It then updates the envelope icon, the status text and colour, and the selection
 * highlight. isChoose is only read here, so callers set it and then call IsChooseHigh or
 * SetMailListItemData to refresh the highlight.
 */
using UnityEngine;
using Google.Protobuf.Collections;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;
using Msg;
using SOLMEREN.Common;

namespace SOLMEREN.Mail
{
    public class Window_MailListItem : BasePanel
    {
        public GameObject choose_S;                                                 //Mail选中（常规）
        public GameObject mailType_S;                                               //邮件类型（关服）

        public UILabel mailTitle_L;                                                 //标题
        public UILabel mailTime_L;                                                  //状态时间
        public UILabel mailStatu_L;                                                 //状态

        public GameObject mBieZhen;
        public UISprite MailGuanFMark;
        [HideInInspector]
        public Msg.MailInfo seltMallInfo = new Msg.MailInfo();
        [HideInInspector]
        public bool hasRewards = false;
        [HideInInspector]
        public int singleBtnStatu = 0;
        [HideInInspector]
        public bool isChoose = false;

        public void SetMailInfoData(Msg.MailInfo mailData)
        {
            seltMallInfo = mailData;
            SetMailListItemData();
        }
        public void SetMailListItemData()
        {
            GalveDor.TextAddFunc.SetText(mailTitle_L, seltMallInfo.Title);
            GalveDor.TextAddFunc.SetText(mailTime_L, YLanguage.Format("剩余{0}天", seltMallInfo.LeftTime));
            
            // Only IsReceive 1 gives singleBtnStatu 1, while 0 and 2 give 0. Any other value
            // leaves the previous status in place.
            if (seltMallInfo.IsReceive == 1)
            {
                singleBtnStatu = 1;
            }
            else if (seltMallInfo.IsReceive == 2)
            {
                singleBtnStatu = 0;
            }
            else if (seltMallInfo.IsReceive == 0)
            {
                singleBtnStatu = 0;
            }

            MailSpriteStatu();
            GetMailTextStatu();

            IsChooseHigh();
        }
        public void GetMailTextStatu()
        {
            Debug.Log("seltMallInfo.MailType --> " + seltMallInfo.MailType+" , seltMallInfo.Title -> "+seltMallInfo.Title);

            // MailType 0 shows MailGuanFMark and puts mBieZhen at x 167. Any other type hides the
            // mark and uses x 213, with y 47 in both cases.
            MailGuanFMark.gameObject.SetActive(seltMallInfo.MailType == 0);
            mBieZhen.transform.localPosition = seltMallInfo.MailType == 0 ? new Vector3(167f, 47, 0f) : new Vector3(213f, 47, 0f);

            // IsReceive 1 and 2 use message 11000026 with different arguments, and only IsReceive
            // 0 looks at IsRead, using message 11000027. Values outside 0 to 2 leave the text,
            // colour and mBieZhen as they were.
            if (seltMallInfo.IsReceive == 1)
            {
                GalveDor.TextAddFunc.SetText(mailStatu_L, CfgModel.Instance.GetErrMsg(11000026, YLanguage.Translate("未")));
                mailStatu_L.color = ColorUtil.GetColorByString("418A0EFF");
                this.gameObject.name = "bbbbbbbbbbbb";
                // mBieZhen is shown only in the two cases that use colour 418A0EFF: IsReceive 1,
                // or IsReceive 0 with IsRead not 1.
                mBieZhen.SetActive(true);
            }
            else if (seltMallInfo.IsReceive == 2)
            {
                GalveDor.TextAddFunc.SetText(mailStatu_L, CfgModel.Instance.GetErrMsg(11000026, YLanguage.Translate("已")));
                mailStatu_L.color = ColorUtil.GetColorByString("4A9403FF");
                mBieZhen.SetActive(false);
                this.gameObject.name = "ddddddddddddddddd";
            }
            else if (seltMallInfo.IsReceive == 0)
            {
                if (seltMallInfo.IsRead == 1)
                {
                  
                    GalveDor.TextAddFunc.SetText(mailStatu_L, CfgModel.Instance.GetErrMsg(11000027, YLanguage.Translate("已")));
                    mailStatu_L.color = ColorUtil.GetColorByString("FB723BFF");
					this.gameObject.name = "ddddddddddddddddd";
                    mBieZhen.SetActive(false);
                }
                else
                {
                    GalveDor.TextAddFunc.SetText(mailStatu_L, CfgModel.Instance.GetErrMsg(11000027, YLanguage.Translate("未")));
                    mailStatu_L.color = ColorUtil.GetColorByString("418A0EFF");
                    this.gameObject.name = "bbbbbbbbbbbb";   
                    mBieZhen.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 根据是否已读切换背景色
        /// </summary>
        public void MailSpriteStatu()
        {
            // A mail whose IsReceive is 2 shows the opened icon even when IsRead is not 1.
            if (seltMallInfo.IsRead == 1 || seltMallInfo.IsReceive == 2)
            {
                mailType_S.GetComponent<UISprite>().spriteName = "icon_mailopen";
            }
            else
            {
                mailType_S.GetComponent<UISprite>().spriteName = "icon_mail";
            }
        }
        public void IsChooseHigh()
        {
            // Turned off first so that a row which was chosen but no longer is loses its
            // highlight.
            choose_S.SetActive(false);
            if (isChoose)
            {
                choose_S.SetActive(true);
            }
        }

    }
}
