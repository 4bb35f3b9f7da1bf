/*
 * Each handler here decodes the reply body from offset 0 into a list of server records. Shop goods
 * configs go to MallGoods.setList, and exchange logs go to Window_ExchangePanel.LogBack.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
namespace Demo.Common.Controller
{
    //商城商品配置
    public class Handle_CMD_MALL_GETLIST_REP : ProcAbs
    {
        public Handle_CMD_MALL_GETLIST_REP() { }
        public override void Handle(NetPackage np)
        {
			List<MallConfig> mc = NetUtil.BytesToStructs<MallConfig>(np.GetContent(), 0, typeof(MallConfig));
			DebugLog.Info("Mall商城商品配置-返回");
			// The decoded list is handed over after logging, with no filtering in this handler.
			MallGoods.setList(mc);
        }
    }
    //兑换商城商品配置
    public class Handle_CMD_DUIHUANMALL_GETLIST_REP : ProcAbs
    {
        public Handle_CMD_DUIHUANMALL_GETLIST_REP() { }
        public override void Handle(NetPackage np)
        {
			List<MallConfig> mc = NetUtil.BytesToStructs<MallConfig>(np.GetContent(), 0, typeof(MallConfig));
        }
    }
    //兑换日志
    public class Handle_CMD_DUIHUANLOG_REP : ProcAbs
    {
        public Handle_CMD_DUIHUANLOG_REP() { }
        public override void Handle(NetPackage np)
        {
			List<DuihuanLog> list = NetUtil.BytesToStructs<DuihuanLog>(np.GetContent(), 0, typeof(DuihuanLog));
			// LogBack is called on the panel type itself, so this handler needs no panel instance.
			Window_ExchangePanel.LogBack (list);
        }
    }
}
