/*
 * Keeps the daily task and activity-box state in one shared instance and derives task states, box
 * eligibility and the red-dot flag from it. The raw lists are filled first. SetTaskConfigData and
 * SetActiveConfigData then index them into taskConfigMap, keyed by taskId, and activeConfigMap,
 * keyed by the composite ActiveKey, and read the current activity totals. The On* handlers apply
 * server replies to those maps, and every change ends in refreshRedDotData. A completeNum of -1
 * marks a task whose reward has been taken.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Controller;

namespace Demo.Common.Model
{
    /// <summary>
    /// New model for daily tesk, only one instance, avoid confused
    /// </summary>
    internal class TaskModel : Singleton<TaskModel>
    {
        public List<DailyTaskConfigList> rawDailyTaskConfigList = new List<DailyTaskConfigList>();
        public List<DailyTaskHuoyueConfig> rawDailyTaskActiveConfigList = new List<DailyTaskHuoyueConfig>();

        /// <summary>
        /// Both maps must be filled before the On* handlers run, because their indexers throw for
        /// an unknown key.
        /// </summary>
        public Dictionary<int, DailyTaskConfigList> taskConfigMap = new Dictionary<int, DailyTaskConfigList>();
        public Dictionary<int, DailyTaskHuoyueConfig> activeConfigMap = new Dictionary<int, DailyTaskHuoyueConfig>();

        public int CurrentWeeklyActive;
        public int CurrentDailyActive;
        public int TotalDailyActive;

        /// <summary>
        /// Holds the cached result of refreshRedDotData, which showRedDot reads.
        /// </summary>
        private bool isShowRedDot;

        public void OnDailyTaskNewComplete(DailyTaskNewComplete complete)
        {
            DailyTaskConfigList mission = new DailyTaskConfigList();
            // Throws if SetTaskConfigData never indexed this task id.
            mission = taskConfigMap[complete.taskId];
            mission.completeNum = complete.completeNum;
            taskConfigMap[complete.taskId] = mission;
            refreshRedDotData();
        }

        public void OnDailyTaskGetReward(DailyTaskGetRewardRep rewardRep)
        {
            // The totals come straight from the reply and replace the values set by
            // SetActiveConfigData.
            CurrentWeeklyActive = rewardRep.huoyue_week;
            CurrentDailyActive = rewardRep.huoyue_day;

            DailyTaskConfigList mission = new DailyTaskConfigList();
            mission = taskConfigMap[rewardRep.taskId];
            // -1 is the "reward taken" marker, which GetTaskState checks first.
            mission.completeNum = -1;
            taskConfigMap[rewardRep.taskId] = mission;
            refreshRedDotData();
        }

        public void OnWeeklyActiveGetReward(DailyTaskGetHuoyueReward reward)
        {
            DailyTaskHuoyueConfig item = new DailyTaskHuoyueConfig();
            // Keyed by type and requirNum, the same key SetActiveConfigData uses.
            item = activeConfigMap[ActiveKey(reward.huoyueType, reward.huoyueduNum)];
            item.alreadyGet = true;
            activeConfigMap[ActiveKey(reward.huoyueType, reward.huoyueduNum)] = item;
            refreshRedDotData();
        }

        public bool CanClickButton()
        {
            // Both raw lists must have at least one entry.
            return (rawDailyTaskConfigList.Count > 0) && (rawDailyTaskActiveConfigList.Count > 0);
        }

        /// <summary>
        /// Set task config data, mission list
        /// </summary>
        public void SetTaskConfigData()
        {
            for(int i=0; i<rawDailyTaskConfigList.Count; i++)
            {
                DailyTaskConfigList item = rawDailyTaskConfigList[i];
                // A repeated taskId keeps the last entry, and map entries missing from the list
                // are left in place.
                taskConfigMap[item.taskId] = item;
            }
            refreshRedDotData();
        }

        public int GetTaskConfigListCount()
        {
            return rawDailyTaskConfigList.Count;
        }

        public int GetTaskIdByIndex(int index)
        {
            return rawDailyTaskConfigList[index].taskId;
        }
        
        public DailyTaskConfigList GetTaskConfigById(int id)
        {
            // The argument is used as a list index, not looked up by taskId.
            return rawDailyTaskConfigList[id];
        }

        public int GetTaskTypeById(int id)
        {
            return taskConfigMap.ContainsKey(id)?
                taskConfigMap[id].taskType : 0;
        }

        public string GetTaskName(int id)
        {
            return taskConfigMap.ContainsKey(id) ?
                taskConfigMap[id].taskName : string.Empty;
        }

        public int GetTaskCompleteNum(int id)
        {
            // Clamps progress: a value from 0 to requirNum is returned as is, and anything else
            // gives requirNum. For example, with requirNum 3, a completeNum of -1 or 5 both return
            // 3. An unknown id falls through to the last line and throws.
            if( taskConfigMap.ContainsKey(id) &&
                taskConfigMap[id].completeNum <= taskConfigMap[id].requirNum &&
                taskConfigMap[id].completeNum >= 0)
            {
                return taskConfigMap[id].completeNum;
            }
            return taskConfigMap[id].requirNum;
        }

        public int GetTaskRawCompleteNum(int id)
        {
            return taskConfigMap[id].completeNum;
        }

        public int GetTaskRequirNum(int id)
        {
            return taskConfigMap[id].requirNum;
        }

        public List<CommonItemNum> GetTaskRewardList(int id)
        {
            return ArrayUtil.GetItemList(taskConfigMap[id].reward);
        }

        public int GetTaskRewardHuoYue(int id)
        {
            return taskConfigMap[id].huoyueNum;
        }

        public TaskState GetTaskState(int taskId)
        {
            TaskState state = TaskState.tasking;
            // The -1 check must come first, because GetTaskCompleteNum turns -1 into requirNum,
            // which would read as finish.
            if(GetTaskRawCompleteNum(taskId) == -1)
            {
                state = TaskState.getted;
            }
            else if(GetTaskCompleteNum(taskId) >= GetTaskRequirNum(taskId))
            {
                state = TaskState.finish;
            }
            else
            {
                state = TaskState.tasking;
            }

            return state;
        }

        /// <summary>
        /// Set active config data
        /// </summary>
        public void SetActiveConfigData()
        {
            for (int i = 0; i < rawDailyTaskActiveConfigList.Count; i++ )
            {
                DailyTaskHuoyueConfig item = rawDailyTaskActiveConfigList[i];
                // Keyed by type and requirNum, so a daily and a weekly entry with the same
                // requirement stay apart.
                activeConfigMap[ActiveKey(item.huoyueType, item.requirNum)] = item;
                // Type 1 is daily, and any other type counts as weekly. The last entry of a type
                // in list order sets the totals, so daily entries requiring 50 and then 80 leave
                // TotalDailyActive at 80.
                if(item.huoyueType == 1)
                {
                    CurrentDailyActive = item.completeNum;
                    TotalDailyActive = item.requirNum;
                }
                else
                {
                    CurrentWeeklyActive = item.completeNum;
                }

            }
            refreshRedDotData();
        }

        public int GetActiveConfigListCount()
        {
            return rawDailyTaskActiveConfigList.Count;
        }

        public int GetActiveIdByIndex(int index)
        {
            return ActiveKey(rawDailyTaskActiveConfigList[index].huoyueType, rawDailyTaskActiveConfigList[index].requirNum);
        }

        /// <summary>
        /// For example, type 1 with requirNum 50 gives 100050, and type 2 with 50 gives 200050.
        /// Keys stay distinct only while requirNum is below 100000.
        /// </summary>
        static int ActiveKey(int huoyueType, int requirNum)
        {
            return huoyueType * 100000 + requirNum;
        }

        public DailyTaskHuoyueConfig GetActiveConfigByIndex(int index)
        {
            int huoyueNum = GetActiveIdByIndex(index);
            // The lookup uses the composite key, not the raw requirNum.
            return activeConfigMap[huoyueNum];
        }

        public DailyTaskHuoyueConfig GetActiveConfigById(int requirNum)
        {
            // The argument must be an ActiveKey value such as GetActiveIdByIndex returns; a bare
            // requirNum finds nothing and throws.
            return activeConfigMap[requirNum];
        }

        public float GetDailyActiveProgress()
        {
            // Returns the daily progress as a fraction; for example, 60 of 80 gives 0.75.
            return (float)CurrentDailyActive / TotalDailyActive;
        }

        public int GetDailyActiveNum()
        {
            return CurrentDailyActive;
        }

        public int GetTotalDailyActiveNum()
        {
            return TotalDailyActive;
        }

        public int GetWeeklyActiveNum()
        {
            return CurrentWeeklyActive;
        }

        /// <summary>
        /// Takes the composite key. A box can be claimed once the matching daily or weekly total
        /// reaches its requirNum and it has not already been claimed.
        /// </summary>
        public bool boxCanReward(int requireNum)
        {
            // daily box
            if (activeConfigMap[requireNum].huoyueType == 1 )
            {
                return CurrentDailyActive >= activeConfigMap[requireNum].requirNum &&
                    !activeConfigMap[requireNum].alreadyGet;
            }
            else
            {
                return CurrentWeeklyActive >= activeConfigMap[requireNum].requirNum &&
                    !activeConfigMap[requireNum].alreadyGet;
            }
        }

        public int GetBoxActiveType(int requireNum)
        {
            return activeConfigMap[requireNum].huoyueType;
        }

        /// <summary>
        /// According current mission complete status and current active config list
        /// Refresh the red dot data
        /// with the boolen type: isShowRedDot
        /// </summary>
        private void refreshRedDotData()
        {
            // Resetting first makes the flag reflect only the current maps; any finished task or
            // claimable box sets it.
            isShowRedDot = false;

            foreach(int key in taskConfigMap.Keys)
            {
                if (GetTaskState(key) == TaskState.finish)
                {
                    isShowRedDot = true;
                }
            }

            foreach(int active in activeConfigMap.Keys)
            {
                if (boxCanReward(active))
                {
                    isShowRedDot =true;
                }
            }
        }

        public bool showRedDot()
        {
            return isShowRedDot;
        }

#region fake data for test

        /// <summary>
        /// Test-only sample data: it replaces both raw lists and then indexes them the same way
        /// server data is indexed.
        /// </summary>
        public void SetFakeData()
        {
            rawDailyTaskConfigList = new List<DailyTaskConfigList>();
            DailyTaskConfigList mission = new DailyTaskConfigList();
            mission.requirNum = 2;
            mission.completeNum = 1;
            mission.reward = @"1:10|2:3";
            mission.taskId = 1;
            mission.taskName = @"捕获10条鱼";
            rawDailyTaskConfigList.Add(mission);
            mission.requirNum = 3;
            mission.completeNum = 2;
            mission.reward = @"3:2|2:3";
            mission.taskId = 3;
            mission.taskName = @"捕获100条鱼";
            rawDailyTaskConfigList.Add(mission);

            rawDailyTaskActiveConfigList = new List<DailyTaskHuoyueConfig>();
            DailyTaskHuoyueConfig huoyueConfig = new DailyTaskHuoyueConfig();
            huoyueConfig.alreadyGet = false;
            huoyueConfig.completeNum = 60;
            huoyueConfig.huoyueType = 1;
            huoyueConfig.requirNum = 50;
            huoyueConfig.reward = @"1:10|2:3";
            rawDailyTaskActiveConfigList.Add(huoyueConfig);
            huoyueConfig.alreadyGet = false;
            huoyueConfig.completeNum = 60;
            huoyueConfig.huoyueType = 1;
            huoyueConfig.requirNum = 80;
            huoyueConfig.reward = @"2:10|5:3";
            rawDailyTaskActiveConfigList.Add(huoyueConfig);
            huoyueConfig.alreadyGet = false;
            huoyueConfig.completeNum = 90;
            huoyueConfig.huoyueType = 2;
            huoyueConfig.requirNum = 50;
            huoyueConfig.reward = @"3:10|5:3";
            rawDailyTaskActiveConfigList.Add(huoyueConfig);
            huoyueConfig.alreadyGet = false;
            huoyueConfig.completeNum = 90;
            huoyueConfig.huoyueType = 2;
            huoyueConfig.requirNum = 80;
            huoyueConfig.reward = @"3:10|5:3";
            rawDailyTaskActiveConfigList.Add(huoyueConfig);
            huoyueConfig.alreadyGet = false;
            huoyueConfig.completeNum = 90;
            huoyueConfig.huoyueType = 2;
            huoyueConfig.requirNum = 200;
            huoyueConfig.reward = @"3:10|5:3";
            rawDailyTaskActiveConfigList.Add(huoyueConfig);

            SetTaskConfigData();
            SetActiveConfigData();
        }

#endregion
    }

    /// <summary>
    /// Maps each cannon multiple to its config. UpdateBeishuList adopts the given list and rebuilds
    /// the dictionary; Dictionary.Add throws on a repeated Multiple, leaving the dictionary partly
    /// filled.
    /// </summary>
    class UserCannonBeishu
    {
        public static Dictionary<int, CannonMultiple> paoBeishuDic = new Dictionary<int, CannonMultiple>();
        public static List<CannonMultiple> paoBeishuList = new List<CannonMultiple>();
        public static void UpdateBeishuList(List<CannonMultiple> list)
        {
            UserCannonBeishu.paoBeishuList = list;

            paoBeishuDic.Clear();
            for (int i = 0; i < paoBeishuList.Count;i++ )
            {
                paoBeishuDic.Add(paoBeishuList[i].Multiple,paoBeishuList[i]);
            }
        }

        public static CannonMultiple GetInfoByBeishu(int beishu)
        {
            // An unknown multiple returns a new default CannonMultiple rather than null.
            if (paoBeishuDic.ContainsKey(beishu))
            {
                return paoBeishuDic[beishu];
            }
            else
                return new CannonMultiple();
        }
    }
}
