/*
 * Sends task list and reward requests and handles their responses. The constructor registers the
 * handlers, and the list is also requested when the user enters and whenever a system time
 * response arrives. Each list response updates TaskModel, may open or refresh the task panel, and
 * rechecks the red dot. A successful reward response requests the list again with the panel flag
 * set.
 */
using Google.Protobuf;
using Msg;
using SOLMEREN.Common.View;
using SOLMEREN;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;
using SOLMEREN.Common;

/// 任务系统
public class TaskNet : Singleton<TaskNet>
{
    /// <summary>
    /// Set by each list request and read by the next response, so the latest request decides
    /// whether the panel opens.
    /// </summary>
    public bool isOpenWindow = true;

    public TaskNet()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.DailyTaskGetListRepId, new Callback_NetMessage_Handle(DailyTaskGetListRep));
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.DailyTaskGetRewardRepId, new Callback_NetMessage_Handle(DailyTaskGetRewardRep));
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (_) =>         {
            DailyTaskGetListReq();
        });
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetSystemTimeRepId, new Callback_NetMessage_Handle(GetSystemTimeRep));
    }

    private void GetSystemTimeRep(byte[] _msgData)
    {
        DailyTaskGetListReq();
    }

    /**
     * 获取数据
     */
    public void DailyTaskGetListReq(bool isOpen = false)
    {
        Test.startRecordTime();
        isOpenWindow = isOpen;
        DailyTaskGetListReq req = new DailyTaskGetListReq();
        SocketManager.Instance.SendMsg(PCK.DailyTaskGetListReqId, req);
    }

    /**
     * 返回数据
     */
    private void DailyTaskGetListRep(byte[] _msgData)
    {
        // The model is updated before Tag is checked, so a response that does not open the panel
        // still stores its data.
        DailyTaskGetListRep rep = SocketManager.ProtoBuf_Deserialize<DailyTaskGetListRep>(_msgData);
        TaskModel.Instance.setData(rep);
        if (isOpenWindow)
        {
            // With Tag 0, an error toast is shown and the method returns early, leaving
            // isOpenWindow set and skipping the red-dot check.
            if (rep.Tag == 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            else
            {
                TaskController.Instance.refresh();
            }
        }
        isOpenWindow = false;

        //根据数据也要更新红点状态
        //check总任务红点
        TaskController.Instance.checkTaskRedPoint();
    }

    /**
     * 领奖
     */
    public void DailyTaskGetRewardReq(int rewardType, int taskId)
    {
        DailyTaskGetRewardReq req = new DailyTaskGetRewardReq();
        // The task type comes from the model's current tab value.
        req.TaskType = (int)TaskModel.Instance.CurTaskType;
        req.RewardType = rewardType;    //未使用
        req.TaskId = taskId;    //领取的第几档，从1开始
        SocketManager.Instance.SendMsg(PCK.DailyTaskGetRewardReqId, req);
    }

    /**
     * 领奖成功
     **/
    private void DailyTaskGetRewardRep(byte[] _msgData)
    {
        DailyTaskGetRewardRep rep = SocketManager.ProtoBuf_Deserialize<DailyTaskGetRewardRep>(_msgData);
        if (rep.Tag == (int)MsgTag.success)
        {
            //强制更新数据
            DailyTaskGetListReq(true);
            //更新个人信息
            UserInfoNet.Instance.Send();
            //更新背包
            BagNet.Instance.Send_GetUserBagReq();

            // The reward list string is passed unchanged to OpenGift, which shows the items.
            string rewardStr = rep.RewardList;
            
            OpenGift.Show(rewardStr, OpenGift.EndPosBag, SOLMEREN.OpenGift.TitleType.normol, string.Empty, 0, () => { }, "领 取", false, 0, true, false);
        }
        else
        {
            // On failure, the error message is built from MsgId and MsgParam.
            MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
        }
    }
}
