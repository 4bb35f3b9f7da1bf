/*
 * Lists the player's titles from the shared UserTitleData in a scrolling grid, one row per
 * configured title, split by two tabs: permanent titles (limitHours 0) and time-limited ones
 * (limitHours above 0). Awake caches the config list and the ids of titles the player owns. Show
 * creates the single panel once and calls SetInfo, which rebuilds the rows for the current tab
 * from the userTiyleFab template. Unowned titles get their change button's shader disabled, the
 * title in use is locked, and clicking a button sends a change request with the id taken from the
 * row icon's sprite name. Closing updates the title sprite on the main panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Network;
using DG.Tweening;
using DevelopEngine;
using Demo.Common.Model;
using Global = Demo.Lib.Global;
using Demo.Common.View;

public class Window_UserTitlePanel : MonoBehaviour {

    /// <summary>
    /// Open panel root or null; Show builds only when it is null, and OnButtonClose resets it.
    /// </summary>
    public static GameObject instance = null;
    GameObject button_Perpetual;    //永久按钮
    GameObject button_TimeLimit;    //限时按钮

    GameObject sprite_Perpetual;    //永久图标
    GameObject sprite_TimeLimit;    //限时图标

    List<TitleConfig> titleInfo = new List<TitleConfig>();
    int[] titleID;
    List<UserTitleInfo> nowUserTitle = new List<UserTitleInfo>();
    /// <summary>
    /// Owned title ids, sized by the config count: owned entries fill the front and the rest stay
    /// 0, and more owned titles than configured ones would overflow it.
    /// </summary>
    int[] nowTitleID;

    /// <summary>
    /// Row template; SetInfo hides it after cloning.
    /// </summary>
    public GameObject userTiyleFab;
    /// <summary>
    /// Parallel per-row lists: index i in each refers to the same cloned row and to cpTitleInfo[i]
    /// in SetInfo.
    /// </summary>
    List<GameObject> userTitle = new List<GameObject>();
    List<UISprite> titleIcon = new List<UISprite>();
    List<UILabel> condition = new List<UILabel>();
    List<UILabel> validTime = new List<UILabel>();
    List<UISprite> change = new List<UISprite>();

    /// <summary>
    /// Starts true, so the panel opens on the permanent tab.
    /// </summary>
    bool flag = true;//true 永久 false 限时

    void Awake()
    {
        UIEventListener.Get(Global.FindChild(this.transform, "ButtonClose")).onClick = this.OnButtonClose;

        button_Perpetual = Global.FindChild(this.transform, "Perpetual");
        button_TimeLimit = Global.FindChild(this.transform, "TimeLimit");

        sprite_Perpetual = Global.FindChild(button_Perpetual.transform, "PerpetualSprite");
        sprite_TimeLimit = Global.FindChild(button_TimeLimit.transform, "TimeLimitSprite");
        UIEventListener.Get(button_Perpetual).onClick = this.OnPerpetualBtu;
        UIEventListener.Get(button_TimeLimit).onClick   =  this.OnTimeLimitBtu;

        // Both lists are read only here, so nowTitleID reflects ownership as of Awake until a new
        // panel is created.
        nowUserTitle = MonoSingleton<UserTitleData>.Instance.userTitleInfo;
        titleInfo = MonoSingleton<UserTitleData>.Instance.TitleInfo;

        titleID = new int[titleInfo.Count];
        nowTitleID = new int[titleInfo.Count];

        for (int i = 0;i< titleInfo.Count;i++)
        {
            titleID[i] = titleInfo[i].titleId;
        }

        for(int i =0;i < nowUserTitle.Count;i++)
        {
            nowTitleID[i] = nowUserTitle[i].titleId;
        }
    }

    public static Window_UserTitlePanel GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_UserTitlePanel>();
    }

    public static void Show()
    {
        if(instance == null)
        {
            Demo.Common.View.HallController.HideMainPanel(true);
            instance = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UserInfo/UserTitlePanel")) as GameObject;
            instance.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;

            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
            // The scroll view's panel takes its own depth from PanelDepth, requested after the
            // root panel's.
            Demo.Lib.Global.FindChild<UIPanel>(instance.transform, "Scroll View").depth = PanelDepth.getDepth();
        }

        // When the panel already exists, Show only rebuilds the rows, which the tab buttons rely
        // on.
        GetOne().SetInfo();
    }

    void SetInfo()//显示称号信息
    {
        UIGrid grid = Global.FindChild<UIGrid>(transform, "Grid");
        // Rows from the previous build are destroyed and the parallel lists cleared first, so
        // indices start again at 0 for the new tab.
        for (int i = 0; i < userTitle.Count; ++i)
        {
            UnityEngine.Object.Destroy(userTitle[i]);
        }
        userTitle.Clear();
        titleIcon.Clear();
        condition.Clear();
        validTime.Clear();
        change.Clear();

        
        // Collects the titles that pass the tab filter, in config order, so its index matches the
        // row lists.
        List<TitleConfig> cpTitleInfo = new List<TitleConfig>();

        GameObject temp;
        if (flag == false)//显示限时称号
        {
            cpTitleInfo.Clear();
            
            for (int i = 0; i < titleInfo.Count; i++)
            {
                if (titleInfo[i].limitHours > 0)
                {
                    temp = UnityEngine.Object.Instantiate(userTiyleFab) as GameObject;
                    temp.transform.parent = grid.transform;
                    temp.transform.localScale = Vector3.one;
                    temp.transform.localEulerAngles = Vector3.zero;
                    temp.transform.localPosition = Vector3.zero;

                    temp.SetActive(true);
                    titleIcon.Add(Global.FindChild<UISprite>(temp.transform, "TitleIcon"));
                    condition.Add(Global.FindChild<UILabel>(temp.transform, "Label_Condition"));
                    validTime.Add(Global.FindChild<UILabel>(temp.transform, "Label_ValidTime"));
                    change.Add(Global.FindChild<UISprite>(temp.transform, "Button_Change"));
                    userTitle.Add(temp);
                    cpTitleInfo.Add(titleInfo[i]);
                }
            }
            for (int i = 0; i < userTitle.Count; i++)
            {
                titleIcon[i].spriteName = MonoSingleton<UserTitleData>.Instance.GetTitleImageById(cpTitleInfo[i].titleId);
                condition[i].text = cpTitleInfo[i].titleRequir;
                // Hours are shown as whole days by integer division, e.g. 72 gives 3 and 36 gives
                // 1, and anything under 24 gives 0.
                validTime[i].text = cpTitleInfo[i].limitHours / 24 + "天";
                // A title not among the owned ids gets SetEnabled(false) on its button's
                // UISprite_shader; the click handler below is attached either way.
                if (Array.IndexOf(nowTitleID, cpTitleInfo[i].titleId) == -1)
                {
                    change[i].GetComponent<UISprite_shader>().SetEnabled(false);
                }
                UIEventListener.Get(change[i].gameObject).onClick = this.OnChange;
                // The title in use gets the in-use caption and its collider is disabled, so its
                // button takes no clicks.
                if (cpTitleInfo[i].titleId == UserInfo.Role.TitleId)
                {
                    change[i].GetComponentInChildren<UILabel>().text = "使用中";
                    change[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        else//显示永久称号
        {
            cpTitleInfo.Clear();
            for (int i = 0; i < titleInfo.Count; i++)
            {
                if (titleInfo[i].limitHours == 0)
                {
                    temp = UnityEngine.Object.Instantiate(userTiyleFab) as GameObject;
                    temp.transform.parent = grid.transform;
                    temp.transform.localScale = Vector3.one;
                    temp.transform.localEulerAngles = Vector3.zero;
                    temp.transform.localPosition = Vector3.zero;

                    temp.SetActive(true);
                    titleIcon.Add(Global.FindChild<UISprite>(temp.transform, "TitleIcon"));
                    condition.Add(Global.FindChild<UILabel>(temp.transform, "Label_Condition"));
                    validTime.Add(Global.FindChild<UILabel>(temp.transform, "Label_ValidTime"));
                    change.Add(Global.FindChild<UISprite>(temp.transform, "Button_Change"));
                    userTitle.Add(temp);
                    cpTitleInfo.Add(titleInfo[i]);
                }
            }
            for (int i = 0; i < userTitle.Count; i++)
            {
                titleIcon[i].spriteName = MonoSingleton<UserTitleData>.Instance.GetTitleImageById(cpTitleInfo[i].titleId);
                condition[i].text = cpTitleInfo[i].titleRequir;
                validTime[i].text = "永久";
                // This tab sets the caption before the in-use check; the time-limited branch keeps
                // the prefab's caption.
                change[i].GetComponentInChildren<UILabel>().text = "更换";
                if (Array.IndexOf(nowTitleID, cpTitleInfo[i].titleId) == -1)
                {
                    change[i].GetComponent<UISprite_shader>().SetEnabled(false);
                }
                UIEventListener.Get(change[i].gameObject).onClick = this.OnChange;
                if (cpTitleInfo[i].titleId == UserInfo.Role.TitleId)
                {
                    change[i].GetComponentInChildren<UILabel>().text = "使用中";
                    change[i].GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        // Clones were activated explicitly above, so hiding the template leaves them visible;
        // repositionNow makes the grid lay out the new rows.
        userTiyleFab.SetActive(false);
        grid.repositionNow = true;
    }

    void OnPerpetualBtu(GameObject btu)
    {
        Global.FindChild<UILabel>(button_Perpetual.transform, "Label").color = Demo.Lib.ColorUtil.GetColorByString("20519DFF");
        Global.FindChild<UILabel>(button_TimeLimit.transform, "Label").color = Demo.Lib.ColorUtil.GetColorByString("70F8FDFF");
        
        sprite_Perpetual.SetActive(true);
        sprite_TimeLimit.SetActive(false);
        // If the scroll view has a SpringPanel, it is sent back to zero offset so the rebuilt list
        // starts from its origin.
        SpringPanel panel = Global.FindChild<UIScrollView>(transform, "Scroll View").GetComponent<SpringPanel>();
        if (panel)
        {
            panel.target = Vector3.zero;
            panel.enabled = true;
        }
        flag = true;
        // The instance already exists, so Show just rebuilds the rows for the chosen tab.
        Show();
    }
    void OnTimeLimitBtu(GameObject btu)
    {
        Global.FindChild<UILabel>(button_Perpetual.transform, "Label").color = Demo.Lib.ColorUtil.GetColorByString("70F8FDFF");
        Global.FindChild<UILabel>(button_TimeLimit.transform, "Label").color = Demo.Lib.ColorUtil.GetColorByString("20519DFF");

        sprite_Perpetual.SetActive(false);
        sprite_TimeLimit.SetActive(true);
        SpringPanel panel = Global.FindChild<UIScrollView>(transform,"Scroll View").GetComponent<SpringPanel>();
        if (panel)
        {
            panel.target = Vector3.zero;
            panel.enabled = true;
        }
        flag = false;
        Show();
    }

    void OnChange(GameObject go)
    {
        // The title id is read back from the row icon's sprite name as the piece after the first
        // underscore, e.g. "userTitle_5" sends 5. A name without an underscore, or with a
        // non-numeric second piece, makes this throw.
        string str = Global.FindChild<UISprite>(go.transform.parent, "TitleIcon").spriteName;
        string[] strs = str.Split('_');
        PackSender.Send_CMD_TITLE_USER_CHANGE_REQ(int.Parse(strs[1]));
    }

    void OnButtonClose(GameObject btu)
    {
        instance = null;
        Destroy(gameObject);
        HallController.HideMainPanel(false);
        // The main panel's title sprite is hidden for "userTitle_0" and otherwise shows the
        // current title's sprite name.
        if (MonoSingleton<UserTitleData>.Instance.NowadayUserTitle == "userTitle_0")
        {
            Window_MainPanel.sprite_UserTitle.gameObject.SetActive(false);
        }
        else
        {
            Window_MainPanel.sprite_UserTitle.gameObject.SetActive(true);
            Window_MainPanel.sprite_UserTitle.spriteName = MonoSingleton<UserTitleData>.Instance.NowadayUserTitle;
        }

    }

}
