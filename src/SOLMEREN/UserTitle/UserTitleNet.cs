/*
 * Handles the title messages exchanged with the server. The constructor registers the owned-title
 * reply handler and the title-change reply handler, and sends the owned-title request each time
 * the UserEnter event fires. A change reply shows its message as a toast, asks UserInfoNet for
 * fresh user info, and registers a refresh of the title panel to run on GetUserInfoRepId, so the
 * equipped marker follows the TitleId that reply brings.
 */
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using Google.Protobuf;
using Msg;

namespace SOLMEREN.UserTitle
{
    public class UserTitleNet : Singleton<UserTitleNet>
	{
        public UserTitleNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.UserTitleInfoRepId, UserTitleInfoRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (T) => 
            {
                Send();
            });
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ModifyUserTitleOperationRepId, ModifyUserTitleOperationRep);
        }

        public void Send()
        {
            UserTitleInfoReq resq = new UserTitleInfoReq();

            SocketManager.Instance.SendMsg(PCK.UserTitleInfoReqId, resq);
        }

        /// <summary>
        /// titleId is the value OnSubmit read from the clicked BtnChange button.
        /// </summary>
        public void SendChangeTitle(int titleId)
        {
            ModifyUserTitleOperationReq req = new ModifyUserTitleOperationReq();
            req.TitleID = titleId;
            SocketManager.Instance.SendMsg(PCK.ModifyUserTitleOperationReqId, req);
        }

        //获取用户称号信息
        void UserTitleInfoRep(byte[] _msgData)
        {
            // The whole reply replaces UserTitleInfo, so titles missing from it no longer count as
            // owned.
            Singleton<UserTitleModel>.Instance.UserTitleInfo = SocketManager.ProtoBuf_Deserialize<UserTitleInfoRep>(_msgData);
        }
        //更改称号
        void ModifyUserTitleOperationRep(byte[] _msgData)
        {
            ModifyUserTitleOperationRep msg = SocketManager.ProtoBuf_Deserialize<ModifyUserTitleOperationRep>(_msgData);
            // The toast text is looked up by the reply's MsgID among the config error messages.
            MessageToast.Show(Common.CfgModel.Instance.GetErrMsg(msg.MsgID), MessageToast.speed.normal, "FFFFFF");

            // 请求获取个人信息
            UserInfo.UserInfoNet.Instance.Send();

            // 收到个人信息后刷新称号界面
            System.Collections.Generic.List<PCK> l_serverCmdIds = new System.Collections.Generic.List<PCK>() { PCK.GetUserInfoRepId };
            DragonBall.Instance.AddConfig("userTitleRefresh", l_serverCmdIds, () => 
            {
                UserTitleController.Instance.refresh();
            });
        }
	}
}
