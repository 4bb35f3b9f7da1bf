/*
 * Shows a payment-method choice for one mall item. Show keeps a single panel alive through a
 * static reference, and ShowSelectPayPanel fills in the description. Either pay button forwards
 * the stored item, count and chosen pay type to the controller and then closes the panel.
 */
using SOLMEREN.Common;
using DG.Tweening;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.ShoppingMall
{
    public class SelectPayPanel : BasePanel
    {

        public GameObject btnZFBBuy;
        public GameObject btnWXBuy;
        public GameObject btnClose;
		public UILabel lbl_Des;
        static GameObject instance = null;

        Cfg_Mall cfgData = new Cfg_Mall();
        int number = 1;
        string text = "[1874D4FF]您将获得[f6960d]xx[1874D4FF]yy,消耗人名币[f6960d]zz";

        void Start()
        {
            UIEventListener.Get(btnZFBBuy).onClick = OnZFBBuy;
            UIEventListener.Get(btnWXBuy).onClick = OnWXBuy;
            UIEventListener.Get(btnClose).onClick = OnClose;
        }

        /// <summary>
        /// Pushes the panel only when no instance exists, so repeated calls reuse the one already
        /// open.
        /// </summary>
        public static new BasePanel Show()
        {
            if (instance == null)
            {
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.SelectPayPanel, true, true).gameObject;
            }

            SelectPayPanel panelBase = instance.GetComponent<SelectPayPanel>();

            return panelBase;
        }

        public void ShowSelectPayPanel(Cfg_Mall data, int num)
        {           
            cfgData = data;
            number = num;
            int giveItemId = data.GiveItemId;
            int giveItemNum = data.GiveItemNum;

            int costItemNum = data.CostItemNum;

            string title = cfgData.GoodsTitle.Replace("送：", string.Empty);

			// The cost is divided by 100 for the yuan figure, e.g. a CostItemNum of 600 shows as
			// 6.
			lbl_Des.text = "[1874D4FF]您将花费[-][f6960d]" + (costItemNum/100)+"元[-][1874D4FF]购买[-][f6960d]"+ title + "[-]";
        }

        void OnZFBBuy(GameObject go)
        {
            ShoppingMallController.Instance.ShowPayPlatform(cfgData, number, (int)PayType.AliPayType);
            OnClose(null);
        }

        void OnWXBuy(GameObject go)
        {
            ShoppingMallController.Instance.ShowPayPlatform(cfgData, number, (int)PayType.WeChatPayType);
            OnClose(null);
        }

        void OnClose(GameObject go)
        {
            // Clearing instance after destroying the panel lets the next Show push a fresh one;
            // the controller is then told the panel was cancelled.
            Destroy(gameObject);
            instance = null;
            ShoppingMallController.Instance.CancleSelectPayPanel();
        }
    }
}
