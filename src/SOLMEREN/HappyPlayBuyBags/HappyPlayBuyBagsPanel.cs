using System;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.HappyPlayBuyBags
{
    /// <summary>
    /// Shows three mall bundles as pages of a grid, ordered by ascending goods id. Show first
    /// applies purchase state, then fills icons, counts and prices from HappyPlayBuyBagsModel.
    /// Applying purchase state hides bought tiers, cuts the page count and dots, and closes the
    /// panel when all three are bought. Paging slides the grid with a TweenPosition by one cell
    /// width. nowPage persists between Show calls and is reset when it exceeds the page count. Buy
    /// buttons carry their Cfg_Mall and send a quantity-1 request through ShoppingMallController.
    /// </summary>
    public class HappyPlayBuyBagsPanel : BasePanel
    {
        public GameObject btnClose;
        public GameObject grid;
        public GameObject btnLeft;
        public GameObject btnRight;

        /// <summary>
        /// LstItemsContent loops over downLevalIcons.Length and uses the same index for the middle
        /// and high arrays and for each bundle's item list. All of them need at least that many
        /// entries.
        /// </summary>
        public UISprite[] downLevalIcons;
        public UISprite[] middleLevelIcons;
        public UISprite[] highLevelIcons;

        public UILabel[] downLecelNums;
        public UILabel[] middleLevelNums;
        public UILabel[] highLevelNums;
        /// <summary>
        /// Price arrays are indexed by tier, 0 to 2, not by item.
        /// </summary>
        public UILabel[] txtGoldPrice;
        public UILabel[] nowPrice;
        public UILabel[] nowPriceDes;
        public UILabel[] fullPrice;

        /// <summary>
        /// One entry per tier in sorted order; a bought tier's entry is deactivated.
        /// </summary>
        public GameObject[] levelOnOffSwitch;

        public GameObject[] btnBuy;

        /// <summary>
        /// Page indicators, hidden from the last index down as goods are bought.
        /// </summary>
        public GameObject[] dot;
        private Dictionary<int, List<GoodsItem>> dicGoodsItems = new Dictionary<int, List<GoodsItem>>();
        /// <summary>
        /// allPage is 3 minus the bought count; nowPage is 1-based.
        /// </summary>
        private int allPage = 3;
        private int nowPage = 1;

        public void Start()
        {
            UIEventListener.Get(btnLeft).onClick = onLeft;
            UIEventListener.Get(btnRight).onClick = onRight;
            UIEventListener.Get(btnClose).onClick = OnClose;

            for (int i = 0; i < btnBuy.Length; i++)
            {
                // Every buy button shares one handler; the bundle it buys comes from the data
                // attached in LstItemsContent.
                UIEventListener.Get(btnBuy[i]).onClick = OnBuyOrRecieve;
            }
        }

        public void Show()
        {
            OpenViewByAlreadyBuy();
            LstItemsContent();
        }

        public void LstItemsContent()
        {
            dicGoodsItems = Singleton<HappyPlayBuyBagsModel>.Instance.GetDicGoods();
            List<int> lstSortId = Singleton<HappyPlayBuyBagsModel>.Instance.GetSortGoodsId();
            for (int i = 0; i < downLevalIcons.Length; i++)
            {
                // Tier 0 of the sorted ids is the low bundle, tier 1 the middle and tier 2 the
                // high.
                downLevalIcons[i].spriteName = ViewUtil.GetItemImage(dicGoodsItems[lstSortId[0]][i].itemId, false, false);

                if (i == 0)
                {
                    // Only the middle bundle's first item gets the "cannon_" sprite prefix.
                    middleLevelIcons[i].spriteName = "cannon_" + ViewUtil.GetItemImage(dicGoodsItems[lstSortId[1]][i].itemId, false, false);
                }
                else
                {
                    middleLevelIcons[i].spriteName = ViewUtil.GetItemImage(dicGoodsItems[lstSortId[1]][i].itemId, false, false);
                }
                highLevelIcons[i].spriteName = ViewUtil.GetItemImage(dicGoodsItems[lstSortId[2]][i].itemId, false, false);


                downLecelNums[i].SetText(
                        SetTextUnit(Singleton<CfgModel>.Instance.GetCfgItem(dicGoodsItems[lstSortId[0]][i].itemId),
                    dicGoodsItems[lstSortId[0]][i].itemNum, i));
                middleLevelNums[i].SetText(
                        SetTextUnit(Singleton<CfgModel>.Instance.GetCfgItem(dicGoodsItems[lstSortId[1]][i].itemId),
                    dicGoodsItems[lstSortId[1]][i].itemNum, i));
                highLevelNums[i].SetText(
                        SetTextUnit(Singleton<CfgModel>.Instance.GetCfgItem(dicGoodsItems[lstSortId[2]][i].itemId),
                    dicGoodsItems[lstSortId[2]][i].itemNum, i));

                // Here the loop index doubles as the tier index. The first three iterations fill
                // tier i's price fields and buy button.
                if(i < 3)
                {                    
                    Dictionary<int, Cfg_Mall> dicGoods = Singleton<HappyPlayBuyBagsModel>.Instance.DicGoodsData();
                    float valueCost = dicGoods[lstSortId[i]].CostItemNum;
                    // The gold price gets the suffix from GetMoneyUnit; nowPrice shows the bare
                    // number.
                    txtGoldPrice[i].SetText(valueCost + GetMoneyUnit());
                    nowPrice[i].SetText(dicGoods[lstSortId[i]].CostItemNum.ToString());

                    // Only ever switched on here, never off.
                    if (Singleton<ShoppingMallModel>.Instance.IsYuanBaoClient())
                    {
                        nowPriceDes[i].gameObject.SetActive(true);
                    }

                    // The full price is inserted into config message 14000301 together with the
                    // client's monetary unit.
                    fullPrice[i].SetText(Singleton<CfgModel>.Instance.GetErrMsg(14000301,
                                    dicGoods[lstSortId[i]].FullCostNum + ViewUtil.GetMonetaryUnitByClient()));
                
                    // Attaches tier i's Cfg_Mall to its button so OnBuyOrRecieve can read it back.
                    GameObjectData.Get(btnBuy[i]).SetValue(dicGoods[lstSortId[i]]);
                }
            }
        }



        /// <summary>
        /// Returns an NGUI colour-tagged "name×count" label. LifeCost counts are divided by 24 with
        /// integer division and shown with 天, so 72 becomes 3 and 30 becomes 1. Item 0 replaces
        /// that text with a single-colour variant.
        /// </summary>
        private string SetTextUnit(Cfg_Item item, int itemNum, int i )
        {
            string str = YLanguage.Format("[FCFFE0FF]{0}[-][FFF75AFF]×{1}[-]", item.ItemName,itemNum);
            if(item.ItemType == (int)ItemType.LifeCost)
            {
                str = YLanguage.Format("[FCFFE0FF]{0}[-][FFF75AFF]×{1}天[-]", item.ItemName, itemNum / 24);
            }

            if(i == 0)
            {
                str = YLanguage.Format("[AD5226FF]{0}×{1}[-]", item.ItemName, itemNum );
                if (item.ItemType == (int)ItemType.LifeCost)
                {
                    str = YLanguage.Format("[AD5226FF]{0}×{1}天[-]", item.ItemName, itemNum / 24);
                }
            }           

            return str;
        }

        private void OpenViewByAlreadyBuy()
        {
            List<int> cachesGoodsIds = Singleton<HappyPlayBuyBagsModel>.Instance.GetAlreadyBuyGoodsIds();
            List<int> lstSortId = Singleton<HappyPlayBuyBagsModel>.Instance.GetSortGoodsId();
            // Closing does not return early; the rest of the method still runs on this panel.
            if (cachesGoodsIds.Count == 3)
            {               
                OnClose(null);
            }
            // Hides each bought tier and has the UIGrid reposition so the remaining tiers close
            // up.
            if (cachesGoodsIds.Count != 0)
            {
                if (cachesGoodsIds.IndexOf(lstSortId[0]) != -1)
                {                    
                    levelOnOffSwitch[0].SetActive(false);  
                }
                if (cachesGoodsIds.IndexOf(lstSortId[1]) != -1)
                {                    
                    levelOnOffSwitch[1].SetActive(false);
                }
                if (cachesGoodsIds.IndexOf(lstSortId[2]) != -1)
                {                    
                    levelOnOffSwitch[2].SetActive(false);
                }
                grid.GetComponent<UIGrid>().repositionNow = true;
            }

            //红点数量
            for (int i = 0; i < cachesGoodsIds.Count; i++)
            {
                // One dot is hidden per bought goods from the end: one purchase hides dot[2], two
                // hide dot[2] and dot[1].
                dot[2 - i].SetActive(false);
            }

            //page
            allPage = 3 - cachesGoodsIds.Count;
            // With one purchase allPage is 2, so a saved nowPage of 3 resets to 1.
            if (allPage < nowPage)
            {
                nowPage = 1;
            }
            BtnTurnPage();
            pageRefresh();
            // Repositions the dots' parent grid after dots were hidden.
            dot[0].transform.parent.GetComponent<UIGrid>().repositionNow = true;
            SetCurrentDot();
        }

        /// <summary>
        /// 设置 商品列表 切换
        /// </summary>
        private void SetCurrentDot()
        {
            for (int i = 0; i < dot.Length; i++)
            {
                // Only the dot at nowPage - 1 keeps its "Current" child active.
                dot[i].transform.Find("Current").gameObject.SetActive(false);               
                if (i == nowPage - 1)
                {
                    dot[i].transform.Find("Current").gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 点击左按钮刷新界面
        /// </summary>
        private void onLeft(GameObject go)
        {
            nowPage--;
            // Wraps around: going left from page 1 lands on allPage.
            if (nowPage <= 0)
            {
                nowPage = allPage;
            }
            pageRefresh();
            SetCurrentDot();
        }

        /// <summary>
        /// 点击右按钮刷新界面
        /// </summary>
        private void onRight(GameObject go)
        {
            nowPage++;
            // Wraps around: going right past allPage lands on page 1.
            if (nowPage > allPage)
            {
                nowPage = 1;
            }
            pageRefresh();
            SetCurrentDot();
        }

        /// <summary>
        /// 翻页刷新方法
        /// </summary>
        private void pageRefresh()
        {
            // Skipped when allPage is 0 after all three are bought.
            if (nowPage > 0 && nowPage <= allPage)
            {
                TweenPosition tp = grid.GetComponent<TweenPosition>();
                tp.from = grid.transform.localPosition;
                // The target x is -(nowPage - 1) * cellWidth. Page 2 with a cell width of 600
                // slides to -600, starting from the grid's current position.
                tp.to = new Vector3(-(nowPage - 1) * grid.GetComponent<UIGrid>().cellWidth, 0, 0);
                tp.GetComponent<TweenPosition>().ResetToBeginning();
                tp.GetComponent<TweenPosition>().enabled = true;
                tp.GetComponent<TweenPosition>().PlayForward();
            }
        }

        /// <summary>
        /// 翻页按钮是否显示控制
        /// </summary>
        private void BtnTurnPage()
        {
            btnLeft.SetActive(false);
            btnRight.SetActive(false);
            dot[0].transform.parent.gameObject.SetActive(false);            
            // The turn buttons and the dot row show only when there is more than one page.
            if (allPage > 1)
            {
                btnLeft.SetActive(true);
                btnRight.SetActive(true);
                dot[0].transform.parent.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 购买钻石/元宝
        /// </summary>
        public string GetMoneyUnit()
        {
            string result = "YLM";
            // The suffix switches when the client is a YuanBao client.
            if (Singleton<ShoppingMallModel>.Instance.IsYuanBaoClient())
            {
                result = "YBLM";
            }
            return result;
        }

        private void OnBuyOrRecieve(GameObject go)
        {
            // Reads the Cfg_Mall attached in LstItemsContent and requests one unit.
            Cfg_Mall goods = (Cfg_Mall)GameObjectData.Get(go).GetValue();
            Singleton<ShoppingMallController>.Instance.SendGoodsReq(goods, 1);

            //控制埋点
            ClickMonitor.recordClick(ClickMonitorType.ChangWan_confirm);
        }

        private void OnClose(GameObject go)
        {
            // UIManager closes the window first, then the controller destroys the object and
            // clears its reference.
            UIManager.GetInstance.CloseWin(this, false);
            Singleton<HappyPlayBuyBagsController>.Instance.CancleHappyPlayBuyBagsPanel();

            //控制埋点
            ClickMonitor.recordClick(ClickMonitorType.ChangWan_close);
        }      

        void OnDestroy()
        {
            // Unloads unused UI assets whenever the panel is destroyed.
            SceneManager.UIUnusedAssets();
        }
    }
}
