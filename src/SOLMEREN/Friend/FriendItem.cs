/*
 * Renders one row of the friend panel's list for a player record and sends that row's friend
 * actions to the server. ShowItem stores the record and its user id, picks the sprites and online
 * text, then shows the controls that fit the list type. Friends get a red dot, requests get accept
 * and refuse buttons, and the blacklist gets a remove button. The handlers wired in Start each
 * send a FriendsActionReq aimed at the id stored by the last ShowItem call, so ShowItem must run
 * before any button is used.
 */
using System;
using UnityEngine;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Common.View;

namespace SOLMEREN.Friend
{
    //----------------------------------------------
    // 好友列表item
    //----------------------------------------------
    public class FriendItem : MonoBehaviour
    {
        public UILabel txtNick;
        public UISprite imgHead;
        public UISprite imgTitle;
        public UISprite imgVip;
        public GameObject btnAgree;
        public GameObject btnRefuse;
        public GameObject btnDelBlack;
        public UILabel txtOnLine;
        public GameObject redDot;
        public GameObject bgOff;
        public GameObject selectBg;

        /// <summary>
        /// User id of the shown player, copied by ShowItem and used as the target of every request
        /// this row sends.
        /// </summary>
        private int curFriendId;
        /// <summary>
        /// Starts as an empty record so the panel can read UserID from a row even before ShowItem
        /// fills it in.
        /// </summary>
        [HideInInspector]
        public FriendsCommon friendItemData = new FriendsCommon();

        void Start()
        {
            UIEventListener.Get(btnAgree).onClick = this.OnBtnAgree;
            UIEventListener.Get(btnRefuse).onClick = this.OnBtnRefuse;
            UIEventListener.Get(btnDelBlack).onClick = this.OnBtnDelBlack;
        }

        public void ShowItem(FriendsCommon data, FriendType friendType)
        {
            friendItemData = data;
            curFriendId = friendItemData.UserID;
            txtNick.text = friendItemData.Nick;
            // Sprite names are built from record fields: for example AvatarId 5 selects sprite
            // "5", TitleId 2 selects "userTitle_2" and Vip 3 selects "vip3".
            imgHead.spriteName = friendItemData.AvatarId.ToString();
            imgTitle.spriteName = "userTitle_" + friendItemData.TitleId;
            imgVip.spriteName = "vip" + friendItemData.Vip;

            // Only status 1 counts as online; any other value shows the offline text and turns on
            // the offline background.
            if (data.OnlineStatus == 1)
            {
                txtOnLine.text = CfgModel.Instance.GetErrMsg(15000050); //"在线";
                bgOff.SetActive(false);
            }
            else
            {
                txtOnLine.text = CfgModel.Instance.GetErrMsg(15000051); //"离线";
                bgOff.SetActive(true);
            }
            // The online label is turned on here for every type, and the request and blacklist
            // cases below hide it again.
            txtOnLine.gameObject.SetActive(true);

            // Each case sets all three buttons, so a row reused for another type does not keep old
            // buttons; none and unknown types leave the buttons as they were.
            switch (friendType)
            {
                case FriendType.friend:
                    btnAgree.SetActive(false);
                    btnRefuse.SetActive(false);
                    btnDelBlack.SetActive(false);
                    imgTitle.gameObject.SetActive(true);
                    // The red dot shows when the chat model reports this user id as not read.
                    showRed(!FriendAndChatModel.Instance.isReadByFriendId(data.UserID));
                    break;
                case FriendType.request:
                    btnAgree.SetActive(true);
                    btnRefuse.SetActive(true);
                    btnDelBlack.SetActive(false);
                    imgTitle.gameObject.SetActive(false);
                    txtOnLine.gameObject.SetActive(false);
                    bgOff.SetActive(false);
                    break;
                case FriendType.black:
                    btnAgree.SetActive(false);
                    btnRefuse.SetActive(false);
                    btnDelBlack.SetActive(true);
                    imgTitle.gameObject.SetActive(false);
                    txtOnLine.gameObject.SetActive(false);
                    bgOff.SetActive(false);
                    break;
                case FriendType.none:
                default:
                    break;
            }
        }

        public void isSelect(bool v)
        {
            selectBg.SetActive(v);
        }

        /// <summary>
        /// Inverse of the flag: the offline background shows only when v is false.
        /// </summary>
        public void setOnLine(bool v)
        {
            bgOff.SetActive(!v);
        }

        public void showRed(bool show)
        {
            redDot.SetActive(show);
        }

        //----------------------------------------
        // 事件区
        //----------------------------------------
        // 确认添加好友
        private void OnBtnAgree(GameObject btu)
        {
            // Sends only the accept request; the row and the lists are not changed here.
            FriendsActionReq data = new FriendsActionReq();
            data.Type = (int)FriendActionType.passFriends;
            data.TargetUserID = curFriendId;
            FriendAndChatNet.Instance.Send_FriendsActionReq(data);
        }

        // 拒绝好友
        private void OnBtnRefuse(GameObject btu)
        {
            FriendsActionReq data = new FriendsActionReq();
            data.Type = (int)FriendActionType.refusedAdd;
            data.TargetUserID = curFriendId;
            FriendAndChatNet.Instance.Send_FriendsActionReq(data);
        }

        // 删除黑名单
        private void OnBtnDelBlack(GameObject btu)
        {
            // Removing from the blacklist asks for confirmation first; only the confirm button has
            // a callback, ConfirmRemove, which sends the request, while the close and back buttons
            // have none.
            MessageBox.Show(CfgModel.Instance.GetErrMsg(11000022), CfgModel.Instance.GetErrMsg(11000024), string.Empty,
                MessageBox.ButtonType.Back_Confirm, MessageBox.TitleType.Normal, MessageBox.Skin.Normal, -1,
    "关闭", null, null,
    "返回", null, null,
    "确定", ConfirmRemove, btu
    );
        }

        private void ConfirmRemove(GameObject btu)
        {
            FriendsActionReq data = new FriendsActionReq();
            data.Type = (int)FriendActionType.deleteBlackList;
            data.TargetUserID = curFriendId;
            FriendAndChatNet.Instance.Send_FriendsActionReq(data);
        }
    }
}
