/*
 * Holds the ranking data from GetRankingListRep: GoldList fills levelRank, CatchFishList fills
 * buyuRank, and the current user's entries in each list are kept apart. The list setters clear
 * before refilling, so each reply replaces the old lists, and the getters return those same lists,
 * not copies.
 */
using Msg;
using System.Collections.Generic;

namespace SOLMEREN.Main
{
	public class RankModel : Singleton<RankModel>
	{
		public long FishGold;

		public List<RankingModel> levelRank = new List<RankingModel>();

		public List<RankingModel> buyuRank = new List<RankingModel>();

		public RankingModel UserLevelRank = new RankingModel();

		public RankingModel UserBuyuRank = new RankingModel();

		public string RankRule;

		public void SetLevelRankData(GetRankingListRep data)
		{
			levelRank.Clear();
			foreach (RankingModel gold in data.GoldList)
			{
				levelRank.Add(gold);
			}
		}

		public List<RankingModel> GetLevelRankList()
		{
			return this.levelRank;
		}

		public void SetBuyuRankData(GetRankingListRep data)
		{
			buyuRank.Clear();
			foreach (RankingModel catchFish in data.CatchFishList)
			{
				buyuRank.Add(catchFish);
			}
		}

		public List<RankingModel> GetBuyuRankList()
		{
			return this.buyuRank;
		}

		public void SetUserInfoRank(GetRankingListRep data)
		{
			// Entries are matched by user id; if the user is missing from a list, the earlier
			// entry stays unchanged.
			foreach (RankingModel gold in data.GoldList)
			{
				if (Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id == gold.UserId)
				{
					UserLevelRank = gold;
					break;
				}
			}
			foreach (RankingModel catchFish in data.CatchFishList)
			{
				if (Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id == catchFish.UserId)
				{
					UserBuyuRank = catchFish;
					break;
				}
			}
		}
	}
}
