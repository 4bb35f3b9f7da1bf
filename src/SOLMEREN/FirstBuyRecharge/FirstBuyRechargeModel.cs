/*
 * Holds the first double-recharge offer and the seconds left on it. The offer is the first mall
 * entry of MallType.ShouChong from ShoppingMallModel. When there is none, the entry held before is
 * returned, which starts as an empty Cfg_Mall. SetFirstBuyRechargeRestTime is fed from the server
 * reply and restarts a linear DOTween that counts the seconds down to 0. When that tween finishes,
 * it calls the same method with 0, which stops the countdown and posts
 * FirstChargeBackStatusChange.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Activity;
using SOLMEREN.UserInfo;
using DG.Tweening;
using SOLMEREN.ShoppingMall;

namespace SOLMEREN.FirstBuyRecharge
{
    /// <summary>
    /// 首次双倍充值model
    /// </summary>
    public class FirstBuyRechargeModel : Singleton<FirstBuyRechargeModel>
    {
        private List<Cfg_Mall> lstFirstBuyRecharge = new List<Cfg_Mall>();
        private Cfg_Mall firstBuyRecharge = new Cfg_Mall();
        
        private long firstBuyRechargeRestSeconds;
        /// <summary>
        /// The running countdown tween, or null when none runs. SetTime creates a new one only
        /// while this is null.
        /// </summary>
        private Tweener dt;

        public FirstBuyRechargeModel()
        {
            GetFirstBuyRechargeData();
           
        }

        public long FirstBuyRechargeRestSeconds
        {
            get { return firstBuyRechargeRestSeconds; }
            set { firstBuyRechargeRestSeconds = value; }
        }

        /// <summary>
        /// 获取首次双倍充值数据
        /// </summary>
        public Cfg_Mall GetFirstBuyRechargeData()
        {
            lstFirstBuyRecharge.Clear();
            lstFirstBuyRecharge = Singleton<ShoppingMallModel>.Instance.GetGoodsSortByMallType((int)MallType.ShouChong);
            if (lstFirstBuyRecharge.Count > 0)
            {
                firstBuyRecharge = lstFirstBuyRecharge[0];
            }
            
            return firstBuyRecharge;
        }

        public void SetFirstBuyRechargeRestTime(long timer)
        {
            firstBuyRechargeRestSeconds = timer;

            // The old tween is killed and cleared first, so it stops writing the field before
            // SetTime starts a new one.
            dt.Kill(false);
            dt = null;
            if (firstBuyRechargeRestSeconds > 0)
            {
                SetTime(firstBuyRechargeRestSeconds);
            }         
            
            MessageCenter.Instance.PostEvent(eGameLogicEventType.FirstChargeBackStatusChange);
        }

        public void SetTime(long time)
        {
            if (null == dt)
            {
                // Tweens the field from its current value to 0 over `time` seconds. For example,
                // 90 counts down to 0 over 90 seconds, about one unit per second.
                dt = DOTween.To(() => firstBuyRechargeRestSeconds, x => firstBuyRechargeRestSeconds = x, 0, time).SetEase(Ease.Linear);
                dt.onComplete = Refresh;
            }
        }

        private void Refresh()
        {
            SetFirstBuyRechargeRestTime(0);
        }
    }
}
