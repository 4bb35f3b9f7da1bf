/*
 * Decodes the time reward config reply into TimeRewardConfig structs and assigns the list directly
 * to the static TimeRewardPanel.timeRewardConfigs member, which replaces whatever list it held
 * before.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Buyu.View;

namespace Demo.Common.Controller
{
    public class Handle_CMD_REWARD_TIMECONFIG_GET_REP : ProcAbs
    {
        public Handle_CMD_REWARD_TIMECONFIG_GET_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            List<TimeRewardConfig> TimeRewardConfigs = NetUtil.BytesToStructs<TimeRewardConfig>(np.GetContent(), 0, typeof(TimeRewardConfig));
            TimeRewardPanel.timeRewardConfigs = TimeRewardConfigs;
        }
    }
}
