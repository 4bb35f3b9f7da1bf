/*
 * ShowType rebuilds the whole list from TaskModel on every tab change. It destroys the earlier
 * clones and copies the TaskItem template once per task config and the ActiveItem template once
 * per activity tier. Then it hides both templates. init shows the tab stored in CurTaskType, so
 * the model must be filled first. Each row's claim button sends TaskNet.DailyTaskGetRewardReq with
 * reward type 1 for a task or 2 for an activity tier, plus the row's id.
 */
using System.Collections.Generic;
using GalveDor;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using UnityEngine;

/// <summary>
/// Daily and weekly tasks: one row per task with its progress and claim button, and the
/// activity tiers of the shown tab. TaskNet's replies refresh it through TaskController.
/// </summary>
public class TaskPanel : BasePanel
{
    public GameObject BtnClose;
    public GameObject BtnDay;
    public GameObject BtnWeek;
    public GameObject TaskItem;
    public GameObject ActiveItem;
    public UILabel ActiveNum;

    /// <summary>
    /// Holds only the clones. The templates are never added, so destroying the rows keeps them.
    /// </summary>
    private readonly List<GameObject> rows = new List<GameObject>();

    void Start()
    {
        UIEventListener.Get(BtnClose).onClick = go => UIManager.GetInstance.CloseWin(this);
        UIEventListener.Get(BtnDay).onClick = go => ShowType(TaskType.day);
        UIEventListener.Get(BtnWeek).onClick = go => ShowType(TaskType.week);
    }

    public void init()
    {
        ShowType(TaskModel.Instance.CurTaskType);
    }

    private void ShowType(TaskType type)
    {
        TaskModel model = TaskModel.Instance;
        // LastTaskType takes the tab shown before. Clicking the current tab again makes both
        // fields equal.
        model.LastTaskType = model.CurTaskType;
        model.CurTaskType = type;
        foreach (GameObject row in rows)
        {
            Destroy(row);
        }
        rows.Clear();
        bool day = type == TaskType.day;
        ActiveNum.SetText((day ? model.curActiveDayNum : model.curActiveWeekNum).ToString());
        foreach (Cfg_Task_New cfg in day ? model.getDayTaskListCfg() : model.getWeekTaskListCfg())
        {
            GameObject row = AddRow(TaskItem);
            row.transform.Find("Name").GetComponent<UILabel>().SetText(cfg.TaskName);
            // Shows the count against the requirement, for example "3/10" for count 3 and
            // RequirNum 10.
            row.transform.Find("Progress").GetComponent<UILabel>().SetText(model.getTaskCountById(cfg.TaskId) + "/" + cfg.RequirNum);
            row.transform.Find("Reward").GetComponent<UILabel>().SetText(RewardText(cfg.TaskReward));
            // canreward shows the claim button, rewarded shows the Got mark, and inProgress shows
            // neither.
            SetClaim(row, model.getTaskStatusById(cfg.TaskId) == (int)TaskStatus.canreward, model.getTaskStatusById(cfg.TaskId) == (int)TaskStatus.rewarded, 1, cfg.TaskId);
        }
        // Tiers compare against the same tab's activity total that ActiveNum displays.
        int active = day ? model.curActiveDayNum : model.curActiveWeekNum;
        foreach (Cfg_TaskActive_New cfg in day ? model.getDayActiveListCfg() : model.getWeekActiveListCfg())
        {
            GameObject row = AddRow(ActiveItem);
            row.transform.Find("Num").GetComponent<UILabel>().SetText(cfg.RequirNum.ToString());
            row.transform.Find("Reward").GetComponent<UILabel>().SetText(RewardText(cfg.Reward));
            // Any status other than noReward counts as rewarded here. The button shows only while
            // the status is noReward and the activity total reaches RequirNum. For example,
            // RequirNum 60 with 45 activity keeps it hidden, and 60 or more shows it.
            bool rewarded = model.getActiveStatusById(cfg.Id) != (int)TaskReward.noReward;
            SetClaim(row, active >= cfg.RequirNum && !rewarded, rewarded, 2, cfg.Id);
        }
        // The templates are hidden only after cloning. AddRow activates each clone itself, so
        // hiding the templates leaves the rows visible.
        TaskItem.SetActive(false);
        ActiveItem.SetActive(false);
    }

    private GameObject AddRow(GameObject template)
    {
        GameObject row = Instantiate(template) as GameObject;
        // Each clone goes under the template's parent so it lands in the same container. Its
        // position is not reset here.
        row.transform.parent = template.transform.parent;
        row.transform.localScale = Vector3.one;
        row.SetActive(true);
        rows.Add(row);
        return row;
    }

    private void SetClaim(GameObject row, bool canClaim, bool claimed, int rewardType, int id)
    {
        GameObject btn = row.transform.Find("BtnGet").gameObject;
        btn.SetActive(canClaim);
        row.transform.Find("Got").gameObject.SetActive(claimed);
        // The listener is set even when the button is hidden. Each lambda captures its own row's
        // rewardType and id.
        UIEventListener.Get(btn).onClick = go => TaskNet.Instance.DailyTaskGetRewardReq(rewardType, id);
    }

    private static string RewardText(string rewards)
    {
        string text = string.Empty;
        foreach (CommonItemNum item in ArrayUtil.GetItemList(rewards))
        {
            // Each item becomes its config name, "x" and the count as formatted by
            // NumberUtil.ToWan, followed by a space. The final Trim drops the trailing space.
            text += CfgModel.Instance.GetCfgItem(item.itemId).ItemName + "x" + NumberUtil.ToWan(item.itemNum) + " ";
        }
        return text.Trim();
    }

    public override void OnExit()
    {
        // Tells TaskController the panel is gone.
        TaskController.Instance.CancelPanel();
    }
}
