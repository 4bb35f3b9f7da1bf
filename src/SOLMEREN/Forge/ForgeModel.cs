/*
 * Holds the last VIP multiple-up message and builds the four-entry window of Cfg_Multiple rows
 * around the player's current multiple.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.Common;


namespace SOLMEREN.Forge
{
    public class ForgeModel : Singleton<ForgeModel>
    {
        /// <summary>
        /// vip等级提升时候 炮倍的刷新
        /// </summary>
        public Msg.MultipleVipUp multipleVipUpdata;

        public ForgeModel()
        {


        }
        /// <summary>
        /// 刷新界面时更改cfg
        /// </summary>
        public List<Cfg_Multiple> GetCurrentCfg(int UserCurMultiple)
        {
            List<Cfg_Multiple> cfg = new List<Cfg_Multiple>();
            cfg.Clear();
            Cfg_Multiple config = CfgModel.Instance.GetCfgMultiple(UserCurMultiple);
            cfg.Add(config);
            int next = config.Next;
            for (int i = 0; i < 3; i++)
            {
                // A Next of 0 or above 1000 ends the chain; later passes do nothing because next
                // stays unchanged.
                if (next > 0 && next <= 1000)
                {
                    cfg.Add(CfgModel.Instance.GetCfgMultiple(next));
                    next = CfgModel.Instance.GetCfgMultiple(next).Next;
                }
                
            }
            int pre = config.Pre;
            for (int i = 0; i < 3; i++)
            {
                if (pre > 0)
                {
                    cfg.Insert(0, CfgModel.Instance.GetCfgMultiple(pre));
                    pre = CfgModel.Instance.GetCfgMultiple(pre).Pre;
                }
                
            }

            List<Cfg_Multiple> cfgList = new List<Cfg_Multiple>();
            for (int i = 0; i < 4; i++)
            {
                cfgList.Insert(0, cfg[cfg.Count - i - 1]);
            }
            return cfgList;
            
        }
    }
}
