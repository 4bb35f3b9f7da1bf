/*
 * Shows a seven-day recharge activity with two tabs. On the daily tab each day's pack is bought or
 * made up. On the exchange tab collected vouchers are traded for two mall goods, or spent all at
 * once by a separate button. InitPanel takes the server reply, fills every label, sprite and
 * button state, and caches the ids and flags that the click handlers read later. Update counts the
 * exchange end time down by 60 seconds each minute once at least one day is bought, and switches
 * the exchange tab to its end view when time runs out.
 */
using System.Collections.Generic;
using SOLMEREN;
using Demo.Lib;
using UnityEngine;
using Common = SOLMEREN.Common;
using Lib = SOLMEREN.Lib;
using UserInfo = SOLMEREN.UserInfo;
using ShoppingMall = SOLMEREN.ShoppingMall;
using ExchangeGift = SOLMEREN.ExchangeGift;
public class TelephoneBillActivityPanel : BasePanel
{
    public GameObject BgClose;

    public GameObject EveryDayBtn;
    public GameObject Select_EveryDayBtn;
    public GameObject GoDuiHuanBtn;
    public GameObject Select_DuiHuanBtn;
    public GameObject DesBtn;
    public GameObject View_EveryDay;
    public GameObject View_DuiHuan;
    public GameObject View_DuiHuan_left;
    public GameObject View_DuiHuan_right;
    public GameObject View_DuiHuan_daycontainer;
    public GameObject View_DuiHuan_endview;
    public GameObject View_Desc;
    public GameObject View_Desc_Close;

    public UILabel Title_GoldNum;
    public UISprite Title_AllDayNum;
    public UISprite[] Title_DayCoins;
    public UISprite[] Title_DayAllCoins;
    public UILabel Num_FanHuanQuan;
    public UILabel Num_UseGoldNum;
    public UILabel Num_EndTime;
    public TelephoneBillActivityItem ChongZhiItemOne;
    public TelephoneBillActivityItem ChongZhiItemTwo;
    public TelephoneBillActivityItem HuanFanItem;
    public UISprite[] DownDayBgs;
    public UILabel[] DownDayLabel;
    public UISprite[] DownDaymark;
    public UILabel[] Title_Days;

    public UISprite Icon_LeftDuiHuan;
    public UILabel Num_LeftDuiHuan;
    public UILabel Num_LeftUseDuiHuan;
    public UISprite Icon_RightDuiHuan;
    public UILabel Num_RightDuiHuan;
    public UILabel Num_RightUseDuiHuan;
    public UILabel Num_endDuiHuan;

    public GameObject Btn_DayBuy;
    public UILabel label_buyBtn;
    public GameObject Btn_BuQian;
    public GameObject Have_buyBtn;
    public GameObject OutTime_BtnBuy;
    public GameObject OutTime_BtnBuQian;
    public UIButton Btn_DuiHuan1;
    public GameObject Un_DuiHuanBtn1;
    public UIButton Btn_DuiHuan2;
    public GameObject Un_DuiHuanBtn2;
    public GameObject EndBtnDuiHuan;
    public GameObject UnPressEndBtn;

    private bool isOpenStart = false;
    private float nowStartTime = 0;
    private bool isHaveEnd = false;
    private int nowDuiHuanQuanNum = 0;
    private int haveQianDao = 0;
    private int todayBuyItemId = 0;
    private int duiHuanItemId1 = 0;
    private int duiHuanItemId2 = 0;
    /// <summary>
    /// Replaced by the server's remaining seconds in InitPanel, then counted down in whole minutes
    /// by Update.
    /// </summary>
    private long activityEndTime = 9999;
    /// <summary>
    /// Seconds of game time between countdown steps.
    /// </summary>
    private float upDateTime = 60;
    private bool isCanDuiHuan1 = false;
    private bool isCanDuiHuan2 = false;
    /// <summary>
    /// Days still needed before exchange. It is set in InitPanel and shown by the
    /// not-yet-exchangeable toast.
    /// </summary>
    int duihuan_dayNum = 7;
    int endTimeDuihuanId = 0;
    void Start()
    {
        AddListener();
        // Start point for the first 60-second step in Update.
        nowStartTime = Time.time;
    }

    void Update()
    {
        if (isOpenStart) {
            // This uses Time.time, so the count follows scaled game time. Example: with 125
            // seconds left, two steps leave 5, and the third gives -55, which marks the activity
            // ended and shows the end view.
            if (Time.time - nowStartTime > upDateTime) {
                nowStartTime = Time.time;
                activityEndTime -= 60;
                Num_EndTime.text = GetTimeForDayTime(activityEndTime);
                if (activityEndTime <= 0) {
                    isHaveEnd = true;
                    UpViewDuiHuanEnd();
                }
            }
        }
	}

    void AddListener()
    {
        UIEventListener.Get(BgClose).onClick = OnClose;
        UIEventListener.Get(EveryDayBtn).onClick = OnSelectEveryDay;
        UIEventListener.Get(GoDuiHuanBtn).onClick = OnSelectDuiHuan;
        UIEventListener.Get(DesBtn).onClick = ShowPanelDes;
        UIEventListener.Get(Btn_DayBuy).onClick = OnDuiHuanChongZhi;
        UIEventListener.Get(Btn_BuQian).onClick = OnBuQianChongZhi;
        UIEventListener.Get(Btn_DuiHuan1.gameObject).onClick = OnDuiHuanItemLeft;
        UIEventListener.Get(Btn_DuiHuan2.gameObject).onClick = OnDuiHuanItemRight;
        UIEventListener.Get(Un_DuiHuanBtn1).onClick = OnPressUnDuiHuan;
        UIEventListener.Get(Un_DuiHuanBtn2).onClick = OnPressUnDuiHuan;
        UIEventListener.Get(EndBtnDuiHuan).onClick = OnEndBtnDuiHuan;

        UIEventListener.Get(View_Desc).onClick = OnCloseDescView;
        UIEventListener.Get(View_Desc_Close).onClick = OnCloseDescView;
    }

    public void OnActivityClose()
    {
        // Zeroing the voucher count makes isNot0 false, so all exchange buttons are hidden and
        // their disabled counterparts are shown.
        nowDuiHuanQuanNum = 0;
        Num_FanHuanQuan.text = nowDuiHuanQuanNum + "元";
        bool isNot0 = nowDuiHuanQuanNum > 0 ? true : false;
        EndBtnDuiHuan.SetActive(isNot0);
        UnPressEndBtn.SetActive(!isNot0);
        Btn_DuiHuan1.gameObject.SetActive(isNot0);
        Btn_DuiHuan2.gameObject.SetActive(isNot0);
        Un_DuiHuanBtn1.SetActive(!isNot0);
        Un_DuiHuanBtn2.SetActive(!isNot0);
    }
    public void InitPanel(Msg.SevenDayChargeGetInfoRep data)
    {
        // A null reply closes the panel instead of filling it.
        if (data == null)
        {
            OnClose(this.gameObject);
            return;
        }
        int dayAllCoin = data.RewardHuaFei;
        int allTime = data.NeedChargeDay;
        int dayCoin = data.DayChargeRMB;
        int dayUseCoin = data.TotalJiangQuan;
        activityEndTime = data.RemainDuiHuanSec;
        int cantDay = data.ChargedToday;
        int isCanBuQian = data.IsBuQian;
        todayBuyItemId = data.LiBaoGoodsID;
        string todayReward = data.LiBaoReward;
        string refund = data.DuiHuanQuanReward;
        int nowDay = data.AlreadyBuyNum;
        haveQianDao = nowDay;
        string duihuanWupin = data.DuiHuanGoodsID;
        int dHB = data.ExchangeGoldRate;
        endTimeDuihuanId = data.ExchangeGoldGoodsID;
        nowDuiHuanQuanNum = data.UserDuiHuanQuan;

        // The countdown in Update runs only once at least one day has been bought.
        isOpenStart = nowDay > 0;
        Debug.Log("nowDuiHuanQuanNum ->" + nowDuiHuanQuanNum + ",todayState --> " + cantDay + " , buqianState --->" + isCanBuQian + " ,useDay -->  " + nowDay + " , endtime --> " + activityEndTime);

        Title_GoldNum.text = "" + dayAllCoin;
        Title_AllDayNum.spriteName = "" + allTime;
        List<string> list = new List<string>();
        // Single-digit amounts use one sprite at x -74. Larger amounts use two digit sprites, with
        // the first moved to x -88.
        if (dayCoin < 10) {
            Title_DayCoins[0].spriteName = "" + dayCoin;
            Title_DayCoins[0].transform.localPosition = new Vector3(-74, 251, 0);
            Title_DayCoins[1].gameObject.SetActive(false);
        } else {
            list = GetSpriteNumList(dayCoin, 2);
            Title_DayCoins[0].transform.localPosition = new Vector3(-88, 251, 0);
            Title_DayCoins[0].spriteName = list[0];
            Title_DayCoins[1].spriteName = list[1];
            Title_DayCoins[1].gameObject.SetActive(true);
        }

        // Digit sprites here are named digit, dash, digit. Example: 50 gives "5-5" and "0-0", and
        // 8 is padded to "0-0" and "8-8". From 100 up a third sprite is shown and the first two
        // move left.
        if (dayAllCoin < 100) {
            list = GetSpriteNumList(dayAllCoin, 2);
            Title_DayAllCoins[0].transform.localPosition = new Vector3(120, 251, 0);
            Title_DayAllCoins[1].transform.localPosition = new Vector3(155, 251, 0);
            Title_DayAllCoins[0].spriteName = list[0] + "-"+list[0];
            Title_DayAllCoins[1].spriteName = list[1] + "-" + list[1];
            Title_DayAllCoins[2].gameObject.SetActive(false);
        } else {
            list = GetSpriteNumList(dayAllCoin, 3);
            Title_DayAllCoins[0].transform.localPosition = new Vector3(105, 251, 0);
            Title_DayAllCoins[1].transform.localPosition = new Vector3(135, 251, 0);
            Title_DayAllCoins[0].spriteName = list[0] + "-" + list[0];
            Title_DayAllCoins[1].spriteName = list[1] + "-" + list[1];
            Title_DayAllCoins[2].gameObject.SetActive(true);
            Title_DayAllCoins[2].spriteName = list[2] + "-" + list[2];
        }
        Num_FanHuanQuan.text = nowDuiHuanQuanNum + "元";
        Num_UseGoldNum.text = dayUseCoin + "元";
        Num_EndTime.text = GetTimeForDayTime(activityEndTime);
        // A reply with no seconds left starts the panel in the ended state.
        isHaveEnd = activityEndTime <= 0 ? true :false;

        // Index allTime-1 gets the exchangeable label, highlighted only when every day is bought,
        // and the other indexes show the days still left after them. Example: with allTime 7 and
        // nowDay 3, index 0 shows 6 and index 1 shows 5, both highlighted since i+1 < 3. Index 2
        // shows 4 unhighlighted, and index 6 shows the exchangeable label.
        for (int i = 0; i < Title_Days.Length; i++) {
            if (allTime - i == 1) {
                Title_Days[i].text = "可兑换";
                Title_Days[i].color = allTime == nowDay ? ColorUtil.GetColorByString("41FF8DFF") : ColorUtil.GetColorByString("875FCAFF");
            } else {
                Title_Days[i].text = "还差" + (allTime - i-1) + "天";
                Title_Days[i].color = i+1 < nowDay ? ColorUtil.GetColorByString("41FF8DFF") : ColorUtil.GetColorByString("875FCAFF");
            }
        }
        // The two exchange buttons work only when all days are bought and at least one voucher is
        // held.
        bool isCanSelect = allTime == nowDay && nowDuiHuanQuanNum > 0 ? true :false;
        Btn_DuiHuan1.gameObject.SetActive(isCanSelect);
        Btn_DuiHuan2.gameObject.SetActive(isCanSelect);
        Un_DuiHuanBtn1.SetActive(!isCanSelect);
        Un_DuiHuanBtn2.SetActive(!isCanSelect);

        duihuan_dayNum = allTime - nowDay;
        // The spend-all button depends only on holding vouchers, not on the day count.
        EndBtnDuiHuan.SetActive(nowDuiHuanQuanNum > 0);
        UnPressEndBtn.SetActive(nowDuiHuanQuanNum < 1);

        // IsBuQian 1 swaps the daily buy button for the make-up button. In either mode that button
        // shows only if nothing was charged today and time remains, and the matching expired
        // button shows once the activity has ended.
        if (isCanBuQian == 1) {
            Btn_BuQian.SetActive(cantDay == 0 && !isHaveEnd);
            OutTime_BtnBuQian.SetActive(isHaveEnd);
            OutTime_BtnBuy.SetActive(false);
            Btn_DayBuy.SetActive(false);
        } else {
            Btn_BuQian.SetActive(false);
            OutTime_BtnBuQian.SetActive(false);
            Btn_DayBuy.SetActive(cantDay == 0 && !isHaveEnd);
            OutTime_BtnBuy.SetActive(isHaveEnd);
        }
        // Shown after today's charge while time remains.
        Have_buyBtn.SetActive(cantDay != 0 && !isHaveEnd);

        // Indexes below nowDay are finished days, so their number is cleared and the mark is
        // shown. Index nowDay is today and keeps its number with a different outline, while later
        // indexes get the other background. Example: nowDay 2 marks indexes 0 and 1 and shows "3"
        // at index 2.
        for (int i = 0; i < DownDayBgs.Length; i++) {
            DownDayLabel[i].text = (i + 1).ToString();
            if (i < nowDay) {
                DownDayBgs[i].spriteName = "img_tianshuyuandi2";
                DownDayLabel[i].text = string.Empty;
                DownDaymark[i].gameObject.SetActive(true);
            } else if (i == nowDay) {
                DownDayBgs[i].spriteName = "img_tianshuyuandi2";
                DownDayLabel[i].effectColor = ColorUtil.GetColorByString("D26D00FF");
                DownDaymark[i].gameObject.SetActive(false);
            } else {
                DownDayBgs[i].spriteName = "img_tianshuyuandi1";
                DownDayLabel[i].effectColor = ColorUtil.GetColorByString("9B2BDFFF");
                DownDaymark[i].gameObject.SetActive(false);
            }
        }

        Debug.Log("todayBuyItemId --> " + todayBuyItemId + " , libaoReward --> " + todayReward);
        Common.Cfg_Mall cfg_mall = Singleton<Common.CfgModel>.Instance.GetCfgMall(todayBuyItemId);
        // Integer division of the mall cost by 100 drops the remainder, so 600 and 650 both show
        // 6.
        label_buyBtn.text = (cfg_mall.CostItemNum / 100).ToString() + "元可购买";
        // The reward string must split into at least two items, one for each item view.
        List<GameItemCfgUtl> itemList = GameItemCfgUtl.GameItemCfgUtlList(todayReward, '|');
        ChongZhiItemOne.InitPanel(itemList[0]);
        ChongZhiItemTwo.InitPanel(itemList[1]);
        GameItemCfgUtl itemOne = new GameItemCfgUtl(refund);
        HuanFanItem.InitPanel(itemOne);
        Common.Cfg_Item cfgItem = Singleton<Common.CfgModel>.Instance.GetCfgItem(itemOne.ItemId);
        HuanFanItem.ItemName.text = itemOne.ItemCount + cfgItem.ItemUnit + cfgItem.ItemName;

        // The exchange goods string must hold two numeric ids separated by '|', since int.Parse
        // throws on anything else.
        string[] duihuanIdList = duihuanWupin.Split('|');
        duiHuanItemId1 = int.Parse(duihuanIdList[0]);
        duiHuanItemId2 = int.Parse(duihuanIdList[1]);
        Common.Cfg_Mall leftDuiHuanMall = Singleton<Common.CfgModel>.Instance.GetCfgMall(int.Parse(duihuanIdList[0]));
        Common.Cfg_Item leftcfgItem = Singleton<Common.CfgModel>.Instance.GetCfgItem(leftDuiHuanMall.CostItemId);
        Num_LeftUseDuiHuan.text = leftDuiHuanMall.CostItemNum + leftcfgItem.ItemUnit + leftcfgItem.ItemName;
        Num_LeftDuiHuan.text = leftDuiHuanMall.GoodsTitle;
        Icon_LeftDuiHuan.spriteName = "e_" + leftDuiHuanMall.PicId;
        // Each item counts as affordable when its cost in vouchers is at most the held count, and
        // the click handlers read these flags.
        isCanDuiHuan1 = leftDuiHuanMall.CostItemNum <= nowDuiHuanQuanNum ? true : false;
        Common.Cfg_Mall rightDuiHuanMall = Singleton<Common.CfgModel>.Instance.GetCfgMall(int.Parse(duihuanIdList[1]));
        Common.Cfg_Item rightcfgItem = Singleton<Common.CfgModel>.Instance.GetCfgItem(rightDuiHuanMall.CostItemId);
        Num_RightUseDuiHuan.text = rightDuiHuanMall.CostItemNum + rightcfgItem.ItemUnit + rightcfgItem.ItemName;
        Num_RightDuiHuan.text = rightDuiHuanMall.GoodsTitle;
        Icon_RightDuiHuan.spriteName = "e_" + rightDuiHuanMall.PicId;
        isCanDuiHuan2 = rightDuiHuanMall.CostItemNum <= nowDuiHuanQuanNum ? true : false;

        Num_endDuiHuan.text = "兑换比 [FFF600FF]1:" + dHB + "[-]";
        // The panel always opens on the daily tab.
        UpSelectView(1);
    }
    /// <summary>
    /// Splits num into exactly count digit strings, left-padding with "0" when the number is short.
    /// Example: (7, 2) gives "0","7". When the number is longer, blank is negative and only the
    /// last count digits are kept, so (123, 2) gives "2","3".
    /// </summary>
    public static List<string> GetSpriteNumList(int num,int count)
    {
        List<string> list = new List<string>();
        char[] nums = num.ToString().ToCharArray();
        int blank = count - nums.Length;
        for (int i = 0; i < count; i++)
        {
            if (i < blank)
            {
                list.Add("0");
                continue;
            }
            list.Add(nums[i- blank].ToString());
        }
        return list;
    }
    /// <summary>
    /// Splits seconds into whole days, hours and minutes and drops leftover seconds, and zero or
    /// less gives all zeros. Example: 90061 gives 1 day, the remainder 3661 gives 1 hour, and 90061
    /// % 3600 = 61 gives 1 minute.
    /// </summary>
    public static string GetTimeForDayTime(long sec)
    {
        if (sec <= 0)
        {
            return "0天0时0分";
        }
        long day = sec / (60 * 60 * 24);
        long hour = (sec % (60 * 60 * 24)) / (60 * 60);
        long min = (sec % (60 * 60)) / 60;
        return day + "天" + hour + "时" + min + "分";
    }

    public void OnClose(GameObject obj)
    {
        Common.Model.SoundCommon.PlayClose();
        UIManager.GetInstance.CloseWin(this, false);
        TelephoneBillActivityCtrl.Instance.ClosePanel();
        Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.gameHall_ContinuitySeven);
        // The tracking value joins the bought-day count with the user's VIP value.
        string str = haveQianDao + "," + UserInfo.UserInfoModel.Instance.UserInfo.Vip;
        TelephoneBillActivityCtrl.Instance.BuryIngPointEvent(BuryingPointType.RechargeSeven_ShowActivity, str);
    }
    void OnDestroy()
    {
        Lib.SceneManager.UIUnusedAssets();
    }
    void OnSelectEveryDay(GameObject obj)
    {
        UpSelectView(1);
    }

    void OnSelectDuiHuan(GameObject obj)
    {
        UpSelectView(2);
    }

    /// <summary>
    /// 1 selects the daily tab and 2 the exchange tab, and the unselected-state button is shown for
    /// the tab not in view. Opening the exchange tab applies the end state again.
    /// </summary>
    public void UpSelectView(int view)
    {
        View_Desc.SetActive(false);
        EveryDayBtn.SetActive(view != 1);
        Select_EveryDayBtn.SetActive(view == 1);
        GoDuiHuanBtn.SetActive(view != 2);
        Select_DuiHuanBtn.SetActive(view == 2);
        View_EveryDay.SetActive(view == 1);
        View_DuiHuan.SetActive(view == 2);
        if (view == 2)
        {
            UpViewDuiHuanEnd();
        }
    }

    /// <summary>
    /// Once the activity has ended, the two exchange items and the day row give way to the end
    /// view.
    /// </summary>
    void UpViewDuiHuanEnd()
    {
        View_DuiHuan_left.SetActive(!isHaveEnd);
        View_DuiHuan_right.SetActive(!isHaveEnd);
        View_DuiHuan_daycontainer.SetActive(!isHaveEnd);
        View_DuiHuan_endview.SetActive(isHaveEnd);
    }

    void ShowPanelDes(GameObject obj)
    {
        View_Desc.SetActive(true);
    }

    void OnCloseDescView(GameObject obj)
    {
        View_Desc.SetActive(false);
    }

    /// <summary>
    /// Buys one of today's pack. This differs from the make-up handler only in the tracking event.
    /// </summary>
    void OnDuiHuanChongZhi(GameObject obj)
    {
        string str = haveQianDao + "," + todayBuyItemId;
        TelephoneBillActivityCtrl.Instance.BuryIngPointEvent(BuryingPointType.RechargeSeven_ClickDay, str);
        Common.Cfg_Mall cfg_mall = Singleton<Common.CfgModel>.Instance.GetCfgMall(todayBuyItemId);
        ShoppingMall.ShoppingMallController.Instance.SendGoodsReq(cfg_mall, 1);
    }

    /// <summary>
    /// Also buys one of today's pack, and is logged under the make-up event.
    /// </summary>
    void OnBuQianChongZhi(GameObject obj)
    {
        string str = haveQianDao + "," + todayBuyItemId;
        TelephoneBillActivityCtrl.Instance.BuryIngPointEvent(BuryingPointType.RechargeSeven_BuQianClick, str);
        Common.Cfg_Mall cfg_mall = Singleton<Common.CfgModel>.Instance.GetCfgMall(todayBuyItemId);
        ShoppingMall.ShoppingMallController.Instance.SendGoodsReq(cfg_mall, 1);
    }

    void OnPressUnDuiHuan(GameObject obj)
    {
        Common.View.MessageToast.Show("您还差[F5FF59FF]" + duihuan_dayNum + "天[-]可以兑换", Common.View.MessageToast.speed.normal, "FFFFFF");
    }

    /// <summary>
    /// Affordable items of the mall exchange type are bought at once, and other types open the
    /// exchange info panel. Otherwise the not-enough-money error is shown.
    /// </summary>
    void OnDuiHuanItemLeft(GameObject obj)
    {
        if (isCanDuiHuan1)
        {
            TelephoneBillActivityCtrl.Instance.BuryIngPointEvent(BuryingPointType.RechargeSeven_DuiHuan_HF_Click, duiHuanItemId1.ToString());
            Common.Cfg_Mall cfg_mall = Singleton<Common.CfgModel>.Instance.GetCfgMall(duiHuanItemId1);
            if (cfg_mall.MallType == (int)Common.Cfg_Mall_Type.Mall_Duihuan_Type)
            {
                ShoppingMall.ShoppingMallController.Instance.SendGoodsReq(cfg_mall, 1);
            }
            else
            {
                ExchangeGift.ExchangeGiftController.Instance.ShowExchangeInfoPanel(cfg_mall);
            }
        }
        else
        {
            Common.View.MessageToast.Show(Singleton<Common.CfgModel>.Instance.GetErrMsg((int)ErrorCode.EE_MALL_BUY_NOT_ENOUGH_MONEY), Common.View.MessageToast.speed.normal, "FFFFFF");
        }
    }

    /// <summary>
    /// Works like the left side but uses the second id and the second flag.
    /// </summary>
    void OnDuiHuanItemRight(GameObject obj)
    {
        if (isCanDuiHuan2)
        {
            TelephoneBillActivityCtrl.Instance.BuryIngPointEvent(BuryingPointType.RechargeSeven_DuiHuan_JB_Click, duiHuanItemId2.ToString());
            Common.Cfg_Mall cfg_mall = Singleton<Common.CfgModel>.Instance.GetCfgMall(duiHuanItemId2);
            if (cfg_mall.MallType == (int)Common.Cfg_Mall_Type.Mall_Duihuan_Type)
            {
                ShoppingMall.ShoppingMallController.Instance.SendGoodsReq(cfg_mall, 1);
            }
            else
            {
                ExchangeGift.ExchangeGiftController.Instance.ShowExchangeInfoPanel(cfg_mall);
            }
        }
        else
        {
            Common.View.MessageToast.Show(Singleton<Common.CfgModel>.Instance.GetErrMsg((int)ErrorCode.EE_MALL_BUY_NOT_ENOUGH_MONEY), Common.View.MessageToast.speed.normal, "FFFFFF");
        }
    }

    /// <summary>
    /// No affordability flag is checked here. The quantity is the whole held voucher count, and the
    /// panel shows this button only when that count is above zero.
    /// </summary>
    public void OnEndBtnDuiHuan(GameObject obj)
    {
        TelephoneBillActivityCtrl.Instance.BuryIngPointEvent(BuryingPointType.RechargeSeven_DuiHuan_JB_Click, endTimeDuihuanId.ToString());
        Common.Cfg_Mall cfg_mall = Singleton<Common.CfgModel>.Instance.GetCfgMall(endTimeDuihuanId);
        if (cfg_mall.MallType == (int)Common.Cfg_Mall_Type.Mall_Duihuan_Type)
        {
            ShoppingMall.ShoppingMallController.Instance.SendGoodsReq(cfg_mall, nowDuiHuanQuanNum);
        }
        else
        {
            ExchangeGift.ExchangeGiftController.Instance.ShowExchangeInfoPanel(cfg_mall);
        }
    }
}
