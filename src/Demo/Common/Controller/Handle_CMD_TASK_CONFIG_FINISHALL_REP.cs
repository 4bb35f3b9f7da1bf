/*
 * Decodes the reply body into CommonItemNum records from offset 0. It passes the whole list to
 * Window_TaskMeiRiData.setDaBaoXiangConfig without filtering it.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;

using Demo.Common.View;
namespace Demo.Common.Controller
{
    /// <summary>
    /// 配置大宝盒列表看返回
    /// </summary>
    public class Handle_CMD_TASK_CONFIG_FINISHALL_REP : ProcAbs
    {
		public Handle_CMD_TASK_CONFIG_FINISHALL_REP ()
		{
		}

		public override void Handle (NetPackage np)
		{

			List<CommonItemNum> lists = NetUtil.BytesToStructs<CommonItemNum> (np.GetContent (), 0, typeof(CommonItemNum));
			Window_TaskMeiRiData.setDaBaoXiangConfig (lists);
		}
	}
}
