/*
 * Decodes the user cannon reply into UserCannon structs and passes that list to
 * UserCannons.setCannonIds.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.Controller
{
    public class Handle_CMD_GET_USERCANNON_REP : ProcAbs
    {
        public Handle_CMD_GET_USERCANNON_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            List<UserCannon> UserCannons = NetUtil.BytesToStructs<UserCannon>(np.GetContent(), 0, typeof(UserCannon));
            // The local variable is also named UserCannons and hides the type, so the call needs
            // the namespace-qualified name to reach the class.
            Common.Model.UserCannons.setCannonIds(UserCannons);
        }
    }
}
