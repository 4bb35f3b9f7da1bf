/*
 * Network layer for the new activities: it registers four reply handlers in its constructor and
 * sends the matching requests over SocketManager. The chain runs list request →
 * ProcActivityCfgList → one single-config request per activity → SetCommonData → user-info request
 * → SetUserData on the model. Progress updates from the server go to SetProgressData. Handlers are
 * registered only when this singleton is constructed, so it must exist before the replies arrive.
 */
using System;
using Msg;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.NewPaTa;
using LitJson;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    public class NewPaTaActivityNet : Singleton<NewPaTaActivityNet>
    {
        public NewPaTaActivityNet()
        {
            // Each handler deserializes the protobuf reply and passes its JsonData string to the
            // model layer.
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityForNewPataAvailableListRepId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_ActivityCfgList));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityForNewPataAvailableListSingleRepId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_SingleActivityCfg));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityForNewPataUserInfoRepId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_ActivityUserInfo));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityForNewPataUserProgressUpdId, new Callback_NetMessage_Handle(CallBack_ProtoBuff_ActivityUserInfoDataChange));
        }

        //初始化活动时请求
        public void Send_Activity_Cfg_List()
        {
            SocketManager.Instance.SendMsg(PCK.ActivityForNewPataAvailableListReqId);
        }

        //节点
        private void CallBack_ProtoBuff_ActivityCfgList(byte[] _msgData)
        {
            ActivityForNewPataAvailableListRep data = SocketManager.ProtoBuf_Deserialize<ActivityForNewPataAvailableListRep>(_msgData);
            Singleton<NewPaTaActivityBaseModel>.Instance.ProcActivityCfgList(data.JsonData);
        }

        //配置子节点
        public void Send_Activity_Cfg_Single(int id, int type)
        {
            ActivityForNewPataAvailableListSingleReq msg = new ActivityForNewPataAvailableListSingleReq();
            msg.ActivityId = id;
            msg.ActivitType = type;
            SocketManager.Instance.SendMsg(PCK.ActivityForNewPataAvailableListSingleReqId, msg);
        }

        //返回
        private void CallBack_ProtoBuff_SingleActivityCfg(byte[] _msgData)
        {
            ActivityForNewPataAvailableListSingleRep data = SocketManager.ProtoBuf_Deserialize<ActivityForNewPataAvailableListSingleRep>(_msgData);
            Singleton<NewPaTaActivityBaseModel>.Instance.SetCommonData(data.JsonData);
        }

        //活动信息子节点
        public void Send_Activity_UserInfo(int id)
        {
            ActivityForNewPataUserInfoReq msg = new ActivityForNewPataUserInfoReq();
            msg.ActivityID = id;
            // The type is read back from configMap, so this must run after SetCommonData has
            // stored the config; an unknown id sends None.
            msg.ActivityType = (int)Singleton<NewPaTaActivityBaseModel>.Instance.GetTypeById(id);
            SocketManager.Instance.SendMsg(PCK.ActivityForNewPataUserInfoReqId, msg);
        }

        //返回
        private void CallBack_ProtoBuff_ActivityUserInfo(byte[] _msgData)
        {
            ActivityForNewPataUserInfoRep data = SocketManager.ProtoBuf_Deserialize<ActivityForNewPataUserInfoRep>(_msgData);
            string json = data.JsonData;
            JsonData jsonData = JsonMapper.ToObject(json);

            int activityId;
            NewPaTaActivitiesType type;
            try
            {
                 // Missing or non-numeric ActivityID or ActivityType fields are logged and the
                 // exception is rethrown.
                 activityId = int.Parse(jsonData["ActivityID"].ToString());
                 type = (NewPaTaActivitiesType)int.Parse(jsonData["ActivityType"].ToString());
                 
            }
            catch (Exception)
            {
                YLog.Error("sb server 传错误json：----ActivityUserInfoRepId" + json);
                throw;
            }
            // Replies for activities without a model are ignored, such as after ClearAll or
            // RemoveClosedActivity, or for a type that gets no model.
            if (!Singleton<NewPaTaActivityBaseModel>.Instance.activityModelMap.ContainsKey(activityId)) return;
            switch (type)
            {
                // Only KillBoss has a user-info handler; other types fall through.
                case NewPaTaActivitiesType.KillBoss:
                    KillBossModel.GetOne(activityId).SetUserData(json);
                    break;
                default:
                    break;
            }
        }

        //进度改变
        private void CallBack_ProtoBuff_ActivityUserInfoDataChange(byte[] _msgData)
        {
            ActivityForNewPataUserProgressUpd data = SocketManager.ProtoBuf_Deserialize<ActivityForNewPataUserProgressUpd>(_msgData);
            string json = data.JsonData;
            JsonData jsonData = JsonMapper.ToObject(json);

            // The try block also wraps SetProgressData, so exceptions from the model and the panel
            // refresh are logged with this message and rethrown too.
            try
            {
                int activityId = int.Parse(jsonData["ActivityID"].ToString());
                NewPaTaActivitiesType type = (NewPaTaActivitiesType)int.Parse(jsonData["ActivityType"].ToString());
                // Same filter as the user-info reply: ids without a model are ignored.
                if(!Singleton<NewPaTaActivityBaseModel>.Instance.activityModelMap.ContainsKey(activityId))return;
                switch (type)
                {
                    case NewPaTaActivitiesType.KillBoss:
                        KillBossModel.GetOne(activityId).SetProgressData(json);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                YLog.Error("传错误json：----ActivityUserProgressUpdId" + json);
                throw;
            }

        }
    
    }
}
