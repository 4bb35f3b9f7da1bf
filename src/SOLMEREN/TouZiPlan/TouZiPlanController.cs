/*
 * Routes the TouZi plan panel's button clicks. Show pushes the panel through UIManager, keeps the
 * returned panel as TouZiPanel and notifies TouZiPlanNet. For each of the three plan types, a
 * click asks the panel's GetBtnState which path to take. On true, a confirmation box calls the
 * matching DoBuy method, which sends a one-unit mall request for the config from
 * TouZiPlanModel.getgood. Otherwise the receive path claims the first reward that is due.
 * TouZiPanel must be set, through Show or the setter, before any click handler runs.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using UnityEngine;

namespace SOLMEREN.TouZiPlan
{
    public class TouZiPlanController : Singleton<TouZiPlanController>
    {
        private TouZiPlanPanel touZiPlanPanel;

        /// <summary>
        /// These two fields form a click throttle used by the three receive methods.
        /// isForbidRepeatClick turns it on, and buttonCanClick records whether a click may pass.
        /// </summary>
        private bool isForbidRepeatClick = false;
        private bool buttonCanClick = true;

        /// <summary>
        /// touzi界面
        /// </summary>
        public TouZiPlanPanel TouZiPanel
        {
            set { touZiPlanPanel = value; }
            get { return touZiPlanPanel; }
        }

        //生成界面
        public void Show()
        {
            // The stored reference is what the model checks before pushing red-dot and state
            // updates to the panel.
            touZiPlanPanel = (TouZiPlanPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.TouZiPlanPanel, true, false);
            Singleton<TouZiPlanNet>.Instance.OnPanelShow();
        }



        public void OnBuyGold(GameObject go)
        {
            // GetBtnState true leads to the purchase confirmation. False claims instead, without a
            // confirmation box.
            if (TouZiPanel.GetBtnState(TouZiType.GoldTouZi))
            {
                Singleton<UserInfoController>.Instance.ShowFcmMessageBox(DoBuyGold);
            }
            else
            {
                DoReceiveGold();
            }
            
        }
        public void DoBuyGold(GameObject go)
        {
            Cfg_Mall cfg = Singleton<TouZiPlanModel>.Instance.getgood(1);
            Singleton<ShoppingMallController>.Instance.SendGoodsReq(cfg, 1);
        }

        void DoReceiveGold()
        {


            // With the throttle on, a passing click clears buttonCanClick and queues a task that
            // sets it back. Further clicks return early until that task has run.
            if (isForbidRepeatClick)
            {
                if (buttonCanClick)
                {
                    buttonCanClick = false;
                    GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { buttonCanClick = true; }), 1);
                }
                else
                {
                    return;
                }
            }



            // The model returns the Position of the earliest due, unclaimed gold reward, or -1
            // when nothing is due, in which case no request is sent.
            int receiveItenPosition = Singleton<TouZiPlanModel>.Instance.GetFirstCanReceiveItenPosition(TouZiType.GoldTouZi);
            if (receiveItenPosition != -1)
            {
                Singleton<TouZiPlanNet>.Instance.Send_ReceiveInvestmentReq(TouZiType.GoldTouZi, receiveItenPosition);
            }


        }


        public void OnBuyDiamond(GameObject go)
        {

            if (TouZiPanel.GetBtnState(TouZiType.DiamondTouZi))
            {
                Singleton<UserInfoController>.Instance.ShowFcmMessageBox(DoBuyDiamond);
            }
            else
            {
                DoReceiveDiamond();
            }
        }

        public void DoBuyDiamond(GameObject go)
        {
            // The argument 2 selects the diamond plan's mall entry in TouZiPlanModel.getgood,
            // matching its switch.
            Cfg_Mall cfg = Singleton<TouZiPlanModel>.Instance.getgood(2);
            Singleton<ShoppingMallController>.Instance.SendGoodsReq(cfg, 1);
        }

        void DoReceiveDiamond()
        {
            if (isForbidRepeatClick)
            {
                if (buttonCanClick)
                {
                    buttonCanClick = false;
                    GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { buttonCanClick = true; }), 1);
                }
                else
                {
                    return;
                }
            }


            int receiveItenPosition = Singleton<TouZiPlanModel>.Instance.GetFirstCanReceiveItenPosition(TouZiType.DiamondTouZi);
            if (receiveItenPosition != -1)
            {
                Singleton<TouZiPlanNet>.Instance.Send_ReceiveInvestmentReq(TouZiType.DiamondTouZi, receiveItenPosition);
            }

        }

        public void OnBuyCannonMultiplying(GameObject go)
        {
            if (TouZiPanel.GetBtnState(TouZiType.CannonMultiplyingTouZi))
            {
                Singleton<UserInfoController>.Instance.ShowFcmMessageBox(DoBuyCannonMultiplying);
            }
            else
            {
                DoReceiveCannonMultiplying();
            }
        }

        public void DoBuyCannonMultiplying(GameObject go)
        {
            Cfg_Mall cfg = Singleton<TouZiPlanModel>.Instance.getgood(3);
            Singleton<ShoppingMallController>.Instance.SendGoodsReq(cfg, 1);
        }

        void DoReceiveCannonMultiplying()
        {
            if (isForbidRepeatClick)
            {
                if (buttonCanClick)
                {
                    buttonCanClick = false;
                    GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { buttonCanClick = true; }), 1);
                }
                else
                {
                    return;
                }
            }


            // For this type, due rewards are counted from the player's current multiple, not from
            // days since purchase.
            int receiveItenPosition = Singleton<TouZiPlanModel>.Instance.GetFirstCanReceiveItenPosition(TouZiType.CannonMultiplyingTouZi);
            if (receiveItenPosition != -1)
            {
                Singleton<TouZiPlanNet>.Instance.Send_ReceiveInvestmentReq(TouZiType.CannonMultiplyingTouZi, receiveItenPosition);
            }
        }
    }
}
