/*
 * Handles the network side of binding a phone number or an email address. The constructor
 * registers reply handlers with the message center and, on every UserEnter event, asks the server
 * which binding type applies; that answer sets BindingPhoneController.Instance.isYouXiang, which
 * the panel reads when it opens. The public Send methods take requests already filled in by the
 * panel. Each reply arrives as raw bytes, is deserialized, and shows a toast built from its MsgId;
 * only Tag 1 moves the flow on, by notifying the controller after a code is sent, or by refreshing
 * user info and closing the panel after a bind.
 */
using System;
using System.Collections.Generic;
using Google.Protobuf;
using Msg;
using SOLMEREN.Lib;

namespace SOLMEREN.BindingPhone
{
    public class BindingPhoneNet : Singleton<BindingPhoneNet>
    {
        /// <summary>
        /// Handlers are registered only when this singleton is constructed, so no bind reply is
        /// handled until Instance has been touched once.
        /// </summary>
        public BindingPhoneNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BindPhoneRepId, CallBack_BingPhoneRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.SendPhoneNumCodeRepId, CodeRep);

            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.SendEmailCodeRepId, CallBack_EmailCodeRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BindEmailRepId, CallBack_BindEmailRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BindTypeRepId, CallBack_BindTypeRep);

            // Sending the bind-type request on each UserEnter refreshes isYouXiang after every
            // login, before the player can open the bind panel.
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, _msgData => { Send_BindTypeReq(); });
        }

        private void Send_BindTypeReq()
        {
            SocketManager.Instance.SendMsg(PCK.BindTypeReqId);
        }

        private void CallBack_BindTypeRep(byte[] _msgData)
        {
            var rep = SocketManager.ProtoBuf_Deserialize<BindTypeRep>(_msgData);
            // A Type of 1 selects email mode; any other value, including the protobuf default 0,
            // selects phone mode.
            BindingPhoneController.Instance.isYouXiang = (rep.Type == 1);
        }

        //请求绑定手机号
        public void SendBinding(Msg.BindPhoneReq Data)
        {
            SocketManager.Instance.SendMsg(PCK.BindPhoneReqId, Data);
        }

        //发送验证码
        public void SendGetCode(Msg.SendPhoneNumCodeReq Data)
        {
            SocketManager.Instance.SendMsg(PCK.SendPhoneNumCodeReqId, Data);
        }
        private void CallBack_BingPhoneRep(byte[] _msgData)
        {
            var rep = SocketManager.ProtoBuf_Deserialize<Msg.BindPhoneRep>(_msgData);
            // Tag 1 is treated as success; both branches show the same MsgId toast, and only
            // success refreshes user info and closes the panel.
            if (1 == rep.Tag)
            {
                SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(rep.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
                var tempPCKList = new List<PCK>();
                tempPCKList.Add(PCK.GetUserInfoRepId);
                // The close callback is registered under the "PhoneRefresh" key with
                // GetUserInfoRepId in its list, and this happens before the user-info request is
                // sent, so the entry already exists when that reply can arrive.
                DragonBall.Instance.AddConfig("PhoneRefresh", tempPCKList, () =>
                {
                    BindingPhoneController.Instance.OnClose();
                });
                UserInfo.UserInfoNet.Instance.Send();
            }
            else
            {
                SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(rep.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
            }
            
        }
        private void CodeRep(byte[] _msgData)
        {
            var rep = SocketManager.ProtoBuf_Deserialize<Msg.SendPhoneNumCodeRep>(_msgData);
            if (1 == rep.Tag)
            {
                SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(rep.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
                // A successfully sent code hands control to the controller's Change; a failed send
                // only shows the toast.
                BindingPhoneController.Instance.Change();
            }
            else
            {
                SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(rep.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
            }

        }


        #region 绑定邮箱
        /// <summary>
        /// 发送邮箱验证码
        /// </summary>
        /// <param name="Data"></param>
        public void Send_EmailCodeReq(Msg.SendEmailCodeReq Data)
        {
            SocketManager.Instance.SendMsg(PCK.SendEmailCodeReqId, Data);
        }

        /// <summary>
        /// 发送邮箱验证码回调
        /// </summary>
        /// <param name="_msgData"></param>
        private void CallBack_EmailCodeRep(byte[] _msgData)
        {
            Msg.SendEmailCodeRep rep = SocketManager.ProtoBuf_Deserialize<Msg.SendEmailCodeRep>(_msgData);
            if (rep.Tag == 1)
            {
                SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(rep.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
                // Mirrors the phone-code reply: on Tag 1 the controller's Change runs, and
                // otherwise only the toast is shown.
                BindingPhoneController.Instance.Change();
            }
            else
            {
                SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(rep.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// 绑定邮箱
        /// </summary>
        /// <param name="Data"></param>
        public void Send_BindEmailReq(Msg.BindEmailReq Data)
        {
            SocketManager.Instance.SendMsg(PCK.BindEmailReqId, Data);
        }

        /// <summary>
        /// 绑定邮箱回调
        /// </summary>
        /// <param name="_msgData"></param>
        private void CallBack_BindEmailRep(byte[] _msgData)
        {
            Msg.BindEmailRep rep = SocketManager.ProtoBuf_Deserialize<Msg.BindEmailRep>(_msgData);
            if (rep.Tag == 1)
            {
                SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(rep.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
                var tempPCKList = new List<PCK>();
                tempPCKList.Add(PCK.GetUserInfoRepId);
                // Same refresh-then-close sequence as the phone bind, kept under its own
                // "EmailRefresh" key.
                DragonBall.Instance.AddConfig("EmailRefresh", tempPCKList, () =>
                {
                    BindingPhoneController.Instance.OnClose();
                });
                UserInfo.UserInfoNet.Instance.Send();
            }
            else
            {
                SOLMEREN.Common.View.MessageToast.Show(SOLMEREN.Common.CfgModel.Instance.GetErrMsg(rep.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion


    }
}
