/*
 * Handles the reply to leaving a guild: the guild window closes only on success, while the
 * server's reason is toasted in both cases.
 */
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;

namespace Demo.Common.Guild
{
    public class Handle_CMD_GUILD_EXIT_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse rep = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());
            if(rep.isSuccessed)
            {
                Window_Guild.Close();
            }
            MessageToast.Show(rep.reason);
            
        }
    }
}
