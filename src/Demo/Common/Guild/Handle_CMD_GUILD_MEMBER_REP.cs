/*
 * Decodes the guild member reply into GuildMemberRep records from offset 0 and hands the list
 * straight to the guild window without storing it in GuildModel.
 */
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.Guild
{
    public class Handle_CMD_GUILD_MEMBER_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            List<GuildMemberRep> reps = NetUtil.BytesToStructs<GuildMemberRep>(np.GetContent(), 0, typeof(GuildMemberRep));
            Window_Guild.ShowMember(reps);
        }
    }
}
