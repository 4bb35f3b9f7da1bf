/*
 * Panel for the first-charge special gift. Show sets the button label by CanGet and fills each
 * icon slot from the model's reward list. The button sends the claim request when CanGet is Yes,
 * and otherwise opens the YuanBao mall. Closing opens the Gold mall once if ShoppingMallController
 * asks for it. OnExit lets the controller destroy this object, after which OnDestroy calls
 * SceneManager.UIUnusedAssets.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using GalveDor;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;

namespace SOLMEREN.FirstBuySpecial
{
    /// <summary>
    /// 首充特价界面
    /// </summary>
    public class FirstBuySpecialPanel : BasePanel
    {
        public GameObject btnClose;

        public UISprite[] goodsIcons;
        public UILabel[] goodsTexts;
        public GameObject btnBuy;

        private List<CommonItemNum> lstItems = new List<CommonItemNum>();

        public void Start()
        {
            UIEventListener.Get(btnClose).onClick = OnClose;
            UIEventListener.Get(btnBuy).onClick = OnReceive;
        }

        public void Show()
        {
            BtnShowStatus();
            LstItemsContent();

        }

        private void LstItemsContent()
        {
            lstItems.Clear();
            // Slot i uses reward i, so the reward list needs at least as many entries as
            // goodsIcons, and goodsTexts needs as many labels.
            lstItems = FirstBuySpecialModel.Instance.GetReward();
            for (int i = 0; i < goodsIcons.Length; i++)
            {
                goodsIcons[i].spriteName = ViewUtil.GetItemImage(lstItems[i].itemId);
                // The label is the item name followed directly by the count, so a count of 10 is
                // appended as "10" with no space.
                TextAddFunc.SetText(goodsTexts[i], CfgModel.Instance.GetCfgItem(lstItems[i].itemId).ItemName + lstItems[i].itemNum);
            }     
        }

        private void BtnShowStatus()
        {
            if (FirstBuySpecialModel.Instance.CanGet == (int)eHasYNFlag.Yes)
            {
                // Both texts go to the button's child named Label: 14000001 when a reward can be
                // claimed, 14000002 otherwise.
                TextAddFunc.SetText(btnBuy.transform.Find("Label").GetComponent<UILabel>(), CfgModel.Instance.GetErrMsg(14000001));
            }
            else
            {
                TextAddFunc.SetText(btnBuy.transform.Find("Label").GetComponent<UILabel>(), CfgModel.Instance.GetErrMsg(14000002));
            }   
        }


        private void OnReceive(GameObject go)
        {
            // CanGet is read at click time, so a status reply that arrived after Show decides the
            // action even though the label is not redrawn.
            if (FirstBuySpecialModel.Instance.CanGet == (int)eHasYNFlag.Yes)
            {
                FirstBuySpecialNet.Instance.SendFirstChargeLiBaoGetRewardReq();
            }                
            else
            {
                ShoppingMallController.Instance.ShowNormalMallPanel(MallType.YuanBao);
            }

            //公共点击统计
            ClickMonitor.recordClick(ClickMonitorType.ShouChong_confirm);
        }

        public void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
           
            // The flag is cleared right after the Gold mall opens, so only one close opens it.
            if (ShoppingMallController.Instance.NeedOpenMall)
            {
                ShoppingMallController.Instance.ShowNormalMallPanel(MallType.Gold);
                ShoppingMallController.Instance.NeedOpenMall = false;
            }

            ClickMonitor.recordClick(ClickMonitorType.ShouChong_close);
        }

        public override void OnExit()
        {
            base.OnExit();
            // The controller destroys this GameObject here.
            FirstBuySpecialController.Instance.CancleFirstBuySpecialPanel();

        }

        void OnDestroy()
        {
            SceneManager.UIUnusedAssets();
        }

    }
}
