/*
 * Fills one Vip reward row from "vip:itemId:count": the sprite is named by the first part, and the
 * label shows the item name and count.
 */
using System;
using SOLMEREN.Common;
using UnityEngine;

public class ShareFriendComponent2 : MonoBehaviour
{
    #region 属性
    public UISprite Sp_Vip;

    public UILabel Lbl_Reward;
    #endregion

    #region 方法
    public void SetUI(string data)
    {
        var split = data.Split(':');
        Sp_Vip.spriteName = split[0];
        Lbl_Reward.text = "[e05a00]送您[a25de2]" + CfgModel.Instance.GetItemName(Int32.Parse(split[1])) + "X" + split[2];
    }
    #endregion
}
