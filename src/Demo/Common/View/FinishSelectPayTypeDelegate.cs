/*
 * Signature for a callback that receives the chosen goods id, count and pay channel.
 */
using Demo.Common;

namespace Demo.Common.View
{
	public delegate void FinishSelectPayTypeDelegate(
		int goodsId, 
		int num, 
		SdkConnect.PayChannelTypeOld payChannelType
	);
}
