/*
 * Receives the lottery config reply through a ProcAbs Handle override that leaves the package
 * content unread.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.Controller
{
    /// <summary>
    /// 请求抽奖配置返回
    /// </summary>
    public class Handle_CMD_CHOUJIANG_GETCONFIG_REP : ProcAbs
    {
		public Handle_CMD_CHOUJIANG_GETCONFIG_REP ()
		{
		}

		public override void Handle (NetPackage np)
		{

		}
	}
}
