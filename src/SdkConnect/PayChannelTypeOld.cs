/*
 * Declares three payment channel values, numbered 0, 1 and 2 in declaration order.
 */
namespace SdkConnect
{
    public enum PayChannelTypeOld
    {
        defaultIOS,
        weifutong,
        alipay
    }
}
