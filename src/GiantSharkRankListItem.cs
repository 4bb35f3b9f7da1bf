/*
 * Renders one row of the giant shark ranking, either any player's row or the viewer's own.
 * UpRankView fills the rank badge or number, the VIP sprite, the nickname, an abbreviated score
 * and up to two rewards from a GianSharkRankInfo. UpSelfRankView either hands a non-null entry to
 * UpRankView or, when the viewer has no entry, shows the unranked and no-reward placeholders
 * filled with the current user's VIP level, nick and raw score.
 */
using UnityEngine;

public class GiantSharkRankListItem : MonoBehaviour
{
	public UISprite RankMark;

	public UILabel RankNum;

	public GameObject UnHaveRank;

	public UISprite VipLevel;

	public UILabel SelfName;

	public UILabel JiFenNum;

	public GiantSharkRankItem Award1;

	public GiantSharkRankItem Award2;

	public GameObject UnHaveAward;

	public void UpRankView(GiantSharkModel.GianSharkRankInfo data)
	{
		// Ranks below 4 get a badge sprite with empty number text, e.g. rank 2 uses image_rank_2;
		// any higher rank shows its number and hides the badge.
		if (data.RankIndex < 4)
		{
			RankMark.spriteName = "image_rank_" + data.RankIndex;
			RankNum.text = string.Empty;
			RankMark.gameObject.SetActive(value: true);
		}
		else
		{
			RankNum.text = data.RankIndex + string.Empty;
			RankMark.gameObject.SetActive(value: false);
		}
		VipLevel.spriteName = "vip" + data.VipLevel;
		SelfName.text = data.Nick;
		JiFenNum.text = getScoreStr(data.Score);
		// RewardNums is read at the same indexes as RewardIds, and any reward past the second is
		// not shown.
		bool hasFirstAward = data.RewardIds.Count > 0;
		bool hasSecondAward = data.RewardIds.Count > 1;
		Award1.gameObject.SetActive(hasFirstAward);
		Award2.gameObject.SetActive(hasSecondAward);
		if (hasFirstAward)
		{
			Award1.UpItemView(data.RewardIds[0], data.RewardNums[0]);
		}
		if (hasSecondAward)
		{
			Award2.UpItemView(data.RewardIds[1], data.RewardNums[1]);
		}
	}

	public void UpSelfRankView(GiantSharkModel.GianSharkRankInfo data, long selfScore)
	{
		if (data == null)
		{
			UnHaveRank.SetActive(value: true);
			UnHaveAward.SetActive(value: true);
			Award1.gameObject.SetActive(value: false);
			Award2.gameObject.SetActive(value: false);
			RankNum.text = string.Empty;
			RankMark.gameObject.SetActive(value: false);
			VipLevel.spriteName = "vip" + Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Vip;
			SelfName.text = Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Nick;
			// Unlike UpRankView, this score is printed raw and not abbreviated through
			// getScoreStr.
			JiFenNum.text = selfScore + string.Empty;
		}
		else
		{
			// The placeholders must be hidden here because a reused row may still show them from
			// an earlier unranked view.
			UnHaveRank.SetActive(value: false);
			UnHaveAward.SetActive(value: false);
			UpRankView(data);
		}
	}

	/// <summary>
	/// Below 10000 the value is printed as is; below 1000000 it is divided as a double, so 123456
	/// shows 12.3456万; from 1000000 up, integer division drops the remainder, so 2500000 shows
	/// 250万.
	/// </summary>
	private string getScoreStr(long num)
	{
		if (num < 10000)
		{
			return num + string.Empty;
		}
		if (num < 1000000)
		{
			return (double)num / 10000.0 + "万";
		}
		return num / 10000 + "万";
	}
}
