/*
 * Lets the player pick a tradeable bag item, set a quantity and a password, and send a save
 * request to the guild safe. ShowPagItems keeps items that have a positive count, allow trade and
 * have a VIP limit the player meets, lays them into a grid of reused slots, and clears the
 * selection. A slot click calls OnSelectItem, which fills the detail area and sets maxItemNum. The
 * plus and minus buttons, a repeating input check and OnSaveItem all rely on that bound. Closing
 * destroys the view and clears the owner's reference to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildSaveBagItemView : BasePanel
{

    public GameObject ViewClose;
    public UISprite ItemFrame;
    public UISprite ItemIcon;
    public UILabel ItemMaxNum;
    public UILabel SelectItemName;
    public UIInput SelectSaveNum;
    public GameObject AddNumBtn;
    public GameObject RemoveNumBtn;
    public UIInput PassWordInput;
    public GameObject SaveBtn;
    public GuildSaveBagItem CloneItem;
    public UIWidget WidgetBox;
    /// <summary>
    /// Item ID of the current selection; 0 when nothing is selected.
    /// </summary>
    private int nowSelectid = 0;
    private int nowSelectNum = 0;
    List<GuildSaveBagItem> bagItems = new List<GuildSaveBagItem>();
    /// <summary>
    /// Every call builds and shows this many slots; slots past the filtered list stay empty.
    /// </summary>
    private int maxShowNum = 20;
    public GuildBaoXianGui ParentView;

    void Start () {
        AddEventListener();
    }
    /// <summary>
    /// 显示背包内容
    /// </summary>
    public void ShowPagItems(GuildBaoXianGui parentView)
    {
        gameObject.SetActive(true);
        ParentView = parentView;
        var itemList = SOLMEREN.Bag.UserItemsModel.Instance.userItems;
        if (itemList == null)
        {
            itemList = new List<Msg.BagInfo>();
        }
        var selectItem = new List<Msg.BagInfo>();
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].ItemNum > 0)
            {
                var cfg = SOLMEREN.Common.CfgModel.Instance.GetCfgItem(itemList[i].ItemId);
                if (cfg.AllowTrade == 1 && cfg.TradeLimitVip <= SOLMEREN.UserInfo.UserInfoModel.Instance.UserInfo.Vip)
                {
                    selectItem.Add(itemList[i]);
                }
            }
        }
        for (int i = 0; i < maxShowNum; i++)
        {
            // Slots are created only when the list first reaches this index, then reused by later
            // calls.
            if (i == bagItems.Count)
            {
                var newItem = Instantiate(CloneItem) as GuildSaveBagItem;
                newItem.transform.parent = WidgetBox.transform;
                newItem.transform.localPosition = Vector3.zero; 
                newItem.transform.localEulerAngles = Vector3.zero;
                newItem.transform.localScale = Vector3.one;
                bagItems.Add(newItem);
            }
            // Four columns, one widget size apart. Example: i = 6 goes to column 2, row 1, at
            // (2·width, −height).
            bagItems[i].transform.localPosition = new Vector3(WidgetBox.width * ( i % 4 ), -1 * WidgetBox.height * ( i / 4 ), 0);
            if (i < selectItem.Count)
            {
                bagItems[i].UpItemView(selectItem[i],i,this);
            }
            else
            {
                bagItems[i].UpItemView(null, i,null);
            }
            bagItems[i].gameObject.SetActive(true);
        }
        // Starts with nothing selected, which zeroes the quantity and the bound and clears the
        // password.
        OnSelectItem(null, 0);
    }
    
    public void OnSelectItem(Msg.BagInfo data, int cid)
    {
        if (data != null)
        {
            // The icon is copied from the clicked slot, because cid is that slot's index in
            // bagItems.
            ItemIcon.spriteName = bagItems[cid].ItemIcon.spriteName;
            ItemIcon.gameObject.SetActive(true);
            ItemMaxNum.text = data.ItemNum.ToString();
            var cfg = SOLMEREN.Common.CfgModel.Instance.GetCfgItem(data.ItemId);
            SelectItemName.text = cfg.ItemName;
            SelectSaveNum.value = "1";
            maxItemNum = data.ItemNum;
            nowSelectNum = 1;
            nowSelectid = data.ItemId;
        }
        else
        {
            ItemIcon.gameObject.SetActive(false);
            ItemMaxNum.text = string.Empty;
            SelectItemName.text = string.Empty;
            SelectSaveNum.value = "0";
            maxItemNum = 0;
            nowSelectNum = 0;
            nowSelectid = 0;
            PassWordInput.value = string.Empty;
        }

        // Polls the quantity input every 0.1 s until the view is closed.
        InvokeRepeating("InvokeInputNum",0.1f,0.1f);
    }

    private void InvokeInputNum()
    {
        try
        {
            // Input above the bound is written back as the bound (with a bound of 5, "9" becomes
            // "5"), and text that is not a whole number resets to "1".
            int setnum = int.Parse(SelectSaveNum.value);
            if (setnum > maxItemNum)
            {
                SelectSaveNum.value = maxItemNum.ToString();
            }
            if (setnum < 0)
            {
                setnum = 0;
            }
        }
        catch (System.Exception)
        {
            SelectSaveNum.value = "1";
        }
    }
    private int upItemNum = 1;
    /// <summary>
    /// Count of the selected entry, which caps the quantity; 0 when nothing is selected.
    /// </summary>
    private int maxItemNum = 1;
    private void AddEventListener()
    {
        UIEventListener.Get(ViewClose).onClick = OnCloseView;
        UIEventListener.Get(AddNumBtn).onClick = OnAddItemNum;
        UIEventListener.Get(RemoveNumBtn).onClick = OnRemoveItemNum;
        UIEventListener.Get(SaveBtn).onClick = OnSaveItem;
    }
    //关闭显示
    void OnCloseView(GameObject obj)
    {
        gameObject.SetActive(false);
        CancelInvoke();
        Destroy(gameObject);
        // Lets the owner know the view is gone.
        ParentView.BagView = null;
    }
    //数量添加
    private void OnAddItemNum(GameObject obj)
    {
        nowSelectNum += upItemNum;
        if (nowSelectNum > maxItemNum)
        {
            nowSelectNum = maxItemNum;
        }
        SelectSaveNum.value = nowSelectNum.ToString();
    }
    //数量减少
    private void OnRemoveItemNum(GameObject obj)
    {
        // Minus keeps the quantity at 1 or more: 3 becomes 2, and 1 stays 1.
        if (nowSelectNum < upItemNum)
        {
            nowSelectNum = upItemNum;
        }
        else
        {
            nowSelectNum -= upItemNum;
        }
        if (nowSelectNum < 1)
        {
            nowSelectNum = 1;
        }
        SelectSaveNum.value = nowSelectNum.ToString();
    }

    private void OnSaveItem(GameObject obj)
    {
        string Pwd = PassWordInput.value;
        if (!string.IsNullOrEmpty(Pwd))
        {
            // Values above 999999 show the toast about the six-digit limit.
            if (int.Parse(Pwd)>999999)
            {
                SOLMEREN.Common.View.MessageToast.Show("密码最多为6位", SOLMEREN.Common.View.MessageToast.speed.normal);
            }
            else
            {
                int sNum = int.Parse(SelectSaveNum.value);
                // The quantity is read again from the input, so typed values count; it must be
                // from 1 to maxItemNum.
                if (sNum <= maxItemNum && sNum > 0)
                {
                    // The view stays open after sending.
                    SOLMEREN.Guild.GuildNet.Instance.Send_Safe_ItemSave(nowSelectid,int.Parse(SelectSaveNum.value),PassWordInput.value);
                }
                else
                {
                    SOLMEREN.Common.View.MessageToast.Show("请选择正确的个数", SOLMEREN.Common.View.MessageToast.speed.normal);
                }
            }
            
        }
        else
        {
            SOLMEREN.Common.View.MessageToast.Show("密码不可为空", SOLMEREN.Common.View.MessageToast.speed.normal);
        }
    }
}
