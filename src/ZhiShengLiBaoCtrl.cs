/*
 * Keeps the list of gift packs the player can still buy and opens their panel on request. A caller
 * asks through ShowZhiShengLiBaoById or ShowUIPanel, which set needShowUI and send a status
 * request. The reply reaches OnUpBuyGoodsId, which rebuilds ZhishengLiBaoDatas from mall config
 * filtered by the buyable goods ids and, only if needShowUI is set, opens the panel at
 * showZhiShengCount. ClosePanel drops a bought pack and may queue a prompt offering a move to
 * another room. GoPanelState records the entry route and is sent with each tracking event.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using Msg;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using SOLMEREN.GameBuyu;
using SOLMEREN.Common.View;
using UnityEngine;


public class ZhiShengLiBaoCtrl : Singleton<ZhiShengLiBaoCtrl>
{

    ZhiShengLiBaoUIPanel uiPanel;
    private bool needShowUI = false;
    public bool isTiaoZhuan = false; //是否为跳转界面的

    private List<int> canBuyMallIds = new List<int>();
    private List<Cfg_Mall> zhiShengLiBaoMalls=new List<Cfg_Mall>();
    public List<ZhiShengLiBaoDataItem> ZhishengLiBaoDatas=new List<ZhiShengLiBaoDataItem>();

    /// <summary>
    /// Index into ZhishengLiBaoDatas to open at. -1 means none was chosen, and ShowPanel resets it
    /// to -1 after each use.
    /// </summary>
    private int showZhiShengCount = -1;

    /// <summary>
    /// Static and also read by ZhiShengLiBaoUIPanel for purchase events. In this code only
    /// ShowZhiShengLiBaoById changes it, setting it to 1 or 3.
    /// </summary>
    public static int GoPanelState = 2;  // 1-其他地方进入 2-破产判断 3其他地方判断次数进入的

    //按礼包物品id打开界面
    public void ShowZhiShengLiBaoById(int id,bool needShow=true)
    {
        // needShow sets both the entry route recorded here and isTiaoZhuan below, which makes the
        // UI panel open the mall when it closes.
        if (needShow)
        {
            GoPanelState = 1;
        }
        else
        {
            GoPanelState = 3;
        }

        // The tracking value is "2" or "3" for the two matched ids and "1" for any other id. It is
        // sent even when no pack matches.
        string BuryStr = "1";
        if (id == 392)
        {
            BuryStr = "2";
        }
        else if (id == 393)
        {
            BuryStr = "3";
        }
        BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_GoUiPanel,BuryStr);


        // Matches against the list built by the previous reply. If no pack has this GiveItemId, no
        // request is sent and the panel stays closed.
        for (int i = 0; i < ZhishengLiBaoDatas.Count; i++)
        {
            Debug.Log("ShowZhiShengLiBaoById ZhishengLiBaoDatas GiveItemId --> " + ZhishengLiBaoDatas[i].GiveItemId);
            if (ZhishengLiBaoDatas[i].GiveItemId == id)
            {
                showZhiShengCount = i;
                isTiaoZhuan = needShow;
                needShowUI = true;
                Singleton<ZhiShengLiBaoNet>.Instance.GetZhiShengLiBaoData();
                break;
            }
        }


    }

    /// <summary>
    /// Leaves showZhiShengCount untouched, so the last pack is shown unless a by-id index is still
    /// pending.
    /// </summary>
    public void ShowUIPanel()
    {
        needShowUI = true;
        Singleton<ZhiShengLiBaoNet>.Instance.GetZhiShengLiBaoData();
    }

    /// <summary>
    /// Called only from OnUpBuyGoodsId after the list is rebuilt. The panel is pushed once and
    /// reused until DestoryPanel clears uiPanel.
    /// </summary>
    private void ShowPanel()
    {
        if (ZhishengLiBaoDatas.Count == 0)
        {
            showZhiShengCount = -1;
            return;
        }
        if (uiPanel == null)
        {
            uiPanel = (ZhiShengLiBaoUIPanel)SOLMEREN.UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ZhiShengLiBaoUIPanel, true);
        }
        // A negative index means no pack was asked for, so the last entry is shown; after sorting
        // by cannon level that is the highest one. An empty list opens nothing.
        if (showZhiShengCount < 0)
        {
            uiPanel.ShowUIPanel(ZhishengLiBaoDatas.Count-1);//如果没有跳转，并且已经显示的最大的是3000炮倍，则默认显示
            AddSendPoint(ZhishengLiBaoDatas[ZhishengLiBaoDatas.Count - 1].GiveItemId);
        }
        else
        {
            uiPanel.ShowUIPanel(showZhiShengCount);
            AddSendPoint(ZhishengLiBaoDatas[showZhiShengCount].GiveItemId);
        }

        showZhiShengCount = -1;
    }

    /// <summary>
    /// Sends a show event for the three listed give item ids only; any other id records nothing.
    /// </summary>
    private void AddSendPoint(int buyGiveItemId)
    {
        if (buyGiveItemId == 382)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_Show300,ZhiShengLiBaoCtrl.GoPanelState.ToString());
        }
        else if (buyGiveItemId == 392)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_Show2000, ZhiShengLiBaoCtrl.GoPanelState.ToString());
        }
        else if (buyGiveItemId == 393)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_Show3000, ZhiShengLiBaoCtrl.GoPanelState.ToString());
        }
    }

    //关闭UI界面
    public void ClosePanel(int buyId)
    {

        // Clearing isTiaoZhuan first means the uiPanel.OnClose call below does not go on to the
        // mall.
        isTiaoZhuan = false;
        Singleton<RoomCreateController>.Instance.OnUpRoomNowSelectServer();
        int buyPaobeiCount = 0;//购买之后，修改数据结构
        List<ZhiShengLiBaoDataItem> nowUpload = new List<ZhiShengLiBaoDataItem>();
        // Rebuilds the list without the entry whose GoodsId equals buyId and keeps that entry's
        // PaoBeiNum. An unknown buyId leaves the contents unchanged and the count at 0.
        for (int i = 0; i < ZhishengLiBaoDatas.Count; i++)
        {
            if (ZhishengLiBaoDatas[i].GoodsId != buyId)
            {
                nowUpload.Add(ZhishengLiBaoDatas[i]);
            }
            else
            {
                buyPaobeiCount = ZhishengLiBaoDatas[i].PaoBeiNum;
            }
        }
        ZhishengLiBaoDatas=nowUpload;

        // The prompt is queued only when the bought pack has a PaoBeiNum and CurMultiple has not
        // passed it. It is attached to event action 10 rather than shown right away.
        if (buyPaobeiCount > 0 && UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple <= buyPaobeiCount)
        {
            MessageCenter.Instance.AddEventAction(10, OnShowMessageBox);
        }

        
        if (uiPanel != null)
        {
            uiPanel.OnClose();
        }

        MessageCenter.Instance.PostEvent(eGameLogicEventType.LuckyBagStatusChange);
    }

    private void OnBackOutFishScene()
    {
        GamePuTongNet.Instance.SendLeaveTable();
    }

    /// <summary>
    /// Picks a prompt by CurMultiple band: up to 300, 301 to 2000, 2001 to 3000, and nothing above
    /// 3000, so 1000 falls in the second band. When isPlayingBuyu is true, a different message id
    /// and button label are used. The second and third bands show nothing if the player is already
    /// in that mode.
    /// </summary>
    private void OnShowMessageBox(object o)
    {
        int nowPaobei = UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple;
        Debug.Log("---------------------OnShowMessageBox---------------------------");
        if (300 >= nowPaobei)
        {
            if (Game.instance.isPlayingBuyu())
            {
                MessageBox.Show(CfgModel.Instance.GetErrMsg(17002016),
                    MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal,
                    "关闭", null, null,
                    "取消", null, null,
                    "确定", OnGoGaoJiFishScene);
            }
            else
            {
                MessageBox.Show(CfgModel.Instance.GetErrMsg(17002017),
                    MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal,
                    "关闭", null, null,
                    "取消", null, null,
                    "前往", OnGoGaoJiFishScene);
            }
        }
        else if (2000 >= nowPaobei)
        {
            if (!Game.GetOne().isPlayingJuLong())
            {

                if (Game.instance.isPlayingBuyu())
                {
                    MessageBox.Show(CfgModel.Instance.GetErrMsg(17002018),
                        MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal,
                        "关闭", null, null,
                        "取消", null, null,
                        "确定", OnGoJuLongChaoxue);
                }
                else
                {
                    MessageBox.Show(CfgModel.Instance.GetErrMsg(17002019),
                        MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal,
                        "关闭", null, null,
                        "取消", null, null,
                        "前往", OnGoJuLongChaoxue);
                }
            }

        }
        else if (3000 >= nowPaobei)
        {
            if (!Game.GetOne().isPlayingShouLing())
            {
                if (Game.instance.isPlayingBuyu())
                {
                    MessageBox.Show(CfgModel.Instance.GetErrMsg(17002020),
                        MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal,
                        "关闭", null, null,
                        "取消", null, null,
                        "确定", OnGoShouLing);
                }
                else
                {
                    MessageBox.Show(CfgModel.Instance.GetErrMsg(17002021),
                        MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal,
                        "关闭", null, null,
                        "取消", null, null,
                        "前往", OnGoShouLing);
                }
            }

        }
    }


    //跳转高级场
    private void OnGoGaoJiFishScene(GameObject obj)
    {
        // Each jump handler only leaves the current table when isPlayingBuyu is true, and
        // otherwise opens the target mode through the lobby controller.
        if (Game.instance.isPlayingBuyu())
        {
            OnBackOutFishScene();
        }
        else {
            Singleton<SOLMEREN.Lobby.LobbyController>.Instance.OnJingdian(null);
        }
    }

    //跳转巨龙超血
    private void OnGoJuLongChaoxue(GameObject obj)
    {

        if (Game.instance.isPlayingBuyu())
        {
            OnBackOutFishScene();
        }
        else {
            Singleton<SOLMEREN.Lobby.LobbyController>.Instance.OnJulong(null);
        }
    }

    // 跳转收灵魔塔
    private void OnGoShouLing(GameObject obj)
    {
        if (Game.instance.isPlayingBuyu())
        {
            OnBackOutFishScene();
        }
        else
        {
            Singleton<SOLMEREN.Lobby.LobbyController>.Instance.OnBoss(null);
        }
    }

    /// <summary>
    /// Called by the UI panel as it closes, so the next ShowPanel pushes a fresh panel.
    /// </summary>
    public void DestoryPanel()
    {
        isTiaoZhuan = false;
        uiPanel = null;
    }



    private void UpZhiShengDatas()
    {
        // Both lists are replaced with new instances, so code still holding the old
        // ZhishengLiBaoDatas keeps the previous contents.
        zhiShengLiBaoMalls = new List<Cfg_Mall>();
        ZhishengLiBaoDatas = new List<ZhiShengLiBaoDataItem>();
        List<Cfg_Mall> readMalls = Singleton<ShoppingMallModel>.Instance.GetGoodsSortByMallType(31);
        bool isIn;
        // Only the first mall entry per GiveItemId is kept, and only that entry is checked against
        // the buyable ids. A later entry with the same GiveItemId is skipped even when its GoodsId
        // is buyable.
        for (int i = 0; i < readMalls.Count; i++)
        {
            isIn = false;
            for (int j = 0; j < zhiShengLiBaoMalls.Count; j++)
            {
                if (readMalls[i].GiveItemId == zhiShengLiBaoMalls[j].GiveItemId)
                {
                    isIn = true;
                    break;
                }
            }

            if (!isIn)
            {
                zhiShengLiBaoMalls.Add(readMalls[i]);
                for (int k = 0; k < canBuyMallIds.Count; k++)
                {
                    if (canBuyMallIds[k] == readMalls[i].GoodsId)
                    {
                        ZhiShengLiBaoDataItem itemData = new ZhiShengLiBaoDataItem(readMalls[i]);
                        ZhishengLiBaoDatas.Add(itemData);
                        break;
                    }
                }
                
            }
        }


        
        // Exchange sort into ascending PaoBeiNum, so 2000, 300, 3000 becomes 300, 2000, 3000 and
        // the last entry holds the largest value.
        for (int i = 0; i < ZhishengLiBaoDatas.Count; i++)
        {
            for(int j = i + 1; j < ZhishengLiBaoDatas.Count; j++)
            {
                if (ZhishengLiBaoDatas[j].PaoBeiNum < ZhishengLiBaoDatas[i].PaoBeiNum)
                {
                    ZhiShengLiBaoDataItem dataNum = ZhishengLiBaoDatas[j];
                    ZhishengLiBaoDatas[j] = ZhishengLiBaoDatas[i];
                    ZhishengLiBaoDatas[i] = dataNum;
                }
            }
        }
        
    }

    /// <summary>
    /// Stores the server's list as given and rebuilds the packs. The panel opens only when a show
    /// was requested, and needShowUI is cleared either way, so a reply with no pending request
    /// updates only the data.
    /// </summary>
    public void OnUpBuyGoodsId(List<int> ids)
    {
        canBuyMallIds = ids;
        UpZhiShengDatas();
        if (needShowUI)
        {
            ShowPanel();
        }
        needShowUI = false;
        MessageCenter.Instance.PostEvent(eGameLogicEventType.LuckyBagStatusChange);
    }

    public bool IsHaveZhiShengPag()
    {
        return ZhishengLiBaoDatas.Count > 0;
    }

}

public class ZhiShengLiBaoDataItem
{
    public int GoodsId;
    public int GiveItemId;
    public int PaoBeiNum;
    public int OldPice;
    public int NowPice;
    public List<int> PagItemIds = new List<int>();
    public List<int> PagItemNums = new List<int>();
    public string ExtraField = string.Empty;

    public ZhiShengLiBaoDataItem(Cfg_Mall mallData)
    {

        GoodsId = mallData.GoodsId;
        GiveItemId = mallData.GiveItemId;
        OldPice = mallData.FullCostNum;
        NowPice = mallData.CostItemNum;
        ExtraField = mallData.ExtraField1;
        // Detail is read as '|'-separated id:num pairs. The pair with id 31 sets PaoBeiNum, and
        // every other pair is appended to the two parallel lists, so "31:2000|5:100" gives
        // PaoBeiNum 2000, PagItemIds [5] and PagItemNums [100]. Each pair needs a colon and two
        // integers or int.Parse throws. Without an id 31 pair, PaoBeiNum stays 0.
        string detailStr = mallData.Detail;
        string[] detailData = detailStr.Split('|');
        int id = 0;
        int num = 0;
        for (int j = 0; j < detailData.Length; j++)
        {
            string[] valuestr = detailData[j].Split(':');
            id = int.Parse(valuestr[0]);
            num = int.Parse(valuestr[1]);
            if (id == 31)
            {
                PaoBeiNum = num;
            }
            else
            {
                PagItemIds.Add(id);
                PagItemNums.Add(num);
            }
        }

    }
}
