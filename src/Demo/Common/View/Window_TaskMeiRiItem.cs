/*
 * Drives one row of the daily task list. The owner fills the row through the setters, then calls
 * showTasking, showFinish or showGeted to choose which controls are visible. Start wires the
 * clicks. The claim button sends a daily reward request for the stored task id. The unfinished
 * label sends the player somewhere to work on the task, chosen by the stored task type. SetTaskId
 * and SetTaskType have to run before the player clicks, or the handlers use 0.
 */
using System;
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Buyu.Model;
using Demo.Common;

namespace Demo.Common.View
{
    public class Window_TaskMeiRiItem : MonoBehaviour
    {
        //任务名称
        public GameObject tasksNames;
        //奖励内容
        public GameObject[] RewardImgs;
        //任务进度数量
        public GameObject TaskJinDuNum;
        //奖励数量
        public GameObject[] RewardNum;
        //完成标志
        public GameObject UngetedLable;
        //建议按钮
        public GameObject TaskSubmit;
        //背景
        public GameObject bg;
        //进度条
        public GameObject TaskJindu;
        /// <summary>
        /// Both stay 0 until the setters run, and only the click handlers read them.
        /// </summary>
        int TaskType;
        int TaskId;
        void Start()
        {
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
        }

        public static GameObject instance = null;
        public void showTasking()
        {
            bg.SetActive(true);
            UngetedLable.SetActive(true);
            TaskSubmit.SetActive(false);
        }

        public void showFinish()
        {
            bg.SetActive(true);
            TaskSubmit.SetActive(true);
            UngetedLable.SetActive(false);
        }

        public void showGeted()
        {
            UngetedLable.SetActive(false);
            // Dims the row after the reward is claimed. The bg field gets alpha 0.6 and the child
            // found by the name "bg" gets 0.7.
            bg.GetComponent<UISprite>().alpha = 0.6f;
            TaskSubmit.SetActive(false);
            gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
        }

        public void SetTaskId(int TaskId)
        {
            this.TaskId = TaskId;
        }

        public void SetTaskType(int TaskType)
        {
            this.TaskType = TaskType;
        }

        public void SetTasksName(string TasksName)
        {
            tasksNames.GetComponent<UILabel>().text = TasksName;
        }

        public void SetRewardImgs(int ImgId)
        {
            // Every reward slot shows the same sprite, named by the decimal text of the id.
            for (int i = 0; i < RewardImgs.Length; ++i)
            {
                RewardImgs[i].GetComponent<UISprite>().spriteName = ImgId.ToString();
            }
        }

        public void SetRewardNum(int Num)
        {
            for (int i = 0; i < RewardNum.Length; ++i)
            {
                RewardNum[i].GetComponent<UILabel>().text = Num.ToString();
            }
        }

        /// <summary>
        /// Bar width is the completed fraction of 548 pixels, e.g. 3 of 4 gives 411; an AllNum of 0
        /// counts as a full bar.
        /// </summary>
        public void SetTaskJinDuNum(int Num,int AllNum)
        {
            // The fraction is not clamped, so 5 of 4 gives a width of 685.
            float j = AllNum == 0 ? 1f : (float)Num / (float)AllNum;
            TaskJinDuNum.GetComponent<UILabel>().text = Num + "/" + AllNum;
            TaskJindu.transform.GetComponent<UISprite>().width = Convert.ToInt32(j * 548);
        }

        private void OnSubmit(GameObject go)
        {
            PackSender.Send_CMD_TASK_REWARD_DAILY_REQ(TaskId);
        }

        private void onClickChooseTask(GameObject go)
        {
            SkipInterface();
        }

        private void SkipInterface()
        {
            // Types 6 and 8 close the daily task window and then open the JingJiChang panel; every
            // other type starts a game instead.
            if (TaskType == 6 || TaskType == 8)
            {
                Window_TaskMeiRi.OnClose();
                HallController.GetOne().ShowJingJiChangPanel();
            }
            else
            {
                FunctionMenu.onStartGame(null);
            }
        }
    }
}
