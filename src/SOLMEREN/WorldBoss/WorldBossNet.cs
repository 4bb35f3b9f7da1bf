/*
 * Links world boss server messages to WorldBossController. The constructor registers one handler
 * per reply id. On each GameEnterBuyuScene event it requests both the coming notice and the
 * current boss state. Each handler deserializes the bytes into its message type and passes it to
 * one controller method. The info reply is first stored in WorldBossModel. The send methods post a
 * request id, or the caller's collision data, through SocketManager.
 */
using System.Collections.Generic;

namespace SOLMEREN.WorldBoss
{
    public class WorldBossNet : Singleton<WorldBossNet>
    {
        public WorldBossNet()
        {
            MessageCenter.Instance.addObsever(Msg.PCK.WorldBossComeNotifyRepId, CallBack_WorldBossComeNotifyRep);
            MessageCenter.Instance.addObsever(Msg.PCK.WorldBossComeRepId, CallBack_WorldBossComeRep);
            MessageCenter.Instance.addObsever(Msg.PCK.ReportWorldBossHpId, Back_ReportWorldBossHP);
            MessageCenter.Instance.addObsever(Msg.PCK.ReportWorldBossLeaveId, Back_ReportWorldBossLeave);
            MessageCenter.Instance.addObsever(Msg.PCK.ReportWorldBossFinalCountId, Back_ReportWorldBossFinalCount);
            MessageCenter.Instance.addObsever(Msg.PCK.ReportWorldBossHitHpId, Back_ReportWorldBossHitHP);
            MessageCenter.Instance.addObsever(Msg.PCK.WorldBossInfoRepId, CallBack_WorldBossInfoRep);
            MessageCenter.Instance.addObsever(Msg.PCK.WorldBossLastRankInfoRepId, CallBack_WorldBossLastRankInfoRep);            
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.GameEnterBuyuScene,(eventArgs)=>
            {
                // Both requests go out on every scene entry, so the notify and come handlers run
                // again for each reply that arrives.
                Send_WorldBossComeNotifyReq();
                Send_WorldBossComeReq();
            });
        }
        public void Send_WorldBossInfoReq()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.WorldBossInfoReqId);
        }
        public void CallBack_WorldBossInfoRep(byte[] _msgData)
        {
            // The model is written before BossInfoShow, so the new reply is already in
            // WorldBossModel when the panel is pushed and SetInfo runs.
            WorldBossModel.Instance.WorldBossInfo = SocketManager.ProtoBuf_Deserialize<Msg.WorldBossInfoRep>(_msgData);
            DevelopEngine.MonoSingleton<WorldBossController>.Instance.BossInfoShow();
        }

        /// <summary>
        /// 获取Boss排行榜(用于未渡劫成功)
        /// </summary>
        public void Send_WorldBossLastRankInfoReq()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.WorldBossLastRankInfoReqId);
        }
        public void CallBack_WorldBossLastRankInfoRep(byte[] _msgData)
        {
            var data = SocketManager.ProtoBuf_Deserialize<Msg.WorldBossLastRankInfoRep>(_msgData);
            var rank = new List<Msg.WorldBossRankInfo>();
            // The entries are copied into a new list. The rank panel opens only when there is more
            // than one entry, so 0 or 1 entries show nothing.
            for (int i = 0; i < data.LstWorldBossRankInfo.Count; i++)
            {
                rank.Add(data.LstWorldBossRankInfo[i]);
            }
            if (data.LstWorldBossRankInfo.Count > 1)
            {
                DevelopEngine.MonoSingleton<WorldBossController>.Instance.BossRankShow(rank, 1);
            }
        }
        /// <summary>
        /// 世界Boss到来广播
        /// </summary>
        public void Send_WorldBossComeNotifyReq()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.WorldBossComeNotifyReqId);
        }
        public void CallBack_WorldBossComeNotifyRep(byte[] _msgData)
        {
            var data = SocketManager.ProtoBuf_Deserialize<Msg.WorldBossComeNotifyRep>(_msgData);
            DevelopEngine.MonoSingleton<WorldBossController>.Instance.WorldBossComeNotify(data);
        }
        /// <summary>
        /// 世界Boss到来
        /// </summary>
        public void Send_WorldBossComeReq()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.WorldBossComeReqId);
        }
        public void CallBack_WorldBossComeRep(byte[] _msgData)
        {
            var data = SocketManager.ProtoBuf_Deserialize<Msg.WorldBossComeRep>(_msgData);
            DevelopEngine.MonoSingleton<WorldBossController>.Instance.WorldBossCome(data);
        }

        /// <summary>
        /// 上报世界Boss血量变化
        /// </summary>
        /// <param name="_msgData"></param>
        public void Back_ReportWorldBossHP(byte[] _msgData)
        {
            // Forwarded to SetXueTiaoNum, which ignores the value while no health bar exists.
            DevelopEngine.MonoSingleton<WorldBossController>.Instance.SetXueTiaoNum(SocketManager.ProtoBuf_Deserialize<Msg.ReportWorldBossHP>(_msgData));            
        }

        /// <summary>
        /// 上报世界Boss离开通知
        /// </summary>
        /// <param name="_msgData"></param>
        public void Back_ReportWorldBossLeave(byte[] _msgData)
        {           
            // Leave handling depends on the reply's Type; see WorldBossLeave.
            DevelopEngine.MonoSingleton<WorldBossController>.Instance.WorldBossLeave(SocketManager.ProtoBuf_Deserialize<Msg.ReportWorldBossLeave>(_msgData));
        }

        /// <summary>
        /// 获取排行榜详细奖励内容
        /// </summary>
        /// <param name="_msgData"></param>
        public void Back_ReportWorldBossFinalCount(byte[] _msgData)
        {
            // Final results are appended to the controller's rank list, or shown as an error toast
            // when Tag is not 1.
            DevelopEngine.MonoSingleton<WorldBossController>.Instance.GetWorldBossFinal(SocketManager.ProtoBuf_Deserialize<Msg.ReportWorldBossFinalCount>(_msgData));

        }

        /// <summary>
        /// 破盾返回
        /// </summary>
        /// <param name="_msgData"></param>
        public void Back_ReportWorldBossHitHP(byte[] _msgData)
        {
            // The hit reply goes to PoDunReward, which gives gold to the local player if it is the
            // hitter and plays the damage and coin effects.
            DevelopEngine.MonoSingleton<WorldBossController>.Instance.PoDunReward(SocketManager.ProtoBuf_Deserialize<Msg.ReportWorldBossHitHP>(_msgData));
        }


        /// <summary>
        /// 上报碰撞世界Boss
        /// </summary>
        public void Send_CollisionWorldBossReq(Msg.CollisionWorldBossReq data)
        {            
            // Sends the collision message built by the caller, together with its request id.
            SocketManager.Instance.SendMsg(Msg.PCK.CollisionWorldBossReqId, data);
        }
    }
}
