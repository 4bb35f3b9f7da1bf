/*
 * Drives the friend window with three tabs: friends, pending requests and the blacklist. Picking a
 * tab stores it in the static curType, moves the tab buttons and list, and sets the limit hint. It
 * then rebuilds one FriendItem row per entry of the matching FriendAndChatModel dictionary.
 * Clicking a friend row stores its id in the static curFriendId and opens an action menu whose
 * chat, give and delete buttons act on that id; showActionFinish hides the menu and clears the id.
 * A FriendRequest listener added in Start keeps the request tab's red dot and counts current until
 * OnBtnClose removes it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;
using SOLMEREN.Bag;
using Msg;

namespace SOLMEREN.Friend
{
    //----------------------------------------------
    // 好友置界面
    //----------------------------------------------
    public class FriendPanel : BasePanel
    {
        /// <summary>
        /// Static, so it outlives the window; OnBtnClose resets it to none, otherwise a new window
        /// opening on the same tab would hit the early return in OnClickMenu and build no rows.
        /// </summary>
        public static FriendType curType = FriendType.none;
        public GameObject btnClose;
        public GameObject btnFriend;
        public GameObject btnRequest;
        public GameObject btnBlack;
        public GameObject content;
        public GameObject itemFriend;
        public UILabel friendNum;
        public UILabel requestNum;
        public UILabel blackNum;
        public UILabel limitDesc;
        public GameObject action;
        public GameObject btnChat;
        public GameObject btnGive;
        public GameObject btnDel;

        /// <summary>
        /// Local Y positions for laying out the tabs and list, filled with defaults on the first
        /// tab click when null or empty.
        /// </summary>
        [HideInInspector]
        public List<int> arrMenuPos;
        /// <summary>
        /// Static id of the selected friend; zero means no selection, and both showActionFinish and
        /// OnBtnClose set it back to zero.
        /// </summary>
        [HideInInspector]
        public static int curFriendId;

        /// <summary>
        /// Rows built by refreshContent, keyed by user id, so the next refresh can destroy them
        /// all.
        /// </summary>
        private Dictionary<int, GameObject> dicFriendItem = new Dictionary<int, GameObject>();
        private GameObject curFriendItem;

        void Start()
        {
            UIEventListener.Get(btnClose).onClick = this.OnBtnClose;
            UIEventListener.Get(btnFriend).onClick = this.OnClickMenu;
            UIEventListener.Get(btnRequest).onClick = this.OnClickMenu;
            UIEventListener.Get(btnBlack).onClick = this.OnClickMenu;
            UIEventListener.Get(btnChat).onClick = this.OnBtnChat;
            UIEventListener.Get(btnGive).onClick = this.OnGiveAwayBtn;//赠送礼物按钮
            UIEventListener.Get(btnDel).onClick = this.OnDeleteFriendBtn;//删除好友按钮
            // Tapping the "zhezhao" child closes the action menu.
            UIEventListener.Get(transform.Find("zhezhao").gameObject).onClick = this.OnCloseAction;
            action.SetActive(false);

            // 好友申请
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.FriendRequest, NewFriendRequest);
        }

        private void OnBtnClose(GameObject btu)
        {
            // The listener is removed before the window closes, so later request events no longer
            // reach this panel.
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.FriendRequest, NewFriendRequest);
            FriendAndChatController.Instance.friendPanel = null;
            curType = FriendType.none;
            curFriendId = 0;
            UIManager.GetInstance.CloseWin(this, false);
        }

        private void OnCloseAction(GameObject go)
        {
            showActionFinish();
        }

        /// <summary>
        /// 初始显示好友主页面
        /// </summary>
        public void Show(FriendType type = FriendType.friend)
        {
            // Any type other than friend or request opens the blacklist tab, none included.
            this.OnClickMenu(type == FriendType.friend ? btnFriend : (type == FriendType.request ? btnRequest : btnBlack));
            // Called with null to set the request red dot and the counts at once, without waiting
            // for an event.
            NewFriendRequest(null);
        }

        private void OnClickMenu(GameObject go)
        {
            if (arrMenuPos == null || arrMenuPos.Count == 0)
            {
                arrMenuPos = new List<int>();
                arrMenuPos.Add(-30);
                arrMenuPos.Add(-105);
                arrMenuPos.Add(-177);
                arrMenuPos.Add(-515);
                arrMenuPos.Add(-590);
            }

            if (go == btnFriend)
            {
                // Clicking the tab already shown returns here, so the menu is not hidden and the
                // list is not rebuilt.
                if (curType == FriendType.friend)
                {
                    return;
                }
                curType = FriendType.friend;
                // The friends tab puts the request tab at -515, the blacklist tab at -590 and the
                // list at -30 - 240 = -270; the request tab gives -105, -590 and -345, and the
                // blacklist tab gives -105, -177 and -417.
                setMenu(true, false, false, arrMenuPos[3], arrMenuPos[4], arrMenuPos[0] - 240);
            }
            else if (go == btnRequest)
            {
                if (curType == FriendType.request)
                {
                    return;
                }
                curType = FriendType.request;
                setMenu(false, true, false, arrMenuPos[1], arrMenuPos[4], arrMenuPos[1] - 240);
            }
            else if (go == btnBlack)
            {
                if (curType == FriendType.black)
                {
                    return;
                }
                curType = FriendType.black;
                setMenu(false, false, true, arrMenuPos[1], arrMenuPos[2], arrMenuPos[2] - 240);
            }
        
            // Any tab change drops the selection and action menu before the rows are rebuilt.
            showActionFinish();
            refreshContent();
        }

        /// <summary>
        /// v1 to v3 turn each tab's arrowA on and arrowB off; y2 and y3 are the new local Y of the
        /// request and blacklist tabs, contentY that of the list.
        /// </summary>
        private void setMenu(bool v1, bool v2, bool v3, float y2 = 0, float y3 = 0, float contentY = 0)
        {
            btnFriend.transform.Find("arrowA").gameObject.SetActive(v1);
            btnFriend.transform.Find("arrowB").gameObject.SetActive(!v1);

            btnRequest.transform.Find("arrowA").gameObject.SetActive(v2);
            btnRequest.transform.Find("arrowB").gameObject.SetActive(!v2);

            btnBlack.transform.Find("arrowA").gameObject.SetActive(v3);
            btnBlack.transform.Find("arrowB").gameObject.SetActive(!v3);

            btnRequest.transform.localPosition = new Vector3(btnRequest.transform.localPosition.x, y2, btnRequest.transform.localPosition.z);
            btnBlack.transform.localPosition = new Vector3(btnBlack.transform.localPosition.x, y3, btnBlack.transform.localPosition.z);

            // The scroll view is reset to its start before the list is moved, so a new tab does
            // not open at the old scroll offset.
            content.GetComponent<UIScrollView>().SetDragAmount(0,0,false);
            content.transform.localPosition = new Vector3(content.transform.localPosition.x, contentY, content.transform.localPosition.z);
            int vip = UserInfoModel.Instance.GetUserInfo().Vip;
            // Reads curType, so OnClickMenu must set it before calling here.
            switch (curType)
            {
                case FriendType.friend:
                    // At or above VIP_MAX_LEVEL no hint is shown; below it, the second value from
                    // getLimitNext is compared with the current limit, the hint is cleared when
                    // they match, and otherwise both values fill the message parameters.
                    if (vip < FriendAndChatModel.Instance.VIP_MAX_LEVEL)
                    {
                        int curMax = FriendAndChatModel.Instance.getLimit(FriendType.friend, vip);
                        int[] postMax = FriendAndChatModel.Instance.getLimitNext(FriendType.friend, vip);
                        if (curMax == postMax[1])
                        {
                            limitDesc.text = string.Empty;
                        }
                        else
                        {
                            limitDesc.text = CfgModel.Instance.GetErrMsg(15000034, new string[] { postMax[0] + string.Empty, postMax[1] + string.Empty });
                        }
                    }
                    else
                    {
                        limitDesc.text = string.Empty;
                    }
                    break;
                case FriendType.request:
                    // The request tab always shows one fixed message with no parameters.
                    limitDesc.text = CfgModel.Instance.GetErrMsg(15000035);
                    break;
                case FriendType.black:
                    // Same rule as the friends case, using the blacklist limit and message.
                    if (vip < FriendAndChatModel.Instance.VIP_MAX_LEVEL)
                    {
                        int curMax = FriendAndChatModel.Instance.getLimit(FriendType.black, vip);
                        int[] postMax = FriendAndChatModel.Instance.getLimitNext(FriendType.black, vip);
                        if (curMax == postMax[1])
                        {
                            limitDesc.text = string.Empty;
                        }
                        else
                        {
                            limitDesc.text = CfgModel.Instance.GetErrMsg(15000036, new string[] { postMax[0] + string.Empty, postMax[1] + string.Empty });
                        }
                    }
                    else
                    {
                        limitDesc.text = string.Empty;
                    }
                    break;
                case FriendType.none:
                default:
                    break;
            }
        }

        /// <summary>
        /// 刷新切换栏
        /// </summary>
        public void refreshMenuPlayerCount()
        {
            // Each tab label gets its text followed by "(count/limit)" in a color tag; for example
            // 12 friends with a limit of 50 gives "(12/50)", with limits taken at the player's
            // current VIP level.
            int vip = UserInfoModel.Instance.GetUserInfo().Vip;
            int countFriend = FriendAndChatModel.Instance.dicFriend.Count;
            int countRequest = FriendAndChatModel.Instance.dicRequest.Count;
            int countBlack = FriendAndChatModel.Instance.dicBlack.Count;

            friendNum.text = CfgModel.Instance.GetErrMsg(15000052) + " [53BCFFFF](" + countFriend + "/" + FriendAndChatModel.Instance.getLimit(FriendType.friend, vip) + ")[-]";
            requestNum.text = CfgModel.Instance.GetErrMsg(15000053) + " [53BCFFFF](" + countRequest + "/" + FriendAndChatModel.Instance.getLimit(FriendType.request, vip) + ")[-]";
            blackNum.text = CfgModel.Instance.GetErrMsg(15000054) + " [53BCFFFF](" + countBlack + "/" + FriendAndChatModel.Instance.getLimit(FriendType.black, vip) + ")[-]";
        }

        /// <summary>
        /// 刷新content
        /// </summary>
        public void refreshContent()
        {
            refreshMenuPlayerCount();

            // The empty dictionary stays when curType is none, so all rows are removed and none
            // are built; other types use the model's own dictionary directly.
            Dictionary<int, FriendsCommon> dicShow = new Dictionary<int, FriendsCommon>();
            switch (curType)
            {
                case FriendType.friend:
                    dicShow = FriendAndChatModel.Instance.dicFriend;
                    break;
                case FriendType.request:
                    dicShow = FriendAndChatModel.Instance.dicRequest;
                    break;
                case FriendType.black:
                    dicShow = FriendAndChatModel.Instance.dicBlack;
                    break;
                case FriendType.none:
                default:
                    break;
            }

            //删除子对象
            foreach (var go in dicFriendItem.Values)
            {
                // Old rows are destroyed and the map cleared before new rows are made, so Add
                // below never meets a user id twice.
                UnityEngine.Object.Destroy(go);
            }
            dicFriendItem.Clear();

            //重新创建子对象
            foreach (var d in dicShow.Keys)
            {
                // Each row is a copy of the template itemFriend, placed under the same grid parent
                // with a reset transform.
                GameObject go = GameObject.Instantiate(itemFriend) as GameObject;
                go.transform.parent = itemFriend.transform.parent;
                go.transform.localPosition = new Vector3(0, 0, 0);
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.GetComponent<FriendItem>().ShowItem(dicShow[d], curType);
                // Online status 1 gives 8 and offline 0 gives 9, and VIP 3 gives 7, so an online
                // VIP 3 row is named "8_7"; compared as strings, online rows come first and, for
                // single-digit parts, higher VIP first.
                go.name = ((9 - dicShow[d].OnlineStatus) + "_" + (10 - dicShow[d].Vip));
                dicFriendItem.Add(d, go);
                go.SetActive(true);

                UIEventListener.Get(go).onClick = this.clickFriend;
            }

            //排序
            itemFriend.SetActive(false);
            // After the template is hidden, the grid is asked to lay the rows out again.
            itemFriend.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        private void clickFriend(GameObject go)
        {
            // A second click on the row already selected does nothing, so the action menu stays as
            // it is.
            int tempID = go.GetComponent<FriendItem>().friendItemData.UserID;
            // 重复通过相同选项出action
            if (curFriendId == tempID)
            {
                return;
            }
            curFriendId = tempID;

            // Deselects the row selected before, then marks this one.
            if (curFriendItem != null)
            {
                curFriendItem.GetComponent<FriendItem>().isSelect(false);
            }
            go.GetComponent<FriendItem>().isSelect(true);
            curFriendItem = go;

            showAction();
        }

        void showAction()
        {
            // The action menu opens only on the friends tab; on other tabs a click only changes
            // the selection.
            if (curType == FriendType.friend)
            {
                // The menu is lined up in world space with the clicked row. When SendItemReqStates
                // is set, the give button shows and the background is 300 high, otherwise 200. In
                // both cases the menu then moves 60 up in local space, since a negative offset is
                // subtracted.
                action.transform.position = new Vector3(action.transform.position.x, curFriendItem.transform.position.y,
                    action.transform.position.z);
                if (UserInfoModel.Instance.SendItemReqStates)
                {
                    btnGive.SetActive(true);
                    action.transform.Find("bg").GetComponent<UISprite>().height = 300;
                    action.transform.localPosition = action.transform.localPosition - new Vector3(0, -60, 0);
                }
                else
                {
                    btnGive.SetActive(false);
                    action.transform.Find("bg").GetComponent<UISprite>().height = 200;
                    action.transform.localPosition = action.transform.localPosition - new Vector3(0, -60, 0);
                }
                action.SetActive(true);
                // Lays the menu buttons out again after the give button is shown or hidden.
                action.GetComponentInChildren<UIGrid>().repositionNow = true;
            }
        }

        void showActionFinish()
        {
            action.SetActive(false);
            // Clearing the id lets the same row open the menu again on its next click.
            curFriendId = 0;

            if (curFriendItem != null)
            {
                curFriendItem.GetComponent<FriendItem>().isSelect(false);
            }
        }

        private void OnBtnChat(GameObject btu)
        {
            // Does nothing when the selected id is not in the friend list.
            if (FriendAndChatModel.Instance.dicFriend.ContainsKey(curFriendId))
            {
                FriendsCommon card = FriendAndChatModel.Instance.dicFriend[curFriendId];
                // Status 0 blocks chat and shows a toast instead.
                if (card.OnlineStatus == 0)
                {
                    MessageToast.Show(CfgModel.Instance.GetErrMsg(15000055), MessageToast.speed.normal, "FFFFFF");
                    return;
                }
                // The card was read before OnBtnClose resets curFriendId; the chat target is set,
                // this window closed, then the friend chat opened.
                FriendAndChatModel.Instance.changeChatFriend(card.UserID, true);
                this.OnBtnClose(null);
                FriendAndChatController.Instance.showChat(ChatType.friend);
            }
        }

        private void OnGiveAwayBtn(GameObject btu)
        {
            if (FriendAndChatModel.Instance.dicFriend.ContainsKey(curFriendId))
            {
                FriendsCommon card = FriendAndChatModel.Instance.dicFriend[curFriendId];
                // Opens the gift panel with the selected friend's id and nick, then hides the
                // menu.
                BagController.Instance.ShowSongPanel(card.UserID,card.Nick);
                this.showActionFinish();
            }
        }

        private void OnDeleteFriendBtn(GameObject btu)
        {
            // Confirms before deleting; only the third button has a callback, DeleteFriend, and it
            // is given null instead of the button.
            MessageBox.Show(CfgModel.Instance.GetErrMsg(10000022), CfgModel.Instance.GetErrMsg(15000056), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal,
                 CfgModel.Instance.GetErrMsg(10000222), null, btu,
                CfgModel.Instance.GetErrMsg(10000221), null, btu,
                CfgModel.Instance.GetErrMsg(10000220), DeleteFriend, null
            );
        }

        private void DeleteFriend(GameObject btu)
        {
            FriendsActionReq data = new FriendsActionReq();
            // The request takes curFriendId before showActionFinish sets it to zero, so this order
            // keeps the right target.
            data.TargetUserID = curFriendId;
            data.Type = (int)FriendActionType.removeFriend;
            FriendAndChatNet.Instance.Send_FriendsActionReq(data);
            this.showActionFinish();
        }

        public void NewFriendRequest(object obj)
        {
            // The red dot follows the model's static hasNewFriendRequest flag; obj is not used,
            // which lets Show call this with null.
            btnRequest.transform.Find("RedDot").gameObject.SetActive(FriendAndChatModel.hasNewFriendRequest);
            refreshMenuPlayerCount();
        }
    }
}
