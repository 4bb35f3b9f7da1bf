/*
 * Manages a row of menu icons on a background. Start registers the static Instance and sends two
 * config requests. ReSetMenuList shows or hides one icon, then resizes the background and shows
 * the big icon to match how many children are active. OnTweenFinished flips Enabled after each
 * tween.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.Network;

public class ProcMenuListBg_NoobIcon : MonoBehaviour
{
    private static ProcMenuListBg_NoobIcon instance;
    [HideInInspector]
    public bool Enabled = false;
    public float relativeValuesByGrid_Bg;//图标左右与背景间距的的偏移值
    public GameObject[] ChildIconArray;// where x is index & value is gameobject
    public UIGrid myUIGrid;//grid

    public UISprite Bg;
    [HideInInspector]
    public bool IsBigIconShow = false;
    public UISprite BigIcon_Sprite;//左边大的新手图标
    public UILabel BigIcon_Label;//左边大的文字
    public bool IsFirstPoint = false;//位置是否刚刚开始初始化
    public UIPlayTween PT;

    public static ProcMenuListBg_NoobIcon Instance
    {
        get { return instance; }
    }

    // Use this for initialization
    void Start()
    {
        instance = this;
        IsFirstPoint = true;

        PackSender.Send_CMD_TASK_7DAYS_CONFIG_REQ();
        PackSender.Send_CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REQ();
    }

    public void OnTweenFinished()
    {
        Enabled = !Enabled;
        IsFirstPoint = true;
    }

    /// <summary>
    /// Out-of-range indexes and calls that change nothing return early. Width is cellWidth for each
    /// visible icon plus the offset on each side: cellWidth 100, 3 visible and offset 20 give 340,
    /// truncated to int. The big icon and label show only while at least one icon is visible.
    /// </summary>
    public void ReSetMenuList(int IconIndex, bool Show)
    {
        if (IconIndex >= ChildIconArray.Length || IconIndex < 0) return;

        //当状态一样的时候就不用做什么了
        if (Show == ChildIconArray[IconIndex].activeSelf) return;

        //先操作显示与不显示
        ChildIconArray[IconIndex].SetActive(Show);

        //显示的数量不同所以背景的大小不同,计算出相对于不同的尺寸                
        int VisibleNum = GetChildIconVisibleNum();
        float NewBgWidth = myUIGrid.cellWidth * VisibleNum + relativeValuesByGrid_Bg * 2;
        Bg.width = (int)NewBgWidth;
        IsBigIconShow = (VisibleNum > 0) ? true : false;
        BigIcon_Sprite.enabled = IsBigIconShow;
        BigIcon_Label.enabled = IsBigIconShow;

        // Asks UIGrid to lay out its children again on its next update.
        myUIGrid.repositionNow = true;
    }

    /// <summary>
    /// Counts every active direct child of this transform, not only the ones in ChildIconArray.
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
