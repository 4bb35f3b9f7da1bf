/*
 * Shows a list of tiers as menus "menu1" up to caiJinTypeMax. For the selected tier, kept in type,
 * it shows the reward items and a progress area, all read from the ChouJiangModel singleton.
 * btnMenuClick sets type and then redraws through showItem and showJiangChi; a null argument
 * selects the model's current tier, caiJinType. The draw button goes through btnChouJiangClick, an
 * optional next-tier message box, startChouJiang and a UserInfoController box. That box's confirm
 * closes this panel and asks ChouJiangController to ShowAnim, and OnExit tells
 * ChouJiangController.CancelPanel.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Newbie;
using SOLMEREN.UserInfo;
using UnityEngine;
using GalveDor;

public class ChouJiangPanel : BasePanel
{
    public GameObject BtnClose;
    public Transform btnChouJiang;
    public Transform transPool;
    public Transform transMenu;
    public Transform transItem;
    public Transform transDesc;
    public Transform transPrize;
    public GameObject ButtonChouJiangFake;
    /// <summary>
    /// Label colours indexed by menu number minus one; init fills six of them on its first call.
    /// </summary>
    private List<Color> lstMenuColor;
    private float delayTime=0;
    /// <summary>
    /// Selected menu number, -1 when none; btnMenuClick ignores a click on the number already
    /// selected.
    /// </summary>
    private int type = -1;

    /// <summary>
    /// Missing menu children are skipped. Menu i takes getCfgTypeName(i) and lstMenuColor[i - 1],
    /// so the colour list needs an entry for each menu number by the time this runs.
    /// </summary>
    public void Start()
    {
        UIEventListener.Get(BtnClose).onClick = OnClose;
        UIEventListener.Get(btnChouJiang.gameObject).onClick = btnChouJiangClick;
        UILabel menuName;
        for (int i = 1; i <= Singleton<ChouJiangModel>.Instance.caiJinTypeMax; i++)
        {
            Transform menu = transMenu.Find("menu" + i);
            if (menu == null)
            {
                continue;
            }
            UIEventListener.Get(menu.gameObject).onClick = btnMenuClick;
            menuName = menu.Find("txtName").GetComponent<UILabel>();
            menuName.SetText(Singleton<ChouJiangModel>.Instance.getCfgTypeName(i));
            menuName.gradientBottom = lstMenuColor[i - 1];
            menuName.effectColor = new Color(0, 0, 0, 1);
            menuName.effectDistance = new Vector2(3, 3);
        }
    }

    /// <summary>
    /// Each channel is a 0–255 value divided by 255f, so 32/255f is about 0.125.
    /// </summary>
    private void init()
    {
        if (lstMenuColor == null)
        {
            lstMenuColor = new List<Color>();
            lstMenuColor.Add(new Color(255/255f, 255/255f, 255/255f, 255/255f));
            lstMenuColor.Add(new Color(32/255f, 207/255f, 196/255f, 255/255f));
            lstMenuColor.Add(new Color(137/255f, 189/255f, 214/255f, 255/255f));
            lstMenuColor.Add(new Color(255 / 255f, 196/255f, 19/255f, 255/255f));
            lstMenuColor.Add(new Color(204/255f, 193/255f, 207/255f, 255/255f));
            lstMenuColor.Add(new Color(243/255f, 120/255f, 255/255f, 255/255f));
        }
    }

    private void OnClose(GameObject go)
    {
        UIManager.GetInstance.CloseWin(this, false);
    }

    public override void OnExit()
    {
        Singleton<ChouJiangController>.Instance.CancelPanel();
    }

    /// <summary>
    /// A toast rejects the click when caiJinType is zero or less, or when the selected type is
    /// above it (caiJinType 2 with type 3). Below the top tier, and while
    /// NewbieGuide.GetNewbieState() is false, a box first shows the next tier's gold minus caiJin
    /// (5000 needed with caiJin 3200 shows 1800), and startChouJiang then runs only from its
    /// confirm button. Otherwise startChouJiang runs at once.
    /// </summary>
    public void btnChouJiangClick(GameObject go)
    {
        //提示菜单未解锁
        if (Singleton<ChouJiangModel>.Instance.caiJinType <= 0 || type > Singleton<ChouJiangModel>.Instance.caiJinType)
        {
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000015), MessageToast.speed.normal, "FFFFFF");
            return;
        }
        //提示下一级解锁 需要金币
        if (Singleton<ChouJiangModel>.Instance.caiJinType < Singleton<ChouJiangModel>.Instance.caiJinTypeMax && !NewbieGuide.GetNewbieState())
        {
            string menuName = Singleton<ChouJiangModel>.Instance.getCfgTypeName(Singleton<ChouJiangModel>.Instance.caiJinType + 1);
            int needGold = Singleton<ChouJiangModel>.Instance.getCfgTypeNeedGold(Singleton<ChouJiangModel>.Instance.caiJinType + 1) - Singleton<ChouJiangModel>.Instance.caiJin;
            MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000017, new[] { menuName, needGold + "" }), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "", null, null, Singleton<CfgModel>.Instance.GetErrMsg(10000221), null, null, Singleton<CfgModel>.Instance.GetErrMsg(10000220), startChouJiang, null);
        }
        else
        {
            startChouJiang(null);
        }
    }

    /// <summary>
    /// Takes a GameObject only so it fits the message box's confirm callback.
    /// </summary>
    private void startChouJiang(GameObject go)
    {
        Singleton<SOLMEREN.UserInfo.UserInfoController>.Instance.ShowFcmMessageBox(onConfirm, null);
    }

    void onConfirm(GameObject go)
    {
        if (!ViewUtil.canClick(500))
            return;
        // Clearing type makes the next btnMenuClick redraw even for the same menu.
        type = -1;
        OnClose(null);
        Singleton<ChouJiangController>.Instance.ShowAnim();
    }

    /// <summary>
    /// A null go is a refresh: it picks the menu for caiJinType, falls back to "menu1" when no such
    /// child exists (as for caiJinType 0), and redraws even if the choice is unchanged. The number
    /// is read after the four-letter prefix, so "menu3" gives 3.
    /// </summary>
    public void btnMenuClick(GameObject go)
    {
        bool refresh = go == null;
        if (go == null)
        {
            Transform t = transMenu.Find("menu" + Singleton<ChouJiangModel>.Instance.caiJinType);
            if (t)
            {
                go = t.gameObject;
            }
        }
        if (go == null)
        {
            go = transMenu.Find("menu1").gameObject;
        }
        int typeClick = int.Parse(go.name.Substring(4));
        if (typeClick == type && !refresh)
            return;
        type = typeClick;
        foreach (Transform item in transMenu)
        {
            if (item.gameObject == go)
            {
                item.Find("select").gameObject.SetActive(true);
            }
            else
            {
                item.Find("select").gameObject.SetActive(false);
            }
        }
        showItem();
        showJiangChi();
    }

    /// <summary>
    /// Slots "item1/item", "item2/item" and onward are filled in list order, so the tier's list may
    /// not outnumber the slots under transItem. delayTime restarts at zero so each redraw staggers
    /// from the start.
    /// </summary>
    public void showItem()
    {
        Transform item;
        List<Cfg_Ticket> cfgs = Singleton<ChouJiangModel>.Instance.getCfgByType(type); //获取物品列表
        int i = 1;
        delayTime = 0;
        foreach (Cfg_Ticket Cfg_Ticket in cfgs)
        {
            item = transItem.Find("item" + i + "/item");
            item.Find("icon").GetComponent<UISprite>().Load("Things_Icon", ViewUtil.GetItemImage(Cfg_Ticket.ItemId, false, false));
            item.Find("num").GetComponent<UILabel>().SetText(Cfg_Ticket.ItemNum + "");
            Cfg_Item cfgItem = Singleton<CfgModel>.Instance.GetCfgItem(Cfg_Ticket.ItemId);
            item.Find("labelName").GetComponent<UILabel>().SetText(cfgItem.ItemName);
            item.parent.gameObject.SetActive(false);
            StartCoroutine("showIcon",item.parent.gameObject);
            i++;
        }
    }
    /// <summary>
    /// A coroutine runs to its first yield as soon as it is started, so delayTime grows in start
    /// order: the first slot waits 0.08 s, the second 0.16 s and the third 0.24 s. Each slot then
    /// shows and replays "caijinqipao" from time 0.
    /// </summary>
    private IEnumerator showIcon(GameObject obj) {//飞出来 如果瞬间进入奖池会卡
        delayTime += 0.08f;
        yield return new WaitForSeconds(delayTime);
        obj.SetActive(true);
        obj.transform.GetComponent<Animator>().Play("caijinqipao", 0, 0f);
    }

    /// <summary>
    /// Needs type between 1 and the colour count, because it indexes lstMenuColor[type - 1]. All
    /// widgets are reset first, then one of four layouts is set.
    /// </summary>
    public void showJiangChi()//显示档位
    {
        init();
        int jiangChi =  Singleton<ChouJiangModel>.Instance.caiJin;
        int caiJinType = Singleton<ChouJiangModel>.Instance.caiJinType;
        transPool.Find("txtToday").GetComponent<UILabel>().SetText(jiangChi+"");
        transDesc.Find("txtMenuName").GetComponent<UILabel>().gradientBottom = lstMenuColor[type-1];

        int jinbi = Singleton<ChouJiangModel>.Instance.fish;
        int jinbiNeed = Singleton<ChouJiangModel>.Instance.fishNeed;
        btnChouJiang.gameObject.SetActive(false);
        transDesc.Find("jindu").gameObject.SetActive(true);
        transDesc.Find("goldIcon").gameObject.SetActive(true);
        transDesc.Find("txtDesc").GetComponent<UILabel>().SetText("");
        transDesc.Find("txtDesc2").GetComponent<UILabel>().SetText("");
        float width = 597;
        // While fish is under fishNeed, the bar shows fish against fishNeed (for example 30 of
        // 100), with no tier name, gold icon or draw button.
        if (jinbi < jinbiNeed)
        {
            ViewUtil.setJinDuTiao(transDesc.Find("jindu").gameObject, jinbi, jinbiNeed, width);
            transDesc.Find("txtDesc").GetComponent<UILabel>().SetText(Singleton<CfgModel>.Instance.GetErrMsg(15000018));
            transDesc.Find("txtMenuName").GetComponent<UILabel>().SetText("");
            transDesc.Find("goldIcon").gameObject.SetActive(false);
        }
        else//可抽
        {
            int need = 0;
            // A tier below caiJinType shows only the 15000021 message, without a bar.
            if (type < Singleton<ChouJiangModel>.Instance.caiJinType)
            {
                transDesc.Find("txtMenuName").GetComponent<UILabel>().SetText("");
                transDesc.Find("goldIcon").gameObject.SetActive(false);
                transDesc.Find("jindu").gameObject.SetActive(false);
                transDesc.Find("txtDesc2").GetComponent<UILabel>().SetText(Singleton<CfgModel>.Instance.GetErrMsg(15000021));
            }
            else if (type == Singleton<ChouJiangModel>.Instance.caiJinType)
            {
                btnChouJiang.gameObject.SetActive(true);
                // At the current tier the draw button shows and the bar tracks caiJin toward the
                // next tier. A requirement of zero or less means there is no next tier, so the
                // current tier's own requirement is used instead.
                need = Singleton<ChouJiangModel>.Instance.getCfgTypeNeedGold(type + 1);
                if (need > 0)
                {
                    transDesc.Find("txtMenuName").GetComponent<UILabel>().SetText(Singleton<ChouJiangModel>.Instance.getCfgTypeName(type + 1));
                    ViewUtil.setJinDuTiao(transDesc.Find("jindu").gameObject, jiangChi, need, width);
                    transDesc.Find("txtDesc").GetComponent<UILabel>().SetText(Singleton<CfgModel>.Instance.GetErrMsg(15000019));
                }
                else//已经最高级
                {
                    need = Singleton<ChouJiangModel>.Instance.getCfgTypeNeedGold(caiJinType);
                    transDesc.Find("txtMenuName").GetComponent<UILabel>().SetText(Singleton<ChouJiangModel>.Instance.getCfgTypeName(type ));
                    ViewUtil.setJinDuTiao(transDesc.Find("jindu").gameObject, jiangChi, need, width);
                    transDesc.Find("txtDesc").GetComponent<UILabel>().SetText(Singleton<CfgModel>.Instance.GetErrMsg(15000020)); 
                }
            }
            else
            {
                // A tier above caiJinType compares caiJin with that tier's own requirement.
                need = Singleton<ChouJiangModel>.Instance.getCfgTypeNeedGold(type);
                transDesc.Find("txtMenuName").GetComponent<UILabel>().SetText(Singleton<ChouJiangModel>.Instance.getCfgTypeName(type));
                ViewUtil.setJinDuTiao(transDesc.Find("jindu").gameObject, jiangChi, need, 0);
                transDesc.Find("txtDesc").GetComponent<UILabel>().SetText(Singleton<CfgModel>.Instance.GetErrMsg(15000019));
            }
        }
    }
}
