/*
 * Connects the server's cannon-skin and wing messages to the model and controller. After UserEnter
 * both owned lists are requested at once; each list reply replaces the model's data and refreshes
 * the cannon panel if the controller still holds it. Change requests carry only the chosen id, and
 * a change reply with Tag 1 first fires the controller's one-shot callback, then records the new
 * current cannon in UserInfoMoreModel or the new wing in ChangeCannonModel.CurWing.
 */
using SOLMEREN.UserInfo;
using Google.Protobuf;
using Msg;
using UnityEngine;

namespace SOLMEREN.ChangeCannon
{
    public class ChangeCannonNet:Singleton<ChangeCannonNet>
    {
        public ChangeCannonNet()
        {
            // Subscription happens in the constructor, so these replies are handled only once this
            // singleton has been created.
            MessageCenter.Instance.addObsever(PCK.UserCannonSkinRepId, CallBack_ProtoBuff_UserCannonSkin);
            MessageCenter.Instance.addObsever(PCK.ModifyUserCannonSkinOperationRepId, CallBack_ProtoBuff_ModifyUserCannonSkinOperation);
            MessageCenter.Instance.addObsever(PCK.UserWingRepId, CallBack_ProtoBuff_UserWing);
            MessageCenter.Instance.addObsever(PCK.ChangeWingRepId, CallBack_ProtoBuff_ModifyUserWingOperation);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, _msgData =>
            {   //登录后立刻获取
                SendUserCannonSkinReq();
                SendUserWingSkinReq();
            });
        }
        public void SendUserCannonSkinReq()
        {
            SocketManager.Instance.SendMsg(PCK.UserCannonSkinReqId);
        }
        public void SendModifyUserCannonSkinOperationReq(int cannonId)
        {
            ModifyUserCannonSkinOperationReq req = new ModifyUserCannonSkinOperationReq();
            req.CannonSkinID = cannonId;
            SocketManager.Instance.SendMsg(PCK.ModifyUserCannonSkinOperationReqId, req);
        }
        public void SendUserWingSkinReq()
        {
            SocketManager.Instance.SendMsg(PCK.UserWingReqId);
        }
        public void SendModifyUserWingSkinOperationReq(int wingId)
        {
            ChangeWingReq req = new ChangeWingReq();
            req.WingId = wingId;
            SocketManager.Instance.SendMsg(PCK.ChangeWingReqId, req);
        }
        //返回所有的炮台
        private void CallBack_ProtoBuff_UserCannonSkin(byte[] _msgData)
        {
            Msg.UserCannonSkinRep rep = SocketManager.ProtoBuf_Deserialize<Msg.UserCannonSkinRep>(_msgData);
            ChangeCannonModel.Instance.SetLstUserCannons(rep);
            // The refresh does nothing unless the controller still holds an open panel.
            ChangeCannonController.Instance.RefreshShowChangeCannonPanel();
        }
        //获取所有翅膀
        private void CallBack_ProtoBuff_UserWing(byte[] _msgData)
        {
            Msg.UserWingRep rep = SocketManager.ProtoBuf_Deserialize<Msg.UserWingRep>(_msgData);
            ChangeCannonModel.Instance.SetLstUserWings(rep);
            ChangeCannonController.Instance.RefreshShowChangeCannonPanel();
        }
        //使用炮台
        private void CallBack_ProtoBuff_ModifyUserCannonSkinOperation(byte[] _msgData)
        {
            ModifyUserCannonSkinOperationRep rep = SocketManager.ProtoBuf_Deserialize<ModifyUserCannonSkinOperationRep>(_msgData);
            if (rep.Tag == 1)
            {
                // The callback runs before ChangeCurCannon, so code inside it still sees the
                // previous current cannon in UserInfoMoreModel.
                ChangeCannonController.Instance.CallBackFinishOperation(rep.CannonSkinID);
                Singleton<UserInfoMoreModel>.Instance.ChangeCurCannon(rep.CannonSkinID);
            }
        }
        //使用翅膀
        private void CallBack_ProtoBuff_ModifyUserWingOperation(byte[] _msgData)
        {
            ChangeWingRep rep = SocketManager.ProtoBuf_Deserialize<ChangeWingRep>(_msgData);
            if (rep.Tag == 1)
            {
                ChangeCannonController.Instance.CallBackFinishOperation(rep.WingId);
                // CurWing is updated only after the callback, and the model uses it to mark the
                // used wing on the next LstShowWing rebuild.
                ChangeCannonModel.Instance.CurWing = rep.WingId;
            }
            else
            {
                // On a failed wing change only MsgParam is logged; the stored callback is neither
                // fired nor cleared.
                Debug.Log(rep.MsgParam);
            }
        }
    }
}
