/*
 * Decodes the guild config reply, logs its showIcon value through YLog.Error and keeps the whole
 * struct in GuildModel.guildConfigRep for later reads.
 */
using SOLMEREN.Lib;
using Demo.Common.Controller;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;

namespace Demo.Common.Guild
{
    public class Handle_CMD_GUILD_CONFIG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            GuildConfigRep rep = Lib.NetUtil.BytesToStruct<GuildConfigRep>(np.GetContent());
            YLog.Error("公会显示:" + rep.showIcon);
            GuildModel.Instance.guildConfigRep = rep;
        }
    }
}
