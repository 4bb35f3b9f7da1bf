/*
 * Receives the new-player task list reply; its Handle override reads nothing from the package.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.Controller
{
    /// <summary>
    /// 请求获取新手任务列表返回
    /// </summary>
    public class Handle_CMD_TASK_LIST_NEWPLAYER_REP : ProcAbs
    {
		public Handle_CMD_TASK_LIST_NEWPLAYER_REP ()
		{
		}

		public override void Handle (NetPackage np)
		{
		}
	}
}
