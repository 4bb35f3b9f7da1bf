/*
 * Welcome panel that fills its item slots from the first new-player reward entry's
 * ClientShowRewards string. Clicking the button records tracking, hides the panel, flies the item
 * icons to the bag, and calls QiHangLoadingGame when the flight finishes.
 */
using SOLMEREN.Lib;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;

namespace SOLMEREN.Newbie
{
    /// <summary>
    /// 起航面板
    /// </summary>
    public class QiHangPanel : BasePanel
    {
        public GameObject button;
        public GameObject[] ItemGOList;

        void Start()
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Panel_QiHang);
            UIEventListener.Get(button).onClick = onClick;

            //奖励显示
            string ItemStr = Common.CfgData.Instance.Cfg_NewPlayerRewards[0].ClientShowRewards;
            List<CommonItemNum> ItemList = ArrayUtil.GetItemList(ItemStr);
            // Loops over the scene slots and indexes ItemList by the same i, so the parsed reward
            // list must have at least as many entries as ItemGOList.
            for (int i = 0; i < ItemGOList.Length; i++)
            {
                var sprite = ItemGOList[i].GetComponent<UISprite>();
                var cfgItem = CfgModel.Instance.GetCfgItem(ItemList[i].itemId);
                sprite.spriteName = cfgItem.PicID.ToString();

                var ItemName = CfgModel.Instance.GetCfgItem(ItemList[i].itemId).ItemName;
                ItemGOList[i].transform.Find("Label").GetComponent<UILabel>().text = ItemName + "x" + ItemList[i].itemNum;
            }
        }

        void onClick(GameObject button)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Click_QiHangJiXuPase);

            // Deactivated, not destroyed, so the item objects can still be passed to RewardMove.
            gameObject.SetActive(false);
            SoundCommon.PlayJiangJuan();
            List<GameObject> list = new List<GameObject>(ItemGOList);
            // The total duration grows with the item count: with 3 items it is 1 + 0.3 × 3 = 1.9
            // s.
            RewardMove.ShowList(list, OpenGift.EndPosBag, 1f + 0.3f * ItemGOList.Length, 0.3f, GameBuyu.FastStart.QiHangLoadingGame);

            ClickMonitor.recordClick(ClickMonitorType.welcome_get);
        }

        public static void Show()
        {
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.QiHangPanel, true, true);
            return;
        }
    }
}
