/*
 * Asks the server for the first-recharge status after each UserEnter event and applies the reply.
 * Both handlers are registered in the constructor, so they exist only once this singleton has been
 * created. The reply's RemainSecond restarts the model's countdown, and FirstTouched equal to 1
 * opens the popup.
 */
using UnityEngine;
using SOLMEREN.Common;

namespace SOLMEREN.FirstBuyRecharge
{
    public class FirstBuyRechargeNet : Singleton<FirstBuyRechargeNet>
    {
        public FirstBuyRechargeNet()
        {
            MessageCenter.Instance.addObsever(Msg.PCK.FirstChargeRewardStatusRepId, CallBack_ProtoBuff_FirstChargeRewardStatusRepIdServer);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, (o) =>
            {
                this.SendFirstChargeRewardStatus();
            });            
        }

        /// <summary>
        /// 客户端每次登陆成功发送一次请求
        /// </summary>
        public void SendFirstChargeRewardStatus()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.FirstChargeRewardStatusReqId);
        }

        /// <summary>
        /// 接收服务端回包
        /// </summary>
        /// <param name="_msgData"></param>
        private void CallBack_ProtoBuff_FirstChargeRewardStatusRepIdServer(byte[] _msgData)
        {
           Msg.FirstChargeRewardStatusRep data = SocketManager.ProtoBuf_Deserialize<Msg.FirstChargeRewardStatusRep>(_msgData);

           // Set before Show, so JudgeShowTime and the panel timer already see the new value. A
           // value of 0 keeps the red dot off and makes an open panel close itself.
           FirstBuyRechargeModel.Instance.SetFirstBuyRechargeRestTime(data.RemainSecond);

           //如果FirstTouched=1，说明系统判断，应该弹出
           if (data.FirstTouched == 1)
           {
               FirstBuyRechargeController.Instance.Show();
           }
        }        
    }
}
