/*
 * Shows one buyable pack at a time from ZhiShengLiBaoCtrl's list through two view panels that take
 * turns receiving updates as the arrows are pressed. nowShowState picks the view to update (1 for
 * LeftViewItem, otherwise RightViewItem), and showSelectData picks the list entry. Each arrow
 * tweens both views, steps the index with wrap-around and refills only the view whose turn it now
 * is. Purchases go through the mall controller, and closing tells the controller to drop its panel
 * reference.
 */
using Msg;
using SOLMEREN;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Common;
using UnityEngine;
using SOLMEREN.UserInfo;

public class ZhiShengLiBaoUIPanel : BasePanel
{
    public ZhiShengLiBaoViewPanel LeftViewItem;
    public ZhiShengLiBaoViewPanel RightViewItem;

    public GameObject LeftBtn;
    public GameObject RightBtn;

    private int nowShowState = 0;

    private int showSelectData = 0;
    /// <summary>
    /// Set from the list size only in ShowUIPanel. Both arrow handlers wrap the index with it.
    /// </summary>
    private int maxNum = 3;

    private void Start()
    {
        AddObjListener();
        LeftViewItem.Init();
        RightViewItem.Init();
    }


    public void ShowUIPanel(int showData)
    {
        // Starts with the left view receiving updates and fills both views with the same pack. The
        // arrows are hidden when there is one pack or fewer.
        nowShowState = 1;

        this.showSelectData = showData;
        maxNum = ZhiShengLiBaoCtrl.Instance.ZhishengLiBaoDatas.Count;
        LeftBtn.gameObject.SetActive(maxNum > 1);
        RightBtn.gameObject.SetActive(maxNum > 1);
        ZhiShengLiBaoDataItem data = ZhiShengLiBaoCtrl.Instance.ZhishengLiBaoDatas[showSelectData];
        LeftViewItem.UpPanelByData(data);
        RightViewItem.UpPanelByData(data);
    }
    // 购买之后更新显示选中数据
    public void OnUpNowUIPanel()
    {
        ZhiShengLiBaoDataItem data = ZhiShengLiBaoCtrl.Instance.ZhishengLiBaoDatas[showSelectData];
        if (nowShowState == 1)
        {
            LeftViewItem.UpPanelByData(data);
        }
        else
        {
            RightViewItem.UpPanelByData(data);
        }
    }

    public void OnClose()
    {
        // The mall opens before DestoryPanel clears isTiaoZhuan, so this order decides whether the
        // jump happens.
        if (ZhiShengLiBaoCtrl.Instance.isTiaoZhuan) {
            GoMallPanel();
        }
        SOLMEREN.Common.Model.SoundCommon.PlayClose();
        UIManager.GetInstance.CloseWin(this);
        ZhiShengLiBaoCtrl.Instance.DestoryPanel();//活动面板关掉就关
    }

    void OnDestroy()
    {
        SOLMEREN.Lib.SceneManager.UIUnusedAssets();
    }

    /// <summary>
    /// 跳转大厅的商城界面
    /// </summary>
    public void GoMallPanel()
    {
        ShoppingMallController.Instance.ShowNormalMallPanel(MallType.ZuanShi);
    }

    /// <summary>
    /// Sends a purchase event for the three listed give item ids, then a buy request for one unit
    /// of the mall entry. The pack list is not changed here.
    /// </summary>
    public void OnBuyItem(int buyId, int buyGiveItemId)
    {
        if (buyGiveItemId == 382)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_Buy300, ZhiShengLiBaoCtrl.GoPanelState.ToString());
        }
        else if (buyGiveItemId == 392)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_Buy2000, ZhiShengLiBaoCtrl.GoPanelState.ToString());
        }
        else if (buyGiveItemId == 393)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_Buy3000, ZhiShengLiBaoCtrl.GoPanelState.ToString());
        }
        Cfg_Mall mall_data = CfgModel.Instance.GetCfgMall(buyId);
        ShoppingMallController.Instance.SendGoodsReq(mall_data, 1);
    }


    public void AddObjListener()
    {
        UIEventListener.Get(LeftBtn).onClick = onLeftBtnClick;
        UIEventListener.Get(RightBtn).onClick = onRightBtnClick;

    }

    public void onLeftBtnClick(GameObject obj)
    {
        if (nowShowState == 1)
        {
            LeftViewItem.OnPosTweenToLeft(2);
            RightViewItem.OnPosTweenToLeft(1);//通过修改右侧图片层级变换
            nowShowState = 2;
        }
        else
        {
            LeftViewItem.OnPosTweenToLeft(1);
            RightViewItem.OnPosTweenToLeft(2);
            nowShowState = 1;
        }
        // Steps back with wrap-around: with maxNum 3, index 0 becomes 2.
        showSelectData = (showSelectData + maxNum - 1) % maxNum;
        OnUpNowUIPanel();
    }

    public void onRightBtnClick(GameObject obj)
    {
        if (nowShowState == 1)
        {
            LeftViewItem.OnPosTweenToLeft(3);
            RightViewItem.OnPosTweenToLeft(4);//通过修改右侧图片层级变换
            nowShowState = 2;
        }
        else
        {
            LeftViewItem.OnPosTweenToLeft(4);
            RightViewItem.OnPosTweenToLeft(3);
            nowShowState = 1;
        }

        // Steps forward with wrap-around: with maxNum 3, index 2 becomes 0.
        showSelectData = (showSelectData + 1) % maxNum;
        OnUpNowUIPanel();
    }

}
