/*
 * Shows a confirmation panel for one item in one of three modes: giving it away by nickname,
 * buying it, or using it. The ConformType passed to SetInfo picks the mode. SetInfo must run
 * before any button fires, because it stores the item in thisItemInfo and points NumsLabel at the
 * quantity label of the active mode. Every add, subtract, max and confirm handler reads and
 * rewrites that label, so it is the only record of the chosen quantity. Confirm handlers parse the
 * label and send a request through BagNet or ShoppingMallController, and buy and use first go
 * through ShowFcmMessageBox with a callback.
 */
using UnityEngine;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Bag;
using SOLMEREN.ShoppingMall;
using SOLMEREN.BindingPhone;

namespace SOLMEREN
{
    namespace UserInfo
    {
        public class ItemConform : BasePanel
        {
            public GameObject zhezhao;
            public GameObject BtnClose;
            public GameObject Info;
            public GameObject SongConform;
            public GameObject BuyConform;
            public GameObject UseConform;

            /// <summary>
            /// Quantity label of whichever sub-panel SetInfo activated; it holds the amount as
            /// text, and each handler parses it with int.Parse.
            /// </summary>
            private GameObject NumsLabel;
            /// <summary>
            /// Item set by SetInfo and read by every handler; it is null until SetInfo has run.
            /// </summary>
            private Cfg_Item thisItemInfo;
            public void Start()
            {
                UIEventListener.Get(BtnClose).onClick = OnClose;
            }

            public void OnClose(GameObject go)
            {
                UIManager.GetInstance.CloseWin(this);
                // Only closes from give mode are recorded; closing buy or use mode records
                // nothing.
                if (SongConform.activeInHierarchy)
                {
                    ClickMonitor.recordClick(ClickMonitorType.Bag_give_close);
                }
            }

            public void SetInfo(Cfg_Item itemInfo, ConformType type)
            {
                thisItemInfo = itemInfo;
                int CurCount = Singleton<UserItemsModel>.Instance.GetCountById(itemInfo.ID);
                // mall is only read in buy mode, for the cost icon and the total price.
                Cfg_Mall mall = Singleton<CfgModel>.Instance.GetCfgMall(itemInfo.GoodsId);

                Info.transform.Find("Icon").GetComponent<UISprite>().spriteName = "" + itemInfo.PicID;
                Info.transform.Find("IconBg").GetComponent<UISprite>().spriteName = ViewUtil.GetImageByFrameType(itemInfo.FrameLevel);
                Info.transform.Find("Name").GetComponent<UILabel>().text = itemInfo.ItemName;

                Info.transform.Find("Num").GetComponent<UILabel>().text = "" + CurCount;


                // All three sub-panels are hidden first so that only the one matching type is
                // visible, even when the panel is reused with another mode.
                SongConform.SetActive(false);
                BuyConform.SetActive(false);
                UseConform.SetActive(false);

                if (type == ConformType.SongConform)
                {
                    UIEventListener.Get(SongConform.transform.Find("BtnSong").gameObject).onClick = OnSong;
                    UIEventListener.Get(SongConform.transform.Find("BtnAdd").gameObject).onClick = OnAdd;
                    UIEventListener.Get(SongConform.transform.Find("BtnMin").gameObject).onClick = onMin;
                    NumsLabel = SongConform.transform.Find("NumController/Num").gameObject;
                    // Give mode starts at one trade unit, e.g. a TradeCount of 10 shows 10.
                    NumsLabel.GetComponent<UILabel>().text = "" + itemInfo.TradeCount;
                    SongConform.SetActive(true);
                }
                if (type == ConformType.BuyConform)
                {
                    BuyConform.transform.Find("Price/Icon").GetComponent<UISprite>().spriteName = "" + mall.CostItemId;
                    // The total shown is BuyCount times the mall unit cost, e.g. BuyCount 5 and
                    // CostItemNum 20 show 100.
                    BuyConform.transform.Find("Price/Num").GetComponent<UILabel>().text = "" + (itemInfo.BuyCount * mall.CostItemNum);
                    UIEventListener.Get(BuyConform.transform.Find("BtnBuy").gameObject).onClick = OnBuy;
                    UIEventListener.Get(BuyConform.transform.Find("BtnAdd").gameObject).onClick = OnBuyAdd;
                    UIEventListener.Get(BuyConform.transform.Find("BtnMin").gameObject).onClick = onBuyMin;
                    NumsLabel = BuyConform.transform.Find("NumController/Num").gameObject;
                    NumsLabel.GetComponent<UILabel>().text = "" + itemInfo.BuyCount;
                    BuyConform.SetActive(true);
                }
                if (type == ConformType.UseConform)
                {
                    UIEventListener.Get(UseConform.transform.Find("BtnUse").gameObject).onClick = OnUse;
                    UIEventListener.Get(UseConform.transform.Find("BtnMax").gameObject).onClick = OnMax;
                    // Use mode shares OnAdd and onMin with give mode, so its steps also follow
                    // TradeCount.
                    UIEventListener.Get(UseConform.transform.Find("BtnAdd").gameObject).onClick = OnAdd;
                    UIEventListener.Get(UseConform.transform.Find("BtnMin").gameObject).onClick = onMin;
                    NumsLabel = UseConform.transform.Find("NumController/Num").gameObject;
                    // Use mode always starts at 1, whatever TradeCount or stock is.
                    NumsLabel.GetComponent<UILabel>().text = "1";
                    UseConform.SetActive(true);
                }
            }
            private void OnConfirmBuy(GameObject go)
            {
                
                // The mall entry is looked up again from GoodsId, and the quantity is whatever the
                // buy label shows at confirm time.
                Cfg_Mall mall = Singleton<CfgModel>.Instance.GetCfgMall(thisItemInfo.GoodsId);
                Singleton<ShoppingMallController>.Instance.SendGoodsReq(mall, int.Parse(NumsLabel.GetComponent<UILabel>().text));
            }
            private void OnBuy(GameObject go)
            {
                // The purchase request is not sent here; OnConfirmBuy is handed to
                // ShowFcmMessageBox as the delegate that sends it.
                Singleton<UserInfoController>.Instance.ShowFcmMessageBox(new UIEventListener.VoidDelegate(OnConfirmBuy));
            }
            private void OnSong(GameObject go)
            {
                // An empty nickname stops the gift and shows error 11000028 instead.
                if (SongConform.transform.Find("InputId").GetComponent<UIInput>().value != string.Empty)
                {
                    // When the SengWithBinding switch is on, a gift needs BindingPhoneStates to be
                    // true; otherwise the binding phone panel opens with 2 and nothing is sent.
                    if (Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.SengWithBinding))
                    {
                        if (Singleton<UserInfoModel>.Instance.BindingPhoneStates)
                        {
                            Msg.GiveItemByNickReq req = new Msg.GiveItemByNickReq();
                            req.ItemId = thisItemInfo.ID;
                            // ItemNum is the current label value, so the amount is whatever the
                            // add, subtract and max buttons left there.
                            req.ItemNum = int.Parse(NumsLabel.GetComponent<UILabel>().text);
                            req.GiveUserNick = SongConform.transform.Find("InputId").GetComponent<UIInput>().value;

                            Singleton<BagNet>.Instance.Send_GiveItemByNickReq(req);
                        }
                        else
                        {
                            Singleton<BindingPhoneController>.Instance.Show(2);
                        }
                    }
                    else
                    {
                        // With the switch off, the same request is sent without the phone check.
                        Msg.GiveItemByNickReq req = new Msg.GiveItemByNickReq();
                        req.ItemId = thisItemInfo.ID;
                        req.ItemNum = int.Parse(NumsLabel.GetComponent<UILabel>().text);
                        req.GiveUserNick = SongConform.transform.Find("InputId").GetComponent<UIInput>().value;

                        Singleton<BagNet>.Instance.Send_GiveItemByNickReq(req);
                    }
                }
                else
                {
                    MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(11000028), MessageToast.speed.normal, "FFFFFF");
                }
            }
            private void OnConfirmUse(GameObject go)
            {
                OpenItemReq req = new OpenItemReq();
                req.ItemId = thisItemInfo.ID;
                // The quantity comes from the shared label, so it reflects the last add, subtract
                // or max step in use mode.
                req.ItemNum = int.Parse(NumsLabel.GetComponent<UILabel>().text);
                Singleton<BagNet>.Instance.Send_OpenItemReq(req);
            }
            private void OnUse(GameObject go)
            {

                // As with buying, the open request is sent only from the OnConfirmUse delegate
                // passed to ShowFcmMessageBox.
                Singleton<UserInfoController>.Instance.ShowFcmMessageBox(new UIEventListener.VoidDelegate(OnConfirmUse));
            }

            /// <summary>
            /// Sets the label to the largest multiple of the trade unit that does not exceed stock,
            /// e.g. stock 25 and TradeCount 10 give 20. A TradeCount of 0 or less counts as 1, and
            /// stock of 0 or less gives 0.
            /// </summary>
            private void OnMax(GameObject go)
            {
                int CurCount = Singleton<UserItemsModel>.Instance.GetCountById(thisItemInfo.ID);
                int TradeCount = thisItemInfo.TradeCount > 0 ? thisItemInfo.TradeCount : 1;
                if (CurCount > 0)
                {
                    NumsLabel.GetComponent<UILabel>().text = "" + (CurCount / TradeCount) * TradeCount;
                }
                else
                {
                    NumsLabel.GetComponent<UILabel>().text = "0";
                }
                if (SongConform.activeInHierarchy)
                {
                    ClickMonitor.recordClick(ClickMonitorType.Bag_give_count_max);
                }
            }

            /// <summary>
            /// Steps the quantity down by one trade unit but never below one unit, e.g. with
            /// TradeCount 10 a label of 30 becomes 20 and a label of 10 stays 10.
            /// </summary>
            private void onMin(GameObject go)
            {
                int CurCount = Singleton<UserItemsModel>.Instance.GetCountById(thisItemInfo.ID);
                int iTemp = int.Parse(NumsLabel.GetComponent<UILabel>().text);
                int TradeCount = thisItemInfo.TradeCount > 0 ? thisItemInfo.TradeCount : 1;
                iTemp -= TradeCount;
                if (iTemp > 0)
                {
                    NumsLabel.GetComponent<UILabel>().text = "" + iTemp;
                }
                else
                {
                    NumsLabel.GetComponent<UILabel>().text = TradeCount.ToString();
                }
                if (SongConform.activeInHierarchy)
                {
                    ClickMonitor.recordClick(ClickMonitorType.Bag_give_count_del);
                }
            }

            /// <summary>
            /// Steps the quantity up by one trade unit but clamps it to the largest whole multiple
            /// of the unit within stock. For example, with TradeCount 10, stock 25 and a label of
            /// 20, the sum is 30, which is above 25, so 20 is shown.
            /// </summary>
            private void OnAdd(GameObject go)
            {
                int CurCount = Singleton<UserItemsModel>.Instance.GetCountById(thisItemInfo.ID);
                int iTemp = int.Parse(NumsLabel.GetComponent<UILabel>().text);
                int TradeCount = thisItemInfo.TradeCount > 0 ? thisItemInfo.TradeCount : 1;
                iTemp += TradeCount;
                if (iTemp > CurCount)
                {
                    NumsLabel.GetComponent<UILabel>().text = "" + (CurCount / TradeCount) * TradeCount;
                }
                else
                {
                    NumsLabel.GetComponent<UILabel>().text = "" + iTemp;
                }
                if (SongConform.activeInHierarchy)
                {
                    ClickMonitor.recordClick(ClickMonitorType.Bag_give_count_add);
                }
            }

            /// <summary>
            /// Steps the buy quantity down by BuyCount and recomputes the price, with BuyCount as
            /// the floor; e.g. with BuyCount 5, a label of 15 becomes 10 and a label of 10 becomes
            /// 5.
            /// </summary>
            private void onBuyMin(GameObject go)
            {
                int CurCount = Singleton<UserItemsModel>.Instance.GetCountById(thisItemInfo.ID);
                int iTemp = int.Parse(NumsLabel.GetComponent<UILabel>().text);
                iTemp -= thisItemInfo.BuyCount;
                if (iTemp > thisItemInfo.BuyCount)
                {
                    NumsLabel.GetComponent<UILabel>().text = "" + iTemp;
                    BuyConform.transform.Find("Price/Num").GetComponent<UILabel>().text = "" + (iTemp * Singleton<CfgModel>.Instance.GetCfgMall(thisItemInfo.GoodsId).CostItemNum);
                }
                else
                {
                    NumsLabel.GetComponent<UILabel>().text = "" + thisItemInfo.BuyCount;
                    BuyConform.transform.Find("Price/Num").GetComponent<UILabel>().text = "" + (thisItemInfo.BuyCount * Singleton<CfgModel>.Instance.GetCfgMall(thisItemInfo.GoodsId).CostItemNum);
                }
            }

            /// <summary>
            /// Steps up by BuyCount with no upper limit, since stock is not checked for purchases,
            /// and sets the price to quantity times CostItemNum; e.g. 10 becomes 15, priced 300 at
            /// CostItemNum 20.
            /// </summary>
            private void OnBuyAdd(GameObject go)
            {
                int CurCount = Singleton<UserItemsModel>.Instance.GetCountById(thisItemInfo.ID);
                int iTemp = int.Parse(NumsLabel.GetComponent<UILabel>().text);
                iTemp += thisItemInfo.BuyCount;
                NumsLabel.GetComponent<UILabel>().text = "" + iTemp;
                BuyConform.transform.Find("Price/Num").GetComponent<UILabel>().text = "" + (iTemp * Singleton<CfgModel>.Instance.GetCfgMall(thisItemInfo.GoodsId).CostItemNum);
            }

            /// <summary>
            /// Tells UserInfoController through CancelItemConformPanel that this panel has exited.
            /// </summary>
            public override void OnExit()
            {
                Singleton<UserInfoController>.Instance.CancelItemConformPanel();
            }
        }
    }
}
