/*
 * Holds the task and activity data. The constructor splits config tasks and activity tiers into
 * day and week lists, setData replaces the player's progress and claim status from a server
 * response, and the lookups and red-dot checks read both. Status values are parsed into ItemReward
 * pairs whose itemId is a task or tier ID and whose itemNum is the status or count, and every
 * lookup answers 0 for an ID it cannot find. getDayTaskListCfg and getWeekTaskListCfg order tasks
 * by their current status, so they reflect fresh data only after setData.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN
{
    /// <summary>
    /// 任务牌局数据
    /// </summary>
    public class TaskModel : Singleton<TaskModel>
    {
        /// <summary>
        /// Read by TaskNet to fill the TaskType field of a reward request.
        /// </summary>
        TaskType curTaskType = TaskType.day;
        TaskType lastTaskType = TaskType.day;

        public TaskType CurTaskType
        {
            get { return curTaskType; }
            set { curTaskType = value; }
        }

        public TaskType LastTaskType
        {
            get { return lastTaskType; }
            set { lastTaskType = value; }
        }

        //已领取目标
        public List<ItemReward> lstTaskDetail = new List<ItemReward>();
        //每日奖励详细
        public List<ItemReward> lstTaskDayDetail = new List<ItemReward>();
        //每周奖励详细
        public List<ItemReward> lstTaskWeekDetail = new List<ItemReward>();
        //任务当前进度
        public List<ItemReward> lstTaskProgress = new List<ItemReward>();
        //活跃奖励列表
        public List<ItemReward> lstActiveDetail = new List<ItemReward>();
        //当前日活跃
        public int curActiveDayNum = 0;
        //当前周活跃
        public int curActiveWeekNum = 0;
        //任务田所有数据（任务和活跃）
        private List<Cfg_Task_New> _taskList;

        //每日任务列表
        private List<Cfg_Task_New> _dayTaskList;
        //每周任务列表
        private List<Cfg_Task_New> _weekTaskList;

        //所有活跃列表
        private List<Cfg_TaskActive_New> _activeList;
        //每日活跃列表
        private List<Cfg_TaskActive_New> _dayActiveList;
        //每周活跃列表
        private List<Cfg_TaskActive_New> _weekActiveList;

        /// <summary>
        /// TaskType 1 goes to the day list and 2 to the week list; any other value stays only in
        /// the full list. Activity tiers are split the same way by Type.
        /// </summary>
        public TaskModel()
        {
            _dayTaskList = new List<Cfg_Task_New>();
            _weekTaskList = new List<Cfg_Task_New>();
            List<Cfg_Task_New> temptaskList = CfgData.Instance.Cfg_Task_News;
            foreach (Cfg_Task_New cfg in temptaskList)
            {
                if (cfg.TaskType == 1)
                {
                    _dayTaskList.Add(cfg);
                }
                else if(cfg.TaskType == 2)
                {
                    _weekTaskList.Add(cfg);
                }
            }
            // The full task list is the same list object CfgData returns, and getTaskListCfg hands
            // that object out.
            _taskList = CfgData.Instance.Cfg_Task_News;

            _dayActiveList = new List<Cfg_TaskActive_New>();
            _weekActiveList = new List<Cfg_TaskActive_New>();
            _activeList = CfgData.Instance.Cfg_TaskActive_News;
            foreach (Cfg_TaskActive_New cfg in _activeList)
            {
                if (cfg.Type == 1)
                {
                    _dayActiveList.Add(cfg);
                }
                else if (cfg.Type == 2)
                {
                    _weekActiveList.Add(cfg);
                }
            }
        }


        //设置参数
        public void setData(Msg.DailyTaskGetListRep rep)
        {
            // Each pair of day and week strings is parsed and joined day first into one list;
            // because lookups return the first match, a day entry wins over a week entry with the
            // same ID.
            curActiveDayNum = rep.ActiveDayNum;
            curActiveWeekNum = rep.ActiveWeekNum;

            //获取任务当前奖励详情
            List<ItemReward> lstActiveDayDetail = ViewUtil.getListByString(rep.ActiveDayDetail);
            List<ItemReward> lstActiveWeekDetail = ViewUtil.getListByString(rep.ActiveWeekDetail);
            // The combined lists are cleared and refilled in place, so a reference taken earlier
            // sees the new data; lstTaskDayDetail and lstTaskWeekDetail are instead replaced with
            // new lists.
            if (null == lstActiveDetail)
            {
                lstActiveDetail = new List<ItemReward>();
            }
            else
            {
                lstActiveDetail.Clear();
            }
            lstActiveDetail.AddRange(lstActiveDayDetail);
            lstActiveDetail.AddRange(lstActiveWeekDetail);

            //获取任务当前进度
            List<ItemReward> lstTaskDayProgress = ViewUtil.getListByString(rep.TaskDayProgress);
            List<ItemReward> lstTaskWeekProgress = ViewUtil.getListByString(rep.TaskWeekProgress);
            if (null == lstTaskProgress)
            {
                lstTaskProgress = new List<ItemReward>();
            }
            else
            {
                lstTaskProgress.Clear();
            }
            lstTaskProgress.AddRange(lstTaskDayProgress);
            lstTaskProgress.AddRange(lstTaskWeekProgress);

            //任务完成状态
            lstTaskDayDetail = ViewUtil.getListByString(rep.TaskDayDetail);
            lstTaskWeekDetail = ViewUtil.getListByString(rep.TaskWeekDetail);
            if (null == lstTaskDetail)
            {
                lstTaskDetail = new List<ItemReward>();
            }
            else
            {
                lstTaskDetail.Clear();
            }
            lstTaskDetail.AddRange(lstTaskDayDetail);
            lstTaskDetail.AddRange(lstTaskWeekDetail);
        }


        /**
         * 获取任务活跃列表里ID活跃的状态
         */
        public long getActiveStatusById(int id)
        {
            // Linear search of the combined day and week activity statuses; it returns 0 when the
            // tier ID is absent.
            foreach (ItemReward ir in lstActiveDetail)
            {
                if (ir.itemId == id)
                {
                    return ir.itemNum;
                }
            }

            return 0;
        }

        /**
         * 获取任务状态
         */
        public long getTaskStatusById(int id)
        {
            // Searches the combined day and week claim statuses and returns the first match's
            // itemNum, or 0 if the list is null or has no entry.
            List<ItemReward> lst = lstTaskDetail;
            if (null == lst)
            {
                return 0;
            }
            foreach (ItemReward ir in lst)
            {
                if (ir.itemId == id)
                {
                    return ir.itemNum;
                }
            }

            return 0;
        }

        /**
         * 通过TaskId获取完成的次数
         */
        public long getTaskCountById(int id)
        {
            // Same lookup over the combined progress list, giving the count for a task ID.
            List<ItemReward> lst = lstTaskProgress;
            if (null == lst)
            {
                return 0;
            }
            foreach (ItemReward ir in lst)
            {
                if (ir.itemId == id)
                {
                    return ir.itemNum;
                }
            }

            return 0;
        }

        /**
         * 检查任务中是否有可领的奖励
         */
        public bool havePrize()
        {
            // RedDotWeek is evaluated only when RedDotDay finds nothing.
            return RedDotDay() || RedDotWeek();
        }

        /**
         * 每日任务和每日活跃的红点
         */
        public bool RedDotDay()
        {
            // Flags the day tab when any day task's status equals TaskReward.canReward, or else
            // when any tier already reached (RequirNum at most curActiveDayNum) has status
            // TaskReward.noReward. With day activity 60 and tiers at 20, 40 and 80, only the 20
            // and 40 tiers are checked.
            bool flag = false;
            List<Cfg_Task_New> tasklist = _dayTaskList;
            foreach (var value in tasklist)
            {
                var status = getTaskStatusById(value.TaskId);
                if (status == (int)TaskReward.canReward)
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                var activelist = _dayActiveList;
                foreach (var value in activelist)
                {
                    if (curActiveDayNum >= value.RequirNum)
                    {
                        var _status = getActiveStatusById(value.Id);
                        if (_status == (int)TaskReward.noReward)
                        {
                            flag = true;
                            break;
                        }
                    }
                }
            }
            
            return flag;
        }
        /**
         * 每周任务和每周活跃的红点
         */
        public bool RedDotWeek()
        {
            // Same check for week tasks and week tiers against curActiveWeekNum.
            bool flag = false;
            List<Cfg_Task_New> tasklist = _weekTaskList;
            foreach (var value in tasklist)
            {
                var status = getTaskStatusById(value.TaskId);
                if (status == (int)TaskReward.canReward)
                {
                    flag = true;
                    break;
                }
            }
            if (!flag)
            {
                var activelist = _weekActiveList;
                foreach (var value in activelist)
                {
                    if (curActiveWeekNum >= value.RequirNum)
                    {
                        var _status = getActiveStatusById(value.Id);
                        if (_status == (int)TaskReward.noReward)
                        {
                            flag = true;
                            break;
                        }
                    }
                }
            }
            
            return flag;
        }

        /// <summary>
        /// These return the internal lists themselves, so changes made by a caller affect the
        /// model.
        /// </summary>
        public List<Cfg_TaskActive_New> getDayActiveListCfg()
        {
            return _dayActiveList;
        }

        public List<Cfg_TaskActive_New> getWeekActiveListCfg()
        {
            return _weekActiveList;
        }

        public List<Cfg_TaskActive_New> getActiveListCfg()
        {
            return _activeList;
        }

        public List<Cfg_Task_New> getTaskListCfg()
        {
            return _taskList;
        }

        /// <summary>
        /// Returns a new list ordered by status on every call.
        /// </summary>
        public List<Cfg_Task_New> getDayTaskListCfg()
        {
            return getTaskListCfgByStatus(_dayTaskList);
        }

        public List<Cfg_Task_New> getWeekTaskListCfg()
        {
            return getTaskListCfgByStatus(_weekTaskList);
        }

        /**
         * 按照完成状态排序,(完成,未完成,领取)
         */
        private List<Cfg_Task_New> getTaskListCfgByStatus(List<Cfg_Task_New> lstTask)
        {
            // Tasks with status TaskStatus.canreward come first, then TaskStatus.inProgress, then
            // every other status, including IDs with no entry; each group is sorted by ascending
            // SortID. Tasks A (inProgress, SortID 2), B (canreward, SortID 5) and C (other, SortID
            // 1) come out as B, A, C.
            List<Cfg_Task_New> newlst = new List<Cfg_Task_New>();

            List<Cfg_Task_New> lst1 = new List<Cfg_Task_New>();
            List<Cfg_Task_New> lst2 = new List<Cfg_Task_New>();
            List<Cfg_Task_New> lst3 = new List<Cfg_Task_New>();
            foreach (var value in lstTask)
            {
                var status = getTaskStatusById(value.TaskId);
                if (status == (int)TaskStatus.canreward)
                {
                    lst1.Add(value);
                }
                else if (status == (int)TaskStatus.inProgress)
                {
                    lst2.Add(value);
                }
                else
                {
                    lst3.Add(value);
                }
            }

            // List.Sort is not stable, so tasks with equal SortID may come out in any order.
            lst1.Sort((Cfg_Task_New p1, Cfg_Task_New p2) =>
            {
                return p1.SortID.CompareTo(p2.SortID);
            });

            lst2.Sort((Cfg_Task_New p1, Cfg_Task_New p2) =>
            {
                return p1.SortID.CompareTo(p2.SortID);
            });

            lst3.Sort((Cfg_Task_New p1, Cfg_Task_New p2) =>
            {
                return p1.SortID.CompareTo(p2.SortID);
            });

            newlst.AddRange(lst1);
            newlst.AddRange(lst2);
            newlst.AddRange(lst3);

            return newlst;
        }

        /**
         * 通过TaskActiveId获取ActiveConfig
         */
        public Cfg_TaskActive_New GetActiveConfigById(int id)
        {
            // Returns the default value of Cfg_TaskActive_New when no tier has the ID.
            List<Cfg_TaskActive_New> lst = getActiveListCfg();
            foreach (var value in lst)
            {
                if (value.Id == id)
                {
                    return value;
                }
            }
            return default(Cfg_TaskActive_New);
        }

        /**
         * 通过taskId获取TaskConfig
         */
        public Cfg_Task_New GetTaskConfigById(int id)
        {
            // Searches all tasks, whether day, week or any other type.
            List<Cfg_Task_New> lst = getTaskListCfg();
            foreach (var value in lst)
            {
                if (value.TaskId == id)
                {
                    return value;
                }
            }
            return default(Cfg_Task_New);
        }

        /**
         * 获取活跃列表中最大的值
         */
        public int GetMaxValue(List<Cfg_TaskActive_New> temp)
        {
            // Largest RequirNum in the list; 0 for an empty list or when no value is above 0.
            int m = 0;
            foreach (var cfg in temp)
            {
                if (cfg.RequirNum > m)
                {
                    m = cfg.RequirNum;
                }
            }

            return m;
        }
    }
}
