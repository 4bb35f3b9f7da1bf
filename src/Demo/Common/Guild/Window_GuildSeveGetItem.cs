/*
 * Lets a player move a chosen item between their own inventory and the guild warehouse in steps of
 * the item's TradeCount. Show sets the mode (1 deposit, anything else withdraw) and the item id on
 * the single instance. SetContent then fills in the icon, the name and a starting quantity. The
 * quantity lives only in the ItemNum label. The minus and plus buttons parse it, change it by
 * TradeCount and write it back, and the save or get handler parses it again to build the request.
 * Deposits need a bound phone and a confirmation box, while withdrawals are sent at once.
 */
using UnityEngine;
using Demo.Lib;
using DG.Tweening;
using Demo.Common.Model;
using Demo.Common.View;
using SOLMEREN.Lib;
using Demo.Common.Network;
using DevelopEngine;

namespace Demo.Common.Guild
{
    public class Window_GuildSeveGetItem : Window_Abs
    {
        private static GameObject instance = null;
        public GameObject BtnClose;
        public UISprite ItemIcon;
        public UILabel ItemName;
        public UILabel ItemNum;
        public UILabel NumTitle;
        public GameObject BtnMin;
        public GameObject BtnAdd;
        public GameObject ButtonSeve;
        public GameObject ButtonGet;
        void Start()
        {
            UIEventListener.Get(this.BtnClose).onClick = Close;
            UIEventListener.Get(this.ButtonSeve).onClick = onButtonSeve;
            UIEventListener.Get(this.ButtonGet).onClick = onButtonGet;
            UIEventListener.Get(this.BtnMin).onClick = onBtnMin;
            UIEventListener.Get(this.BtnAdd).onClick = onBtnAdd;

        }
        int type;//1存入,2取出
        int itemId = 0;
        public static void Show(int type,int itemId)
        {
            if (instance == null)
            {
               
                GameObject gmObj = ResManager.getOne().Load(ResKey.Common_Window_GuildSeveGetItem, string.Empty);
                instance = (GameObject)GameObject.Instantiate(gmObj);
                instance.transform.parent = Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            instance.transform.localPosition = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            // type and itemId must be set before SetContent, which reads both.
            GetOne().type = type;     
            GetOne().itemId = itemId;
            GetOne().SetContent();
        }
        void SetContent(){

            ItemInfo item = Items.getItemById(this.itemId);
            ItemIcon.spriteName = item.ImgID.ToString();
            ItemName.text = item.Name;
            if (this.type == 1)
            {//存
                ButtonSeve.SetActive(true);
                ButtonGet.SetActive(false);
                NumTitle.text = "本次存入数量";
                // The starting quantity is one TradeCount when the source holds at least that
                // much, otherwise 0. For example, with TradeCount 10, holding 7 gives "0" and
                // holding 25 gives "10". The source is the player's inventory here and the guild
                // warehouse in the withdraw branch.
                if (UserItems.GetCountById(this.itemId) < item.TradeCount)
                {
                    ItemNum.text = "0";
                }
                else
                {
                    ItemNum.text = item.TradeCount.ToString(); ;
                }
            }
            else
            {
                //取
                ButtonSeve.SetActive(false);
                ButtonGet.SetActive(true);
                NumTitle.text = "本次取出数量";
                if (MonoSingleton<GuildModel>.Instance.GetCangKuItemNum(this.itemId)<item.TradeCount)
                {
                    ItemNum.text = "0";
                }
                else
                {
                    ItemNum.text = item.TradeCount.ToString();
                }
                
            }
           
        }

        public static Window_GuildSeveGetItem GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<Window_GuildSeveGetItem>();
        }
        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }
        private void Close(GameObject go)
        {

            instance = null;
            GameObject.Destroy(this.gameObject);
        }

        private void onButtonSeve(GameObject go)
        {
            // An itemId of 0 means Show has not set an item, so the press is ignored.
            if (this.itemId > 0)
            {
                ItemInfo iconItem = Items.getItemById(this.itemId);
                long saveNum = long.Parse(ItemNum.text);
                if (saveNum <= 0)
                {
                    MessageToast.Show("未达到最低存入限制", MessageToast.speed.normal, "[73BDEE]");
                }
                else
                {
                    // Without a bound phone the bind window opens and nothing is sent.
                    if (!Model.UserInfo.Role.isBindPhone)
                    {
                        Window_BindPhone.show();
                        return;
                    }
                    // The request is sent only from the confirm button's callback. saveNum is
                    // captured at click time, so later plus or minus presses do not change this
                    // deposit.
                    MessageBox.Show("提示", string.Format("[30ff00ff]本次存放{0}数量:{1}[-]\n道具一旦存入,公会其他任意成员都可提取,确定要存入吗？", iconItem.Name, saveNum), 3, "取消", null, null, "确定", delegate(GameObject g2)
                        {
                            RequestSender.Send_CMD_GUILD_CANGKU_ITEM_SAVE_REQ(new CommonItemNum()
                            {
                                itemId = this.itemId,
                                itemNum = saveNum
                            });
                        }, null);                    
                }
            }
        }
        private void onButtonGet(GameObject go)
        {
            if (this.itemId > 0)
            {
                long saveNum = long.Parse(ItemNum.text);
                if (saveNum <= 0)
                {
                    ItemInfo iconItem = Items.getItemById(this.itemId);
                    MessageToast.Show("未达到最低取出限制", MessageToast.speed.normal, "[73BDEE]");
                }
                else
                {
                    // Unlike a deposit, no phone check or confirmation comes before the withdraw
                    // request.
                    RequestSender.Send_CMD_GUILD_CANGKU_ITEM_GET_REQ(new CommonItemNum()
                    {
                        itemId = this.itemId,
                        itemNum = saveNum
                    });
                }
            }
        }

        private void onBtnMin(GameObject go)
        {
            ItemInfo iconItem = Items.getItemById(this.itemId);
            long saveNum = long.Parse(ItemNum.text);
            // Lowers the amount by one TradeCount and floors it at zero, e.g. 20 becomes 10, and
            // 10 or 5 becomes 0.
            saveNum -= iconItem.TradeCount;
            if (saveNum > 0)
            {
                ItemNum.text = saveNum.ToString();
            }
            else
            {
                ItemNum.text = "0";
            }
        }

        private void onBtnAdd(GameObject go)
        {
            ItemInfo iconItem = Items.getItemById(this.itemId);
            long saveNum = long.Parse(ItemNum.text);
            saveNum += iconItem.TradeCount;
            if (type == 1)
            {
                // When the new amount passes the player's holding, the label is set to the holding
                // divided and then multiplied by TradeCount. With integer counts this rounds down
                // to a multiple: holding 35, TradeCount 10 and current 30 give 30 instead of 40.
                if (saveNum > UserItems.GetCountById(this.itemId))
                {
                    ItemNum.text = ((UserItems.GetCountById(this.itemId) / iconItem.TradeCount) * iconItem.TradeCount).ToString();
                }
                else
                {
                    ItemNum.text = saveNum.ToString();
                }

            }
            else {
                // Same cap as the deposit branch, but checked against the guild warehouse count
                // from GuildModel.
                if (saveNum > MonoSingleton<GuildModel>.Instance.GetCangKuItemNum(this.itemId))
                {
                    ItemNum.text = ((MonoSingleton<GuildModel>.Instance.GetCangKuItemNum(this.itemId) / iconItem.TradeCount) * iconItem.TradeCount).ToString(); ;
                }
                else
                {
                    ItemNum.text = saveNum.ToString();
                }
            }
            // A result of 0 means the source holds less than one TradeCount, so a toast reports
            // the amount needed.
            if (ItemNum.text == "0")
            {
                MessageToast.Show("数量不足" + iconItem.TradeCount + "个", MessageToast.speed.normal, "[73BDEE]");
            }
        }
    }
}
