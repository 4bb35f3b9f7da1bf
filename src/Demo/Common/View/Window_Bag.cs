/*
 * Runs the bag window: a single prefab-based instance lists the player's items in a fixed grid,
 * and selecting a cell shows its details plus up to three action buttons (give, buy, use). show()
 * creates the window once, builds the empty grid with setEmptyGird and then fills it with
 * ItemsInputCell, which must run after the grid exists because it indexes the cells list directly.
 * Each action opens a confirm popup whose quantity lives in useNum, SongNum or buyGroupCount, and
 * every handler reads the chosen ItemInfo back from SelectedCell. Confirms send requests through
 * PackSender or Window_Mall, and the static OnUseBack and OnSongBack handle the server replies
 * even when no window is open.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Lib;

namespace Demo.Common.View
{
    public class Window_Bag : MonoBehaviour
    {
        public GameObject ButtonClose;
        public GameObject ButtonZhezhao;//空白区域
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
        public GameObject useConformIcon;//使用弹窗中的图标
        public GameObject useConformClose;//使用弹窗中的关闭按钮
        public GameObject useConformName; //使用弹窗中的道具名字
        public GameObject useConformNum;  //使用弹窗中的道具数量
        public GameObject useConformBtn1;//使用弹窗中的左侧加号
        public GameObject useConformBtn2;//使用弹窗中的右侧加号
        public GameObject useConformBtnMax;//使用弹窗中的最大值按钮
        public GameObject useConformBtnUse;//使用弹窗中的最使用按钮

        public GameObject BuyConformClose;//购买弹窗中的关闭按钮
        public GameObject BuyConformIcon;//购买弹窗中的图标
        public GameObject BuyConformName; //购买弹窗中的道具名字
        public GameObject BuyConformNum;  //购买弹窗中的道具数量
        public GameObject BuyConformPrice;//购买弹窗中的道具价格
        public GameObject BuyConformButtonBuy;//购买弹窗中的购买按钮

        public GameObject SongConformClose;//赠送弹窗中的关闭按钮
        public GameObject SongConformIcon;//赠送弹窗中的图标
        public GameObject SongConformName; //赠送弹窗中的道具名字
        public GameObject SongConformInput;  //赠送弹窗中的用户输入框
        public GameObject SongConformNum;  //赠送弹窗中的道具数量
        public GameObject SongConformBtn1;//赠送弹窗中的左侧加号
        public GameObject SongConformBtn2;//赠送弹窗中的右侧加号
        public GameObject SongConformBtnMax;//赠送弹窗中的最大值按钮
        public GameObject SongConformButtonSong;//赠送弹窗中的赠送按钮

        /// <summary>
        /// Holds the clicked "Sprite" child, not the cell root: its parent owns the GuangQuan ring,
        /// and the ItemInfo is stored on it through GameObjectData, so every action handler depends
        /// on a selection having been made.
        /// </summary>
        private GameObject SelectedCell;//当前选中的图标

        /// <summary>
        /// Set only by UpdateHasNewBagItem and readable without an open window.
        /// </summary>
        public static bool HasNewBagItem = false;
        /// <summary>
        /// Counts purchase groups of item.BuyCount in the buy popup; OnButtonBuy resets it to 1 and
        /// OnButtonBuyDel never lowers it below 1.
        /// </summary>
        private int buyGroupCount = 0;
        /// <summary>
        /// ItemsInputCell reads cells[i] for every i below cellNum, so the cells list must hold at
        /// least this many clones, which setEmptyGird creates.
        /// </summary>
        public int cellNum = 36;
        private List<GameObject> cells = new List<GameObject>();
        /// <summary>
        /// Items to use in one request, kept between 1 and the owned count by the plus and minus
        /// buttons.
        /// </summary>
        private int useNum = 1;
        /// <summary>
        /// Counts gift groups, not pieces; the amount sent is SongNum * item.TradeCount.
        /// </summary>
        private int SongNum = 1;
        // Use this for initialization
        void Start()
        {
            // Start runs on the first frame after instantiation, so by then show() has already
            // built the grid and possibly filled it; here only click handlers are wired.
            UIEventListener.Get(ButtonClose).onClick = OnClose;
            UIEventListener.Get(useConformClose).onClick = OnCloseUseConform;
            UIEventListener.Get(BuyConformClose).onClick = OnCloseBuyConform;
            UIEventListener.Get(SongConformClose).onClick = OnCloseSongConform;

            UIEventListener.Get(ButtonUse).onClick = OnButtonUse;
            UIEventListener.Get(ButtonBuy).onClick = OnButtonBuy;
            UIEventListener.Get(ButtonSong).onClick = OnButtonSong;

            UIEventListener.Get(useConformBtnUse).onClick = OnButtonUseConform;
            UIEventListener.Get(BuyConformButtonBuy).onClick = OnButtonBuyConform;
            UIEventListener.Get(SongConformButtonSong).onClick = OnButtonSongConform;
            



            UIEventListener.Get(useConformBtn1).onClick = OnUseConformBtn1;
            UIEventListener.Get(useConformBtn2).onClick = OnUseConformBtn2;
            UIEventListener.Get(useConformBtnMax).onClick = OnUseConformBtnMax;

            UIEventListener.Get(SongConformBtn1).onClick = OnSongConformBtn1;
            UIEventListener.Get(SongConformBtn2).onClick = OnSongConformBtn2;
            UIEventListener.Get(SongConformBtnMax).onClick = OnSongConformBtnMax;

            // The add and delete buttons of the buy popup are found by path, and Transform.Find
            // returns null when the path does not exist, so .gameObject would throw.
            UIEventListener.Get(BuyConform.transform.Find("body/ButtonAdd").gameObject).onClick = OnButtonBuyAdd;
            UIEventListener.Get(BuyConform.transform.Find("body/ButtonDel").gameObject).onClick = OnButtonBuyDel;

            // Asks the server for the bag contents; its reply is handled outside this class.
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            
        }

        /// <summary>
        /// Holds the window's root GameObject rather than the component, and is null whenever no
        /// window is open; OnClose clears it.
        /// </summary>
        public static GameObject instance = null;

        /// <summary>
        /// Returns null when the window is closed, so static callers check instance first.
        /// </summary>
        public static Window_Bag GetOne()
        {
            if (instance == null)
                return null;
            return instance.GetComponent<Window_Bag>();
        }

        /// <summary>
        /// Each call hides the main panel, creates the window only if none exists, then raises the
        /// panel depths again and refills the cells, so it also serves as the refresh path.
        /// </summary>
        public static void show()
        {
            HallController.HideMainPanel(true);
            if (instance == null)
            {
                // Setting the parent keeps the world transform, so position, scale and rotation
                // are reset afterwards to place the window at the root's origin.
                GameObject window = ResManager.getOne().Load(ResKey.Common_Window_Bag_Window, string.Empty) as GameObject;
                instance = Instantiate(window) as GameObject;
                instance.transform.parent = (GOManager.getOne().Get("UI Root/Resolution", string.Empty, true)).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                // The grid is built only here, once per window instance; later calls only refill
                // the existing cells.
                GetOne().setEmptyGird();
            }

            // Each of the five panels gets its own getDepth call, in order: root, bag list, then
            // the use, buy and give popups.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.transform.Find("body/Bag").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().useConform.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().BuyConform.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().SongConform.GetComponent<UIPanel>().depth = PanelDepth.getDepth();

            instance.GetComponent<UIPanel>().sortingOrder = 400;
            instance.transform.Find("body/Bag").GetComponent<UIPanel>().sortingOrder = 400;
            GetOne().useConform.GetComponent<UIPanel>().sortingOrder = 400;


            GetOne().BuyConform.GetComponent<UIPanel>().sortingOrder = 400;
            
            GetOne().SongConform.GetComponent<UIPanel>().sortingOrder = 400;

            // With no user items the cells are left as they are; on first open they stay empty
            // from setEmptyGird.
            if (UserItems.userItems.Count > 0)
                GetOne().ItemsInputCell(UserItems.userItems);
        }

        //填充格子
        private void setEmptyGird()
        {
            // Destroys any earlier clones before cloning the prefab cellNum times under the
            // prefab's parent.
            for (int i = 0; i < cells.Count; i++)
                GameObject.Destroy(cells[i]);
            cells.Clear();

            for (int i = 0; i < cellNum; i++)
            {
                GameObject cell = Instantiate(prefabCell) as GameObject;
                cell.transform.parent = prefabCell.transform.parent;
                // Clones start far off screen until the UIGrid repositions them on its next
                // update.
                cell.transform.localPosition = new Vector3(-4000, -2000, 0);
                cell.transform.localScale = Vector3.one;
                cell.transform.localEulerAngles = Vector3.zero;
                cells.Add(cell);
                cell.SetActive(true);
            }
            // The template is hidden so only the clones show; the info area and use button stay
            // hidden until an item is selected.
            prefabCell.SetActive(false);
            prefabCell.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            ItemInfoName.SetActive(false);
            ItemInfoIcon.SetActive(false);
            ItemInfoDescription.SetActive(false);
            ButtonUse.SetActive(false);
        }

        //填充道具
        private void ItemsInputCell(List<UserItem> userItemList)
        {
            // Each refill first hides every child marker of every cell, so cells not reached below
            // stay blank.
            for (int i = 0; i < cellNum; i++)
            {
                cells[i].transform.Find("Sprite").gameObject.SetActive(false);
                cells[i].transform.Find("Label").gameObject.SetActive(false);
                cells[i].transform.Find("GuangQuan").gameObject.SetActive(false);
                cells[i].transform.Find("TipsNew").gameObject.SetActive(false);
                cells[i].transform.Find("TipsBuy").gameObject.SetActive(false);
            }

            // num is the next free cell: catalog items are placed in Items.itemList order, packed
            // without gaps, and items past cells.Count are dropped. Example: A owned 3, B owned 0
            // but buyable, C owned 0 not buyable, D owned 1 gives cell 0 = A "3", cell 1 = B with
            // TipsBuy, cell 2 = D "1"; C is not shown.
            int num = 0;
            foreach (ItemInfo item in Items.itemList)
            {
                if (item.ID == 189 || item.ID == 190) //老用户回归显示老用户回归标签处理（这里移除显示）
                    continue;
                if (num < cells.Count)
                {
                    int count = UserItems.GetCountById(item.ID);
                    if (count > 0)
                    {
                        // The icon uses ImgID as sprite name and the frame sprite "wupindikuang-"
                        // plus FrameLevel; the same pattern is used in the info panel and all
                        // three popups.
                        cells[num].transform.Find("Sprite").GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                        cells[num].transform.Find("Sprite/Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + item.FrameLevel;
                        cells[num].transform.Find("Sprite").gameObject.SetActive(true);
                        cells[num].transform.Find("Label").GetComponent<UILabel>().text = "" + count;
                        cells[num].transform.Find("Label").gameObject.SetActive(true);
                        UIEventListener.Get(cells[num].transform.Find("Sprite").gameObject).onClick = ClickItem;
                        GameObjectData.Get(cells[num].transform.Find("Sprite").gameObject).SetValue(item);
                       
                        //可使用,等级和vip权限,头像框权限显示new
                        if (item.UseType == 4 && (UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp).lvl >= item.LevelLimit && UserInfo.Role.viplv >= item.UseLimitVip) || item.ID == 15)
                        {
                            cells[num].transform.Find("TipsNew").gameObject.SetActive(true);
                        }
                        num++;
                    }
                    else
                    {
                        if (item.AllowBuyInBag)
                        {
                            cells[num].transform.Find("Sprite").GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                            cells[num].transform.Find("Sprite/Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + item.FrameLevel;
                            cells[num].transform.Find("Sprite").gameObject.SetActive(true);
                            // The label text is set to 0, but the label itself stays inactive from
                            // the reset above, so buyable-but-unowned cells show only the icon and
                            // TipsBuy marker.
                            cells[num].transform.Find("Label").GetComponent<UILabel>().text = "" + 0;
                            cells[num].transform.Find("TipsBuy").gameObject.SetActive(true);
                            UIEventListener.Get(cells[num].transform.Find("Sprite").gameObject).onClick = ClickItem;
                            GameObjectData.Get(cells[num].transform.Find("Sprite").gameObject).SetValue(item);
                            num++;
                        }
                    }
                }
            }
            // Selecting the first filled cell refreshes the info panel and buttons; when nothing
            // was placed, the earlier SelectedCell is kept.
            if (num > 0)
                SelectItem(cells[0].transform.Find("Sprite").gameObject);
        }

        private void ClickItem(GameObject button)
        {
            SelectItem(button);
        }

        /// <summary>
        /// Moves the highlight ring from the previous cell to this one, then shows the item's name,
        /// icon and description.
        /// </summary>
        private void SelectItem(GameObject button)
        {
            if (SelectedCell != null)
            {
                SelectedCell.transform.parent.Find("GuangQuan").gameObject.SetActive(false);
            }
            button.transform.parent.Find("GuangQuan").gameObject.SetActive(true);
            SelectedCell = button;
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            ItemInfoName.GetComponent<UILabel>().text = item.Name;
            ItemInfoName.SetActive(true);

            ItemInfoIcon.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
            ItemInfoIcon.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + item.FrameLevel;
            ItemInfoIcon.SetActive(true);

            ItemInfoDescription.GetComponent<UILabel>().text = item.Description;
            ItemInfoDescription.SetActive(true);

            

            // The mall entry is found by GoodsId, and its costType is looked up as an item ID to
            // get the currency name.
            MallConfig mallConfig = MallGoods.getMallGoodsById(item.GoodsId);
            ItemInfo costItem = Items.getItemById(mallConfig.costType);
            // Price is costNum * BuyCount per bundle; costNum 10, BuyCount 5 gives "价格:
            // 50<name>/5个", BuyCount 1 gives "价格: 10<name>/个". With costNum 0 or less the label is
            // empty and costItem.Name is not read.
            ItemPrice.GetComponent<UILabel>().text = mallConfig.costNum >0 ?("价格: "+mallConfig.costNum * item.BuyCount+ costItem.Name+"/"+ (item.BuyCount > 1 ? item.BuyCount + "个" : "个")):"" ;

            ButtonUse.SetActive(false);
            ButtonBuy.SetActive(false);
            ButtonSong.SetActive(false);
            // Buttons are collected in the fixed order give, buy, use, then centered by count: one
            // at x 0, two at -100 and 100, three at -140, 0 and 140; y is kept. Buyable plus
            // usable puts Buy at -100 and Use at 100; zero leaves all hidden.
            List<GameObject> buttons = new List<GameObject>();
            if (Items.cpsForSendItemConfig.CanSendItem &&
                Items.cpsForSendItemConfig.SendItemVipLimit <= UserInfo.Role.viplv &&
                item.AllowTrade &&
                item.TradeLimitVip <= UserInfo.Role.viplv)
                buttons.Add(ButtonSong);
            if (item.AllowBuyInBag)
                buttons.Add(ButtonBuy);
            // These use types match the cases OnButtonUse handles.
            if (item.UseType == 4 ||
                item.UseType == 14 ||
                item.UseType == 15 ||
                item.UseType == 16 || item.UseType == 18)
                buttons.Add(ButtonUse);
            switch (buttons.Count)
            {
                case 1:
                    buttons[0].transform.localPosition = new Vector3(0, buttons[0].transform.localPosition.y);
                    buttons[0].SetActive(true);
                    break;
                case 2:
                    buttons[0].transform.localPosition = new Vector3(-100, buttons[0].transform.localPosition.y);
                    buttons[1].transform.localPosition = new Vector3(100, buttons[1].transform.localPosition.y);
                    buttons[0].SetActive(true);
                    buttons[1].SetActive(true);
                    break;
                case 3:
                    buttons[0].transform.localPosition = new Vector3(-140, buttons[0].transform.localPosition.y);
                    buttons[1].transform.localPosition = new Vector3(0, buttons[1].transform.localPosition.y);
                    buttons[2].transform.localPosition = new Vector3(140, buttons[2].transform.localPosition.y);                    
                    buttons[0].SetActive(true);
                    buttons[1].SetActive(true);
                    buttons[2].SetActive(true);
                    break;
            }
        }

        /// <summary>
        /// Re-runs show() only when the window is open, which refills the cells and raises depths
        /// again.
        /// </summary>
        public static void RefreshBag()
        {
            if (instance != null)
                show();

        }
        /// <summary>
        /// Static and independent of the grid: true when any owned item with count above 0 has use
        /// type 4 and the player's level and VIP meet its LevelLimit and UseLimitVip.
        /// </summary>
        public static void UpdateHasNewBagItem()
        {
            bool hasnew = false;
            if (UserItems.itemMap.Count > 0)
            {
                foreach (UserItem userItem in UserItems.itemMap.Values)
                {
                    ItemInfo item = Items.getItemById(userItem.ID);
                    if (userItem.Count > 0 && item.UseType == 4)
                    {
                        ExpLevelConfig expLevelConfig = UserInfo.GetExpLevelConfigByExp(UserInfo.Role.exp);
                        if (expLevelConfig.lvl >= item.LevelLimit && UserInfo.Role.viplv >= item.UseLimitVip)
                        {
                            hasnew = true;
                            break;
                        }
                    }
                }
            }
            HasNewBagItem = hasnew;

        }


        /// <summary>
        /// instance is cleared before Destroy so the next show() builds a new window; Unity
        /// destroys at the end of the frame, so code after OnClose(null) in other handlers still
        /// runs.
        /// </summary>
        private void OnClose(GameObject button)
        {
            HallController.HideMainPanel(false);
            instance = null;
           
            Destroy(gameObject);
        }
        private void OnCloseUseConform(GameObject button)
        {
            useConform.SetActive(false);
        }
        private void OnCloseBuyConform(GameObject button)
        {
            BuyConform.SetActive(false);
        }
        private void OnCloseSongConform(GameObject button)
        {
            SongConform.SetActive(false);
        }

        /// <summary>
        /// Minus stops at 1; plus stops at the owned count read fresh from UserItems.
        /// </summary>
        private void OnUseConformBtn1(GameObject button)
        {
            if (useNum > 1)
                setUseNum(useNum - 1);
        }
        private void OnUseConformBtn2(GameObject button)
        {
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            if (useNum < UserItems.GetCountById(item.ID))
                setUseNum(useNum + 1);
        }
        private void OnUseConformBtnMax(GameObject button)
        {
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            setUseNum(UserItems.GetCountById(item.ID));
        }
        /// <summary>
        /// The default of 1 is what OnButtonUse relies on to reset the popup each time it opens.
        /// </summary>
        private void setUseNum(int data=1)
        {
            useNum = data;
            useConformNum.GetComponent<UILabel>().text = useNum.ToString();
        }

        private void OnSongConformBtn1(GameObject button)
        {
            if (SongNum > 1)
                setSongNum(SongNum - 1);
        }
        /// <summary>
        /// When the player's VIP config has sendItemLimit 1, the group count cannot be raised above
        /// its starting 1 and a toast explains why.
        /// </summary>
        private void OnSongConformBtn2(GameObject button)
        {
            if (UserInfo.GetVipLevelConfig()[(int)UserInfo.Role.viplv].sendItemLimit == 1)
            {
                MessageToast.Show(("贵族" + UserInfo.Role.viplv + "每天只可以赠送1组！"), MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            // The cap is whole groups: owned 25 with TradeCount 10 allows at most 2 groups, shown
            // as 20.
            if (SongNum < (UserItems.GetCountById(item.ID) / item.TradeCount))
                setSongNum(SongNum + 1);
        }
        private void OnSongConformBtnMax(GameObject button)
        {
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            // Max uses the same integer division as the plus button, with no VIP group limit
            // check.
            setSongNum(UserItems.GetCountById(item.ID) / item.TradeCount);
        }
        /// <summary>
        /// Stores the group count, then shows the piece count SongNum * TradeCount in the label.
        /// </summary>
        private void setSongNum(int data= 1)
        {
            SongNum = data;
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();

            DebugLog.Info(SongNum * item.TradeCount);
            SongConformNum.GetComponent<UILabel>().text = (SongNum * item.TradeCount).ToString();
        }

        /// <summary>
        /// Use type 4 opens the quantity popup with the count reset to 1; the other types close the
        /// bag first and then open a different window.
        /// </summary>
        private void OnButtonUse(GameObject button)
        {
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            switch (item.UseType)
            {
                case 4://弹出使用面板
                    useConform.SetActive(true);
                    useConformIcon.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                    useConformIcon.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + item.FrameLevel;
                    useConformName.GetComponent<UILabel>().text = item.Name;
                    setUseNum();
                    break;
                case 14://弹出促销礼包
                    OnClose(null);
                    Window_ChangeNick.show(null);
                    break;
                case 15://弹出砸蛋
                    OnClose(null);
                    // Item 19 passes 2 to chouJiang.Show and every other item of this type passes
                    // 1.
                    if (item.ID == 19)
                    {
                        chouJiang.Show(2);
                    }
                    else
                    {
                        chouJiang.Show(1);
                    }
                    break;
                case 16://弹出合成
                    OnClose(null);
                    Window_HeCheng.show();
                    break;
                case 18:
                    OnClose(null);
                    Window_ExchangePanel.Show();
                    break;
            }
        }
        /// <summary>
        /// Before adding a group it checks that the balance covers one more: costNum 20, BuyCount 5
        /// and 2 groups need 300 for the third. Cost type 3 is checked against shell, type 1
        /// against Gold, any other type is not checked.
        /// </summary>
        private void OnButtonBuyAdd(GameObject button)
        {
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            MallConfig mallConfig = MallGoods.getMallGoodsById(item.GoodsId);

            switch (mallConfig.costType)
            {
                case 3:
                    if (UserInfo.Role.shell< (mallConfig.costNum * item.BuyCount) * (buyGroupCount + 1))
                        {
                        MessageToast.Show(("哎呀，钻石不够了，不能再买了！"), MessageToast.speed.normal, "[73BDEE]");
                        return;
                        }
                    break;
                case 1:
                    if (UserInfo.Role.Gold < (mallConfig.costNum * item.BuyCount) * (buyGroupCount + 1))
                        {
                        MessageToast.Show(("哎呀，金币不够了，不能再买了！"), MessageToast.speed.normal, "[73BDEE]");
                        return;
                        }
                    break;
            }
            ++buyGroupCount;
            BuyConformNum.GetComponent<UILabel>().text = item.BuyCount * buyGroupCount + " 个";
            ItemInfo costItem = Items.getItemById(mallConfig.costType);
            BuyConformPrice.GetComponent<UILabel>().text = (((mallConfig.costNum * item.BuyCount) * buyGroupCount)) + " " + costItem.Name;
        }
        /// <summary>
        /// Lowers the group count to no less than 1 and always rewrites both labels with the same
        /// formulas as the add button.
        /// </summary>
        private void OnButtonBuyDel(GameObject button)
        {
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            MallConfig mallConfig = MallGoods.getMallGoodsById(item.GoodsId);
            if (buyGroupCount > 1)
                --buyGroupCount;
            BuyConformNum.GetComponent<UILabel>().text = item.BuyCount * buyGroupCount + " 个";
            ItemInfo costItem = Items.getItemById(mallConfig.costType);
            BuyConformPrice.GetComponent<UILabel>().text = (((mallConfig.costNum * item.BuyCount) * buyGroupCount)) + " " + costItem.Name;
        }
        /// <summary>
        /// Starts every purchase at one group and rereads the item from Items by ID to get its
        /// current GoodsId and BuyLimitVip.
        /// </summary>
        private void OnButtonBuy(GameObject button)
        {
            buyGroupCount = 1;
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();

            ItemInfo item_current = Items.getItemById(item.ID);
            MallConfig mallConfig = MallGoods.getMallGoodsById(item_current.GoodsId);
            // For cost type 3 the popup will not open with a shell balance below 1000; the VIP
            // purchase limit is checked next.
            if (mallConfig.costType == 3 && UserInfo.Role.shell < 1000)
            {
                MessageToast.Show(("您的钻石数量少于1000,无法批量购买!"), MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            else if (item_current.BuyLimitVip > UserInfo.Role.viplv)
            {
                MessageToast.Show("需要贵族" + item_current.BuyLimitVip + "才能购买", MessageToast.speed.normal, "[73BDEE]");
                return;
            }

            BuyConform.SetActive(true);
            BuyConformIcon.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
            BuyConformIcon.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + item.FrameLevel;
            // The popup title comes from the mall entry's itemTitle, not the item name.
            BuyConformName.GetComponent<UILabel>().text = mallConfig.itemTitle;
            BuyConformNum.GetComponent<UILabel>().text = item.BuyCount + " 个";
            ItemInfo costItem = Items.getItemById(mallConfig.costType);
            BuyConformPrice.GetComponent<UILabel>().text = ((mallConfig.costNum * item.BuyCount)) + " " + costItem.Name;
        }
        /// <summary>
        /// Giving requires, in order: the item's VIP trade limit, at least one full TradeCount
        /// group owned, and a bound phone, which opens the bind window instead of the popup.
        /// </summary>
        private void OnButtonSong(GameObject button)
        {
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            if (item.TradeLimitVip > UserInfo.Role.viplv)
            {
                MessageToast.Show("需要贵族" + item.TradeLimitVip + "才能赠送", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            else if (item.TradeCount > UserItems.GetCountById(item.ID))
            {
                MessageToast.Show("赠送数量不足" + item.TradeCount + "个", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            if (!UserInfo.Role.isBindPhone) {//赠送物品获取未绑定手机号，则弹出绑定窗口
                Window_BindPhone.show();
                return;
            }
            SongConform.SetActive(true);
            SongConformIcon.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
            SongConformIcon.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + item.FrameLevel;
            SongConformName.GetComponent<UILabel>().text = item.Name;
            setSongNum();
        }


        /// <summary>
        /// Sends the use request with the chosen count; the popup stays open until OnUseBack closes
        /// it.
        /// </summary>
        private void OnButtonUseConform(GameObject button)
        {
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            PackSender.Send_CMD_ITEM_USE_REQ(new CommonItemNum() { itemId = item.ID, itemNum = useNum });
        }
        /// <summary>
        /// Passes the total pieces, BuyCount * buyGroupCount, to Window_Mall.OnBuy and closes the
        /// popup at once without waiting for a reply.
        /// </summary>
        private void OnButtonBuyConform(GameObject button)
        {
            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            Window_Mall.OnBuy(item.GoodsId, item.BuyCount* buyGroupCount);
            OnCloseBuyConform(null);
        }
        /// <summary>
        /// When GlobalTaskQueue.canClick(500) returns false nothing is sent.
        /// </summary>
        private void OnButtonSongConform(GameObject button)
        {
            if (!GlobalTaskQueue.canClick(500)) return;

            ItemInfo item = (ItemInfo)GameObjectData.Get(SelectedCell).GetValue();
            // The recipient nickname is taken from the input field as typed.
            PackSender.Send_CMD_ITEM_USERSEND_REQ(new itemUserSend() { itemId = item.ID, itemNum = SongNum * item.TradeCount, userNick = SongConformInput.GetComponent<UIInput>().value });
        }

        /// <summary>
        /// Server reply to a use request: a non-empty libaoContent opens the gift window and
        /// requests the user's cannons, otherwise otherDescription is shown as a toast.
        /// </summary>
        public static void OnUseBack(UseItemRep data)
        {
            if (data.libaoContent.Length > 0)//可以领取的礼包
            {
                Window_OpenGift.show(data.libaoContent, data.libaoName, data.otherDescription, 0, null, Window_OpenGift.titleType.congregation, "领 取");
                PackSender.Send_CMD_GET_USERCANNON_REQ();
            }
            else
            {
                MessageToast.Show(data.otherDescription, MessageToast.speed.normal, "[73BDEE]");
            }
            // The use popup is closed only if the bag is still open; the grid is not refilled
            // here.
            if (instance != null)
                GetOne().OnCloseUseConform(null);


        }

        /// <summary>
        /// Server reply to a give request: the reason is always shown in a message box.
        /// </summary>
        public static void OnSongBack(ResultResponse data)
        {
            MessageBox.Show("提示", data.reason, MessageBox.BrnType.Conform, "返 回", null, null, "确 认", null, null, string.Empty, 0, 0);
            // Only on success with the window open are user info and bag contents requested again
            // and the give popup closed; with the window closed nothing is refreshed.
            if (data.isSuccessed)
            {
                if (instance != null)
                {
                    PackSender.GetUserInfo(true);
                    PackSender.Send_CMD_GET_BAGITEM_REQ();
                    GetOne().OnCloseSongConform(null);
                }
                   
            }
        }
    }
}
