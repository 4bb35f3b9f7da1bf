/*
 * Panel for creating a guild: the create button sends the input text as GuildName. Show pushes the
 * panel through UIManager only if none is open, clears GuildModel.needShowGuild and fills in the
 * creation cost. The cost amount comes from the guild config's CreateGuildCost, and the icon comes
 * from the item config.
 */
using UnityEngine;
using Msg;
using System.Net.Sockets;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using SOLMEREN.Common;

namespace SOLMEREN.Guild
{
    public class GuildCreatePanel : BasePanel
    {
        public GameObject BtnClose;
        public UIInput InputGuildName;
        public GameObject BtnCreate;
        public UISprite CostIcon;
        public UILabel CostNum;

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = Close;
            UIEventListener.Get(BtnCreate).onClick = OnCreate;
        }

        void OnCreate(GameObject go)
        {
            GuildCreateReq req = new GuildCreateReq();
            req.GuildName = InputGuildName.value;
            GuildNet.Instance.Send_CMD_GUILD_CREATE_REQ(req);
        }

        /// <summary>
        /// Set by Show and cleared by Close, so a second Show reuses the open panel instead of
        /// pushing another.
        /// </summary>
        static GuildCreatePanel instance = null;

        public static void Show()
        {
            if (instance == null)
            {
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildCreatePanel, true) as GuildCreatePanel;
            }
            GuildModel.Instance.needShowGuild = false;
            GetOne().SetContent();
        }

        void SetContent()
        {

            CommonItemNum item = new CommonItemNum();
            item.itemId = 2;
            item.itemNum = GuildModel.Instance.GetGuildConfig().CreateGuildCost;
            Cfg_Item cfg = CfgModel.Instance.GetCfgItem(item.itemId);

            this.CostIcon.spriteName = cfg.PicID.ToString();
            this.CostNum.text = item.itemNum.ToString();

        }

        public static GuildCreatePanel GetOne()
        {
            return instance;
        }

        /// <summary>
        /// Entry point for other code; it does nothing when no panel is open.
        /// </summary>
        public static void Close()
        {
            if (GetOne() != null)
                GetOne().Close(null);
        }

        void Close(GameObject go)
        {
            // instance is cleared so the next Show pushes a fresh panel.
            instance = null;
            UIManager.GetInstance.CloseWin(this);
        }
    }
}
