/*
 * One row in the multiplier upgrade list. SetInfo fills in the multiplier, price and gift labels,
 * clears every state marker, then shows one of three states: 0 is unlocked, 1 is current and
 * buyable, 2 is future. Only state 1 enables the background collider, enlarges the row and hooks
 * up the buy button. The buy button sends a purchase request when the player's shells cover the
 * stored price; otherwise it offers to open the mall.
 */
using UnityEngine;


/// <summary>
/// 炮倍升级的一个条目.
/// </summary>
public class PaoBeishuItem : MonoBehaviour {
    public GameObject bg;
    public UILabel paoBeiLabel;
    public UILabel jieSuoLabel;
    public GameObject giftItem;
    public GameObject priceBtn;
    public UISprite spritePao;
    public GameObject BuyButton;
    public GameObject stateAlready;
    public GameObject stateCurrent;
    public GameObject stateFuture;
    /// <summary>
    /// Price saved by the last SetInfo call and compared against shells when the player buys.
    /// </summary>
    private long paoPrice;
    // Use this for initialization
    void Start() {

    }

    private void notEnoughCallback3(GameObject button) {
        Demo.Common.View.Window_Mall.AutoShow(13, false);
    }

    /// <summary>
    /// 购买按钮动作
    /// </summary>
    void OnBuyButton(GameObject go) {
        if (Demo.Buyu.View.NewbieGuide.newbieTips())
        {
            return;
        }
        if (Demo.Common.Model.UserInfo.Role.shell >= paoPrice)
        {
            //钻石足够，直接售卖
            Demo.Common.Network.PackSender.Send_CMD_BUY_CANNONMULTIPLE_REQ();
        }
        else
        {
            //钻石不够，跳转到商城界面
            Demo.Common.View.MessageBox.Show("提示", "钻石不足", 4,
                   "取消", null, null, "充值", notEnoughCallback3, null, string.Empty);
        }
    }

    public void SetInfo(int beishu , long price , long song,int state) {
        paoBeiLabel.text = beishu.ToString();
        priceBtn.transform.Find("priceLabel").GetComponent<UILabel>().text = price.ToString();
        giftItem.transform.Find("CoinNum").GetComponent<UILabel>().text = song.ToString();
        stateAlready.SetActive(false);
        stateCurrent.SetActive(false);
        stateFuture.SetActive(false);
        giftItem.SetActive(false);
        priceBtn.SetActive(false);
        // The collider is disabled by default, so only the current row can be clicked.
        bg.GetComponent<Collider>().enabled = false;
        paoPrice = price;
        // Any state value other than 0, 1 or 2 leaves every marker, the gift and the price hidden.
        if (state == 0) {
            //已解锁
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            stateAlready.SetActive(true);
        } else if (state == 1) {
            bg.GetComponent<Collider>().enabled = true;
            gameObject.transform.localScale=new Vector3(1.02f,1.05f,1);
            // The red outline colour is set only in this branch, and the other branches do not
            // reset it.
            paoBeiLabel.effectColor = Demo.Lib.ColorUtil.GetColorByString("A70808FF");
            jieSuoLabel.effectColor = Demo.Lib.ColorUtil.GetColorByString("A70808FF");
            giftItem.SetActive(true);
            priceBtn.SetActive(true);
            stateCurrent.SetActive(true);
            // The handler is assigned rather than added, so calling SetInfo again does not stack
            // handlers.
            UIEventListener.Get(BuyButton).onClick = OnBuyButton;
        } else if (state == 2) {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            giftItem.SetActive(true);
            stateFuture.SetActive(true);
            priceBtn.SetActive(true);
        }
    }
}
