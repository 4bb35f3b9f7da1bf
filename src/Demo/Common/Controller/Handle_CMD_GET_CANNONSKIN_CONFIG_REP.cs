/*
 * Decodes the cannon skin config reply into CannonSkinConfig structs, read from offset 0 of the
 * packet content, and passes the list to Cannons.setSkinList.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.Controller
{ 
    public class Handle_CMD_GET_CANNONSKIN_CONFIG_REP : ProcAbs
    {
        public Handle_CMD_GET_CANNONSKIN_CONFIG_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            List<CannonSkinConfig> cannonSkinConfig = NetUtil.BytesToStructs<CannonSkinConfig>(np.GetContent(), 0, typeof(CannonSkinConfig));
            Cannons.setSkinList(cannonSkinConfig);
        }
    }
}
