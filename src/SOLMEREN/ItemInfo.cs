/*
 * Shows one item's icon, frame, count, name, price and description, and offers give, buy and use
 * buttons when the item's config and user state allow them. Each visible button carries the item
 * through GameObjectData, and its handler reads it back and runs its own checks. If the checks
 * pass, the handler closes this panel and opens ItemConform in the matching mode through
 * UserInfoController. A failed check shows a toast and leaves this panel open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Bag;

namespace SOLMEREN
{
    namespace UserInfo
    {
        public class ItemInfo : BasePanel
        {
            public GameObject zhezhao;
            public GameObject BtnClose;
            public GameObject Info;

            public GameObject BtnSong;
            public GameObject BtnBuy;
            public GameObject BtnUse;
            public void Start()
            {
                UIEventListener.Get(BtnClose).onClick = OnClose;
            }

            void OnClose(GameObject go)
            {
                UIManager.GetInstance.CloseWin(this);
            }

            /// <summary>
            /// When isNoButton is true, count replaces the owned count in the Num label, and all
            /// buttons are hidden at the end, after the layout below has run.
            /// </summary>
            public void SetInfo(Cfg_Item itemInfo, bool isNoButton = false, int count = 0)
            {
                int CurCount = Singleton<UserItemsModel>.Instance.GetCountById(itemInfo.ID);
                Cfg_Mall mall = Singleton<CfgModel>.Instance.GetCfgMall(itemInfo.GoodsId);
                Info.transform.Find("Icon").GetComponent<UISprite>().spriteName = "" + itemInfo.PicID;
                Info.transform.Find("IconBg").GetComponent<UISprite>().spriteName = ViewUtil.GetImageByFrameType(itemInfo.FrameLevel);
                if (isNoButton)
                {
                    CurCount = count;
                }
                Info.transform.Find("Num").GetComponent<UILabel>().text = CurCount.ToString();
                Info.transform.Find("Name").GetComponent<UILabel>().text = itemInfo.ItemName;

                // A unit cost of zero or less hides the price. Otherwise the price reads as the
                // total for one lot, a slash, then the lot size and unit; e.g. CostItemNum 20,
                // BuyCount 5 and unit "x" give "100/5x".
                if (mall.CostItemNum <= 0)
                {
                    Info.transform.Find("Price").gameObject.SetActive(false);
                }
                else
                {
                    SOLMEREN.Common.Cfg_Item costItem = Singleton<CfgModel>.Instance.GetCfgItem(mall.CostItemId);
                    Info.transform.Find("Price").GetComponent<UILabel>().text = (mall.CostItemNum * itemInfo.BuyCount) + "/" + itemInfo.BuyCount+ itemInfo.ItemUnit;
                    Info.transform.Find("Price/PriceIcon").GetComponent<UISprite>().spriteName = "" + Singleton<CfgModel>.Instance.GetCfgItem(mall.CostItemId).PicID;
                }

                Info.transform.Find("Description").GetComponent<UILabel>().text = itemInfo.Description;
                // All buttons are hidden first and only those whose condition holds come back, so
                // nothing from an earlier item stays visible.
                BtnSong.SetActive(false);
                BtnBuy.SetActive(false);
                BtnUse.SetActive(false);
                List<GameObject> goList = new List<GameObject>();
                // The give button needs AllowTrade to be 1 and SendItemReqStates to be set on the
                // user model.
                if ( itemInfo.AllowTrade == 1 && Singleton<UserInfoModel>.Instance.SendItemReqStates)
                {
                    BtnSong.SetActive(true);
                    UIEventListener.Get(BtnSong).onClick = OnSong;
                    // The item is stored on the button, so OnSong reads it from the clicked object
                    // rather than from a field.
                    GameObjectData.Get(BtnSong).SetValue(itemInfo);
                    goList.Add(BtnSong);
                }
                if (itemInfo.AllowBuyInBag == 1)
                {
                    BtnBuy.SetActive(true);
                    UIEventListener.Get(BtnBuy).onClick = OnBuy;
                    GameObjectData.Get(BtnBuy).SetValue(itemInfo);
                    goList.Add(BtnBuy);
                }
                // Only items whose ItemType is 350 get a use button.
                if (itemInfo.ItemType == 350)
                {
                    BtnUse.SetActive(true);
                    UIEventListener.Get(BtnUse).onClick = OnUse;
                    GameObjectData.Get(BtnUse).SetValue(itemInfo);
                    goList.Add(BtnUse);
                }
                // One button is centred at x 0, and two are placed at x -270 and 270, keeping
                // their y; with none or three, positions are left as they are.
                switch (goList.Count)
                {
                    case 1:
                        goList[0].transform.localPosition = new Vector3(0, goList[0].transform.localPosition.y);
                        goList[0].SetActive(true);
                        break;
                    case 2:
                        goList[0].transform.localPosition = new Vector3(-270, goList[0].transform.localPosition.y);
                        goList[1].transform.localPosition = new Vector3(270, goList[1].transform.localPosition.y);
                        goList[0].SetActive(true);
                        goList[1].SetActive(true);
                        break;
                    default: break;
                }

                if (isNoButton)
                {
                    BtnBuy.SetActive(false);
                    BtnSong.SetActive(false);
                    BtnUse.SetActive(false);
                }
            }

            private void OnUse(GameObject go)
            {
                Cfg_Item itemInfo = (Cfg_Item)GameObjectData.Get(go).GetValue();
                // Both checks must pass before ItemConform opens. The VIP level must reach
                // UseLimitVip, and CurMultiple must be strictly above UseLimitMultiple, so an
                // equal value is refused with error 519.
                if (Singleton<UserInfoModel>.Instance.UserInfo.Vip < itemInfo.UseLimitVip)
                {
                    MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(518), MessageToast.speed.normal, "FFFFFF");
                }
                else if (Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple <= itemInfo.UseLimitMultiple)
                {
                    MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(519), MessageToast.speed.normal, "FFFFFF");
                }
                else
                {
                    OnClose(null);
                    Singleton<UserInfoController>.Instance.ShowItemConform(itemInfo, ConformType.UseConform);
                }
                // The click is recorded whether or not the checks passed.
                ClickMonitor.recordClick(ClickMonitorType.Bag_use);
            }
            /// <summary>
            /// Buying has no checks here; the panel closes and ItemConform opens in buy mode.
            /// </summary>
            private void OnBuy(GameObject go)
            {
                Cfg_Item itemInfo = (Cfg_Item)GameObjectData.Get(go).GetValue();
                OnClose(null);
                Singleton<UserInfoController>.Instance.ShowItemConform(itemInfo, ConformType.BuyConform);
            }
            private void OnSong(GameObject go)
            {
                Cfg_Item itemInfo = (Cfg_Item)GameObjectData.Get(go).GetValue();
                // Owning fewer than one trade unit shows error 520 with TradeCount filled in, and
                // a VIP level below TradeLimitVip shows error 518.
                if (Singleton<UserItemsModel>.Instance.GetCountById(itemInfo.ID) < itemInfo.TradeCount)
                {
                    MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(520, itemInfo.TradeCount.ToString()), MessageToast.speed.normal, "FFFFFF");
                }
                else if (Singleton<UserInfoModel>.Instance.UserInfo.Vip < itemInfo.TradeLimitVip)
                {
                    MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(518), MessageToast.speed.normal, "FFFFFF");
                }
                else
                {
                    OnClose(null);
                    Singleton<UserInfoController>.Instance.ShowItemConform(itemInfo, ConformType.SongConform);
                }
                ClickMonitor.recordClick(ClickMonitorType.Bag_give);
            }
            /// <summary>
            /// Tells UserInfoController through CancelItemInfoPanel that this panel has exited.
            /// </summary>
            public override void OnExit()
            {
                Singleton<UserInfoController>.Instance.CancelItemInfoPanel();
            }
        }
    }
}
