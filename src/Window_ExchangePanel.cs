/*
 * Runs the exchange shop window. It loads goods of mall types 5, 6 and 7 and shows those that pass
 * checkGoodsIsForbid three per page, with page dots and left/right arrows. A click opens an
 * address form or a confirm box before a buy request is sent. One window lives in the static
 * instance field, created by Show and destroyed by OnClose, and GetOne reads the component from
 * it. Server replies return through LogBack, which fills the log, and buyBack, which closes the
 * log and form; a side window converts pearls to tickets at the first type 4 entry's rate.
 */
using System;
using System.Collections.Generic;
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.View;

public class Window_ExchangePanel : MonoBehaviour
{
    /// <summary>
    /// Holds the instantiated window root; null means the window is closed, and the static
    /// callbacks then do nothing.
    /// </summary>
    public static GameObject instance = null;

    public GameObject closeBtn;
    public GameObject exchangeLogBtn;

    public GameObject ItemPrefab;

    public UILabel prealNum;

    public GameObject buttonLeft;
    public GameObject buttonRight;

    public GameObject exchangeLog;
    public GameObject exchangeLogClose;
    public GameObject exchangeLogItem;

    public GameObject exchangeForm;
    public GameObject exchangeFormClose;
    public GameObject exchangeFormSubmit;
    public UISprite exchangeFormIcon;
    public UILabel exchangeFormPrice;
    public UILabel exchangeFormName;
    public UISprite exchangeFormCostIcon;

    public GameObject exchangeFormInputName;
    public GameObject exchangeFormInputPhone;
    public GameObject exchangeFormInputCity;
    public GameObject exchangeFormInputAddr;

    public GameObject btnExchange;

    public GameObject winJiangQuan;

    /// <summary>
    /// Item clones for the current page, destroyed and rebuilt on every page change.
    /// </summary>
    private List<GameObject> cloneGameObject = new List<GameObject>();
    /// <summary>
    /// Log row clones, rebuilt each time a log response arrives.
    /// </summary>
    private List<GameObject> cloneGameObject2 = new List<GameObject>();
	private List<MallConfig> goods = new List<MallConfig>();
    
    /// <summary>
    /// Starts at -1 so the first Update with a non-negative ticket count refreshes the label.
    /// </summary>
    private long lastPearlNum = -1;
    
    /// <summary>
    /// 1-based current page.
    /// </summary>
    private int page = 1;
    /// <summary>
    /// Count of goods passing the filter, recomputed by each showChangeList and fed to
    /// GetTotalPage.
    /// </summary>
    private int AllowShowGoodsNum;
    /// <summary>
    /// Cached once computed by GetTotalPage; 0 means not computed yet.
    /// </summary>
    private int totalPage;

    /// <summary>
    /// The goods last clicked; OnSubmitExchangeForm reads it, so a submit needs a prior
    /// OnClickGoods.
    /// </summary>
    private MallConfig nowBuyGoods;

    // Use this for initialization
	void Start()
    {
        UIEventListener.Get(buttonLeft).onClick = TrunLeft;
        UIEventListener.Get(buttonRight).onClick = TrunRight;

        UIEventListener.Get(closeBtn).onClick = OnClose;
        UIEventListener.Get(exchangeLogBtn).onClick = OnExchangeLog;

        UIEventListener.Get(exchangeLogClose).onClick = OnexchangeLogClose;

        UIEventListener.Get(exchangeFormClose).onClick = OnexchangeFormClose;
        UIEventListener.Get(exchangeFormSubmit).onClick = OnSubmitExchangeForm;

        UIEventListener.Get(btnExchange).onClick = OnexchangeJiangQuan;
        UIEventListener.Get(winJiangQuan.transform.Find("Buttonclose").gameObject).onClick = OnexchangeJiangQuanClose;
        UIEventListener.Get(winJiangQuan.transform.Find("btnSubmit").gameObject).onClick = OnexchangeJiangQuanSubmit;

        // Both sub-windows start hidden; a goods click or a log response shows them.
        exchangeLog.SetActive(false);
        exchangeForm.SetActive(false);
    }	
	// Update is called once per frame
	void Update () {
        if (UserInfo.Role == null)
        {
            return;
        }

        // Only reacts to a change in tickets, so the exchange button, whose visibility depends on
        // pearls, is updated only on those frames.
        if (this.lastPearlNum != UserInfo.Role.jiangQuan)
        {
            this.lastPearlNum = UserInfo.Role.jiangQuan;
            if (prealNum != null)
            {
                this.prealNum.text = Demo.Lib.FormatOutput.ShowHuaFei(UserInfo.Role.jiangQuan);
                if (UserInfo.Role.pearl > 0)
                {
                    btnExchange.SetActive(true);
                }
                else
                {
                    btnExchange.SetActive(false);
                }
                
            }
        }
    }

    public static Window_ExchangePanel GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_ExchangePanel>();
    }
    /// <summary>
    /// Creates the window on the first call; every call then resets to page 1 and rebuilds the
    /// goods list and the pearl conversion window.
    /// </summary>
    public static void Show()
    {
        if (instance == null)
        {
            GameObject go = ResManager.getOne().Load(ResKey.Common_Window_ExchangePanel, string.Empty) as GameObject;
            instance = GameObject.Instantiate(go) as GameObject;
            // Parented under UI Root/Resolution with its local transform reset so the prefab shows
            // at its authored size and place.
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;

            // The root and each nested panel (goods list, log, form, conversion window, log list)
            // each take a depth from PanelDepth.getDepth and sortingOrder 400.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;

            GetOne().ItemPrefab.transform.parent.parent.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().ItemPrefab.transform.parent.parent.GetComponent<UIPanel>().sortingOrder = 400;

            GetOne().exchangeLog.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().exchangeLog.GetComponent<UIPanel>().sortingOrder = 400;

            GetOne().exchangeForm.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().exchangeForm.GetComponent<UIPanel>().sortingOrder = 400;

            GetOne().winJiangQuan.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().winJiangQuan.GetComponent<UIPanel>().sortingOrder = 400;

            GetOne().exchangeLogItem.transform.parent.parent.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            GetOne().exchangeLogItem.transform.parent.parent.GetComponent<UIPanel>().sortingOrder = 400;
        }
        GetOne().page = 1;
        GetOne().showChangeList();
        GetOne().showJiangQuanNum();
    }

    private void showChangeList()
    {
        // Old item clones are destroyed before the rebuild; Destroy defers removal to the end of
        // the frame.
        for (int i = 0; i < GetOne().cloneGameObject.Count; i++)
        {
            GameObject.Destroy(GetOne().cloneGameObject[i]);
        }
        this.cloneGameObject.Clear();
        
        this.goods.Clear();
        this.goods.AddRange(MallGoods.getMallGoodsList(5));
        this.goods.AddRange(MallGoods.getMallGoodsList(6));
        this.goods.AddRange(MallGoods.getMallGoodsList(7));
        // Sorted by sortId ascending across all three types, so page order does not follow type.
        this.goods.Sort(delegate(MallConfig a, MallConfig b)
        {
            return a.sortId.CompareTo(b.sortId);
        });
        int j = 0;
        this.AllowShowGoodsNum = 0;
        for (int i = 0; i < goods.Count; i++)
        {
            // Goods for which checkGoodsIsForbid returns false are skipped and not counted.
            if(!MallGoods.checkGoodsIsForbid(goods[i].goodsId))
            {
                continue;
            }
            
            // AllowShowGoodsNum is the item's index among shown goods and j counts items placed on
            // this page; e.g. page 2 places indexes 3, 4 and 5, and later goods only raise the
            // count.
            if (AllowShowGoodsNum >= 3*(page - 1)  && j < 3)
            {
                GameObject Prefab = GameObject.Instantiate(this.ItemPrefab) as GameObject;
                Prefab.transform.parent = ItemPrefab.transform.parent;
                Prefab.transform.localScale = Vector3.one;
                Prefab.transform.localEulerAngles = Vector3.zero;
                // Items sit 460 units apart to the right of the template.
                Prefab.transform.localPosition = ItemPrefab.transform.localPosition + new Vector3(j * 460,0, 0);
                Prefab.SetActive(true);
                this.cloneGameObject.Add(Prefab);

                // The icon starts at zero scale and its TweenScale delay grows by 0.2 s per slot,
                // staggering the pop-in.
                Prefab.transform.Find("Sprite").localScale = Vector3.one * 0;
                Prefab.transform.Find("Sprite").GetComponent<TweenScale>().delay = j * (0.2f);

                Prefab.transform.Find("Sprite").GetComponent<UISprite>().spriteName = goods[i].iconId + string.Empty;;
				Prefab.transform.Find("Label").GetComponent<UILabel>().text = goods[i].itemTitle;

				Prefab.transform.Find("btn/Num").GetComponent<UILabel>().text = FormatOutput.ShowGold(goods[i].costNum, true);
                
                UISprite icon = Prefab.transform.Find("Icon").GetComponent<UISprite>();
                MallConfig data = goods[i];
                // The cost icon comes from the item whose id is the goods' costType.
                ItemInfo numItem = Items.getItemById(data.costType);
                icon.spriteName = numItem.ImgID.ToString();

                // Attaches the goods record to the button so OnClickGoods can read it back.
                GameObjectData.Get(Prefab.transform.Find("btn").gameObject).SetValue(goods[i]);
                UIEventListener.Get(Prefab.transform.Find("btn").gameObject).onClick = OnClickGoods;
                j++;
            }
            this.AllowShowGoodsNum++;
        }
        // The template is hidden after cloning; the clones were set active explicitly.
        this.ItemPrefab.SetActive(false);

        // Page dots are built only while the dot container is empty, so totalPage is fixed from
        // the first list build.
        if (base.transform.Find("body/pagePoint").childCount == 0)
        {
            this.showChangePoint();
        }
        this.UpdateLeftRightButtons();

    }
    private void showChangePoint()
    {
        GameObject centerOnObj = base.transform.Find("body/pagePoint").gameObject;
        GameObject goParent = base.transform.Find("body/pagePointOne").gameObject;
        float width = 28;
        // Dots are 28 wide and centred: 3 pages give startX = -42, placing dots at -42, -14 and
        // 14.
        float startX = -(this.GetTotalPage() * width / 2);
        // Removes any old dots named itemPage1..N before creating new ones.
        for (int i = 1; i <= totalPage; i++)
        {
            Transform item = centerOnObj.transform.Find("itemPage" + i);
            if (item) Destroy(item.gameObject);
        }

        for (int i = 0; i < totalPage; i++)
        {
            GameObject go = GameObject.Instantiate(goParent) as GameObject;
            go.transform.parent = centerOnObj.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localPosition = new Vector3(startX + width * i, 0, 0);
            // Named with the 1-based page so UpdateLeftRightButtons can find each page's dot.
            go.name = "itemPage" + (i + 1);
            go.SetActive(true);
        }
        
    }


    /// <summary>
    /// Server callback for the exchange log; ignored while the window is closed.
    /// </summary>
    public static void LogBack(List<DuihuanLog> data)
    {
        if (GetOne() != null)
        {
            GetOne().showExchangeLog(data);
        }
    }
    private void showExchangeLog(List<DuihuanLog> data)
    {
        for (int i = 0; i < GetOne().cloneGameObject2.Count; i++)
        {
            GameObject.Destroy(GetOne().cloneGameObject2[i]);
        }
        this.cloneGameObject2.Clear();

        for (int i = 0; i < data.Count; i++)
        {
			GameObject Prefab = GameObject.Instantiate(this.exchangeLogItem) as GameObject;
			Prefab.transform.parent = exchangeLogItem.transform.parent;
			Prefab.transform.localScale = Vector3.one;
			Prefab.transform.localEulerAngles = Vector3.zero;
			// Placed far away first, then laid out by the UIGrid reposition below.
			Prefab.transform.localPosition = new Vector3(4000,2000, 0);
			Prefab.SetActive(true);
			this.cloneGameObject2.Add(Prefab);
			
			// createTime is taken as DateTime ticks and shown as a date only.
			Prefab.transform.Find("labelTime").GetComponent<UILabel>().text = new DateTime(data[i].createTime).ToString("yyyy-MM-dd");
            Prefab.transform.Find("labelNum").GetComponent<UILabel>().text = data[i].orderId.ToString();
            Prefab.transform.Find("labelName").GetComponent<UILabel>().text = data[i].itemTitle.ToString();
            Prefab.transform.Find("labelStatus").GetComponent<UILabel>().text = data[i].status.ToString();
        }

        this.exchangeLogItem.SetActive(false);
        // repositionNow makes the grid lay out the rows on its next update.
        this.exchangeLogItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        this.exchangeLog.SetActive(true);
    }
    public void OnClickGoods(GameObject button)
    {
        // When phone binding is required and not done, the bind-phone activity opens instead and
        // no goods is selected.
        if(Window_BindPhone.getCpsIsOpenBindPhone() && !UserInfo.Role.isBindPhone)
        {
            Window_ActivitiesBoardPanel.Show(ActivityType.bindPhone);
            return;
        }
        this.nowBuyGoods = (MallConfig)GameObjectData.Get(button).Data;

        // Types 5 and 7 need contact details in the form; other types go straight to a confirm box
        // whose confirm button submits.
        if (this.nowBuyGoods.mallType == 5 || this.nowBuyGoods.mallType == 7)
        {
            this.exchangeFormIcon.spriteName = this.nowBuyGoods.iconId + string.Empty; ;
            this.exchangeFormName.text = this.nowBuyGoods.itemTitle;
			this.exchangeFormPrice.text = FormatOutput.ShowGold(this.nowBuyGoods.costNum, true);

            UISprite icon = exchangeFormCostIcon;
            MallConfig data = this.nowBuyGoods;
            ItemInfo numItem = Items.getItemById(data.costType);
            icon.spriteName = numItem.ImgID.ToString();

            // Type 5 asks only for name and phone; type 7 also shows city and address and moves
            // name and phone up to make room.
            if (this.nowBuyGoods.mallType == 5)
            {
                exchangeFormInputName.transform.localPosition = new Vector3(270f, 70f, 0f);
                exchangeFormInputPhone.transform.localPosition = new Vector3(270f, -20f, 0f);

                this.exchangeFormInputCity.SetActive(false);
                this.exchangeFormInputAddr.SetActive(false);
            }
            if (this.nowBuyGoods.mallType == 7)
            {
                exchangeFormInputName.transform.localPosition = new Vector3(270f, 160f, 0f);
                exchangeFormInputPhone.transform.localPosition = new Vector3(270f, 70f, 0f);

                this.exchangeFormInputCity.SetActive(true);
                this.exchangeFormInputAddr.SetActive(true);
            }
            this.exchangeForm.SetActive(true);
        }
        else
        {
            MessageBox.Show("提示", "你确定兑换" + this.nowBuyGoods.itemTitle, 4, "返回", null, null, "确认", OnSubmitExchangeForm, null, string.Empty);
        }
        
    }
    /// <summary>
    /// Builds a one-unit buy request; name and phone are sent for types 5 and 7, and city and
    /// street only for type 7.
    /// </summary>
    private void OnSubmitExchangeForm(GameObject go)
    {
        MallBuyReq data = new MallBuyReq();
        data.goodsId = nowBuyGoods.goodsId;
        data.count = 1;
        if (this.nowBuyGoods.mallType == 5 || this.nowBuyGoods.mallType == 7)
        {
            data.name = exchangeFormInputName.GetComponent<UIInput>().value;
            data.phone = exchangeFormInputPhone.GetComponent<UIInput>().value;
        }
        if (this.nowBuyGoods.mallType == 7)
        {
            data.address = exchangeFormInputCity.GetComponent<UIInput>().value;
            data.street = exchangeFormInputAddr.GetComponent<UIInput>().value;
        }
        PackSender.Send_CMD_MALL_BUY_REQ(data);

    }
    /// <summary>
    /// Server callback after a buy: closes the log and form if the window is open; goodsId is not
    /// read.
    /// </summary>
    public static void buyBack(int goodsId)
    {
        if (GetOne() != null)
        {
            GetOne().OnexchangeLogClose(null);
            GetOne().OnexchangeFormClose(null);
        }
    }
    /// <summary>
    /// Only requests the log; the panel opens when the response reaches LogBack.
    /// </summary>
    private void OnExchangeLog(GameObject go)
    {
        PackSender.Send_CMD_DUIHUANLOG_REQ();
    }
    private void OnexchangeLogClose(GameObject go)
    {
        exchangeLog.SetActive(false);
    }
    private void OnexchangeFormClose(GameObject go)
    {
        exchangeForm.SetActive(false);
    }
    /// <summary>
    /// The static reference is cleared before destroying, so later static calls see the window as
    /// closed.
    /// </summary>
    private void OnClose(GameObject go)
    {
		instance = null;
		GameObject.Destroy(base.gameObject);
    }
    /// <summary>
    /// Ceiling division by 3, computed once and cached: 7 goods give (7-1)/3+1 = 3 pages; 0 goods
    /// give 1, because -1/3 truncates to 0 in C#.
    /// </summary>
    private int GetTotalPage()
    {
        if (this.totalPage == 0)
        {
            this.totalPage = (this.AllowShowGoodsNum - 1) / 3 + 1;
        }
        return this.totalPage;
    }

    private void TrunLeft(GameObject go)
    {
        // Clamped at page 1; the right arrow clamps at the total page count.
        this.page = this.page > 1 ? this.page - 1 : 1;
        this.showChangeList();
    }

    private void TrunRight(GameObject go)
    {
        this.page = this.page < this.GetTotalPage() ? this.page + 1 : this.GetTotalPage();
        this.showChangeList();
    }

    /// <summary>
    /// At each end, disables the arrow's collider and swaps in the disabled sprite, then lights
    /// only the current page's dot.
    /// </summary>
    private void UpdateLeftRightButtons()
    {
        if (this.page == 1)
        {
            buttonLeft.GetComponent<BoxCollider>().enabled = false;
            buttonLeft.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
        }
        else
        {
            buttonLeft.GetComponent<BoxCollider>().enabled = true;
            buttonLeft.GetComponent<UIButton>().normalSprite = "anniu-huadong";
            buttonLeft.GetComponent<UISprite>().spriteName = "anniu-huadong";
           
        }

        // Compares with the cached totalPage; with a single page both arrows are disabled.
        if (this.page == this.totalPage)
        {
            buttonRight.GetComponent<BoxCollider>().enabled = false;
            buttonRight.GetComponent<UISprite>().spriteName = "anniu-huandaobucheng";
        }
        else
        {
            buttonRight.GetComponent<BoxCollider>().enabled = true;
            buttonRight.GetComponent<UIButton>().normalSprite = "anniu-huadong";
            buttonRight.GetComponent<UISprite>().spriteName = "anniu-huadong";
        }
        for (int i = 1; i <= this.totalPage; i++)
        {
            Transform pageItem = base.transform.Find("body/pagePoint").Find("itemPage" + i);
            if (pageItem == null)
            {
                continue;
            }
            if (i == this.page)
            {
                pageItem.transform.Find("Sprite").gameObject.SetActive(true);
            }
            else
            {
                pageItem.transform.Find("Sprite").gameObject.SetActive(false);
            }
        }
    }

    private void OnexchangeJiangQuan(GameObject go)
    {
        winJiangQuan.SetActive(true);
    }
    private void OnexchangeJiangQuanClose(GameObject go)
    {
        winJiangQuan.SetActive(false);
    }

    private void OnexchangeJiangQuanSubmit(GameObject go)
    {
        // item1 carries the type 4 goods and item2 the ticket count, both stored by
        // showJiangQuanNum and passed to the mall window.
        MallConfig data = (MallConfig)GameObjectData.Get(winJiangQuan.transform.Find("item1").gameObject).Data;
        int jiangquan = (int)GameObjectData.Get(winJiangQuan.transform.Find("item2").gameObject).Data;

        Window_Mall.openMall(data, jiangquan);
        winJiangQuan.SetActive(false);
    }
    /// <summary>
    /// Does nothing when no type 4 goods exist, leaving the item data unset for a later submit.
    /// </summary>
    private void showJiangQuanNum()
    {
        List<MallConfig> goods = MallGoods.getMallGoodsList(4);
        if (goods.Count > 0)
        {
            MallConfig pearGoods = goods[0];

            GameObject item1 = winJiangQuan.transform.Find("item1").gameObject;

            item1.transform.Find("NameBg").Find("name").GetComponent<UILabel>().text = "珍珠";
            item1.transform.Find("NameBg").Find("num").GetComponent<UILabel>().text = FormatOutput.ShowHuaFei(UserInfo.Role.pearl);

            UISprite icon = item1.transform.Find("icon").GetComponent<UISprite>();
            MallConfig data = pearGoods;
            ItemInfo numItem = Items.getItemById(data.costType);
            icon.spriteName = numItem.ImgID.ToString();
            GameObjectData.Get(item1).SetValue(pearGoods);

            // costNum is pearls per ticket, shown as "costNum:1".
            long exchangeRate = pearGoods.costNum;

            winJiangQuan.transform.Find("exchangeRate").GetComponent<UILabel>().text = exchangeRate + ":1";
            // Integer division drops the remainder: 250 pearls at a rate of 100 give 2 tickets.
            int jiangquan = (int)(UserInfo.Role.pearl / exchangeRate);
            GameObject item2 = winJiangQuan.transform.Find("item2").gameObject;
            item2.transform.Find("NameBg").Find("name").GetComponent<UILabel>().text = "奖券";
            item2.transform.Find("NameBg").Find("num").GetComponent<UILabel>().text = FormatOutput.ShowHuaFei(jiangquan);

            UISprite icon2 = item2.transform.Find("icon").GetComponent<UISprite>();
            // The ticket icon comes from itemId and the pearl icon from costType.
            ItemInfo numItem2 = Items.getItemById(pearGoods.itemId);
            icon2.spriteName = numItem2.ImgID.ToString();
            GameObjectData.Get(item2).SetValue(jiangquan);

        }
    }
}
