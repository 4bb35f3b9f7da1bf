/*
 * Fills one row of a world-boss ranking from a WorldBossRankInfo record and its zero-based
 * position in the list.
 */
using UnityEngine;
using Msg;

namespace SOLMEREN.WorldBoss
{
public class WorldBossRankItem : MonoBehaviour 
{
    public GameObject Nick;
    public GameObject Rank;
    public GameObject VipLevel;
    public GameObject RewardGold;
    public GameObject AvatarId;

    /// <summary>
    /// All three rank displays are hidden first, then one set is turned back on. Positions 0 to 2
    /// get the sprite "image_rank_" + (rank+1) and a word sprite; any later position gets a plain
    /// number label. For example, rank 0 shows image_rank_1 with Word_guanjun, and rank 3 shows the
    /// label "4". The VIP sprite name is "vip" followed by the level, and the avatar sprite name is
    /// the AvatarID as text.
    /// </summary>
    public void SetData(WorldBossRankInfo data,int rank) {
        Nick.GetComponent<UILabel>().text = data.Nick;
        VipLevel.GetComponent<UISprite>().spriteName="vip"+data.VipLevel;
        RewardGold.GetComponent<UILabel>().text=data.RewardGold.ToString();
        AvatarId.GetComponent<UISprite>().spriteName = data.AvatarID.ToString();
        Rank.transform.Find("RankSprite").gameObject.SetActive(false);
        Rank.transform.Find("RankLabel").gameObject.SetActive(false);
        Rank.transform.Find("RankWord").gameObject.SetActive(false);
        Debug.Log(rank);
        if (rank >= 3)
        {
            Rank.transform.Find("RankLabel").gameObject.SetActive(true);
            Rank.transform.Find("RankLabel").GetComponent<UILabel>().text=(rank+1).ToString();
        }
        else
        {
            Rank.transform.Find("RankSprite").gameObject.SetActive(true);
            Rank.transform.Find("RankWord").gameObject.SetActive(true);
            Rank.transform.Find("RankSprite").GetComponent<UISprite>().spriteName = "image_rank_" + (rank+1);
            if (rank == 0)
            {
                Rank.transform.Find("RankWord").GetComponent<UISprite>().spriteName = "Word_guanjun";
            }
            else if (rank == 1) {
                Rank.transform.Find("RankWord").GetComponent<UISprite>().spriteName = "Word_yajun";
            }
            else if (rank == 2)
            {
                Rank.transform.Find("RankWord").GetComponent<UISprite>().spriteName = "Word_jijun";
            }
        }
    }
	
}
}
