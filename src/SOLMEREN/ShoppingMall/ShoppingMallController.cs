/*
 * Coordinates mall purchases as a singleton. SendGoodsReq stores the goods and count being bought,
 * then picks a confirmation path from the goods' CostItemId. The dialog callbacks take no goods
 * argument, so they read that stored state and end in SendBuyGoodsReq. The fast-buy path skips the
 * dialog when the per-user "shopIsConfirm" storage flag is 1. Callbacks to run after a purchase
 * are kept per goods id in dicFinishBuy and run once by ReceiveBuyFinish. The class also picks a
 * payment route, records the chosen platform in storage, and sends gift-pack buttons to their
 * panels.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using SdkConnect;
namespace SOLMEREN.ShoppingMall
{
    /// <summary>
    /// 商城控制器
    /// </summary>
    public class ShoppingMallController : Singleton<ShoppingMallController>
    {
        /// <summary>
        /// Set when a panel is shown here and reset to null by the matching Cancle method;
        /// RefreshNormalMallPanel uses null to mean the mall is not open.
        /// </summary>
        ShoppingMallPanel shoppingMallPanel;//道具购买主界面
        FastBuyPanel fastBuyPanel;//快速购买界面
        YuanBaoExchangePanel yuanBaoExchangePanel;//元宝兑换界面
        SelectPayPanel selectPayPanel;//付款平台选择面板

        /// <summary>
        /// AutoShow sets this to true just before it opens the daily or first-buy gift panel
        /// instead of the mall.
        /// </summary>
        public bool NeedOpenMall = false;//是否需要打开商城（防沉迷做准备）

        Common.Cfg_Mall nowBuyGoods = new Common.Cfg_Mall();//现在正购买的商品信息
        int nowBuyGoodsNum = 1;

        /// <summary>
        /// One callback per goods id; registering again for the same id replaces the earlier
        /// callback.
        /// </summary>
        public Dictionary<int, FinishBuyDelegate> dicFinishBuy = new Dictionary<int, FinishBuyDelegate>();//购买成功后回调
        public delegate void FinishBuyDelegate(int goodsId);


        /// <summary>
        /// 取消界面绑定
        /// </summary>
        public void CancleShoppingMallPanel()
        {
            // Unlike the other Cancle methods, this one also destroys the panel's GameObject
            // before dropping the reference.
            GameObject.Destroy(shoppingMallPanel.gameObject);
            shoppingMallPanel = null;
        }
        public void CancleFastBuyPanel()
        {
            fastBuyPanel = null;
        }
        public void CancleYuanBaoExchangePanel()
        {
            yuanBaoExchangePanel = null;
        }
        public void CancleSelectPayPanel()
        {
            selectPayPanel = null;
        }
        //道具购买跳转前的二级确认
        public void SendGoodsReq(Common.Cfg_Mall data, int buyNum = 1)
        {
            // A GoodsId of 0 stops here before anything is stored, so the previous pending
            // purchase stays.
            if (data.GoodsId == 0)
            {
                return;
            }
            nowBuyGoods = data;
            nowBuyGoodsNum = buyNum;
            switch (data.CostItemId)
            {
                //购买元宝时的处理
                case 3:
                    // Compares the player's Money3 with the price. If it is short, the dialog's
                    // confirm button calls BuyYuanBao. Otherwise ShowBoxByFCM is handed to
                    // ShowFcmMessageBox as its callback, and that callback shows the purchase
                    // dialog.
                    if (SOLMEREN.UserInfo.UserInfoModel.Instance.UserInfo.Money3 < data.CostItemNum)
                    {
                        MessageBox.Show(Common.CfgModel.Instance.GetErrMsg(14000220), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", BuyYuanBao);
                    }
                    else
                    {
                        UserInfo.UserInfoController.Instance.ShowFcmMessageBox(ShowBoxByFCM);
                    }
                    break;
                //折扣值的处理
                case 4:
                    UserInfo.UserInfoController.Instance.ShowFcmMessageBox(ShowBoxByFCM);
                    break;
                //在0点收取的商品
                case 6:
                    // While FcmStates is false, the only action offered is ShowRealName. Otherwise
                    // a status query goes out with the id and count instead of an immediate buy
                    // request.
                    if (UserInfo.UserInfoModel.Instance.FcmStates == false)
                    {
                        MessageBox.Show(Common.CfgModel.Instance.GetErrMsg(14000211), MessageBox.ButtonType.Back_Confirm, MessageBox.Skin.Normal, null, null, null, null, null, null, "立即防沉迷验证", ShowRealName);
                    }
                    else
                    {
                        ShoppingMallNet.Instance.SendGetGoodsStatusByGoodsIDReq(data.GoodsId, buyNum);
                    }
                    break;
                default:
                    if (data.CostItemId == 2 && data.MallType == 15 && SOLMEREN.Lib.YStorage.GetInt("shopIsConfirm" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id) == 1)
                    {
                        ToDoBuy(null);
                    }
                    else
                    {
                        if (data.CostItemId == 2 && data.MallType == 11)
                        {
                            // GiveItemNum / 24 uses integer division. For example, 168 gives "7"
                            // and 30 gives "1". The result is passed with the price as the two
                            // message arguments.
                            MessageBox.Show(Common.CfgModel.Instance.GetErrMsg(14000240, new[] { (data.GiveItemNum / 24).ToString(),
                                data.CostItemNum.ToString() }), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ToDoBuy);
                        }
                        else
                        {
                            // The title gets a count prefix only when more than one is bought. For
                            // example, buyNum 3 and title X give "3*X", while buyNum 1 gives just
                            // X.
                            MessageBox.Show(Common.CfgModel.Instance.GetErrMsg(14000210, (buyNum > 1 ? (buyNum + "*") : string.Empty) + data.GoodsTitle), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ToDoBuy);
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Static so it fits the dialog's callback signature; it reaches the controller through
        /// Instance and opens the mall on the YuanBao tab.
        /// </summary>
        public static void BuyYuanBao(GameObject button)
        {
            ShoppingMallController.Instance.ShowNormalMallPanel(MallType.YuanBao);
        }
        /// <summary>
        /// 确认选择购买商品
        /// </summary>
        /// <param name="button"></param>
        void ToDoBuy(GameObject button)
        {
            // Forwards to the int overload with the pending goods id and count stored by
            // SendGoodsReq.
            ToDoBuy(nowBuyGoods.GoodsId, nowBuyGoodsNum);
        }
        /// <summary>
        /// Only CostItemId 3 and 4 produce a dialog; for any other id this callback shows nothing
        /// and buys nothing.
        /// </summary>
        void ShowBoxByFCM(GameObject o)
        {
            int lanID = 14000210;
            if (nowBuyGoods.CostItemId == 3)
            {
                lanID = 14000210;
                MessageBox.Show(Common.CfgModel.Instance.GetErrMsg(lanID, nowBuyGoods.GoodsTitle), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ToDoBuy);
            }
            else if (nowBuyGoods.CostItemId == 4)
            {
                lanID = 14000230;
                // For CostItemId 4 the message takes two arguments, the cost amount and the goods
                // title.
                MessageBox.Show(Common.CfgModel.Instance.GetErrMsg(lanID, new[] { nowBuyGoods.CostItemNum.ToString(), nowBuyGoods.GoodsTitle }), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ToDoBuy);
            }

        }
        /// <summary>
        /// 发送支付请求
        /// </summary>
        /// <param name="goodsId"></param>
        public void ToDoBuy(int goodsId, int buyNum = 1)
        {
            // Only sends the request, with no local check of money or stock.
            ShoppingMallNet.Instance.SendBuyGoodsReq(goodsId, buyNum);
        }
        void ShowRealName(GameObject go)
        {
            UserInfo.UserInfoController.Instance.ShowRealName(false);
        }
        /// <summary>
        /// 显示道具购买商城主界面
        /// </summary>
        /// <param name="openMT">1表示主界面打开时显示 道具购买 页，2表示显示 兑换元宝页</param>
        public void ShowNormalMallPanel(MallType openMT = MallType.Gold)
        {
            //客户端不是时 只能打开金币商城
            if (openMT == MallType.YuanBao && !ShoppingMallModel.Instance.IsYuanBaoClient())
            {
                // IsYuanBaoClient returns false, so a request for the YuanBao tab always opens the
                // Gold tab instead.
                openMT = MallType.Gold;
            }
            shoppingMallPanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ShoppingMallPanel, true, false) as ShoppingMallPanel;
            // Show is a coroutine, so it runs on the panel's own MonoBehaviour, which keeps it
            // tied to the panel's lifetime.
            shoppingMallPanel.StartCoroutine(shoppingMallPanel.Show(openMT));
        }
        /// <summary>
        /// 刷新当前显示商城
        /// </summary>
        public void RefreshNormalMallPanel()
        {
            if (shoppingMallPanel != null)
            {
                // Does nothing while the mall is closed, because the reference is null then.
                shoppingMallPanel.RefreshShow(null);
            }
        }

        /// <summary>
        /// 快速购买
        /// </summary>
        /// <param name="goodsId">商品id</param>
        public void ShowFastBuyPanel(int goodsId, FinishBuyDelegate finishBuy = null)
        {
            // Goes on only when the config returned for the id has that same GoodsId. Otherwise
            // nothing opens and the callback is not registered.
            if (Common.CfgModel.Instance.GetCfgMall(goodsId).GoodsId == goodsId)
            {

                if (finishBuy != null)
                {
                    dicFinishBuy[goodsId] = finishBuy;
                }
                // With the flag off, the fast-buy panel opens with the goods config. With it on,
                // exactly one item is bought at once and no panel appears.
                if (GetToggleIsOn() == false)
                {
                    fastBuyPanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.FastBuyPanel, true, true) as FastBuyPanel;
                    fastBuyPanel.SetData(Common.CfgModel.Instance.GetCfgMall(goodsId));
                }
                else
                {
                    ShoppingMallController.Instance.ToDoBuy(goodsId, 1);
                }
            }
        }
        /// <summary>
        /// 获取本地Toggle的值
        /// </summary>
        /// <returns></returns>
        public bool GetToggleIsOn()
        {
            if (SOLMEREN.Lib.YStorage.HasKey("shopIsConfirm" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id) == false)
            {
                // On the first read for a user, 0 is written so the key exists; the method then
                // returns false.
                SetToggleIsOn(false);
            }
            // The key is per user, so Id 1001 reads "shopIsConfirm1001"; only a stored 1 counts as
            // on.
            int shopIsConfirm = SOLMEREN.Lib.YStorage.GetInt("shopIsConfirm" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id);
            return shopIsConfirm == 1;
        }
        /// <summary>
        /// 设置本地Toggle的值
        /// </summary>
        /// <returns></returns>
        public void SetToggleIsOn(bool isOn)
        {
            int shopIsConfirm = isOn == true ? 1 : 0;
            SOLMEREN.Lib.YStorage.SetInt("shopIsConfirm" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id, shopIsConfirm);
        }
        /// <summary>
        /// 快捷购买完成后回调
        /// </summary>
        /// <param name="goodsId"></param>
        public void ReceiveBuyFinish(int goodsId)
        {
            if (dicFinishBuy.ContainsKey(goodsId))
            {
                // The callback runs and is then removed, so each registration fires once. A later
                // finish for the same id does nothing unless a callback is registered again.
                dicFinishBuy[goodsId](goodsId);//回调
                dicFinishBuy.Remove(goodsId);
            }
        }

        //----购买成功后关闭界面回调--sta--
        public void AddCloseAfterSuccess(int goodsId, FinishBuyDelegate finishBuy = null)
        {
            // Same validity check and registration as ShowFastBuyPanel, but no panel opens and no
            // buy is sent.
            if (Common.CfgModel.Instance.GetCfgMall(goodsId).GoodsId == goodsId)
            {
                if (finishBuy != null)
                {
                    dicFinishBuy[goodsId] = finishBuy;
                }
            }
        }
        //----购买成功后关闭界面回调--end--
        /// <summary>
        /// 元宝兑换界面（兑换元宝）
        /// </summary>
        public void ShowYBExchangePanel()
        {
            yuanBaoExchangePanel = YuanBaoExchangePanel.Show() as YuanBaoExchangePanel;
            yuanBaoExchangePanel.RefreshExchangeYB(1);
        }
        /// <summary>
        /// 充值平台选择
        /// </summary>
        public void ShowPayPlatform(Common.Cfg_Mall data, int number, int pf = 0)//选择充值平台渠道----内嵌或公告封装
        {
            //如果pf有取值，则直接显示对应页面；否则按正常走
            int temPF = pf;
            // A pf of 0 means no forced page, so the model's JudgePayPlatform decides. It returns
            // 1 unless the stored last and current platforms match.
            if (pf == 0)
            {
                temPF = ShoppingMallModel.Instance.JudgePayPlatform();
            }
            switch (temPF)
            {
                case 1:
                    // Route 1 opens the selection panel. Routes 2 and 3 go to the SDK with the
                    // PayChannelType of the ServerSetPayParamDic entries keyed 1 and 2, which are
                    // PayType values from the server JSON. Those entries must already be parsed by
                    // ProcPayMethodJsonData.
                    selectPayPanel = SelectPayPanel.Show() as SelectPayPanel;
                    selectPayPanel.ShowSelectPayPanel(data, number);
                    break;
                case 2:
                    //unity内嵌
                    UNITY2SDK.instance.ChannelTypeChange(data, number, ShoppingMallModel.Instance.ServerSetPayParamDic[1].PayChannelType, 1);
                    break;
                case 3:
                    //公告封装
                    UNITY2SDK.instance.ChannelTypeChange(data, number, ShoppingMallModel.Instance.ServerSetPayParamDic[2].PayChannelType, 2);
                    break;
                // Any other route value does nothing.
                default:
                    break;
            }
        }
        /// <summary>
        /// 设置充值平台
        /// </summary>
        public void SetCurPlatform(PayPlatform pf)
        {
            // Because && binds before ||, this test is true whenever "last" or "cur" exists for
            // the user. For example, with cur 2, SetCurPlatform(1) leaves last 2 and cur 1.
            // Calling it with 1 again leaves last 1 and cur 1, which JudgePayPlatform treats as a
            // repeated choice.
            if (SOLMEREN.Lib.YStorage.HasKey("cur" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id) == true && SOLMEREN.Lib.YStorage.HasKey("last" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id) == false || SOLMEREN.Lib.YStorage.HasKey("last" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id) == true)
            {
                int cache = SOLMEREN.Lib.YStorage.GetInt("cur" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id);
                SOLMEREN.Lib.YStorage.SetInt("last" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id, cache);
            }
            SOLMEREN.Lib.YStorage.SetInt("cur" + SOLMEREN.UserInfo.UserInfoModel.Instance.Id, (int)pf);
        }
        /// <summary>
        /// 自动打开
        /// </summary>
        public void AutoShow()
        {
            // Checked in order: the daily gift icon first, then the first-buy special when its
            // icon is 1 and CanGet is 0, and only then the mall itself.
            if (SOLMEREN.DailyLiBao.DailyLiBaoModel.Instance.ShowIcon == 1)
            {
                NeedOpenMall = true;
                SOLMEREN.DailyLiBao.DailyLiBaoController.Instance.Show();
            }
            else if (SOLMEREN.FirstBuySpecial.FirstBuySpecialModel.Instance.ShowIcon == 1 && SOLMEREN.FirstBuySpecial.FirstBuySpecialModel.Instance.CanGet == 0)
            {
                NeedOpenMall = true;
                SOLMEREN.FirstBuySpecial.FirstBuySpecialController.Instance.Show();
            }
            else
            {
                ShowNormalMallPanel(MallType.YuanBao);
            }
        }
        /// <summary>
        /// 礼包按钮跳转
        /// </summary>
        /// <param name="goodsId"></param>
        public void BtnPanelByGoodsID(MallType goodsId)
        {
            // The MallType value picks which panel opens. The three TZJH types share one panel,
            // and unlisted values do nothing.
            switch (goodsId)
            {
                case MallType.WeekCard:
                    SOLMEREN.MonthCard.WeekCardController.Instance.ShowMonthCard();
                    break;
                case MallType.MonthCard:
                    SOLMEREN.MonthCard.MonthCardController.Instance.ShowMonthCard();
                    break;
                case MallType.XingYunFuDai:
                    SOLMEREN.LuckyBag.LuckyBagController.Instance.ShowLuckyBagPanel();
                    break;
                case MallType.ShouChong:
                    SOLMEREN.FirstBuyRecharge.FirstBuyRechargeController.Instance.Show();
                    break;
                case MallType.ChangWan:
                    SOLMEREN.HappyPlayBuyBags.HappyPlayBuyBagsController.Instance.Show();
                    break;
                case MallType.YaoYiYao:
                    SOLMEREN.ShakeYourPhone.ShakeYourPhoneController.Instance.DoOpenShakePanel();
                    break;
                case MallType.TZJH_Coin:
                case MallType.TZJH_Diamond:
                case MallType.TZJH_Cannon:
                    SOLMEREN.TouZiPlan.TouZiPlanController.Instance.Show();
                    break;
                case MallType.DailyLiBao:
                    SOLMEREN.DailyLiBao.DailyLiBaoController.Instance.Show();
                    break;
                case MallType.ZhiShengLiBao:
                    ZhiShengLiBaoCtrl.Instance.ShowUIPanel();
                    break;
                default:
                    break;
            }
        }
    }
}
