/*
 * Fills one row of the tower ranking. SetData writes the player's name, avatar and VIP sprite,
 * turns each of the four stored experience values into a level through NewPaTaModel.GetLevelByExp
 * with the matching PataExpType, and shows the two progress values. The rank argument is
 * zero-based: indexes 0, 1 and 2 show the three medal markers, and any higher index shows the
 * Other label with the one-based position.
 */
using SOLMEREN.NewPaTa;
using UnityEngine;
using GalveDor;


namespace SOLMEREN.NewPaTa
{
    public class PaTaRankItem : MonoBehaviour
    {
        public GameObject Nick;
        public GameObject Rank;
        public GameObject VipLevel;
        public GameObject AvatarId;

        public GameObject HJLevel;
        public GameObject HDLevel;
        public GameObject JHLevel;
        public GameObject ZLLevel;
        public GameObject progressStates;

        public void SetData(Msg.PataRankUserInfo data, int rank)
        {
            Nick.GetComponent<UILabel>().text = data.Nick;
            AvatarId.GetComponent<UISprite>().spriteName = data.AvatarID.ToString();
            // The VIP sprite name is "vip" followed by the level, so level 3 selects "vip3".
            VipLevel.GetComponent<UISprite>().spriteName = "vip" + data.VipLevel;

            HJLevel.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetLevelByExp(data.HuanJinExp,PataExpType.PataHJ).ToString();
            HDLevel.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetLevelByExp(data.HuDunExp,PataExpType.PataHD).ToString();
            JHLevel.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetLevelByExp(data.JingHuaExp,PataExpType.PataJH).ToString();
            ZLLevel.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetLevelByExp(data.ZhiLiaoExp,PataExpType.PataZL).ToString();

            progressStates.transform.Find("Label1").GetComponent<UILabel>().text = data.JinDuForBoss.ToString();
            // The story progress number is placed between fixed text pieces wrapped in NGUI colour
            // tags; [-] closes each colour.
            progressStates.transform.Find("Label2").GetComponent<UILabel>().text = string.Format("[874F25FF]玲珑塔[-][0D8994FF]{0}[-][874F25FF]层",data.JinDuForJuQing.ToString());

            // All four markers are hidden first, so a reused row never keeps an earlier marker
            // visible; a negative rank leaves all of them hidden.
            Rank.transform.Find("No.1").gameObject.SetActive(false);
            Rank.transform.Find("No.2").gameObject.SetActive(false);
            Rank.transform.Find("No.3").gameObject.SetActive(false);
            Rank.transform.Find("Other").gameObject.SetActive(false);
            // The label is written even when hidden; rank 4 shows "5" in the Other marker.
            Rank.transform.Find("Other").GetComponent<UILabel>().text = (rank + 1).ToString();
            if (rank >= 3)
            {
                Rank.transform.Find("Other").gameObject.SetActive(true);
            }
            else if (rank == 0)
            {
                Rank.transform.Find("No.1").gameObject.SetActive(true);
            }
            else if (rank == 1)
            {
                Rank.transform.Find("No.2").gameObject.SetActive(true);
            }
            else if (rank == 2)
            {
                Rank.transform.Find("No.3").gameObject.SetActive(true);
            }
        }
    }
}
