/*
 * Sends the first-charge special status and claim requests and handles both replies. Handlers are
 * registered in the constructor, and a status request goes out on each UserEnter event. A status
 * reply updates the model and may close the open panel. A successful claim shows the rewards and
 * asks again for status, bag and user data; a failed one shows the server's message.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;

namespace SOLMEREN.FirstBuySpecial
{
    public class FirstBuySpecialNet : Singleton<FirstBuySpecialNet>
    {
        public FirstBuySpecialNet()
        {
            MessageCenter.Instance.addObsever(Msg.PCK.FirstChargeLiBaoStatusRepId, CallBack_ProtoBuff_FirstChargeLiBaoStatus);
            MessageCenter.Instance.addObsever(Msg.PCK.FirstChargeLiBaoGetRewardRepId, CallBack_ProtoBuff_FirstChargeLiBaoGetReward);

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, (o) =>
            {
                SendFirstChargeLiBaoStatusReq();
            }); 
        }

        /// <summary>
        /// 发送请求客户端是否显示入口，是否领取按钮
        /// </summary>
        public void SendFirstChargeLiBaoStatusReq()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.FirstChargeLiBaoStatusReqId);
        }

        /// <summary>
        /// 发送领取首充特价奖励请求
        /// </summary>
        public void SendFirstChargeLiBaoGetRewardReq()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.FirstChargeLiBaoGetRewardReqId);
        }

        /// <summary>
        /// 服务端返回是否显示按钮和按钮状态
        /// </summary>
        private void CallBack_ProtoBuff_FirstChargeLiBaoStatus(byte[] _msgData)
        {
            Msg.FirstChargeLiBaoStatusRep data = SocketManager.ProtoBuf_Deserialize<Msg.FirstChargeLiBaoStatusRep>(_msgData);

            // The model is updated first, so RefreshWhenViewOpen checks the new ShowIcon.
            FirstBuySpecialModel.Instance.SetModelData(data);
            //界面数据
            FirstBuySpecialController.Instance.RefreshWhenViewOpen();
        }

        /// <summary>
        /// 服务端返回领取结果
        /// </summary>
        private void CallBack_ProtoBuff_FirstChargeLiBaoGetReward(byte[] _msgData)
        {
            Msg.FirstChargeLiBaoGetRewardRep data = SocketManager.ProtoBuf_Deserialize<Msg.FirstChargeLiBaoGetRewardRep>(_msgData);
            if (data.Tag == (int)eHasYNFlag.Yes)
            {
                // After the rewards are shown, status is requested again so CanGet and ShowIcon
                // reflect the claim. Bag and user data are reloaded as well.
                OpenGift.Show(data.RewardList);

                SendFirstChargeLiBaoStatusReq();
                BagNet.Instance.Send_GetUserBagReq();

                UserInfoNet.Instance.Send();
            }
            else
            {
                // The failure text comes from the server's MsgID, with MsgParam as its parameters.
                MessageToast.Show(CfgModel.Instance.GetErrMsg((int)data.MsgID, data.MsgParam), MessageToast.speed.normal);
            }
        }       
    }
}
