/*
 * Sends the shake feature's requests to the server and routes each reply to ShakeYourPhoneModel
 * after deserialising it. The constructor registers the three reply handlers and a user-enter
 * listener. That listener resets the model and requests fresh shake info.
 */
using SOLMEREN.Lib;
using SOLMEREN.Common.Model;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;
using Msg;

namespace SOLMEREN.ShakeYourPhone
{
    public class ShakeYourPhoneNet : Singleton<ShakeYourPhoneNet>
    {
        public ShakeYourPhoneNet()
        {
            MessageCenter.Instance.addObsever(Msg.PCK.GetShakeInfoRepId, CallBack_ProtoBuff_GetShakeInfoRepId);
            MessageCenter.Instance.addObsever(Msg.PCK.NewShakeRepId, CallBack_ProtoBuff_ShakeRepId);
            MessageCenter.Instance.addObsever(Msg.PCK.ShakeRechargeId, CallBack_ProtoBuff_ShakeRechargeId);

            // 用户进入游戏
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, (temp) =>
            {
                // 重置
                ShakeYourPhoneModel.Instance.ResetModelData();

                Send_GetShakeUserInfo();
            });
        }

        /*
        * 请求玩家完成摇一摇次数和已购买次数
        */
        public void Send_GetShakeUserInfo()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.GetShakeInfoReqId);
        }
        private void CallBack_ProtoBuff_GetShakeInfoRepId(byte[] _msgData)
        {
            GetNewShakeInfoRep temp = SocketManager.ProtoBuf_Deserialize<GetNewShakeInfoRep>(_msgData);

            // Stores the info; SetUserInfo also rechecks the red dot.
            ShakeYourPhoneModel.Instance.SetUserInfo(temp);

            YLog.Log("玩家已经购买次数: " + temp.Status);
            YLog.Log("玩家摇一摇次数: " + temp.Num);
        }

        /**
        * 摇一摇 业务
        * */
        public void Send_UserDoShake()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.NewShakeReqId);
        }
        private void CallBack_ProtoBuff_ShakeRepId(byte[] _msgData)
        {
            NewShakeRep temp = SocketManager.ProtoBuf_Deserialize<NewShakeRep>(_msgData);

            // The model chooses between playing the win animation and re-enabling the shake
            // button.
            ShakeYourPhoneModel.Instance.ProcUserShakeRep(temp);

            YLog.Log("玩家摇一摇中奖礼包tag: " + temp.Tag);
            YLog.Log("玩家摇一摇中奖礼包BoxID: " + temp.BoxID);
        }

        /**
        * 玩家充值反馈
        * */
        public void Send_UserRecharge()
        {
            int mallId = 0;
            // Needs a prior shake reply: its BoxID maps through the shake config to a goods id,
            // whose mall entry is bought with a count of 1.
            int tempBoxId = ShakeYourPhoneModel.Instance.UserDoShakeRep.BoxID;
            mallId = CfgModel.Instance.GetCfgNewShake(tempBoxId).GoodsId; // 充值ID
            ShoppingMallController.Instance.SendGoodsReq(CfgModel.Instance.GetCfgMall(mallId), 1);

        }
        private void CallBack_ProtoBuff_ShakeRechargeId(byte[] _msgData)
        {
            ShakeRecharge temp = SocketManager.ProtoBuf_Deserialize<ShakeRecharge>(_msgData);
            // The model shows the reward, then returns the panel to shaking or closes it.
            ShakeYourPhoneModel.Instance.ProcUserShakeRechargeRep(temp);
        }
    }
}
