/*
 * Holds the shared prize-pool config, the detail list and the user's progress, and answers linear
 * searches over the details.
 */
namespace Demo.Common.Model
{
    using Demo.Common.Network;
    using System.Collections.Generic;

    internal class JiangJinYuConfig
    {
        public static List<CaijinConfig> JiangJinYuConfigList = new List<CaijinConfig>();
        public static List<CaijinDetail> JiangJinYuDetailList = new List<CaijinDetail>();
        public static CaijinUserInfo JiangJinYuUserInfo = new CaijinUserInfo();

        public static List<CaijinDetail> GetDetailByConfigType(int type)
        {
            List<CaijinDetail> list = new List<CaijinDetail>();
            for (int i = 0; i < JiangJinYuDetailList.Count; i++)
            {
                if (JiangJinYuDetailList[i].caijinType == type)
                {
                    list.Add(JiangJinYuDetailList[i]);
                }
            }
            return list;
        }

        public static CaijinDetail GetDetailByPrizeId(int prizeId)
        {
            for (int i = 0; i < JiangJinYuDetailList.Count; i++)
            {
                if (JiangJinYuDetailList[i].prizeId == prizeId)
                {
                    return JiangJinYuDetailList[i];
                }
            }
            // When nothing matches, this returns a new default CaijinDetail, not null. If prizeIds
            // repeat, the first in list order wins.
            return new CaijinDetail();
        }

        public static bool isJiangJinYuFull()
        {
            // The pool counts as full once the current count reaches the needed count, for example
            // 10 of 10 or 11 of 10.
            return (JiangJinYuUserInfo.curCaijinFishNum >= JiangJinYuUserInfo.needCaijinFishNum);
        }
    }
}
