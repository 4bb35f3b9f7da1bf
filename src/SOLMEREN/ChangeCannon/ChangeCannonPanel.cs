/*
 * Lists cannon skins or wings as cloned rows of a hidden template, where an owned item can be
 * equipped and the others bought through fast-buy. Show sends both skin requests, then draws at
 * once from whatever ChangeCannonModel holds now. The two tab buttons flip showWing and redraw.
 * Each RefreshUI destroys the clones kept in items before cloning again, so rows do not pile up.
 * An equip click first registers a callback with ChangeCannonController, then sends the wing or
 * cannon request according to the row's flag.
 */
using System.Collections.Generic;
using GalveDor;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;
using UnityEngine;

namespace SOLMEREN.ChangeCannon
{
    /// <summary>State of a cannon skin or wing in ChangeCannonModel (Cfg_Cannon/Cfg_Wing.Status).</summary>
    public enum OPERATE_STATE
    {
        NotOwn = 0,
        /// <summary>
        /// In AddItem a row with Status 1 shows BtnUse, while a row with Status 2 shows the Used
        /// marker instead.
        /// </summary>
        Using = 1,
        Used = 2,
        OuttTime = 3
    }

    /// <summary>
    /// Cannon skins and wings: owned ones can be equipped, the rest bought. The lists come from
    /// ChangeCannonModel; ChangeCannonNet's replies refresh the panel.
    /// </summary>
    public class ChangeCannonPanel : BasePanel
    {
        public GameObject BtnClose;
        public GameObject BtnCannon;
        public GameObject BtnWing;
        public GameObject Item;

        /// <summary>
        /// Defaults to false, so the cannon list is what opens first.
        /// </summary>
        private bool showWing;
        /// <summary>
        /// Clones made by AddItem. RefreshUI destroys and clears them before each redraw.
        /// </summary>
        private readonly List<GameObject> items = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = go => UIManager.GetInstance.CloseWin(this);
            UIEventListener.Get(BtnCannon).onClick = go => { showWing = false; RefreshUI(); };
            UIEventListener.Get(BtnWing).onClick = go => { showWing = true; RefreshUI(); };
        }

        public void Show()
        {
            // Both requests are asynchronous, so the RefreshUI below draws the model's current
            // lists, not the replies.
            ChangeCannonNet.Instance.SendUserCannonSkinReq();
            ChangeCannonNet.Instance.SendUserWingSkinReq();
            RefreshUI();
        }

        public void RefreshUI()
        {
            foreach (GameObject go in items)
            {
                Destroy(go);
            }
            items.Clear();
            if (showWing)
            {
                foreach (Cfg_Wing cfg in ChangeCannonModel.Instance.LstShowWing())
                {
                    AddItem(cfg.ID, cfg.ItemName, cfg.PicID, cfg.Status, cfg.ExpiredTime, cfg.GoodsId, true);
                }
            }
            else
            {
                foreach (Cfg_Cannon cfg in ChangeCannonModel.Instance.LstShowCannon())
                {
                    AddItem(cfg.ID, cfg.ItemName, cfg.PicID, cfg.Status, cfg.ExpiredTime, cfg.GoodsId, false);
                }
            }
            // Hides only the template. Each clone was activated in AddItem, so it stays visible.
            Item.SetActive(false);
        }

        private void AddItem(int id, string name, int picId, int status, string expiredTime, int goodsId, bool wing)
        {
            GameObject go = Instantiate(Item) as GameObject;
            // Clones share the template's parent so they land in the same container, and scale is
            // reset to one after reparenting.
            go.transform.parent = Item.transform.parent;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
            items.Add(go);
            go.transform.Find("Name").GetComponent<UILabel>().SetText(name);
            go.transform.Find("Icon").GetComponent<UISprite>().spriteName = picId.ToString();
            // A row the player does not own shows no expiry time, even if the config holds one.
            go.transform.Find("Time").GetComponent<UILabel>().SetText(status == (int)OPERATE_STATE.NotOwn ? string.Empty : expiredTime);
            GameObject btnUse = go.transform.Find("BtnUse").gameObject;
            GameObject btnBuy = go.transform.Find("BtnBuy").gameObject;
            go.transform.Find("Used").gameObject.SetActive(status == (int)OPERATE_STATE.Used);
            btnUse.SetActive(status == (int)OPERATE_STATE.Using);
            // Buy needs NotOwn or OuttTime and a goods id above zero. For example, Status 3 with
            // GoodsId 0 shows neither BtnBuy nor BtnUse.
            btnBuy.SetActive((status == (int)OPERATE_STATE.NotOwn || status == (int)OPERATE_STATE.OuttTime) && goodsId > 0);
            UIEventListener.Get(btnUse).onClick = b =>
            {
                // The reply calls this before it stores the new cannon or wing, so the list is redrawn a frame later.
                ChangeCannonController.Instance.RegisterOperationCannon(id, c => Lib.DelayedTask.Instance.AddDelayedTask(ChangeCannonController.Instance.RefreshShowChangeCannonPanel, 0f));
                if (wing) ChangeCannonNet.Instance.SendModifyUserWingSkinOperationReq(id);
                else ChangeCannonNet.Instance.SendModifyUserCannonSkinOperationReq(id);
            };
            // goodsId is looked up through CfgModel.GetCfgItem, and that item's GoodsId is what
            // fast-buy opens.
            UIEventListener.Get(btnBuy).onClick = b => ShoppingMallController.Instance.ShowFastBuyPanel(CfgModel.Instance.GetCfgItem(goodsId).GoodsId);
        }

        public override void OnExit()
        {
            // Lets ChangeCannonController drop its reference when the panel exits.
            ChangeCannonController.Instance.CancleChangeCannonPanel();
        }
    }
}
