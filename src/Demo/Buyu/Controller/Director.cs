/*
 * Drives the per-seat display in the scene. RefreshUserPitModel hides every slot in
 * scene.userInfo, then shows one slot per seated user, indexed by user.Pit, and fills that slot's
 * Pao with owner, score, bullet type, cannon id and a diamond or bullet count. GotUserPit finds a
 * user's slot by id. CollectAll clears static state held by score panels, bullets, fish and
 * animations. ExitRoundGame calls CollectAll, removes every user from UserData, then refreshes, so
 * every slot ends hidden.
 */
using UnityEngine;
using Demo.Buyu.Model;
using Demo.Common.Model;
using System.Collections.Generic;
using Demo.Buyu.View;
using Demo.Common.Network;

namespace Demo.Buyu.Controller
{
	class Director
	{
		public Director()
		{
		}
	//这些玩家在当前游戏时的信息,这里已经是取过来的，只是瓶子的显示，
	public static void Start()
	{
		RefreshUserPitModel ();
	}

	public static GameObject GotUserPit(uint userid)
	{
		View.Scene scene;
		scene = View.Scene.GetOne();
		if (null == scene)
		{
			return null;
		}
		// Linear scan matching on Id; the result is null both when there is no scene and when no
		// user matches.
		foreach (User user in UserData.UserMap.Values)
		{
			if (user.Id == userid)
			{
				return scene.userInfo[user.Pit];
			}
		}
		return null;
	}

	public static bool IsEnergyCannon(uint userId)
	{
		Pao pao = Pao.GetUserPao(userId);
		return pao.EnergyCannon;
	}

	public static bool IsBigLockCannon(uint userId)
	{
		return User.GetInstance(userId,false).isBigLocked;
	}

	public static bool IsBigLockCannon2(uint userId)
	{
		return User.GetInstance(userId,false).isBigLocked2;
	}
	//添加玩家显示瓶子到玩家面前
	public static void RefreshUserPitModel()
	{
		View.Scene scene;
		scene = View.Scene.GetOne ();
		// Hides every slot first so the seat of a user who has left does not stay visible.
		foreach(GameObject go in scene.userInfo){
			go.SetActive(false);
		}
		foreach(User user in UserData.UserMap.Values)
		{
			if((user.Id == 0)||(user.SeatId == -1))//这个玩家已退出
			{
				continue;
			}
			if ((User.Role != null) && (user.Id == User.Role.Id))//放第0个位置固定
			{
				scene.userInfo[0].SetActive(true);
			}
			scene.userInfo[user.Pit].SetActive(true);
		
				Pao pao = scene.userInfo[user.Pit].GetComponent<Pao>();		
				if (null == pao)
				{
					continue;
				}
				pao.SetOwner(user);//炮台的分数显示，
				pao.UpdateScore(user.BaseInfo.GetShowGold());//显示该用户的金币数量
				pao.UpdateBulletTypeScore(user.CurrBulletType);//显示该用户的子弹类型
				pao.SetCannonId(user.CurrCannonId).ChangePaoSprite(0);//炮的大小类型
			// In the two modes checked here, other players' slots show LastBulletNum in the
			// diamond field and skip title and avatar setup.
			if (((Game.GetOne().isPlayingDaJiangType() == true) || 
				 (Game.GetOne().isPlayingDuiKangType() == true)) &&
			    (user.Id != UserInfo.Role.Id))
			{
				pao.UpdateDiamond(user.LastBulletNum);

			}
			else
			{
				pao.SetUserTitle();//初始化玩家信息
				pao.SetUserAvatar();
				pao.UpdateDiamond(user.Diamond);//玩家的钻石数
			}
		}
	}
	//整理用户炮台显示，分数清楚，调用完collectAll后会进游戏大厅
	public static void CollectAll()
	{
		ScorePanel.ClearAll ();
		Pao.InitAll ();
		Bullet.ClearAll ();
		Pao.ClearUserPao ();
		FishBase.ClearAll ();
		GoldAnimation.Clear ();
        JinbiFrame.Clear();
        Demo.Common.View.BossDead.ClearAll();
        BossLaiXi.Clear();
	}
	//退出游戏，清空房间信息
	public static void ExitRoundGame()
	{
		CollectAll ();
		// Keys are copied first because removing entries while enumerating the map's key
		// collection would invalidate the enumerator.
		List<uint> uids = new List<uint> ();
		foreach (uint uid in UserData.UserMap.Keys )
		{
			uids.Add(uid);
		}
		foreach (uint uid1 in uids)
		{
			UserData.Remove(uid1);
		}
		// The map is empty by now, so this refresh leaves every slot hidden.
		RefreshUserPitModel ();
	}
}
}
