/*
 * Shows one mall entry for quick purchase. SetData stores the config and fills the icon, title and
 * price. The buy button carries that config, so a click sends a one-unit buy request through the
 * shop controller. Closing passes the toggle state to the controller, and OnExit tells the
 * controller the panel has gone.
 */
using UnityEngine;

using GalveDor;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using DG.Tweening;
using SOLMEREN.Common.View;

namespace SOLMEREN.ShoppingMall
{
    public class FastBuyPanel : BasePanel
    {
        Cfg_Mall cfgFastMall;
        public UISprite icon;
        public UILabel  name;
        public UILabel  price;
        public UIToggle toggle;

        public GameObject btnBuy;
        public GameObject btnClose;

        #region UnityCall
        void Start()
        {
            UIEventListener.Get(btnClose).onClick  = OnClose;
            UIEventListener.Get(btnBuy).onClick    = OnFastBuy;
        }
        #endregion
        #region Member
        public void SetData(Cfg_Mall cfgMall)
        {
            cfgFastMall = cfgMall;
            ShowFastBuy();
        }


        void ShowFastBuy()
        {
            icon.spriteName     = cfgFastMall.PicId.ToString();
            name.SetText(cfgFastMall.GoodsTitle);
            price.SetText(cfgFastMall.CostItemNum +  CfgModel.Instance.GetCfgItem(cfgFastMall.CostItemId).ItemName);
            // Attaches the config to the buy button; OnFastBuy reads it back from the button
            // rather than from cfgFastMall.
            GameObjectData.Get(btnBuy).SetValue(cfgFastMall);
            ShowToggleIsOn();
        }

        public void ShowToggleIsOn()
        {
            YLog.Error("value:"+toggle.value);
        }

        void OnFastBuy(GameObject go)
        {
            Cfg_Mall cfg_Mall = (Cfg_Mall)GameObjectData.Get(btnBuy).GetValue();
            YLog.Error("快速购买");
            ShoppingMallController.Instance.SendGoodsReq(cfg_Mall, 1);
        }

        void OnClose(GameObject go)
        {
            // The toggle value goes to the controller before the window closes, so the controller
            // still has it after this panel is gone.
            ShoppingMallController.Instance.SetToggleIsOn (toggle.value);
            UIManager.GetInstance.CloseWin(this, false);
        }

        public override void OnExit()
        {
            base.OnExit();
            ShoppingMallController.Instance.CancleFastBuyPanel();
        }

        #endregion
    }
}
