/*
 * Fills one multiplier reward row from "mul:itemId:count"; e.g. "10:7:300" shows 10 as the unlock
 * multiplier and the name of item 7 with X300. All three parts are required.
 */
using System;
using UnityEngine;
using SOLMEREN.Common;

public class ShareFriendComponent1 : MonoBehaviour
{
    #region 属性
    public UILabel Lbl_PaoPei;

    public UILabel Lbl_Reward;
    #endregion

    #region 方法
    public void SetUI(string data)
    {
        var split = data.Split(':');
        Lbl_PaoPei.text = "[1874d4ff]解锁[1dca29ff]" + split[0] + "[1874d4ff]倍炮";
        Lbl_Reward.text = "[1874d4ff]送您[f6960d]"+CfgModel.Instance.GetItemName(Int32.Parse(split[1]))+"X"+split[2];
    }
    #endregion
}
