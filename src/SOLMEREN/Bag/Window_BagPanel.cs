/*
 * Runs the bag window. On Start it wires every button, asks BagNet for the user's bag, and starts
 * a coroutine that hides the detail area, rebuilds a grid of cellNum cells from prefabCell, fills
 * them and slides them in. Cells are filled from item config in SortId order: owned items show
 * their count and buy-in-bag items show zero. Clicking a cell stores its icon in SelectedCell,
 * whose attached Cfg_Item drives the detail panel and decides which Use, Buy and Give buttons
 * appear. Each button opens a confirm dialog whose count is kept in useNum, buyGroupCount or
 * SongNum, and the confirm button sends the matching request built from that count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SOLMEREN.ChangeNick;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.BindingPhone;
using SOLMEREN.ShoppingMall;
using Msg;
using UnityEngine;
using UnityEngine.UI;
using GalveDor;

//背包界面
namespace SOLMEREN.Bag
{
    public class Window_BagPanel : BasePanel
    {
        public static GameObject instance = null;
        public GameObject ButtonClose;
        public GameObject ButtonZhezhao;
        public GameObject ButtonUse;
        public GameObject ButtonBuy;
        public GameObject ButtonSong;
        public GameObject prefabCell;
        public GameObject ItemInfoName;
        public GameObject ItemPrice;
        public GameObject ItemInfoIcon;
        public GameObject ItemInfoDescription;
        public GameObject useConform;
        public GameObject BuyConform;
        public GameObject SongConform;
        /*使用确认框*/

        public GameObject useConformIcon;		//图片
        public GameObject useConformClose;      //关闭按钮
        public GameObject useConformName;		//名称
        public GameObject useConformNum;		//数量
        public GameObject useConformBtn1;		//减按钮
        public GameObject useConformBtn2;		//加按钮
        public GameObject useConformBtnMax;		//最大
        public GameObject useConformBtnUse;		//使用按钮

        /*购买确认框*/
        public GameObject BuyConformClose;       //关闭按钮
        public GameObject BuyConformIcon;		//图片
        public GameObject BuyConformName;		//名称
        public GameObject BuyConformBtn1;		//减按钮
        public GameObject BuyConformBtn2;		//加按钮
        public GameObject BuyConformNum;		//数量
        public GameObject BuyConformPrice;      //价格
        public GameObject BuyConformButtonBuy;   //购买按钮

        /*赠送确认框*/
        public GameObject SongConformClose;      //关闭按钮
        public GameObject SongConformIcon;		//图片
        public GameObject SongConformName;		//名称
        public GameObject SongConformInput;		//接收者ID
        public GameObject SongConformNum;		//数量
        public GameObject SongConformBtn1;		//减按钮
        public GameObject SongConformBtn2;		//加按钮
        public GameObject SongConformButtonSong; //赠送按钮




        /// <summary>
        /// Number of grid cells built by setEmptyGird; items past this many are not shown.
        /// </summary>
        public int cellNum = 40;
        /// <summary>
        /// Live cell clones, destroyed and rebuilt each time setEmptyGird runs.
        /// </summary>
        List<GameObject> cells = new List<GameObject>();
        /// <summary>
        /// Count in the use dialog, kept between 1 and the owned amount by the minus and plus
        /// buttons.
        /// </summary>
        private int useNum = 1;
        /// <summary>
        /// Count in the give dialog, in bundles of the item's TradeCount rather than single items.
        /// </summary>
        private int SongNum = 1;
        /// <summary>
        /// Holds the ItemIcon object of the selected cell, not the cell itself. Its GameObjectData
        /// holds the Cfg_Item that every dialog handler reads, so those handlers need a selection
        /// first.
        /// </summary>
        GameObject SelectedCell;

        /// <summary>
        /// Shared across instances and written by UpdateHasNewBagItem.
        /// </summary>
        public static bool HasNewBagItem;
        void Start()
        {
            UIEventListener.Get(ButtonClose).onClick = OnClose;
            UIEventListener.Get(useConformClose).onClick = OnCloseUseConform;
            UIEventListener.Get(BuyConformClose).onClick = OnCloseBuyConform;
            UIEventListener.Get(SongConformClose).onClick = OnCloseSongConform;
            UIEventListener.Get(ButtonUse).onClick = this.OnButtonUse;
            UIEventListener.Get(ButtonBuy).onClick = this.OnButtonBuy;
            UIEventListener.Get(ButtonSong).onClick = this.OnButtonSong;
            UIEventListener.Get(useConformBtnUse).onClick = this.OnButtonUseConform;
            UIEventListener.Get(BuyConformButtonBuy).onClick = this.OnButtonBuyConform;
            UIEventListener.Get(SongConformButtonSong).onClick = this.OnButtonSongConform;
            UIEventListener.Get(useConformBtn1).onClick = this.OnUseConformBtn1;
            UIEventListener.Get(useConformBtn2).onClick = this.OnUseConformBtn2;
            UIEventListener.Get(useConformBtnMax).onClick = this.OnUseConformBtnMax;

            UIEventListener.Get(SongConformBtn1).onClick = this.OnSongConformBtn1;
            UIEventListener.Get(SongConformBtn2).onClick = this.OnSongConformBtn2;

            UIEventListener.Get(BuyConformBtn1).onClick = this.OnButtonBuyDel;
            UIEventListener.Get(BuyConformBtn2).onClick = this.OnButtonBuyAdd;

            // The bag request goes out before the grid is built. The fill reads whatever
            // UserItemsModel holds when Refresh runs, which is a few frames and the 0.25 s wait
            // later.
            Singleton<BagNet>.Instance.Send_GetUserBagReq();
            StartCoroutine(SetBagPanel(true));
            YLog.Log(string.Format("Start完！总共花费{0}秒",(DateTime.Now.Subtract(Singleton<BagController>.Instance.beforDT).TotalSeconds)));
        }

        /// <summary>
        /// Runs in stages across frames: clear the detail area, optionally wait 0.25 s, rebuild the
        /// empty grid, wait one more frame, then fill and animate. Start passes true; with false
        /// the middle yield returns null and only waits a frame.
        /// </summary>
        private IEnumerator SetBagPanel(bool neelWait = false)
        {
            yield return null;
            clearDefaultInfo();
            yield return neelWait ? new WaitForSeconds(0.25f) : null;
            setEmptyGird();
            yield return null;
            Refresh();
            YLog.Log(string.Format("赋值！总共花费{0}秒",(DateTime.Now.Subtract(Singleton<BagController>.Instance.beforDT).TotalSeconds)));
        }

        /// <summary>
        /// Fills the grid from the bag model, then starts the slide-in animation. When userItems is
        /// empty no cell is filled at all, so zero-count buyable items are not shown either.
        /// </summary>
        public void Refresh()
        {
            /*放入道具*/
            if (Singleton<UserItemsModel>.Instance.userItems.Count > 0)
            {
                ItemsInputCell(Singleton<UserItemsModel>.Instance.userItems);
            }
            if (cells.Count > 0 && GameObjectData.Get(Global.FindChild(cells[0].transform, "ItemIcon")).GetValue() != null)
            {
                // The first cell is selected whenever it holds an item, so the details panel is
                // not left blank after a refresh.
                SelectItem(Global.FindChild(cells[0].transform, "ItemIcon"));
            }
            

            StartCoroutine(ItemAnim());
             
        }

        /// <summary>
        /// Destroys the previous cells, then clones prefabCell cellNum times under the prefab's own
        /// parent, so the clones sit in the grid layout that ItemAnim reads.
        /// </summary>
        private void setEmptyGird()
        {
            for (int i = 0; i < cells.Count; i++)
            {
                Destroy(cells[i]);
            }
            cells.Clear();
            
            for (int i = 0; i < cellNum; i++)
            {
                GameObject cell = Instantiate(prefabCell);
                cell.transform.SetParent(prefabCell.transform.parent);
                cell.transform.localScale = Vector3.one;
                cell.transform.localPosition = Vector3.zero;
                cells.Add(cell);
                // Needed because clearDefaultInfo deactivated the prefab and clones copy that
                // state, along with its hidden frame, count and marker children.
                cell.SetActive(true);
            }
        }

        /// <summary>
        /// Hides the detail panel and action buttons, and turns off the prefab's frame, count,
        /// highlight, new and buy markers so every clone made afterwards starts blank.
        /// </summary>
        private void clearDefaultInfo()
        {
            prefabCell.SetActive(false);
            ItemInfoName.SetActive(false);
            ItemInfoIcon.SetActive(false);
            ItemInfoDescription.SetActive(false);
            ButtonUse.SetActive(false);
            ItemPrice.GetComponent<Text>().SetText(string.Empty);
            ButtonUse.SetActive(false);
            ButtonBuy.SetActive(false);
            ButtonSong.SetActive(false);
            Global.FindChild(prefabCell.transform, "Item_kaung").SetActive(false);
            prefabCell.transform.Find("ItemNum").gameObject.SetActive(false);
            prefabCell.transform.Find("GuangQuan").gameObject.SetActive(false);
            prefabCell.transform.Find("TipsNew").gameObject.SetActive(false);
            prefabCell.transform.Find("Tips_buy").gameObject.SetActive(false);
        }

        /// <summary>
        /// Disables the GridLayoutGroup so it does not overwrite tweened positions. Each cell then
        /// gets a TweenPosition from just right of the panel to its grid slot, delayed by 0.05 s
        /// per column and per row. With constraintCount 5, cell 7 is column 2, row 1, delay 0.15 s.
        /// The layout is switched back on after the last delay plus the last tween's duration.
        /// </summary>
        private IEnumerator ItemAnim()
        {
            prefabCell.transform.parent.GetComponent<GridLayoutGroup>().enabled = false;
            float allTime = 0;
            for (var i = 0; i < cells.Count; i++)
            {
                // The index math below treats this value as columns per row.
                int line = cells[i].transform.parent.GetComponent<GridLayoutGroup>().constraintCount;

                allTime = ((i % line) * 0.05f + (i / line) * 0.05f);
                cells[i].GetComponent<TweenPosition>().delay = allTime;
                // Start point: x is the viewport width plus one cell width, so the cell begins off
                // to the right. y is the row times the cell height.
                cells[i].GetComponent<TweenPosition>().from = new Vector3(cells[i].transform.parent.parent.GetComponent<RectTransform>().sizeDelta.x + cells[i].GetComponent<RectTransform>().sizeDelta.x, -(i / line) * cells[i].transform.parent.GetComponent<GridLayoutGroup>().cellSize.y);
                // Grid slot: x = column*(cellSize.x+spacing.x) + spacing.x/2 and y =
                // -(row*cellSize.y + (row+1)*spacing.y). For column 2 with 100-wide cells and
                // spacing 10, x = 225.
                cells[i].GetComponent<TweenPosition>().to = new Vector3((i % line) * cells[i].transform.parent.GetComponent<GridLayoutGroup>().cellSize.x + cells[i].transform.parent.GetComponent<GridLayoutGroup>().spacing.x / 2 + (i % line) * cells[i].transform.parent.GetComponent<GridLayoutGroup>().spacing.x, -((i / line) * cells[i].transform.parent.GetComponent<GridLayoutGroup>().cellSize.y + ((i / line) + 1) * cells[i].transform.parent.GetComponent<GridLayoutGroup>().spacing.y));
                cells[i].GetComponent<TweenPosition>().enabled = true;
                // Placed at the start point at once, so during its delay the cell waits there
                // instead of at its laid-out position.
                cells[i].transform.localPosition = cells[i].GetComponent<TweenPosition>().from;
            }
            if (cells.Count > 0)
            {
                // allTime still holds the last cell's delay here. With 40 cells in 5 columns that
                // is 0.05*4 + 0.05*7 = 0.55 s, before the duration is added.
                allTime += cells[cells.Count - 1].GetComponent<TweenPosition>().duration;
            }
            yield return new WaitForSeconds(allTime);
            prefabCell.transform.parent.GetComponent<GridLayoutGroup>().enabled = true;
        }

        /// <summary>
        /// Clears each cell's markers, then walks item config in sorted order and writes one cell
        /// per shown item. Owned items get their count and, for gift bags usable at the player's
        /// VIP, the TipsNew marker. Unowned items with AllowBuyInBag get count 0 and Tips_buy.
        /// Every other item takes no cell. Counts come from UserItemsModel.GetCountById.
        /// </summary>
        private void ItemsInputCell(List<BagInfo> userItemList)
        {
            for (int i = 0; i < cells.Count; i++)
            {
                // Only the overlays are reset here. Icon, click handler and attached item are
                // overwritten just for cells that receive an item below.
                Global.FindChild(cells[i].transform,"Item_kaung").SetActive(false);
                cells[i].transform.Find("ItemNum").gameObject.SetActive(false);
                cells[i].transform.Find("GuangQuan").gameObject.SetActive(false);
                cells[i].transform.Find("TipsNew").gameObject.SetActive(false);
                cells[i].transform.Find("Tips_buy").gameObject.SetActive(false);
            }

            // Next free cell. It only advances when an item is placed, so skipped items leave no
            // gap.
            int index = 0;
            using (var items = SortItem().Values.GetEnumerator())
            {
                while (items.MoveNext())
                {
                    var cfgItem = items.Current;
                    {
                        // Once all cells are used, the remaining config entries are still
                        // enumerated but placed nowhere.
                        if (index < cells.Count)
                        {
                            // These config IDs never get a cell, whatever the player owns.
                            if (cfgItem.ID == 52 || cfgItem.ID == 53 || cfgItem.ID == 43 || cfgItem.ID == 44 || cfgItem.ID == 45 || cfgItem.ID == 46 || cfgItem.ID == 47 || cfgItem.ID == 48)
                                continue;

                            // Owned amount of this item; this local shadows the cellNum field.
                            int cellNum = Singleton<UserItemsModel>.Instance.GetCountById(cfgItem.ID);

                            if (cellNum > 0)
                            {
                                Global.FindChild<Image>(cells[index].transform, "ItemIcon").Load("Things_Icon", cfgItem.PicID.ToString());
                                Global.FindChild<Image>(cells[index].transform, "Item_kaung").Load("Common", ViewUtil.GetImageByFrameType(cfgItem.FrameLevel));
                                Global.FindChild(cells[index].transform, "Item_kaung").SetActive(true);
                                Global.FindChild(cells[index].transform, "ItemIcon").SetActive(true);
                                cells[index].transform.Find("ItemNum").GetComponent<Text>().SetText(string.Empty + cellNum);
                                cells[index].transform.Find("ItemNum").gameObject.SetActive(true);
                                UIEventListener.Get(Global.FindChild(cells[index].transform, "ItemIcon")).onClick = this.SelectItem;
                                // The attached Cfg_Item is what SelectItem and every dialog
                                // handler read back through SelectedCell.
                                GameObjectData.Get(Global.FindChild(cells[index].transform, "ItemIcon")).SetValue(cfgItem);

                                // Same rule UpdateHasNewBagItem uses to set the static flag.
                                if ((cfgItem.ItemType == (int)e_ShowType.TItemGiftbag) && (Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Vip >= cfgItem.UseLimitVip))
                                {
                                    cells[index].transform.Find("TipsNew").gameObject.SetActive(true);
                                }
                                index++;
                            }
                            else if (cfgItem.AllowBuyInBag == 1)
                            {
                                // Unowned but buyable in the bag: shown with count 0 and the buy
                                // marker, never with TipsNew, so the buy dialog can be opened from
                                // it.
                                Global.FindChild<Image>(cells[index].transform, "ItemIcon").Load("Things_Icon", cfgItem.PicID.ToString());
                                Global.FindChild<Image>(cells[index].transform, "Item_kaung").GetComponent<Image>().Load("Common", ViewUtil.GetImageByFrameType(cfgItem.FrameLevel));
                                Global.FindChild(cells[index].transform, "Item_kaung").SetActive(true);
                                Global.FindChild(cells[index].transform, "ItemIcon").SetActive(true);
                                cells[index].transform.Find("ItemNum").GetComponent<Text>().SetText(string.Empty + 0);
                                cells[index].transform.Find("Tips_buy").gameObject.SetActive(true);
                                UIEventListener.Get(Global.FindChild(cells[index].transform, "ItemIcon")).onClick = this.SelectItem;
                                GameObjectData.Get(Global.FindChild(cells[index].transform, "ItemIcon")).SetValue(cfgItem);
                                index++;
                            }
                        }
                    }
                }
            }
        }

        //对道具进行排序
        private Dictionary<int, Cfg_Item> SortItem()
        {
            // Copies every item config into an array, sorts it by SortId with
            // ArrayHelperUtil.OrderBy4, and rebuilds a dictionary keyed by ID in that order.
            // ItemsInputCell lays out the grid in the order this dictionary's Values enumerate. If
            // two entries shared an ID, the later one would replace the earlier.
            Cfg_Item[] itemList = new Cfg_Item[Singleton<CfgModel>.Instance.GetCfgItem().Count];
            int index = 0;
            foreach (Cfg_Item cfg in Singleton<CfgModel>.Instance.GetCfgItem().Values)
            {
                itemList[index++] = cfg;
            }

            ArrayHelperUtil.OrderBy4<Cfg_Item, int>(itemList, t => t.SortId);

            Dictionary<int, Cfg_Item> itemDic = new Dictionary<int, Cfg_Item>();

            for (int i = 0; i < itemList.Length; i++)
            {
                itemDic[itemList[i].ID] = itemList[i];
            }
            return itemDic;
        }

        //点击item后给说明栏赋值
        private void SelectItem(GameObject button)
        {
            // Moves the GuangQuan highlight from the previous selection to this cell. Both lookups
            // start two levels above the icon, so the icon must stay at that depth in the cell
            // prefab.
            if (SelectedCell != null)
            {
                SelectedCell.transform.parent.parent.transform.Find("GuangQuan").gameObject.SetActive(false);
            }

            Global.FindChild(button.transform.parent.parent.transform, "GuangQuan").SetActive(true);
            SelectedCell = button;
            // Only cells that ItemsInputCell filled have this click handler, so a value is
            // attached here.
            Cfg_Item itemInfo = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            ItemInfoName.GetComponent<Text>().SetText(itemInfo.ItemName);
            ItemInfoName.SetActive(true);
            ItemInfoIcon.GetComponent<Image>().Load("Things_Icon", itemInfo.PicID.ToString());
            Global.FindChild<Image>(ItemInfoIcon.transform.parent.transform, "ThingsIcon-kuang").Load("Common", ViewUtil.GetImageByFrameType(itemInfo.FrameLevel));
            ItemInfoIcon.SetActive(true);
            ItemInfoDescription.GetComponent<Text>().SetText(itemInfo.Description);
            ItemInfoDescription.SetActive(true);

            // The price line needs the mall entry for the item's GoodsId and the config item it
            // costs in, whose name is appended to the price.
            Cfg_Mall mallInfo = Singleton<CfgModel>.Instance.GetCfgMall(itemInfo.GoodsId);
            Cfg_Item costinfo = Singleton<CfgModel>.Instance.GetCfgItem(mallInfo.CostItemId);

            // Price per BuyCount bundle: CostItemNum 10 and BuyCount 5 show "价格: 50" plus the cost
            // item name and "/5个", while BuyCount 1 ends in "/个". A CostItemNum of 0 or less shows
            // no price.
            ItemPrice.GetComponent<Text>().SetText(
                mallInfo.CostItemNum > 0
                    ? "价格: " + mallInfo.CostItemNum * itemInfo.BuyCount + costinfo.ItemName + "/" +
                      (itemInfo.BuyCount > 1 ? itemInfo.BuyCount + "个" : "个")
                    : string.Empty);

            ButtonUse.SetActive(false);
            ButtonBuy.SetActive(false);
            ButtonSong.SetActive(false);
            // Buttons are collected in the order Give, Buy, Use, which sets their left-to-right
            // order below.
            List<GameObject> btnShow = new List<GameObject>();
            if (itemInfo.AllowTrade == 1)
            {
                btnShow.Add(ButtonSong);
            }

            if (itemInfo.AllowBuyInBag == 1)
            {
                btnShow.Add(ButtonBuy);
            }

            // Use is offered for gift bags, time cards, head boxes, veneers and rename items.
            if (itemInfo.ItemType == (int)Msg.e_ShowType.TItemGiftbag || itemInfo.ItemType == (int)e_ShowType.TItemTimeCard || itemInfo.ItemType == (int)e_ShowType.TItemHeadbox || itemInfo.ItemType == (int)e_ShowType.TItemVeneer || itemInfo.ItemType == (int)e_ShowType.TItemName)
            {
                btnShow.Add(ButtonUse);
            }

            // Spreads the shown buttons by x, keeping each button's y: one goes at 0, two at -50
            // and 50, three at -70, 0 and 70. With none, all three stay hidden from the resets
            // above.
            switch (btnShow.Count)
            {
                case 1:
                    btnShow[0].transform.localPosition = new Vector3(0, btnShow[0].transform.localPosition.y);
                    btnShow[0].SetActive(true);
                    break;

                case 2:
                    btnShow[0].transform.localPosition = new Vector3(-50, btnShow[0].transform.localPosition.y);
                    btnShow[1].transform.localPosition = new Vector3(50, btnShow[1].transform.localPosition.y);
                    btnShow[0].SetActive(true);
                    btnShow[1].SetActive(true);
                    break;

                case 3:
                    btnShow[0].transform.localPosition = new Vector3(-70, btnShow[0].transform.localPosition.y);
                    btnShow[1].transform.localPosition = new Vector3(0, btnShow[1].transform.localPosition.y);
                    btnShow[2].transform.localPosition = new Vector3(70, btnShow[2].transform.localPosition.y);
                    btnShow[0].SetActive(true);
                    btnShow[1].SetActive(true);
                    btnShow[2].SetActive(true);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the shared static flag when any owned stack is a gift bag the player's VIP level
        /// may use. It stops at the first match and clears the flag otherwise, including when
        /// itemMap is empty.
        /// </summary>
        public void UpdateHasNewBagItem()
        {
            bool hasNewBagItem = false;
            if (Singleton<UserItemsModel>.Instance.itemMap.Count > 0)
            {
                foreach (BagInfo bagInfo in Singleton<UserItemsModel>.Instance.itemMap.Values)
                {
                    Cfg_Item cfgItem = Singleton<CfgModel>.Instance.GetCfgItem(bagInfo.ItemId);
                    if ((bagInfo.ItemNum > 0) && (cfgItem.ItemType == (int)e_ShowType.TItemGiftbag) && (Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Vip >= cfgItem.UseLimitVip))
                    {
                        hasNewBagItem = true;
                        break;
                    }
                }
            }
            HasNewBagItem = hasNewBagItem;
        }

        /// <summary>
        /// Handlers receive null when called from code, and the null check then skips the close
        /// sound. OnButtonUse and the confirm handlers call them that way.
        /// </summary>
        private void OnClose(GameObject btu)
        {
            UIManager.GetInstance.CloseWin(this, false);
            if (btu)
            {
                SoundCommon.PlayClose();
            }
        }

        private void OnCloseUseConform(GameObject button)
        {
            useConform.SetActive(false);
            if (button)
            {
                SoundCommon.PlayClose();
            }
        }

        private void OnCloseBuyConform(GameObject button)
        {
            BuyConform.SetActive(false);
            if (button)
            {
                SoundCommon.PlayClose();
            }
        }

        private void OnCloseSongConform(GameObject button)
        {
            SongConform.SetActive(false);
            if (button)
            {
                SoundCommon.PlayClose();
            }
        }

        private void OnUseConformBtn1(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            // Lower bound of 1.
            if (useNum > 1)
            {
                setUseNum(useNum - 1);
            }
        }

        private void OnUseConformBtn2(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            // Upper bound is the owned count of the selected item, read fresh on each press.
            Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            int totalNum = Singleton<UserItemsModel>.Instance.GetCountById(info.ID);
            if (useNum < totalNum)
            {
                setUseNum(useNum + 1);
            }
        }

        private void OnUseConformBtnMax(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            int totalNum = Singleton<UserItemsModel>.Instance.GetCountById(info.ID);
            // Jumps straight to the owned count.
            setUseNum(totalNum);
        }

        /// <summary>
        /// Keeps useNum and its label in step. Calling it with no argument resets the dialog to 1,
        /// as OnButtonUse does when it opens.
        /// </summary>
        private void setUseNum(int data = 1)
        {
            useNum = data;
            useConformNum.GetComponent<Text>().SetText(useNum.ToString());
        }

        private void OnSongConformBtn1(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            // Minimum of one bundle.
            if (SongNum > 1)
            {
                setSongNum(SongNum - 1);
            }
        }

        private void OnSongConformBtn2(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            // When the VIP config row for the player's level has FriendLimit 1, the count cannot
            // be raised and the error toast is given the VIP level.
            if (Singleton<CfgModel>.Instance.GetCfgVip()[Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Vip].FriendLimit == 1)
            {
                MessageToast.Show(Singleton<CfgModel>
                            .Instance.GetErrMsg(11000002, Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Vip + string.Empty),
                   MessageToast.speed.normal, "FFFFFF");
                return;
            }

            Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            // Most whole bundles owned: 25 owned with TradeCount 10 gives 2, so the count stops at
            // 2 bundles, 20 items.
            int totalNum = Singleton<UserItemsModel>.Instance.GetCountById(info.ID) / info.TradeCount;
            if (SongNum < totalNum)
            {
                setSongNum(SongNum + 1);
            }
        }

        private void OnSongConformBtnMax(GameObject button)
        {
            // Sets the count to the most whole bundles owned, without the FriendLimit check the
            // plus button makes.
            Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            int totalNum = Singleton<UserItemsModel>.Instance.GetCountById(info.ID) / info.TradeCount;
            setSongNum(totalNum);
        }

        /// <summary>
        /// Stores bundles but shows items: SongNum 2 with TradeCount 10 displays 20. Reads
        /// TradeCount from SelectedCell, so a selection must exist.
        /// </summary>
        private void setSongNum(int data = 1)
        {
            SongNum = data;
            Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            DebugLog.Info(SongNum * (info.TradeCount));
            SongConformNum.GetComponent<Text>().SetText((SongNum * (info.TradeCount)).ToString());
        }



        private void OnButtonUse(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }
            // Behaviour follows item type. Gift bags open the count dialog at 1, rename items
            // close the bag and open the nickname controller, and head boxes and veneers only
            // close the bag. Types without a case do nothing further.
            Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            switch (info.ItemType)
            {
                case (int)e_ShowType.TItemGiftbag:
                    useConform.SetActive(true);
                    useConformIcon.GetComponent<Image>().Load("Things_Icon", info.PicID.ToString());
                    useConformIcon.transform.parent.GetComponent<Image>().Load("Common", ViewUtil.GetImageByFrameType(info.FrameLevel));
                    useConformName.GetComponent<Text>().SetText(info.ItemName);
                    setUseNum();
                    break;

                case (int)Msg.e_ShowType.TItemName:
                    OnClose(null);
                    Singleton<ChangeNickController>.Instance.Show();
                    break;

                case (int)Msg.e_ShowType.TItemHeadbox:
                    OnClose(null);
                    break;

                case (int)e_ShowType.TItemVeneer:
                    OnClose(null);
                    break;
            }
        }

        private void OnButtonBuyAdd(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            Cfg_Item itemInfo = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            Cfg_Mall mallInfo = Singleton<CfgModel>.Instance.GetCfgMall(itemInfo.GoodsId);
            // Cost item 2 is checked against Money2 and cost item 1 against Money1. Any other cost
            // item is added without a balance check.
            switch (mallInfo.CostItemId)
            {
                case 2:
                    // The balance must cover one more bundle before it is added: with
                    // buyGroupCount 2, CostItemNum 10 and BuyCount 5 it must reach 150.
                    if (Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Money2 < mallInfo.CostItemNum * itemInfo.BuyCount * (buyGroupCount + 1))
                    {
                        MessageToast.Show(Singleton<CfgModel>
                                    .Instance.GetErrMsg(11000003, "钻石"),
                           MessageToast.speed.normal, "FFFFFF");
                        return;
                    }
                    break;
                case 1:
                    if (Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Money1 < mallInfo.CostItemNum * itemInfo.BuyCount * (buyGroupCount + 1))
                    {
                        MessageToast.Show(Singleton<CfgModel>
                                    .Instance.GetErrMsg(11000003, "金币"),
                           MessageToast.speed.normal, "FFFFFF");
                        return;
                    }
                    break;

                default:
                    break;
            }
            buyGroupCount++;
            // Shows items, not bundles: BuyCount 5 at three bundles reads "15 个", and the price
            // line reads 150 plus the cost item's name.
            BuyConformNum.GetComponent<Text>().SetText(itemInfo.BuyCount * buyGroupCount + " 个");
            Cfg_Item costinfo = Singleton<CfgModel>.Instance.GetCfgItem(mallInfo.CostItemId);
            string costItemId = mallInfo.CostItemId.ToString();
            YLog.Log(costItemId);
            BuyConformPrice.GetComponent<Text>()
                .SetText((mallInfo.CostItemNum * itemInfo.BuyCount * (buyGroupCount)) + " " + costinfo.ItemName);
        }

        private void OnButtonBuyDel(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }
            Cfg_Item itemInfo = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            Cfg_Mall mallInfo = Singleton<CfgModel>.Instance.GetCfgMall(itemInfo.GoodsId);
            // Floor of one bundle. The labels are rewritten even when the count did not change.
            if (buyGroupCount > 1)
            {
                buyGroupCount--;
            }

            BuyConformNum.GetComponent<Text>().SetText(itemInfo.BuyCount * (buyGroupCount) + " 个");
            Cfg_Item costinfo = Singleton<CfgModel>.Instance.GetCfgItem(mallInfo.CostItemId);
            BuyConformPrice.GetComponent<Text>()
                .SetText((mallInfo.CostItemNum * itemInfo.BuyCount * (buyGroupCount)) + " " + costinfo.ItemName);
        }

        /// <summary>
        /// Number of BuyCount bundles in the buy dialog. OnButtonBuy resets it to 1 and
        /// OnButtonBuyConform multiplies it back into an item count.
        /// </summary>
        private int buyGroupCount;

        private void OnButtonBuy(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            buyGroupCount = 1;
            Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            Cfg_Item itemInfo = Singleton<CfgModel>.Instance.GetCfgItem(info.ID);
            Cfg_Mall mallInfo = Singleton<CfgModel>.Instance.GetCfgMall(itemInfo.GoodsId);
            // Paying with cost item 2 is refused while Money2 is below 1000, before the dialog
            // opens.
            if (mallInfo.CostItemId == 2 && Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Money2 < 1000)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(11000004), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // VIP requirement from the mall entry. The toast gets the required level and the
            // action word.
            if (mallInfo.BuyVipLimit > Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Vip)
            {
                MessageToast.Show(Singleton<CfgModel>
                            .Instance.GetErrMsg(11000005, new[] { (mallInfo.BuyVipLimit + string.Empty), "购买" }),
                   MessageToast.speed.normal, "FFFFFF");
                return;
            }

            BuyConform.SetActive(true);
            BuyConformIcon.GetComponent<Image>().Load("Things_Icon", info.PicID.ToString());
            Global.FindChild<Image>(BuyConformIcon.transform.parent.transform, "DiKuang").Load("Common", ViewUtil.GetImageByFrameType(info.FrameLevel));
            // Opens at one bundle, matching buyGroupCount = 1 set above.
            BuyConformNum.GetComponent<Text>().SetText(info.BuyCount + " 个");
            BuyConformName.GetComponent<Text>().SetText(info.ItemName);
            Cfg_Item costinfo = Singleton<CfgModel>.Instance.GetCfgItem(mallInfo.CostItemId);
            BuyConformPrice.GetComponent<Text>()
                .SetText((mallInfo.CostItemNum * info.BuyCount) + " " + costinfo.ItemName);
        }

        private void OnButtonSong(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();

            // Three checks run in order before the dialog opens: VIP trade level, owning at least
            // one TradeCount bundle, and a bound phone number.
            if (info.TradeLimitVip > Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Vip)
            {
                MessageToast.Show(Singleton<CfgModel>
                            .Instance.GetErrMsg(11000005, new[] { (info.TradeLimitVip + string.Empty), "赠送" }),
                   MessageToast.speed.normal, "FFFFFF");
                return;
            }

            if (info.TradeCount > Singleton<UserItemsModel>.Instance.GetCountById(info.ID))
            {
                MessageToast.Show(Singleton<CfgModel>
                            .Instance.GetErrMsg(11000006, (info.TradeCount + string.Empty)),
                   MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // A null, empty or whitespace-only phone number sends the player to the phone binding
            // window instead.
            if (Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.PhoneNum == null
                || Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.PhoneNum.Length <= 0
                || Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.PhoneNum.Trim() == string.Empty)
            {
                Singleton<BindingPhoneController>.Instance.Show(2);
                return;
            }
            SongConform.SetActive(true);
            SongConformIcon.GetComponent<Image>().Load("Things_Icon", info.PicID.ToString());
            Global.FindChild<Image>(BuyConformIcon.transform.parent.transform, "DiKuang").Load("Common", ViewUtil.GetImageByFrameType(info.FrameLevel));
            SongConformName.GetComponent<Text>().SetText(info.ItemName);
            // Resets to one bundle, so the count label starts at TradeCount.
            setSongNum();
        }

        private void OnButtonUseConform(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
            // Sends the selected item ID with the chosen useNum and closes the dialog without
            // waiting for the reply; OnUseBack handles the reply.
            OpenItemReq data = new OpenItemReq();
            data.ItemId = info.ID;
            data.ItemNum = useNum;
            Singleton<BagNet>.Instance.Send_OpenItemReq(data);
            OnCloseUseConform(null);
        }

        private void OnButtonBuyConform(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();

            Cfg_Mall mallInfo;
            // Only GoodsId is filled in. SendGoodsReq gets the total item count, BuyCount times
            // bundles, for example 5 * 3 = 15.
            mallInfo = new Cfg_Mall();
            mallInfo.GoodsId = info.GoodsId;
            Singleton<ShoppingMallController>.Instance.SendGoodsReq(mallInfo, info.BuyCount * (buyGroupCount));
            OnCloseBuyConform(null);
        }

        private void OnButtonSongConform(GameObject button)
        {
            if (button)
            {
                SoundCommon.PlayButton();
            }

            // No request is sent while GlobalTaskQueue.canClick(500) returns false.
            if (!GlobalTaskQueue.canClick(500))
            {
                return;
            }

            // A receiver ID is required. Blank input shows an error toast and keeps the dialog
            // open.
            if (SongConformInput.GetComponent<InputField>().text.Trim() != string.Empty)
            {
                Cfg_Item info = (Cfg_Item)GameObjectData.Get(SelectedCell).GetValue();
                GiveItemReq data = new GiveItemReq();
                data.ItemId = info.ID;
                // Sends items, not bundles: SongNum 2 with TradeCount 10 gives 20.
                data.ItemNum = SongNum * (info.TradeCount);
                data.GiveUserId = int.Parse(SongConformInput.GetComponent<InputField>().text);
                Singleton<BagNet>.Instance.Send_GiveItemReq(data);
                OnCloseSongConform(null);
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(11000028),
                           MessageToast.speed.normal, "FFFFFF");
            }
        }

        public void OnUseBack(OpenItemRep data)
        {
            // Called with the open-item reply. Unity's null check on gameObject skips the close
            // when the panel has already been destroyed.
            if (gameObject)
            {
                OnCloseUseConform(null);
            }
        }

        /// <summary>
        /// 界面退出
        /// </summary>
        public override void OnExit()
        {
            // Hands teardown to BagController when the window exits.
            Singleton<BagController>.Instance.CancelBagPanel();
        }
    }
}
