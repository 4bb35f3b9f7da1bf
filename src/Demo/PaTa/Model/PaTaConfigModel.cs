/*
 * Keeps the per-level configuration sent by the server, indexed by levelId, and answers questions
 * about the current or a given level: its config entry, its task fish id and count, its award
 * list, and a random roll for CanKill. Passing 0 for any levelId makes the method read the current
 * level from PaTaGameModel first. SetConfig must run before lookups return real entries; until
 * then every lookup gets an empty PaTaConfigArray.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.PaTa.Network;
using Demo.Common.Network;
using Demo.Lib;


namespace Demo.PaTa.Model
{
	class PaTaConfigModel : Singleton<PaTaConfigModel>
	{

		public List<PaTaConfigArray> rawConfig;
		public Dictionary<int, PaTaConfigArray> configMap;

		/// <summary>
		/// Per-level value read by CanKill; levels 1 to 20 all start at 1000, and any level missing
		/// from the map counts as 0.
		/// </summary>
		public Dictionary<int, int> gailvMap;


		public PaTaConfigModel()
		{
			rawConfig = new List<PaTaConfigArray>();
			configMap = new Dictionary<int, PaTaConfigArray>();
			gailvMap = new Dictionary<int, int>()
			{
				{1, 1000},
				{2, 1000},
				{3, 1000},
				{4, 1000},
				{5, 1000},
				{6, 1000},
				{7, 1000},
				{8, 1000},
				{9, 1000},
				{10, 1000},
				{11, 1000},
				{12, 1000},
				{13, 1000},
				{14, 1000},
				{15, 1000},
				{16, 1000},
				{17, 1000},
				{18, 1000},
				{19, 1000},
				{20, 1000},
			};
		}

		public void Clear()
		{
			rawConfig.Clear();
			configMap.Clear();
		}

		public void SetConfig(List<PaTaConfigArray> config)
		{
			// Keeps the caller's list itself; a duplicate levelId overwrites the earlier entry,
			// and map entries from earlier calls stay unless Clear runs first.
			rawConfig = config;
			foreach (PaTaConfigArray item in rawConfig)
			{
				configMap[item.levelId] = item;
			}
		}

		//0表示 自动获取当前关卡
		public PaTaConfigArray GetConfigByLevel(int levelId = 0)
		{
			if (levelId == 0)
			{
				levelId = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
			}
			if (configMap.ContainsKey(levelId))
			{
				return configMap[levelId];
			}
			// An unknown level yields a fresh empty config rather than null, so callers can read
			// its fields without a null check.
			return new PaTaConfigArray();
		}

		public int GetTaskFishId(int levelId = 0)
		{
			if (levelId == 0)
			{
				levelId = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
			}
			PaTaConfigArray config = GetConfigByLevel(levelId);
			if (config.fishTask == null)
			{
				return 0;
			}
			List<CommonItemNum> list = ArrayUtil.GetItemList(config.fishTask);
			return list[0].itemId;
		}

		public long GetTaskFishNum(int levelId = 0)
		{
			if (levelId == 0)
			{
				levelId = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
			}
			PaTaConfigArray config = GetConfigByLevel(levelId);
			// No task items falls back to 100000, which also becomes the cap in
			// PaTaGameModel.AddTaskNum.
			if (ArrayUtil.GetItemList(config.fishTask).Count <= 0) return 100000;
			return ArrayUtil.GetItemList(config.fishTask)[0].itemNum;
		}

		public List<CommonItemNum> GetAwardItemList(int levelId = 0)
		{
			if (levelId == 0)
			{
				levelId = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
			}

			PaTaConfigArray config = GetConfigByLevel(levelId);
			return ArrayUtil.GetItemList(config.award);
		}

		public bool CanKill(int levelId = 0)
		{
			if (levelId == 0)
			{
				levelId = Singleton<PaTaGameModel>.Instance.GetCurrLevel();
			}
			int gailv = 0;
			if (gailvMap.ContainsKey(levelId))
			{
				gailv = gailvMap[levelId];
			}
			
			// Random.Range with ints excludes the max, so num is 1..9999; with 1000 the result is
			// true for 9001..9999, 999 of 9999 draws, and with 0 it is never true.
			int num = UnityEngine.Random.Range(1 , 10000);
			return (num > (10000 - gailv));
		}
	}
}
