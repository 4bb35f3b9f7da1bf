/*
 * Values run consecutively from 99 to 102; casting any other int gives an unnamed value.
 */
namespace Demo.LongGong.View
{
    /// <summary>
    /// 所有门票的ID，目前跟品质走
    /// </summary>
    public enum DanTouId
    {
        QingTong = 99,
        BaiYin = 100,
        HuangJin = 101,
        BaiJin = 102,

    }
}
