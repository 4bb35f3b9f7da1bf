/*
 * Singleton that holds the PaTa level table and answers questions about a level. SetConfig fills
 * configMap from a config message. The getters read a level's fish task and awards; a levelId of 0
 * means the current level taken from PaTaGameModel. CanKill rolls a chance from the fixed
 * gailvMap.
 */
using SOLMEREN.Common;
using System.Collections.Generic;
using Msg;
using SOLMEREN.Lib;

namespace SOLMEREN.PaTa
{
    class PaTaConfigModel : Singleton<PaTaConfigModel>
    {
        //关卡表
        public Dictionary<int, PaTaConfig> configMap;

        /// <summary>
        /// Chance per level, out of the 10000 scale used by CanKill; levels 1 to 20 all hold 1000.
        /// </summary>
        public Dictionary<int, int> gailvMap;
        public PaTaConfigModel()
        {
            this.configMap = new Dictionary<int, PaTaConfig>();

            Dictionary<int, int> gailv = new Dictionary<int, int>();
            gailv.Add(1, 1000);
            gailv.Add(2, 1000);
            gailv.Add(3, 1000);
            gailv.Add(4, 1000);
            gailv.Add(5, 1000);
            gailv.Add(6, 1000);
            gailv.Add(7, 1000);
            gailv.Add(8, 1000);
            gailv.Add(9, 1000);
            gailv.Add(10, 1000);
            gailv.Add(11, 1000);
            gailv.Add(12, 1000);
            gailv.Add(13, 1000);
            gailv.Add(14, 1000);
            gailv.Add(15, 1000);
            gailv.Add(16, 1000);
            gailv.Add(17, 1000);
            gailv.Add(18, 1000);
            gailv.Add(19, 1000);
            gailv.Add(20, 1000);

            this.gailvMap = gailv;

        }
        public void Clear() {
            this.configMap.Clear();
        }
        /// <summary>
        /// 初始化通关需求信息
        /// </summary>
        public void SetConfig(GetPataConfigArrayRep config)
        {
            // Each entry replaces any existing one with the same LevelId. Levels absent from the
            // message keep their earlier entries until Clear.
            foreach (PaTaConfig con in config.List)
            {
                this.configMap[con.LevelId] = con;
            }
            
        }
        /// <summary>
        /// 获取关卡信息
        /// levelId=0 取当前关卡数
        /// </summary>
        public PaTaConfig GetConfigByLevel(int levelId = 0)
        {
            if (levelId == 0)
            {
			   	 levelId = PaTaGameModel.Instance.GetCurrLevel();
            }
            if (this.configMap.ContainsKey(levelId))
            {
                return this.configMap[levelId];
            }
            // An unknown level gets a new empty PaTaConfig, so this method never returns null.
            PaTaConfig config = new PaTaConfig();
            return config;
        }
		public int GetTaskFishId(int levelId = 0)
		{
			if (levelId == 0)
			{
				levelId = PaTaGameModel.Instance.GetCurrLevel();
			}
			PaTaConfig config = this.GetConfigByLevel(levelId);
            // An empty FishTask means the level has no fish task, and 0 is returned.
            if (config == null || config.FishTask == string.Empty)
            {
				return 0;
			}                     
			return ArrayUtil.GetItemList(config.FishTask)[0].itemId;
		}
		public long GetTaskFishNum(int levelId = 0)
		{
			if (levelId == 0)
			{
                levelId = PaTaGameModel.Instance.GetCurrLevel();
			}
			PaTaConfig config = this.GetConfigByLevel(levelId);
            if (config == null || config.FishTask == string.Empty)
            {
				return 0;
			}
            // If FishTask is not empty but parses to no items, 100000 is returned.
            if (ArrayUtil.GetItemList(config.FishTask).Count > 0)
            {
                return ArrayUtil.GetItemList(config.FishTask)[0].itemNum;
            }
            return 100000;
		}

		public List<CommonItemNum> GetAwardItemList(int levelId = 0){
			if (levelId == 0)
			{
                levelId = PaTaGameModel.Instance.GetCurrLevel();
			}
			PaTaConfig config = this.GetConfigByLevel(levelId);
			// For an unknown level this parses the Award of an empty config.
			return ArrayUtil.GetItemList (config.Award);
		}
        /// <summary>
        /// true激光枪可以杀死炸弹
        /// </summary>
        /// <returns></returns>
		public bool CanKill(int levelId = 0)
		{ 
			if (levelId == 0){
			levelId = PaTaGameModel.Instance.GetCurrLevel();
			}
			int percentage = 0;
            if (this.gailvMap.ContainsKey(levelId))
            { 
			    percentage = this.gailvMap[levelId];
            }
            // Integer Random.Range gives 1..9999. With 1000, the roll succeeds for 9001..9999,
            // which is 999 of 9999 values, about 10 percent. A level missing from gailvMap has 0
            // and never succeeds.
            int value = UnityEngine.Random.Range(1, 10000);
            return value > 10000 - percentage;
		}

	
    }
}
