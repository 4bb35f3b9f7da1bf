/*
 * Handles the shop's network traffic. The constructor registers reply handlers and a user-enter
 * listener, send methods build and post requests, and handlers deserialize replies and route them
 * to the model, the payment SDK, message boxes and other modules' refresh requests. Paid items go
 * through a status check first, and a positive reply starts SDK payment. Purchases through the buy
 * request get a reply that triggers refreshes by mall type. The timed gift list is requested on
 * user enter and on each system-time reply, and list replies and updates are passed to
 * ShoppingMallModel.
 */
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.MonthCard;
using SOLMEREN.DailyLiBao;
using SOLMEREN.ChangeCannon;
using SOLMEREN.HappyPlayBuyBags;
using SOLMEREN.LuckyBag;
using SOLMEREN.FirstBuyRecharge;
using SOLMEREN.Lib;

namespace SOLMEREN.ShoppingMall
{
    public class ShoppingMallNet : Singleton<ShoppingMallNet>
    {


        public ShoppingMallNet()
		{
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.BuyMallGoodsRepId, CallBack_ProtoBuff_BuyMallGoodsServer);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetGoodsStatusByGoodsIdrepId, CallBack_ProtoBuff_GetGoodsStatusByGoodsIdrepId);

			//进入主界面,请求限时礼包数据
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (object o) =>
			{
				SendLimitMallListReq();
			});

            // A system-time reply also re-requests the timed gift list, in addition to the
            // user-enter trigger above.
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetSystemTimeRepId, GetSystemTimeRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.LimitMallListRepId, CallBack_ProtoBuff_LimitMallListRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.LimitMallListUpdId, CallBack_ProtoBuff_LimitMallListUpd);
        }

		void GetSystemTimeRep(byte[] _msgData)
		{
            SendLimitMallListReq();
		}

        /// <summary>
        /// 发送支付时的状态
        /// </summary>
        /// <param name="goodsId">Goods identifier.</param>
        /// <param name="buyNum">Buy number.</param>
        public void SendGetGoodsStatusByGoodsIDReq(int goodsId, int buyNum)
        {
            // Guest logins on the vivo channel are stopped before any request is sent; the confirm
            // button leads to logout so the user can bind an account.
            if (SOLMEREN.Login.LoginController.guestThirdLoginType == (int)Login.ThirdLoginType.GuestLogIn && Lib.ProductSetting.cpsId == SOLMEREN.Lib.CpsN.vivo)
            {
                Common.View.MessageBox.Show("您的账户是游客登录，无法充值，请绑定VIVO的账户进行充值。是否返回登录绑定？", Common.View.MessageBox.ButtonType.Back_Confirm, Common.View.MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", OnGoLoginPanel);
                return;
            }

            Msg.GetGoodsStatusByGoodsIDReq data = new Msg.GetGoodsStatusByGoodsIDReq();
            
            data.GoodsID = goodsId;
            data.ItemNum = buyNum;
            data.Pf = SdkConnect.UNITY2SDK.instance.GetPlatform();

			SOLMEREN.SocketManager.Instance.SendMsg(Msg.PCK.GetGoodsStatusByGoodsIdreqId, data);
		}

        void OnGoLoginPanel(GameObject go)
        {
            // Logout runs only when ManagerRoot exists; otherwise the button does nothing.
            if (ManagerRoot.Instance != null)
            {
                ManagerRoot.Instance.DoLogout(go);
            }
        }

		private void CallBack_ProtoBuff_GetGoodsStatusByGoodsIdrepId(byte[] _msgData)
		{
			Msg.GetGoodsStatusByGoodsIDRep data = SocketManager.ProtoBuf_Deserialize<Msg.GetGoodsStatusByGoodsIDRep>(_msgData);
			if (data.Tag == 1)
			{
                // Payment starts only when both the reply tag and the status are 1. The pay-method
                // data goes to the model before the SDK call, and the mall config is looked up
                // again from the returned goods id.
                if (data.Status == 1)
                {
                    int goodsId = data.GoodsID;
                    int buyNum = data.ItemNum;
                    

                    Singleton<ShoppingMallModel>.Instance.ProcPayMethodJsonData(data.PayMethod);

                    SdkConnect.UNITY2SDK.instance.Pay(CfgModel.Instance.GetCfgMall(goodsId), buyNum);
                }
                else
                {
                    // A tag of 1 with any other status shows the server's message, the same as the
                    // failure branch below.
                    Common.View.MessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgId, data.MsgParam), Common.View.MessageToast.speed.normal, "FFFFFF");
                }
			}
			else
			{
				Common.View.MessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgId, data.MsgParam), Common.View.MessageToast.speed.normal, "FFFFFF");
			}
		}


        /// <summary>
        /// The reply arrives as BuyMallGoodsRepId and is handled in
        /// CallBack_ProtoBuff_BuyMallGoodsServer.
        /// </summary>
        public void SendBuyGoodsReq(int goodsId, int buyNum)
		{
			Msg.BuyMallGoodsReq sendData = new Msg.BuyMallGoodsReq();

			sendData.GoodsId        = goodsId;
			sendData.Count  		= buyNum;

			SocketManager.Instance.SendMsg(Msg.PCK.BuyMallGoodsReqId, sendData);
		}

		private void CallBack_ProtoBuff_BuyMallGoodsServer(byte[] _msgData)
		{
			Msg.BuyMallGoodsRep data = SocketManager.ProtoBuf_Deserialize<Msg.BuyMallGoodsRep>(_msgData);
            // Web.Close runs before the tag check, so it happens on both success and failure.
            Web.Close();
			if (data.Tag == 1)
			{
                int mallType = CfgModel.Instance.GetCfgMall(data.GoodsId).MallType;
                // Gold purchases get a short toast; every other type gets a message box whose
                // buttons all run the recharge-confirm check below.
                if (mallType == (int)MallType.Gold)
                {
                    Common.View.MessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgId, data.MsgParam), Common.View.MessageToast.speed.normal, "FFFFFF");
                }
                else
                {
                    string text = CfgModel.Instance.GetErrMsg(data.MsgId, data.MsgParam);
                    Common.View.MessageBox.Show(text, Common.View.MessageBox.ButtonType.Confirm, Common.View.MessageBox.Skin.Normal, "关闭", OnClose, null, "取消", OnBack, null, "确定", OnConfirm);
                }

                // After the notice, the mall type picks which module to refresh, e.g. a MonthCard
                // purchase re-requests month-card info, and cannon skin or rate purchases
                // re-request owned skins. Types not listed refresh nothing extra.
                switch ((MallType)mallType)
                {
                case MallType.ZuanShi:
                    SOLMEREN.UserInfo.UserInfoNet.Instance.SendMoreInfo();
                    break;
                case MallType.MonthCard:
                    SOLMEREN.MonthCard.MonthCardNet.Instance.SendMothCardInfoReq();
                    break;
                case MallType.WeekCard:
                    SOLMEREN.MonthCard.WeekCardNet.Instance.SendMothCardInfoReq();
                    break;
                case MallType.XingYunFuDai:
                    SOLMEREN.LuckyBag.LuckyBagNet.Instance.SendLuckyBagRemainTime();
                    break;
                case MallType.ShouChong:
                    SOLMEREN.FirstBuyRecharge.FirstBuyRechargeNet.Instance.SendFirstChargeRewardStatus();
                    break;
                case MallType.ChangWan:
                    SOLMEREN.HappyPlayBuyBags.HappyPlayBuyBagsNet.Instance.SendGetAlreadyBuyGoodsId();
                    break;
                case MallType.DailyLiBao:
                    SOLMEREN.DailyLiBao.DailyLiBaoNet.Instance.SendDailyLiBaoStatusReq();
                    break;
                case MallType.CannonSkinBuy:
                case MallType.CannonRate:
                    SOLMEREN.ChangeCannon.ChangeCannonNet.Instance.SendUserCannonSkinReq();
                    break;
                case MallType.Yueka:
                case MallType.Retriever_Pack:                           // 捕鱼大师购买(尊享包)
                case MallType.Gold:
                case MallType.BMLabradorRetrieverYueKa_Pack:        //拉布拉多寻回犬月卡
                    ShoppingMallController.Instance.ReceiveBuyFinish(data.GoodsId);
                    break;

                case MallType.Mall7ChargeReward:
                    ShoppingMallController.Instance.ReceiveBuyFinish(data.GoodsId);
                    SeaGoldActivityNet.Instance.GetSevenChargeData();
                    break;
                case MallType.ZhiShengLiBao:
                    Singleton<ZhiShengLiBaoCtrl>.Instance.ClosePanel(data.GoodsId);
                    break;
                default:
                    break;
                }

              
				// Bag and user info are refreshed after every successful purchase, whatever its
				// type.
				SOLMEREN.Bag.BagNet.Instance.Send_GetUserBagReq();
                SOLMEREN.UserInfo.UserInfoNet.Instance.Send();
			}
			else if (data.ItemId == 1)
		    {
                Common.View.MessageBox.Show(CfgModel.Instance.GetErrMsg(10000210), Common.View.MessageBox.ButtonType.Back_Confirm_Close, Common.View.MessageBox.Skin.Normal, null, null, null, null, null, null, CfgModel.Instance.GetErrMsg(10000201), notEnoughGoldCallback);
			}
			else if (data.ItemId == 2)
			{
                Common.View.MessageBox.Show(CfgModel.Instance.GetErrMsg(10000200), Common.View.MessageBox.ButtonType.Back_Confirm_Close, Common.View.MessageBox.Skin.Normal, null, null, null, null, null, null, CfgModel.Instance.GetErrMsg(10000201), notEnoughZuanShiCallback);
			}
			else
			{
				Common.View.MessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgId, data.MsgParam), Common.View.MessageToast.speed.normal, "FFFFFF");
			}
        }

        void OnClose(GameObject o)
        {
            // Each of the three message-box buttons shows ChongZhiMessageBox only while the stored
            // HasChongZhiConfirm flag is false.
            if (!Lib.YStorage.HasChongZhiConfirm)
            {
                ChongZhiMessageBox.Show();
            }
        }

        void OnBack(GameObject o)
        {
            if (!Lib.YStorage.HasChongZhiConfirm)
            {
                ChongZhiMessageBox.Show();
            }
        }

        void OnConfirm(GameObject o)
        {
            if (!Lib.YStorage.HasChongZhiConfirm)
            {
                ChongZhiMessageBox.Show();
            }
        }

        /// <summary>
        /// Opens the ZuanShi section of the normal mall from the prompt shown when the reply's
        /// ItemId was 2.
        /// </summary>
        void notEnoughZuanShiCallback(GameObject button)
        {
            ShoppingMallController.Instance.ShowNormalMallPanel(MallType.ZuanShi);
        }

        void notEnoughGoldCallback(GameObject button)
        {
            ShoppingMallController.Instance.ShowNormalMallPanel(MallType.Gold);
        }


        /// <summary>
        /// 获取限时礼包
        /// </summary>
        public void SendLimitMallListReq()
        {
            YLog.Error("请求商城礼包的数据");

            // The request carries no body; CallBack_ProtoBuff_LimitMallListRep handles the reply.
            SocketManager.Instance.SendMsg(Msg.PCK.LimitMallListReqId);
        }

        void CallBack_ProtoBuff_LimitMallListRep(byte[] _msgData)
        {
            Msg.LimitMallListRep data = SocketManager.ProtoBuf_Deserialize<Msg.LimitMallListRep>(_msgData);

            // The full list is handed to the model; individual changes arrive through the update
            // handler below.
            Singleton<ShoppingMallModel>.Instance.GetLiBaoMallLst(data);
        }

        void CallBack_ProtoBuff_LimitMallListUpd(byte[] _msgData)
        {
            Msg.LimitMallListUpd data = SocketManager.ProtoBuf_Deserialize<Msg.LimitMallListUpd>(_msgData);

            // This is the same model entry point that MallGoodsItemPanel uses with UpdType 2 when
            // a gift's countdown ends.
            Singleton<ShoppingMallModel>.Instance.UpdLstLiBao(data);
        }
    }
}
