/*
 * Singleton that holds the player's PaTa progress: the current and previous level, the completed
 * task count and the chosen award reply. Task targets are read through PaTaConfigModel, and Clear
 * puts every field back to its starting value.
 */
using UnityEngine;
using SOLMEREN.GameBuyu;
using SOLMEREN.Common;
using System.Collections.Generic;
using Msg;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Common.Model;

namespace SOLMEREN.PaTa
{
    class PaTaGameModel : Singleton<PaTaGameModel>
    {
		int lastLevel = 0;
        int currLevel = 0;

        int currTaskNum = 0;

        SelectPataAwardRep currAwardItem = new SelectPataAwardRep();
     

        public PaTaGameModel() { }

	public void Clear(){
		this.lastLevel = 0;
		this.currLevel = 0;
		this.currTaskNum = 0;
		this.currAwardItem = new SelectPataAwardRep ();
	}
        public void SetCurrLevel(int lv)
        {
		    // Each set moves the old current level into lastLevel. After SetCurrLevel(3) and
		    // SetCurrLevel(4), RollbackLastLevel restores 3. lastLevel stays 3, so a second
		    // rollback changes nothing.
		    this.lastLevel = this.currLevel ;
            this.currLevel = lv;

        }
	public void RollbackLastLevel(){
      	 this.currLevel = this.lastLevel;
		}
        public int GetCurrLevel()
        {
            return this.currLevel;

        }
		public int GetLastLevel()
		{
            return this.lastLevel;

		}
        public List<CommonItemNum> GetCurrLvAwardList()
        {
            return PaTaConfigModel.Instance.GetAwardItemList(this.currLevel);

        }
        public void SetCurrAward(SelectPataAwardRep item)
        {
            this.currAwardItem = item;

        }
        public SelectPataAwardRep GetCurrAward()
        {
            return this.currAwardItem;

        }
        //增加已达成的任务数量
        public void AddTaskNum()
        {
            this.currTaskNum++;
			// The count never passes the level's target: with a target of 5, a sixth call leaves
			// 5. A level without a fish task has a target of 0, so its count stays 0.
			if (this.currTaskNum > PaTaConfigModel.Instance.GetTaskFishNum (this.GetCurrLevel ()))
			{
				this.currTaskNum = (int)PaTaConfigModel.Instance.GetTaskFishNum (this.GetCurrLevel());
			}
        }

        public void SetTaskNum(int num)
        {
            this.currTaskNum = num;
        }

        public int GetTaskNum()
        {
            return this.currTaskNum;
        }

    }
}
