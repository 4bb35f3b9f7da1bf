/*
 * Crafting window that combines two ingredient items into a target card item. Start runs
 * RefreshInfo, which is public and takes an optional delay and toast text. RefreshInfo reads held
 * counts from UserItems and shows each in a green or red label depending on whether it meets the
 * need of 6. It also enables or disables the submit button. OnSubmit requests as many cards as
 * both counts allow and turns on the crafting effect, which the next RefreshInfo hides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Model;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Network;

public class Window_HeCheng : MonoBehaviour
{
    public static GameObject instance = null;

    public GameObject SubmitBtn;

    public GameObject closeBtn;

    public UILabel suipianNumGreen;
    public UILabel hongshanhuNumGreen;
    public UILabel suipianNumRed;
    public UILabel hongshanhuNumRed;
    public UILabel duobaokaNum;

    public UISprite spriteSuiPian1;
    public UISprite spriteSuiPian2;

    public UISprite spriteHongShanHu1;
    public UISprite spriteHongShanHu2;

    public UISprite spriteDuoBaoKa;

    public UILabel labelTips;

    public GameObject xiaoguo;


    /// <summary>
    /// Both ingredients need 6 per card. RefreshInfo uses these to judge the counts, and OnSubmit
    /// uses them to divide the counts.
    /// </summary>
    private const int hongshanhuNeed = 6;	// 合成多宝卡需要的红闪少的数量
    private const int suipianNeed = 6;	// 合成多宝卡需要的碎片的数量

    private int DuoBaoKaId = 15;	// 多宝卡道具id
    private int SuiPianId = 16;		// 碎片道具id
    private int HongShanHuId = 17;	// 红闪虎道具id

    void Start()
    {
        StartCoroutine(RefreshInfo());	// 刷新数据

        UIEventListener.Get(SubmitBtn).onClick = OnSubmit;
        UIEventListener.Get(closeBtn).onClick = Close;
    }

    /// <summary>
    /// 刷新碎片数据
    /// </summary>
    /// <returns></returns>
    public IEnumerator RefreshInfo(float delay = 0, string reason = "")
    {
        // Waits delay seconds first (0 by default) and toasts reason only when it is not empty.
        yield return new WaitForSeconds(delay);
        if (reason != string.Empty)
        {
            MessageToast.Show(reason, MessageToast.speed.normal, "[73BDEE]");
        }

        duobaokaNum.text = UserItems.GetCountById(DuoBaoKaId).ToString();

        suipianNumGreen.text = UserItems.GetCountById(SuiPianId).ToString();
        hongshanhuNumGreen.text = UserItems.GetCountById(HongShanHuId).ToString();

        // Green and red labels carry the same count; only the visibility chosen below differs.
        suipianNumRed.text = UserItems.GetCountById(SuiPianId).ToString();
        hongshanhuNumRed.text = UserItems.GetCountById(HongShanHuId).ToString();

        // Each sprite is named after the looked-up item's ID as text.
        spriteHongShanHu1.spriteName = spriteHongShanHu2.spriteName = Items.getItemById(HongShanHuId).ID.ToString();
        spriteSuiPian1.spriteName = spriteSuiPian2.spriteName = Items.getItemById(SuiPianId).ID.ToString();
        spriteDuoBaoKa.spriteName = Items.getItemById(DuoBaoKaId).ID.ToString();

        // A count of at least 6 shows the green label and fewer shows red, e.g. 5 fragments show
        // red.
        if (UserItems.GetCountById(SuiPianId) >= suipianNeed)
        {
            suipianNumGreen.gameObject.SetActive(true);
            suipianNumRed.gameObject.SetActive(false);
        }
        else
        {
            suipianNumGreen.gameObject.SetActive(false);
            suipianNumRed.gameObject.SetActive(true);
        }

        if (UserItems.GetCountById(HongShanHuId) >= hongshanhuNeed)
        {
            hongshanhuNumGreen.gameObject.SetActive(true);
            hongshanhuNumRed.gameObject.SetActive(false);
        }
        else
        {
            hongshanhuNumGreen.gameObject.SetActive(false);
            hongshanhuNumRed.gameObject.SetActive(true);
        }

        if (UserItems.GetCountById(HongShanHuId) >= hongshanhuNeed && UserItems.GetCountById(SuiPianId) >= suipianNeed)
        {
            labelTips.text = "[408C0DFF]可合成[-]";
            labelTips.transform.Find("Sprite").gameObject.SetActive(true);
            SubmitBtn.GetComponent<UISprite>().color = new Color(1, 1, 1);
            // A centred collider makes the button tappable. The else branch moves it 10000 units
            // out on every axis so taps miss it while the component stays enabled, and greys the
            // sprite.
            SubmitBtn.GetComponent<BoxCollider>().center = Vector3.zero;
        }
        else
        {
            labelTips.text = "[3A85C8FF]道具不足[-]";
            labelTips.transform.Find("Sprite").gameObject.SetActive(false);
            SubmitBtn.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
            SubmitBtn.GetComponent<BoxCollider>().center = Vector3.one * 10000;
        }

        // Hides the crafting effect that OnSubmit turns on.
        xiaoguo.SetActive(false);
    }

    public static Window_HeCheng GetOne()
    {
        if (Window_HeCheng.instance == null)
        {
            return null;
        }

        return Window_HeCheng.instance.GetComponent<Window_HeCheng>();
    }

    public static void show()
    {
        if (Window_HeCheng.instance == null)
        {
            GameObject res = ResManager.getOne().Load(ResKey.Common_Window_HeChengPanel, string.Empty) as GameObject;
            Window_HeCheng.instance = UnityEngine.Object.Instantiate<GameObject>(res);
            Window_HeCheng.instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            Window_HeCheng.instance.transform.localPosition = Vector3.zero;
            Window_HeCheng.instance.transform.localScale = Vector3.one;
            Window_HeCheng.instance.transform.localEulerAngles = Vector3.zero;            
        }
        // Created once, then reused; each call assigns a fresh panel depth and sorting order 400.
        Window_HeCheng.instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
        Window_HeCheng.instance.GetComponent<UIPanel>().sortingOrder = 400;
    }

    /// <summary>
    /// 提交合成请求
    /// </summary>
    /// <param name="button"></param>
    public void OnSubmit(GameObject button)
    {
        int suipianCount = UserItems.GetCountById(SuiPianId);
        int hongShanHuCount = UserItems.GetCountById(HongShanHuId);

        // Integer division gives whole cards per ingredient, and the smaller result limits the
        // batch, e.g. 13 fragments and 20 of the other give min(2, 3) = 2.
        int makeCount = Mathf.Min((suipianCount / suipianNeed), (hongShanHuCount / hongshanhuNeed));

        hechengInfo tempInfo = new hechengInfo();
        tempInfo.targetCount = makeCount;
        tempInfo.targetItemId = DuoBaoKaId;

        // The effect and sound start as the request is sent; the counts are not refreshed here.
        xiaoguo.SetActive(true);
        SoundCommon.PlayForgePao();

        PackSender.Send_CMD_ITEM_HECHENG_REQ(tempInfo);
    }

    /// <summary>
    /// 关闭合成界面
    /// </summary>
    /// <param name="go"></param>
    private void Close(GameObject go)
    {
        // Clearing the static field first lets show create a new window next time.
        Window_HeCheng.instance = null;
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
