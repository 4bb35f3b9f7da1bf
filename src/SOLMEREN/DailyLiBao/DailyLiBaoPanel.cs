/*
 * Shows the daily gift pack offer: item icons, names and counts from DailyLiBaoModel, plus the
 * pack's prices and background. It listens for DailyLibaoStatusChange from Start until OnDestroy,
 * redrawing while packs remain and closing when none are left. Closing may open the gold mall, and
 * OnExit tells DailyLiBaoController the panel is gone.
 */
using System.Collections.Generic;
using UnityEngine;
using GalveDor;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.ShoppingMall;

namespace SOLMEREN.DailyLiBao
{
    public class DailyLiBaoPanel : BasePanel
    {
        public GameObject btnClose;
        public GameObject btnBuy;

        public UISprite[] goodsIcons;
        public UILabel[] goodsNums;
        public UILabel[] goodsNames;

        public UILabel titlePrice;
        public UILabel nowPrice;
        public UILabel fullPrice;

        public UISprite iconBg;
        public UISprite iconBg1;

        /// <summary>
        /// Show replaces this with the model's current pack, and OnBuy sends whatever it holds at
        /// that moment.
        /// </summary>
        private Cfg_Mall dailyLiBaoData = new Cfg_Mall();   //当前礼包购买项
        private List<CommonItemNum> lstItems = new List<CommonItemNum>();

        void Start ()
        {
            UIEventListener.Get(btnClose).onClick = OnClose;
            UIEventListener.Get(btnBuy).onClick = OnBuy;

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.DailyLibaoStatusChange, RefreshShow);
        }

        private void RefreshShow(object o)
        {
            if (DailyLiBaoModel.Instance.dicDailyLiBao.Count > 0)
            {
                Show();
            }
            else
            {
                OnClose(null);
            }
        }

        public void Show()
        {
            lstItems.Clear();
            lstItems = DailyLiBaoModel.Instance.GetLstDailyLBItems();

            // Each item fills one UI slot, so the icon, name and count arrays need at least as
            // many entries as the model returns.
            for (int i = 0; i < lstItems.Count; i++)
            {
                goodsIcons[i].spriteName = ViewUtil.GetItemImage(lstItems[i].itemId);
                goodsNames[i].SetText(CfgModel.Instance.GetCfgItem(lstItems[i].itemId).ItemName);
                goodsNums[i].SetText(lstItems[i].itemNum + "");
            }
            dailyLiBaoData = DailyLiBaoModel.Instance.currentShowDailyLB;
            // Slot 0's icon is then overwritten by the pack's own picture.
            goodsIcons[0].spriteName = dailyLiBaoData.PicId + "";

            // Blue backgrounds are the default. PicId 379 switches both to the yellow set.
            iconBg.spriteName = "bg_lan";
            iconBg1.spriteName = "bg_lan1";
            if (dailyLiBaoData.PicId == 379)
            {
                iconBg.spriteName = "bg_huang";
                iconBg1.spriteName = "bg_huang1";
            }

            titlePrice.SetText(dailyLiBaoData.CostItemNum + ViewUtil.GetMoneyUnit());
            nowPrice.SetText(dailyLiBaoData.CostItemNum.ToString());
            fullPrice.SetText(YLanguage.Format("价值{0}{1}大礼包", dailyLiBaoData.FullCostNum, ViewUtil.GetMonetaryUnitByClient()));
        }

        private void OnBuy(GameObject go)
        {
            // Requests one of the current pack through the mall controller.
            ShoppingMallController.Instance.SendGoodsReq(dailyLiBaoData, 1);
            ClickMonitor.recordClick(ClickMonitorType.DailyLiBao_confirm);
        }

        public void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this, false);
            // NeedOpenMall is cleared after use so the gold mall opens only once for each request.
            if (ShoppingMallController.Instance.NeedOpenMall)
            {
                ShoppingMallController.Instance.ShowNormalMallPanel(MallType.Gold);
                ShoppingMallController.Instance.NeedOpenMall = false;
            }
            ClickMonitor.recordClick(ClickMonitorType.DailyLiBao_close);
        }

        public override void OnExit()
        {
            base.OnExit();
            DailyLiBaoController.Instance.CancleDailyLiBaoPanel();
        }

        void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.DailyLibaoStatusChange, RefreshShow);
            SceneManager.UIUnusedAssets();
        }
    }
}
