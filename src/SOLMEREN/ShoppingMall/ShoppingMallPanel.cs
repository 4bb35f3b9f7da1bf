/*
 * Drives the shop window: it fills a grid with one cloned item per goods or gift-pack entry of the
 * selected mall type, shows the player's three currencies and VIP progress, and counts down on the
 * coupon button. Show is the entry coroutine. It stores the type, sets the tab highlights, the
 * coupon button, and the currency and VIP labels, then builds the list. Tab clicks go through
 * ShoppingMallController instead of rebuilding the list here. Listeners added in Start for
 * user-info and gift-pack updates are removed in OnDestroy. Each mall type plays the staggered
 * entry animation only on its first listing per panel instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using SOLMEREN.VIP;
using GalveDor;

namespace SOLMEREN.ShoppingMall
{
    public class ShoppingMallPanel : BasePanel
    {

        public GameObject btnClose;
        public GameObject[] lstLeftBtns;
        public UILabel goldNum, zuanShiNum, yuanBaoNum;
        public GameObject btnExchangeYB;
        public GameObject scrollViewContent, mallItemPrefab;
        public UISprite currentVipLevel, nextVipLevel;
        public UILabel vipUpLevel, vipUpDescribe, vipMaxTip, vipJinDuNum;
        public UISprite vipJinDuBar;
        public GameObject btnVipDes;
        public GameObject BtnZheKouQuan;
        /// <summary>
        /// Timestamp at which the coupon countdown ends. SetTimer sets it to the current timestamp
        /// plus the coupon's LimitTime and compares it with the current time every second.
        /// </summary>
        private long endtime;

        /// <summary>
        /// Clones now in the grid. ShowMallList destroys and clears them before each rebuild, and
        /// ItemAnim reads them by index in grid order.
        /// </summary>
        List<GameObject> lstCloneMallItem = new List<GameObject>();
        List<Cfg_Mall> lstGoodsConfig = new List<Cfg_Mall>();
        List<Cfg_LiBao> lstLiBaoConfig = new List<Cfg_LiBao>();
        //商城数据
        MallType currentMallType = MallType.Gold;
        /// <summary>
        /// Per-type flags that are set to 1 after a type's first listing. That type's later
        /// listings only reposition the grid.
        /// </summary>
        int gold = 0, zuanShi = 0, cannon = 0, liBao=0;
        /// <summary>
        /// Binds the buttons and registers the listeners. Both UserInfoChange handlers take an
        /// optional object, so Show can also call them directly.
        /// </summary>
        public void Start()
        {
            UIEventListener.Get(btnExchangeYB).onClick = ExchangeYuanBao;
            UIEventListener.Get(btnClose).onClick = OnClose;
            UIEventListener.Get(btnVipDes).onClick = OnOpenVipDes;
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, ShowMoneyNum);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, SetVipInfo);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.MallLiBaoUpdChange, RefreshShow);
            
            //按钮事件绑定
            foreach (GameObject itemButton in lstLeftBtns)
            {
                UIEventListener.Get(itemButton).onClick = OnMallTypeTag;
            }
        }

        //判断是点卡版本则不显示礼包按钮
        void IsShowLiBaoBtn()
        {
            // Only the last tab is checked. It is hidden when IsYuanBaoClient is true and its tag
            // is LiBao.
            if (ShoppingMallModel.Instance.IsYuanBaoClient() && lstLeftBtns[lstLeftBtns.Length - 1].GetComponent<MallTypeTag>().mallType == MallType.LiBao)
            {
                lstLeftBtns[lstLeftBtns.Length - 1].gameObject.SetActive(false);
            }
        }

        //显示金币,钻石,元宝数量
        void ShowMoneyNum(object o = null)
        {
            goldNum.SetText(UserInfoModel.Instance.UserInfo.Money1.ToString());
            zuanShiNum.SetText(UserInfoModel.Instance.UserInfo.Money2.ToString());
            yuanBaoNum.SetText(UserInfoModel.Instance.UserInfo.Money3.ToString());
            // Runs after every refresh so that the third-currency row is set again from
            // IsYuanBaoClient.
            SetMoneyInfoPosition();
        }

        /// <summary>
        /// 显示界面
        /// </summary>
        /// <param name="mt">进入商城的类型</param>
        /// <param name="neelWait">是否需要等待</param>
        /// <returns></returns>
        public IEnumerator Show(MallType mt, bool neelWait = false)
        {
            // Must be started as a coroutine. The first yield delays setup by one frame and the
            // second moves the labels to another frame. neelWait adds 0.25 s before the list is
            // built, so Show(MallType.Gold, true) builds the list about two frames plus 0.25 s
            // after it starts.
            yield return null;
            currentMallType = mt;
            IsShowLiBaoBtn();
            CurrentTypeButtons(mt);
            SuperCouponIsShow();
            yield return null;
            ShowMoneyNum();
            SetVipInfo();
            yield return neelWait ? new WaitForSeconds(0.25f) : null;
            ShowMallList();
        }
        void SuperCouponIsShow()
        {
            Msg.SuperCouponInfoRep job = ShoppingMallModel.Instance.superCouponData;
            // Tag 1 shows the coupon button with its LimitTime and starts the one-second
            // countdown. Any other tag hides the button.
            if (job.Tag == 1)
            {
                BtnZheKouQuan.SetActive(true);
                BtnZheKouQuan.transform.Find("Timer").GetComponent<UILabel>().SetText(SOLMEREN.Lib.TimeUtil.seconds2FormatStr(job.LimitTime));
                StartCoroutine(SetTimer(job.LimitTime));
            }
            else
            {
                BtnZheKouQuan.SetActive(false);
            }
        }
        /// <summary>
        /// 倒计时
        /// </summary>
        /// <param name="s">秒 s</param>
        IEnumerator SetTimer(long s)
        {
            endtime = SOLMEREN.Lib.TimeUtil.GetTimeStampByDateTime(System.DateTime.Now) + s;
            // Loops while endtime has not passed and writes the remaining seconds once a second. A
            // LimitTime of 3 writes about 3, 2, 1 and 0 before the loop exits and the label is set
            // to 00:00:00.
            while (endtime >= SOLMEREN.Lib.TimeUtil.GetTimeStampByDateTime(System.DateTime.Now))
            {
                BtnZheKouQuan.transform.Find("Timer").GetComponent<UILabel>().SetText(SOLMEREN.Lib.TimeUtil.seconds2FormatStr2(endtime - SOLMEREN.Lib.TimeUtil.GetTimeStampByDateTime(System.DateTime.Now)));
                yield return new WaitForSeconds(1);
            }
            BtnZheKouQuan.transform.Find("Timer").GetComponent<UILabel>().SetText("00:00:00");
        }

        public void RefreshShow(object o)
        {
            // Handler for MallLiBaoUpdChange. It ignores the payload and rebuilds the list for the
            // current type.
            ShowMallList();
        }

        //显示所有商品
        void ShowMallList()
        {
            // Old clones are destroyed and the list is cleared first, so a rebuild does not add to
            // the items already shown.
            foreach (GameObject child in lstCloneMallItem)
            {
                Destroy(child);
            }
            lstCloneMallItem.Clear();

            if (currentMallType == MallType.LiBao)
            {
                lstLiBaoConfig = ShoppingMallModel.Instance.GetLstsLiBao();
                foreach (var item in lstLiBaoConfig)
                {
                    // For cpsId 1093 or 1072, packs whose CostItemNum is above 499 are left out. A
                    // cost of exactly 499 still shows.
                    if ((ProductSetting.cpsId == 1093 || ProductSetting.cpsId == 1072) && item.mallInfo.CostItemNum > 499)
                    {
                        continue;
                    }
                    GameObject itemLiBao = GameObject.Instantiate(mallItemPrefab);
                    itemLiBao.transform.SetParent(scrollViewContent.transform);

                    itemLiBao.transform.localScale = Vector3.one;
                    itemLiBao.transform.localEulerAngles = Vector3.zero;
                    // Each clone starts at x 4000, far to the right, until ItemAnim tweens it in
                    // or the grid repositions it.
                    itemLiBao.transform.localPosition = new Vector3(4000, 0, 0);

                    lstCloneMallItem.Add(itemLiBao);
                    itemLiBao.SetActive(true);

                    // Gift-pack items get SetData_LB and no click handler. Only the goods items
                    // below are wired to OnClickGoodsItem.
                    itemLiBao.GetComponent<MallGoodsItemPanel>().SetData_LB(item);
                }
                // The cell height is set before ItemAnim reads it for the tween targets, so gift
                // packs lay out at 439 and goods at 392.
                scrollViewContent.GetComponent<UIGrid>().cellHeight = 439f;
            }
            else
            {
                lstGoodsConfig = ShoppingMallModel.Instance.GetGoodsSortByMallType((int)currentMallType);
                foreach (var item in lstGoodsConfig)
                {
                    if ((ProductSetting.cpsId == 1093||ProductSetting.cpsId == 1072)  && item.CostItemNum > 499)
                    {
                        continue;
                    }
                    
                    GameObject itemConfig = GameObject.Instantiate(mallItemPrefab);
                    itemConfig.transform.SetParent(scrollViewContent.transform);

                    itemConfig.transform.localScale = Vector3.one;
                    itemConfig.transform.localEulerAngles = Vector3.zero;
                    itemConfig.transform.localPosition = new Vector3(4000, 0, 0);

                    lstCloneMallItem.Add(itemConfig);
                    itemConfig.SetActive(true);
                    UIEventListener.Get(itemConfig).onClick = OnClickGoodsItem;
                    itemConfig.GetComponent<MallGoodsItemPanel>().SetData(item);
                }
                scrollViewContent.GetComponent<UIGrid>().cellHeight = 392;
            }
            
            // The first listing of Gold, ZuanShi, CannonSkinBuy or LiBao starts ItemAnim. Repeat
            // listings and every other type take biantaiwait, which only repositions the grid
            // after 0.01 s.
            if (currentMallType == MallType.Gold && gold == 0)
            {
                gold = 1;
                StartCoroutine(ItemAnim());
            }
            else if (currentMallType == MallType.ZuanShi && zuanShi == 0)
            {
                zuanShi = 1;
                StartCoroutine(ItemAnim());
            }
            else if (currentMallType == MallType.CannonSkinBuy && cannon == 0)
            {
                cannon = 1;
                StartCoroutine(ItemAnim());
            }
            else if (currentMallType == MallType.LiBao && liBao == 0)
            {
                liBao = 1;
                StartCoroutine(ItemAnim());
            }
            else
            {
                //别太快了。
                StartCoroutine(biantaiwait());
            }
            // The scroll view is reset at once, before either coroutine has repositioned the grid.
            scrollViewContent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
        IEnumerator biantaiwait()
        {
            yield return new WaitForSeconds(0.01f);
            scrollViewContent.GetComponent<UIGrid>().repositionNow = true;
        }
        //入场动画
        IEnumerator ItemAnim()
        {
            float allTime = 0;
            for (int i = 0; i < lstCloneMallItem.Count; i++)
            {
                // Item i waits i*0.05 s and slides in from 800 units right of its cell, which is
                // column i % maxPerLine and row i / maxPerLine. With maxPerLine 3, cellWidth 300
                // and cellHeight 392, item 4 moves from (1100, -392) to (300, -392) after 0.2 s.
                allTime = i * 0.05f;
                lstCloneMallItem[i].GetComponent<TweenPosition>().delay = allTime;
                lstCloneMallItem[i].GetComponent<TweenPosition>().from = new Vector3(800 + scrollViewContent.GetComponent<UIGrid>().cellWidth * (i % scrollViewContent.GetComponent<UIGrid>().maxPerLine), scrollViewContent.GetComponent<UIGrid>().cellHeight * -1 * (i / scrollViewContent.GetComponent<UIGrid>().maxPerLine));
                lstCloneMallItem[i].GetComponent<TweenPosition>().to = new Vector3(scrollViewContent.GetComponent<UIGrid>().cellWidth * (i % scrollViewContent.GetComponent<UIGrid>().maxPerLine), scrollViewContent.GetComponent<UIGrid>().cellHeight * -1 * (i / scrollViewContent.GetComponent<UIGrid>().maxPerLine));
                lstCloneMallItem[i].GetComponent<TweenPosition>().enabled = true;
                lstCloneMallItem[i].GetComponent<TweenAlpha>().enabled = true;
            }
            if (lstCloneMallItem.Count > 0)
            {
                // The wait is the last item's delay plus its tween duration, so every tween has
                // finished before the grid repositions. With no items the wait is zero.
                allTime += lstCloneMallItem[lstCloneMallItem.Count - 1].GetComponent<TweenPosition>().duration;
            }

            yield return new WaitForSeconds(allTime);
            scrollViewContent.GetComponent<UIGrid>().repositionNow = true;
        }

        /// <summary>
        /// 点击商品按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickGoodsItem(GameObject go)
        {
            var thisItemData = go.GetComponent<MallGoodsItemPanel>().itemData;
            // MallLiBaoType 3 switches the shop to the item's MallType through the controller
            // instead of buying. Any other item sends a buy request for quantity 1 and records the
            // click.
            if (thisItemData.MallLiBaoType == 3)
            {
                ShoppingMallController.Instance.BtnPanelByGoodsID((MallType)thisItemData.MallType);
                return;
            }
            ShoppingMallController.Instance.SendGoodsReq(thisItemData, 1);
            ClickMonitor.recordClick(ClickMonitorType.ShoppingMall_buy);
        }

        //显示当前处于的button的状态，激活child
        void CurrentTypeButtons(MallType mallType)
        {
            // Toggles each tab's Current child so that only tabs whose MallTypeTag matches
            // mallType are highlighted.
            foreach (GameObject btn in lstLeftBtns)
            {
                if (btn.GetComponent<MallTypeTag>().mallType == mallType)
                {
                    btn.transform.Find("Current").gameObject.SetActive(true);
                }
                else
                {
                    btn.transform.Find("Current").gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 设置元宝信息的显示
        /// </summary>
        void SetMoneyInfoPosition()
        {
            // The exchange button is always hidden here. The third-currency row is hidden and then
            // shown again only when IsYuanBaoClient is true.
            btnExchangeYB.SetActive(false);
            yuanBaoNum.transform.parent.gameObject.SetActive(false);
            if (ShoppingMallModel.Instance.IsYuanBaoClient())
            {
                yuanBaoNum.transform.parent.gameObject.SetActive(true);
            }
        }

        void SetVipInfo(object o = null)
        {
            Msg.UserInfoRep data = UserInfoModel.Instance.UserInfo;
            // Returns before touching any VIP widget until user info has loaded.
            if (data == null) return;
            VIPModel.VipLevelStatus vipinfo = VIPModel.Instance.GetVipLevelStatus();
            vipUpDescribe.transform.parent.gameObject.SetActive(false);
            vipMaxTip.gameObject.SetActive(false);
            currentVipLevel.spriteName = "vip" + vipinfo.CurrentLevel;
            nextVipLevel.spriteName = "vip" + vipinfo.NextLevel;
            vipUpLevel.SetText(CfgModel.Instance.GetErrMsg(14000204, vipinfo.NextLevel.ToString()));
            vipJinDuNum.SetText(vipinfo.ChargedMoney + "/" + vipinfo.NeedMoney);
            // Equal current and next levels mean the top level: the bar is full, the count label
            // is hidden and the next sprite becomes vipMax. Otherwise the bar fills by
            // ChargedMoney/NeedMoney, so 300/1000 gives 0.3.
            if (vipinfo.CurrentLevel != vipinfo.NextLevel)
            {
                vipJinDuNum.gameObject.SetActive(true);
                vipUpDescribe.transform.parent.gameObject.SetActive(true);
                vipJinDuBar.fillAmount = (float)vipinfo.ChargedMoney / (float)vipinfo.NeedMoney;
                vipUpDescribe.SetText(vipinfo.RemainMoney.ToString());
            }
            else
            {
                vipJinDuNum.gameObject.SetActive(false);
                vipJinDuBar.fillAmount = 1.0f;
                nextVipLevel.spriteName = "vipMax";
                vipMaxTip.gameObject.SetActive(true);
            }

        }


        //按钮点击

        void OnMallTypeTag(GameObject go)
        {
            // Clicking the active tab does nothing. Any other tab asks the controller to show the
            // panel for its type.
            if (currentMallType != go.GetComponent<MallTypeTag>().mallType)
            {
                ShoppingMallController.Instance.ShowNormalMallPanel(go.GetComponent<MallTypeTag>().mallType);
            }
        }

        void ExchangeYuanBao(GameObject go)
        {
            ShoppingMallController.Instance.ShowYBExchangePanel();
        }
        void OnOpenVipDes(GameObject go)
        {
            VIPController.Instance.Show();
        }
        void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this, false);
            ClickMonitor.recordClick(ClickMonitorType.ShoppingMall_close);
        }

        public override void OnExit()
        {
            base.OnExit();
            // The controller is told the panel has closed after the base exit logic runs.
            ShoppingMallController.Instance.CancleShoppingMallPanel();
        }

        private void OnDestroy()
        {
            // These removals match the three Start registrations, so MessageCenter no longer calls
            // this panel once it is destroyed.
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UserInfoChange, ShowMoneyNum);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UserInfoChange, SetVipInfo);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.MallLiBaoUpdChange, RefreshShow);
            SOLMEREN.Lib.SceneManager.UIUnusedAssets();
        }
    }
}
