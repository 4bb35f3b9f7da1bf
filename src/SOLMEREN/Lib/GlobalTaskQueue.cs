/*
 * Runs delayed callbacks from Unity's Update. AddTask files each task under its due time in
 * DateTime ticks, which also serves as its id, and keeps TaskIdList sorted with the earliest id
 * first. Update runs due tasks from the front, with a per-frame cap. All state is static, so every
 * instance works on the same queue. Tags let a group of ids be removed at once, and canClick is a
 * separate time-based tap guard.
 */
namespace SOLMEREN.Lib
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class GlobalTaskQueue : MonoBehaviour
    {
        public static Dictionary<long, DelegateTask> TaskQueue = new Dictionary<long, DelegateTask>();
        public static List<long> TaskIdList = new List<long>();
        public static Dictionary<string, List<long>> taskTagList = new Dictionary<string, List<long>>();
        private static int timesPerFrame = 3;
        private static int processTimes = 0;
        private int frame;
        private static long lastClick = 0L;

        public static long AddTask(DelegateTask task, float delaySecond = 0f, string tag = "")
        {
            // Seconds become 100 ns ticks, so a 1.5 s delay adds 15,000,000. On a clash the key
            // moves one tick later until it is free, so ids stay unique and follow due time.
            long ticks = DateTime.Now.Ticks + ((long) ((delaySecond * 1E+07f)));
            lock (TaskQueue)
            {
                while (true)
                {
                    if (!TaskQueue.ContainsKey(ticks))
                    {
                        break;
                    }
                    ticks += 1L;
                }
                TaskQueue[ticks] = task;
                TaskIdList.Add(ticks);
                // Keeps the earliest due id at index 0, which Update relies on.
                TaskIdList.Sort();
                if (tag != string.Empty)
                {
                    if (!taskTagList.ContainsKey(tag))
                    {
                        taskTagList[tag] = new List<long>();
                    }
                    taskTagList[tag].Add(ticks);
                }
            }
            return ticks;
        }

        public static bool canClick(long defaultDiff = 500L)
        {
            // defaultDiff is in milliseconds at 10,000 ticks each, so 500 means 0.5 s. Only an
            // accepted tap moves lastClick, so rejected taps do not lengthen the wait.
            if (((DateTime.Now.Ticks - lastClick) < (defaultDiff * 10000L)))
            {
                return false;
            }
            lastClick = DateTime.Now.Ticks;
            return true;
        }

        private void Update()
        {
            DelegateTask task;
            if (TaskIdList.Count > 0)
            {
                task = null;
                while (TaskIdList.Count > 0)
                {
                    // processTimes is static and resets only when the cap trips. With
                    // timesPerFrame 3 the checks at 0 through 3 pass, so up to four ids are
                    // handled; a count left over when the loop ends early carries into later
                    // frames.
                    if (processTimes++ > timesPerFrame)
                    {
                        processTimes = 0;
                        break;
                    }
                    long num3 = TaskIdList[0];
                    // Stops at the first id not yet due, since every later id is due later.
                    if (num3 > DateTime.Now.Ticks)
                    {
                        break;
                    }
                    lock (TaskQueue)
                    {
                        if ((TaskQueue.ContainsKey(num3) && (TaskQueue[num3] != null)))
                        {
                            task = TaskQueue[num3];
                            TaskQueue.Remove(num3);
                        }
                        TaskIdList.RemoveAt(0);
                    }
                    // The task runs outside the lock, and any exception is logged so the rest of
                    // the queue keeps running.
                    try
                    {
                        if (task != null)
                        {
                            task();
                        }
                    }
                    catch (Exception exception)
                    {
                        YLog.Error(new object[] { "  --GlobalTaskQueue-taskId -  " + num3 });
                        YLog.Error(new object[] { "  --GlobalTaskQueue-Message-  " + exception.Message });
                        YLog.Error(new object[] { "  --GlobalTaskQueue-task.Method.Name-  " + task.Method.Name });
                    }
                }
            }
        }

        public static void RemoveTagTask(string tag)
        {
            if (taskTagList.ContainsKey(tag))
            {
                foreach (long num in taskTagList[tag])
                {
                    RemoveTask(num);
                }
                taskTagList.Remove(tag);
            }
        }

        /// <summary>
        /// Ids that already ran are gone from TaskQueue, so removing them again does nothing.
        /// </summary>
        public static void RemoveTask(long taskId)
        {
            if (TaskQueue.ContainsKey(taskId))
            {
                TaskQueue.Remove(taskId);
                TaskIdList.Remove(taskId);
            }
        }

        public delegate void DelegateTask();
    }
}
