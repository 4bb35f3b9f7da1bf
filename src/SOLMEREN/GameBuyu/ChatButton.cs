/*
 * Opens the room chat when the button is clicked, unless the newbie guide takes the click. It also
 * hides the player's cannon menu and turns off the red dot. When chat is turned off, or the
 * channel id is 1087, the button hides itself in Start.
 */
using SOLMEREN.Friend;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.Newbie;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class ChatButton : MonoBehaviour
    {
        private bool alertFriendChat;
        public int type = 1; //1,聊天按钮 2,聊天气泡按钮
        private Transform redDot;

        // Use this for initialization
        private void Start()
        {
            UIEventListener.Get(gameObject).onClick = OnOpenPanel;
            if (!FunctionMenu.isOpenChat() || ProductSetting.cpsId == 1087) //该渠道取消聊天室
            {
                gameObject.SetActive(false);
            }
        }

        private void OnOpenPanel(GameObject go)
        {
            // When the newbie guide reports a tip, the click is used up and chat does not open.
            if (NewbieGuide.newbieTips())
            {
                return;
            }
            FriendAndChatController.Instance.showChat(ChatType.room, null);
            Cannon.GetRolePao().HidePaoMenu();
            doAlertPrivateChat(false);
        }

        public void doAlertPrivateChat(bool alertFriendChat)
        {
            // The RedDot child is looked up lazily and cached. If it doesn't exist, the lookup is
            // tried again on each call and nothing is shown.
            if (redDot == null)
            {
                redDot = transform.Find("RedDot");
            }
            if (redDot != null)
            {
                redDot.gameObject.SetActive(alertFriendChat);
            }
        }
    }
}
