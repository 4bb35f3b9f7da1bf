/*
 * Receives the lottery win broadcast reply as a ProcAbs handler; its Handle reads nothing from the
 * package.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.Controller
{
    /// <summary>
    /// 广播中奖
    /// </summary>
    public class Handle_CMD_CHOUJIANG_BROADCAST_REP : ProcAbs
    {
		public Handle_CMD_CHOUJIANG_BROADCAST_REP ()
		{
		
		}

		public override void Handle (NetPackage np)
		{
		}
	}
}
