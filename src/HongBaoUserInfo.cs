/*
 * Fills one friend row: nickname, the friend's Mul over the max passed in (30 and 100 show
 * "30倍/100倍", the first part highlighted), and a sprite named by the Vip value.
 */
using SOLMEREN.Common;
using UnityEngine;

public class HongBaoUserInfo : MonoBehaviour
{
    #region 属性
    public UILabel Lbl_Name;

    public UILabel Lbl_Paobei;

    public UISprite Sp_Vip;
    #endregion

    #region 方法
    //设置
    public void SetUI(Msg.ShareUserInfo data, int max = 0)
    {
        Lbl_Name.text = data.NickName;
        Lbl_Paobei.text = "[ffe118ff]" + data.Mul.ToString() + "倍[ffffffff]/" + max.ToString() + "倍";
        Sp_Vip.spriteName = data.Vip.ToString();
    }

    #endregion
}
