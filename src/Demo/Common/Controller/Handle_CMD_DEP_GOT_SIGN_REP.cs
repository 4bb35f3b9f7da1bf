/*
 * Handles the payment-signature reply. It decodes the body as UTF-16 text, logs it, and passes
 * that same string to SdkConnect.SdkPay.SignPayBack.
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
	public class Handle_CMD_DEP_GOT_SIGN_REP:ProcAbs
	{
		public Handle_CMD_DEP_GOT_SIGN_REP ()
		{
		}

		public override void Handle (NetPackage np)
		{
			string content = Encoding.Unicode.GetString(np.GetContent());
			DebugLog.Info("------拉取支付签名  返回------" + content);
			SdkConnect.SdkPay.SignPayBack (content);
		}
	}
}
