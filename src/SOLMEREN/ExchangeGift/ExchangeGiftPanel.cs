/*
 * Holds three exchange panels. ExchangeGiftPanel rebuilds one GiftItemPanel per exchange goods on
 * each Show and keeps the Money4 label current through a UserInfoChange listener, added in Start
 * and removed in OnDestroy. ExchangeInfoPanel keeps the goods passed to Show and buys one unit on
 * confirm. ExchangeRecordPanel rebuilds record rows from ExchangeGiftModel, and RefreshRecord
 * marks cancelled orders. Each panel's OnExit tells ExchangeGiftController to drop its reference.
 */
using System.Collections.Generic;
using GalveDor;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;
using UnityEngine;

namespace SOLMEREN.ExchangeGift
{
    /// <summary>
    /// Prizes paid in points (Money4): one GiftItemPanel per exchange goods, the balance, and
    /// the way to the exchange records.
    /// </summary>
    public class ExchangeGiftPanel : BasePanel
    {
        [HideInInspector]
        public Cfg_Mall itemData;
        public GameObject BtnClose;
        public GameObject BtnRecord;
        public UILabel LabelJiFen;
        public GiftItemPanel ItemPrefab;
        public JiFenLackingPanel jiFenLackingPanel;

        /// <summary>
        /// GameObjects of the cloned items, destroyed and cleared at the start of each Show.
        /// </summary>
        private readonly List<GameObject> items = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = go => UIManager.GetInstance.CloseWin(this);
            UIEventListener.Get(BtnRecord).onClick = go => ExchangeGiftNet.Instance.SendDuiHuanLogReq();
            // This listener is paired with the removal in OnDestroy, so the label stops updating
            // once the panel is gone.
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, ShowJiFen);
        }

        /// <summary>
        /// The optional parameter lets the same method serve as the event callback and as a direct
        /// call from Show.
        /// </summary>
        void ShowJiFen(object o = null)
        {
            LabelJiFen.SetText(UserInfoModel.Instance.UserInfo.Money4.ToString());
        }

        private void OnDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UserInfoChange, ShowJiFen);
        }

        public void Show()
        {
            // Hidden on each Show. ShowJifenLackingPanel activates it again.
            jiFenLackingPanel.gameObject.SetActive(false);
            ShowJiFen();
            foreach (GameObject go in items)
            {
                Destroy(go);
            }
            items.Clear();
            foreach (Cfg_Mall cfg in ExchangeGiftModel.Instance.GetExchangeGifts())
            {
                // Clones of the template, placed under its parent with unit scale. The template
                // itself is hidden after the loop.
                GiftItemPanel item = Instantiate(ItemPrefab) as GiftItemPanel;
                item.transform.parent = ItemPrefab.transform.parent;
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);
                // Each item receives its goods config and this panel.
                item.SetData(cfg, this);
                items.Add(item.gameObject);
            }
            ItemPrefab.gameObject.SetActive(false);
        }

        public void ShowJifenLackingPanel()
        {
            jiFenLackingPanel.gameObject.SetActive(true);
        }

        public override void OnExit()
        {
            ExchangeGiftController.Instance.CancleExchangeGiftPanel();
        }
    }

    /// <summary>Confirms an exchange of phone credit or posted goods, then buys it.</summary>
    public class ExchangeInfoPanel : BasePanel
    {
        public GameObject BtnClose;
        public GameObject BtnConfirm;
        public UILabel LabelName;
        public UILabel LabelPrice;

        private Cfg_Mall goods;

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = go => UIManager.GetInstance.CloseWin(this);
            UIEventListener.Get(BtnConfirm).onClick = go =>
            {
                // Buys exactly one unit and closes without waiting for the purchase reply.
                SOLMEREN.ShoppingMall.ShoppingMallController.Instance.SendGoodsReq(goods, 1);
                UIManager.GetInstance.CloseWin(this);
            };
        }

        public void Show(Cfg_Mall cm)
        {
            goods = cm;
            LabelName.SetText(cm.GoodsTitle);
            // The count and the item name are joined with no separator: CostItemNum 500 gives
            // "500" followed by the cost item's name.
            LabelPrice.SetText(cm.CostItemNum + CfgModel.Instance.GetCfgItem(cm.CostItemId).ItemName);
        }

        public override void OnExit()
        {
            ExchangeGiftController.Instance.CancleExchangeInfoPanel();
        }
    }

    /// <summary>The player's exchange orders (DuiHuanLogRep), one RecordItemPanel each.</summary>
    public class ExchangeRecordPanel : BasePanel
    {
        public GameObject BtnClose;
        public RecordItemPanel ItemPrefab;
        public GameObject NullText;

        private readonly List<RecordItemPanel> items = new List<RecordItemPanel>();

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = go => UIManager.GetInstance.CloseWin(this);
        }

        public void Show()
        {
            foreach (RecordItemPanel item in items)
            {
                Destroy(item.gameObject);
            }
            items.Clear();
            // The parameterless SetDuiHuanRecords returns the records that the reply handler
            // stored.
            List<Msg.DuiHuanLog> records = ExchangeGiftModel.Instance.SetDuiHuanRecords();
            for (int i = 0; i < records.Count; i++)
            {
                RecordItemPanel item = Instantiate(ItemPrefab) as RecordItemPanel;
                item.transform.parent = ItemPrefab.transform.parent;
                item.transform.localScale = Vector3.one;
                item.gameObject.SetActive(true);
                // Each row also receives its position in the list.
                item.SetData(records[i], i);
                items.Add(item);
            }
            ItemPrefab.gameObject.SetActive(false);
            // The empty-list text appears only when there are zero records.
            NullText.SetActive(records.Count == 0);
        }

        /// <summary>Shows a cancelled order with the server's description.</summary>
        public void RefreshRecord(long orderId, string des)
        {
            // The loop does not stop at the first match, so every row with this OrderId is
            // updated.
            foreach (RecordItemPanel item in items)
            {
                if (item.itemData.OrderId == orderId)
                {
                    item.SetOrderStatus((int)MallLogType.Cancel, des);
                }
            }
        }

        public override void OnExit()
        {
            ExchangeGiftController.Instance.CancleExchangeRecordPanel();
        }
    }
}
