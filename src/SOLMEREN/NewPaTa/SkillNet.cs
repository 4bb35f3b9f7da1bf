/*
 * Connects skill-related network traffic to SkillController. The constructor registers one handler
 * per incoming message ID with MessageCenter. Each handler turns the raw bytes into its protobuf
 * message and passes it straight to the matching SkillController method, and the two Send methods
 * push requests out through SocketManager. It also listens for the AllFishDead game event to lift
 * a silence effect from the player tied to a dying fish of type 1202. No state is kept here.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using UnityEngine;
using Msg;

using SOLMEREN.Common.View;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.UserInfo;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using UnityEngine;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.NewPaTa;
using SOLMEREN.UserInfo;

namespace SOLMEREN.NewPaTa
{
    /// <summary>
    /// 消息收发管理
    /// </summary>
    public class SkillNet : Singleton<SkillNet>
    {
        /// <summary>
        /// Registration happens in the constructor, so none of these messages or the AllFishDead
        /// event reach this class until an instance has been constructed.
        /// </summary>
        public SkillNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.UsePataSkillRepId, new Callback_NetMessage_Handle(CallBack_UsePataSkillRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ReportUserHittedId, new Callback_NetMessage_Handle(Back_ReportUserHitted));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.CancelUserDebuffRepId, new Callback_NetMessage_Handle(CallBack_CancelUserDebuffRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ReportUserDiedId, new Callback_NetMessage_Handle(Back_ReportUserDied));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ReportUserDecHpId, new Callback_NetMessage_Handle(Back_ReportUserDecHP));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ReportUserDebuffId, new Callback_NetMessage_Handle(Bsck_ReportUserDebuff));
            // Unlike the lines above, this uses the event listener API, so TuTengDead receives an
            // object payload rather than raw bytes.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.AllFishDead, TuTengDead);
        }
        /// <summary>
        /// 释放鱼的死亡 处理
        /// </summary>
        /// <param name="o"></param>
        void TuTengDead(object o)
        {
            // The payload must be a FishModel; any other type throws at this cast before the type
            // check runs.
            FishModel fishType = (FishModel)o;
            if (fishType.type == 1202)
            {
                // Looks up the live fish by id and reads userID from its TuTeng component; a
                // userID of 0 ends the method without touching any player.
                Component mTuTeng = Singleton<FishManager>.Instance.GetFish(fishType.id);
                int UserId = mTuTeng.GetComponent<TuTeng>().userID;
                if (UserId == 0) return;
                PlayerStatus mPlayerStatus = PlayerStatus.GetPlayerStatus((uint)UserId);
                // Clears only while a ShanDianLian object is still held, so repeated events for
                // the same player do nothing after the first.
                if (mPlayerStatus.ShanDianLian)
                {
                    GameObject.Destroy(mPlayerStatus.ShanDianLian);
                    // Destroy takes effect at the end of the frame, so the reference is nulled at
                    // once, letting later checks in the same frame see it gone. The silence visual
                    // and the IsSilence flag are reset together with it.
                    mPlayerStatus.ShanDianLian = null;
                    mPlayerStatus.ChenMo.SetActive(false);
                    mPlayerStatus.IsSilence = false;
                }
            }
        }
        #region 发送消息

        /// <summary>
        /// 猎鹰之眼（1203代表裁决标记）					发送消息
        /// </summary>
        /// <param name="Data"></param>
        public void Send_UsePataSkillReq(UsePataSkillReq Data)
        {
            // Hands the message to SocketManager under UsePataSkillReqId with no local state
            // change, so any visible effect waits for a server message.
            SocketManager.Instance.SendMsg(PCK.UsePataSkillReqId, Data);
        }

        #endregion

        #region 接收消息

        /// <summary>
        /// 猎鹰之眼（1203代表裁决标记）				接收消息
        /// </summary>
        /// <param name="data"></param>
        public void CallBack_UsePataSkillRep(byte[] _data)
        {
            // Every receive handler has this shape: deserialize, then forward to the
            // SkillController singleton with no checks of its own, so validation and effects live
            // there.
            UsePataSkillRep data = SocketManager.ProtoBuf_Deserialize<UsePataSkillRep>(_data);
            SingletonMonoBehaviour<SkillController>.Instance.RoleSkillDeploy(data);
        }

        /// <summary>
        /// 被命中信息推送								接收消息
        /// </summary>
        /// <param name="data"></param>
        public void Back_ReportUserHitted(byte[] _data)
        {
            ReportUserHitted data = SocketManager.ProtoBuf_Deserialize<ReportUserHitted>(_data);
            SingletonMonoBehaviour<SkillController>.Instance.FishSkillDeploy(data);
        }

        /// <summary>
        /// 扣血推送								接收消息
        /// </summary>
        /// <param name="data"></param>
        public void Back_ReportUserDecHP(byte[] _data)
        {
            ReportUserDecHP data = SocketManager.ProtoBuf_Deserialize<ReportUserDecHP>(_data);
            SingletonMonoBehaviour<SkillController>.Instance.UserDecHP(data);
        }

        /// <summary>
        /// 死亡推送被标记消失							接收消息
        /// </summary>
        /// <param name="_data"></param>
        public void Back_ReportUserDied(byte[] _data)
        {
            ReportUserDied data = SocketManager.ProtoBuf_Deserialize<ReportUserDied>(_data);
            SingletonMonoBehaviour<SkillController>.Instance.UserDied(data);
        }

        /// <summary>
        /// 清除身上技能	        					发送消息
        /// </summary>
        public void Send_CancelUserDebuffReq(CancelUserDebuffReq data)
        {
            SocketManager.Instance.SendMsg(PCK.CancelUserDebuffReqId, data);
        }


        /// <summary>
        /// 清除身上所有技能						    接收消息
        /// </summary>
        /// <param name="data"></param>
        public void CallBack_CancelUserDebuffRep(byte[] _data)
        {
            CancelUserDebuffRep data = SocketManager.ProtoBuf_Deserialize<CancelUserDebuffRep>(_data);
            SingletonMonoBehaviour<SkillController>.Instance.BackCancelUserDebuff(data);
        }

        /// <summary>
        /// 全局推送可攻击玩家的Debuff技能状态								接收消息
        /// </summary>
        /// <param name="_data"></param>
        public void Bsck_ReportUserDebuff(byte[] _data)
        {
            ReportUserDebuff data = SocketManager.ProtoBuf_Deserialize<ReportUserDebuff>(_data);
            SingletonMonoBehaviour<SkillController>.Instance.BackReportUserDebuff(data);
        }
        #endregion

    }
}
