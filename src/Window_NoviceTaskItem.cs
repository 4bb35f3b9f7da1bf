/*
 * One row in the seven-day task list, filled by the list panel's setters and switched between four
 * display states. Each state method activates exactly one of unStart, expired, submitComplete and
 * ungetedLable, and hides the other three. SetTaskId stores the day that SetCurrentDay compares
 * against, and writes a date label that SetDate overwrites later, so the list calls SetTaskId
 * first. The claim button sends the reward request. The go button leads to another screen
 * depending on taskType.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Buyu;

public class Window_NoviceTaskItem : MonoBehaviour
{
    public static GameObject instance = null;
    public UILabel taskDescription;
    public UILabel taskJinDuNum;
    public UILabel[] rewardNum;
    public GameObject[] rewardImgs;
    public GameObject ungetedLable;
    public GameObject submitComplete;
    public GameObject expired;
    public GameObject unStart;
    public UISprite jinDuComplete;
    public GameObject dateBg;
    private int taskId;
    private int taskType;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(submitComplete).onClick = OnSubmit;
        UIEventListener.Get(ungetedLable).onClick = OnClickChooseTask;
    }

    public void showTasking()
    {
        expired.SetActive(false);
        submitComplete.SetActive(false);
        unStart.SetActive(false);
        ungetedLable.SetActive(true);
    }

    public void showFinish()
    {
        expired.SetActive(false);
        submitComplete.SetActive(true);
        unStart.SetActive(false);
        ungetedLable.SetActive(false);
    }

    public void expiredTask()
    {
        expired.SetActive(true);
        submitComplete.SetActive(false);
        unStart.SetActive(false);
        ungetedLable.SetActive(false);
    }

    public void unStartTask()
    {
        unStart.SetActive(true);
        expired.SetActive(false);
        submitComplete.SetActive(false);
        ungetedLable.SetActive(false);
    }

    public void SetTaskId(int TaskId)
    {
        taskId = TaskId;
        // The day badge sprite is named after the day number with an "-h" suffix.
        dateBg.transform.Find("NumSprite").GetComponent<UISprite>().spriteName = taskId.ToString() + "-h";
        // This text is temporary. SetDate, called later by the list, replaces it with the
        // formatted date.
        dateBg.transform.Find("Date").GetComponent<UILabel>().text = taskId.ToString();
    }

    public void SetTaskType(int TaskType)
    {
        taskType = TaskType;
    }

    public void SetDate(long date)
    {
        // The timestamp is turned into a DateTime and shown as month and day without leading
        // zeros.
        string str = TimeUtil.Timestamp2Datetime(date).ToString("M月d日");
        dateBg.transform.Find("Date").GetComponent<UILabel>().text = str;
    }

    public void SetTaskDescription(string TaskDescription)
    {
        taskDescription.text = TaskDescription;
    }

    public void SetCurrentDay(int currentDay)
    {
        // taskId must already be set by SetTaskId, or this compares against 0.
        if (currentDay == taskId)
        {
            dateBg.transform.Find("current").gameObject.SetActive(true);
            dateBg.transform.Find("Date").GetComponent<UILabel>().color = ColorUtil.GetColorByString("FF9874FF");
        }
        else
        {
            // Only non-current rows get the smaller font size and sprite width. The current row
            // keeps the prefab's values.
            dateBg.transform.Find("Date").GetComponent<UILabel>().fontSize = 20;
            dateBg.transform.Find("NumSprite").GetComponent<UISprite>().width = 70;
            dateBg.transform.Find("current").gameObject.SetActive(false);
            dateBg.transform.Find("Date").GetComponent<UILabel>().color = ColorUtil.GetColorByString("F059F2FF");
        }
    }

    public void SetRewardImgs(List<CommonItemNum> list)
    {
        // The list must not hold more entries than rewardImgs, or indexing throws.
        for (int i = 0; i < list.Count; i++)
        {
            UISprite rewardImg = rewardImgs[i].GetComponent<UISprite>();
            CommonItemNum item = list[i];
            // The sprite is looked up by the item id as text.
            rewardImg.spriteName = item.itemId.ToString();
        }
    }

    public void SetRewardNum(List<CommonItemNum> list)
    {
        // As above, the list length must not exceed rewardNum.
        for (int i = 0; i < list.Count; i++)
        {
            UILabel label = rewardNum[i].GetComponent<UILabel>();
            CommonItemNum item = list[i];
            label.text = item.itemNum.ToString();
        }
    }

    public void SetTaskJinDuNum(int Num, int AllNum)
    {
        // The bar fills up to 400 units, so 3 of 5 gives 240. An AllNum of zero counts as a full
        // bar.
        float value = AllNum == 0 ? 1f : (float)Num / AllNum;
        taskJinDuNum.GetComponent<UILabel>().text = Num + "/" + AllNum;
        jinDuComplete.width = Convert.ToInt32(value * 400);
    }

    private void OnSubmit(GameObject go)
    {
        // The request carries no task or day id.
        PackSender.Send_CMD_TASK_7DAYS_REWARD_REQ();
    }

    private void OnClickChooseTask(GameObject go)
    {
        SkipInterface();
    }

    /// <summary>
    /// 根据任务类型进行界面跳转
    /// </summary>
    private void SkipInterface()
    {
        // Task type 4 closes the seven-day panel and opens the arena panel. Every other type
        // starts the game through FunctionMenu.
        if (taskType == 4)
        {
            Window_NoviceSevenDayPanel.onCloseBtn();
            HallController.GetOne().ShowJingJiChangPanel();
            return;
        }
        FunctionMenu.onStartGame(null);
    }
}
