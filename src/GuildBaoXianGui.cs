/*
 * Drives the guild safe screen: it lays out the player's safes from GuildModel data in a grid, or
 * shows a single safe found by number. It also tracks a per-safe countdown that blocks retrying a
 * claim, and handles the record, rules, search and deposit buttons. ShowUiView and ShowFindItem
 * share one pool of item views, and they differ only in how many pool slots they show. LockSafeIds
 * and LockSafeTimes are parallel lists. UpLingQuShiBai fills them, Update counts them down, and
 * GetLockLingQuTime reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using Msg;
using SOLMEREN;
using SOLMEREN.UserInfo;
using SOLMEREN.Newbie;
using SOLMEREN.Guild;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;

public class GuildBaoXianGui : MonoBehaviour
{

    public UILabel NowBXGNum;

    public GameObject MyRecordBtn;
    public GameObject BaoXianGuiDesc;

    public UILabel NullMsg;

    public GuildBaoXianGuiItem CloneItem;

    public UIPanel ShowPanel;
    public UIWidget ParentBox;
    /// <summary>
    /// Each redraw resets the scroll panel to this position and clip offset, so every list or
    /// search result starts from the same scroll position.
    /// </summary>
    private Vector3 uiPanelV3 = new Vector3(-190.0f, -101.1f, 0);
    private Vector2 uiPaneloffset = new Vector2(0f, 0f);
    /// <summary>
    /// Item views are cloned from CloneItem on demand and hidden instead of destroyed. Slot 0
    /// doubles as the search-result view.
    /// </summary>
    private List<GuildBaoXianGuiItem> BaoXianGuiItemList= new List<GuildBaoXianGuiItem>();

    public UIInput FindIdInput;
    public GameObject FindIdBtn;

    public GameObject SaveItemBtn;

    /// <summary>
    /// LockSafeTimes[i] holds the seconds left for safe LockSafeIds[i]. Both lists must be added to
    /// and removed from together.
    /// </summary>
    private List<int> LockSafeIds = new List<int>();
    private List<float> LockSafeTimes = new List<float>();
    private float nowTime;

    public GuildSaveBagItemView BagView;

    void Start()
    {
        nowTime = Time.time;
        // The template stays hidden so that only its clones appear in the grid.
        CloneItem.gameObject.SetActive(false);
        AddEventListener();
    }

    void Update()
    {
        // The countdown ticks at most once per frame, and only after more than a second has
        // passed, so a long frame still counts as a single tick.
        if (Time.time - nowTime > 1f)
        {
            nowTime = Time.time;
            for (int i = 0; i < LockSafeTimes.Count; i++)
            {
                // Entries that reach 0 are dropped, and i-- re-checks the entry that shifted into
                // this index. A value of 20 steps down through 19 to 0 and is removed on the 21st
                // tick.
                if (LockSafeTimes[i] < 1)
                {
                    LockSafeTimes.RemoveAt(i);
                    LockSafeIds.RemoveAt(i);
                    i--;
                }
                else {
                    LockSafeTimes[i]--;
                }
            }
        }
    }

    /// <summary>
    /// Starts a 20-second lock for the safe id. If the id is already locked, its entry is reset
    /// rather than added again, so each id appears at most once.
    /// </summary>
    public void UpLingQuShiBai(int id)
    {
        for (int i = 0; i < LockSafeIds.Count; i++)
        {
            if (LockSafeIds[i] == id) {
                LockSafeTimes[i] = 20;
                return;
            }
        }
        LockSafeIds.Add(id);
        LockSafeTimes.Add(20);
    }
    /// <summary>
    /// Returns the seconds left for the id, or 0 when that id is not locked.
    /// </summary>
    public float GetLockLingQuTime(int id) {
        for (int i = 0; i < LockSafeIds.Count; i++)
        {
            if (LockSafeIds[i] == id)
            {
                return LockSafeTimes[i];
            }
        }
        return 0;
    }

    /// <summary>
    /// Shows one searched safe in pool slot 0 at the grid origin and hides every other slot and the
    /// empty message.
    /// </summary>
    public void ShowFindItem(int id, string head, string nick, int state)
    {
        NullMsg.gameObject.SetActive(false);
        ShowPanel.transform.localPosition = uiPanelV3;
        ShowPanel.clipOffset = uiPaneloffset;
        FindIdInput.value = string.Empty;
        // Creates the first slot when the pool is still empty, so index 0 always exists.
        if(BaoXianGuiItemList.Count==0){
            GuildBaoXianGuiItem NewItem=GameObject.Instantiate(CloneItem);
            NewItem.transform.parent = ParentBox.transform;
            NewItem.transform.localPosition = Vector3.zero;
            NewItem.transform.localEulerAngles = Vector3.zero;
            NewItem.transform.localScale = Vector3.one;
            BaoXianGuiItemList.Add(NewItem);
        }
        BaoXianGuiItemList[0].transform.localPosition = new Vector3(0.0f, 0.0f , 0f);
        BaoXianGuiItemList[0].ShowFindItem(id, head, nick, state);
        BaoXianGuiItemList[0].gameObject.SetActive(true);
        for (int i = 1; i < BaoXianGuiItemList.Count; i++)
        {
            BaoXianGuiItemList[i].gameObject.SetActive(false);
        }
    }

    public void ShowUiView() {

        ShowPanel.transform.localPosition = uiPanelV3;
        ShowPanel.clipOffset = uiPaneloffset;
        FindIdInput.value = string.Empty;
        GuildSafeRep Data = GuildModel.Instance.guildSafeData;
        // Shows free capacity over maximum capacity using NGUI colour tags. For example,
        // MaxSafeNum 10 and TotalSafeNum 3 display as 7/10.
        NowBXGNum.text = "[49DF82]" + (GuildModel.Instance.guildInfoRep.MaxSafeNum - Data.TotalSafeNum) + "[-][FEC351]/" + GuildModel.Instance.guildInfoRep.MaxSafeNum + "[-]";
        Google.Protobuf.Collections.RepeatedField<GuildSafeSelfInfo> allList = Data.GuildSafeInfoList;
        if (allList != null && allList.Count > 0)
        {
            for (int i = 0; i < allList.Count; i++)
            {
                // The pool grows by one whenever the index reaches its size, so after the loop it
                // holds at least allList.Count views.
                if (i == BaoXianGuiItemList.Count)
                {
                    GuildBaoXianGuiItem NewItem = GameObject.Instantiate(CloneItem);
                    NewItem.transform.parent = ParentBox.transform;
                    NewItem.transform.localPosition = Vector3.zero;
                    NewItem.transform.localEulerAngles = Vector3.zero;
                    NewItem.transform.localScale = Vector3.one;
                    BaoXianGuiItemList.Add(NewItem);
                }
                // Lays items out three per row. For i = 4 the column is 4 % 3 = 1 and the row is 4
                // / 3 = 1, giving x = width and y = -height.
                BaoXianGuiItemList[i].transform.localPosition=new Vector3(ParentBox.width*(i%3) , -1 * ParentBox.height*(i/3) , 0f);
                BaoXianGuiItemList[i].UpViewByData(allList[i],i);
                BaoXianGuiItemList[i].gameObject.SetActive(true);
            }
            // Slots left over from an earlier, longer list are hidden rather than destroyed.
            for (int i = allList.Count; i < BaoXianGuiItemList.Count; i++)
            {
                BaoXianGuiItemList[i].gameObject.SetActive(false);
            }
            NullMsg.gameObject.SetActive(false);
        }
        else
        {
            NullMsg.gameObject.SetActive(true);
            for (int i = 0; i < BaoXianGuiItemList.Count; i++)
            {
                BaoXianGuiItemList[i].gameObject.SetActive(false);
            }
        }
    }
    private void AddEventListener()
    {
        UIEventListener.Get(MyRecordBtn).onClick = OnShowRecordView;
        UIEventListener.Get(BaoXianGuiDesc).onClick = OnShowBaoXianGuiDesc;
        UIEventListener.Get(FindIdBtn).onClick = OnFindBoxItemById;
        UIEventListener.Get(SaveItemBtn).onClick = OnSaveItemClick;
    }

    private void OnShowRecordView(GameObject obj)
    {
        GuildNet.Instance.Send_Safe_ItemRecord();
    }

    private void OnShowBaoXianGuiDesc(GameObject obj)
    {
        GuildRule.Show(RuleType.safe);
    }

    /// <summary>
    /// Only 8-digit numbers pass the range check, from 10000000 through 99999999. If parsing fails
    /// on empty, non-numeric or overflowing input, the catch clears the field and shows the same
    /// toast.
    /// </summary>
    private void OnFindBoxItemById(GameObject obj)
    {
        try
        {
            
            int FindID = 0;

            FindID = int.Parse(FindIdInput.value);
            if (FindID > 9999999 && FindID < 100000000)
            {
                GuildNet.Instance.Send_Safe_ItemFind(FindID);
            }
            else {
                MessageToast.Show("请输入正确的保险柜编号", MessageToast.speed.normal, "FFFFFF");
            }
        }
        catch (System.Exception)
        {
            FindIdInput.value = string.Empty;
            MessageToast.Show("请输入正确的保险柜编号", MessageToast.speed.normal, "FFFFFF");
            return;
        }
    }

    private void OnSaveItemClick(GameObject obj)
    {
        // Deposits require the player's VIP level to be at least the guild's MinUseSafeVip.
        // Otherwise error 1388 is shown, formatted with that level.
        if (UserInfoModel.Instance.UserInfo.Vip >= GuildModel.Instance.guildInfoRep.MinUseSafeVip)
        {
            // The bag panel is pushed once and cached, and later clicks reuse it.
            if (BagView == null)
            {
                BagView = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildSafeSaveBag, true, false) as GuildSaveBagItemView;

            }
            BagView.ShowPagItems(this);
        }
        else { 
            //不能用
            MessageToast.Show(string.Format(CfgModel.Instance.GetErrMsg(1388), GuildModel.Instance.guildInfoRep.MinUseSafeVip), MessageToast.speed.normal, "FFFFFF");
        }
    }
    /// <summary>
    /// Refreshes the bag view if it is open, and does nothing if it was never created.
    /// </summary>
    public void OnUpBagViewItems()
    {
        if (BagView != null)
        {
            BagView.ShowPagItems(this);
        }
        
    }
}
