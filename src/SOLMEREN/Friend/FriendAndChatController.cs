/*
 * Receives server replies and pushed reports for friends, chat and notices. It writes the data
 * into the shared FriendAndChatModel singleton and refreshes whichever panel is open when that
 * panel's current tab shows the data. Most handlers follow one pattern: Tag == 1 means success, so
 * the payload is stored or further list requests are sent through FriendAndChatNet; any other Tag
 * shows a toast whose text CfgModel builds from the reply's MsgID. The friendPanel and chatPanel
 * fields hold the open panels and are null-checked before every refresh. buYuChatTip raises the
 * in-game chat alert only while chatPanel is unset.
 */
namespace SOLMEREN.Friend
{
    using SOLMEREN.Common;
    using Common.View;
    using SOLMEREN.Lib;
    using Msg;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// One shared instance; FriendAndChatModel reads chatPanel through it to decide whether an
    /// incoming private message counts as read.
    /// </summary>
    public class FriendAndChatController : Singleton<FriendAndChatController>
    {
        /// <summary>
        /// Assigned by showFriend; stays null until then, and list handlers skip the refresh while
        /// it is null.
        /// </summary>
        public FriendPanel friendPanel;
        /// <summary>
        /// Created lazily by showChat and reused afterwards; while it is set, buYuChatTip shows no
        /// in-game alert.
        /// </summary>
        public ChatPanel chatPanel;

        public FriendAndChatController()
        {
        }

        /// <summary>
        /// Handles a customer-service message pushed to this client. On success it stores a
        /// CustomerServiceChat whose ReceiveID is the sender's data.UserID, and the model drops the
        /// oldest entry once 50 are held.
        /// </summary>
        public void BackBrowserSendMessageToClientRep(BrowserSendMessageToClientRep data)
        {
            if (data.Tag == 1)
            {
                CustomerServiceChat chat1 = new CustomerServiceChat();
                chat1.ChatMsg = data.ChatMsg;
                chat1.CreateTime = data.CreateTime;
                chat1.ReceiveID = data.UserID;
                CustomerServiceChat temp = chat1;
                Singleton<FriendAndChatModel>.Instance.AddWithServiceChatLst(temp);
                // Called before the refresh check; it returns at once when a chat panel exists, so
                // the alert only appears while no chat panel is set.
                this.buYuChatTip();
                if (chatPanel != null)
                {
                    // Refresh only when the service tab is current, because the other tabs do not
                    // show this list.
                    if (ChatPanel.curType == ChatType.service)
                    {
                        this.chatPanel.refreshContent();
                    }
                }
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// Type selects the follow-up, and some types match more than one branch. Type 2
        /// re-requests the friend list. Type 3 or 4 re-requests both the friend and the apply lists
        /// and shows a toast. Type 1 re-requests only the apply list, Type 5 removes the friend
        /// locally along with their chat, and Type 6 re-requests the blacklist.
        /// </summary>
        public void BackFriendsAnswerReport(FriendsAnswerReport data)
        {
            if (data.Tag == 1)
            {
                if (((data.Type == 2) || (data.Type == 3)) || ((data.Type == 4) || (data.Type == 7)))
                {
                    Singleton<FriendAndChatNet>.Instance.Send_FriendsListReq();
                    if (data.Type == 7)
                    {
                        // For Type 7 the entry is overwritten at once and FriendOnLine is posted
                        // with the user id. The friend-list reply requested just above later
                        // clears dicFriend and rebuilds it.
                        Singleton<FriendAndChatModel>.Instance.dicFriend[data.ActionUserId] = data.Friend;
                        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.FriendOnLine, data.ActionUserId);
                    }
                }
                if ((data.Type == 1) || ((data.Type == 3) || (data.Type == 4)))
                {
                    if ((data.Type == 3) || (data.Type == 4))
                    {
                        MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
                    }
                    Singleton<FriendAndChatNet>.Instance.Send_ApplyFriendsListReq();
                }
                if (data.Type == 5)
                {
                    Singleton<FriendAndChatModel>.Instance.DelFriendById(data.ActionUserId);
                }
                if (data.Type == 6)
                {
                    Singleton<FriendAndChatNet>.Instance.Send_BlackFriendsListReq();
                }
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID), MessageToast.speed.normal, "FFFFFF");
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// A Type 0 notice is limited to scenes: it is shown only when SceneIds is empty or
        /// contains the current game type number as text. For example, game type 3 gives "3", which
        /// matches SceneIds "1,3". The match is a plain substring search, so "13" also matches 3.
        /// Any other Type is always shown.
        /// </summary>
        public void BackReportGameNotice(ReportGameNotice data)
        {
            bool isActive = false;
            if (data.Type == 0)
            {
                string str = ((int) Game.GetOne().GetGameType()).ToString();
                if ((data.SceneIds == string.Empty) || (data.SceneIds.IndexOf(str) >= 0))
                {
                    isActive = true;
                }
            }
            else
            {
                isActive = true;
            }
            if (isActive)
            {
                Window_Notice.AddNotice(data);
            }
        }

        /// <summary>
        /// The model stores only Type 0 messages from senders who are not blocked. The blacklist
        /// check is repeated here, so a blocked sender never causes a refresh.
        /// </summary>
        public void BackReportGroupMsg(ReportGroupMsg data)
        {
            Singleton<FriendAndChatModel>.Instance.AddItemToChattingLst(data);
            if (this.chatPanel != null)
            {
                if ((ChatPanel.curType == ChatType.global) && !Singleton<FriendAndChatModel>.Instance.dicBlack.ContainsKey(data.StartUserID))
                {
                    this.chatPanel.refreshContent();
                }
            }
        }

        /// <summary>
        /// The model stores only Type 1 messages, but the bubble is shown for any sender who is not
        /// blocked, whatever the Type.
        /// </summary>
        public void BackReportRoomMsg(ReportRoomMsg data)
        {
            Singleton<FriendAndChatModel>.Instance.AddItemToRoomChattingLst(data);
            if (!Singleton<FriendAndChatModel>.Instance.dicBlack.ContainsKey(data.StartUserID))
            {
                ChatRoomPanel.Show(data.StartUserID, data.ChatMsg);
            }
            if (this.chatPanel != null)
            {
                if ((ChatPanel.curType == ChatType.room) && !Singleton<FriendAndChatModel>.Instance.dicBlack.ContainsKey(data.StartUserID))
                {
                    this.chatPanel.refreshContent();
                }
            }
        }

        /// <summary>
        /// After 0.5 s, asks whether to add the player unless they are already a friend.
        /// GetFriendById returns an empty object when the id is unknown, and UserID == 0 is taken
        /// as not found. userId rides on the confirm button as data and is read back by
        /// confirmAddFriend.
        /// </summary>
        public void BagSongAddFriend(int userId, string nickName)
        {
            DelayedTask.Instance.AddDelayedTask(delegate {
                if (Singleton<FriendAndChatModel>.Instance.GetFriendById(userId).UserID == 0)
                {
                    MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(11000022), Singleton<CfgModel>.Instance.GetErrMsg(15000045, new string[] { nickName }), string.Empty, MessageBox.ButtonType.Back_Confirm, MessageBox.TitleType.Normal, MessageBox.Skin.Normal, -1, null, null, null, Singleton<CfgModel>.Instance.GetErrMsg(15000046), new UIEventListener.VoidDelegate(this.confirmAddFriend), userId, Singleton<CfgModel>.Instance.GetErrMsg(15000047), null, null);
                }
            }, 0.5f);
        }

        /// <summary>
        /// Returns early when there is no role, or when a chat panel is set, since that panel shows
        /// the messages itself.
        /// </summary>
        public void buYuChatTip()
        {
            if (SOLMEREN.GameBuyu.Model.User.Role == null)
            {
                return;
            }
            if (this.chatPanel != null)
            {
                return;
            }
            SOLMEREN.GameBuyu.Cannon rolePao = SOLMEREN.GameBuyu.Cannon.GetRolePao();
            if (rolePao != null)
            {
                ChatRoomTipPanel.AddNotice();
                // Looks up the ChatButton on the child named "Chat" of the cannon's menu panel and
                // turns on its private-chat alert.
                SOLMEREN.GameBuyu.ChatButton component = rolePao.panelPaoMenu.transform.Find("Chat").GetComponent<SOLMEREN.GameBuyu.ChatButton>();
                if (component != null)
                {
                    component.doAlertPrivateChat(true);
                }
            }
        }

        /// <summary>
        /// The model files the message under the other party and sets that conversation's read flag
        /// before the alert is raised.
        /// </summary>
        public void CallBack_ChatPersonal(ChatPersonalRep data)
        {
            if (data.Tag == 1)
            {
                Singleton<FriendAndChatModel>.Instance.SortPrivateFriendsLst(data);
                this.buYuChatTip();
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// Re-requests all three lists after a successful action so the friend, request and black
        /// views agree. A toast is shown for either outcome.
        /// </summary>
        public void CallBack_FriendsAction(FriendsActionRep data)
        {
            if (data.Tag == 1)
            {
                Singleton<FriendAndChatNet>.Instance.Send_FriendsListReq();
                Singleton<FriendAndChatNet>.Instance.Send_ApplyFriendsListReq();
                Singleton<FriendAndChatNet>.Instance.Send_BlackFriendsListReq();
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// Before storing, a TitleId of 0 is replaced with 0x11; the two other list handlers do the
        /// same. The list handed to the model carries the substituted value.
        /// </summary>
        public void CallBackApplyFriendList(ApplyFriendsListRep data)
        {
            if (data.Tag == 1)
            {
                List<FriendsCommon> configList = new List<FriendsCommon>();
                using (IEnumerator<FriendsCommon> enumerator = data.ApplyFriendsList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        FriendsCommon current = enumerator.Current;
                        if (current.TitleId == 0)
                        {
                            current.TitleId = 0x11;
                        }
                        configList.Add(current);
                    }
                }
                // The model replaces the whole request dictionary and updates the friend red dot
                // from its count.
                Singleton<FriendAndChatModel>.Instance.SetFriendsRequestDic(configList);
                if ((this.friendPanel != null) && (FriendPanel.curType == FriendType.request))
                {
                    this.friendPanel.refreshContent();
                }
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID), MessageToast.speed.normal, "FFFFFF");
            }
        }

        public void CallBackBlackFriendList(BlackFriendsListRep data)
        {
            if (data.Tag == 1)
            {
                List<FriendsCommon> configList = new List<FriendsCommon>();
                using (IEnumerator<FriendsCommon> enumerator = data.BlackFriendsList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        FriendsCommon current = enumerator.Current;
                        if (current.TitleId == 0)
                        {
                            current.TitleId = 0x11;
                        }
                        configList.Add(current);
                    }
                }
                // Replacing the blacklist also removes the private chat history of each blocked
                // user.
                Singleton<FriendAndChatModel>.Instance.SetFriendBlacklistDic(configList);
                if ((this.friendPanel != null) && (FriendPanel.curType == FriendType.black))
                {
                    this.friendPanel.refreshContent();
                }
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// On success, user info and extra info are requested again after the toast.
        /// </summary>
        public void CallBackChatScene(ChatSceneRep data)
        {
            if (data.Tag == 1)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.SendMoreInfo();
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        public void CallBackFriendList(FriendsListRep data)
        {
            if (data.Tag == 1)
            {
                List<FriendsCommon> configList = new List<FriendsCommon>();
                using (IEnumerator<FriendsCommon> enumerator = data.FirendList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        FriendsCommon current = enumerator.Current;
                        if (current.TitleId == 0)
                        {
                            current.TitleId = 0x11;
                        }
                        configList.Add(current);
                    }
                }
                // The model sorts friends by Vip descending, puts online ones first, and rebuilds
                // dicFriend in that order.
                Singleton<FriendAndChatModel>.Instance.SetFriendsDicByStatus(configList);
                if ((this.friendPanel != null) && (FriendPanel.curType == FriendType.friend))
                {
                    this.friendPanel.refreshContent();
                }
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// Reply to the local player's own service message. Unlike the pushed message, ReceiveID is
        /// the local player's id, and the panel refreshes whatever tab is current.
        /// </summary>
        public void CallBackServiceChatRep(CustomerServiceChatRep data)
        {
            if (data.Tag == 1)
            {
                Debug.Log("客服消息返回");
                CustomerServiceChat chat1 = new CustomerServiceChat();
                chat1.ChatMsg = data.ChatMsg;
                chat1.CreateTime = data.CreateTime;
                chat1.ReceiveID = Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id;
                CustomerServiceChat temp = chat1;
                Singleton<FriendAndChatModel>.Instance.AddWithServiceChatLst(temp);
                if (this.chatPanel != null)
                {
                    this.chatPanel.refreshContent();
                }
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// Entries are added one at a time. Each add trims the list to 50 and posts two events, so
        /// a long history keeps only its last 50 entries.
        /// </summary>
        public void CallBackCustomerServiceChatListRep(CustomerServiceChatListRep data)
        {
            if (data.Tag == 1)
            {
                using (IEnumerator<CustomerServiceChat> enumerator = data.List.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        CustomerServiceChat current = enumerator.Current;
                        Singleton<FriendAndChatModel>.Instance.AddWithServiceChatLst(current);
                    }
                }
                if (this.chatPanel != null)
                {
                    if (ChatPanel.curType == ChatType.service)
                    {
                        this.chatPanel.refreshContent();
                    }
                }
                this.buYuChatTip();
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgID, data.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// Sends a friend request; Type 1 is the add action, the same one confirmAddFriend sends.
        /// </summary>
        public void addFriendFromOther(string nickName, int userId)
        {
            FriendsActionReq req = new FriendsActionReq();
            req.Type = 1;
            req.TargetUserID = userId;
            Singleton<FriendAndChatNet>.Instance.Send_FriendsActionReq(req);
        }

        public void closeAddFriend()
        {
            FriendAddPanel.mustClose();
        }

        /// <summary>
        /// Confirm-button callback from the BagSongAddFriend dialog. It reads back the user id
        /// stored on the button's GameObject; the cast expects a boxed int.
        /// </summary>
        private void confirmAddFriend(GameObject go)
        {
            FriendsActionReq req = new FriendsActionReq();
            req.Type = 1;
            req.TargetUserID = (int) GameObjectData.Get(go).Data;
            Singleton<FriendAndChatNet>.Instance.Send_FriendsActionReq(req);
        }

        /// <summary>
        /// Turns a face token into a sprite name: "{face12}" becomes "emoji12". Every "}" in the
        /// string is removed, so the input is expected to be the token alone.
        /// </summary>
        public string getFaceSpriteName(string chatMsg)
        {
            return chatMsg.Replace("{face", "emoji").Replace("}", string.Empty);
        }

        /// <summary>
        /// True when a "{face" token appears anywhere in the message.
        /// </summary>
        public bool isHaveFace(string chatMsg)
        {
            return (chatMsg.IndexOf("{face") >= 0);
        }

        public void showChat(ChatType chatType = ChatType.global, GameObject trans = null)
        {
            // The panel is pushed once. Its BodyAnim start position is taken from trans, or is
            // zero when trans is null, and the BodyAnim object is then deactivated. Later calls
            // only switch the tab.
            if (this.chatPanel == null)
            {
                this.chatPanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ChatPanel, true, true) as ChatPanel;
                this.chatPanel.GetComponentInChildren<BodyAnim>().StartPos = !trans ? Vector3.zero : this.chatPanel.GetComponentInChildren<BodyAnim>().GetLocalPosition(trans);
                this.chatPanel.GetComponentInChildren<BodyAnim>().gameObject.SetActive(false);
            }
            this.chatPanel.Show(chatType);
        }

        /// <summary>
        /// Requests a fresh friend list and pushes the panel on every call. The friend tab is shown
        /// 0.1 s later; the list reply refreshes the panel only once that tab is current.
        /// </summary>
        public void showFriend(GameObject trans = null)
        {
            Singleton<FriendAndChatNet>.Instance.Send_FriendsListReq();
            this.friendPanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.FriendPanel, true, true) as FriendPanel;
            DelayedTask.Instance.AddDelayedTask(delegate {
                this.friendPanel.Show(FriendType.friend);
            }, 0.1f);
        }
    }
}
