/*
 * Decodes the multiple config reply into CannonMultiple structs and passes them to
 * UserCannonBeishu.UpdateBeishuList.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.Controller
{
    
    public class Handle_CMD_GET_MULTIPLECONFIG_REP : ProcAbs
    {
        public Handle_CMD_GET_MULTIPLECONFIG_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            List<CannonMultiple> configs = NetUtil.BytesToStructs<CannonMultiple>(np.GetContent(), 0, typeof(CannonMultiple));
			
            UserCannonBeishu.UpdateBeishuList(configs);
            // After the update, the log reads index 0 of paoBeishuList and prints RewardGold,
            // NeedCaiLiao, Next, Pre and Multiple for the entry that the update left first.
            DebugLog.Info("  解锁炮倍数配置 获得金币 " + UserCannonBeishu.paoBeishuList[0].RewardGold + "  解锁炮倍数配置 材料 " + UserCannonBeishu.paoBeishuList[0].NeedCaiLiao + "  解锁炮倍数配置 下一个 "
                 + UserCannonBeishu.paoBeishuList[0].Next + "  解锁炮倍数配置 前一个 " + UserCannonBeishu.paoBeishuList[0].Pre + "  解锁炮倍数配置 倍数 " + UserCannonBeishu.paoBeishuList[0].Multiple);
        }
    }

    
}
