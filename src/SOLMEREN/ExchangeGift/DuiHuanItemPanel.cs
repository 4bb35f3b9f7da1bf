/*
 * Drives two kinds of list rows for gift exchange, plus the controller for the first-recharge
 * popup. GiftItemPanel is filled by one of two SetData overloads, which set m_type to 0 or 1. That
 * flag picks the cost icon and the whole OnBuyGift path, which ends in a further panel, a purchase
 * request or an activity request. RecordItemPanel shows one exchange log entry and offers the
 * cancel button only for status 2. FirstBuyRechargeController opens the popup and uses per-user
 * YStorage keys to decide whether the red dot event carries 1 or 0.
 */
using UnityEngine;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Activity;
using SOLMEREN.UserInfo;
using GalveDor;
using SOLMEREN.BindingPhone;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using SOLMEREN.DouEBa;

namespace SOLMEREN.ExchangeGift
{
	/// <summary> 
	/// 物品的item 
	/// </summary>
	public class GiftItemPanel : BasePanel
	{
		/// <summary> 
		/// 数据 
		/// </summary>
		[HideInInspector]
		public Cfg_Mall itemData = new Cfg_Mall();

		/// <summary>
		/// Receives the clicked row's itemData at the start of OnBuyGift. Dispose sets it back to
		/// null.
		/// </summary>
		public ExchangeGiftPanel ParentPanel;


		public UILabel giftName;
		public UISprite giftIcon;
		public UILabel giftPrice;
		public GameObject btnBuyGift;
        public UISprite consumeIcon;//用于兑换物消耗类型图标

        /// <summary> 
        /// 抖币配置
        /// </summary>
        public DuiHuanConfig duihuanConfig;

        /// <summary>
        /// 0：商城普通礼物  1：逗币吧活动兑换
        /// </summary>
        private int m_type = 0;

		/// <summary> 
		/// 设置item的数据 
		/// </summary> 
		public void SetData(Cfg_Mall data, ExchangeGiftPanel parent)
        {
			this.itemData = data;
			this.ParentPanel = parent;
            // Type 0 sends clicks through ShowBoxByFCM. ToShowAddress reads duihuanConfig, but it
            // is reached only from the type 1 branch, so this overload leaves that field unset.
            m_type = 0;
			this.ShowItem();

			// Assigning onClick replaces any earlier handler, so a row filled a second time still
			// calls OnBuyGift once per click. Both the row and its button lead to the same
			// handler.
			UIEventListener.Get(this.gameObject).onClick = OnBuyGift;
			UIEventListener.Get(this.btnBuyGift).onClick = OnBuyGift;
		}

        /// <summary>
        /// 设置逗币吧的数据
        /// </summary>
        public void SetData(DuiHuanConfig data, ExchangeGiftPanel parent)
        {
            this.ParentPanel = parent;
            // The name, icon and price shown come from this mall entry, looked up by GoodsID. The
            // DuiHuanConfig itself is kept only for its StockNum, which ToShowAddress checks.
            this.itemData = ShoppingMall.ShoppingMallModel.Instance.GetMallConfigAboutDouEBa(data.GoodsID);
            this.duihuanConfig = data;
            // Must be set before ShowItem, which reads it to choose the cost icon.
            m_type = 1;
            this.ShowItem();
            UIEventListener.Get(this.gameObject).onClick = OnBuyGift;
            UIEventListener.Get(this.btnBuyGift).onClick = OnBuyGift;
        }

		/// <summary> 
		/// 显示物品数据 
		/// </summary>
		void ShowItem()
        {
			TextAddFunc.SetText(this.giftName, this.itemData.GoodsTitle);
			// The icon sprite name is "e_" followed by PicId, so PicId 105 gives "e_105".
			this.giftIcon.spriteName = "e_" + this.itemData.PicId.ToString();
			
			TextAddFunc.SetText(this.giftPrice, this.itemData.CostItemNum.ToString()); ;

            //根据是商城或者逗币吧不同，兑换物改变消耗类型
            if (m_type == 0)
            {
                this.consumeIcon.spriteName = "4";
            }
            else
            {
                this.consumeIcon.spriteName = "83";
            }
		}

		/// <summary> 
		/// 点击兑换物品 
		/// </summary> 
		/// <param name="go"></param> 
		void OnBuyGift(GameObject go)
        {
			// Stored on the parent before any branch runs, so the parent always holds the last
			// clicked item, whichever path follows.
			ParentPanel.itemData = this.itemData;

            if (m_type == 0)//商城物品
            {
                // Mall items go through ShowFcmMessageBox with ShowBoxByFCM as its callback. The
                // balance and phone checks happen in that callback, not here.
                UserInfoController.Instance.ShowFcmMessageBox(ShowBoxByFCM);
            }
            else
            {
                // An equal balance is enough: Money12 of 100 against a cost of 100 proceeds, while
                // 99 opens the lacking panel.
                if (UserInfoModel.Instance.Money12 < itemData.CostItemNum)
                {
                    ExchangeGiftController.Instance.ShowJiFenLackingPanel();
                }
                else
                {
                    if (itemData.MallType == 23)//逗币吧兑换
                    {
                        ExchangeGiftController.Instance.ShowExchangeInfoPanel(itemData);
                    }
                    else
                    {
                        // Other type 1 items first ask for confirmation. The message is 14000250,
                        // filled with the cost and the title, and only the confirm button has a
                        // handler (ToShowAddress).
                        MessageBox.Show(CfgModel.Instance.GetErrMsg(14000250, new string[] { itemData.CostItemNum.ToString(), itemData.GoodsTitle }), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ToShowAddress, null);
                    }
                }
            }

            // Runs after every branch, so every click is recorded.
            ClickMonitor.recordClick(ClickMonitorType.Exchange_click);
		}

        /// <summary>
        /// 如果是包邮活动
        /// </summary>
        /// <param name="button"></param>
        private void ToShowAddress(GameObject button)
        {
            // Checks the StockNum of the DuiHuanConfig passed to SetData. A stock of 0 shows the
            // shortage message and sends nothing.
            if (duihuanConfig.StockNum > 0)
            {
                // Both requests carry DouEBaController's activityId. MallType 14 sends an empty
                // parameter; every other item sends its GoodsId as text.
                if (itemData.MallType == 14)//话费
                {
                    ActivityNet.Instance.Send_Activity_UserOperation(DouEBaController.Instance.activityId, ActivityOperateType.OperateTypeHuafei, string.Empty);
                }
                else
                {
                    ActivityNet.Instance.Send_Activity_UserOperation(DouEBaController.Instance.activityId, ActivityOperateType.OperateTypeBaoyou, itemData.GoodsId.ToString());
                }
            }
            else
            {
                MessageBox.Show("库存不足");
            }
        }



		/// <summary> 
		/// 处理游戏币不足问题 
		/// </summary> 
		/// <param name="o"> </param> 
		void ShowBoxByFCM(GameObject o)
        {
			// Money4 equal to the cost passes. Anything lower shows toast 14000600 and stops
			// there.
			if (UserInfoModel.Instance.UserInfo.Money4 >= this.itemData.CostItemNum)
            {
				// Phone binding is checked only once the balance suffices. An unbound account is
				// sent to BindingPhoneController with argument 3 instead of buying.
				if (UserInfoModel.Instance.BindingPhoneStates == false)
                {//判断是否绑定手机
					BindingPhoneController.Instance.Show(3);
				} 
                else 
                {
					if (this.itemData.MallType == (uint)GoodsType.Money)
                    {	//限量活动物品，兑换金币的
                        // GoodsType.Money items are bought directly with a quantity of 1. All
                        // other items open the exchange info panel instead.
                        ShoppingMall.ShoppingMallController.Instance.SendGoodsReq(this.itemData, 1);
					}
                    else
                    {//话费兑换
                        ExchangeGiftController.Instance.ShowExchangeInfoPanel(this.itemData);
					}
				}
			} 
            else 
            {
				MessageToast.Show(CfgModel.Instance.GetErrMsg(14000600), MessageToast.speed.normal);
			}
		}

        /// <summary>
        /// Clears both click handlers and the parent reference, so the row no longer routes clicks
        /// to its parent.
        /// </summary>
        public void Dispose() 
        {
            UIEventListener.Get(this.gameObject).onClick = null;
            UIEventListener.Get(this.btnBuyGift).onClick = null;
            this.ParentPanel = null;
        }
	}

	/// <summary> 
	/// 兑换记录item 
	/// </summary> 
	public class RecordItemPanel : BasePanel
	{
		/// <summary>
		/// The log entry shown by this row. SendMallCancelOrder reads its OrderId.
		/// </summary>
		public Msg.DuiHuanLog itemData;
		public UILabel exchangeTime;
		public UILabel orderNumber;
		public UILabel goodsName;
		public GameObject underReview;   
		public GameObject completed;     
		public GameObject hadSend;       
		public GameObject cancleOrder;
        public GameObject btnOrderOperation;
        public GameObject spt_Bg;

		/// <summary>
		/// 设置兑换记录item
		/// </summary>
		/// <param name="data"></param>
        public void SetData(Msg.DuiHuanLog data, int i)
        {
			this.itemData = data;
			this.ShowRecord();
            // The index i is used only for its parity, to alternate row backgrounds.
            IsShowBgSprite(i);
			this.SetOrderStatus((int)this.itemData.StatusId, this.itemData.StatusDescription);
            // The cancel handler is always attached, but SetOrderStatus keeps btnOrderOperation
            // hidden unless the status is 2.
            UIEventListener.Get(this.btnOrderOperation).onClick = this.SendMallCancelOrder;
        }

		/// <summary> 
		/// 显示物品数据 
		/// </summary> 
		void ShowRecord()
        {
			// CreateTime goes through TimeUtil and is shown as year-month-day only, so the time of
			// day is dropped.
			TextAddFunc.SetText(this.exchangeTime, TimeUtil.Timestamp2Datetime(this.itemData.CreateTime).ToString("yyyy-MM-dd"));
			TextAddFunc.SetText(this.orderNumber, this.itemData.OrderId.ToString());
			TextAddFunc.SetText(this.goodsName, this.itemData.GoodsTitle.ToString());
		}

        /// <summary>
        /// 背景每隔一条行间隔
        /// </summary>
        private void IsShowBgSprite(int i)
        {
            this.spt_Bg.SetActive(false);
            // Even indices show the background: rows 0, 2 and 4 have it, rows 1 and 3 do not.
            if (i % 2 == 0)
            {
                this.spt_Bg.SetActive(true);
            }
        } 

		/// <summary> 
		/// 设置不同状态下的UI显示 
		/// </summary> 
		/// <param name="stausId"></param> 
		/// <param name="statusDescription"></param> 
		public void SetOrderStatus(int stausId, string statusDescription)
        {
			// Everything is hidden first, so a refilled row never keeps its previous status. A
			// status other than 2, 4, 5 or 6 leaves all of them hidden.
			this.underReview.SetActive(false);
			this.completed.SetActive(false);
			this.hadSend.SetActive(false);
			this.cancleOrder.SetActive(false);
            this.btnOrderOperation.SetActive(false);

			switch (stausId)
            {
				case 2:
					// Each status object carries its own UILabel, which receives the server's
					// description text.
					TextAddFunc.SetText(this.underReview.transform.GetComponent<UILabel>(), statusDescription);
                    this.btnOrderOperation.SetActive(true);
					this.underReview.SetActive(true);
					break;
				case 4:
					TextAddFunc.SetText(this.hadSend.transform.GetComponent<UILabel>(), statusDescription);
                    // Status 4 also needs a child named OrderNum, filled with message 14000601 and
                    // the order id.
                    TextAddFunc.SetText(this.hadSend.transform.Find("OrderNum").GetComponent<UILabel>(), CfgModel.Instance.GetErrMsg(14000601, this.itemData.OrderId.ToString()));
					this.hadSend.SetActive(true);
					break;
				case 5:
					TextAddFunc.SetText(this.completed.transform.GetComponent<UILabel>(), statusDescription);
					this.completed.SetActive(true);
					break;
				case 6:
					TextAddFunc.SetText(this.cancleOrder.transform.GetComponent<UILabel>(), statusDescription);
					this.cancleOrder.SetActive(true);
					break;
			}
		}

        /// <summary>
        /// 取消订单
        /// </summary>
        void SendMallCancelOrder(GameObject o)
        {
            // Sends only the OrderId. The row's display is not changed here.
            ExchangeGiftNet.Instance.SendMallCancelOrder(this.itemData.OrderId);
        }
	}

}


namespace SOLMEREN.FirstBuyRecharge
{
    public class FirstBuyRechargeController : Singleton<FirstBuyRechargeController>
    {
        private FirstBuyRechargePanel firstBuyRechargePanel;

        public void Show()
        {
            // Each call pushes the panel, then counts one more display in YStorage through
            // JudgeShowTime, and only then fills the panel.
            this.firstBuyRechargePanel = (FirstBuyRechargePanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.FirstBuyRechargePanel, true, true);

           JudgeShowTime();
           firstBuyRechargePanel.Show();  

        } 
        
        public void CancleFirstBuyRechargePanel()
        {
            // Only drops the reference. The panel's OnExit calls this.
            this.firstBuyRechargePanel = null;
        }

        /// <summary>
        /// 判断剩余双倍倒计时，红点是否显示
        /// </summary>
        private void JudgeShowTime()
        {
            //当前是否弹出过（策划需求） 
            if (!YStorage.HasKey("rechargeRedDot1" + UserInfoModel.Instance.Id))
            {
                // The first display stores rechargeRedDot1 for this user and the second stores
                // rechargeRedDot2; later displays add nothing. Keys include the user Id, so each
                // account is counted separately.
                YStorage.SetInt("rechargeRedDot1" + UserInfoModel.Instance.Id, 1);
            }
            else
            {
                if (!YStorage.HasKey("rechargeRedDot2" + UserInfoModel.Instance.Id))
                {
                    YStorage.SetInt("rechargeRedDot2" + UserInfoModel.Instance.Id, 1);
                }                
            }

            // Posted after the keys change. On the first display key 2 is still missing, so 1 is
            // posted while seconds remain. From the second display on both keys exist, so 0 is
            // posted.
            MessageCenter.Instance.PostEvent(eGameLogicEventType.FirstChargeBackRedDotStatusChange, IsShowRedDot() ? 1 : 0);
        }

        /// <summary>
        /// 判断红点是否显示
        /// </summary>
        /// <returns></returns>
        public bool IsShowRedDot()
        {
            bool isRed = false;
            // Once the countdown reaches 0 there is no red dot, whatever the keys say.
            if (FirstBuyRechargeModel.Instance.FirstBuyRechargeRestSeconds > 0)
            {
                if (!YStorage.HasKey("rechargeRedDot1" + UserInfoModel.Instance.Id) || !YStorage.HasKey("rechargeRedDot2" + UserInfoModel.Instance.Id))
                {
                    isRed = true;
                }
            }
            return isRed;
        }


    }


}
