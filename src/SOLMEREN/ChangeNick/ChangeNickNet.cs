/*
 * Sends the rename request and handles its reply, whose handler is registered once when the
 * singleton is constructed. Send stores the password before sending. On success, the reply handler
 * updates the cached nick, closes the panel, re-requests the bag and posts UserNickChange, so
 * listeners can read LastChangePwd. On failure, it shows the configured error text for MsgId and
 * MsgParam.
 */
using Msg;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;

namespace SOLMEREN.ChangeNick
{
    /// <summary>
    /// Rename request (10025/10026). On success the nick is stored and UserNickChange is posted,
    /// so LoginNet re-saves the account under the new nick with LastChangePwd.
    /// </summary>
    public class ChangeNickNet : Singleton<ChangeNickNet>
    {
        /// <summary>
        /// Set by Send before any reply arrives, so it holds the last password sent even when that
        /// rename fails.
        /// </summary>
        public string LastChangePwd = string.Empty;

        public ChangeNickNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.UpdNickOrPswRepId, ProcUpdNickOrPswRep);
        }

        public void Send(string nick, string password)
        {
            LastChangePwd = password;
            SocketManager.Instance.SendMsg(PCK.UpdNickOrPswReqId, new UpdNickOrPswReq { Nick = nick, Password = password });
        }

        private void ProcUpdNickOrPswRep(byte[] msgData)
        {
            UpdNickOrPswRep rep = SocketManager.ProtoBuf_Deserialize<UpdNickOrPswRep>(msgData);
            // Tag 1 is the success branch. Every other tag shows the server's error message, and
            // the stored nick and panel are left as they were.
            if (rep.Tag == 1)
            {
                UserInfoModel.Instance.UserInfo.Nick = rep.Nick;
                ChangeNickController.Instance.CancelPanel();
                BagNet.Instance.Send_GetUserBagReq();
                MessageToast.Show("修改成功", MessageToast.speed.normal);
                // Posted last, after the nick is stored, so listeners read the new name.
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserNickChange);
            }
            else
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId, rep.MsgParam), MessageToast.speed.normal);
            }
        }
    }
}
