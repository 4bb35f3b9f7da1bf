/*
 * Shows one reward entry from an "id:count" string: the item icon, a frame chosen by the item's
 * FrameLevel, and a count label. Clicking it opens the item info view for that id and count.
 */
using System;
using Msg;
using DG.Tweening;
using UnityEngine;
using SOLMEREN.Lib;

public class HongBaoRewardInfo : UnityEngine.MonoBehaviour
{
    public UISprite Sp_Icon;
    public UISprite Sp_Bg;
    public UILabel Lbl_Number;
    int id;
    int Number;

    public int SetUI(string data)
    {
        // Needs at least two colon-separated fields; a missing or non-numeric count makes
        // int.Parse throw.
        string[] detailinfo = data.Split(':');
        id = int.Parse(detailinfo[0]);
        Sp_Icon.spriteName = SOLMEREN.Lib.ViewUtil.GetItemImage(id);
        var roleConfig = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(id);
        Sp_Bg.spriteName = SOLMEREN.Lib.ViewUtil.GetImageByFrameType(roleConfig.FrameLevel);
        Number = int.Parse(detailinfo[1]);
        // Integer division by ten thousand: a count of 25000 gives 2 and shows "2万", while 9999
        // gives 0 and the raw text "9999" is shown.
        int number = Number / 10000;
        if (number > 0)
        {
            Lbl_Number.text = number.ToString() + "万";
        }
        else
        {
            Lbl_Number.text = detailinfo[1];
        }
        UIEventListener.Get(this.gameObject).onClick = OnShowInfoClick;
        return Number;
    }

    void OnShowInfoClick(GameObject o)
    {
        SOLMEREN.Common.Cfg_Item item = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(id);
        SOLMEREN.UserInfo.UserInfoController.Instance.ShowItemInfo(item,true,Number);
    }

}
