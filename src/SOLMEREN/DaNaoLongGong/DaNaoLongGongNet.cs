/*
 * Sends requests and receives responses for the game's network messages. The constructor registers
 * handlers for five response ids with MessageCenter, so this singleton must exist before those
 * responses arrive. Each Send method sends a request id through SocketManager, some with a message
 * body. Each handler decodes the protobuf body into its message type and, except for reset, passes
 * it to the matching DaNaoLongGongModel method. The reset handler instead closes the reset prompt
 * and either resets the game or shows an error toast.
 */
using Msg;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using GalveDor;
using SOLMEREN.Lib;

namespace SOLMEREN.DaNaoLongGong
{
    public class DaNaoLongGongNet : Singleton<DaNaoLongGongNet>
    {

        public DaNaoLongGongNet()
        {
            // One handler per response id. A response whose id is not registered here goes to no
            // method of this class.
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaNaoLongGongResetGameRepId, new Callback_NetMessage_Handle(CallBack_DaNaoLongGongResetGameRep_ID));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaNaoLongGongStartInfoRepId, new Callback_NetMessage_Handle(CallBack_DaNaoLongGongStartInfoRepId));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaNaoLongGongBeginGameRepId, new Callback_NetMessage_Handle(CallBack_DaNaoLongGongBeginGameRepId));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaNaoLongGongRemoveLogRepId, new Callback_NetMessage_Handle(CallBack_DaNaoLongGongRemoveLogRepId));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaNaoLongGongGameFinishRepId, new Callback_NetMessage_Handle(CallBack_DaNaoLongGongGameFinishRepId));
        }

        /// <summary>
        /// 重置游戏请求
        /// </summary>
        public void Send_DaNaoLongGongResetGameReq_ID()
        {
            SocketManager.Instance.SendMsg(PCK.DaNaoLongGongResetGameReqId);
        }

        /// <summary>
        /// 重置游戏返回
        /// </summary>
        public void CallBack_DaNaoLongGongResetGameRep_ID(byte[] _msgData)
        {
            // The reset prompt is hidden whatever the result, but only when the main panel exists.
            if (null != Singleton<DaNaoLongGongController>.Instance.DaNaoLongGongMainPanelInstance)
            {
                Singleton<DaNaoLongGongController>.Instance.DaNaoLongGongMainPanelInstance.mResetTipPanel.SetActive(false);
            }
            DaNaoLongGongResetGameRep _msg = (DaNaoLongGongResetGameRep)SocketManager.ProtoBuf_Deserialize<DaNaoLongGongResetGameRep>(_msgData);
            // Tag 1 means success: user info is requested again, then the controller resets the
            // game. Any other tag shows the server's error message, looked up by MsgId and
            // MsgParam.
            if (_msg.Tag == 1)
            {
                UserInfo.UserInfoNet.Instance.Send();
                Singleton<DaNaoLongGongController>.Instance.ResetGame();                
            }
            else
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(_msg.MsgId, _msg.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// 游戏启动数据请求id
        /// </summary>
        public void Send_DaNaoLongGongStartInfoReqId()
        {
            SocketManager.Instance.SendMsg(PCK.DaNaoLongGongStartInfoReqId);
        }

        /// <summary>
        /// 游戏启动数据响应id
        /// </summary>
        public void CallBack_DaNaoLongGongStartInfoRepId(byte[] _msgData)
        {
            DaNaoLongGongStartInfoRep _msg = (DaNaoLongGongStartInfoRep)SocketManager.ProtoBuf_Deserialize<DaNaoLongGongStartInfoRep>(_msgData);
            Singleton<DaNaoLongGongModel>.Instance.ProcDaNaoLongGongStartInfoRepId(_msg);           
            
        }

        /// <summary>
        /// 玩家进行登龙游戏请求 有效注
        /// </summary>
        public void Send_DaNaoLongGongBeginGameReqId(DaNaoLongGongBeginGameReq temp)
        {
            SocketManager.Instance.SendMsg(PCK.DaNaoLongGongBeginGameReqId,temp);
        }

        /// <summary>
        /// 玩家进行登龙游戏返回 有效注
        /// </summary>
        public void CallBack_DaNaoLongGongBeginGameRepId(byte[] _msgData)
        {
            DaNaoLongGongBeginGameRep _msg = (DaNaoLongGongBeginGameRep)SocketManager.ProtoBuf_Deserialize<DaNaoLongGongBeginGameRep>(_msgData);
            Singleton<DaNaoLongGongModel>.Instance.ProcDaNaoLongGongBeginGameRepId(_msg);
        }

        /// <summary>
        /// 后台进行升级消消消大奖请求
        /// </summary>
        public void Send_DaNaoLongGongRemoveLogReqId()
        {
            SocketManager.Instance.SendMsg(PCK.DaNaoLongGongRemoveLogReqId);
        }


        /// <summary>
        /// 后台进行升级消消消大奖响应
        /// </summary>
        public void CallBack_DaNaoLongGongRemoveLogRepId(byte[] _msgData)
        {
            DaNaoLongGongRemoveLogRep _msg = (DaNaoLongGongRemoveLogRep)SocketManager.ProtoBuf_Deserialize<DaNaoLongGongRemoveLogRep>(_msgData);
            Singleton<DaNaoLongGongModel>.Instance.ProcDaNaoLongGongRemoveLogRepId(_msg);
        }


        /// <summary>
        /// 玩家本局游戏结束请求 只有关卡BOSS特殊结算后台会下发
        /// </summary>
        public void Send_DaNaoLongGongGameFinishReqId()
        {
            SocketManager.Instance.SendMsg(PCK.DaNaoLongGongGameFinishReqId);
        }

        /// <summary>
        /// 玩家本局游戏结束响应
        /// </summary>
        public void CallBack_DaNaoLongGongGameFinishRepId(byte[] _msgData)
        {
            DaNaoLongGongGameFinishRep _msg = (DaNaoLongGongGameFinishRep)SocketManager.ProtoBuf_Deserialize<DaNaoLongGongGameFinishRep>(_msgData);
            Singleton<DaNaoLongGongModel>.Instance.ProcDaNaoLongGongGameFinishRepId(_msg);
        }


        /// <summary>
        /// 玩家游戏结算请求
        /// </summary>
        public void Send_DaNaoLongGongEndGameReqId()
        {
            // The end-game request carries the model's current RoundID, so it applies to whatever
            // round the model holds when this is called.
            DaNaoLongGongEndGameReq req = new DaNaoLongGongEndGameReq();
            req.RoundID = Singleton<DaNaoLongGongModel>.Instance.RoundID;
            SocketManager.Instance.SendMsg(PCK.DaNaoLongGongEndGameReqId,req);
        }
    }
}
