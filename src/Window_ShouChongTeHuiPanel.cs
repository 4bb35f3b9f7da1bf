/*
 * Shows a first-recharge reward popup over the hall UI, driven by the shared FirstCharge7DayData:
 * its remaining seconds pick the button caption and the countdown, and its reward string fills a
 * fixed grid of item cells. Show creates the popup once, keeps it in the static instance and calls
 * SetInfo. Update then counts the seconds down and, on reaching zero, writes zero back to the
 * shared data and refreshes. The button either claims the reward, slides the popup away, or opens
 * the mall, and each of these ends in OnClose, which clears instance.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using DevelopEngine;
using UnityEngine;
using System.Collections.Generic;
using Global = Demo.Lib.Global;
using LitJson;

public class Window_ShouChongTeHuiPanel : MonoBehaviour
{
    /// <summary>
    /// Root object of the open popup, or null when none is shown; OnClose resets it so the next
    /// Show builds a new one.
    /// </summary>
    public static GameObject instance = null;
    UILabel timer1;           
    /// <summary>
    /// Whole seconds shown; SetInfo leaves it unchanged when the shared time is negative, so a new
    /// popup keeps 0 in that case.
    /// </summary>
    long Second;
    List<UISprite> cells = new List<UISprite>();
    List<UILabel> cellNameLabel = new List<UILabel>();
    List<UISprite> cellColorSprite = new List<UISprite>();
    private List<string> cellSpriteName = new List<string>();
    private List<string> cellName = new List<string>();
    private List<string> cellNum = new List<string>();
    private List<string> cellSpriteColor = new List<string>();
    UISprite mButton_PayOrGet;
    UILabel mLable_Bottom;
    GameObject infoBody;
    
    /// <summary>
    /// Fractional countdown seeded from Second in SetInfo; Update lowers it by frame time and
    /// derives Second from its integer part.
    /// </summary>
    private float framet = 0f;

    void Awake()
    {
        mButton_PayOrGet=Global.FindChild<UISprite>(transform, "Button_PayOrGet");
        timer1 = Global.FindChild<UILabel>(transform, "Label_Time");
        mLable_Bottom = Global.FindChild<UILabel>(transform, "Label_Bottom");
        GameObject grid = Global.FindChild(this.transform, "Grid");
        // Each Grid child becomes one cell, and the three lists share its index, so every child
        // needs Label_Name and color children.
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            UISprite cc = grid.transform.GetChild(i).GetComponent<UISprite>();
            cellNameLabel.Add( Global.FindChild<UILabel>(cc.transform, "Label_Name"));
            cellColorSprite.Add(Global.FindChild<UISprite>(cc.transform, "color"));
            cells.Add(cc);
        }
        UIEventListener.Get(Global.FindChild(this.transform, "BtnClose")).onClick = this.OnClose;
        UIEventListener.Get(mButton_PayOrGet.gameObject).onClick = this.OnPayOrGet;
        infoBody = Global.FindChild(this.transform, "body");
    }

    public static Window_ShouChongTeHuiPanel GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_ShouChongTeHuiPanel>();
    }

    public static void Show()
    {
        if (instance == null)
        {
            HallController.HideMainPanel(true);
            // Parented under the resolution root with identity local transform so the prefab keeps
            // its authored layout; its depth comes from PanelDepth and sortingOrder is fixed at
            // 400.
            instance = UnityEngine.Object.Instantiate(Resources.Load("ShouChongTeHuiPanel")) as GameObject;
            instance.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        // For a popup that is already open, this only refreshes its content and restarts the
        // countdown from the shared time.
        GetOne().SetInfo();
    }


    private void SetInfo()
    {
        if (MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime >= 0)
        {
            Second = MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime;
        }
        framet = (float)Second;
       
        // Caption rules: above zero gives one text, zero or below gives the claim text, and a
        // shared value of exactly -1 overrides both with the recharge text, matching the else
        // branch in OnPayOrGet.
        if (Second > 0)
        {
            mButton_PayOrGet.transform.Find("Label").GetComponent<UILabel>().text = "我知道了";
            
        }

        if (Second <= 0)
        {
            mButton_PayOrGet.transform.Find("Label").GetComponent<UILabel>().text = "立即领取";
            
        }
        if (MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime == -1)
        {
            mButton_PayOrGet.transform.Find("Label").GetComponent<UILabel>().text = "立即充值";
        }

         // GetRewardInfo appends to the cached lists on every call, and this loop reads only the
         // first entries, at most one per cell.
         GetRewardInfo();
         for (int i = 0; i < cells.Count && i < cellSpriteName.Count; i++)
         {

             cells[i].spriteName = cellSpriteName[i];
             // The count is placed directly before the name, e.g. count 5 gives "5" followed by
             // the item name.
             cellNameLabel[i].text =cellNum[i] + "" + cellName[i];
             cellColorSprite[i].spriteName = cellSpriteColor[i];
         }
    }
    
    void GetRewardInfo()
    {
        // Only the first cells.Count reward items are kept; further items in the reward string are
        // skipped.
        List<CommonItemNum> list = ArrayUtil.GetItemList(MonoSingleton<FirstCharge7DayData>.Instance.reward);
        for (int i = 0; i < list.Count; i++)
            {if (cells.Count>i)
            {
                ItemInfo item = Items.getItemById(list[i].itemId);
                cellSpriteName.Add(item.ImgID+"");
                cellName.Add(item.Name);
                cellNum.Add(list[i].itemNum + "");
                // The frame sprite is picked by item frame level, e.g. level 3 gives
                // "wupindikuang-3".
                cellSpriteColor.Add("wupindikuang-" + item.FrameLevel);
                }
            }
    }

    //显示时间，
    private void setTimer()
    {

        string time= TimeUtil.seconds2FormatStr2(Second);
        timer1.gameObject.SetActive(true);
        timer1.text = time;
        // Zero swaps the countdown for the bottom label and the claim caption; any other value
        // keeps the countdown visible and the bottom label hidden.
        if (Second == 0)
        {
            timer1.gameObject.SetActive(false);

            mLable_Bottom.gameObject.SetActive(true);
            mButton_PayOrGet.transform.Find("Label").GetComponent<UILabel>().text = "立即领取";
        }
        else
        {
            timer1.gameObject.SetActive(true);

            mLable_Bottom.gameObject.SetActive(false);
            mButton_PayOrGet.transform.Find("Label").GetComponent<UILabel>().text = "我知道了";
        }

    }

    private void OnClose(GameObject but)
    {
        instance = null;
        Destroy(this.gameObject);
        HallController.HideMainPanel(false);
        // After closing, mall page 12 opens when PoChanTimes is 1 and the current scene is not
        // "main".
        if (UserInfo.Role.PoChanTimes == 1 && !Demo.Lib.SceneManager.GetCurrentScene().Equals("main"))
        {
            Window_Mall.AutoShow(12,false);
        }
    }
    private void Update()
    {
        if (framet > 0)
        {
            framet -= Time.deltaTime;
            // Second changes only once the integer part of framet has dropped at least one below
            // it, so labels update about once per second rather than every frame. Trace: Second 3,
            // framet 2.98 truncates to 2, so Second becomes 2.
            if ((Second - (int)framet) >= 1)
            {
                // Completion fires as soon as framet falls below 1 while Second is positive: e.g.
                // Second 1, framet 0.6 truncates to 0, so the shared time is set to 0 and SetInfo
                // switches the popup to the claim state.
                if ((int)framet == 0 && Second>0)
                {
                    framet = 0;
                    Second = 0;
                    MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime = 0;
                    setTimer();
                    SetInfo();
                }
                else
                {
                    Second = (int)framet;
                    setTimer();
                }
            }
        }
    }
    private void OnPayOrGet(GameObject but)
    {
        //充值或关闭
        if (MonoSingleton<FirstCharge7DayData>.Instance.remainSecTime >= 0)
        {
            //领取
            if (Second == 0)
            {
                // The claim path requests fresh user info and bag items and closes the popup
                // before sending the reward request.
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
                OnClose(null);
                PackSender.Send_CMD_FIRSTCHARGE_7DAYS_GETREWARD_REQ();
            }
            else
            {
                    // With seconds left the popup tweens out and then closes; the hall panel is
                    // restored here, before the tween finishes.
                    hideInfoSlow();
                    HallController.HideMainPanel(false);
            }
        }
        else
        {
            // A negative shared time opens mall page 10 and closes the popup.
            Window_Mall.show(10);
            OnClose(null);
        }
    }
    public void hideInfoSlow()
    {
        infoBody.GetComponent<TweenScale>().PlayForward();
        infoBody.GetComponent<TweenPosition>().PlayForward();
        // doHideInfo is added to the position tween's finish list on each call, so it runs when
        // that tween completes and closes through OnClose.
        EventDelegate.Add(infoBody.GetComponent<TweenPosition>().onFinished, doHideInfo);
    }
    void doHideInfo()
    {
        this.gameObject.SetActive(false);
        OnClose(null);
    }

}
