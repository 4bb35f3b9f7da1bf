/*
 * Receives the ZHUANPAN start reply, but Handle has an empty body, so the packet is taken and
 * ignored without changing any state.
 */
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using LitJson;
using Demo.Buyu.View;
using Demo.Common.View;

namespace Demo.Common.Controller
{
    public class Handle_CMD_ACTIVITY_ZHUANPAN_START_REP : ProcAbs
    {
        public Handle_CMD_ACTIVITY_ZHUANPAN_START_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
        }
    }
}
