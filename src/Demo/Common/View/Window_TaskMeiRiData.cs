/*
 * Keeps the daily-task state shared between network replies and the task window, all in static
 * fields. The chest-config reply stores the config and then requests the task list, whose reply
 * stores the tasks. After that, the progress, single-claim and claim-all replies rewrite
 * completeNum in place: -1 for a claimed task and -2 for every task after the big chest. They
 * recompute hasNew where they need to, and they redraw or close the task window if it is open.
 */
using Demo.Common.Network;
using Demo.Lib;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.View
{
    public class Window_TaskMeiRiData : MonoBehaviour
    {
        /// <summary>
        /// Task list in server order. Window_TaskMeiRi.show reads it directly.
        /// </summary>
        public static List<DailyTaskConfig> CurrentTask = new List<DailyTaskConfig>();

        public static List<CommonItemNum> DaBaoXiangConfig = new List<CommonItemNum>();

        /// <summary>
        /// True while at least one task is finished but not yet claimed; CheckHasNew keeps it up to
        /// date.
        /// </summary>
        public static bool hasNew = false;

        /// <summary>
        /// Replacing the chest config triggers the task-list request, so the list always arrives
        /// after the config.
        /// </summary>
        public static void setDaBaoXiangConfig(List<CommonItemNum> data)
        {
            DebugLog.Info("日常任务大宝箱配置返回");
            Window_TaskMeiRiData.DaBaoXiangConfig = data;
            PackSender.Send_CMD_TASK_LIST_DAILY_REQ();
        }

        public static void setCurrentTask(List<DailyTaskConfig> data)
        {
            DebugLog.Info("日常任务列表返回");
            Window_TaskMeiRiData.CurrentTask = data;
            Window_TaskMeiRiData.CheckHasNew();
        }

        /// <summary>
        /// itemId holds the task id and itemNum holds the new completed count. An unknown id
        /// changes nothing.
        /// </summary>
        public static void setUpdateData(CommonItemNum data)
        {
            DebugLog.Info(string.Concat(new object[]
            {
                "日常任务进度更新:任务id->",
                data.itemId,
                ",完成数量->",
                data.itemNum
            }));
            // Progress that arrives before the task list is dropped.
            if (Window_TaskMeiRiData.CurrentTask.Count <= 0)
            {
                return;
            }
            bool flag = false;
            for (int i = 0; i < Window_TaskMeiRiData.CurrentTask.Count; i++)
            {
                if (Window_TaskMeiRiData.CurrentTask[i].taskId == data.itemId)
                {
                    // The entry is read, changed and written back, so the list holds the change
                    // whether DailyTaskConfig is a struct or a class.
                    DailyTaskConfig dailyTaskConfig = Window_TaskMeiRiData.CurrentTask[i];
                    dailyTaskConfig.completeNum = (int)data.itemNum;
                    // hasNew is recomputed only when the count lands exactly on requirNum. A count
                    // that jumps past it leaves hasNew unchanged.
                    if (data.itemNum == dailyTaskConfig.requirNum)
                    {
                        flag = true;
                    }
                    Window_TaskMeiRiData.CurrentTask[i] = dailyTaskConfig;
                    break;
                }
            }
            if (flag)
            {
                Window_TaskMeiRiData.CheckHasNew();
            }
        }

        public static void setFinishOne(NewPlayerTaskReward data)
        {
            DebugLog.Info(string.Concat(new object[]
            {
                "日常任务完成:任务id->",
                data.taskId,
                ",result->",
                data.result,
                ",reason->",
                data.reason
            }));
            // Player info and the bag are refreshed even when no task list is loaded.
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            if (Window_TaskMeiRiData.CurrentTask.Count <= 0)
            {
                return;
            }
            MessageToast.Show(data.reason, MessageToast.speed.normal, "[73BDEE]");
            for (int i = 0; i < Window_TaskMeiRiData.CurrentTask.Count; i++)
            {
                if (Window_TaskMeiRiData.CurrentTask[i].taskId == data.taskId)
                {
                    DailyTaskConfig dailyTaskConfig = Window_TaskMeiRiData.CurrentTask[i];
                    // -1 marks the task as claimed. For any requirNum of 0 or more, CheckHasNew
                    // then skips it and the window shows it as claimed.
                    dailyTaskConfig.completeNum = -1;
                    Window_TaskMeiRiData.CurrentTask[i] = dailyTaskConfig;
                    break;
                }
            }
            Window_TaskMeiRiData.CheckHasNew();
            // Redraws the window only if it is open, through show, which reuses the existing
            // window.
            if (Window_TaskMeiRi.instance != null)
            {
                Window_TaskMeiRi.show(Window_TaskMeiRiData.CurrentTask, Window_TaskMeiRiData.DaBaoXiangConfig);
            }
        }

        public static void setFinishAll(ResultResponse data)
        {
            DebugLog.Info("大宝箱领取完成完成:isSuccessed->" + data.isSuccessed + ",reason->" + data.reason);
            // On failure the task states stay as they are. The chest in the window stays disabled
            // from the click.
            if (!data.isSuccessed)
            {
                MessageToast.Show("领取失败", MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            // The gift window lists the same chest config that the task window showed.
            global::Demo.Common.View.Window_OpenGift.show(Window_TaskMeiRiData.DaBaoXiangConfig, "提示", "完成所有的每日任务奖励", 0, null, global::Demo.Common.View.Window_OpenGift.titleType.congregation, "领 取");
            if (Window_TaskMeiRiData.CurrentTask.Count <= 0)
            {
                return;
            }
            for (int i = 0; i < Window_TaskMeiRiData.CurrentTask.Count; i++)
            {
                DailyTaskConfig dailyTaskConfig = Window_TaskMeiRiData.CurrentTask[i];
                // -2 on every task makes the task window keep the chest hidden if it is drawn
                // again.
                dailyTaskConfig.completeNum = -2;
                Window_TaskMeiRiData.CurrentTask[i] = dailyTaskConfig;
            }
            if (Window_TaskMeiRi.instance != null)
            {
                // The task window closes after a successful claim-all.
                Window_TaskMeiRi.GetOne().OnClose(null);
            }
        }

        /// <summary>
        /// Sets hasNew when any task's completeNum is at or above its requirNum, and clears it
        /// otherwise. An empty list gives false.
        /// </summary>
        private static void CheckHasNew()
        {
            bool flag = false;
            for (int i = 0; i < Window_TaskMeiRiData.CurrentTask.Count; i++)
            {
                if (Window_TaskMeiRiData.CurrentTask[i].completeNum >= Window_TaskMeiRiData.CurrentTask[i].requirNum)
                {
                    flag = true;
                }
            }
            if (flag)
            {
                Window_TaskMeiRiData.hasNew = true;
            }
            else
            {
                Window_TaskMeiRiData.hasNew = false;
            }
        }
    }
}
