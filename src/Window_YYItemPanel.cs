/*
 * Drives one reward entry of a YY activity: three reward icons with counts, one of three
 * requirement labels, and a claim button in one of three states. The owner sets it up through
 * showType, setDetailNum, showData and showBtn. The values stored by showType and setDetailNum
 * decide which request the claim button sends.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using Demo.Common;

public class Window_YYItemPanel : MonoBehaviour
{

    public GameObject[] rewardIcons;
    public GameObject[] rewardNames;

    public GameObject getBtn;
    public GameObject grayBtn;
    public GameObject alreBtn;

    public GameObject loginLab;
    public GameObject paobeiLab;
    public GameObject levelLab;

    public static GameObject instance = null;

    private int typeId;
    private int currentId;

    void Start()
    {
        UIEventListener.Get(getBtn).onClick = OnSubmit;
    }
    /// <summary>
    /// 0 shows the gray button, 1 the claimable button and 2 the already-claimed button; other
    /// values change nothing.
    /// </summary>
    public void showBtn(int state)
    {
        switch (state)
        {
            case 0:
                getBtn.SetActive(false);
                grayBtn.SetActive(true);
                alreBtn.SetActive(false);
                break;
            case 1:
                getBtn.SetActive(true);
                grayBtn.SetActive(false);
                alreBtn.SetActive(false);
                break;
            case 2:
                getBtn.SetActive(false);
                grayBtn.SetActive(false);
                alreBtn.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Fills all three requirement labels with num using NGUI color markup, and showType picks
    /// which one is visible. num is also sent as the id for type 1 and 2 claims.
    /// </summary>
    public void setDetailNum(int num)
    {
        currentId = num;
        loginLab.GetComponent<UILabel>().text = "[2D61B0FF]累计登录 [DE0400FF]" + num + "[-] [2D61B0FF]天[-]";
        paobeiLab.GetComponent<UILabel>().text = "[2D61B0FF]解锁 [DE0400FF]" + num + "[-] [2D61B0FF]倍炮[-]";
        levelLab.GetComponent<UILabel>().text = "[2D61B0FF]YY等级达到 [DE0400FF]" + num + "[-] [2D61B0FF]级[-]";
    }
    public void showData(string reward)
    {
        // Expects the reward string to parse to at least three items, and at least three icon and
        // name objects; each item's image id becomes the icon's sprite name.
        List<CommonItemNum> rewardList = ArrayUtil.GetItemList(reward);
        for (int i = 0; i < 3; i++)
        {
            rewardIcons[i].GetComponent<UISprite>().spriteName = (Items.getItemById(rewardList[i].itemId).ImgID).ToString();
            rewardNames[i].GetComponent<UILabel>().text = rewardList[i].itemNum.ToString();
        }
    }
    public void showType(int state)
    {
        typeId = state;
        switch (state)
        {
            case 0:
                loginLab.SetActive(true);
                paobeiLab.SetActive(false);
                levelLab.SetActive(false);
                break;
            case 1:
                loginLab.SetActive(false);
                paobeiLab.SetActive(true);
                levelLab.SetActive(false);
                break;
            case 2:
                loginLab.SetActive(false);
                paobeiLab.SetActive(false);
                levelLab.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Type 0 claims the login reward with no id; types 1 and 2 send currentId. Only getBtn is
    /// wired to this handler; the gray and claimed buttons get no click handler here.
    /// </summary>
    void OnSubmit(GameObject go)
    {
        switch (typeId)
        {
            case 0:
                PackSender.Send_CMD_YY_LOGIN_REWARD_REQ();
                break;
            case 1:
                PackSender.Send_CMD_YY_MULTIPLE_REWARD_REQ(currentId);
                break;
            case 2:
                PackSender.Send_CMD_YY_YYLEVEL_REWARD_REQ(currentId);
                break;
        }

    }

}
