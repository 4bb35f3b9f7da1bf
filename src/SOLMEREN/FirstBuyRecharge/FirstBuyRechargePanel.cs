/*
 * Popup for the first double-recharge offer. The controller calls Show, which takes the offer from
 * FirstBuyRechargeModel and writes its price. Every frame, Update reads the model's remaining
 * seconds, shows minutes and seconds, and closes the panel once none are left. Buying sends a
 * purchase request for the offer with quantity 1, and OnExit tells the controller to drop its
 * reference.
 */
using UnityEngine;
using SOLMEREN.Common;
using GalveDor;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;

namespace SOLMEREN.FirstBuyRecharge
{
    /// <summary>
    /// 首次双倍充值页面
    /// </summary>
    public class FirstBuyRechargePanel : BasePanel
    {
        public UILabel nowPrice;
        public UILabel timeSeconds;
        public UILabel timeMinutes;
        public GameObject btnBuy;
        public GameObject btnClose;

        private Cfg_Mall firstBuyData = new Cfg_Mall();

        public void Start()
        {
            UIEventListener.Get(btnBuy).onClick = OnBuy;
            UIEventListener.Get(btnClose).onClick = OnClose;
        }

        public void Show()
        {
            firstBuyData = FirstBuyRechargeModel.Instance.GetFirstBuyRechargeData();
            ShowContent();           
        }

        private void ShowContent()
        {
            // The price text is message 14000700, filled with the cost and the currency unit from
            // ViewUtil.
            TextAddFunc.SetText(nowPrice, CfgModel.Instance.GetErrMsg(14000700, new string[] { firstBuyData.CostItemNum.ToString(), ViewUtil.GetMonetaryUnitByClient() }));
        }


        void Update()
        {
            SetTimer();
        }

        /// <summary>
        /// 倒数计时
        /// </summary>
        public void SetTimer()
        {
            long time = FirstBuyRechargeModel.Instance.FirstBuyRechargeRestSeconds;
            if (time > 0)
            {
                // 125 seconds shows as 2 minutes and 05 seconds. Seconds are padded to two digits;
                // minutes are not.
                TextAddFunc.SetText(timeMinutes, ((int)time / 60).ToString());
                TextAddFunc.SetText(timeSeconds, ((int)time % 60).ToString().PadLeft(2, '0'));
            }
            else
            { 
                // When no seconds are left the panel closes, so it cannot stay open after the
                // countdown ends.
                OnClose(null);            
            }                     
        }
         
        private void OnBuy(GameObject go)
        {
            ShoppingMallController.Instance.SendGoodsReq(firstBuyData, 1);
        }

        private void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
        }

        public override void OnExit()
        {
            base.OnExit();
            FirstBuyRechargeController.Instance.CancleFirstBuyRechargePanel();//点击关闭销毁
        }

    }
}
