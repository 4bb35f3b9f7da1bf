/*
 * Holds one reference each to the exchange gift, exchange info and exchange record panels. It
 * opens them through UIManager.PushPanel and forwards calls to them. Only the gift panel is
 * destroyed here; the info and record Cancle methods just clear their reference.
 */
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;
using UnityEngine;
namespace SOLMEREN.ExchangeGift
{
    public class ExchangeGiftController : Singleton<ExchangeGiftController>
    {
        //兑换礼品界面
        ExchangeGiftPanel exchangeGiftPanel;
        //兑换信息界面
        ExchangeInfoPanel exchangeInfoPanel;
        //兑换记录
        ExchangeRecordPanel exchangeRecordPanel;  
        
        public void ShowExchangeGiftPanel()
        {
            exchangeGiftPanel = (ExchangeGiftPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ExchangeGiftPanel, true,false);
            exchangeGiftPanel.Show();
        }

        public void ShowJiFenLackingPanel()
        {
            // Does nothing when no gift panel is open.
            if(exchangeGiftPanel != null)
            {
                exchangeGiftPanel.ShowJifenLackingPanel();
            }
        }

        public void CancleExchangeGiftPanel()
        {
            // Requires an open gift panel, since its gameObject is read before the reference is
            // cleared.
            GameObject.Destroy(exchangeGiftPanel.gameObject);
            exchangeGiftPanel = null;
        }
        
        public void ShowExchangeInfoPanel(Cfg_Mall cm)
        {
            exchangeInfoPanel = (ExchangeInfoPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ExchangeInfoPanel, true, true);
            exchangeInfoPanel.Show(cm);
        }

        public void CancleExchangeInfoPanel()
        {
            exchangeInfoPanel = null;
        }

        public void ShowExchangeRecordPanel()
        {
            // An already open record panel is reused and only refreshed through Show.
            if (exchangeRecordPanel == null)
            {
                exchangeRecordPanel =(ExchangeRecordPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ExchangeRecordPanel, true, true);
            }
            exchangeRecordPanel.Show();
        }

        public void CancleExchangeRecordPanel()
        {
            exchangeRecordPanel = null;
        }

        public void RefreshRecordPanel(long orderId, string des)
        {
            // Requires an open record panel; with a null reference this call throws.
            exchangeRecordPanel.RefreshRecord(orderId, des);
        }

    }
}
