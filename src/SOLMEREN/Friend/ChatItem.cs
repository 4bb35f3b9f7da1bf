/*
 * Renders one chat row from a protobuf message. SetChatItemData copies the sender and text out of
 * whichever of four known message types it receives, swaps in the local user's own profile when
 * the sender is that user, then calls ShowMsg to fill either the self layout or the friend layout.
 * ShowMsg sizes the bubble from the hidden msgTest label, then checkFace may replace the text with
 * an emoticon sprite, so those two steps must run in that order. The add and shield buttons, wired
 * in Start, send a friends-action request for this row's sender through FriendAndChatNet.
 */
using UnityEngine;
using Google.Protobuf;
using SOLMEREN.UserInfo;
using SOLMEREN.Common.View;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN.Friend{
	public class ChatItem : MonoBehaviour {
		//好友信息
		[HideInInspector]
		private int fromId;
		[HideInInspector]
		private int toId;
		[HideInInspector]
		private int headId;
		[HideInInspector]
		private int vip;
		[HideInInspector]
		private int titleId;
		[HideInInspector]
		private int onLine;
		[HideInInspector]
		private string nick = string.Empty;
		[HideInInspector]
		private string msg = string.Empty;
		[HideInInspector]
		private string createTime = string.Empty;
		
		//好友消息项
		public GameObject friendChatItem;
		public UISprite friendHeadImg;
		public UISprite friendVip;
		public UILabel friendNickLabel;
		public UILabel friendMsgLabel;
		public UISprite friendMsgBg;

        public UISprite friendFace;
		
		//自己的消息项
		public GameObject mySelfChatItem;
		public UISprite mySelfHeadImg;
		public UISprite mySelfVip;
		public UILabel mySelfNickLabel;
		public UILabel mySelfMsgLabel;
		public UISprite meSelfMsgBg;

        public UISprite meSelfFace;

		//功能按钮
		public GameObject btnAddFriend;
		public GameObject btnBlackFriend;

		public UILabel msgTest;

		/// <summary>
		/// Set by SetChatItemData; ShowMsg reads it to hide the action buttons on friend and
		/// service rows and to add a timestamp on service rows.
		/// </summary>
		private ChatType chatType;
		[HideInInspector]
		private readonly int msgMaxWidth = 540;
		/// <summary>
		/// One request object is shared by both button handlers; each send overwrites Type and
		/// TargetUserID before passing it on.
		/// </summary>
		private Msg.FriendsActionReq fa = new Msg.FriendsActionReq();

		void Start(){
			UIEventListener.Get(btnAddFriend).onClick = OnAddFriendBtn;
			UIEventListener.Get(btnBlackFriend).onClick = OnShieldFriendBtn;
		}

		/// <summary>
		/// The type tests run in order and only the first match is used; a message of any other
		/// type keeps the previous field values and is still re-rendered.
		/// </summary>
		public void SetChatItemData(IMessage data){
			if(data is Msg.ReportGroupMsg){
				Msg.ReportGroupMsg temp = (Msg.ReportGroupMsg)data;
				fromId = temp.StartUserID;
				headId = temp.StartAvatarId;
				vip = temp.StartVipLevel;
				nick = temp.StartNick;
				msg = temp.ChatMsg;
				chatType = ChatType.global;
			}else if (data is Msg.CustomerServiceChat){
				Msg.CustomerServiceChat temp = (Msg.CustomerServiceChat)data;
				// Service rows use ReceiveID as the sender, a fixed avatar 1 and vip 0, and a
				// configured display name instead of a user's nick.
				fromId = (int)temp.ReceiveID;
                headId = 1;
                vip = 0;
                nick =  Singleton<CfgModel>.Instance.GetErrMsg(15000010);
                createTime = temp.CreateTime;
				msg = temp.ChatMsg;
				chatType = ChatType.service;
			}else if(data is Msg.ReportRoomMsg){
				Msg.ReportRoomMsg temp = (Msg.ReportRoomMsg)data;
				fromId = temp.StartUserID;
				headId = temp.StartAvatarId;
				vip = temp.StartVipLevel;
				nick = temp.StartNick;
				msg = temp.ChatMsg;
				chatType = ChatType.room;
			}else if(data is Msg.ChatPersonalRep){
				Msg.ChatPersonalRep temp = (Msg.ChatPersonalRep)data;
				fromId = temp.StartUserID;
				// For a private message from someone else, the profile comes from the friend
				// cache, so the sender is expected to be a key in dicFriend; own messages skip
				// this lookup and are filled in below.
				if(fromId != UserInfoModel.Instance.Id){
					Msg.FriendsCommon friend = FriendAndChatModel.Instance.dicFriend[fromId];
					headId = friend.AvatarId;
					vip = friend.Vip;
					nick = friend.Nick;
				}
				createTime = temp.CreateTime;
				msg = temp.ChatMsg;
				chatType = ChatType.friend;
			}else{
				//系统消息
			}

			// Own messages always show the local profile, overriding whatever the message carried;
			// titleId is set only here.
			if(fromId == UserInfoModel.Instance.Id){
				headId = UserInfoModel.Instance.GetUserInfo().AvatarId;
				titleId = UserInfoModel.Instance.GetUserInfo().TitleId;
				vip = UserInfoModel.Instance.GetUserInfo().Vip;
				nick = UserInfoModel.Instance.GetUserInfo().Nick;
			}

			ShowMsg();
		}

		/// <summary>
		/// 显示信息
		/// </summary>
		private void ShowMsg(){
			// msgTest holds the raw text so that autoMsgWidth can read its width and height as the
			// natural size of the message.
			msgTest.gameObject.SetActive(false);
			msgTest.text = msg;
			if(fromId == UserInfoModel.Instance.Id){
				mySelfChatItem.SetActive(true);
				friendChatItem.SetActive(false);
				
				mySelfHeadImg.spriteName = headId.ToString();
				mySelfVip.spriteName = "vip" + vip;
				mySelfNickLabel.text = nick;
				mySelfMsgLabel.text = msg;
				autoMsgWidth(meSelfMsgBg, true);
                // Runs after autoMsgWidth because an emoticon message overwrites the bubble width
                // with 72.
                checkFace(meSelfFace, mySelfMsgLabel, meSelfMsgBg, msg);
            }else{
				mySelfChatItem.SetActive(false);
				friendChatItem.SetActive(true);
				
				friendHeadImg.spriteName = headId.ToString();
				friendVip.spriteName = "vip" + vip;
				friendNickLabel.text = nick;
				friendMsgLabel.text = msg;
				autoMsgWidth(friendMsgBg);
                checkFace(friendFace, friendMsgLabel, friendMsgBg, msg);
                // The buttons are placed from the nick width before the service branch appends a
                // timestamp to that same label.
                autoAddBtnPostion();
				btnAddFriend.SetActive(true);
				btnBlackFriend.SetActive(true);
				if(chatType == ChatType.service){
					// createTime must be a numeric timestamp string, because long.Parse throws
					// otherwise; it is shown as year-month-day hour:minute without zero padding.
					// The vip icon is hidden and the nick moves to x 54.
					friendNickLabel.text = friendNickLabel.text + " " + TimeUtil.Timestamp2Datetime(long.Parse(createTime)).ToString("yyyy-M-d H:m");
					btnAddFriend.SetActive(false);
					btnBlackFriend.SetActive(false);
					friendVip.gameObject.SetActive(false);
					friendNickLabel.transform.localPosition = new Vector3(54, friendNickLabel.transform.localPosition.y, friendNickLabel.transform.localPosition.z);
				}
				if(chatType == ChatType.friend){
					btnAddFriend.SetActive(false);
					btnBlackFriend.SetActive(false);
				}
			}
		}

		/// <summary>
		/// 自动修改气泡背景
		/// </summary>
		/// <param name="msgBg"></param>
		/// <param name="isMe"></param>
		private void autoMsgWidth(UISprite msgBg, bool isMe = false){
			// Example: text 300 wide gives a bubble 340 wide and 20 taller than the text; on own
			// rows the label also shifts right by 540 minus 300, that is 240, so shorter messages
			// move further right. Text 540 or wider gets the fixed 580 by 85 bubble.
			if((msgTest.width < msgMaxWidth)){
				msgBg.width = msgTest.width + 40;
				msgBg.height = msgTest.height + 20;
				if(isMe){
					float x = mySelfMsgLabel.transform.localPosition.x + msgMaxWidth - msgTest.width;
					mySelfMsgLabel.transform.localPosition = new Vector3(x,mySelfMsgLabel.transform.localPosition.y,mySelfMsgLabel.transform.localPosition.z);
				}
			}else{
				msgBg.width = 580;
				msgBg.height = 85;
			}
		}

		/// <summary>
		/// 自动修改按钮的位置
		/// </summary>
		private void autoAddBtnPostion(){
			// The add button sits 45 past the right end of the nick label, and the shield button
			// sits 75 further right.
			float x = friendNickLabel.transform.localPosition.x + friendNickLabel.width + 45f;
			btnAddFriend.transform.localPosition = new Vector3(x,btnAddFriend.transform.localPosition.y,btnAddFriend.transform.localPosition.z);
			btnBlackFriend.transform.localPosition = new Vector3(x + 75,btnBlackFriend.transform.localPosition.y,btnBlackFriend.transform.localPosition.z);
		}

        /// <summary>
        /// 检查是否显示表情 如果不是则直接显示聊天内容，反之去掉背景
        /// </summary>
        private void checkFace(UISprite spFace, UILabel lblMsg, UISprite spBg, string Msg)
        {
            // For an emoticon code, the bubble shrinks to 72 wide and the sprite replaces the
            // label; otherwise the sprite is hidden and the label is shown.
            if (Singleton<FriendAndChatController>.Instance.isHaveFace(Msg))
            {
                spBg.width = 72;
                spFace.spriteName = Singleton<FriendAndChatController>.Instance.getFaceSpriteName(Msg);
                spFace.gameObject.SetActive(true);
                lblMsg.gameObject.SetActive(false);
            }
            else
            {
                spFace.gameObject.SetActive(false);
                lblMsg.gameObject.SetActive(true);
            }
        }

		/// <summary>
		/// 添加好友
		/// </summary>
		/// <param name="go"></param>
		private void OnAddFriendBtn(GameObject go){
			// A sender who is already a friend only gets a toast, and no request is sent.
			if (Singleton<FriendAndChatModel>.Instance.dicFriend.ContainsKey(this.fromId))
			{
				MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(11000020), MessageToast.speed.normal, "FFFFFF");
				return;
			}
			// Type 1 is the value this handler sends for the add action, aimed at the row's
			// sender.
			fa.Type = 1;
			fa.TargetUserID = this.fromId;
			FriendAndChatNet.Instance.Send_FriendsActionReq(fa);
		}

		
		/// <summary>
		/// 屏蔽好友
		/// </summary>
		/// <param name="go"></param>
		private void OnShieldFriendBtn(GameObject go){
			// Shielding a current friend first asks for confirmation, with SendShieldFriend passed
			// as the confirm callback along with the clicked object; a non-friend is shielded at
			// once.
			if (Singleton<FriendAndChatModel>.Instance.dicFriend.ContainsKey(this.fromId))
			{
				MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(11000022), Singleton<CfgModel>.Instance.GetErrMsg(15000038, this.nick), string.Empty, MessageBox.ButtonType.Back_Confirm, MessageBox.TitleType.Normal, MessageBox.Skin.Normal, -1, null, null, null, Singleton<CfgModel>.Instance.GetErrMsg(10000220), SendShieldFriend, go, Singleton<CfgModel>.Instance.GetErrMsg(10000221), null, null);
			}else
			{
				SendShieldFriend(go);
			}
		}
		private void SendShieldFriend(GameObject go){
			// Type 5 is the value sent for the shield action; both paths of OnShieldFriendBtn end
			// here.
			fa.Type = 5;
			fa.TargetUserID = this.fromId;
			FriendAndChatNet.Instance.Send_FriendsActionReq(fa);
		}

	}
}
