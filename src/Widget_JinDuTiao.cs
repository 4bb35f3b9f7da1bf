/*
 * Each frame, draws a progress bar and its current and total labels from curr and total; the
 * setters only store values.
 */
using System.Linq;
using UnityEngine;
using Demo.Lib;


public class Widget_JinDuTiao : MonoBehaviour
{
    public UILabel labelCurr;
    public UILabel labelTotal;
    public UISprite spriteJindu;

    public float curr;
    public float total = 100;
    public int totalLength = 225;

    public void SetTotal(int t)
    {
        total = t;
    }

    public void SetCurr(int c)
    {
        curr = c;
    }

    void Update()
    {
        if (labelCurr == null) return;

        labelCurr.text = ((int)curr).ToString();
        labelTotal.text = ((int)total).ToString();

        // Below 1% the bar is hidden. Otherwise its width is the capped ratio times totalLength,
        // so 45 of 100 with 225 gives 101.
        if (curr / total < 0.01f)
        {
            spriteJindu.gameObject.SetActive(false);
        }
        else
        {
            spriteJindu.gameObject.SetActive(true);
            spriteJindu.width = (int)(Mathf.Min(curr / total, 1) * totalLength);
        }
        
    }
}
