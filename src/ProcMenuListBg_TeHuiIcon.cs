/*
 * Runs a second icon row with the same logic as ProcMenuListBg_NoobIcon. Start registers this
 * object as Instance and sends three first-charge requests. ReSetMenuList toggles one icon and
 * resizes the background and big icon to the active count. OnTweenFinished flips Enabled after
 * each tween.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.Network;

public class ProcMenuListBg_TeHuiIcon : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so Instance is null before any object starts and afterwards points at the most
    /// recently started one.
    /// </summary>
    private static ProcMenuListBg_TeHuiIcon instance;
    [HideInInspector]
    public bool Enabled = false;
    public float relativeValuesByGrid_Bg;//图标左右与背景间距的的偏移值
    public GameObject[] ChildIconArray;// where x is index & value is gameobject
    public UIGrid myUIGrid;//grid

    public UISprite Bg;
    [HideInInspector]
    public bool IsBigIconShow = false;
    public UISprite BigIcon_Sprite;//左边大的图标
    public UILabel BigIcon_Label;//左边大的文字
    public bool IsFirstPoint = false;//位置是否刚刚开始初始化
    public UIPlayTween PT;

    public static ProcMenuListBg_TeHuiIcon Instance
    {
        get { return instance; }
    }

    // Use this for initialization
    void Start()
    {
        instance = this;
        IsFirstPoint = true;

        PackSender.Send_CMD_FIRSTCHARGE_7DAYS_USERINFO_REQ();
        PackSender.Send_CMD_GET_FIRSTCHARGE_LIST_REQ();
        PackSender.Send_CMD_FIRSTCHARGE_BIGREWARD_OPENCLOSE_REQ();
    }

    public void OnTweenFinished()
    {
        Enabled = !Enabled;
        IsFirstPoint = true;
    }

    public void ReSetMenuList(int IconIndex, bool Show)
    {
        // Bounds and no-change checks come first. Width is cellWidth times the visible icons plus
        // the side offset twice: cellWidth 80, 2 visible and offset 15 give 80 × 2 + 2 × 15 = 190.
        if (IconIndex >= ChildIconArray.Length || IconIndex < 0) return;

        //当状态一样的时候就不用做什么了
        if (Show == ChildIconArray[IconIndex].activeSelf) return;

        //先操作显示与不显示
        ChildIconArray[IconIndex].SetActive(Show);

        //显示的数量不同所以背景的大小不同,计算出相对于不同的尺寸                
        int VisibleNum = GetChildIconVisibleNum();
        float NewBgWidth = myUIGrid.cellWidth * VisibleNum + relativeValuesByGrid_Bg * 2;
        Bg.width = (int)NewBgWidth;
        // When no icon is visible, the big sprite and label are hidden.
        IsBigIconShow = (VisibleNum > 0) ? true : false;
        BigIcon_Sprite.enabled = IsBigIconShow;
        BigIcon_Label.enabled = IsBigIconShow;

        myUIGrid.repositionNow = true;
    }

    /// <summary>
    /// Any active child of this transform counts, whether or not it is listed in ChildIconArray.
    /// </summary>
    public int GetChildIconVisibleNum()
    {
        int VisibleNum = 0;
        foreach (Transform transform in this.transform)
        {
            if (transform.gameObject.activeSelf) VisibleNum++;
        }
        return VisibleNum;
    }
}
