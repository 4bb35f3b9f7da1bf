/*
 * Logs that the VIP description reply arrived, decodes it from offset 0 into VipConfig structs,
 * and hands the list to UserInfo.SetVipLevelConfig.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;


namespace Demo.Common.Controller
{
    
    public class Handle_CMD_VIP_DESCRIPTION_REP : ProcAbs
    {
        public Handle_CMD_VIP_DESCRIPTION_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("返回VIP介绍");
            List<VipConfig> vipConfigs = NetUtil.BytesToStructs<VipConfig>(np.GetContent(), 0, typeof(VipConfig));
            UserInfo.SetVipLevelConfig(vipConfigs);
        }
    }
   
}
