/*
 * Turns a fish's skill into a server request and plays the server's skill report on the client.
 * selectFish passes a fish's configured SkillId and a screen position to useSkill, which collects
 * fish ids from FishManager for that skill and sends them through SkillNet. useSkillReport
 * branches on the reported skill id. Ids 1 and 3 through 8 remove the listed fish with killFish
 * and credit the gold with showCoin, and id 10 hands the report's ZPFish data to an open
 * ZhuanPanYuPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.GameBuyu;
using ProtoBuf;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;

public class FishSkillController : Singleton<FishSkillController>
{
	public FishSkillController(){}

	/// <summary>
	/// 炸弹技能
	/// </summary>
	/// <param name="fm">指定的Fish</param>
	public void selectFish(FishModel fm, Vector3 pos)
	{
		// A SkillId of zero or below triggers nothing. The position is truncated to ints, so
		// (12.7, -3.2) is sent as (12, -3).
		if (fm != null && fm.config.SkillId > 0)
		{
			useSkill(fm.config.SkillId, (int)pos.x, (int)pos.y);
		}
	}
	/// <summary>
	/// 发送技能消息
	/// </summary>
	/// <param name="fishSkillId">鱼技能id</param>
	/// <param name="fishId">指定的Fish</param>
	/// <param name="fishX">坐标 X</param>
	/// <param name="fishY">坐标 Y</param>
	public void useSkill(int fishSkillId, int fishX, int fishY, int fishId = 0)
	{
		if (fishSkillId == 0)
		{
			return;
		}
		List<int> list = new List<int>();
		Cannon cu = Cannon.GetUserPao((uint)SOLMEREN.GameBuyu.Model.User.Role.Id);

		// The ids sent to the server come from FishManager's screen query for this skill id.
		list = FishManager.Instance.getScreenFishs(fishSkillId);

		//发送技能请求
		SkillNet.Instance.FishSkillAffectReq(fishSkillId, fishX, fishY, list);
	}
	/// <summary>
	/// 技能效果处理
	/// </summary>
	/// <param name="data"></param>
	public void useSkillReport(Msg.FishSkillAffectRep data)
	{
		//使用技能
		int fishSkillId = data.FishSkillId;
		//使用技能用户ID
		int userId = data.UserId;
		//指定的鱼ID
		int fishId = data.FishIds.Count > 0 ? data.FishIds[0] : 0;
		//获得的金币
		long addGold = data.Gold;
		//炸弹位置
		int positionX = data.PositionX;
		int positionY = data.PositionY;
		switch (fishSkillId)
		{

			//技能炸弹--锁定鱼技能
			case 1:

				//炸弹坐标
				Vector3 pos = new Vector3(positionX, positionY, 0);
				//碰到的鱼坐标
				Vector3[] hitFish = new Vector3[data.FishIds.Count];
				// fishIndex advances even when a fish is not found, so hitFish slots stay aligned
				// with FishIds and fish that are not found keep Vector3.zero.
				int fishIndex = 0;
				//道具伤害--爆炸溅射造成
				foreach (var fid in data.FishIds)
				{
					FishBase fb = FishManager.Instance.GetFish(fid);

					if ((bool)fb)
					{
						hitFish[fishIndex] = new Vector3(fb.GetFishPos().x, fb.GetFishPos().y, 0);
					}
					fishIndex++;
				}

				ShanDianLian.ShowMulti(pos, hitFish);
				killFish(userId, data.FishIds);

				showCoin(userId, addGold);

				//技能--爆破提示
				GlobalTaskQueue.AddTask(() =>
				{
					if (SkillModel.Instance.isSelf(userId) && SOLMEREN.Game.GetOne().isPlayingBuyu())
					{
						BaoFuLa.Show(addGold);
					}
				}, 2.2f, string.Empty);
				break;



			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
				//被炸弹炸毁
				killFish(userId, data.FishIds);
				//吃币
				showCoin(userId, addGold);
				if (SkillModel.Instance.isSelf(userId))
				{
					YiWangDaJin.Show(addGold);
				}
				break;


			case 10:
				if (data.ZPFish != null && ZhuanPanYuPanel.Instance != null)
				{
					ZhuanPanYuPanel.Instance.UpPanelView(data.ZPFish, userId);
				}
				break;

			default:
				break;
		}


	}

	/// <summary>
	/// 吃币处理
	/// </summary>
	/// <param name="userId"></param>
	/// <param name="addGold"></param>
	public void showCoin(int userId, long addGold)
	{
		Cannon cannon = Cannon.GetUserPao((uint)userId);
		// endPos is taken before the gold is added and sits 100 units right of the cannon's coin
		// position. The coin animation plays there 0.8 seconds later.
		Vector3 endPos = cannon.GetCoinPositon() + new Vector3(100, 0, 0);

		//爆炸后，玩家加金贝
		cannon = Cannon.GetUserPao((uint)userId);
		// The gold is added to the owner at once and the score label is refreshed from the new
		// total, ahead of the delayed animation.
		cannon.owner.Money1 += addGold;
		cannon.UpdateScore(cannon.owner.Money1);
		//吃币效果
		DelayedTask.Instance.AddDelayedTask(() =>
		{
			CoinAnimation.GetOne(endPos, addGold, UserInfoModel.Instance.IsMyself(userId));
		}, 0.8f);
	}

	/// <summary>
	/// Builds one ReportCatchFish per id with Gold and Score1 at zero for clientDead. The report's
	/// gold total is applied separately by showCoin.
	/// </summary>
	void killFish(int userId, Google.Protobuf.Collections.RepeatedField<int> fishIds)
	{
		foreach (var fishId in fishIds)
		{
			Msg.ReportCatchFish fish = new Msg.ReportCatchFish();
			fish.FishId = fishId;
			fish.UserId = userId;
			fish.Gold = 0;
			fish.Score1 = 0;
			FishManager.Instance.clientDead(fish);
		}
	}
}
