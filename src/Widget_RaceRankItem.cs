/*
 * Fills one race ranking row with score, rank and a remaining-bullet bar. The player's own row
 * gets red styling and up or down arrows; other rows are blue.
 */
using System;
using UnityEngine;

public class Widget_RaceRankItem : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject selfFx;
    public UISprite spriteJinDu;
    public UISprite spriteRank;

    public GameObject spriteUp;
    public GameObject spriteDown;
    public GameObject labelEnd;

    public UILabel labelScore;
    public UILabel labelRank;

    public int maxBulletNum = 800;

    public void SetInfo(Int64 score, int bullet, int rank, int up = 0, bool isSelf = false)
    {
        if (!isSelf)
        {
            spriteUp.SetActive(false);
            spriteDown.SetActive(false);
            selfFx.SetActive(false);
            spriteRank.spriteName = "paimingmingci-lan";
            spriteJinDu.spriteName = "zidanshengyujindutiao-lan";

                
        }
        else
        {
            selfFx.SetActive(true);
            spriteRank.spriteName = "paimingmingci-hong";
            spriteJinDu.spriteName = "zidanshengyujindutiao-hong";
            // Any other up value, such as 0, leaves the arrows as they were.
            if (up == 1)
            {
                spriteUp.SetActive(true);
                spriteDown.SetActive(false);
            }
            else if (up == -1)
            {
                spriteUp.SetActive(false);
                spriteDown.SetActive(true);
            }
        }

        // With no bullets left, the end label shows and both arrows hide, overriding the choice
        // above.
        if (bullet <= 0)
        {
            labelEnd.SetActive(true);
            spriteUp.SetActive(false);
            spriteDown.SetActive(false);

        }
        else
        {
            labelEnd.SetActive(false);
        }

        // The bar scale grows to the largest count seen, so the width runs from 50 to 200 with
        // integer division: 400 of 800 gives 50 + 75 = 125.
        if (bullet > maxBulletNum)
        {
            this.maxBulletNum = bullet;
        }

        labelScore.text = score + "";
        labelRank.text = rank + "";

        spriteJinDu.width = 50 + bullet * 150 / maxBulletNum;
    }
}
