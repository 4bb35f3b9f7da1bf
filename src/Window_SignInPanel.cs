/*
 * Drives the daily sign-in window from static data that server replies fill in. SetData stores the
 * milestone configs sorted by day count, and SetLeiJiData stores the sign-in detail and redraws an
 * open window; both must have run before Show, because ShowContence reads configs and detailSign
 * without checks. ShowContence rebuilds everything: up to two re-sign shop offers, the sign
 * button, the VIP label, the milestone rewards, 28 day cells and the progress fill.
 * GetTodaySignState sets both the button's text and what a click does. After a reward, PopJiangLi
 * updates the local count and date, redraws, and opens a gift window whose callback may close the
 * panel.
 */
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Lib;
using SdkConnect;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Window_SignInPanel : MonoBehaviour
{
    /// <summary>
    /// Re-sign offers from mall list 27. Only the first two reach the "Item1" and "Item2" slots.
    /// </summary>
    private List<MallConfig> goods = new List<MallConfig>();

    /// <summary>
    /// Milestones sorted ascending by leijiSignUpCount. CalcJinDu's interpolation depends on this
    /// order.
    /// </summary>
    private static List<LeiJiSignUpConfig> configs;

    private List<GameObject> cloneJiangLiItem = new List<GameObject>();

    private List<GameObject> cloneDayItem = new List<GameObject>();

    public static GameObject instance;

    /// <summary>
    /// Server sign-in detail. Its own leijiSignUpCount is not changed locally, unlike the static
    /// copy below.
    /// </summary>
    public static SignUpDetail detailSign;

    public GameObject closeBtn;

    public GameObject dayItem;

    public GameObject JiangLiItem;

    public GameObject leiJiDay;

    public GameObject signBtn;

    public GameObject yellowJindu;

    public GameObject vipRate;

    public GameObject signAgin;

    /// <summary>
    /// Fill fractions for the milestones. They must match configs in count, or CalcJinDu returns 0.
    /// </summary>
    public float[] jinDuShu;

    /// <summary>
    /// Running total of sign-in days. SetLeiJiData sets it and PopJiangLi adds one to it.
    /// </summary>
    public static int leijiSignUpCount;

    private int leijiAlreadyGet;

    /// <summary>
    /// Holds the last value JudgeSignState returned.
    /// </summary>
    private int dayState;

    /// <summary>
    /// Date of the last sign-in, compared by calendar day with the server time.
    /// </summary>
    public static DateTime lastSign;

    private void Start()
    {
        UIEventListener.Get(this.closeBtn).onClick = new UIEventListener.VoidDelegate(this.OnClose);
        UIEventListener.Get(this.signBtn).onClick = new UIEventListener.VoidDelegate(this.SignUpBtn);
        UIEventListener.Get(this.signAgin.transform.Find("closeSignAgin").gameObject).onClick = new UIEventListener.VoidDelegate(this.closeSignAginClick);
    }

    public static Window_SignInPanel GetOne()
    {
        if (Window_SignInPanel.instance == null)
        {
            return null;
        }
        return Window_SignInPanel.instance.GetComponent<Window_SignInPanel>();
    }

    /// <summary>
    /// Sorts the given list in place and keeps that same list.
    /// </summary>
    public static void SetData(List<LeiJiSignUpConfig> data)
    {
        Window_SignInPanel.configs = data;
        Window_SignInPanel.configs.Sort(delegate(LeiJiSignUpConfig a, LeiJiSignUpConfig b)
        {
            return a.leijiSignUpCount.CompareTo(b.leijiSignUpCount);
        });
    }

    public static void SetLeiJiData(SignUpDetail data)
    {
        Window_SignInPanel.detailSign = data;
        Window_SignInPanel.leijiSignUpCount = data.leijiSignUpCount;
        // The server timestamp is converted once here, so that each later check compares only
        // dates.
        Window_SignInPanel.lastSign = TimeUtil.Timestamp2Datetime(data.lastSignUpDate);
        // An open window redraws at once. Otherwise the data waits for the next Show.
        if (Window_SignInPanel.GetOne())
        {
            Window_SignInPanel.GetOne().ShowContence();
        }
    }

    public static void Show()
    {
        if (Window_SignInPanel.instance == null)
        {
            GameObject gameObject = ResManager.getOne().Load(ResKey.Common_Window_SignInPanel, string.Empty) as GameObject;
            Transform transform = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            Window_SignInPanel.instance = UnityEngine.Object.Instantiate<GameObject>(gameObject);
            Window_SignInPanel.instance.transform.parent = transform;
            Window_SignInPanel.instance.transform.localPosition = Vector3.zero;
            Window_SignInPanel.instance.transform.localScale = Vector3.one;
            Window_SignInPanel.instance.transform.localEulerAngles = Vector3.zero;
            Window_SignInPanel.instance.GetComponent<UIPanel>().depth = global::Demo.Common.View.PanelDepth.getDepth();
            Window_SignInPanel.instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        Window_SignInPanel.GetOne().ShowContence();
    }

    public void ShowContence()
    {
        this.goods.Clear();
        this.goods.AddRange(global::Demo.Common.Model.MallGoods.getMallGoodsList(27));
        int num = 1;
        using (List<MallConfig>.Enumerator enumerator = this.goods.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                MallConfig current = enumerator.Current;
                // Offers fill "Item1" then "Item2". The counter stops the loop after two, so a
                // third offer is never drawn.
                GameObject gameObject = this.signAgin.transform.Find("Item" + num).gameObject;
                // The price shows either as a currency amount with an icon or as a cash price
                // without the icon, depending on the SDK's charge type.
                if (global::Demo.Common.View.Window_Mall.isWithYuanBao(SdkOthers.ChargeType()))
                {
                    gameObject.transform.Find("up/lblYuanBao").GetComponent<UILabel>().text = current.costNum + string.Empty;
                    gameObject.transform.Find("up/spIcon").gameObject.SetActive(true);
                }
                else
                {
                    gameObject.transform.Find("up/spIcon").gameObject.SetActive(false);
                    gameObject.transform.Find("up/lblYuanBao").GetComponent<UILabel>().text = current.costNum + "元购买";
                    gameObject.transform.Find("up/lblYuanBao").localPosition = new Vector3(-82f, -4f, 0f);
                }
                gameObject.transform.Find("center").Find("lblJinBi").GetComponent<UILabel>().text = current.itemNum + string.Empty;
                gameObject.transform.Find("center").Find("spIcon").GetComponent<UISprite>().spriteName = current.itemId.ToString();
                gameObject.transform.Find("center").GetComponent<UISprite>().spriteName = "wupindikuang-" + global::Demo.Common.Model.Items.getItemById(current.itemId).FrameLevel;
                // Stores the offer on its slot so that signAginItemClick can read it back.
                GameObjectData.Get(gameObject).SetValue(current);
                UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(this.signAginItemClick);
                num++;
                if (num > 2)
                {
                    break;
                }
            }
        }
        this.signAgin.SetActive(false);
        this.showSignStatus();
        DateTime dateTime = new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME);
        // State 2 hides the button, and state 1 turns it into a buy-again button. States 0 and 3
        // both show the plain sign label.
        if (this.GetTodaySignState() == 2)
        {
            this.signBtn.SetActive(false);
        }
        else if (this.GetTodaySignState() == 1)
        {
            this.signBtn.transform.Find("Label").GetComponent<UILabel>().text = "再次购买";
            this.signBtn.SetActive(true);
        }
        else
        {
            this.signBtn.transform.Find("Label").GetComponent<UILabel>().text = "签到";
            this.signBtn.SetActive(true);
        }
        this.leiJiDay.GetComponent<UILabel>().text = Window_SignInPanel.leijiSignUpCount + "天";
        if (global::Demo.Common.Model.UserInfo.Role.viplv == 0)
        {
            this.vipRate.GetComponent<UILabel>().text = "贵族翻倍";
        }
        else
        {
            // The VIP config is indexed by the role's VIP level. Level 0 skips the lookup and
            // shows a fixed label.
            this.vipRate.GetComponent<UILabel>().text = string.Concat(new object[]
            {
                " ",
                global::Demo.Common.Model.UserInfo.GetVipLevelConfig()[global::Demo.Common.Model.UserInfo.Role.viplv].signUpRate.ToString(),
                "倍奖励\n贵族",
                global::Demo.Common.Model.UserInfo.Role.viplv,
                "特权"
            });
        }
        // Destroys the milestone clones from the previous redraw.
        for (int i = 0; i < Window_SignInPanel.GetOne().cloneJiangLiItem.Count; i++)
        {
            UnityEngine.Object.Destroy(Window_SignInPanel.GetOne().cloneJiangLiItem[i]);
        }
        this.cloneJiangLiItem.Clear();
        num = 0;
        while (num < Window_SignInPanel.configs.Count)
        {
            GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(this.JiangLiItem);
            gameObject2.transform.parent = this.JiangLiItem.transform.parent;
            gameObject2.transform.localPosition = new Vector3(4000f, 2000f);
            gameObject2.transform.localScale = Vector3.one;
            gameObject2.transform.localEulerAngles = Vector3.zero;
            gameObject2.SetActive(true);
            this.cloneJiangLiItem.Add(gameObject2);
            gameObject2.transform.GetComponent<UILabel>().text = Window_SignInPanel.configs[num].leijiSignUpCount.ToString();
            List<CommonItemNum> itemList = ArrayUtil.GetItemList(Window_SignInPanel.configs[num].leijiRewardList);
            if (itemList.Count > 0)
            {
                ItemInfo itemById = global::Demo.Common.Model.Items.getItemById(itemList[0].itemId);
                gameObject2.transform.Find("Coin").GetComponent<UISprite>().spriteName = itemById.ImgID.ToString();
                gameObject2.transform.Find("MoneyNum").GetComponent<UILabel>().text = itemList[0].itemNum.ToString();
            }
            // A milestone is marked once the running total reaches its day count.
            if (Window_SignInPanel.leijiSignUpCount >= Window_SignInPanel.configs[num].leijiSignUpCount)
            {
                gameObject2.transform.Find("Choose").gameObject.SetActive(true);
            }
            else
            {
                gameObject2.transform.Find("Choose").gameObject.SetActive(false);
            }
            num++;
        }
        this.JiangLiItem.SetActive(false);
        this.JiangLiItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        this.DateShow();
        // Runs after DateShow, using the running total, the sorted configs and jinDuShu.
        this.yellowJindu.transform.GetComponent<UISprite>().fillAmount = this.CalcJinDu(Window_SignInPanel.leijiSignUpCount, Window_SignInPanel.configs, this.jinDuShu);
    }

    /// <summary>
    /// Returns the progress fraction for a day count. It keeps the fraction of the last milestone
    /// reached and adds a linear share of the way to the next one. With milestones 7, 14 and 28 at
    /// 0.25, 0.5 and 1.0, day 10 gives 0.25 + 3/7 × 0.25 ≈ 0.357, and day 3 gives 0.
    /// </summary>
    private float CalcJinDu(int day, List<LeiJiSignUpConfig> jiedian, float[] jinDuDian)
    {
        float result = 0f;
        // A length mismatch between the configs and the fill points gives an empty bar.
        if (jiedian.Count != jinDuDian.Length)
        {
            return result;
        }
        for (int i = 0; i < jiedian.Count; i++)
        {
            if (day >= jiedian[i].leijiSignUpCount)
            {
                result = jinDuDian[i];
                // Beyond the last milestone, the result stays at that milestone's fraction.
                if (i < jiedian.Count - 1)
                {
                    result += (float)(day - jiedian[i].leijiSignUpCount) / (float)(jiedian[i + 1].leijiSignUpCount - jiedian[i].leijiSignUpCount) * (jinDuDian[i + 1] - jinDuDian[i]);
                }
            }
        }
        return result;
    }

    public void DateShow()
    {
        for (int i = 0; i < Window_SignInPanel.GetOne().cloneDayItem.Count; i++)
        {
            UnityEngine.Object.Destroy(Window_SignInPanel.GetOne().cloneDayItem[i]);
        }
        this.cloneDayItem.Clear();
        // Always builds 28 day cells, numbered 1 to 28.
        for (int i = 1; i < 29; i++)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.dayItem);
            gameObject.transform.parent = this.dayItem.transform.parent;
            gameObject.transform.localPosition = new Vector3(4000f, 2000f);
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localEulerAngles = Vector3.zero;
            gameObject.SetActive(true);
            this.cloneDayItem.Add(gameObject);
            gameObject.GetComponent<Window_SignInItem>().SetData(i);
            gameObject.GetComponent<Window_SignInItem>().SetState(this.JudgeSignState(i));
        }
        this.dayItem.SetActive(false);
        this.dayItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Returns 3 for a milestone day not yet reached that is not the next server-counted day, 2 for
    /// a day already counted, 1 for the next day when today is later than the last sign-in date,
    /// and 0 otherwise. For example, with a count of 5 and a milestone at 7, day 7 gives 3, and day
    /// 6 gives 1 if the last sign-in was before today.
    /// </summary>
    private int JudgeSignState(int d)
    {
        DateTime dateTime = new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME);
        for (int i = 0; i < Window_SignInPanel.configs.Count; i++)
        {
            if (Window_SignInPanel.leijiSignUpCount < Window_SignInPanel.configs[i].leijiSignUpCount && d == Window_SignInPanel.configs[i].leijiSignUpCount && Window_SignInPanel.detailSign.leijiSignUpCount + 1 != d)
            {
                this.dayState = 3;
                return this.dayState;
            }
        }
        if (Window_SignInPanel.leijiSignUpCount >= d)
        {
            this.dayState = 2;
        }
        else if (Window_SignInPanel.leijiSignUpCount + 1 == d && dateTime.Date > Window_SignInPanel.lastSign.Date)
        {
            this.dayState = 1;
        }
        else
        {
            this.dayState = 0;
        }
        return this.dayState;
    }

    /// <summary>
    /// Clears the static instance so that Show creates a new window. It also refreshes player info
    /// and the bag and requests the VIP daily presents.
    /// </summary>
    private void OnClose(GameObject go)
    {
        global::Demo.Common.Model.DragonBall_Old.isPushing = false;
        Window_SignInPanel.instance = null;
        UnityEngine.Object.Destroy(base.gameObject);
        global::Demo.Common.Network.PackSender.GetUserInfo(true);
        global::Demo.Common.Network.PackSender.Send_CMD_GET_BAGITEM_REQ();
        global::Demo.Common.Network.PackSender.Send_CMD_VIP_DAILYPRESENTS_REQ();
    }

    /// <summary>
    /// Gift-window callback. The panel closes only after a paid re-sign, leaving it open after a
    /// normal sign-in.
    /// </summary>
    private void OnClose()
    {
        if (Window_SignInPanel.detailSign.chargedResign)
        {
            this.OnClose(null);
        }
    }

    /// <summary>
    /// State 1 opens the re-sign offers, state 2 hides the button, state 0 sends the sign-in
    /// request, and state 3 does nothing.
    /// </summary>
    private void SignUpBtn(GameObject go)
    {
        if (this.GetTodaySignState() == 1)
        {
            this.signAgin.SetActive(true);
            return;
        }
        if (this.GetTodaySignState() == 2)
        {
            this.signBtn.SetActive(false);
            return;
        }
        if (this.GetTodaySignState() == 0)
        {
            global::Demo.Common.Controller.QianDaoController.Send_CMD_SIGNUP_USERSIGN_REQ();
        }
    }

    private void closeSignAginClick(GameObject go)
    {
        this.signAgin.SetActive(false);
    }

    /// <summary>
    /// Opens the mall with the offer that ShowContence stored on the clicked slot.
    /// </summary>
    private void signAginItemClick(GameObject go)
    {
        MallConfig goodConfig = (MallConfig)GameObjectData.Get(go).Data;
        global::Demo.Common.View.Window_Mall.openMall(goodConfig, 1);
    }

    public void showSignStatus()
    {
        int num = 1;
        foreach (MallConfig current in this.goods)
        {
            GameObject gameObject = this.signAgin.transform.Find("Item" + num).gameObject;
            // An offer counts as bought when its goodsId appears as text in chargedGoods. A bought
            // offer shows "ok" and hides its buy button.
            if (Window_SignInPanel.detailSign.chargedGoods.IndexOf(current.goodsId + string.Empty) >= 0)
            {
                gameObject.transform.Find("btnLQ").gameObject.SetActive(false);
                gameObject.transform.Find("ok").gameObject.SetActive(true);
            }
            else
            {
                gameObject.transform.Find("btnLQ").gameObject.SetActive(true);
                gameObject.transform.Find("ok").gameObject.SetActive(false);
            }
            num++;
            if (num > 2)
            {
                break;
            }
        }
        if (this.GetTodaySignState() == 2)
        {
            this.signBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Called with the reward text after a sign-in or a re-sign. If today's offers were all bought,
    /// the grant is recorded as a paid re-sign, and the running total does not grow.
    /// </summary>
    public void PopJiangLi(string jieG)
    {
        if (this.GetTodaySignState() == 2)
        {
            Window_SignInPanel.detailSign.chargedResign = true;
        }
        if (!Window_SignInPanel.detailSign.chargedResign)
        {
            Window_SignInPanel.leijiSignUpCount++;
        }
        // Stamps today as the last sign-in, so that the redraw in Show moves today's cell and the
        // button out of the signable state.
        Window_SignInPanel.lastSign = new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME);
        Window_SignInPanel.Show();
        global::Demo.Common.View.Window_OpenGift.show(jieG, "恭喜您", "您已累计签到" + Window_SignInPanel.leijiSignUpCount + "天，获得了以下奖励", 0, new GlobalTaskQueue.DelegateTask(this.OnClose), global::Demo.Common.View.Window_OpenGift.titleType.congregation, "领 取");
    }

    /// <summary>
    /// Returns 3 after a paid re-sign. Otherwise, if already signed today, it compares the offer
    /// count with the number of '|' pieces in chargedGoods: equal gives 2 and different gives 1. If
    /// not signed today, it returns 0. With two offers, "101|102" gives 2, and an empty string
    /// splits into one piece and gives 1.
    /// </summary>
    public int GetTodaySignState()
    {
        int num = (this.goods != null) ? this.goods.Count : 0;
        DateTime dateTime = new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME);
        if (Window_SignInPanel.detailSign.chargedResign)
        {
            return 3;
        }
        if (dateTime.Date == Window_SignInPanel.lastSign.Date && num == Window_SignInPanel.detailSign.chargedGoods.Split(new char[]
        {
            '|'
        }).Length)
        {
            return 2;
        }
        if (dateTime.Date == Window_SignInPanel.lastSign.Date && num != Window_SignInPanel.detailSign.chargedGoods.Split(new char[]
        {
            '|'
        }).Length)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Static, so the VIP gift can show even when the sign-in panel is closed.
    /// </summary>
    public static void PopVipPresents(string result)
    {
        global::Demo.Common.View.Window_OpenGift.show(result, "恭喜", "恭喜您获得贵族每日礼包！", 0, null, global::Demo.Common.View.Window_OpenGift.titleType.congregation, "领 取");
    }
}
