/*
 * Takes the Yuanbao shop purchase reply, but Handle is empty, so the packet is dropped.
 */
using Demo.Lib;

using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.Controller
{
    public class Handle_YuanbaoShopBuy : ProcAbs
    {
        public Handle_YuanbaoShopBuy ()
        {
        }
        public override void Handle (NetPackage np)
        {
        }
    }
}
