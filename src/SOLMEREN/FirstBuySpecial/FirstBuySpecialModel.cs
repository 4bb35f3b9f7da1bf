/*
 * Keeps the first-charge special reward list and the two flags sent by the server. The reward list
 * is read once, in the constructor, from the first Cfg_FirstChargeLibaos entry; it stays empty
 * when there is no entry. SetModelData stores ShowIcon and CanGet, then posts the red dot state
 * and a status change event.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN.FirstBuySpecial
{
    /// <summary>
    /// 首充特价model
    /// </summary>
    public class FirstBuySpecialModel : Singleton<FirstBuySpecialModel>
    {
        private List<CommonItemNum> lstItems = new List<CommonItemNum>();
        /// <summary>
        /// Both flags start at 1 until a status reply arrives.
        /// </summary>
        private int showIcon = 1;
        private int canGet = 1;

        public FirstBuySpecialModel()
        {
            GetFirstChargeLibao();
        }

        /// <summary>
        /// 是否显示入口
        /// </summary>
        public int ShowIcon
        {
            get { return showIcon; }
            set { showIcon = value; }
        }

        /// <summary>
        /// 是否可以领取
        /// </summary>
        public int CanGet
        {
            get { return canGet; }
            set { canGet = value; }
        }

        /// <summary>
        /// 读取首充礼包配置的奖励
        /// </summary>
        private void GetFirstChargeLibao()
        {
            lstItems.Clear();
            if (CfgData.Instance.Cfg_FirstChargeLibaos.Count >= 1)
            {
                foreach (CommonItemNum item in ArrayUtil.GetItemList(CfgData.Instance.Cfg_FirstChargeLibaos[0].RewardList))
                {
                    lstItems.Add(item);
                }
            }
        }

        public List<CommonItemNum> GetReward()
        {
            // Returns the model's own list, so callers hold the same instance.
            return lstItems;
        }

        /// <summary>
        /// 设置服务端返回的入口和领取状态
        /// </summary>
        public void SetModelData(Msg.FirstChargeLiBaoStatusRep data)
        {
            showIcon = (int)data.ShowIcon;
            canGet = (int)data.CanGet;
            // The flags are stored first because IsShowRedDot reads them back from this model.
            MessageCenter.Instance.PostEvent(eGameLogicEventType.FirstChargeGiftRedDotStatusChange, FirstBuySpecialController.Instance.IsShowRedDot() ? 1 : 0);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.FirstChargeGiftStatusChange);
        }
    }
}
