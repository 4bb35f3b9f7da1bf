using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN.DaoDanDuoBao
{
	/// <summary>
	/// Client state for the missile treasure mode; server replies overwrite the config start values
	/// once connected.
	/// </summary>
	public class DaoDanDuoBaoModel :Singleton<DaoDanDuoBaoModel>
	{
		public DaoDanType curType = DaoDanType.qingTong;
		public DaoDanType lastType = DaoDanType.qingTong;

		//当前奖励数量
		int curRewardNum;
		//当前分数
		public long curScore;
		//当前弹头数量
		public int curBulletNum;
		//剩余赠送次数
		int remainTimes;
		//赠送已重置需要消费的物品Id
		public int resetNeedMoneyId;
		//赠送已重置需要消费的物品数量
		public int resetCostNum;
		//公告
		string gongGaoLog;
		//赠送的道具+重置记录的次数的和
		int zaDanTimesPer;
		//购买过的道具记录
		Dictionary<int,int> dicAlreadyZaDanById = new Dictionary<int, int>();
		//是否已出现相同道具
		public int buffId;

		public bool isCanFire;



		public DaoDanDuoBaoModel()
		{
			SetInitData ();
		}

		public int RemainTimes
		{
			set
			{
				remainTimes = value;
			}

			get
			{
				return remainTimes;
			}
		}

		/// <summary>
		/// Loads start score, bullets, pick count and reset cost from the first config row.
		/// ResetZaDanCost is "itemId:count", e.g. "5:10" gives item 5 and cost 10. With an empty
		/// config list the fields keep their values.
		/// </summary>
		public void SetInitData()
		{
			isCanFire = false;
			List<Cfg_DaoDanDuoBao> dicCfg =Singleton<CfgData>.Instance.Cfg_DaoDanDuoBaos;
			if (dicCfg.Count > 0) 
			{
				try
				{
					curScore = dicCfg [0].StartScore;
					curBulletNum = dicCfg [0].StartBullet;
					resetNeedMoneyId =System.Convert.ToInt32 (dicCfg [0].ResetZaDanCost.Split(':')[0]);
					resetCostNum = System.Convert.ToInt32 (dicCfg [0].ResetZaDanCost.Split(':')[1]);
					remainTimes = dicCfg [0].ZaDanTimes;
				}
				catch (System.Exception)
				{
					throw;
				}
			}
		}
		/// <summary>
		/// 判断倒弹夺宝开启了没
		/// </summary>
		/// <returns><c>true</c>, if open dao dan duo bao was ised, <c>false</c> otherwise.</returns>
		public bool IsOpenDaoDanDuoBao()
		{
			// Activity type 32 is this mode; an id of 0 means the activity is not running.
			if(Singleton<SOLMEREN.Activity.ActivityBaseModel>.Instance.GetIdByType(32) != 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Sets the enter game data. //链接服务器之后就以服务器发挥的为准
		/// </summary>
		/// <param name="score">Score.</param>
		/// <param name="bullet">Bullet.</param>
		public void SetEnterGameData(long score,int bullet)
		{
			curScore = score;
			curBulletNum = bullet;
			if(GameBuyu.Cannon.GetRolePao () != null)
			{
				// Score is narrowed to int here, so a server score beyond int range makes
				// Convert.ToInt32 throw.
				GameBuyu.Model.User.Role.UserScore = System.Convert.ToInt32(score);
				GameBuyu.Model.User.Role.BulletCounts = bullet;
			}
			
			SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent (eGameLogicEventType.UpdateNeedScore, null);
		}

		public string GongGaoLog
		{
			set
			{
				gongGaoLog = value;
			}

			get
			{
				return gongGaoLog;
			}
		}

		/// <summary>
		/// Gets the daodanduobao scene by identifier.
		/// </summary>
		/// <returns>The daodanduobao scene by identifier.</returns>
		/// <param name="id">Identifier.</param>
		public Cfg_DaoDanDuoBao_Scene GetDaoDanDuoBaoSceneById(int id)
		{
			List<Cfg_DaoDanDuoBao_Scene> dicScene =Singleton<CfgData>.Instance.Cfg_DaoDanDuoBao_Scenes;
			foreach (Cfg_DaoDanDuoBao_Scene item in dicScene) 
			{
				if(id == item.CostItemID)
				{
					return item;
				}
			}

			// When no scene matches, an empty config object is returned instead of null, so
			// callers read default values.
			return new Cfg_DaoDanDuoBao_Scene ();
		}

		/// <summary>
		/// Gets the dao dan duo bao za dan by identifier.
		/// </summary>
		/// <returns>The dao dan duo bao za dan by identifier.</returns>
		/// <param name="id">Identifier.</param>
		public int GetDaoDanDuoBaoZaDanById(int id)
		{
			int retId =0;
			List<Cfg_DaoDanDuoBao_ZaDan> dicZaDan =Singleton<CfgData>.Instance.Cfg_DaoDanDuoBao_ZaDans;
			foreach (Cfg_DaoDanDuoBao_ZaDan item in dicZaDan) 
			{
				if(item.ID == id)
				{
					retId = item.ItemId;
					break;
				}
			}
			return retId;
		}

		/// <summary>
		/// Gets the is buff identifier.
		/// </summary>
		/// <returns>The is buff identifier.</returns>
		public int GetIsBuffId()
		{

			// A buff needs at least three picks, and is granted once any single item id has been
			// picked three times. Once set, buffId stays until ClearLstAlreadyZaDan.
			if(zaDanTimesPer >= 3)
			{
				foreach (var item in dicAlreadyZaDanById) //3个相同
				{
					if(item.Value >= 3)
					{
						buffId = item.Key;
						break;
					}
				}
			}

			return buffId;
		}

		/// <summary>
		/// Determines whether this instance is stop za dan.
		/// </summary>
		/// <returns><c>true</c> if this instance is stop za dan; otherwise, <c>false</c>.</returns>
		public bool IsStopZaDan()
		{
			if(GetIsBuffId() != 0)
			{
				return true;
			}
			// Picking stops at five picks even without a triple.
			if(zaDanTimesPer >= 5)
			{
				return true;
			}

			return false;
		}

		public int GetNumByIdInDic(int id)
		{
			int retId = 0;
			if(dicAlreadyZaDanById.ContainsKey(id))
			{
				retId = dicAlreadyZaDanById[id];
			}
			return retId;
		}

		public void AddZaDanState(int id)
		{
			zaDanTimesPer++;
			if(dicAlreadyZaDanById.ContainsKey(id))
			{
				dicAlreadyZaDanById[id] += 1;
			}
			else
			{
				dicAlreadyZaDanById[id] = 1;
			}
		}

		public void ClearLstAlreadyZaDan()
		{
			zaDanTimesPer = 0;
			// A reset also clears the pick count and buff so the triple check starts over.
			dicAlreadyZaDanById = new Dictionary<int, int>();
			buffId = 0;
		}
		/// <summary>
		/// 当前目标需已拥有分数
		/// </summary>
		public long CalCurTargeNeedScore()
		{
			long curTargeNumMin = 0;
			List<Cfg_DaoDanDuoBao_Score> dicScore =Singleton<CfgData>.Instance.Cfg_DaoDanDuoBao_Scores;
			// Sorts the shared config list in place by ascending target, so the first target above
			// curScore is the nearest one.
			dicScore.Sort((Cfg_DaoDanDuoBao_Score a, Cfg_DaoDanDuoBao_Score b) => {
				return a.TargetScore.CompareTo(b.TargetScore);
			});
			foreach (Cfg_DaoDanDuoBao_Score item in dicScore) 
			{
				if(curScore < item.TargetScore)
				{
					curTargeNumMin = item.TargetScore;
					curRewardNum = item.RewardNum;
					break;
				}
			}
			// Returns the score still needed, e.g. targets 100/500 with score 120 give 380. Past
			// the last target it returns 0 and curRewardNum keeps its previous value.
			return (curTargeNumMin - curScore) > 0 ? (curTargeNumMin - curScore): 0;
		}

		public int GetCurTargeCanRewardNum()
		{
			return curRewardNum;
		}

		public void UpdateUserScore(Msg.ReportCatchFish data)
		{
			if(data.UserId == UserInfo.UserInfoModel.Instance.Id)
			{
				// For the local player the score comes from the report; other players' labels use
				// the score already stored in UserMap.
				GameBuyu.Cannon.GetRolePao().labelCurrGold.text = data.Score1.ToString();
				curScore = data.Score1;
				SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent (eGameLogicEventType.UpdateNeedScore, null);
			}
			else
			{
				if(GameBuyu.Cannon.GetUserPao((uint)data.UserId) != null)
				{
					GameBuyu.Cannon.GetUserPao((uint)data.UserId).labelCurrGold.text = GameBuyu.Model.UserData.UserMap[(uint)data.UserId].UserScore.ToString();
				}
			}
		}
	}
}
