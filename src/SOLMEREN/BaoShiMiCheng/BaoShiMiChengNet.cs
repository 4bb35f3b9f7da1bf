/*
 * Wraps the BaoShiMiCheng requests and replies for the socket layer as a singleton. The
 * constructor registers one MessageCenter observer per reply id, so replies that arrive before
 * Instance is first touched have no handler here. Each callback deserializes its protobuf payload
 * into the matching reply type and passes it to the matching BaoShiMiChengController method. Send
 * methods post a request id, with a message body where one is given. A reply reaches its callback
 * only by message id; nothing here pairs it with the request that caused it.
 */
using UnityEngine;
using Msg;

namespace SOLMEREN.BaoShiMiCheng
{
    public class BaoShiMiChengNet : Singleton<BaoShiMiChengNet>
    {
        public BaoShiMiChengNet()
        {
            //开始面板数据的获取
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BaoShiMiChengStartInfoRepId, CallBack_BaoShiMiChengStartInfoRepId);
            //点击pass返回数据
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BaoShiMiChengBeginGameRepId, CallBack_BaoShiMiChengBeginGameRepId);
            //一轮宝石米诚的记录
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BaoShiMiChengRemoveLogRepId, CallBack_BaoShiMiChengRemoveLogRepId);
            //宝石米诚终极大奖列表获取
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BaoShiMiChengFinalRewardListRepId, CallBack_BaoShiMiChengFinalRewardListRepId);
            //获取终极大奖
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BaoShiMiChengFinalRewardGetRepId, CallBack_BaoShiMiChengFinalRewardGetRepId);
        }

        /************************************
         * 服务器上发下来所有的格子数据
         * ******************************/
        public void Send_BaoShiMiChengStartInfoReqId()
        {
            // Sent with no body; the answer comes back through
            // CallBack_BaoShiMiChengStartInfoRepId.
            SocketManager.Instance.SendMsg(PCK.BaoShiMiChengStartInfoReqId);
        }
        public void CallBack_BaoShiMiChengStartInfoRepId(byte[] _msgData)
        {
            // The type each callback deserializes must match the reply id it was registered under
            // in the constructor.
            Singleton<BaoShiMiChengController>.Instance.CallBackStartInfoRep(SocketManager.ProtoBuf_Deserialize<BaoShiMiChengStartInfoRep>(_msgData));
        }
        /**********
         * 点击确定按钮进入的协议
         * **************/
        public void Send_BaoShiMiChengBeginGameReqId(BaoShiMiChengBeginGameReq data)
        {
            SocketManager.Instance.SendMsg(PCK.BaoShiMiChengBeginGameReqId, data);
        }
       
        //点击进入游戏后返回的数据
        public void CallBack_BaoShiMiChengBeginGameRepId(byte[] _msgData)
        {
            Singleton<BaoShiMiChengController>.Instance.CallBackBeginGameRep(SocketManager.ProtoBuf_Deserialize<BaoShiMiChengBeginGameRep>(_msgData));
        }
        //返回宝石米诚游戏每一局信息
        public void Send_BaoShiMiChengRemoveLogRepId(BaoShiMiChengRemoveLogReq data)
        {
            // Despite Rep in its name, this sends the request id with a BaoShiMiChengRemoveLogReq
            // body.
            SocketManager.Instance.SendMsg(PCK.BaoShiMiChengRemoveLogReqId, data);
        }
        public void CallBack_BaoShiMiChengRemoveLogRepId(byte[] _data)
        {
            Singleton<BaoShiMiChengController>.Instance.CallBackRemoveLogRep(SocketManager.ProtoBuf_Deserialize<BaoShiMiChengRemoveLogRep>(_data));
        }
        // 获取宝石米诚终极大奖列表
        public void Send_BaoShiMiChengFinalRewardListReqId()
        {
            SocketManager.Instance.SendMsg(PCK.BaoShiMiChengFinalRewardListReqId);
        }

        public void CallBack_BaoShiMiChengFinalRewardListRepId(byte[] _msgData)
        {
            Singleton<BaoShiMiChengController>.Instance.CallBackFinalRewardListRep(SocketManager.ProtoBuf_Deserialize<BaoShiMiChengFinalRewardListRep>(_msgData));
        }
          //获取终极大奖
        public void Send_BaoShiMiChengFinalRewardGetReqId()
        {
            SocketManager.Instance.SendMsg(PCK.BaoShiMiChengFinalRewardGetReqId);
        }
        public void CallBack_BaoShiMiChengFinalRewardGetRepId(byte[] _msgData)
        {
            Singleton<BaoShiMiChengController>.Instance.CallBackFinalRewardGetRep(SocketManager.ProtoBuf_Deserialize<BaoShiMiChengFinalRewardGetRep>(_msgData));
        }
        //向服务器发送消息通知服务器游戏结束了
        /// <summary>
        /// 向服务器发送通知，游戏结束了
        /// </summary>
        /// <param name="id">游戏ID</param>
        public void Send_BaoShiMiChengEndGameReq_ID(int id)
        {
            // Only the round id is filled in, and the constructor registers no observer for an
            // end-game reply.
            BaoShiMiChengEndGameReq endGame = new BaoShiMiChengEndGameReq();
            endGame.RoundID = id;
            SocketManager.Instance.SendMsg(PCK.BaoShiMiChengEndGameReqId, endGame);
        }
    }
}
