/*
 * Holds the latest two relief-gold replies from the server. Both are null until their reply
 * arrives, and the controller's Close sets lifeGold back to null.
 */
using Msg;
using UnityEngine;

namespace SOLMEREN.JiuJiJin
{
    public class JiuJiJinModel : Singleton<JiuJiJinModel>
    {
        /// <summary>
        /// 今日是否充值了钻石换领取金币
        /// </summary>
        public Msg.LifeGoldChargeTodayRep lifeGoldChargeToday = null;
        /// <summary>
        /// 救济金状态
        /// </summary>
        public Msg.LifeGoldRep lifeGold = null;
    }
}
