/*
 * Takes the head update reply, but Handle is empty, so the packet is dropped.
 */
using Demo.Lib;

using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.Controller
{
    public class Handle_UpdateHead : ProcAbs
    {
        public Handle_UpdateHead ()
        {
        }
        public override void Handle(NetPackage np)
        {
        }
    }
}
