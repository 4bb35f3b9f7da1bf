/*
 * Decodes the reply as CommonItemNum records read from offset 0, stores them in GuildModel, then
 * asks the guild window to show its CangKu view.
 */
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.Guild
{
    public class Handle_CMD_GUILD_CANGKU_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            List<CommonItemNum> reps = NetUtil.BytesToStructs<CommonItemNum>(np.GetContent(), 0, typeof(CommonItemNum));
            GuildModel.Instance.SetCangKuItems(reps);
            Window_Guild.ShowCangKu();
        }
    }
}
