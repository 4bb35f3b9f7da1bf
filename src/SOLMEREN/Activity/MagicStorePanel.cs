/*
 * Shows a magic-store activity panel. setContent rebuilds up to eight goods cards from the model,
 * tagging each Pay button with its goods id. A click on Pay checks the activity status and the
 * player's Money1. If the player has too little, the message box offers the gold mall; otherwise
 * two confirmations follow (ShowFcmMessageBox, then a cost message box) before SendData sends
 * operation 1 with the goods id. The static fields carry the chosen goods between the click and
 * the second confirmation.
 */
using System.Collections.Generic;
using UnityEngine;
using GalveDor;
using SOLMEREN.Lib;
using SOLMEREN.Activity;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;
using SOLMEREN.ShoppingMall;

namespace SOLMEREN.Activity
{
    public class MagicStorePanel : ActivityBasePanel
    {
        /// <summary>
        /// These are static, so every MagicStorePanel instance shares the last selection made in
        /// OnjiangpinItem.
        /// </summary>
        private static Dictionary<int, UserBuyedInfo> Dic;
        private static int goodsId;
        private static int costJinbi;
        private static string itemName;

        public UIPanel ActivityWindowPanel;
        private List<GameObject> items=new List<GameObject>();
        public GameObject grid;
        public GameObject jiangpinItem;
        public UILabel DescriptionLabel;

        public override void setContent()
        {
            MagicStoreModel model = MagicStoreModel.GetOne(activityId);
            // Cards from the previous build are destroyed before new ones are made.
            for (int i = 0; i < items.Count; i++)
            {
                GameObject.Destroy(items[i]);
            }
            items.Clear();

            List<UserBuyedInfo> buyedList = model.GetBuyedInfoList();
            TextAddFunc.SetText(DescriptionLabel, model.GetDescription());
            // A null list builds no cards; the template is still hidden below.
            if (buyedList != null)
            {
                jiangpinItem.SetActive(true);
                for (int i = 0; i < buyedList.Count; i++)
                {
                    jiangpinItem.SetActive(true);
                    // At most 8 cards are built; later entries are ignored.
                    if (i >= 8)
                    {
                        break;
                    }
                    GameObject item = GameObject.Instantiate(jiangpinItem);
                    item.transform.SetParent(jiangpinItem.transform.parent);
                    // Each clone starts far off-screen until the grid repositions it.
                    item.transform.localPosition = new Vector3(4000, 2000, 0);
                    item.transform.localScale = Vector3.one;
                    item.transform.localEulerAngles = Vector3.zero;
                    TextAddFunc.SetText(item.transform.Find("GoodsName/Name").GetComponent<UILabel>(), buyedList[i].itemName);
                    item.transform.Find("Good/itemIcon").GetComponent<UISprite>().spriteName = Singleton<CfgModel>.Instance.GetCfgItem((buyedList[i]).itemID).PicID.ToString();
                    TextAddFunc.SetText(item.transform.Find("Pay/PayMoney").GetComponent<UILabel>(), NumberUtil.ToWan((buyedList[i]).costJinbi,1));
                    GameObject pay = item.transform.Find("Pay").gameObject;
                    UIEventListener.Get(pay).onClick = this.OnjiangpinItem;
                    // Bought goods show AlreadyBuy and hide their Pay button.
                    if (buyedList[i].isBuyed == true)
                    {
                        item.transform.Find("AlreadyBuy").gameObject.SetActive(true);
                        pay.SetActive(false);
                    }
                    string desc=Singleton<CfgModel>.Instance.GetCfgItem(buyedList[i].itemID).Description;

                    item.GetComponent<ItemHover>().SetDesc(desc);

                    items.Add(item);
                    // The goods id is stored on the Pay object so that OnjiangpinItem can read it
                    // back.
                    GameObjectData.Get(pay).SetValue(buyedList[i].goodsId);
                }
            }
            // The template stays active while cloning, so the clones start active, and it is
            // hidden afterwards.
            jiangpinItem.SetActive(false);
            grid.GetComponent<UIGrid>().repositionNow = true;
        }
        public override void Hide()
        {
            if (isShow == false) return;
            isShow = false;
            ActivityWindowPanel.sortingOrder = 0;
            ActivityWindowPanel.depth = 0;
        }
        public override void DoItemAim()
        {
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
        }
        private void OnjiangpinItem(GameObject button)
        {
            MagicStoreModel model = MagicStoreModel.GetOne(activityId);
            int status = model.GetActivityStatus();
            if (status == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            
            // Dic[goodsId] needs the clicked goods to be in the model's dictionary.
            Dic = model.GetDic();
            goodsId = (int)(GameObjectData.Get(button).GetValue());
            costJinbi = Dic[goodsId].costJinbi;
            itemName = Dic[goodsId].itemName;
            // The click is recorded on both of these paths, but not when the activity status is 0.
            if (Singleton<UserInfoModel>.Instance.UserInfo.Money1 < costJinbi)
            {
                MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000005), MessageBox.ButtonType.Back_Confirm, MessageBox.Skin.Normal, "关闭", null, null, "返回", null, null, "确定", openMall, null);
            }
            else
            {
                Singleton<SOLMEREN.UserInfo.UserInfoController>.Instance.ShowFcmMessageBox(this.UserOperation, null);
            }
            SOLMEREN.Common.View.ClickMonitor.recordClick(SOLMEREN.Common.View.ClickMonitorType.Activity_magicStore);
        }
        public void UserOperation(GameObject o)
        {
            
            // Second confirmation showing cost and name; goodsId is passed to the box together
            // with the SendData callback.
            MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000004, new string[] { costJinbi.ToString(), itemName }), MessageBox.ButtonType.Back_Confirm,
                MessageBox.Skin.Normal, "关闭", null, null, "返回", null, null, "确定", this.SendData, goodsId);
        }
        private void openMall(GameObject go)
        {
            Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.Gold);
        }
        private void SendData(GameObject go)
        {
            // Reads the int stored on the object through GameObjectData and sends it as a string
            // with operation code 1.
            int temp = (int)(GameObjectData.Get(go).GetValue());
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(activityId, 1, temp.ToString());
        }
        #region NormalPanel接口
        public override void Refresh()
        {
            setContent();
        }
        #endregion
    }
}
