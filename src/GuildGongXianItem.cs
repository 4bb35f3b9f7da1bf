/*
 * Fills one row of the weekly rank list from a GuildGongXianWeekRankInfo: nick, VIP sprite, week
 * value and avatar sprite, then a rank badge.
 */
using Msg;
using UnityEngine;

public class GuildGongXianItem : MonoBehaviour
{
    public GameObject Nick;
    public GameObject Rank;
    public GameObject VipLevel;
    public GameObject GongXian;
    public GameObject AvatarId;
    public void SetData(GuildGongXianWeekRankInfo data)
    {
        Nick.GetComponent<UILabel>().text = data.Nick;
        VipLevel.GetComponent<UISprite>().spriteName = "vip" + data.VipLevel;
        GongXian.GetComponent<UILabel>().text = data.WeekGongXian.ToString();
        AvatarId.GetComponent<UISprite>().spriteName = data.AvatarID.ToString();

        // Both rank children are hidden first, so a row never shows both. Exactly one is turned
        // back on below.
        Rank.transform.Find("Rank").gameObject.SetActive(false);
        Rank.transform.Find("Num").gameObject.SetActive(false);

        // Ranks above 3 show a number, so rank 7 sets the Num label to 7. Ranks 1 to 3 pick a
        // sprite such as image_rank_2. Rank 0 or below also takes the sprite branch.
        if (data.Rank > 3)
        {
            Rank.transform.Find("Num").gameObject.SetActive(true);
            Rank.transform.Find("Num").GetComponent<UILabel>().text = data.Rank.ToString();
        }
        else
        {
            Rank.transform.Find("Rank").gameObject.SetActive(true);
            Rank.transform.Find("Rank").GetComponent<UISprite>().spriteName = "image_rank_" + data.Rank;
        }
    }
}
