/*
 * Fills one row of the match result list from a YouYiSaiEndRewardInfo: rank, avatar, player name
 * and reward item with its count.
 */
using UnityEngine;
using SOLMEREN;
using GalveDor;
using Msg;
using SOLMEREN.Lib;

namespace SOLMEREN.FriendlyMatch
{
    public class FMClearingItem : MonoBehaviour
    {
        public UISprite mRankSprite;//排名
        public UISprite mHead;//头像
        public UISprite mAward;//奖品

        public UILabel mRankLabel;//排名
        public UILabel mNum;//奖品数量
        public UILabel mName;//用户名

        // Use this for initialization
        void Start()
        {

        }
        public void SetData(YouYiSaiEndRewardInfo data)
        {
            // Ranks 1 to 3 show a sprite whose name ends in the rank number, and higher ranks show
            // the number as text. For example, rank 2 shows the sprite and rank 4 the label.
            mRankSprite.gameObject.SetActive(data.Rank <= 3);
            mRankLabel.gameObject.SetActive(data.Rank > 3);
            mRankSprite.spriteName = "image_rank_" + data.Rank;
            mRankLabel.text = data.Rank.ToString();

            mAward.spriteName = data.RewardItemId.ToString();
            mHead.spriteName = data.AvatarID.ToString();
            mName.text = data.Nick;
            mNum.text = "x" + data.RewardItemNum;
        }
        // Update is called once per frame
        void Update()
        {

        }
    }
}
