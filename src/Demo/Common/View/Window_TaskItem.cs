/*
 * One row of the daily task list. SetData reads the name, progress, rewards, activity reward, type
 * and state for a task id from TaskModel.Instance. It then picks one of three button states and
 * renames the GameObject to match that state. Start wires the submit button to send a reward
 * request for the stored id. It wires the other button to close the task window and open a screen
 * chosen by task type. SetData must run before any click so that _taskId and taskType hold this
 * row's task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

///======================================================
///ClassName: Window_TaskItem
///Summary:每日任务单项数据
///======================================================
namespace Demo.Common.View
{
    public class Window_TaskItem : MonoBehaviour
    {
        #region 成员变量
        //任务名称
        public GameObject taskNames;
        //奖励
        public GameObject[] RewardItemList;
        //进度框
        public GameObject RewardHuoYue;
        //任务进度
        public UILabel TaskJinDuNum;
        //等待领取任务
        public GameObject UngetedLable;
        //提交任务
        public GameObject TaskSubmit;
        //已完成任务
        public GameObject Geted;
        

        //进度条
        public UISprite TaskJindu;
        #endregion
        //任务类型 
        private int taskType;
        #region 成员函数

        /// <summary>
        /// Set through SetTaskId from SetData; it is the id sent with the reward request.
        /// </summary>
        private int _taskId;

        public static GameObject instance = null;

        private void Start()
        {
            // Assigning onClick replaces any handler already set on these buttons.
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
        }

        //显示进度条
        public void showTasking()
        {
            UngetedLable.SetActive(true);
            TaskSubmit.SetActive(false);
            Geted.SetActive(false);
        }

        //显示领取按钮
        public void showFinish()
        {
            TaskSubmit.SetActive(true);
            UngetedLable.SetActive(false);
            Geted.SetActive(false);
        }

        //显示已领取
        public void showGeted()
        {
            Geted.SetActive(true);
            UngetedLable.SetActive(false);
            TaskSubmit.SetActive(false);
            // Only the collected state dims the row, setting the child named "bg" to 0.7 alpha;
            // that child must exist and carry a UISprite.
            transform.gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = (float)0.7;
        }

        //设置任务Id
        public void SetTaskId(int TaskId)
        {
            _taskId = TaskId;
        }

        //设置任务类型
        public void SetTaskType(int TaskType)
        {
            taskType = TaskType;
        }
        //设置任务名
        public void SetTasksName(string TasksName)
        {
            taskNames.GetComponent<UILabel>().text = TasksName;
        }
        //设置奖励文字
        public void SetRewardItems(List<Demo.Common.Network.CommonItemNum> rewardListData)
        {
            // Slots are matched to rewards by index, and slots past the reward count are hidden.
            // For example, 3 slots and 2 rewards hide slot 2; rewards beyond the slot count are
            // not shown.
            for (int i = 0; i < RewardItemList.Length; i++)
            {
                if (i < rewardListData.Count)
                {
                    UISprite rewardIcon = RewardItemList[i].transform.Find("itemIcon").GetComponent<UISprite>();
                    Demo.Common.Network.CommonItemNum itemData = rewardListData[i];

                    //奖励的图标
                    Demo.Common.Network.ItemInfo itemInfo = Demo.Common.Model.Items.getItemById(itemData.itemId);
                    // The icon's sprite name is the item's ImgID as text, looked up by itemId.
                    rewardIcon.spriteName = itemInfo.ImgID.ToString();
                    //奖励的数量
                    UILabel rewradNum = RewardItemList[i].transform.Find("itemNum").GetComponent<UILabel>();
                    Demo.Common.Network.CommonItemNum rewardItemNum = (Demo.Common.Network.CommonItemNum)rewardListData[i];
                    rewradNum.text = rewardItemNum.itemNum.ToString();

                }
                else
                    RewardItemList[i].SetActive(false);
            }
        }

        //设置活跃度奖励数量
        public void SetRewardHuoYue(int huoyueNum)
        {
            RewardHuoYue.transform.Find("itemNum").GetComponent<UILabel>().text = huoyueNum.ToString();
        }

        //设置进度数量(TaskJindu)
        public void SetTaskJinDuNum(int Num, int AllNum)
        {
            // A requirement of -1 displays as Num/Num with a full bar. For example, Num 5 shows
            // "5/5".
            if (AllNum == -1)
            {
                AllNum = Num;
            }
            // If AllNum is 0 (or -1 with Num 0) the bar counts as full; with Num 0 the bar is hidden
            // below anyway.
            float xs = AllNum == 0 ? 1f : (float)Num / (float)AllNum;
            
            TaskJinDuNum.GetComponent<UILabel>().text = Num + "/" + AllNum;
            // Full width is 442. Num 3 of 10 gives 0.3 × 442 = 132.6, which rounds to 133. Ratios
            // above 1 are not clamped, so the bar can exceed 442.
            TaskJindu.transform.GetComponent<UISprite>().width = Convert.ToInt32(xs * 442);
            //如果进度为0则隐藏进度条
            if (Num == 0)
            {
                TaskJindu.gameObject.SetActive(false);
            }
            else
            {
                TaskJindu.gameObject.SetActive(true);
            }
        }

        //设置任务数据
        public void SetData(int taskId)
        {
            SetTaskId(taskId);
            SetTasksName(Model.TaskModel.Instance.GetTaskName(taskId));
            SetTaskJinDuNum(Model.TaskModel.Instance.GetTaskCompleteNum(taskId),
                           Model.TaskModel.Instance.GetTaskRequirNum(taskId));
            SetRewardItems(Model.TaskModel.Instance.GetTaskRewardList(taskId));
            SetRewardHuoYue(Model.TaskModel.Instance.GetTaskRewardHuoYue(taskId));

            SetTaskType(Model.TaskModel.Instance.GetTaskTypeById(taskId));

            // Collected is checked first, then finish; every other state falls through to the
            // in-progress buttons. GetTaskState may be queried twice.
            if (Model.TaskModel.Instance.GetTaskState(taskId) == Model.TaskState.getted)
            {
                this.gameObject.name = "zzzzz";
                showGeted();
            }
            else if (Model.TaskModel.Instance.GetTaskState(taskId) == Model.TaskState.finish)
            {
                this.gameObject.name = "aaaaaa";
                showFinish();
            }
            else
            {
                this.gameObject.name = "cccc";
                showTasking();
            }
        }

        //提交任务奖励
        private void OnSubmit(GameObject go)
        {
            // Sends only the stored id; nothing on this row changes here.
            Network.PackSender.Send_CMD_DAILYTASK_GETREWARD_REQ(_taskId);
        }

        //选择任务
        private void onClickChooseTask(GameObject go)
        {
            SkipInterface();
        }

        #endregion

        //跳转界面
        private void SkipInterface()
        {
           
            //关闭任务窗口
            View.Window_Task.OnClose();
            // Task types 3 and 7 both start a game, and type 1 opens the mall with 10. Any type
            // outside 1–8 only closes the task window.
            if (taskType == 1)
            {
                Window_Mall.show(10);
            }
            else if (taskType == 2)
            {
                HallController.GetOne().ShowDaJiangPanel();
            }
            else if (taskType == 3)
            {
                FunctionMenu.onStartGame(null);
            }
            else if (taskType == 4)
            {

                HallController.GetOne().ShowJingDianPanel();
            }
            else if (taskType == 5)
            {
                HallController.GetOne().ShowSmallGamePanel();
            }
            else if (taskType == 6)
            {
                Window_SignInPanel.Show();
            }
            else if (taskType == 7)
            {
                FunctionMenu.onStartGame(null);
            }
            else if (taskType == 8)
                {
                    HallController.GetOne().ShowJingJiChangPanel();
            }

        }
    }
}
