/*
 * Takes the shop purchase reply, but Handle is empty, so the packet is received and dropped.
 */
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using LitJson;

namespace Demo.Common.Controller
{
    public class Handle_ShopBuy : ProcAbs
    {
        public Handle_ShopBuy ()
        {
        }
        public override void Handle (NetPackage np )
        {
        }
    }
}
