/*
 * Opens the task panel and reports the task red dot. Show only sends a list request; refresh
 * pushes or refreshes the panel once TaskNet gets the response. checkTaskRedPoint posts the
 * model's prize state as 1 or 0.
 */
using Msg;
using SOLMEREN;
using SOLMEREN.UserInfo;

/// <summary>
/// 任务单例
/// </summary>
public class TaskController : Singleton<TaskController>
{
    TaskPanel pnl;

    public void checkTaskDataChange()
    {
        // The change flag is cleared before the request, so the next check does not send it again.
        if (UserInfoModel.Instance.getPublicChangStatus(PublicChangeType.Task))
        {
            //更改为false
            UserInfoModel.Instance.setPublicChangStatus(PublicChangeType.Task, false);
            TaskNet.Instance.DailyTaskGetListReq();
        }
    }

    public void Show()
    {
        //检查是否可以打开任务界面
        if (UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple < 100)
        {
            // Players with CurMultiple below 100 get the configured error toast instead of a
            // request.
            SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(15000016), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
            return;
        }

        TaskNet.Instance.DailyTaskGetListReq(true);
    }

    public void CancelPanel()
    {
        // pnl must be set here; clearing it makes the next refresh push a new panel.
        UnityEngine.Object.Destroy(pnl.gameObject);
        pnl = null;
    }

    public void refresh()
    {
        if (pnl == null)
        {
            //添加一视口
            pnl = (TaskPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.TaskPanel, true, false);
        }

        if (pnl != null)
        {
            pnl.init();
        }
    }

    /**
     * 检查任务红点，总任务。
     */
    public void checkTaskRedPoint()
    {
        // Posts TaskRedDotStatusChange with 1 when any day or week reward is waiting, otherwise 0.
        if (TaskModel.Instance.havePrize())
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.TaskRedDotStatusChange, 1);
        }
        else
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.TaskRedDotStatusChange, 0);
        }
    }
}
