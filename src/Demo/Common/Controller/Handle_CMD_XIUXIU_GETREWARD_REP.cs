/*
 * Calls XiuXiuPanel.SetReward when the reward reply arrives. It does not read the package, so the
 * reply's arrival alone triggers the call.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;

namespace Demo.Common.Controller
{
    /// <summary>
    /// 请求修修领取奖励
    /// </summary>
    public class Handle_CMD_XIUXIU_GETREWARD_REP : ProcAbs
    {
		public Handle_CMD_XIUXIU_GETREWARD_REP ()
		{
			
		}

		public override void Handle (NetPackage np)
		{
			XiuXiuPanel.SetReward ();
		}
	}
}
