/*
 * DaoDanType values 304 to 307 equal SKILLID qingTong to baiJin; JinDanState is internal to the
 * assembly.
 */
namespace SOLMEREN.DaoDanDuoBao
{
    public enum DaoDanType
    {
        qingTong = 304,
        baiYin = 305,
        huangJin = 306,
        baiJin = 307
    }

    internal struct JinDanState
    {
        public int position;

        public bool openState;
    }
}
