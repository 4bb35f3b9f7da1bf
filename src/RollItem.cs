using UnityEngine;
using SOLMEREN.Lib;

/// <summary>
/// 滚动项（1个1个）
/// plz mount on 滚动项
/// push into the ColumnScroll List（每行surialIndex赋值时使用）
/// </summary>
public class RollItem : MonoBehaviour
{
    //图片
    private UILabel sprite;
    //是否应该启用图片
    public void SetColorA(bool isTrue)
    {
        // Label tint for a reel digit: true dims it with the FFFFFF98 alpha, false shows it fully
        // white.
        sprite =GetComponent<UILabel>();
        sprite.color = ColorUtil.GetColorByString(isTrue ? "FFFFFF98" : "FFFFFFFF");
    }


    // Use this for initialization
    void Start()
    {
    }
}
