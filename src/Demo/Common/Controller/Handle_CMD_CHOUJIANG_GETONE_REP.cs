/*
 * Receives the single lottery draw reply as a ProcAbs handler whose Handle leaves the package
 * unread.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.Controller
{
    /// <summary>
    /// 抽奖返回
    /// </summary>
    public class Handle_CMD_CHOUJIANG_GETONE_REP : ProcAbs
    {
		public Handle_CMD_CHOUJIANG_GETONE_REP ()
		{
		}

		public override void Handle (NetPackage np)
		{
		}
	}
}
