/*
 * Decodes the item list reply into CommonItemNum records from offset 0 and passes them to
 * XiuXiuPanel.SetItemConfig. The same record type also carries the task box config.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;

namespace Demo.Common.Controller
{
    /// <summary>
    /// 请求修修道具列表
    /// </summary>
    public class Handle_CMD_XIUXIU_USERSTART_REP : ProcAbs
    {
		public Handle_CMD_XIUXIU_USERSTART_REP ()
		{
			
		}

		public override void Handle (NetPackage np)
		{
			List<CommonItemNum> lists = NetUtil.BytesToStructs<CommonItemNum> (np.GetContent (), 0, typeof(CommonItemNum));
			XiuXiuPanel.SetItemConfig (lists);
		}
	}
}
