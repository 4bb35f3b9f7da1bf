/*
 * Takes the server config packet, but Handle is empty, so the packet is dropped.
 */
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.Controller
{
    public class Handle_ServerConfig : ProcAbs
    {
        public Handle_ServerConfig ()
        {
        }
        public override void Handle (NetPackage np)
        {
        }
    }
}
