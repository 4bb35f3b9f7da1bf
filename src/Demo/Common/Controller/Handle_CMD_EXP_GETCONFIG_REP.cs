/*
 * Decodes the EXP config reply into ExpLevelConfig structs, read from offset 0 of the packet
 * content, and hands the whole list to UserInfo.SetExpLevelConfig.
 */
using System.Collections.Generic;
using Demo.Lib;

using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.Controller
{
    public class Handle_CMD_EXP_GETCONFIG_REP : ProcAbs
    {
        public Handle_CMD_EXP_GETCONFIG_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
			List<ExpLevelConfig> expLevelConfigs = NetUtil.BytesToStructs<ExpLevelConfig>(np.GetContent(), 0, typeof(ExpLevelConfig));
            DebugLog.Info("返回玩家等级经验介绍");
            UserInfo.SetExpLevelConfig(expLevelConfigs);
        }
    }
}
