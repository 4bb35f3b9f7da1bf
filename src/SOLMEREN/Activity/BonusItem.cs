/*
 * Fills one reward cell from a JiZiZhuanPanItem. SetData stores the entry and its sortID as
 * rankId, then SetContent looks up the item config by itemID to set the name, frame background and
 * icon. It shows the count and tag only when the entry calls for them, and SetTagBgColor picks one
 * of two tag sprite and outline-colour pairs from the tag text.
 */
using SOLMEREN.Common;
using UnityEngine;

namespace SOLMEREN.Activity
{
    public class BonusItem : MonoBehaviour
    {
        public JiZiZhuanPanItem itemData;
        public UISprite icon;
        public UILabel name;
        public UILabel num;
        public GameObject tag;
        public UILabel tagDes;
        public UISprite iconBgKuang;

        public int rankId;

        public void SetData(JiZiZhuanPanItem data)
        {
            itemData = data;
            rankId = data.sortID;
            SetContent();
        }

        void SetContent()
        {
            // Count and tag start hidden on every call, so a reused cell keeps nothing from its
            // previous item.
            tag.SetActive(false);
            num.gameObject.SetActive(false);
            name.gameObject.SetActive(true);
            Cfg_Item curItem = Singleton<CfgModel>.Instance.GetCfgItem(itemData.itemID);
            GalveDor.TextAddFunc.SetText(name, curItem.ItemName);
            iconBgKuang.spriteName = Lib.ViewUtil.GetImageByFrameType(curItem.FrameLevel);
            icon.spriteName = Lib.ViewUtil.GetItemImage(itemData.itemID, false, false);
            // A count of 1 shows no number, and item ID 77 shows none at any count; every other
            // entry shows "x" plus the formatted amount.
            if (itemData.itemNum != 1 && itemData.itemID != 77)
            {
                GalveDor.TextAddFunc.SetText(num, "x" + Lib.StrUtil.ItemNumStr(itemData.itemID, itemData.itemNum, false));
                num.gameObject.SetActive(true);
            }
            if (itemData.tag != null && itemData.tag != string.Empty)
            {
                tag.SetActive(true);
                SetTagBgColor(itemData.tag);
            }
        }

        void SetTagBgColor(string s)
        {
            GalveDor.TextAddFunc.SetText(tagDes, s);
            // Only the exact text "拥有" gets the second sprite and outline colour; any other
            // non-empty tag gets the default pair.
            if (s == "拥有")
            {
                tag.GetComponent<UISprite>().spriteName = "image_cuxiao2";
                tagDes.GetComponent<UILabel>().effectColor = Lib.ColorUtil.GetColorByString("046900FF");
            }
            else
            {
                tag.GetComponent<UISprite>().spriteName = "image_cuxiao";
                tagDes.GetComponent<UILabel>().effectColor = Lib.ColorUtil.GetColorByString("8D0907FF");
            }
        }
    }
}
