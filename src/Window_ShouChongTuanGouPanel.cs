/*
 * Runs the group-buy reward window. Three tabs pick a head-count tier, and each row of a grid
 * shows one reward with a claim button. Show creates a single instance under the UI root and hides
 * the main hall panel; Awake caches each row's children into parallel lists indexed by row, and
 * SetInfo rebuilds every row from GroupPayData for whichever tab flag is set. Update calls
 * setTimer about once a second to count down to the end tick and close the window when that tick
 * passes. Claiming marks the config entry as taken locally, sends the reward request, then asks
 * for fresh user and bag data.
 */
using System;
using System.Collections.Generic;
using DevelopEngine;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.View;
using UnityEngine;


/**************************************
  * 文件名    : Window_ShouChongTuanGouPanel.cs
  * 编写时间  : 2016-7-4
  ***************************************/
public class Window_ShouChongTuanGouPanel : MonoBehaviour
{
    GameObject but_30;
    GameObject but_100;
    GameObject but_300;

    /// <summary>
    /// Tab selection: each OnButton handler sets exactly one of these flags true, and SetInfo reads
    /// them to choose button_1Config, button_2Config or button_3Config and gBPerson[0], [1] or [2].
    /// </summary>
    bool button_30 = true;
    bool button_100 = false;
    bool button_300 = false;

    /// <summary>
    /// These lists are filled row by row in Awake, so index i in each of them refers to the same
    /// grid row and the same config index.
    /// </summary>
    List<GameObject> award = new List<GameObject>();//奖励物
    List<GameObject> but_Get = new List<GameObject>();//领取按钮
    List<GameObject> label_Hint = new List<GameObject>();//提示文字框

    List<UILabel> label_RenShu = new List<UILabel>();//人数文字
    List<UILabel> lable = new List<UILabel>();//团购人数
    List<UILabel> label_PayHint = new List<UILabel>();//花钱文字框

    UILabel label_MoneyNum;

    /// <summary>
    /// Maps a row index to that row's reward slot objects, in child order.
    /// </summary>
    Dictionary<int, List<GameObject>> spriteDic = new Dictionary<int, List<GameObject>>();
    UILabel timer1;
    /// <summary>
    /// Seconds gathered since the countdown label was last refreshed.
    /// </summary>
    double framet = 0;
    UILabel tips;

    /// <summary>
    /// Red dots for the 30, 100 and 300 tabs, at indexes 0, 1 and 2, matching isShowRedDotByIndex.
    /// </summary>
    List<GameObject> redDotList = new List<GameObject>();
    //----------------------------------
    void Awake()
    {
        but_30 = Global.FindChild(transform, "Button_30");
        but_100 = Global.FindChild(transform, "Button_100");
        but_300 = Global.FindChild(transform, "Button_300");

        UIEventListener.Get(but_30).onClick = OnButton_30;
        UIEventListener.Get(but_100).onClick = OnButton_100;
        UIEventListener.Get(but_300).onClick = OnButton_300;

        GameObject grid = Global.FindChild(transform, "Grid");
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            // Rows are the direct children of Grid, in hierarchy order.
            award.Add(Global.FindChild(grid.transform.GetChild(i), "Award"));
            but_Get.Add(Global.FindChild(grid.transform.GetChild(i), "Button_Get"));
            label_Hint.Add(Global.FindChild(grid.transform.GetChild(i), "Label_Hint"));
            lable.Add(Global.FindChild<UILabel>(grid.transform.GetChild(i), "Label_RenShu"));
            label_RenShu.Add(Global.FindChild<UILabel>(grid.transform.GetChild(i), "Label_RenShu"));

            // A row with no Label_PayHint adds nothing here, so this list can be shorter than the
            // others and its indexes then stop lining up with the rows.
            UILabel dao = Global.FindChild<UILabel>(grid.transform.GetChild(i), "Label_PayHint");
            if (dao)
            {
                label_PayHint.Add(dao);
            }

            UIEventListener.Get(but_Get[i]).onClick = OnBut_Get;
        }
        for (int i = 0; i < award.Count; i++)
        {
            List<GameObject> list = new List<GameObject>();
            for (int k = 0; k < award[i].transform.childCount; k++)
            {
                list.Add(award[i].transform.GetChild(k).gameObject);
            }
            // Keys are 0..award.Count-1, so spriteDic.Count equals the number of rows.
            spriteDic.Add(i, list);
        }
        UIEventListener.Get(Global.FindChild(transform, "ButtonClose")).onClick = OnClose;
        label_MoneyNum = Global.FindChild<UILabel>(transform, "Label_MoneyNum");
        UIEventListener.Get(Global.FindChild(transform, "Button_Pay")).onClick = OnButton_Pay;

        timer1 = Global.FindChild<UILabel>(transform, "Label_Day");

        //加载消息提示
        redDotList.Add(Global.FindChild(but_30.transform, "Sprite"));
        redDotList.Add(Global.FindChild(but_100.transform, "Sprite"));
        redDotList.Add(Global.FindChild(but_300.transform, "Sprite"));

        tips = Global.FindChild<UILabel>(transform, "tips");
    }

    /// <summary>
    /// Throttles the countdown: with frames of about 0.0167 s, framet passes 1.0 after about 60
    /// frames, then setTimer runs and framet restarts from that frame's delta.
    /// </summary>
    void Update()
    {
        if (framet < 1.0)
        {
            framet += Time.deltaTime;
        }
        else
        {
            setTimer();
            framet = Time.deltaTime;
        }
    }
    //----------------------------------
    static GameObject instance = null;

    /// <summary>
    /// Returns null while no window exists, otherwise the component on the live instance.
    /// </summary>
    public static Window_ShouChongTuanGouPanel GetOne()
    {
        if (null == instance)
        {
            return null;
        }
        return instance.GetComponent<Window_ShouChongTuanGouPanel>();
    }


    /// <summary>
    /// Creates the window only when none exists; calling again refreshes an open window.
    /// </summary>
    public static void Show()
    {
        if (null == instance)
        {
            // Hides the main hall panel while this window is open; OnClose shows it again.
            HallController.HideMainPanel(true);
            instance = Instantiate(Resources.Load("ShouChongTuanGouPanel")) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;

            // The root panel and the scroll view each take a fresh depth from PanelDepth and share
            // sorting order 400, so they stack above earlier panels.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel> ().sortingOrder = 400;

			Global.FindChild<UIPanel>(instance.transform, "Scroll View").depth = PanelDepth.getDepth();
			Global.FindChild<UIPanel>(instance.transform, "Scroll View").sortingOrder = 400;
        }
        GetOne().SetInfo();
        if (null != instance)
        {
            // Clears the first tab's red dot after SetInfo has set the dots from data.
            GetOne().redDotList[0].SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the whole view from GroupPayData. Every row is first reset to the locked state; the
    /// block for the selected tab then marks claimed rows, writes texts and rewards, and unlocks
    /// rows whose conditions are met. The order matters, because the reset would otherwise undo the
    /// later marks.
    /// </summary>
    void SetInfo()
    {
        setTimer();
        for (int i = 0; i < but_Get.Count; i++)
        {
            // Reset: the claim button is re-enabled with its default caption but hidden, the hint
            // is shown, and each slot gets the plain background again.
            but_Get[i].GetComponent<UISprite_shader>().SetEnabled(true);
            Global.FindChild<UILabel>(but_Get[i].transform, "Label").text = "领   取";
            but_Get[i].SetActive(false);
            label_Hint[i].SetActive(true);
            for (int k = 0; k < spriteDic.Count; k++)
            {
                spriteDic[i][k].GetComponent<UISprite>().spriteName = "renwushuzidilan";
                // Slots sit at x = 0, 200 and 400; SetAwardInfo moves them when a reward has fewer
                // items.
                spriteDic[i][k].transform.localPosition = new Vector3((float)(k * 200), 0, 0);
                spriteDic[i][k].SetActive(true);
            }
        }
        // Each tab caption shows its tier's head count.
        but_300.GetComponentInChildren<UILabel>().text = "团购" + GroupPayData.Instance.gBPerson[2] + "人";
        but_100.GetComponentInChildren<UILabel>().text = "团购" + GroupPayData.Instance.gBPerson[1] + "人";
        but_30.GetComponentInChildren<UILabel>().text = "团购" + GroupPayData.Instance.gBPerson[0] + "人";

        if (button_30)
        {
            for (int j = 0; j < GroupPayData.Instance.button_1Config.Count; j++)
            {
                // An entry already claimed keeps a greyed button labelled 已领取, which shows only
                // once the row is unlocked below.
                if (GroupPayData.Instance.button_1Config[j].isGet)
                {
                    but_Get[j].GetComponent<UISprite_shader>().SetEnabled(false);
                    but_Get[j].transform.GetChild(0).GetComponent<UILabel>().text = "已领取";
                }
            }
            for (int i = 0; i < label_RenShu.Count; i++)
            {
                label_RenShu[i].text = "今日充值人数达到" + GroupPayData.Instance.personCount + "/" + GroupPayData.Instance.gBPerson[0] + "人";
            }
            for (int j = 0; j < label_PayHint.Count; j++)
            {
                // A row needing no payment shows no pay hint.
                if (GroupPayData.Instance.button_1Config[j].needYuanBao == 0)
                {
                    label_PayHint[j].gameObject.SetActive(false);
                }
                else
                {
                    label_PayHint[j].text = "充值" + GroupPayData.Instance.button_1Config[j].needYuanBao + "元可领取";
                }
            }
            for (int i = 0; i < spriteDic.Count; i++)
            {
                SetAwardInfo(GroupPayData.Instance.button_1Config[i], spriteDic[i]);
            }
            // Row 0 unlocks once today's payer count reaches the tier's target. Rows 1 and 2 also
            // need the player's own payCount to reach their needYuanBao. For example, with target
            // 30, personCount 35, payCount 50 and needs 0, 30 and 100, rows 0 and 1 unlock and row
            // 2 keeps its hint.
            if (GroupPayData.Instance.personCount >= GroupPayData.Instance.gBPerson[0])
            {
                // Unlocked rows switch the first three slots to the highlighted frame sprite.
                for (int i = 0; i < 3; i++)
                {
                    spriteDic[0][i].GetComponent<UISprite>().spriteName = "wupindikuang";
                }
                but_Get[0].SetActive(true);
                label_Hint[0].SetActive(false);
                if (GroupPayData.Instance.payCount >= GroupPayData.Instance.button_1Config[1].needYuanBao)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        spriteDic[1][i].GetComponent<UISprite>().spriteName = "wupindikuang";
                    }
                    but_Get[1].SetActive(true);
                    label_Hint[1].SetActive(false);
                }
                if (GroupPayData.Instance.payCount >= GroupPayData.Instance.button_1Config[2].needYuanBao)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        spriteDic[2][i].GetComponent<UISprite>().spriteName = "wupindikuang";
                    }
                    but_Get[2].SetActive(true);
                    label_Hint[2].SetActive(false);
                }
            }
        }
        // Same steps as the first tab, using the second tier's config and gBPerson[1].
        if (button_100)
        {
            for (int j = 0; j < GroupPayData.Instance.button_2Config.Count; j++)
            {
                if (GroupPayData.Instance.button_2Config[j].isGet)
                {
                    but_Get[j].GetComponent<UISprite_shader>().SetEnabled(false);
                    but_Get[j].transform.GetChild(0).GetComponent<UILabel>().text = "已领取";
                }
            }
            for (int i = 0; i < label_RenShu.Count; i++)
            {
                label_RenShu[i].text = "今日充值人数达到" + GroupPayData.Instance.personCount + "/" + GroupPayData.Instance.gBPerson[1] + "人";
            }
            for (int j = 0; j < label_PayHint.Count; j++)
            {
                if (GroupPayData.Instance.button_2Config[j].needYuanBao == 0)
                {
                    label_PayHint[j].gameObject.SetActive(false);
                }
                else
                {
                    label_PayHint[j].text = "充值" + GroupPayData.Instance.button_2Config[j].needYuanBao + "元可领取";
                }
            }
            for (int i = 0; i < spriteDic.Count; i++)
            {
                SetAwardInfo(GroupPayData.Instance.button_2Config[i], spriteDic[i]);
            }
            if (GroupPayData.Instance.personCount >= GroupPayData.Instance.gBPerson[1])
            {
                for (int i = 0; i < 3; i++)
                {
                    spriteDic[0][i].GetComponent<UISprite>().spriteName = "wupindikuang";
                }
                but_Get[0].SetActive(true);
                label_Hint[0].SetActive(false);
                if (GroupPayData.Instance.payCount >= GroupPayData.Instance.button_2Config[1].needYuanBao)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        spriteDic[1][i].GetComponent<UISprite>().spriteName = "wupindikuang";
                    }
                    but_Get[1].SetActive(true);
                    label_Hint[1].SetActive(false);
                }
                if (GroupPayData.Instance.payCount >= GroupPayData.Instance.button_2Config[2].needYuanBao)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        spriteDic[2][i].GetComponent<UISprite>().spriteName = "wupindikuang";
                    }
                    but_Get[2].SetActive(true);
                    label_Hint[2].SetActive(false);
                }
            }
        }
        // Same steps again for the third tier, using button_3Config and gBPerson[2].
        if (button_300)
        {
            for (int j = 0; j < GroupPayData.Instance.button_3Config.Count; j++)
            {
                if (GroupPayData.Instance.button_3Config[j].isGet)
                {
                    but_Get[j].GetComponent<UISprite_shader>().SetEnabled(false);
                    but_Get[j].transform.GetChild(0).GetComponent<UILabel>().text = "已领取";
                }
            }
            for (int i = 0; i < label_RenShu.Count; i++)
            {
                label_RenShu[i].text = "今日充值人数达到" + GroupPayData.Instance.personCount + "/" + GroupPayData.Instance.gBPerson[2] + "人";
            }
            for (int j = 0; j < label_PayHint.Count; j++)
            {
                if (GroupPayData.Instance.button_3Config[j].needYuanBao == 0)
                {
                    label_PayHint[j].gameObject.SetActive(false);
                }
                else
                {
                    label_PayHint[j].text = "充值" + GroupPayData.Instance.button_3Config[j].needYuanBao + "元可领取";
                }
            }
            for (int i = 0; i < spriteDic.Count; i++)
            {
                SetAwardInfo(GroupPayData.Instance.button_3Config[i], spriteDic[i]);
            }
            if (GroupPayData.Instance.personCount >= GroupPayData.Instance.gBPerson[2])
            {
                for (int i = 0; i < 3; i++)
                {
                    spriteDic[0][i].GetComponent<UISprite>().spriteName = "wupindikuang";
                }
                but_Get[0].SetActive(true);
                label_Hint[0].SetActive(false);
                if (GroupPayData.Instance.payCount >= GroupPayData.Instance.button_3Config[1].needYuanBao)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        spriteDic[1][i].GetComponent<UISprite>().spriteName = "wupindikuang";
                    }
                    but_Get[1].SetActive(true);
                    label_Hint[1].SetActive(false);
                }
                if (GroupPayData.Instance.payCount >= GroupPayData.Instance.button_3Config[2].needYuanBao)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        spriteDic[2][i].GetComponent<UISprite>().spriteName = "wupindikuang";
                    }
                    but_Get[2].SetActive(true);
                    label_Hint[2].SetActive(false);
                }
            }
        }

        // Shows the player's paid amount and re-evaluates all three red dots on every refresh.
        label_MoneyNum.text = GroupPayData.Instance.payCount.ToString();
        for (int i = 0; i < redDotList.Count; i++)
        {
            redDotList[i].SetActive(GroupPayData.Instance.isShowRedDotByIndex(i));
        }
    }
    /// <summary>
    /// Fills one row's slots from its reward list. One item is centred at x = 200, and two items
    /// sit at 100 and 300; three items keep the positions SetInfo gave them. Slots hidden here are
    /// switched on again by the next SetInfo reset. An empty reward list leaves the row unchanged.
    /// </summary>
    void SetAwardInfo(GroupBuyConfig GBC, List<GameObject> list)
    {
        var result = ArrayUtil.GetItemList(GBC.rewardList);
        int length = result.Count;

        if (length > 0)
        {
            if (length == 1)
            {
                list[1].SetActive(false);
                list[2].SetActive(false);
                list[0].transform.localPosition = new Vector3(200, 0, 0);
            }
            if (length == 2)
            {
                list[2].SetActive(false);
                list[0].transform.localPosition = new Vector3(100, 0, 0);
                list[1].transform.localPosition = new Vector3(300, 0, 0);
            }
            for (int i = 0; i < length; i++)
            {
                ItemInfo itemInfo = Items.getItemById(result[i].itemId);
                // The item's image id, as text, becomes the slot's sprite name.
                Global.FindChild<UISprite>(list[i].transform, "Sprite").spriteName = itemInfo.ImgID.ToString();
                Global.FindChild<UILabel>(list[i].transform, "Label_Num").text = result[i].itemNum.ToString();
            }

        }
    }

    /// <summary>
    /// timeRemaining is read as the tick count of the end moment, not as a duration. For example,
    /// an end 1 day, 2 h, 3 min and 4 s away shows "1天2小时3分4秒". Once that tick is reached, the
    /// window closes.
    /// </summary>
    private void setTimer()
    {
        DateTime t = new DateTime(GroupPayData.Instance.timeRemaining);
        TimeSpan timeSpan = t - System.DateTime.Now;
        timer1.text = string.Format("{0}天{1}小时{2}分{3}秒", timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);

        if (GroupPayData.Instance.timeRemaining <= System.DateTime.Now.Ticks)
        {
            OnClose(null);
        }
    }

    /// <summary>
    /// Clears the static reference before destroying so that Show can build a new window, then
    /// shows the main hall panel again.
    /// </summary>
    void OnClose(GameObject but)
    {
        instance = null;
        Destroy(gameObject);
        HallController.HideMainPanel(false);
    }

    /// <summary>
    /// Opens the mall with argument 10 and closes this window.
    /// </summary>
    void OnButton_Pay(GameObject but)
    {
        Window_Mall.show(10);
        OnClose(null);
    }

    /// <summary>
    /// Selects the first tier: the flags are set, the captions are recoloured, the tab sprites are
    /// swapped and the rows are rebuilt. The tab's red dot is hidden after SetInfo, because SetInfo
    /// sets every dot from data.
    /// </summary>
    void OnButton_30(GameObject but)
    {
        button_30 = true;
        button_100 = false;
        button_300 = false;
        for (int i = 0; i < lable.Count; i++)
        {
            lable[i].text = "今日充值人数达到三十人";
        }
        but_30.GetComponentInChildren<UILabel>().color = ColorUtil.GetColorByString("93451EFF");
        but_100.GetComponentInChildren<UILabel>().color = ColorUtil.GetColorByString("1473ADFF");
        but_300.GetComponentInChildren<UILabel>().color = ColorUtil.GetColorByString("1473ADFF");
        but_30.GetComponent<UISprite>().spriteName = "tuangou-btn-sel";
        but_300.GetComponent<UISprite>().spriteName = "tuangou-btn-nor";
        but_100.GetComponent<UISprite>().spriteName = "tuangou-btn-nor";

        SetInfo();
        redDotList[0].SetActive(false);
    }

    /// <summary>
    /// Selects the second tier, in the same way as OnButton_30.
    /// </summary>
    void OnButton_100(GameObject but)
    {
        button_100 = true;
        button_30 = false;
        button_300 = false;
        for (int i = 0; i < lable.Count; i++)
        {
            lable[i].text = "今日充值人数达到一百人";
        }
        but_100.GetComponentInChildren<UILabel>().color = ColorUtil.GetColorByString("93451EFF");
        but_30.GetComponentInChildren<UILabel>().color = ColorUtil.GetColorByString("1473ADFF");
        but_300.GetComponentInChildren<UILabel>().color = ColorUtil.GetColorByString("1473ADFF");
        but_100.GetComponent<UISprite>().spriteName = "tuangou-btn-sel";
        but_300.GetComponent<UISprite>().spriteName = "tuangou-btn-nor";
        but_30.GetComponent<UISprite>().spriteName = "tuangou-btn-nor";
        SetInfo();
        redDotList[1].SetActive(false);
    }

    /// <summary>
    /// Selects the third tier, in the same way as OnButton_30.
    /// </summary>
    void OnButton_300(GameObject but)
    {
        button_300 = true;
        button_100 = false;
        button_30 = false;
        for (int i = 0; i < lable.Count; i++)
        {
            lable[i].text = "今日充值人数达到三百人";
        }
        but_300.GetComponentInChildren<UILabel>().color = ColorUtil.GetColorByString("93451EFF");
        but_100.GetComponentInChildren<UILabel>().color = ColorUtil.GetColorByString("1473ADFF");
        but_30.GetComponentInChildren<UILabel>().color = ColorUtil.GetColorByString("1473ADFF");
        but_300.GetComponent<UISprite>().spriteName = "tuangou-btn-sel";
        but_30.GetComponent<UISprite>().spriteName = "tuangou-btn-nor";
        but_100.GetComponent<UISprite>().spriteName = "tuangou-btn-nor";
        SetInfo();
        redDotList[2].SetActive(false);
    }

    /// <summary>
    /// Finds the row of the clicked button by comparing transforms, then claims that row's entry
    /// for the current tier.
    /// </summary>
    void OnBut_Get(GameObject but)
    {
        for (int i = 0; i < but_Get.Count; i++)
        {
            if (but.transform == but_Get[i].transform)
            {
                int id = 0;
                if (button_30)
                {
                    id = GroupPayData.Instance.button_1Config[i].id;
                    // The entry is copied, changed and written back into the list, so the isGet
                    // change stays whether GroupBuyConfig is a value type or a reference type.
                    GroupBuyConfig temp = new GroupBuyConfig();
                    temp = GroupPayData.Instance.button_1Config[i];
                    temp.isGet = true;
                    GroupPayData.Instance.button_1Config[i] = temp;
                }
                if (button_100)
                {
                    id = GroupPayData.Instance.button_2Config[i].id;
                    GroupBuyConfig temp = new GroupBuyConfig();
                    temp = GroupPayData.Instance.button_2Config[i];
                    temp.isGet = true;
                    GroupPayData.Instance.button_2Config[i] = temp;
                }
                if (button_300)
                {
                    id = GroupPayData.Instance.button_3Config[i].id;
                    GroupBuyConfig temp = new GroupBuyConfig();
                    temp = GroupPayData.Instance.button_3Config[i];
                    temp.isGet = true;
                    GroupPayData.Instance.button_3Config[i] = temp;
                }
                // Sends the claim with the entry id, then greys the button at once without waiting
                // for a reply.
                PackSender.Send_CMD_GROUPBUY_REWARD_REQUEST(id);
                but_Get[i].GetComponent<UISprite_shader>().SetEnabled(false);
                but_Get[i].transform.GetChild(0).GetComponent<UILabel>().text = "已领取";
            }
        }
        // Runs after every click, even when no row matched, to refresh the player's info and bag.
        PackSender.GetUserInfo(true);
        PackSender.Send_CMD_GET_BAGITEM_REQ();
    }
}
