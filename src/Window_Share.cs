/*
 * Three-tab panel for share and invite rewards. Its data arrives from the server through static
 * setters before it opens. setShareStatus stores the status and, when sharing is allowed, requests
 * the share and invite configs that setShareConfig and setInviteConfig then store. Show refuses to
 * open while sharing is not allowed; otherwise it creates one panel, sets the player's key to the
 * role Id, and calls showContent, which rebuilds every tab from those static lists. The key is
 * submitted with OnSendKey or shared through SdkShare, and server results come back through
 * setInviteResult and setShareResult.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common.View;
using SdkConnect;
using Demo.Common.Model;
/// <summary>
/// 分享领取红包面板
/// </summary>
public class Window_Share : MonoBehaviour
{
    public GameObject LeftScroll1;
    public GameObject closeBtn;
    public GameObject inputPanel;
    public GameObject sendPanel;

    public GameObject LeftButton1;
    public GameObject LeftButton2;
    public GameObject LeftButton3;

    public GameObject ContentType1;
    public GameObject ContentType2;
    public GameObject ContentType3;

    public GameObject ContentType1MyRedBagKeyLabel;
    public GameObject ContentType1CopyButton;
    public GameObject ContentType1OpenInputKeyButton;
    public GameObject ContentType1OpenShareKeyButton;
    public GameObject inputPanelCloseButton;
    public GameObject inputPanelInput;
    public GameObject inputPanelSubmitButton;
    public GameObject sendPanelCloseButton;
    public GameObject sendPanelSubmitButton1;
    public GameObject sendPanelSubmitButton2;
    public GameObject sendPanelMyRedBagKeyLabel;
    public GameObject sendPanelCopyButton;
    public GameObject ContentType2jifenLabel;
    public GameObject ContentType2GoodsItem;
    public GameObject ContentType2RoleBtn;
    public GameObject ContentType2RoleInfo;
    public GameObject ContentType3paobeiItem;
    public GameObject ContentType3vipItem;
    public static GameObject instance = null;
    /// <summary>
    /// Chooses which tab setCurrentLeftButton shows; Show sets it before every showContent.
    /// </summary>
    private ShareType showType;


    /// <summary>
    /// Clones made by the last showContent; they are destroyed and the list is cleared at the start
    /// of the next build, so rebuilds do not stack copies.
    /// </summary>
    private List<GameObject> cloneGameObject = new List<GameObject>();

    /// <summary>
    /// Static so the server setters can fill it before any panel exists; Show and showContent read
    /// canShare and parentUserid from it.
    /// </summary>
    private static ShareStatus shareStatus;
    private static List<ShareConfig> shareConfig;
    private static List<InviteConfig> inviteConfig;

    /// <summary>
    /// Set from UserInfo.Role.Id on each Show; it appears in both key labels, is copied to the
    /// clipboard, and is appended to share links.
    /// </summary>
    private static uint myRedBagKey;
    /// <summary>
    /// Mirrors shareStatus.canShare as it was when setShareStatus last ran.
    /// </summary>
    public static bool canShow;//是否具备本次分享/邀请状态

    void Start()
    {
        UIEventListener.Get(this.closeBtn).onClick = this.OnClose;

        UIEventListener.Get(this.LeftButton1).onClick = this.OnLeftButton1;
        UIEventListener.Get(this.LeftButton2).onClick = this.OnLeftButton2;
        UIEventListener.Get(this.LeftButton3).onClick = this.OnLeftButton3;

        // This copy button and sendPanelCopyButton both run OnCopyKey, so both copy the same key.
        UIEventListener.Get(this.ContentType1CopyButton).onClick = this.OnCopyKey;
        UIEventListener.Get(this.ContentType1OpenInputKeyButton).onClick = this.OnOpenInputPanel;
        UIEventListener.Get(this.ContentType1OpenShareKeyButton).onClick = this.OnOpenSendPanel;

        UIEventListener.Get(this.inputPanelCloseButton).onClick = this.OnCloseInputPanel;
        UIEventListener.Get(this.inputPanelSubmitButton).onClick = this.OnSendKey;

        UIEventListener.Get(this.sendPanelCloseButton).onClick = this.OnCloseSendPanel;
        UIEventListener.Get(this.sendPanelSubmitButton1).onClick = this.OnShareToPYQ;
        UIEventListener.Get(this.sendPanelSubmitButton2).onClick = this.OnShareToHY;
        UIEventListener.Get(this.sendPanelCopyButton).onClick = this.OnCopyKey;

        UIEventListener.Get(this.ContentType2RoleBtn).onClick = this.OnToggle;


    }

    /// <summary>
    /// Returns the Window_Share component of the open panel, or null when none is open, so server
    /// callbacks refresh the panel only while it is shown.
    /// </summary>
    public static Window_Share GetOne()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.GetComponent<Window_Share>();
    }

    //显示
    public static void Show(ShareType type = ShareType.lqhb)
    {
        // Returns without creating anything while sharing is not allowed, so the panel cannot open
        // until setShareStatus has reported canShare.
        if (!shareStatus.canShare)
        {
            return;
        }
        // Creation happens once per open panel: the prefab is placed under UI Root/Resolution with
        // zero position and rotation and unit scale, then the root panel and three sub-panels each
        // make their own call to PanelDepth.getDepth(), in this order.
        if (instance == null)
        {
            GameObject GetCurrentShareGO = ResManager.getOne().Load(ResKey.Common_Window_Share, string.Empty) as GameObject;
            instance = UnityEngine.GameObject.Instantiate(GetCurrentShareGO) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<Window_Share>().LeftScroll1.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<Window_Share>().inputPanel.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<Window_Share>().sendPanel.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        // The key and tab are set on every call, even when the panel already exists, and then the
        // content is rebuilt.
        myRedBagKey = UserInfo.Role.Id;
        instance.GetComponent<Window_Share>().showType = type;
        instance.GetComponent<Window_Share>().showContent();
    }

    public void showContent()
    {
        // Tab visibility is settled first; the rest rebuilds the lists of all three tabs, not only
        // the visible one.
        setCurrentLeftButton();
        // Clones from the previous build are destroyed here; when called through Show, GetOne() is
        // this same component.
        for (int i = 0; i < GetOne().cloneGameObject.Count; i++)
        {
            Destroy(GetOne().cloneGameObject[i]);
        }
        cloneGameObject.Clear();
        ContentType1MyRedBagKeyLabel.GetComponent<UILabel>().text = myRedBagKey.ToString();
        sendPanelMyRedBagKeyLabel.GetComponent<UILabel>().text = myRedBagKey.ToString();
        // A parentUserid above zero means a key was already redeemed. The input-key button is then
        // greyed out, its collider is disabled so it takes no clicks, and its label is changed.
        if (shareStatus.parentUserid > 0)
        {
            ContentType1OpenInputKeyButton.GetComponent<UISprite>().spriteName = "anniu-hui";
            ContentType1OpenInputKeyButton.GetComponent<BoxCollider>().enabled = false;
            ContentType1OpenInputKeyButton.transform.Find("Label").GetComponent<UILabel>().text = "已领取";
        }
        ContentType2jifenLabel.GetComponent<UILabel>().text = UserInfo.Role.sharePoint.ToString();
        // Each entry returned by MallGoods.getMallGoodsList(19) becomes one clone of the goods
        // template.
        List<MallConfig> list = MallGoods.getMallGoodsList(19);
        for (int i = 0; i < list.Count; i++)
        {

            GameObject goodGO = Instantiate(ContentType2GoodsItem) as GameObject;
            goodGO.transform.parent = ContentType2GoodsItem.transform.parent;
            // Clones are laid out left to right, 190 units apart, and each is 50 units taller than
            // the one before. For i = 2, the item sits 380 to the right, is 100 taller, and its
            // tips box moves up 100.
            goodGO.transform.localPosition = ContentType2GoodsItem.transform.localPosition + new Vector3(190 * i, 0, 0);
            goodGO.transform.localScale = Vector3.one;
            goodGO.transform.localEulerAngles = Vector3.zero;
            goodGO.SetActive(true);
            cloneGameObject.Add(goodGO);

            goodGO.GetComponent<UISprite>().height = ContentType2GoodsItem.GetComponent<UISprite>().height + i * 50;

            UILabel price = goodGO.transform.Find("price").GetComponent<UILabel>();
            price.text = list[i].costNum.ToString();
            List<CommonItemNum> detailList = ArrayUtil.GetItemList(list[i].detail);
            goodGO.transform.Find("tips").localPosition += new Vector3(0, i * 50, 0);
            // The tips box is sized for one line and grows 38 for each extra line, with each entry
            // row placed 38 higher than the last; three reward entries add 76.
            goodGO.transform.Find("tips").GetComponent<UISprite>().height += (detailList.Count - 1) * 38;
            GameObject tipitem = goodGO.transform.Find("tips/Sprite").gameObject;
            for (int j = 0; j < detailList.Count; j++)
            {
                GameObject itenGO = Instantiate(tipitem) as GameObject;
                itenGO.transform.parent = tipitem.transform.parent;
                itenGO.transform.localPosition = tipitem.transform.localPosition + new Vector3(0, j * 38, 0);
                itenGO.transform.localScale = Vector3.one;
                itenGO.transform.localEulerAngles = Vector3.zero;
                itenGO.SetActive(true);
                ItemInfo item = Items.getItemById(detailList[j].itemId);
                itenGO.transform.Find("Label").GetComponent<UILabel>().text = item.Name + " x " + detailList[j].itemNum;
                itenGO.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
            }
            // The row template and the whole tips box start hidden; OnTips shows the box while the
            // icon is hovered.
            tipitem.SetActive(false);
            goodGO.transform.Find("tips").gameObject.SetActive(false);
            // The first three goods each get their own chest sprite with the overlay hidden. The
            // fourth and any later goods reuse the third chest and show an overlay sprite, with
            // one overlay name for the fourth and another for the rest.
            switch (i)
            {
                case 0:
                    goodGO.transform.Find("icon").GetComponent<UISprite>().spriteName = "baoxiang-1";
                    goodGO.transform.Find("icon/Sprite").gameObject.SetActive(false);
                    break;
                case 1:
                    goodGO.transform.Find("icon").GetComponent<UISprite>().spriteName = "baoxiang-2";
                    goodGO.transform.Find("icon/Sprite").gameObject.SetActive(false);
                    break;
                case 2:
                    goodGO.transform.Find("icon").GetComponent<UISprite>().spriteName = "baoxiang-3";
                    goodGO.transform.Find("icon/Sprite").gameObject.SetActive(false);
                    break;
                case 3:
                    goodGO.transform.Find("icon").GetComponent<UISprite>().spriteName = "baoxiang-3";
                    goodGO.transform.Find("icon/Sprite").gameObject.SetActive(true);
                    goodGO.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "dizuoyin";
                    break;
                default:
                    goodGO.transform.Find("icon").GetComponent<UISprite>().spriteName = "baoxiang-3";
                    goodGO.transform.Find("icon/Sprite").gameObject.SetActive(true);
                    goodGO.transform.Find("icon/Sprite").GetComponent<UISprite>().spriteName = "dizuojin";
                    break;
            }
            // Hovering or clicking the icon shows or toggles its tips, and hovering the item shows
            // its tipsGet child. Clicking the item buys the MallConfig attached through
            // GameObjectData.
            UIEventListener.Get(goodGO.transform.Find("icon").gameObject).onHover = OnTips;
            UIEventListener.Get(goodGO.transform.Find("icon").gameObject).onClick = OnToggleTips;
            UIEventListener.Get(goodGO).onHover = OnBuyTips;
            GameObjectData.Get(goodGO).SetValue(list[i]);
            UIEventListener.Get(goodGO).onClick = OnBuy;
        }
        // The template is hidden only after cloning; clones are activated explicitly, so a later
        // rebuild from the hidden template still shows them.
        ContentType2GoodsItem.SetActive(false);
        // Separate counters stack the two invite lists independently, each row 80 below the
        // previous row of its type; entries with any other inviteType are skipped.
        int ContentType3paobeiItemCount = 0;
        int ContentType3vipItemCount = 0;
        for (int i = 0; i < inviteConfig.Count; i++)
        {
            if (inviteConfig[i].inviteType == 1)
            {
                GameObject paobeiGO = Instantiate(ContentType3paobeiItem) as GameObject;
                paobeiGO.transform.parent = ContentType3paobeiItem.transform.parent;
                paobeiGO.transform.localPosition = ContentType3paobeiItem.transform.localPosition + new Vector3(0, -80 * ContentType3paobeiItemCount, 0);
                paobeiGO.transform.localScale = Vector3.one;
                paobeiGO.transform.localEulerAngles = Vector3.zero;
                paobeiGO.SetActive(true);
                cloneGameObject.Add(paobeiGO);
                paobeiGO.transform.Find("beishu").GetComponent<UILabel>().text = inviteConfig[i].requirNum.ToString();
                paobeiGO.transform.Find("renshu").GetComponent<UILabel>().text = inviteConfig[i].completePlayer.ToString();
                List<CommonItemNum> list2 = ArrayUtil.GetItemList(inviteConfig[i].rewardList);
                // Only the first reward of an entry is shown; with no rewards, the count label and
                // its icon are hidden.
                if (list2.Count > 0)
                {
                    ItemInfo item2 = Items.getItemById(list2[0].itemId);
                    paobeiGO.transform.Find("num").GetComponent<UILabel>().text = "x " + list2[0].itemNum;
                    paobeiGO.transform.Find("num/Sprite").GetComponent<UISprite>().spriteName = item2.ImgID.ToString();
                }
                else
                {
                    paobeiGO.transform.Find("num").gameObject.SetActive(false);
                    paobeiGO.transform.Find("num/Sprite").gameObject.SetActive(false);
                }
                ContentType3paobeiItemCount++;
            }
            if (inviteConfig[i].inviteType == 2)
            {
                GameObject vipGO = Instantiate(ContentType3vipItem) as GameObject;
                vipGO.transform.parent = ContentType3vipItem.transform.parent;
                vipGO.transform.localPosition = ContentType3vipItem.transform.localPosition + new Vector3(0, -80 * ContentType3vipItemCount, 0);
                vipGO.transform.localScale = Vector3.one;
                vipGO.transform.localEulerAngles = Vector3.zero;
                vipGO.SetActive(true);
                cloneGameObject.Add(vipGO);
                // The VIP sprite name is built from requirNum, so requirNum 3 gives "vip3".
                vipGO.transform.Find("vip").GetComponent<UISprite>().spriteName = "vip" + inviteConfig[i].requirNum;
                vipGO.transform.Find("renshu").GetComponent<UILabel>().text = inviteConfig[i].completePlayer.ToString();
                List<CommonItemNum> list2 = ArrayUtil.GetItemList(inviteConfig[i].rewardList);
                if (list2.Count > 0)
                {
                    ItemInfo item2 = Items.getItemById(list2[0].itemId);
                    vipGO.transform.Find("num").GetComponent<UILabel>().text = "x " + list2[0].itemNum;
                    vipGO.transform.Find("num/Sprite").GetComponent<UISprite>().spriteName = item2.ImgID.ToString();
                }
                else
                {
                    vipGO.transform.Find("num").gameObject.SetActive(false);
                    vipGO.transform.Find("num/Sprite").gameObject.SetActive(false);
                }
                ContentType3vipItemCount++;
            }
        }

        ContentType3paobeiItem.SetActive(false);
        ContentType3vipItem.SetActive(false);
    }

    /// <summary>
    /// Turns off every tab marker, every content area and both popups, then enables the marker and
    /// content for showType; a type not listed leaves everything hidden. Because of this, each
    /// rebuild also closes the input and send popups.
    /// </summary>
    private void setCurrentLeftButton()
    {
        LeftButton1.transform.Find("current").gameObject.SetActive(false);
        LeftButton2.transform.Find("current").gameObject.SetActive(false);
        LeftButton3.transform.Find("current").gameObject.SetActive(false);
        ContentType1.SetActive(false);
        ContentType2.SetActive(false);
        ContentType3.SetActive(false);
        inputPanel.SetActive(false);
        sendPanel.SetActive(false);
        switch (showType)
        {
            case ShareType.lqhb:
                LeftButton1.transform.Find("current").gameObject.SetActive(true);
                ContentType1.SetActive(true);
                break;
            case ShareType.jfdh:
                LeftButton2.transform.Find("current").gameObject.SetActive(true);
                ContentType2.SetActive(true);
                break;
            case ShareType.djjl:
                LeftButton3.transform.Find("current").gameObject.SetActive(true);
                ContentType3.SetActive(true);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Tab buttons call the static Show rather than switching locally, which reruns the canShare
    /// check and rebuilds all content; the first tab relies on Show's default type.
    /// </summary>
    private void OnLeftButton1(GameObject go)
    {
        Show();
    }
    private void OnLeftButton2(GameObject go)
    {
        Show(ShareType.jfdh);
    }
    private void OnLeftButton3(GameObject go)
    {
        Show(ShareType.djjl);
    }

    private void OnCopyKey(GameObject go)
    {
        // Unity's TextEditor puts the key on the system clipboard by selecting all its text and
        // copying it.
        TextEditor textEditor = new TextEditor() { };
        textEditor.text = myRedBagKey.ToString();
        textEditor.SelectAll();
        textEditor.Copy();
        MessageToast.Show("已复制到剪切板", MessageToast.speed.normal, "[73BDEE]");
    }

    private void OnToggle(GameObject go)
    {
        ContentType2RoleInfo.SetActive(!ContentType2RoleInfo.activeSelf);
    }

    private void OnOpenInputPanel(GameObject go)
    {
        inputPanel.SetActive(true);
    }
    private void OnOpenSendPanel(GameObject go)
    {
        sendPanel.SetActive(true);
    }

    private void OnCloseInputPanel(GameObject go)
    {
        inputPanel.SetActive(false);
    }
    private void OnCloseSendPanel(GameObject go)
    {
        sendPanel.SetActive(false);
    }

    /// <summary>
    /// 点击关闭按钮事件
    /// </summary>
    /// <param name="button"></param>
    private void OnClose(GameObject button)
    {
        // Clearing the static reference first makes GetOne return null and lets the next Show
        // build a new panel.
        instance = null;
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Static so that setInviteResult, which arrives later from the server, can record the
    /// submitted key.
    /// </summary>
    static uint lastKey = 0;
    private void OnSendKey(GameObject go)
    {
        // uint.TryParse leaves lastKey at 0 on text that is not a valid unsigned number, including
        // negative values, and 0 is rejected the same way as an empty field.
        uint.TryParse(inputPanelInput.GetComponent<UIInput>().value, out lastKey);
        if (lastKey > 0)
        {
            PackSender.Send_CMD_INVITE_ACTIVE_REQ(lastKey);
        }
        else
        {
            MessageToast.Show("请输入正确的口令", MessageToast.speed.normal, "[73BDEE]");
        }
    }

    private void OnShareToPYQ(GameObject go)
    {
        if (shareConfig.Count > 0)
        {
            // Random.Range with ints excludes the upper bound, so any config in the list can be
            // picked; the uid parameter carries the player's key.
            ShareConfig temp = shareConfig[UnityEngine.Random.Range(0, shareConfig.Count)];
            SdkConnect.SdkShare.doShareToWXSTimeline(temp.title, temp.description, temp.url + "?uid=" + myRedBagKey);
        }
        else
        {
            MessageToast.Show("分享失败，分享数据不全", MessageToast.speed.normal, "[73BDEE]");
        }
    }
    /// <summary>
    /// Same as OnShareToPYQ, but sent through doShareToWXSSession.
    /// </summary>
    private void OnShareToHY(GameObject go)
    {
        if (shareConfig.Count > 0)
        {
            ShareConfig temp = shareConfig[UnityEngine.Random.Range(0, shareConfig.Count)];
            SdkConnect.SdkShare.doShareToWXSSession(temp.title, temp.description, temp.url + "?uid=" + myRedBagKey);
        }
        else
        {
            MessageToast.Show("分享失败，分享数据不全", MessageToast.speed.normal, "[73BDEE]");
        }
    }

    /// <summary>
    /// go is the goods icon, so the tips box is found on its parent, the goods clone.
    /// </summary>
    private void OnTips(GameObject go, bool h)
    {
        go.transform.parent.Find("tips").gameObject.SetActive(h);
    }
    private void OnToggleTips(GameObject go)
    {
        OnTips(go, !go.transform.parent.Find("tips").gameObject.activeSelf);
    }
    private void OnBuyTips(GameObject go, bool h)
    {
        go.transform.Find("tipsGet").gameObject.SetActive(h);
    }

    private void OnBuy(GameObject go)
    {
        // Reads back the MallConfig attached in showContent and buys one unit of it through
        // Window_Mall.
        MallConfig config = (MallConfig)GameObjectData.Get(go).Data;
        Window_Mall.OnBuy(config.goodsId, 1);
    }

    /// <summary>
    /// Entry point for the server status; when sharing is allowed, it immediately sends the share
    /// config and invite user detail requests.
    /// </summary>
    public static void setShareStatus(ShareStatus data)
    {
        shareStatus = data;
        canShow = shareStatus.canShare;
        if (shareStatus.canShare)
        {
            PackSender.Send_CMD_SHARE_CONFIG_REQ();
            PackSender.Send_CMD_INVITE_USERDETAIL_REQ();
        }
    }
    /// <summary>
    /// The list is stored as given; the share buttons and showContent read it directly.
    /// </summary>
    public static void setShareConfig(List<ShareConfig> data)
    {
        shareConfig = data;
    }
    public static void setInviteConfig(List<InviteConfig> data)
    {
        inviteConfig = data;
    }

    /// <summary>
    /// On success, the submitted key is recorded as parentUserid, a gift window shows the server's
    /// reason text, and an open panel is rebuilt so the input button appears greyed. On failure,
    /// the reason is shown as a toast.
    /// </summary>
    public static void setInviteResult(ResultResponse data)
    {
        if (data.isSuccessed == true)
        {
            shareStatus.parentUserid = lastKey;
            Window_OpenGift.show(data.reason, "恭喜获得", string.Empty, 0, null, Window_OpenGift.titleType.normal, "领 取");
            if (GetOne() != null)
                GetOne().showContent();
            return;
        }
        MessageToast.Show(data.reason, MessageToast.speed.normal, "[73BDEE]");
    }
    /// <summary>
    /// Same result handling as setInviteResult, but it changes no state and does not rebuild the
    /// panel.
    /// </summary>
    public static void setShareResult(ResultResponse data)
    {
        if (data.isSuccessed == true)
        {
            Window_OpenGift.show(data.reason, "恭喜获得", string.Empty, 0, null, Window_OpenGift.titleType.normal, "领 取");
            return;
        }
        MessageToast.Show(data.reason, MessageToast.speed.normal, "[73BDEE]");
    }

}
