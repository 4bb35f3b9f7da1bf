/*
 * Decodes the prize config reply into XiuxiuBasePrizeConfig records from offset 0. It hands the
 * list to XiuXiuPanel.SetPrizeConfig through a static call, so no panel instance is needed.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;
namespace Demo.Common.Controller
{
    /// <summary>
    /// 请求修修配置列表
    /// </summary>
    public class Handle_CMD_XIUXIU_PRIZECONFIG_REP : ProcAbs
    {
		public Handle_CMD_XIUXIU_PRIZECONFIG_REP ()
		{
		}

		public override void Handle (NetPackage np)
		{
			List<XiuxiuBasePrizeConfig> lists = NetUtil.BytesToStructs<XiuxiuBasePrizeConfig> (np.GetContent (), 0, typeof(XiuxiuBasePrizeConfig));
			XiuXiuPanel.SetPrizeConfig (lists);  
		}
	}
}
