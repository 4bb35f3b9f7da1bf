/*
 * Fills one row of a big-race ranking list from a BigRaceBaseInfo2 record: reward count and icon,
 * score, nickname, rank text and a medal sprite.
 */
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.View
{
    public class Widget_DaJiangRankItem : UnityEngine.MonoBehaviour
    {
        public UILabel LabelRank;
        public UILabel LabelAwardNum;
        public UISprite SpriteAward;
        public UILabel LabelScore;
        public UILabel LabelNick;
        public UISprite SpriteJiangPai;


        public void setInfo(BigRaceBaseInfo2 data)
        {
            LabelAwardNum.text = "x " + data.rewardItemNum;
            LabelScore.text = data.score + "";
            LabelNick.text = data.nick;

            SpriteAward.spriteName = Items.getItemById(data.rewardItemId).ImgID + "";
            // A single rank shows as one number, while a shared band such as 4 to 10 shows as
            // "4-10".
            LabelRank.text = data.rankBegin == data.rankEnd ? data.rankBegin + "" : data.rankBegin + "-" + data.rankEnd;
            // The medal depends only on rankBegin, so a band starting at 1 still gets the
            // first-place sprite.
            if (data.rankBegin == 1)
            {
                SpriteJiangPai.spriteName = "image_rankfirst";
            }
            else if (data.rankBegin == 2)
            {
                SpriteJiangPai.spriteName = "image_ranksecond";
            }
            else if (data.rankBegin == 3)
            {
                SpriteJiangPai.spriteName = "image_rankthird";
            }
            else
            {
                SpriteJiangPai.spriteName = "image_rankafter";
            }
        }

    }

}
