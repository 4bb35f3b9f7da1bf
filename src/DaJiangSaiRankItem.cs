/*
 * Fills one row of the daily race ranking from a BigRaceDayRankInfo: nickname, score, rank text,
 * reward count and reward icon. DaJiangSaiPanel calls SetItemInfo once for each cloned row.
 */
using Msg;
using UnityEngine;
using GalveDor;
using SOLMEREN.Lib;

public class DaJiangSaiRankItem : MonoBehaviour {

    public UILabel Nick;
    public UILabel Score;
    public UILabel Rank;
    public UILabel RewardNum;
    public UISprite RewaedItem;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void SetItemInfo(BigRaceDayRankInfo bigRaceDayRankInfo)
    {
        TextAddFunc.SetText(Nick, bigRaceDayRankInfo.Nick);                             
        TextAddFunc.SetText(Score, bigRaceDayRankInfo.Score.ToString());                
        // A single rank prints as "3". A shared range with RankBegin 4 and RankEnd 10 prints as
        // "4-10".
        string mRanksString = bigRaceDayRankInfo.RankBegin == bigRaceDayRankInfo.RankEnd ? bigRaceDayRankInfo.RankBegin.ToString() : bigRaceDayRankInfo.RankBegin + "-" + bigRaceDayRankInfo.RankEnd;

        // Both rank sprites and the label position come from the same single-rank test, so these
        // three lines must stay in agreement.
        Global.FindChild(this.transform, "SpriteRank").SetActive(bigRaceDayRankInfo.RankBegin == bigRaceDayRankInfo.RankEnd);
        Global.FindChild(this.transform, "SpriteRank_1").SetActive(!(bigRaceDayRankInfo.RankBegin == bigRaceDayRankInfo.RankEnd));
        Rank.transform.localPosition = bigRaceDayRankInfo.RankBegin == bigRaceDayRankInfo.RankEnd ? new Vector3(-108, 166, 0) : new Vector3(-85, 161, 0);

        TextAddFunc.SetText(Rank, mRanksString);                                        
        TextAddFunc.SetText(RewardNum, "x" + bigRaceDayRankInfo.RewardItemNum.ToString());
        // The icon is looked up by the reward item id's decimal text, so the atlas needs a sprite
        // named after each id.
        RewaedItem.spriteName = bigRaceDayRankInfo.RewardItemId.ToString();                                       
    }
}
