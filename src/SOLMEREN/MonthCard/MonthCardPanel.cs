/*
 * Renders the month card panel from MonthCardModel and lets the player claim or buy. Show first
 * sets the buy button label and the days badge by whether the card has expired and whether today's
 * reward has been received. It then fills the reward slots from the model's item list and config,
 * and sends a receive request on its own when the card is active and unclaimed. The buy button
 * repeats that check to choose between claiming and buying through the mall. OnExit tells
 * MonthCardController to drop its panel reference.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;
using GalveDor;
using SOLMEREN.Lib;

namespace SOLMEREN.MonthCard
{
    public class MonthCardPanel : BasePanel
    {
        public GameObject btnClose;
        public GameObject btnBuy;

        public UISprite[] goodsIcons;
        public UILabel[] goodsTexts;

        public GameObject lastDays;
        public GameObject buyDays;

        /// <summary>
        /// Replaced by the model's current list on each LstItemContent call.
        /// </summary>
        private List<MonthCardItem> lstItems = new List<MonthCardItem>();

        public void Start()
        {
            UIEventListener.Get(btnBuy).onClick = OnBuy;
            UIEventListener.Get(btnClose).onClick = OnClose;
        }
        public void Show()
        {
            BtnStatusShow();
            LstItemContent();
            if (!MonthCardModel.Instance.IsOverDue() && MonthCardModel.Instance.IsRecieve == 0)
            {
                MonthCardNet.Instance.SendMonthCardReceiveReq();
            }
        }

        /// <summary>
        /// Slot i pairs goodsIcons[i] and goodsTexts[i] with lstItems[i], so the model's list must
        /// hold at least goodsIcons.Length items or the indexer throws. The text is the item name,
        /// ×, the count, / and a translated unit.
        /// </summary>
        private void LstItemContent()
        {
            lstItems.Clear();
            lstItems = MonthCardModel.Instance.GetLstMonthCardItems();
            for (int i = 0; i < goodsIcons.Length; i++)
            {
                goodsIcons[i].spriteName = CfgModel.Instance.GetCfgItem(lstItems[i].itemId).PicID.ToString();
                TextAddFunc.SetText(goodsTexts[i], CfgModel.Instance.GetCfgItem(lstItems[i].itemId).ItemName
                  + "×" + lstItems[i].itemNum+"/"+YLanguage.Translate("天"));
            }
        }

        /// <summary>
        /// Both badges are hidden first so that only the one matching the current state ends up
        /// visible. The button label is a config message, chosen among three ids by expiry and the
        /// received flag.
        /// </summary>
        private void BtnStatusShow()
        {
            buyDays.SetActive(false);
            lastDays.SetActive(false);
            if (MonthCardModel.Instance.IsOverDue())
            {
                TextAddFunc.SetText(btnBuy.transform.Find("Label").GetComponent<UILabel>(), CfgModel.Instance.GetErrMsg(14000100));
                buyDays.SetActive(true);
            }
            else
            {
                TextAddFunc.SetText(lastDays.GetComponent<UILabel>(), MonthCardModel.Instance.MonthCardDays.ToString());
                lastDays.SetActive(true);
                if (MonthCardModel.Instance.IsRecieve == 0)
                {
                    TextAddFunc.SetText(btnBuy.transform.Find("Label").GetComponent<UILabel>(), CfgModel.Instance.GetErrMsg(14000101));
                }
                else
                {
                    TextAddFunc.SetText(btnBuy.transform.Find("Label").GetComponent<UILabel>(), CfgModel.Instance.GetErrMsg(14000102));
                }
            }
        }

        void OnBuy(GameObject go)
        {
            
            Cfg_Mall theCfg_Mall = MonthCardModel.Instance.GetMonthCardId();

            // An expired card, or one already received today while still active, falls through to
            // a mall purchase of quantity 1.
            if (!MonthCardModel.Instance.IsOverDue() && MonthCardModel.Instance.IsRecieve == 0)
            {
               
                MonthCardNet.Instance.SendMonthCardReceiveReq();
            }
            else
            {
                
                ShoppingMallController.Instance.SendGoodsReq(theCfg_Mall, 1);
            }
        }

        void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
        }

        public override void OnExit()
        {
            base.OnExit();
            MonthCardController.Instance.CancleMonthCardPanel();
        }

        void OnDestroy()
        {
            SceneManager.UIUnusedAssets();
        }
    }
}
