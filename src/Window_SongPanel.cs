/*
 * Gift window that lets a player choose a tradable item from the bag, pick how many groups to
 * give, and send a GiveItemReq to one target user. Quantity is counted in groups: SongNum is the
 * number of groups and each group is the item's TradeCount, so the total sent is SongNum times
 * TradeCount. Start wires the click handlers, and show must be called to set the target id,
 * nickname and an optional item chosen in advance. The item list is rebuilt from config each time
 * it opens. Checks run again on submit before the request goes to BagNet.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.Bag;
using SOLMEREN.Lib;
using Msg;
using GalveDor;
using SOLMEREN.Common.View;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.UserInfo;
using SOLMEREN.BindingPhone;

/// <summary>
/// 赠送
/// </summary>
public class Window_SongPanel : BasePanel
{

    public GameObject BtnClose;  //关闭界面的按钮

    public GameObject ThingIcon;  //icon
    public GameObject ThingName;  //名称
    public GameObject ThingInput;  //玩家名称
    public GameObject ThingNum;  //数量
    public GameObject Btn1;  //－
    public GameObject Btn2;  //＋
    public GameObject BtnMax;  //最大数量按钮
    public GameObject BtnSubmit;  //赠送按钮
    public GameObject BtnSelectThing;  //选择按钮
	
	public GameObject SelectThing;  //选择物品界面
    public GameObject SelectThingItem;  //选择物品仓库一格
    /// <summary>
    /// Rows cloned from SelectThingItem. They are destroyed and rebuilt on every open of the
    /// selection list.
    /// </summary>
    private List<GameObject> cloneGameObject = new List<GameObject>();   //可选物品
    private List<GameObject> cloneGameObject2 = new List<GameObject>();

    public UIInput mIDInput;
    /// <summary>
    /// The receiver's id is set only by show and is sent as GiveUserId.
    /// </summary>
    private int userId;   //赠送对象的id

    /// <summary>
    /// An ID of 0 means no item is chosen. setSongNum and OnButtonSong both check for this.
    /// </summary>
    private Cfg_Item SelectedItem = new Cfg_Item();
    /// <summary>
    /// This counts groups, not items; the label and request multiply it by TradeCount.
    /// </summary>
    private int SongNum = 1;

    //初始化数据
    void Start()
    {
        UIEventListener.Get(BtnClose).onClick = this.OnClose;
        UIEventListener.Get(Btn1).onClick = this.OnBtn1;
        UIEventListener.Get(Btn2).onClick = this.OnBtn2;
        UIEventListener.Get(BtnSubmit).onClick = this.OnButtonSong;
        // Clicking the icon's background opens the item picker. The picker starts hidden and
        // closes when its "zhezhao" mask is clicked.
        UIEventListener.Get(ThingIcon.transform.Find("bg").gameObject).onClick = OnSelectThing;
        SelectThing.SetActive(false);
        UIEventListener.Get(SelectThing.transform.Find("zhezhao").gameObject).onClick = OnCloseSelect;
    }

	void Update()
	{}
	
    //显示赠送UI
    public void show(int userID, string nickName, int thingsId = 0)
    {
        // A thingsId of 0 or less leaves the current item and count as they were; only the target
        // changes.
        SetThingsContent(thingsId);
        userId = userID;
        ThingInput.GetComponent<UILabel>().text = nickName;
    }
	
    void SetThingsContent(int thingsId)
    {
        if (thingsId > 0)
        {
            SelectedItem = CfgModel.Instance.GetCfgItem(thingsId);
            ThingIcon.GetComponent<UISprite>().spriteName = SelectedItem.PicID.ToString();
            ThingIcon.transform.Find("bg").GetComponent<UISprite>().spriteName = ViewUtil.GetImageByFrameType(SelectedItem.FrameLevel);
            ThingName.GetComponent<UILabel>().SetText(SelectedItem.ItemName);
            // Changing the item always resets the amount to one group.
            setSongNum(1);
        }
    }

    void SetSelectThingContent()
    {
        // Old rows are destroyed before new ones are built, so repeated opens do not stack
        // duplicates.
        for (int i = 0; i < cloneGameObject.Count; i++ )
        {
           GameObject.Destroy(cloneGameObject[i]);
        }
        cloneGameObject.Clear();
        foreach (Cfg_Item item in CfgModel.Instance.GetCfgItem().Values)
        {
            int num = UserItemsModel.Instance.GetCountById(item.ID);
            // Only items the player holds at least one of and that are marked tradable (AllowTrade
            // == 1) are listed.
            if(num > 0 && item.AllowTrade == 1)
            {
                GameObject BoardGO = GameObject.Instantiate(SelectThingItem) as GameObject;
                // Clones share the template's parent so the UIGrid below lays them out together.
                BoardGO.transform.SetParent(SelectThingItem.transform.parent);
                BoardGO.transform.localScale = Vector3.one;
                BoardGO.transform.localPosition = Vector3.zero;
                BoardGO.SetActive(true);
                cloneGameObject.Add(BoardGO);

                BoardGO.transform.Find("icon").GetComponent<UISprite>().spriteName = item.PicID.ToString();
                BoardGO.transform.Find("bg").GetComponent<UISprite>().spriteName = ViewUtil.GetImageByFrameType(item.FrameLevel);
                BoardGO.transform.Find("num").GetComponent<UILabel>().SetText("" + num);
                // An item with fewer in the bag than one group is still listed but with a red
                // count, and choosing it is rejected in OnSelectThingBack.
                if (item.TradeCount > UserItemsModel.Instance.GetCountById(item.ID))
                {
                    BoardGO.transform.Find("num").GetComponent<UILabel>().color = ColorUtil.GetColorByString("FF0E00");
                    BoardGO.transform.Find("num").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("000000");;
                }
					
                // The item ID is stored on the row and read back with an int cast when the row is
                // clicked.
                GameObjectData.Get(BoardGO).SetValue(item.ID);   //ID
                UIEventListener.Get(BoardGO).onClick = OnSelectThingBack;
            }
        }
		// The grid is asked to reposition, and the template is hidden so only the clones show.
		SelectThingItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;   //下挂容器排序
        SelectThingItem.SetActive(false);
    }
	
    /// <summary>
    /// 关闭窗口
    /// </summary>
    public void OnClose(GameObject button)
    {
        
        // Sound plays only for real clicks; a call with null closes silently.
        if (button)
        {
            SoundCommon.PlayClose();
        }
        UIManager.GetInstance.CloseWin(this, false);

    }
	
	
    public void OnCloseSelect(GameObject button)
    {
        SelectThing.SetActive(false);
    }
	
	
    //-1
    void OnBtn1(GameObject button)
    {
        //按钮声音
        if (button)
        {
            SoundCommon.PlayButton();
        }
        // The count never goes below one group.
        if (SongNum > 1)
        {
            setSongNum(SongNum - 1);
        }
    }

    //+1
    void OnBtn2(GameObject button)
    {
        //按钮声音
        if (button)
        {
            SoundCommon.PlayButton();
        }
        // The VIP config is indexed by the user's VIP level; a FriendLimit of 1 blocks raising the
        // amount past one group.
        if (CfgModel.Instance.GetCfgVip()[UserInfoModel.Instance.UserInfo.Vip].FriendLimit == 1)
        {
            MessageToast.Show("贵族" + UserInfoModel.Instance.UserInfo.Vip + "每天只可以赠送1组！", MessageToast.speed.normal);
            return;
        }
        // A TradeCount of 0 returns early, so the division below never divides by zero.
        if (SelectedItem.TradeCount == 0)
        {
            return;
        }
        // The limit is the number of whole groups owned. For example, 25 owned with a TradeCount
        // of 10 gives 2, so the count stops at 2.
        if (SongNum < UserItemsModel.Instance.GetCountById(SelectedItem.ID) / SelectedItem.TradeCount)
        {
            setSongNum(SongNum + 1);
        }
    }

    //所有
    void OnSongConformBtnMax(GameObject button)
    {
        // Sets the count straight to the number of whole groups owned; owning 7 with a TradeCount
        // of 10 gives 0 groups.
        setSongNum(UserItemsModel.Instance.GetCountById(SelectedItem.ID) / SelectedItem.TradeCount);
    }

    void setSongNum(int data = 1)
    {
        // With no item chosen, the value is ignored and the label is left as it was.
        if (SelectedItem.ID > 0)
        {
            SongNum = data;
            DebugLog.Info(SongNum * SelectedItem.TradeCount);
            // The label shows the total item count, for example 3 groups of 5 shows 15.
            ThingNum.GetComponent<UILabel>().SetText((SongNum * SelectedItem.TradeCount).ToString());
        }
    }

    // 提交赠送
    void OnButtonSong(GameObject button)
    {
        //按钮声音
        if (button)
        {
            SoundCommon.PlayButton();
        }

        // Checks run in order: an item is chosen, the VIP level is high enough, at least one group
        // is owned, then a bound phone is needed; the first failure stops the submit.
        if (SelectedItem.ID == 0)
        {
            MessageToast.Show(CfgModel.Instance.GetErrMsg(11000031), MessageToast.speed.normal);
            return;
        }
        // 等级是否满足
        if (SelectedItem.TradeLimitVip > UserInfoModel.Instance.UserInfo.Vip)
        {
            MessageToast.Show(CfgModel.Instance.GetErrMsg(11000005, new[] { SelectedItem.TradeLimitVip + "", "邮寄" }), MessageToast.speed.normal);
            return;
        }

        //拥有数量是否满足
        if (SelectedItem.TradeCount > UserItemsModel.Instance.GetCountById(SelectedItem.ID))
        {
            MessageToast.Show(CfgModel.Instance.GetErrMsg(11000006, SelectedItem.TradeCount + ""), MessageToast.speed.normal);
            return;
        }

        //手机是否已绑定
        if (string.IsNullOrEmpty(UserInfoModel.Instance.UserInfo.PhoneNum))
        {
            BindingPhoneController.Instance.Show(2);
            return;
        }

        // It is passed null so the button sound is not played a second time.
        OnButtonSongConform(null);
        
       
    }

	void OnSelectThing(GameObject button)
	{
		//按钮声音
        if (button)
        {
            SoundCommon.PlayButton();
        }
		SetSelectThingContent();
		// With no giftable items, a toast shows and the picker stays hidden.
		if(cloneGameObject.Count <=0)
		{
			MessageToast.Show(CfgModel.Instance.GetErrMsg(11000029), MessageToast.speed.normal);
			return;
		}
		SelectThing.SetActive(true);
	}
	
    void OnSelectThingBack(GameObject button)
	{
		//按钮声音
        if (button)
        {
            SoundCommon.PlayButton();
        }
		int thingsId = (int)GameObjectData.Get(button).Data;
        Cfg_Item item = CfgModel.Instance.GetCfgItem(thingsId);
		// Ownership is checked again on pick, since rows are listed even when fewer than one group
		// is owned.
		if(item.TradeCount > UserItemsModel.Instance.GetCountById(thingsId))
		{
            MessageToast.Show(CfgModel.Instance.GetErrMsg(11000006, item.TradeCount + ""), MessageToast.speed.normal);
            return;
		}
		SetThingsContent(thingsId);
        SelectThing.SetActive(false);
	}

    /// <summary>
    /// 赠送物品确认
    /// </summary>
    void OnButtonSongConform(GameObject button)
    {
        //按钮声音
        if (button)
        {
            SoundCommon.PlayButton();
        }

        GiveItemReq sultSongCMD = new GiveItemReq();
        sultSongCMD.ItemId = SelectedItem.ID;
        // The total is sent, not the group count; for example, 3 groups with a TradeCount of 5
        // sends 15.
        sultSongCMD.ItemNum = SongNum * SelectedItem.TradeCount;
        sultSongCMD.GiveUserId = userId;

        BagNet.Instance.Send_GiveItemReq(sultSongCMD);
    }

    /// <summary>
    /// 当界面被移除的回调
    /// </summary>
    public override void OnExit()
    {
        // Called when the window is removed, so BagController can drop its hold on this panel.
        BagController.Instance.CancelSongPanel();
    }


}
