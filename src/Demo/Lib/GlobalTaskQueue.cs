/*
 * Runs delayed callbacks and command-triggered callbacks from Unity's per-frame Update. AddTask
 * keys each callback by the DateTime tick at which it is due, and Update pops due ids from the
 * front of the sorted TaskIdList and runs a few per frame. Trigger tasks sit in per-key FIFO
 * lists, keyed from a first and a second command number, and DoTriggerTask runs them one at a
 * time. All state is static and shared, and the TaskQueue object is the lock for both maps.
 * canClick is a separate global click throttle.
 */
using SOLMEREN.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Lib
{
    public class GlobalTaskQueue : MonoBehaviour
    {
        public delegate void DelegateTask();
        public static Dictionary<long, DelegateTask> TaskQueue = new Dictionary<long, DelegateTask>();
        public static List<long> TaskIdList = new List<long>();
        /// <summary>
        /// Per-frame budget; with the check in Update, up to four tasks run before the loop yields.
        /// </summary>
        private static int timesPerFrame = 3;
        /// <summary>
        /// Kept across frames and reset only when the budget runs out, so a pass that ends early
        /// carries its count into the next frame.
        /// </summary>
        private static int processTimes = 0;
        private int frame;

        public static Dictionary<long, List<DelegateTask>> TriggerTaskList = new Dictionary<long, List<DelegateTask>>();

        private static long lastClick = 0;

        void Update()
        {
            if (TaskIdList.Count > 0)
            {
                DelegateTask task = null;

                while (TaskIdList.Count > 0)
                {
                    if (processTimes <= timesPerFrame)
                    {
                        processTimes++;
                    }
                    else
                    {
                        processTimes = 0;
                        break;
                    }

                    task = null;
                    long taskId = TaskIdList[0];
                    // Ids are due ticks, so the first id in the sorted list decides; a future id
                    // ends this frame's pass.
                    if (taskId <= DateTime.Now.Ticks)
                    {
                        lock (TaskQueue)
                        {
                            // An id whose task was taken out by RemoveTask is still dropped from
                            // the list here, and nothing runs for it.
                            if (TaskQueue.ContainsKey(taskId) && TaskQueue[taskId] != null)
                            {
                                task = TaskQueue[taskId];
                                TaskQueue.Remove(taskId);
                            }
                            TaskIdList.RemoveAt(0);
                        }
                    }
                    else
                    {
                        break;
                    }

                    // Exceptions are logged, so one failing task does not stop the rest of the
                    // queue.
                    try
                    {
                        if (task != null)
                        {
                            task();
                        }
                    }
                    catch (Exception ex)
                    {
                        YLog.Error("  --GlobalTaskQueue-taskId -  " + taskId);
                        YLog.Error("  --GlobalTaskQueue-Message-  " + ex.Message);

                        YLog.Error("  --GlobalTaskQueue-task.Method.Name-  " + task.Method.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Removes only the map entry; the id stays in TaskIdList until Update reaches it and
        /// discards it.
        /// </summary>
        public static void RemoveTask(long taskId)
        {
            if (TaskQueue.ContainsKey(taskId))
            {
                TaskQueue.Remove(taskId);
            }
        }

        public static void RemoveAllTask()
        {
            TaskQueue.Clear();
            TaskIdList.Clear();
        }

        public static long AddTask(DelegateTask task, float delaySecond = 0)
        {
            // Due time in ticks; a delay of 1 s adds 10,000,000 ticks to now.
            long taskId = DateTime.Now.Ticks + (long)(delaySecond * TimeSpan.TicksPerSecond);
            lock (TaskQueue)
            {   
                // Tasks added in the same tick collide, so the id moves forward one tick at a time
                // until it is free; the returned id is what RemoveTask needs.
                while(true)
                {
                    if (TaskQueue.ContainsKey(taskId))
                    {
                        taskId++;
                    }
                    else
                    {
                        break;
                    }
                }
                TaskQueue[taskId] = task;
                TaskIdList.Add(taskId);
                // Sorting keeps the earliest due id at index 0, which is the only one Update
                // checks.
                TaskIdList.Sort();
            }
            return taskId;
        }

        public static void AddTriggerTask(Message_First_CMD triggerFirstCmd, DelegateTask task)
        {
            uint triggerSecCmd = 0;

            // The second command is fixed at 0, so the key is the first command times 10,000,000.
            long taskKey = (int)triggerFirstCmd * 10000000L + triggerSecCmd;

            lock (TaskQueue)
            {
                if (!TriggerTaskList.ContainsKey(taskKey))
                {
                    TriggerTaskList[taskKey] = new List<DelegateTask>();
                }
                TriggerTaskList[taskKey].Add(task);
            }
        }

        public static void AddTriggerTask(int gameType, uint triggerSecCmd, DelegateTask task)
        {
            // The key is the second command alone and gameType plays no part in it, so
            // DoTriggerTask reaches these tasks only when it is called with a first command of 0.
            long taskKey = triggerSecCmd;
            int nowGame = (int)Game.GetOne().GetGameType();

            lock (TaskQueue)
            {
                if (!TriggerTaskList.ContainsKey(taskKey))
                {
                    TriggerTaskList[taskKey] = new List<DelegateTask>();
                }
                TriggerTaskList[taskKey].Add(task);
            }
        }

        public static void AddTriggerTask(uint triggerFirstCmd, uint triggerSecCmd, DelegateTask task)
        {
            // For first 3 and second 12 the key is 30,000,012; keys stay distinct only while the
            // second command is below 10,000,000.
            long taskKey = triggerFirstCmd * 10000000L + triggerSecCmd;

            lock (TaskQueue)
            {
                if (!TriggerTaskList.ContainsKey(taskKey))
                {
                    TriggerTaskList[taskKey] = new List<DelegateTask>();
                }
                TriggerTaskList[taskKey].Add(task);
            }
        }

        /// <summary>
        /// Runs and removes only the oldest task under the key, so each registration fires once per
        /// matching call; with no tasks registered, nothing happens.
        /// </summary>
        public static void DoTriggerTask(uint triggerFirstCmd, uint triggerSecCmd)
        {
            long taskKey = triggerFirstCmd * 10000000L + triggerSecCmd;
            if (TriggerTaskList.ContainsKey(taskKey) && TriggerTaskList[taskKey].Count > 0)
            {
                DelegateTask task = null;
                lock (TaskQueue)
                {
                    task = TriggerTaskList[taskKey][0];

                    TriggerTaskList[taskKey].RemoveAt(0);
                }
                try
                {
                    if (task != null)
                    {
                        task();
                    }
                }
                catch (Exception ex)
                {
                    YLog.Error("  --DoTriggerTask-Error - triggerFirstCmd " + triggerFirstCmd + " triggerSecCmd " + triggerSecCmd);
                    YLog.Error("  --GlobalTaskQueue-Message-  " + ex.Message);
                }
            }
        }

        public static bool canClick(long defaultDiff = 500)
        {
            // With the default of 500 ms, a call within 5,000,000 ticks of the last accepted one
            // returns false and leaves the timer unchanged.
            if (DateTime.Now.Ticks - lastClick < defaultDiff * TimeSpan.TicksPerMillisecond)
            {
                return false;
            }
            lastClick = DateTime.Now.Ticks;
            return true;
        }
    }
}
