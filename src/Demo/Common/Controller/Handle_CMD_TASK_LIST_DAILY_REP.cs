/*
 * Decodes the daily task list reply into DailyTaskConfig records, read from offset 0 of the body.
 * It then passes the list to Window_TaskMeiRiData.setCurrentTask.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;

using Demo.Common.View;
namespace Demo.Common.Controller
{
    /// <summary>
    /// 请求获取日常任务列表返回
    /// </summary>
    public class Handle_CMD_TASK_LIST_DAILY_REP : ProcAbs
    {
		public Handle_CMD_TASK_LIST_DAILY_REP ()
		{
		}

		public override void Handle (NetPackage np)
		{
			List<DailyTaskConfig> lists = NetUtil.BytesToStructs<DailyTaskConfig> (np.GetContent (), 0, typeof(DailyTaskConfig));
			Window_TaskMeiRiData.setCurrentTask (lists);
		}
	}
}
