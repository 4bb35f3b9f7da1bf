/*
 * Fills one cannon entry of the unlock panel and handles buying it. SetInfo toggles the lock and
 * price visuals and shows "???" for price and gift unless details are shown. It wires the buy
 * button only when details are shown, lights the reminder effect when the cannon is locked and
 * affordable, and calls xingxing to clone star sprites in counts taken from Cannons. OnBuyButton
 * sends the unlock request when the diamonds cover the config's NoLimitWorth. Otherwise it opens a
 * message box whose recharge button opens the mall, and in both cases it closes the unlock panel.
 */
using UnityEngine;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;

public class PaoGoods : MonoBehaviour {
    public UILabel labelName, labelPrice;
    public GameObject suo;
    public UILabel labelGift;
    public UISprite spritePao;
    public GameObject labelLocked; //点击解锁
    public GameObject spriteHuoBi; //钻石符号
    public UISprite spriteXunzhang; //勋章
    public GameObject BuyButton;
    public int paoId;
    public GameObject TixingXiaoguo;
    void Start () {
        
    }
    private void notEnoughCallback3(GameObject button)
    {
        // 弹充值面板
        Window_Mall.AutoShow(13,false);
    }
    private void OnBuyButton(GameObject go)
    {
        CannonBaseConfig conf = Cannons.getCannonById(paoId);
        // The comparison uses the config's NoLimitWorth, not the price that SetInfo displays.
        if (UserInfo.Role.shell >= conf.NoLimitWorth)
        {
            DebugLog.Info("发包解锁" + paoId);
            PackSender.Send_CMD_BUY_NOLIMITCANNON_REQ(paoId);
        }
        else
        {
            DebugLog.Info("打开面板");
            Demo.Common.View.MessageBox.Show("提示", "钻石不足", 4, "取消", null, null,
            "充值",notEnoughCallback3,
            null, string.Empty );
        }

        UnlockPaoPanel.GetOne().OnClose(null);
    }
    public void SetInfo(string name, long price, long gift, bool showSuo, int paoId,bool isShowDetail)
    {
        
        labelLocked.SetActive(!showSuo);
        labelPrice.gameObject.SetActive(showSuo);
        spriteHuoBi.SetActive(showSuo);
        labelGift.gameObject.SetActive(showSuo);
        labelName.text = name;
        labelPrice.text = isShowDetail == true?price.ToString():"???";
        labelGift.text = isShowDetail == true?gift.ToString():"???";
        suo.SetActive(showSuo);
        spritePao.spriteName = "base_" + paoId;
        spriteXunzhang.spriteName = Cannons.getXunzhangTupian(paoId);
        this.paoId = paoId;
        if(isShowDetail == true)
        {
            // Assigning replaces any earlier handler, so repeated SetInfo calls do not stack
            // clicks; assigning null makes the button ignore taps.
            UIEventListener.Get(BuyButton).onClick = OnBuyButton;
        }
        else {
            UIEventListener.Get(BuyButton).onClick = null;
        }
        // For example, a locked cannon with details shown, 500 diamonds and a price of 300 shows
        // the effect; with 200 diamonds the effect is hidden.
        if (isShowDetail == true && showSuo == true && UserInfo.Role.shell >= price){
             TixingXiaoguo.SetActive(true);// 加特效 如果炮锁
        } else
        {
            TixingXiaoguo.SetActive(false);
        }
        xingxing(paoId);
    }
    public void xingxing(int paoId)
    {
        GameObject obj = transform.Find("SpritePao/xingxing1/Sprite").gameObject;//布伙率
        GameObject obj2 = transform.Find("SpritePao/xingxing3/Sprite").gameObject;//狂暴率
        // Each count adds one clone, placed off to the side until the grid repositions it; the
        // template itself is hidden afterwards.
        for(int i = 0;i < Cannons.buhuolv(paoId);i++)
        {
            GameObject tempitem2 = GameObject.Instantiate(obj) as GameObject;
            tempitem2.transform.parent = obj.transform.parent;
            tempitem2.transform.localEulerAngles = Vector3.zero;
            tempitem2.transform.localPosition = new Vector3(4000, 2000, 0);
            tempitem2.transform.localScale = Vector3.one;
        }
        for (int i = 0; i < Cannons.kuangbaolv(paoId); i++)
        {
            GameObject tempitem2 = GameObject.Instantiate(obj2) as GameObject;
            tempitem2.transform.parent = obj2.transform.parent;
            tempitem2.transform.localEulerAngles = Vector3.zero;
            tempitem2.transform.localPosition = new Vector3(4000, 2000, 0);
            tempitem2.transform.localScale = Vector3.one;
        }
        obj.SetActive(false);
        // Setting repositionNow makes the UIGrid lay out its children again.
        obj.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        obj2.SetActive(false);
        obj2.transform.parent.GetComponent<UIGrid>().repositionNow = true;
    }
}
