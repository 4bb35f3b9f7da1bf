/*
 * Pops up a second panel over ZaJinDanPanel that previews the silver and gold reward pools. Show
 * pushes the panel, registers it with the parent as CurrentSecondPanel, sets the activity id and
 * fills both columns. The left column takes dicSilverList and the right takes dicGoldList. Each
 * column fills its children in order from key 1 upward until the dictionary count is reached.
 * OnClose clears both the parent's reference and the static instance.
 */
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using GalveDor;
using Transform = UnityEngine.Transform;
using SOLMEREN.Common;
using System.Collections.Generic;

namespace SOLMEREN.Activity
{
    public class ZaJinDanListPreviewPanel : ActivitySecondBasePanel
    {
        /// <summary>
        /// Set by Show and cleared by OnClose.
        /// </summary>
        public static ZaJinDanListPreviewPanel instance = null;


        private int activityId;
        public UnityEngine.GameObject CloseBtn;
        public Transform leftSlotArr;
        public Transform rightSlotArr;

        private void OnEnable()
        {
            UIEventListener.Get(CloseBtn).onClick = OnClose;
        }

        public override void OnClose(UnityEngine.GameObject Btn)
        {
            var m = (ZaJinDanPanel)ActivityController.Instance.GetChildActivityPanel(activityId);
            m.CurrentSecondPanel = null;
            instance = null;
            UIManager.GetInstance.CloseWin(this);
        }

        public static void Show(int id)
        {
            instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ZaJinDan_ListPreviewPanel) as ZaJinDanListPreviewPanel;
            var m = (ZaJinDanPanel)ActivityController.Instance.GetChildActivityPanel(id);
            m.CurrentSecondPanel = instance;
            instance.activityId = id;
            // The id is set first because InitListItem reads the model by activityId.
            instance.InitListItem();
        }

        public void InitListItem()
        {
            Dictionary<int, CommonItemNum> dicGold = ZaJinDanModel.GetOne(activityId).dicGoldList;
            Dictionary<int, CommonItemNum> dicSilver = ZaJinDanModel.GetOne(activityId).dicSilverList;

            // Child n gets dicSilver[n]; keys must run 1 to Count with no gaps, or the lookup
            // throws KeyNotFoundException, e.g. three entries fill the first three slots.
            int num = 1;
            int dicSilverCount = dicSilver.Count;
            foreach (Transform child in leftSlotArr)
            {
                if (num > dicSilverCount)
                {
                    break;
                }
                var itemChild = child.Find("item");
                var item = dicSilver[num];
                itemChild.GetComponent<UISprite>().spriteName = CfgModel.Instance.GetCfgItem(item.itemId).PicID.ToString();
                itemChild.gameObject.SetActive(true);
                var numChild = child.Find("num");
                TextAddFunc.SetText(numChild.GetComponent<UILabel>(), NumberUtil.ToWan(dicSilver[num].itemNum));
                numChild.gameObject.SetActive(true);
                num++;
            }

            // The right column follows the same 1-based key rule with the gold list.
            int nums = 1;
            int dicGoldCount = dicGold.Count;
            foreach (Transform childs in rightSlotArr)
            {
                if (nums > dicGoldCount)
                {
                    break;
                }
                var itemChild = childs.Find("item");
                var items = dicGold[nums];
                itemChild.GetComponent<UISprite>().spriteName = CfgModel.Instance.GetCfgItem(items.itemId).PicID.ToString();
                itemChild.gameObject.SetActive(true);
                var numChild = childs.Find("num");
                TextAddFunc.SetText(numChild.GetComponent<UILabel>(), NumberUtil.ToWan(dicGold[nums].itemNum));
                numChild.gameObject.SetActive(true);
                nums++;
            }
        }
    }
}
