/*
 * Connects the relief-gold feature to game events and socket replies when the singleton is
 * created. Money changes run Check without opening the mall, while PoChan runs it with the mall.
 * UserEnter and any mall purchase request today's charge status. A purchase also clears the
 * open-mall flag and asks for the relief status with type 0. The relief reply goes to the
 * controller's Geted, the charge reply is stored in the model, and UserExit closes everything.
 */
using UnityEngine;

namespace SOLMEREN.JiuJiJin
{
    public class JiuJiJinNet : Singleton<JiuJiJinNet>
    {
        public JiuJiJinNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, (o) =>
            {
                Singleton<JiuJiJinController>.Instance.Check(false);
            });

            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.PoChan, (o) =>
            {
                Singleton<JiuJiJinController>.Instance.Check(true);
            });

            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (o) =>
            {
                SendLifeGoldChargeTodayReqId();
            });

            //进入了游戏 一定 支付了
            //手动进入第一步 购买了新手礼包
            //手动进入第三步 vip赠送6钻石
            //手动进入游戏 充值了990
            //状态更新 点击了钻石商城 购买了东西  以下方法
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.BuyMallGoodsRepId, (byte[] _msgData) =>
            {
                SendLifeGoldChargeTodayReqId();
                // Cleared so that refreshing after a purchase does not open the mall again.
                Singleton<JiuJiJinController>.Instance.SetNeedOpenMall(false);
                SendLifeGoldReqId(0);
            });

            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserExit, (o) =>
            {
                Singleton<JiuJiJinController>.Instance.Close();
            });
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.LifeGoldRepId, HandleLifeGoldRepId);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.LifeGoldChargeTodayRepId, HandleLifeGoldChargeTodayRepId);
        }

        /// <summary>
        /// 是否试图领取救济金
        /// 不想领取
        /// 有空单
        /// </summary>
        public void SendLifeGoldReqId(int type)
        {
            // Type 0 comes from the automatic Check path; type 1 comes from clicking the widget
            // while CanGet is set.
            Msg.LifeGoldReq l = new Msg.LifeGoldReq();
            l.Type = type;
            SocketManager.Instance.SendMsg(Msg.PCK.LifeGoldReqId, l);
        }

        public void HandleLifeGoldRepId(byte[] _msgData)
        {
            Singleton<JiuJiJinController>.Instance.Geted(SocketManager.ProtoBuf_Deserialize<Msg.LifeGoldRep>(_msgData));
        }

        public void SendLifeGoldChargeTodayReqId()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.LifeGoldChargeTodayReqId);
        }

        public void HandleLifeGoldChargeTodayRepId(byte[] _msgData)
        {
            // Overwrites the previous status; Geted reads it when choosing the countdown or the
            // unavailable message.
            Singleton<JiuJiJinModel>.Instance.lifeGoldChargeToday = SocketManager.ProtoBuf_Deserialize<Msg.LifeGoldChargeTodayRep>(_msgData);
        }
    }
}
