/*
 * Displays a timed bag offer. Show plays an opening sound and fills the icon slots, item labels
 * and both price labels from LuckyBagModel. OnBuy sends a purchase request for the stored mall
 * config with quantity 1. Update refreshes the minutes and seconds labels every frame from the
 * model's remaining time. When that time is zero or less, the panel goes through the same close
 * path as the close button, and OnExit then tells LuckyBagController to release the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN.LuckyBag
{
    public class LuckyBagPanel : BasePanel 
    {
        public GameObject btnClose;
        public GameObject btnBuy;

        public UISprite[] icon;
        public UILabel[] iconNum;
        public UILabel timerMinutes;
        public UILabel timerSeconds;
        public UILabel nowPrice;
        public UILabel fullPrice;

        private List<LuckyBagItem> lstItems = new List<LuckyBagItem>();
        private Cfg_Mall luckyBagData;
        void Start()
        {
            UIEventListener.Get(btnClose).onClick = OnClose;
            UIEventListener.Get(btnBuy).onClick = OnBuy;
        }
        public void Show()
    {
        SOLMEREN.Common.Model.SoundCommon.PlayFuDaiOpen();
        LstContentShow();
    }
    /// <summary>
    /// 显示物品数据
    /// </summary>
    private void LstContentShow()
    {
        lstItems.Clear();
        // The loop below reads this list by slot index. It must therefore hold at least as many
        // entries as icon has slots, and iconNum must be at least as long as icon.
        lstItems = LuckyBagModel.Instance.GetRewardItems();

        for (int i = 0; i < icon.Length; i++)
        {
            icon[i].spriteName = ViewUtil.GetItemImage(lstItems[i].itemId);
            GalveDor.TextAddFunc.SetText(iconNum[i], CfgModel.Instance.GetCfgItem(lstItems[i].itemId).ItemName + "×" + lstItems[i].itemNum);
        }

        // OnBuy sends whatever this field holds, so Show must run before a purchase is made.
        luckyBagData = LuckyBagModel.Instance.CfgLuckyBag;
        GalveDor.TextAddFunc.SetText(nowPrice, CfgModel.Instance.GetErrMsg(14000400,new string[]{luckyBagData.CostItemNum.ToString(),ViewUtil.GetMonetaryUnitByClient()}));
        GalveDor.TextAddFunc.SetText(fullPrice, CfgModel.Instance.GetErrMsg(14000401, luckyBagData.FullCostNum + ViewUtil.GetMonetaryUnitByClient()));
    }

    /// <summary>
    /// 发送购买的请求
    /// </summary>
    /// <param name="go"></param>
    private void OnBuy(GameObject go)
    {
        SOLMEREN.ShoppingMall.ShoppingMallController.Instance.SendGoodsReq(luckyBagData, 1);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="go"></param>
	private void OnClose(GameObject go)
	{
        SOLMEREN.Common.Model.SoundCommon.PlayFuDaiClose();
        UIManager.GetInstance.CloseWin(this);
	}

    /// <summary>
    /// 退出时注销面板
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
        LuckyBagController.Instance.CancleLuckyBagPanel();
    }

    void Update()
    {
        SetTimer();
    }

    /// <summary>
    /// 设置计时器
    /// </summary>
    public void SetTimer()
    {
        if (LuckyBagModel.Instance.LuckyBagRemainTime > 0)
        {
            // The formatted time is split on ':' and only the first two parts are used, as minutes
            // and seconds. This needs the formatted string to contain at least one colon.
            var str1 = SOLMEREN.Lib.TimeUtil.seconds2FormatStr1(LuckyBagModel.Instance.LuckyBagRemainTime).Split(':');
            GalveDor.TextAddFunc.SetText(timerMinutes, str1[0]);
            GalveDor.TextAddFunc.SetText(timerSeconds, str1[1]);
        }
        else
        {
            OnClose(null);
        }
    }
}
}
