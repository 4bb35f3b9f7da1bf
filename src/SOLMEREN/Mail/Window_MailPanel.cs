/*
 * Mail window that lists the mails held in MailModel.mailListDic, shows the selected mail's
 * detail, and claims attachments or deletes mails. Show picks the current mail, ShowMailList
 * rebuilds the list items and asks the model for that mail's detail, and ShowSingleMailInfo
 * renders a MailDetailInfo, sending card mails (ContentType 1) to a separate JSON-driven card
 * view. Claim and delete requests go out through MailNet, and the Geted and CallBack methods
 * update the model, the list items and the button labels once replies come in. currentMailId,
 * clickMailId, singleStatu and MailModel.lastMailItemInfo are shared by all of these paths.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Mail;
using LitJson;
using Msg;
using System;
using System.Collections.Generic;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Mail
{
	public class Window_MailPanel : BasePanel
	{
		public GameObject closeBtn;

		public GameObject getAllBtn;

		public GameObject singleBtnSp;

		public GameObject leftC;

		public GameObject rightC;

		public GameObject emptyMail;

		public GameObject mailItem;

		public GameObject rewardItem;

		public GameObject rewardParentItem;

		public UILabel contentMailTitle;

		public UILabel contentMailText;

		public UILabel mTime;

		public UISprite MarkGuanF;

		/// <summary>
		/// Clones of mailItem; ShowMailList destroys and rebuilds all of them on every call.
		/// </summary>
		private List<GameObject> mailListItems = new List<GameObject>();

		/// <summary>
		/// Clones of rewardItem for the current mail, rebuilt each time a claimable mail is shown.
		/// </summary>
		private List<GameObject> rewardListItems = new List<GameObject>();

		private List<MailInfo> allHasRewardMail = new List<MailInfo>();

		/// <summary>
		/// Mail whose detail is on the right side; 0 when there is no mail.
		/// </summary>
		private int currentMailId;

		/// <summary>
		/// Last mail clicked; Show keeps it selected while it still exists, and bulk delete resets
		/// it to 0 so the first mail gets picked next.
		/// </summary>
		private int clickMailId;

		/// <summary>
		/// 1 means the single button claims the attachment, any other value means it deletes the
		/// mail.
		/// </summary>
		private int singleStatu;

		public GameObject CardMailView;

		public UILabel CardMailTitle;

		public GameObject OneCardView;

		public UILabel OneCardTitle;

		public MailCardItem OneCardItem;

		public UIWidget ItemWidget;

		public UILabel CardMailTime;

		public GameObject CardsPanel;

		public UIPanel CardsParent;

		public GameObject BtnCopyAll;

		public UILabel CardsTitle;

		/// <summary>
		/// Reused clones of OneCardItem for multi-card mails; it grows on demand and spare entries
		/// are only hidden.
		/// </summary>
		private List<MailCardItem> cardItemPool = new List<MailCardItem>();

		/// <summary>
		/// Comma-joined card values of the last multi-card mail, which the copy-all button copies.
		/// </summary>
		private string allCardsCodeStr = string.Empty;

		private void Start()
		{
			UIEventListener.Get(closeBtn).onClick = OnClose;
			UIEventListener.Get(Global.FindChild(singleBtnSp.transform, "BtnGetOne-1")).onClick = OnSingleBtnState;
			UIEventListener.Get(Global.FindChild(singleBtnSp.transform, "BtnGetOne-2")).onClick = OnSingleBtnState;
			UIEventListener.Get(getAllBtn).onClick = SendGetMailAllClick;
			UIEventListener.Get(BtnCopyAll).onClick = OnCopyAllCardsCode;
			// The reward template stays hidden; only its clones are shown.
			rewardItem.SetActive(value: false);
			// The bulk button label depends on whether any mail still has an unclaimed attachment:
			// config message 11000000 if none, the claim-all text otherwise.
			if (!Singleton<MailModel>.Instance.isHaveUnReceived())
			{
				getAllBtn.GetComponentInChildren<UILabel>().SetText(Singleton<CfgModel>.Instance.GetErrMsg(11000000));
			}
			else
			{
				getAllBtn.GetComponentInChildren<UILabel>().SetText("全部领取");
			}
		}

		public void Show()
		{
			// The values are copied to a list so that list[0] is the first mail in the
			// dictionary's enumeration order.
			List<MailInfo> list = new List<MailInfo>(Singleton<MailModel>.Instance.mailListDic.Values);
			if (list.Count > 0)
			{
				bool found = false;
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i].MailId == clickMailId)
					{
						found = true;
						currentMailId = clickMailId;
						Singleton<MailModel>.Instance.SetMailReaded(currentMailId);
						break;
					}
				}
				// The clicked mail is gone, e.g. deleted, so the first mail becomes current and is
				// marked read.
				if (!found)
				{
					currentMailId = list[0].MailId;
					Singleton<MailModel>.Instance.SetMailReaded(currentMailId);
				}
			}
			else
			{
				clickMailId = 0;
				currentMailId = 0;
			}
			ShowMailList();
		}

		public void ShowMailList()
		{
			// Old clones are destroyed before new ones are made, so the grid never holds stale
			// rows.
			for (int i = 0; i < mailListItems.Count; i++)
			{
				UnityEngine.Object.Destroy(mailListItems[i]);
			}
			mailListItems.Clear();
			leftC.SetActive(value: false);
			rightC.SetActive(value: false);
			CardMailView.SetActive(false);
			emptyMail.SetActive(value: false);
			mailItem.SetActive(value: false);
			bool isChoose = true;
			// The first clone gets the chosen highlight and becomes lastMailItemInfo, so a later
			// click can clear its highlight.
			foreach (MailInfo value in Singleton<MailModel>.Instance.mailListDic.Values)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(mailItem);
				gameObject.transform.SetParent(mailItem.transform.parent);
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = Vector3.zero;
				if (isChoose)
				{
					gameObject.GetComponent<Window_MailListItem>().isChoose = true;
					Singleton<MailModel>.Instance.lastMailItemInfo = gameObject;
					isChoose = false;
				}
				gameObject.GetComponent<Window_MailListItem>().SetMailInfoData(value);
				UIEventListener.Get(gameObject).onClick = MailItemInfo;
				gameObject.SetActive(value: true);
				mailListItems.Add(gameObject);
			}
			if (mailListItems.Count > 0)
			{
				mailListItems[0].name = "aaaaaaaaaaaaaa";
			}
			// The empty state needs both no clones and no remembered last item; the spine
			// animation gets the current top depth so it draws above the window.
			if (mailListItems.Count == 0 && Singleton<MailModel>.Instance.lastMailItemInfo == null)
			{
				emptyMail.SetActive(value: true);
				emptyMail.GetComponentInChildren<Spine.Unity.SkeletonAnimation>().GetComponent<MeshRenderer>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
			}
			else
			{
				leftC.SetActive(value: true);
				rightC.SetActive(value: true);
				CardMailView.SetActive(value: false);
				// This asks for the current mail's detail; rendering it is done by
				// ShowSingleMailInfo.
				Singleton<MailModel>.Instance.GetMailDetailInfoDic(currentMailId);
			}
			// Makes the NGUI grid lay out the new clones again.
			mailItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
		}

		public void ShowSingleMailInfo(MailDetailInfo mailDetailInfo)
		{
			MailInfo mailInfo = new MailInfo();
			// A detail whose mail is no longer listed is dropped and only the MarkGuanF badge is
			// hidden.
			if (Singleton<MailModel>.Instance.GetMailListDic(mailDetailInfo.MailId) != null)
			{
				mailInfo = Singleton<MailModel>.Instance.GetMailListDic(mailDetailInfo.MailId);
			}
			else
			{
				MarkGuanF.gameObject.SetActive(value: false);
				return;
			}
			if (mailDetailInfo.ContentType == 1)
			{
				ShowCardMailView(mailDetailInfo);
				return;
			}
			rightC.SetActive(value: true);
			CardMailView.SetActive(value: false);
			// The MarkGuanF badge is shown only for MailType 0.
			MarkGuanF.gameObject.SetActive(mailInfo.MailType == 0);
			contentMailTitle.SetText(mailDetailInfo.Title);
			contentMailText.text = "        " + mailDetailInfo.MailContent;
			rewardParentItem.SetActive(value: false);
			mTime.text = TimeUtil.Timestamp2Datetime(mailDetailInfo.SendTime).ToString("yyyy-M-d");
			// IsReceive 1 gives 1 (claim) and IsReceive 2 gives 0 (delete); for any other
			// IsReceive, an IsRead of 1 gives 0 and otherwise 1, so an unread mail with IsReceive
			// 0 shows the claim button.
			singleStatu = ((mailInfo.IsReceive == 1) ? 1 : ((mailInfo.IsReceive == 2) ? 0 : ((mailInfo.IsRead == 1) ? 0 : 1)));
			if (singleStatu == 1)
			{
				Global.FindChild(singleBtnSp.transform, "BtnGetOne-1").SetActive(value: true);
				Global.FindChild(singleBtnSp.transform, "BtnGetOne-2").SetActive(value: false);
				rewardParentItem.SetActive(value: true);
			}
			else
			{
				Global.FindChild(singleBtnSp.transform, "BtnGetOne-1").SetActive(value: false);
				Global.FindChild(singleBtnSp.transform, "BtnGetOne-2").SetActive(value: true);
				rewardParentItem.SetActive(value: false);
				// When deleting, the method returns before the rewards are rebuilt, so old reward
				// clones stay under the hidden parent.
				return;
			}
			for (int i = 0; i < rewardListItems.Count; i++)
			{
				UnityEngine.Object.Destroy(rewardListItems[i]);
			}
			rewardListItems.Clear();
			if (mailDetailInfo.AttachmentList.Count > 0)
			{
				int num = 0;
				foreach (MailAttachmentInfo attachment in mailDetailInfo.AttachmentList)
				{
					// The check runs before each clone, so at most four attachments (num 0 to 3)
					// are shown.
					if (num > 3)
					{
						break;
					}
					GameObject gameObject = UnityEngine.Object.Instantiate(rewardItem);
					gameObject.transform.SetParent(rewardItem.transform.parent);
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.localPosition = Vector3.zero;
					gameObject.SetActive(value: true);
					rewardListItems.Add(gameObject);
					SetRewardItemInfo(gameObject, attachment);
					num++;
				}
				rewardItem.SetActive(value: false);
				rewardItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			}
		}

		private void SetRewardItemInfo(GameObject item, MailAttachmentInfo reward)
		{
			// Attachments whose item id has no config entry leave the cloned cell as the template
			// set it.
			if (!Singleton<CfgModel>.Instance.GetCfgItem().ContainsKey(reward.ItemId))
			{
				return;
			}
			// For ItemType 17 the amount is divided by 24 and rounded up, e.g. 30 gives 1.25, then
			// 2, which is passed into config message 11000000; other types show the raw ItemNum.
			if (Singleton<CfgModel>.Instance.GetCfgItem(reward.ItemId).ItemType == 17)
			{
				double num = Math.Ceiling(reward.ItemNum / 24f);
				Global.FindChild<UILabel>(item.transform, "Num").SetText(Singleton<CfgModel>.Instance.GetErrMsg(11000000, num + string.Empty));
			}
			else
			{
				Global.FindChild<UILabel>(item.transform, "Num").SetText(string.Empty + reward.ItemNum);
			}
			Global.FindChild<UISprite>(item.transform, "Bg").spriteName = Singleton<CfgModel>.Instance.GetCfgItem(reward.ItemId).FrameLevel + string.Empty;
			UISprite uISprite = Global.FindChild<UISprite>(item.transform, "Icon");
			Cfg_Item cfgItem = Singleton<CfgModel>.Instance.GetCfgItem(reward.ItemId);
			uISprite.spriteName = cfgItem.PicID.ToString();
		}

		/// <summary>
		/// Handles a click on a list item: it moves the highlight from the previous item to this
		/// one, marks the mail read in both the model and the item's own MailInfo, refreshes the
		/// item's look and asks for its detail.
		/// </summary>
		public void MailItemInfo(GameObject button)
		{
			if ((bool)button)
			{
				SoundCommon.PlayButton();
			}
			MailInfo seltMallInfo = button.GetComponent<Window_MailListItem>().seltMallInfo;
			clickMailId = seltMallInfo.MailId;
			currentMailId = seltMallInfo.MailId;
			GameObject lastMailItemInfo = Singleton<MailModel>.Instance.lastMailItemInfo;
			if (lastMailItemInfo != null)
			{
				lastMailItemInfo.GetComponent<Window_MailListItem>().isChoose = false;
				lastMailItemInfo.GetComponent<Window_MailListItem>().IsChooseHigh();
			}
			Singleton<MailModel>.Instance.SetMailReaded(currentMailId);
			button.GetComponent<Window_MailListItem>().seltMallInfo.IsRead = 1;
			button.GetComponent<Window_MailListItem>().MailSpriteStatu();
			button.GetComponent<Window_MailListItem>().GetMailTextStatu();
			button.GetComponent<Window_MailListItem>().isChoose = true;
			button.GetComponent<Window_MailListItem>().IsChooseHigh();
			Singleton<MailModel>.Instance.GetMailDetailInfoDic(seltMallInfo.MailId);
			// Stored so the next click can unhighlight this item.
			Singleton<MailModel>.Instance.lastMailItemInfo = button;
			ClickMonitor.recordClick(ClickMonitorType.Email_lst_select);
		}

		private void SendGetMailAllClick(GameObject go)
		{
			if ((bool)go)
			{
				SoundCommon.PlayButton();
			}
			// MailId 0 addresses every mail: claim all if anything is still unclaimed, otherwise
			// delete all.
			if (Singleton<MailModel>.Instance.isHaveUnReceived())
			{
				GetMailAttachmentReq getMailAttachmentReq = new GetMailAttachmentReq();
				getMailAttachmentReq.MailId = 0;
				Singleton<MailNet>.Instance.Send_GetMailAttachmentReq(getMailAttachmentReq);
			}
			else
			{
				// After a bulk delete no clicked mail survives, so the next Show starts from the
				// first mail.
				clickMailId = 0;
				DelMailReq delMailReq = new DelMailReq();
				delMailReq.MailId = 0;
				Singleton<MailNet>.Instance.Send_DelMailReq(delMailReq, isDelAll: true);
			}
			ClickMonitor.recordClick(ClickMonitorType.Email_get_all);
		}

		private void OnSingleBtnState(GameObject go)
		{
			if ((bool)go)
			{
				SoundCommon.PlayButton();
			}
			// The list item's own singleBtnStatu overrides the value ShowSingleMailInfo derived;
			// if no item matches, that derived value is used.
			foreach (GameObject mailListItem in mailListItems)
			{
				if (mailListItem.GetComponent<Window_MailListItem>().seltMallInfo.MailId == currentMailId)
				{
					singleStatu = mailListItem.GetComponent<Window_MailListItem>().singleBtnStatu;
					break;
				}
			}
			if (singleStatu == 1)
			{
				GetMailAttachmentReq getMailAttachmentReq = new GetMailAttachmentReq();
				getMailAttachmentReq.MailId = currentMailId;
				Singleton<MailNet>.Instance.Send_GetMailAttachmentReq(getMailAttachmentReq);
				ClickMonitor.recordClick(ClickMonitorType.Email_get);
			}
			else
			{
				DelMailReq delMailReq = new DelMailReq();
				delMailReq.MailId = currentMailId;
				// The delete request is sent and the mail is then removed locally at once, without
				// waiting for a reply.
				Singleton<MailNet>.Instance.Send_DelMailReq(delMailReq, isDelAll: false);
				ClickMonitor.recordClick(ClickMonitorType.Email_del);
				Singleton<MailModel>.Instance.mailListDic.Remove(currentMailId);
				Singleton<MailModel>.Instance.RemoveMailDetailInfo(currentMailId);
				List<MailInfo> list = new List<MailInfo>(Singleton<MailModel>.Instance.mailListDic.Values);
				// The first remaining mail becomes current; with none left, lastMailItemInfo is
				// cleared so ShowMailList can show the empty state.
				if (list.Count > 0)
				{
					currentMailId = list[0].MailId;
					Singleton<MailModel>.Instance.SetMailReaded(currentMailId);
					Singleton<MailModel>.Instance.GetMailDetailInfoDic(currentMailId);
				}
				else
				{
					Singleton<MailModel>.Instance.lastMailItemInfo = null;
				}
				ShowMailList();
			}
		}

		/// <summary>
		/// Called with the reward text once all attachments are claimed: every item still at
		/// IsReceive 1 is marked received in the model, the list is rebuilt and a gift popup shows
		/// the text.
		/// </summary>
		public void GetedAllMail(string str)
		{
			for (int i = 0; i < mailListItems.Count; i++)
			{
				if (mailListItems[i].GetComponent<Window_MailListItem>().seltMallInfo.IsReceive == 1)
				{
					Singleton<MailModel>.Instance.SetMailuserReceived(mailListItems[i].GetComponent<Window_MailListItem>().seltMallInfo.MailId);
				}
			}
			getAllBtn.GetComponentInChildren<UILabel>().SetText(Singleton<CfgModel>.Instance.GetErrMsg(11000000));
			ShowMailList();
			OpenGift.Show(str, default(Vector3), OpenGift.TitleType.normol, string.Empty);
		}

		/// <summary>
		/// A delete reply only rebuilds the list from the model.
		/// </summary>
		public void CallBack_DelMailReq()
		{
			ShowMailList();
		}

		/// <summary>
		/// After one claim, the model and the matching list item are updated, then the detail is
		/// asked for again so the right side shows the new state.
		/// </summary>
		public void GetedSingleMail(int mailId, string str)
		{
			Singleton<MailModel>.Instance.SetMailuserReceived(mailId);
			if (!Singleton<MailModel>.Instance.isHaveUnReceived())
			{
				getAllBtn.GetComponentInChildren<UILabel>().SetText(Singleton<CfgModel>.Instance.GetErrMsg(11000000));
			}
			else
			{
				getAllBtn.GetComponentInChildren<UILabel>().SetText("全部领取");
			}
			foreach (GameObject mailListItem in mailListItems)
			{
				if (mailListItem.GetComponent<Window_MailListItem>().seltMallInfo.MailId == mailId)
				{
					mailListItem.GetComponent<Window_MailListItem>().singleBtnStatu = 0;
					// IsReceive 1 becomes 2, which ShowSingleMailInfo turns into singleStatu 0, so
					// the button switches to delete; a mail at IsReceive 0 is just marked read.
					if (mailListItem.GetComponent<Window_MailListItem>().seltMallInfo.IsReceive == 1)
					{
						mailListItem.GetComponent<Window_MailListItem>().seltMallInfo.IsReceive = 2;
					}
					else if (mailListItem.GetComponent<Window_MailListItem>().seltMallInfo.IsReceive == 0)
					{
						mailListItem.GetComponent<Window_MailListItem>().seltMallInfo.IsRead = 1;
					}
					mailListItem.GetComponent<Window_MailListItem>().GetMailTextStatu();
					break;
				}
			}
			Singleton<MailModel>.Instance.GetMailDetailInfoDic(mailId);
			OpenGift.Show(str, default(Vector3), OpenGift.TitleType.normol, string.Empty);
		}

		private void ShowCardMailView(MailDetailInfo mailInfo)
		{
			BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Mail_Card_Open);
			rightC.SetActive(value: false);
			CardMailView.SetActive(value: true);
			CardMailTitle.SetText(mailInfo.Title);
			CardMailTime.text = TimeUtil.Timestamp2Datetime(mailInfo.SendTime).ToString("yyyy-M-d");
			// MailContent holds a JSON array of objects with name and value fields; anything else
			// leaves the card view with only its title and time.
			JsonData jsonData = JsonMapper.ToObject(mailInfo.MailContent);
			if (!jsonData.IsArray)
			{
				return;
			}
			if (jsonData.Count == 1)
			{
				JsonData cardData = jsonData[0];
				// A single card uses the fixed OneCardItem and shows its name field in the title
				// as the total.
				OneCardTitle.text = "京东E卡x1，总价值" + cardData["name"] + "元";
				OneCardItem.UpView(this, cardData["name"].ToString(), cardData["value"].ToString());
				OneCardView.SetActive(value: true);
				CardsPanel.SetActive(value: false);
			}
			else if (jsonData.Count > 1)
			{
				int num = 0;
				for (int i = 0; i < jsonData.Count; i++)
				{
					// The pool grows by one clone whenever the index reaches its size, so each
					// slot is created once and reused.
					if (i == cardItemPool.Count)
					{
						MailCardItem mailCardItem = UnityEngine.Object.Instantiate(OneCardItem);
						mailCardItem.transform.SetParent(CardsParent.transform);
						mailCardItem.transform.localScale = Vector3.one;
						mailCardItem.transform.localEulerAngles = Vector3.zero;
						cardItemPool.Add(mailCardItem);
					}
					JsonData cardData = jsonData[i];
					// Cards are stacked 90 units apart starting at y 30: index 0 at 30, 1 at -60,
					// 2 at -150.
					cardItemPool[i].transform.localPosition = new Vector3(0f, 30 - i * 90, 0f);
					cardItemPool[i].UpView(this, cardData["name"].ToString(), cardData["value"].ToString());
					// Index 0 restarts the string, so codes from an earlier mail do not carry
					// over.
					if (i > 0)
					{
						allCardsCodeStr = allCardsCodeStr + "," + cardData["value"];
					}
					else
					{
						allCardsCodeStr = cardData["value"].ToString();
					}
					cardItemPool[i].gameObject.SetActive(value: true);
					// The total adds each name as an integer, e.g. 100 and 50 give 150; a name
					// that is not an integer makes int.Parse throw.
					num += int.Parse(cardData["name"].ToString());
				}
				CardsTitle.text = "京东E卡x" + jsonData.Count + "，总价值" + num + "元";
				// Pooled cards past this mail's count are hidden, not destroyed.
				for (int j = jsonData.Count; j < cardItemPool.Count; j++)
				{
					cardItemPool[j].gameObject.SetActive(value: false);
				}
				OneCardView.SetActive(value: false);
				CardsPanel.SetActive(value: true);
			}
		}

		private void OnCopyAllCardsCode(GameObject obj)
		{
			OnCopyMailString(allCardsCodeStr);
		}

		/// <summary>
		/// Public so card items can copy a single code; it writes the text to the system clipboard
		/// through GUIUtility.systemCopyBuffer.
		/// </summary>
		public void OnCopyMailString(string copyStr)
		{
			BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Mail_Card_Copy);
			MessageToast.Show("已复制到粘贴板");
			UnityEngine.GUIUtility.systemCopyBuffer = copyStr;
		}

		public override void OnExit()
		{
			Singleton<MailController>.Instance.CancelMailPanel();
		}

		private void OnClose(GameObject btu)
		{
			if ((bool)btu)
			{
				SoundCommon.PlayClose();
			}
			// After the window closes, the model's Tisp runs and a fresh mail list is requested.
			UIManager.GetInstance.CloseWin(this);
			Singleton<MailModel>.Instance.Tisp();
			Singleton<MailNet>.Instance.Send_GetMailListReq();
			ClickMonitor.recordClick(ClickMonitorType.Email_close);
		}

		private void OnDestroy()
		{
			SceneManager.UIUnusedAssets();
		}
	}
}
