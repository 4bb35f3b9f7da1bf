/*
 * Decodes the player's guild info, stores it in GuildModel and switches windows by guildId. A
 * positive id closes the selecter and opens the guild window if it is already open or
 * needShowGuild is set. An id of zero or below clears HasNewApply, closes the guild window, and
 * requests the guild rank list when the window is still found or needShowGuild is set.
 */
using SOLMEREN.Lib;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;

namespace Demo.Common.Guild
{
    public class Handle_CMD_GUILD_INFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            GuildInfoRep rep = Lib.NetUtil.BytesToStruct<GuildInfoRep>(np.GetContent());
            YLog.Error("公会ID:" + rep.guildId);
            GuildModel.Instance.guildInfoRep = rep;
            if (GuildModel.Instance.guildInfoRep.guildId > 0)
            {
                if (Window_GuildSelecter.GetOne() != null)
                {
                    Window_GuildSelecter.Close();
                }
                if (Window_Guild.GetOne() != null || GuildModel.Instance.needShowGuild)
                {
                    Window_Guild.Show();
                }
            }
            else
            {
                GuildModel.Instance.HasNewApply = false;
                if (Window_Guild.GetOne() != null)
                {
                    Window_Guild.Close();
                }
                if (Window_Guild.GetOne() != null || GuildModel.Instance.needShowGuild)
                {
                    RequestSender.Send_CMD_GUILD_RANK_REQ();
                }
            }

        }
    }
}
