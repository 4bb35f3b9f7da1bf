/*
 * Fills one leaderboard row with the nickname, VIP badge, rank and score that Window_RankingPanel
 * passes in, each written to its own child widget.
 */
using UnityEngine;

public class Window_RankingItem : MonoBehaviour {
    public UISprite rankSprite;
    public UILabel rankLabel;
    public GameObject PlayerItem;
    public UILabel scoreLabel;
    public GameObject mDi_2;
    public GameObject mAward;

    public void SetNick(string Nick)
    {
        PlayerItem.transform.Find("Nick").GetComponent<UILabel>().text = Nick;
    }
    public void SetVipLevel(int VipLevel)
    {
        PlayerItem.GetComponent<UISprite>().spriteName = "vip" + VipLevel;
    }
    /// <summary>
    /// Ranks below 4, zero included, show a numbered sprite (rank 2 uses "image_rank_2") plus the
    /// mDi_2 background. Higher ranks show the number as text. mAward is hidden in both cases.
    /// </summary>
    public void SetRank(int Rank)
    {
        if (Rank < 4)
        {
            rankSprite.gameObject.SetActive(true);
            rankLabel.gameObject.SetActive(false);
            mDi_2.SetActive(true);
            rankSprite.spriteName = "image_rank_" + Rank;
            mAward.SetActive(false);
        }
        else
        {
            rankSprite.gameObject.SetActive(false);
            rankLabel.gameObject.SetActive(true);
            mDi_2.SetActive(false);
            mAward.SetActive(false);
            rankLabel.text = Rank + "";
        }
    }
    public void SetCoinOrFishScore(long Score)
    {
        scoreLabel.text = Score + "";
    }
}
