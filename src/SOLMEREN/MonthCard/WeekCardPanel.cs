/*
 * Shows the week card offer: the price, the daily reward list, the bonus list, the days left or a
 * buy prompt, and one main button. The button's label and action depend on the card state held in
 * WeekCardModel. Show sets the buttons first, then the item lists. If the card is still valid and
 * IsRecieve is 0, Show sends the receive request at once. The button either sends that same
 * request or, once the reward is taken or the card has expired, logs a tracking event and asks the
 * shopping mall to buy the card. OnExit tells WeekCardController that the panel is gone.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using GalveDor;

namespace SOLMEREN.MonthCard
{
    public class WeekCardPanel : BasePanel
    {
        public UILabel TitleUseRmbNum;

        public GameObject btnClose;
        public GameObject btnBuy;
        public UISprite[] goodsIcons;
        public UILabel[] goodsTexts;
               
        public GameObject lastDays;
        public GameObject lastTisiDays;
        public GameObject buyDays;

        public UISprite[] ZengSongIcons;
        public UILabel[] ZengSongTexts;
        /// <summary>
        /// Daily reward entries from WeekCardModel; the list is replaced on each LstItemContent
        /// call.
        /// </summary>
        List<WeekCardItem> lstItems = new List<WeekCardItem>();

        public void Start()
        {
            UIEventListener.Get(btnBuy).onClick = OnBuy;
            UIEventListener.Get(btnClose).onClick = OnClose;
        }

        #region 赋值

        public void Show()
        {
            BtnStatusShow();
            LstItemContent();
            if (!WeekCardModel.Instance.IsOverDue())
            {
                if (WeekCardModel.Instance.IsRecieve == 0)
                {
                    WeekCardNet.Instance.SendMonthCardReceiveReq();
                }
            }
        }
        /// <summary>
        /// 设置周卡每天的奖励
        /// </summary>
        private void LstItemContent()
        {
            lstItems.Clear();
            lstItems = WeekCardModel.Instance.GetLstWeekCardItems();
            // The loop runs over goodsIcons, so the model list and goodsTexts must each hold at
            // least as many entries as there are icons. For example, three icons with entries
            // A×10, B×5 and C×2 fill three slots, each labelled with name×count plus a translated
            // per-day suffix.
            for (int i = 0; i < goodsIcons.Length; i++)
            {
                Cfg_Item cfgItem = CfgModel.Instance.GetCfgItem(lstItems[i].itemId);
                goodsIcons[i].spriteName = cfgItem.PicID.ToString();
                goodsTexts[i].SetText(CfgModel.Instance.GetCfgItem(lstItems[i].itemId).ItemName + "×" + lstItems[i].itemNum + "/" + YLanguage.Translate("天"));
            }
            List<WeekCardItem> lstItemsZs = WeekCardModel.Instance.GetLstWeekCardZsItems();
            // Bonus items follow the same rule against ZengSongIcons and ZengSongTexts, but their
            // labels carry no per-day suffix.
            for (int i = 0; i < ZengSongIcons.Length; i++)
            {
                Cfg_Item cfgItem = CfgModel.Instance.GetCfgItem(lstItemsZs[i].itemId);
                ZengSongIcons[i].spriteName = cfgItem.PicID.ToString();
                ZengSongTexts[i].SetText(CfgModel.Instance.GetCfgItem(lstItemsZs[i].itemId).ItemName + "×" + lstItemsZs[i].itemNum);
            }
        }
        /// <summary>
        /// 设置各个按钮状态
        /// </summary>
        private void BtnStatusShow()
        {
            // All day displays are hidden first, so after the branches below exactly one of
            // buyDays, lastDays or lastTisiDays is visible.
            buyDays.SetActive(false);
            lastDays.SetActive(false);
            lastTisiDays.SetActive(false);
            var monthCard = WeekCardModel.Instance.GetMonthCard();
            TitleUseRmbNum.text = monthCard.CostItemNum.ToString();
            if (WeekCardModel.Instance.IsOverDue())
            {
                btnBuy.transform.Find("Label").GetComponent<UILabel>().SetText("购买周卡");
                buyDays.SetActive(true);
            }
            else
            {
                var lastDayNum = WeekCardModel.Instance.MonthCardDays;
                // More than 3 days left uses lastDays; 3 or fewer uses lastTisiDays. For example,
                // 5 shows on lastDays and 3 shows on lastTisiDays.
                if (lastDayNum > 3)
                {
                    lastDays.GetComponent<UILabel>().SetText(lastDayNum.ToString());
                    lastDays.SetActive(true);
                }
                else
                {
                    lastTisiDays.GetComponent<UILabel>().SetText(lastDayNum.ToString());
                    lastTisiDays.SetActive(true);
                }

                // While the card is valid, the label depends on IsRecieve: 0 gives the claim label
                // and any other value gives the renew label.
                if (WeekCardModel.Instance.IsRecieve == 0)
                {
                    btnBuy.transform.Find("Label").GetComponent<UILabel>().SetText("领取礼包");
                }
                else
                {
                    btnBuy.transform.Find("Label").GetComponent<UILabel>().SetText("续购周卡");
                }
            }
        }
        #endregion

        #region 点击事件
        private void OnBuy(GameObject go)
        {
            // The flag is cleared and the red-dot state re-posted before any branch, so this also
            // happens when the click only claims the reward.
            WeekCardModel.Instance.isFirstOpen = false;
            MessageCenter.Instance.PostEvent(eGameLogicEventType.WeekCardRedDotStatusChange, WeekCardModel.Instance.IconCanShowRedDot());
            var goodInfo = WeekCardModel.Instance.GetMonthCardId();
            // A valid card with IsRecieve 0 claims the reward and returns early. Only an expired
            // card, or one whose reward was already received, reaches the purchase below.
            if (!WeekCardModel.Instance.IsOverDue())
            {
                if (WeekCardModel.Instance.IsRecieve == 0)
                {
                    WeekCardNet.Instance.SendMonthCardReceiveReq();
                    return;
                }
            }

            // The tracking event separates a first purchase (expired card) from a renewal (valid
            // card).
            if (WeekCardModel.Instance.IsOverDue())
            {
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.WeekCard_BuyClick, string.Empty);
            }
            else
            {
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.WeekCard_NextBuyClick, string.Empty);
            }
            // Requests one unit of the goods id returned by GetMonthCardId.
            ShoppingMall.ShoppingMallController.Instance.SendGoodsReq(goodInfo, 1);
        }

        private void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this, false);
        }
        #endregion

        public override void OnExit()
        {
            base.OnExit();
            // The controller is told after the base exit logic has run.
            WeekCardController.Instance.CancleWeekCardPanel();
        }

        void OnDestroy()
        {
            // The view event is logged when the panel object is destroyed, followed by unloading
            // unused UI assets.
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.WeekCard_ViewShow, string.Empty);
            SceneManager.UIUnusedAssets();
        }
    }
}
