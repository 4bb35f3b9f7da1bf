/*
 * Keeps at most one invite window: Show pushes the panel only when none is held, and closing
 * clears the static instance first, so the next Show opens a fresh one.
 */
using Msg;
using SOLMEREN.Common.View;
using UnityEngine;

namespace SOLMEREN.Guild
{
    /// <summary>Invite a player into the guild by nick (GuildInviteReq); GuildNet closes it on success.</summary>
    public class GuildInvitedPlayerPanel : BasePanel
    {
        public GameObject BtnClose;
        public UIInput nick;
        public GameObject BtnSubmit;
        private static GuildInvitedPlayerPanel instance = null;

        void Start()
        {
            // The NGUI click delegate takes a GameObject, so it binds to the private Close
            // overload.
            UIEventListener.Get(BtnClose).onClick = Close;
            UIEventListener.Get(BtnSubmit).onClick = OnBtnSubmit;
        }

        public static void Show()
        {
            if (instance == null)
            {
                // The "as" cast gives null for any other type, leaving instance unset so a later
                // Show tries again.
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildInvitedPlayer, true, true) as GuildInvitedPlayerPanel;
            }
        }

        public static GuildInvitedPlayerPanel GetOne()
        { return instance; }

        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }

        private void Close(GameObject go)
        {
            instance = null;
            UIManager.GetInstance.CloseWin(this, false);
        }

        private void OnBtnSubmit(GameObject go)
        {
            // An empty nick sends no request and shows a toast instead.
            if (nick.value.Length > 0)
            {
                GuildNet.Instance.Send_CMD_GUILD_INVITE_REQ(new GuildInviteReq { Nick = nick.value });
            }
            else
            {
                MessageToast.Show("请输入正确的玩家昵称进行邀请", MessageToast.speed.normal, "[73BDEE]");
            }
        }
    }
}
