/*
 * Takes the BIND_PHONE reply, but Handle is empty, so the packet is received and dropped without
 * any effect.
 */
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using LitJson;
using SdkConnect;
using Demo.Common.View;
using Demo.Buyu.View;
namespace Demo.Common.Controller
{
    public class Handle_CMD_BIND_PHONE_REP : ProcAbs
    {
        public Handle_CMD_BIND_PHONE_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
        }
    }
}
