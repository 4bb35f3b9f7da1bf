/*
 * Shows one configured reward: SetData stores the config, then fills the icon sprite from the
 * item's PicID, the count as X followed by ItemNum, and the description.
 */
namespace SOLMEREN.Activity {
    using Common;
    using Lib;
    using GalveDor;

    using UnityEngine;

    internal class ShenMiBaoZangItem : MonoBehaviour {
        public ItemsConfig lstDuiHuanConfig;
        public UISprite itemId;
        public UILabel itemNum;
        public UILabel des;

        public void SetData(ItemsConfig cfg) {
            lstDuiHuanConfig = cfg;
            ShowItem();
        }

        void ShowItem() {
            itemId.spriteName = CfgModel.Instance.GetCfgItem(lstDuiHuanConfig.ItemId).PicID.ToString();
            TextAddFunc.SetText(itemNum, "X" + lstDuiHuanConfig.ItemNum.ToString());
            TextAddFunc.SetText(des, lstDuiHuanConfig.Des);
        }
    }
}
