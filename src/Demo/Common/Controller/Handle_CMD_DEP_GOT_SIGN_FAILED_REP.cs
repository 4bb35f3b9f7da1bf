/*
 * Handles a failed payment-signature reply. The package body is decoded as UTF-16 text and shown
 * as a toast with the given colour tag, and UniWebDemo.OnOutClose is then called unless
 * Main.IsSmallGaming() is true.
 */
using System.Text;
using UnityEngine;
using Demo.Lib;
using Demo.Common;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;

namespace Demo.Common.Controller
{
	public class Handle_CMD_DEP_GOT_SIGN_FAILED_REP:ProcAbs
	{
		public Handle_CMD_DEP_GOT_SIGN_FAILED_REP ()
		{

		}

		public override void Handle (NetPackage np)
		{
			string content = Encoding.Unicode.GetString(np.GetContent());
			MessageToast.Show(content, MessageToast.speed.normal, "[73BDEE]");
			if (!Main.IsSmallGaming())
			{
				UniWebDemo.OnOutClose();
			}
		}
	}
}
