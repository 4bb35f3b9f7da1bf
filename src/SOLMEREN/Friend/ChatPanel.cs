/*
 * Drives the chat window, which has tabs for customer service, the in-game room, and private chat
 * with one friend, plus a global mode. The static curType picks the channel. OnClickMenu sets it,
 * updates the tab highlights and send-cost display through setMenu, and then refreshContent
 * rebuilds the message list from FriendAndChatModel. The friend list is rebuilt by
 * refreshFriendContent and kept in dicFriendItem by user ID. MessageCenter events for service
 * messages, private messages and friends coming online update red dots, entries or online flags.
 * Start subscribes to those events, and OnDestroy unsubscribes and resets curType.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;
using DG.Tweening;
using Google.Protobuf;
using Msg;
using UnityEngine;

namespace SOLMEREN.Friend
{
    public class ChatPanel : BasePanel
    {
        public GameObject btnClose;

        public GameObject btnService;

        public GameObject btnRoom;

        public GameObject itemClone;

        public GameObject inputMsg;

        public UILabel needNum_L;

        public GameObject btnSubmit;

        public GameObject btnOpenFriend;

        public GameObject svFriend;

        public GameObject btnFace;

        public GameObject faces;

        public GameObject ChatScrollViewObj;

        public GameObject ChatInputObj;

        public GameObject KeFuObj;

        public GameObject PhoneKeFuObj;

        public UILabel PhoneNumLabel;

        public GameObject itemFriendClone;

        /// <summary>
        /// The friend entry currently highlighted; while private chat is open its user ID matches
        /// FriendAndChatModel.Instance.curChatId.
        /// </summary>
        private GameObject curItemFriend;

        /// <summary>
        /// Friend entries keyed by user ID, so incoming private messages and online changes reach
        /// their entry without a search.
        /// </summary>
        private Dictionary<int, GameObject> dicFriendItem = new Dictionary<int, GameObject>();

        /// <summary>
        /// Message items now on screen; refreshContent destroys all of them before building the new
        /// set.
        /// </summary>
        private List<GameObject> itemList = new List<GameObject>();

        /// <summary>
        /// Static, so the chosen channel is visible to other code; OnDestroy puts it back to none.
        /// </summary>
        [HideInInspector]
        public static ChatType curType = ChatType.none;


        private void Start()
        {
            UIEventListener.Get(btnClose).onClick = OnClose;
            UIEventListener.Get(btnService).onClick = OnClickMenu;
            UIEventListener.Get(btnRoom).onClick = OnClickMenu;
            UIEventListener.Get(btnSubmit).onClick = OnSubmit;
            UIEventListener.Get(btnFace).onClick = OnFace;
            faces.transform.parent.gameObject.SetActive(false);
            UIEventListener.Get(btnOpenFriend.transform.Find("Icon").gameObject).onClick = OnBtnOpenFriend;
            UIEventListener.Get(KeFuObj).onClick = goKeFuPanel;
            UIEventListener.Get(PhoneKeFuObj).onClick = copyPhoneNum;

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ChatService, NewServiceChat);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ChatPrivate, NewPrivateChat);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.FriendOnLine, NewFriendOnLine);

            // The layout depends on two flags: being in a game, which shows the room tab, and the
            // world chat switch. Each step shrinks the friend scroll view by 115 units (575, 460,
            // 345) and moves it down by 55 (-325, -380, -435). The grid offset shifts with it.
            bool WorldChatState = SwitchStatusModel.Instance.GetSwitchStatu(SwitchType.WorldChatStates);
            bool isInRoom = ManagerRoot.Instance.whereAmI == WhereAmI.Gaming;
 
            if (isInRoom && WorldChatState)
            {
                btnRoom.SetActive(true);
                svFriend.GetComponent<UIPanel>().SetRect(0, 0, 400, 345);
                svFriend.transform.localPosition = new Vector3(svFriend.transform.localPosition.x, -435, svFriend.transform.localPosition.z);
                svFriend.transform.Find("Grid").localPosition = new Vector3(svFriend.transform.Find("Grid").localPosition.x, 98, svFriend.transform.Find("Grid").localPosition.z);
            }
            else if (isInRoom && !WorldChatState || !isInRoom && WorldChatState)
            {
                btnRoom.SetActive(isInRoom);
                svFriend.GetComponent<UIPanel>().SetRect(0, 0, 400, 460);
                svFriend.transform.localPosition = new Vector3(svFriend.transform.localPosition.x, -380, svFriend.transform.localPosition.z);
                svFriend.transform.Find("Grid").localPosition = new Vector3(svFriend.transform.Find("Grid").localPosition.x, 158, svFriend.transform.Find("Grid").localPosition.z);

            }
            else
            {
                btnRoom.SetActive(false);
                svFriend.GetComponent<UIPanel>().SetRect(0, 0, 400, 575);
                svFriend.transform.localPosition = new Vector3(svFriend.transform.localPosition.x, -325, svFriend.transform.localPosition.z);
                svFriend.transform.Find("Grid").localPosition = new Vector3(svFriend.transform.Find("Grid").localPosition.x, 215, svFriend.transform.Find("Grid").localPosition.z);

            }
            // The button that opens the friend list is offered only outside a game.
            if (isInRoom)
            {
                btnOpenFriend.SetActive(false);
            }
            else
            {
                btnOpenFriend.SetActive(true);
            }
            
            // Face buttons are found by zero-padded names face_01 to face_12; a name with no child
            // is skipped, so the prefab may hold fewer faces.
            Transform faceItem;
            int faceCount = 12;
            for (int i = 1; i <= faceCount; i++)
            {
                faceItem = faces.transform.Find("face_" + (i < 10 ? "0" + i : i + string.Empty));
                if (faceItem != null)
                {
                    UIEventListener.Get(faceItem.gameObject).onClick = OnSelectFace;
                }
            }
        }

        /// <summary>
        /// The service view hides the normal message list and input and shows the two contact
        /// buttons instead; showing it also fills the phone label from the model.
        /// </summary>
        private void showNewKefuView(bool show)
        {
            ChatScrollViewObj.SetActive(!show);
            ChatInputObj.SetActive(!show);
            KeFuObj.SetActive(show);
            PhoneKeFuObj.SetActive(show);
            if (show)
            {
                PhoneNumLabel.text = FriendAndChatModel.KeFuPhone;
            }
        }

        // 显示客服聊天界面
        private void goKeFuPanel(GameObject obj)
        {
            // Falls back to a built-in default when the model holds none, and stores it so later
            // clicks reuse it.
            if (FriendAndChatModel.NewKeFuUrl == null)
            {
                FriendAndChatModel.NewKeFuUrl =
                    "https://YOUR_DOMAIN.qiyukf.com/client?k=YOUR_APP_KEY&wp=1&gid=YOUR_GROUP_ID&robotShuntSwitch=0";
            }
            Application.OpenURL(FriendAndChatModel.NewKeFuUrl);
        }

        // 复制客服电话到粘贴板
        private void copyPhoneNum(GameObject obj)
        {
            // TextEditor serves only as a clipboard helper: selecting all and calling Copy puts
            // the phone text on the system clipboard.
            TextEditor te = new TextEditor();
            te.text = FriendAndChatModel.KeFuPhone;
            te.SelectAll();
            te.Copy();
            MessageToast.Show("已复制客服电话到粘贴板", MessageToast.speed.normal, "FFFFFF");
        }

        private void OnDestroy()
        {
            // Clearing the controller's reference and curType marks the panel as gone, and
            // removing the listeners stops MessageCenter from calling into a destroyed object.
            Singleton<FriendAndChatController>.Instance.chatPanel = null;
            curType = ChatType.none;
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.ChatService, NewServiceChat);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.ChatPrivate, NewPrivateChat);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.FriendOnLine, NewFriendOnLine);
        }

        private void OnClose(GameObject button)
        {
            UIManager.GetInstance.CloseWin(this, false);
        }


        private void OnBtnOpenFriend(GameObject go)
        {
            Singleton<FriendAndChatController>.Instance.showFriend(btnOpenFriend);
        }

        private void OnEnable()
        {
        }

        /// <summary>
        /// Service or room opens that tab. Otherwise the previously selected friend is reopened, if
        /// there is one. The friend list is rebuilt first, so curItemFriend refers to a live entry.
        /// </summary>
        public void Show(ChatType chatType = ChatType.@global)
        {
            GameObject btnTarget = chatType == ChatType.service ? btnService : (chatType == ChatType.room ? btnRoom : null);
            refreshFriendContent();
            if (btnTarget != null)
            {
                OnClickMenu(btnTarget);
            }
            else if (curItemFriend != null)
            {
                // Zeroing curChatId gets past clickFriend's repeated-click guard, so the same
                // friend's conversation is reloaded.
                FriendAndChatModel.Instance.curChatId = 0;
                clickFriend(curItemFriend);
            }

            // A null argument simply refreshes the service red dot from the model flag.
            NewServiceChat(null);
            
        }

        /// <summary>
        /// A null go, which is what clickFriend passes, or any other object falls into the friend
        /// branch. The service and room branches return early when already on that tab. The friend
        /// branch always runs, so switching between friends refreshes the list.
        /// </summary>
        private void OnClickMenu(GameObject go)
        {
            if (go == btnService)
            {
                if (curType == ChatType.service) return;
                curType = ChatType.service;
                setMenu(false, true, false );
                if (FriendAndChatModel.hasNewServiceChat) {
                    FriendAndChatModel.Instance.AddWithServiceChatLst(null);
                }
                FriendAndChatNet.Instance.Send_UpdateCustomerServiveChatReq();
                showNewKefuView(true);
            }
            else if (go == btnRoom)
            {
                if (curType == ChatType.room) return;
                curType = ChatType.room;
                setMenu(false, false, true);
                showNewKefuView(false);
            }
            else
            {
                curType = ChatType.friend;
                setMenu(false, false, false);
                showNewKefuView(false);
            }

            refreshContent();
        }

        /// <summary>
        /// v2 and v3 light the service and room tab highlights. curType must already be set,
        /// because both the cost display and the partner reset below read it.
        /// </summary>
        private void setMenu(bool v1, bool v2, bool v3)
        {
            btnService.transform.Find("Current").gameObject.SetActive(v2);
            btnRoom.transform.Find("Current").gameObject.SetActive(v3);

            var cfgVip = Singleton<CfgModel>.Instance.GetCfgVip(Singleton<UserInfoModel>.Instance.UserInfo.Vip);
            int costNum = cfgVip.WorldChatFee;
            // The cost icon shows only in global mode when the VIP level's WorldChatFee is above
            // 0. The label then moves to x = -25 to make room; otherwise it returns to 0.
            if (curType == ChatType.global && costNum > 0) {
                needNum_L.text = costNum + string.Empty;
                btnSubmit.transform.Find("CostItem").gameObject.SetActive(true);
                btnSubmit.transform.Find("Label").localPosition = new Vector3(-25, btnSubmit.transform.Find("Label").localPosition.y, btnSubmit.transform.Find("Label").localPosition.z);
            } else {
                btnSubmit.transform.Find("CostItem").gameObject.SetActive(false);
                btnSubmit.transform.Find("Label").localPosition = new Vector3(0, btnSubmit.transform.Find("Label").localPosition.y, btnSubmit.transform.Find("Label").localPosition.z);
            }

            // Non-friend channels have no chat partner, so curChatId is zeroed and the highlight
            // removed. curItemFriend itself is kept, which lets Show reselect it later.
            if (curType == ChatType.global || curType == ChatType.service || curType == ChatType.room)
            {
                FriendAndChatModel.Instance.curChatId = 0;
                if (curItemFriend != null)
                {
                    curItemFriend.GetComponent<FriendItem>().isSelect(false);
                }
            }
        }

        public void refreshContent()
        {
            // Copies the chosen channel's messages into one list so a single loop can build items.
            // Friend mode reads the conversation stored under curChatId in dicFriendChat. The none
            // type leaves the list empty.
            List<IMessage> curDataLst = new List<IMessage>();
            switch (curType)
            {
                case ChatType.global:
                    foreach (var item in FriendAndChatModel.Instance.lstGlobalChat)
                    {
                        curDataLst.Add(item);
                    }
                    break;
                case ChatType.room:
                    foreach (var item in FriendAndChatModel.Instance.lstRoomChat)
                    {
                        curDataLst.Add(item);
                    }
                    break;
                case ChatType.service:
                    foreach (var item in FriendAndChatModel.Instance.lstServiceChat)
                    {
                        curDataLst.Add(item);
                    }
                    break;
                case ChatType.friend:
                    foreach (var item in FriendAndChatModel.Instance.dicFriendChat[FriendAndChatModel.Instance.curChatId])
                    {
                        curDataLst.Add(item);
                    }
                    break;
                default:
                    break;
            }


            // Every refresh destroys the old items, so the list is rebuilt in full rather than
            // appended to.
            for (int i = 0; i < itemList.Count; i++)
            {
                Destroy(itemList[i]);
            }
            itemList.Clear();


            for (int i = 0; i < curDataLst.Count; i++)
            {
                var go = Instantiate(itemClone);
                go.transform.parent = itemClone.transform.parent;
                // Clones start off-screen at (4000, 2000) until the grid reposition below lays
                // them out.
                go.transform.localPosition = new Vector3(4000, 2000, 0);
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                itemList.Add(go);
                go.SetActive(true);
                go.GetComponent<ChatItem>().SetChatItemData(curDataLst[i]);
            }
            // The template stays hidden; only its clones are shown.
            itemClone.SetActive(false);
            itemClone.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        public void OnFace(GameObject button)
        {
            // Toggles the face picker's parent container, the same object Start hides.
            bool isActiveNow = faces.transform.parent.gameObject.activeInHierarchy;
            faces.transform.parent.gameObject.SetActive(!isActiveNow);
        }

        public void OnSelectFace(GameObject button)
        {
            faces.transform.parent.gameObject.SetActive(false);
            // The button name is wrapped in braces, so face_03 is sent as {face_03} through the
            // current channel like any other message.
            string face = button.name;
            sendMsg("{" + face + "}");
        }

        public void OnSubmit(GameObject button)
        {
            string msg = inputMsg.GetComponent<UIInput>().value;
            // Line breaks are removed before the emptiness check, so text made only of spaces or
            // newlines is rejected with a toast.
            msg = msg.Replace("\n", string.Empty);
            if (msg.Trim().Length == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000048), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            sendMsg(msg);
        }

        /// <summary>
        /// Picks the request by channel: service, friend, or scene chat. Friend chat needs a chosen
        /// partner, so curChatId must be non-zero. The input box is cleared only after a request
        /// goes out; every early return keeps the typed text.
        /// </summary>
        public void sendMsg(string msgContent)
        {
            if (curType == ChatType.service)
            {
                CustomerServiceChatReq req = new CustomerServiceChatReq();
                req.ChatMsg = msgContent;
                FriendAndChatNet.Instance.Send_CustomerServiceChatReq(req);
            }
            else if (curType == ChatType.friend)
            {
                if (FriendAndChatModel.Instance.curChatId == 0)
                {
                    MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000049), MessageToast.speed.normal, "FFFFFF");
                    return;
                }
                ChatPersonalReq req = new ChatPersonalReq();
                req.UserID = FriendAndChatModel.Instance.curChatId;
                req.ChatMsg = msgContent;
                FriendAndChatNet.Instance.Send_ChatPersonalReq(req);
            }
            else
            {
                if (curType == ChatType.global)
                {
                    // Global chat needs Money2 to reach the VIP level's WorldChatFee. For example,
                    // 40 against a fee of 50 is refused.
                    if (UserInfoModel.Instance.UserInfo.Money2 < Singleton<CfgModel>.Instance.GetCfgVip(UserInfoModel.Instance.UserInfo.Vip).WorldChatFee)
                    {
                        //金币不足
                        MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(11000021), MessageToast.speed.normal, "FFFFFF");
                        return;
                    }
                }
                ChatSceneReq req = new ChatSceneReq();
                req.ChatMsg = msgContent;
                // Scene chat covers both remaining channels: Type 0 for global and 1 for room.
                req.Type = (curType == ChatType.global ? 0 : 1);
                FriendAndChatNet.Instance.Send_ChatSceneReq(req);
                if (curType == ChatType.global)
                {
                    ClickMonitor.recordClick(ClickMonitorType.chat_global_send);
                }
            }
            inputMsg.GetComponent<UIInput>().value = string.Empty;
        }

        /// <summary>
        /// Rebuilds every friend entry in lstFriendChatID order; IDs with no record in dicFriend
        /// return null from addFriend and are skipped. The entry matching curChatId becomes
        /// curItemFriend and is highlighted.
        /// </summary>
        public void refreshFriendContent()
        {
            foreach (var key in dicFriendItem.Keys)
            {
                Destroy(dicFriendItem[key]);
            }
            dicFriendItem.Clear();
            //生成所有好友
            foreach (var friendId in FriendAndChatModel.Instance.lstFriendChatID)
            {
                var friendItem = addFriend(friendId);
                if (friendId == FriendAndChatModel.Instance.curChatId && friendItem != null)
                {
                    curItemFriend = friendItem;
                    curItemFriend.GetComponent<FriendItem>().isSelect(true);
                }
            }
            itemFriendClone.SetActive(false);
            itemFriendClone.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        private GameObject addFriend(int friendId)
        {
            if (!FriendAndChatModel.Instance.dicFriend.ContainsKey(friendId)) return null;
            var friendItem = Instantiate(itemFriendClone);
            friendItem.transform.parent = itemFriendClone.transform.parent;
            friendItem.transform.localPosition = new Vector3(0, 0, 0);
            friendItem.transform.localScale = Vector3.one;
            friendItem.transform.localEulerAngles = Vector3.zero;
            var cmmData = FriendAndChatModel.Instance.dicFriend[friendId];
            friendItem.GetComponent<FriendItem>().ShowItem(cmmData, FriendType.friend);

            // The name is built from inverted values, so higher online status and VIP give smaller
            // digits. For example, status 1 and VIP 3 give "8_7".
            friendItem.name = (9 - cmmData.OnlineStatus) + "_" + (10 - cmmData.Vip);
            dicFriendItem.Add(friendId, friendItem);
            friendItem.SetActive(true);
            UIEventListener.Get(friendItem).onClick = clickFriend;
            return friendItem;
        }

        /// <summary>
        /// A message from a friend with no entry yet adds one and repositions the grid. In either
        /// case the entry gets a red dot, unless the friend has no record and addFriend returned
        /// null.
        /// </summary>
        private void updateFriend(int friendId)
        {
            GameObject friendItem;
            if (!dicFriendItem.ContainsKey(friendId))
            {
                friendItem = addFriend(friendId);
                itemFriendClone.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            }
            else
            {
                friendItem = dicFriendItem[friendId];
            }
            if (friendItem != null)
            {
                friendItem.GetComponent<FriendItem>().showRed(true);
            }
        }
        /// <summary>
        /// Moves the highlight to the clicked friend, clears its red dot and tells the model about
        /// the new partner. Then OnClickMenu(null) switches to friend mode and redraws the
        /// messages.
        /// </summary>
        private void clickFriend(GameObject go)
        {
            int curFriendId = go.GetComponent<FriendItem>().friendItemData.UserID;
            //重复单击，不做操作
            if (FriendAndChatModel.Instance.curChatId == curFriendId) return;
            FriendAndChatModel.Instance.curChatId = curFriendId;
            if (curItemFriend != null)
            {
                curItemFriend.GetComponent<FriendItem>().isSelect(false);
            }
            curItemFriend = go;
            curItemFriend.GetComponent<FriendItem>().isSelect(true);
            curItemFriend.GetComponent<FriendItem>().showRed(false);

            FriendAndChatModel.Instance.changeChatFriend(FriendAndChatModel.Instance.curChatId, true);
            OnClickMenu(null);
        }

        public void NewServiceChat(object obj)
        {
            btnService.transform.Find("RedDot").gameObject.SetActive(FriendAndChatModel.hasNewServiceChat);
        }

        public void NewPrivateChat(object _data)
        {
            // The payload is the sender's user ID as a boxed int. A message from the open
            // conversation redraws the list; any other only marks the sender's entry.
            int userId = (int)_data;
            //正在聊天对象
            if (userId == FriendAndChatModel.Instance.curChatId)
            {
                refreshContent();
                return;
            }
            else
            {
                updateFriend(userId);
            }
        }

        public void NewFriendOnLine(object obj)
        {
            // Only friends that have an entry are updated, and an OnlineStatus of 1 counts as
            // online.
            int userId = (int)obj;
            if (dicFriendItem.ContainsKey(userId))
            {
                var data = FriendAndChatModel.Instance.dicFriend[userId];
                dicFriendItem[userId].GetComponent<FriendItem>().setOnLine(data.OnlineStatus == 1);
            }
        }

    }
}
