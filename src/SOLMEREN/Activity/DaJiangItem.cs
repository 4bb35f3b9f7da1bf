/*
 * Renders one drawn item in a result grid. SetData stores the item and rebuilds the cell from the
 * item config: name, icon, an optional "x" count and an optional tag whose sprite and outline
 * colour depend on the tag text. SetGrey dims the cell through the LobbyModel colour helpers and
 * shows the check mark, or restores the colours saved in Awake. Because of that pairing, Awake
 * must run before the first SetGrey(false).
 */
using UnityEngine;
using GalveDor;

/// <summary>
/// down-to-explore抽到礼物后显示的grid中的每项
/// </summary>
namespace SOLMEREN.Activity
{
    public class DaJiangItem : MonoBehaviour
    {
        //抽到的当前物品
        public ChouDaJiangZhuanPanItem itemData;
        //图标
        public UISprite icon;
        //名称
        public UILabel name;
        //数量
        public UILabel num;
        //标签
        public GameObject tag;
        //标签文本
        public UILabel tagDes;
        //物品背景框
        public UISprite iconBgKuang;
        //对号
        public UISprite duihao;
        //抽到礼物的编号
        public int rankId;

        void Awake()
        {
            // Records the cell's starting colours so SetGrey(false) can return to them through
            // RResetSourceColor.
            Lobby.LobbyModel.Instance.RSaveSourceColor(this.transform);
        }

        /// <summary>
        /// 设置每项的数据
        /// </summary>
        /// <param name="data"></param>
        public void SetData(ChouDaJiangZhuanPanItem data)
        {
            itemData = data;
            SetContent();
        }

        //设置内容
        void SetContent()
        {
            // Resets the tag and the count before each fill, so a reused cell does not keep them
            // from earlier data.
            tag.SetActive(false);
            num.gameObject.SetActive(false);
            name.gameObject.SetActive(true);

            //设置名字
            SOLMEREN.Common.Cfg_Item cfg = Common.CfgModel.Instance.GetCfgItem(itemData.itemID);
            name.SetText(cfg.ItemName);

            icon.spriteName = Lib.ViewUtil.GetItemImage(itemData.itemID, false, false);
            icon.gameObject.SetActive(true);

            // The count is hidden when the quantity is 1, and always hidden for item id 77. For
            // example, 5 of item 3 shows "x" plus StrUtil.ItemNumStr(3, 5).
            if (itemData.itemNum != 1 && itemData.itemID != 77)
            {
                num.SetText("x" + Lib.StrUtil.ItemNumStr(itemData.itemID, itemData.itemNum));
                num.gameObject.SetActive(true);       
            }

            //设置在礼物下所显示的标签样式
            if (null != itemData.tag && string.Empty != itemData.tag)
            {
                tag.SetActive(true);
                SetTagBgColor(itemData.tag);
            }
        }

        //设置标签背景色
        void SetTagBgColor(string s)
        {
            tagDes.SetText(s);
            // Only the exact text "拥有" gets the image_cuxiao2 sprite and its outline colour. Any
            // other text falls back to image_cuxiao with a different outline.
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

        /// <summary>
        /// 设置物品是否变灰
        /// </summary>
        /// <param name="bgrey"></param>
        public void SetGrey(bool bgrey)
        {
            if (bgrey)
            {
                // Darkens the whole cell hierarchy by the 0.5 factor.
                Lobby.LobbyModel.Instance.RChangeColor(this.transform, 0.5f);
                duihao.gameObject.SetActive(true);
                // 255 / 255.0f is alpha 1, so the check mark is fully opaque.
                duihao.color = new Color(1, 1, 1, 255 / 255.0f);
            }
            else
            {
                duihao.gameObject.SetActive(false);
                Lobby.LobbyModel.Instance.RResetSourceColor(transform);
            }
        }
    }
}
