/*
 * Holds the player's progress in the current level: the current and previous level ids, the task
 * count reached and the award the server chose. SetCurrLevel remembers the old level so
 * RollbackLastLevel can restore it, but only one step back. Task counts are capped by the level's
 * configured fish number from PaTaConfigModel.
 */
using Demo.Common.Network;
using Demo.Lib;
using Demo.PaTa.Network;
using System.Collections.Generic;
namespace Demo.PaTa.Model
{
	class PaTaGameModel : Singleton<PaTaGameModel>
	{
		//根据策划需求 通知进行下一关
		private int lastLevel;
		private int currLevel;

		//当前关卡的任务个数
		private int currTaskNum;

		//当前关卡的奖励品
		private AwardItem currAwardItem = new AwardItem();

		public PaTaGameModel()
		{
		}

		public void Clear()
		{
			lastLevel = 0;
			currLevel = 0;
			currTaskNum = 0;
			currAwardItem = new AwardItem();
		}



		public void SetCurrLevel(int lv)
		{
			lastLevel = currLevel;
			currLevel = lv;
		}

		public void RollbackLastLevel()
		{
			currLevel = lastLevel;
		}

		public int GetCurrLevel()
		{
			return currLevel;
		}

		public int GetLastLevel()
		{
			return lastLevel;
		}

		public List<CommonItemNum> GetCurrLvAwardList()
		{
			return Singleton<PaTaConfigModel>.Instance.GetAwardItemList(currLevel);
		}


		public void SetCurrAward(AwardItem item)
		{
			currAwardItem = item;
		}

		public AwardItem GetCurrAward()
		{
			return currAwardItem;
		}


		public void AddTaskNum()
		{
			currTaskNum++;
			// The cap is read for the current level, so call SetCurrLevel before counting; with no
			// task items the cap is 100000.
			if(currTaskNum> Singleton<PaTaConfigModel>.Instance.GetTaskFishNum(GetCurrLevel()))
			{
				currTaskNum = (int)Singleton<PaTaConfigModel>.Instance.GetTaskFishNum(GetCurrLevel());
			}
		}

		public void SetTaskNum(int num)
		{
			currTaskNum = num;
		}

		public int GetTaskNum()
		{
			return currTaskNum;
		}



	}
}
