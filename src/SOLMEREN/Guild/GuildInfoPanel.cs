/*
 * Popup showing one searched guild's name, leader and Xuanyan. Its apply button sends a
 * GuildApplyReq with that guild's id. Show creates the panel only if none is open, clears
 * GuildModel.needShowGuild and refreshes the content. Close clears the instance so the next Show
 * pushes a new panel.
 */
using UnityEngine;
using Msg;
using System.Net.Sockets;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using SOLMEREN.Common;

namespace SOLMEREN.Guild
{
    public class GuildInfoPanel : BasePanel
    {
        public GameObject BtnClose;
        public GameObject BtnApply;
        public GameObject GuildName;
        public GameObject Manifesto;
        public GameObject LeaderNick;

        /// <summary>
        /// Taken from the last GuildSearchRep passed to Show and read by OnApply, so applying
        /// targets the guild currently displayed.
        /// </summary>
        private int guildId;
        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = Close;
            UIEventListener.Get(BtnApply).onClick = OnApply;
            // The apply button is shown only when the player's own guildInfoRep has GuildId 0.
            // This is checked once in Start, not on later Show calls.
            BtnApply.SetActive(GuildModel.Instance.guildInfoRep.GuildId == 0);
        }

        void OnApply(GameObject go)
        {
            GuildApplyReq req = new GuildApplyReq();
            req.GuildId = guildId;
            GuildNet.Instance.Send_CMD_GUILD_APPLY_REQ(req);
        }

        static GuildInfoPanel instance = null;

        public static void Show(GuildSearchRep data)
        {
            if (instance == null)
            {
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildInfo, true) as GuildInfoPanel;
            }
            GuildModel.Instance.needShowGuild = false;
            GetOne().SetUIContent(data);
        }

        void SetUIContent(GuildSearchRep data)
        {
            // Replaces the stored id on every Show, including when the panel is reused.
            this.guildId = data.GuildId;
            this.LeaderNick.GetComponent<UILabel>().text = data.LeaderNick;
            this.Manifesto.GetComponent<UILabel>().text = data.Xuanyan;
            this.GuildName.GetComponent<UILabel>().text = data.GuildName;
        }

        public static GuildInfoPanel GetOne()
        {
            return instance;
        }

        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }

        void Close(GameObject go)
        {
            instance = null;
            UIManager.GetInstance.CloseWin(this);
        }
    }
}
