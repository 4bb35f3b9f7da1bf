/*
 * One day cell in the sign-in panel: SetData writes the day number into its label, and SetState
 * shows at most one of three overlay objects and recolours that label.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
/// <summary>
/// 签到面板item
/// </summary>
public class Window_SignInItem : MonoBehaviour
{
    public UILabel dayNum;
    public GameObject nextDay;
    public GameObject purpleDay;
    public GameObject changeDay;

    public void SetData(int y)
    {
        dayNum.text = y + "";
    }

    /// <summary>
    /// 设置当前天的状态
    /// </summary>
    /// <param name="state"></param>
    public void SetState(int state)
    {
        // State 1 shows nextDay, 2 shows changeDay and 3 shows purpleDay, and any other value
        // hides all three. Every case sets all three objects, so a cell given a new state never
        // keeps its old overlay. State 3 and the default case use the same label colour.
        switch (state)
        {
            case 1:
                nextDay.SetActive(true);
                purpleDay.SetActive(false);
                changeDay.SetActive(false);
                dayNum.color = ColorUtil.GetColorByString("FFFFFFFF");
                break;
            case 2:
                nextDay.SetActive(false);
                purpleDay.SetActive(false);
                changeDay.SetActive(true);
                dayNum.color = ColorUtil.GetColorByString("BB8556FF");
                break;
            case 3:
                nextDay.SetActive(false);
                purpleDay.SetActive(true);
                changeDay.SetActive(false);
                dayNum.color = ColorUtil.GetColorByString("845A45FF");
                break;
            default:
                nextDay.SetActive(false);
                purpleDay.SetActive(false);
                changeDay.SetActive(false);
                dayNum.color = ColorUtil.GetColorByString("845A45FF");
                break;
        }
    }
}
