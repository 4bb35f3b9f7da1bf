/*
 * Decodes the cannon config reply into CannonBaseConfig structs, read from offset 0 of the packet
 * content, and passes the whole list to Cannons.setCannonList.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.Controller
{
    public class Handle_CMD_GET_CANNONCONFIG_REP : ProcAbs
    {
        public Handle_CMD_GET_CANNONCONFIG_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            List<CannonBaseConfig> cannonBaseConfigs = NetUtil.BytesToStructs<CannonBaseConfig>(np.GetContent(), 0, typeof(CannonBaseConfig));
            Cannons.setCannonList(cannonBaseConfigs);
        }
    }
}
