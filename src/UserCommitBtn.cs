/*
 * Sends a button-check report through PackSender only when Handle_CMD_GET_USERACTION_REP.isQ is 1,
 * with the time field set to 1.
 */
using Demo.Common.Network;
using Demo.Common.Controller;

public class UserCommitBtn
{
    public UserCommitBtn()
    {
    }

    /// <summary>
    /// 上传按钮操作
    /// </summary>
    public static void CommitCheckBtn(CommitButtonType tp, long time = 1)
    {
        if (Handle_CMD_GET_USERACTION_REP.isQ == 1)
        {
            PackSender.Send_CMD_COMMIT_CHECK_BUTTON(new CommitCheckButtonPanel() { type = (int)tp, time = 1 });
        }
    }
}
