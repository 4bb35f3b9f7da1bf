/*
 * Receives the new-player task reward reply; Handle returns without reading the package or
 * changing any state.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.Controller
{
    /// <summary>
    /// 请求领取任务奖励返回（新手任务）
    /// </summary>
    public class Handle_CMD_TASK_REWARD_NEWPLAYER_REP : ProcAbs
    {
		public Handle_CMD_TASK_REWARD_NEWPLAYER_REP ()
		{
		}

		public override void Handle (NetPackage np)
		{
		}
	}
}
