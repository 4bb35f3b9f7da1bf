/*
 * Takes the REWARD_CHILD_WITHDRAW reply, but Handle is empty, so the packet is received and
 * dropped without any effect.
 */
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using LitJson;
using Demo.Buyu.View;
using Demo.Common.View;



namespace Demo.Common.Controller
{
    public class Handle_CMD_REWARD_CHILD_WITHDRAW_REP : ProcAbs
    {
        public Handle_CMD_REWARD_CHILD_WITHDRAW_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
        }
    }
}
