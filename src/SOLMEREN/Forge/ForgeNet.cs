/*
 * Sends forge and unlock requests and handles the two server messages that change the player's
 * cannon multiple. The constructor subscribes both handlers with MessageCenter, so replies are
 * handled only once this singleton exists. A forge reply re-requests user info, more info and the
 * bag, and ties the matching UI refresh to those three reply ids through DragonBall. It then
 * stores the new multiple and posts a change event. A VIP multiple-up message updates VIP and
 * multiple, then opens the VIP multiple panel through ForgeController.
 */
using UnityEngine;
using pb = global::Google.Protobuf;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;
using System;
using System.Collections.Generic;

namespace SOLMEREN.Forge
{
    public class ForgeNet : Singleton<ForgeNet>
    {
        private static DragonBall.DragonBallTask DBTask_Rep;
        private static DragonBall.DragonBallTask DBTask_VipRes;
        public ForgeNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.UpdMultipleRepId, UpdMultipleRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.MultipleVipUpId, MultipleVipUp);
        }
        /// <summary>
        /// 发送锻造或者解锁请求
        /// </summary>
        /// <param name="type">1：锻造 0：解锁</param>
        /// <param name="isJingHua">是否使用精华</param>
        public void SendForge(int type,int isJingHua)
        {

            // type and isJingHua go into the request as given, with no checks here.
            Msg.UpdMultipleReq forge = new Msg.UpdMultipleReq();
            forge.UpdType = type;
            forge.UseJingHua = isJingHua;
            SocketManager.Instance.SendMsg(Msg.PCK.UpdMultipleReqId, forge);
        }


        /// <summary>
        /// 返回锻造消息
        /// </summary>
        /// <param name="_msgData"></param>
        void UpdMultipleRep(byte[] _msgData)
        {
            Msg.UpdMultipleRep recv = SocketManager.ProtoBuf_Deserialize<Msg.UpdMultipleRep>(_msgData);
            //更新返回之后：1:个人金币数(解锁加  /锻造减) 2：个人钻石数(锻造)   3：背包里炮的数量(锻造) 4：背包里时钟的数量(锻造) 
            //5 get多倍信息   6:更新多倍信息   7：需要更新背包

            Singleton<UserInfoNet>.Instance.Send();//个人信息
            Singleton<UserInfoNet>.Instance.SendMoreInfo();//多倍信息
            Singleton<BagNet>.Instance.Send_GetUserBagReq();//背包

            // Reply ids of the three requests above; each refresh below is registered with
            // DragonBall under the key forgePaoRefresh together with these ids.
            List<Msg.PCK> msgIds = new List<Msg.PCK>() { Msg.PCK.GetUserInfoRepId, Msg.PCK.GetUserMoreInfoRepId, Msg.PCK.GetUserBagRepId };
            //如果是锻造
            if (recv.Tag == 1)
            {
                //调用锻造返回刷新表现层数据and精华增加表现
                if (recv.Type == 1)
                {
                    // Tag 1 means success; for Type 1 the forge panel refreshes with a success
                    // result and no essence.
                    Singleton<DragonBall>.Instance.AddConfig("forgePaoRefresh", msgIds, () =>
                    {
                        Singleton<ForgeController>.Instance.RefreshForgeUI(true, 0);
                    });
                }
                //调用解锁返回刷新表现层数据
                else if (recv.Type == 0)
                {
                    // A successful unlock shows the RewardGold panel at once; the success event
                    // and the unlock panel refresh go into the DragonBall callback.
                    UnlockPaoRewardPanel.Show(recv.RewardGold);
                    Singleton<DragonBall>.Instance.AddConfig("forgePaoRefresh", msgIds, () =>
                    {
                        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UnlockCannonSuccess);
                        Singleton<ForgeController>.Instance.RefreshUnlockUI();
                    });
                }
                //更改炮的使用状态
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ForgePaoStatusChange);
            }
            //如果锻造产生失败
            else if (recv.Type == 1)
            {
                // A Tag other than 1 with Type 1 is a failed forge, and the panel refreshes with
                // the RewardJingHua essence.
                Singleton<DragonBall>.Instance.AddConfig("forgePaoRefresh", msgIds, () =>
                {
                    Singleton<ForgeController>.Instance.RefreshForgeUI(false, recv.RewardJingHua);
                });
            }
            //如果解锁产生失败
            else if (recv.Type == 0)
            {
                // A failed unlock only shows a white toast with the error text for MsgId; no
                // refresh is registered.
                SOLMEREN.Common.View.MessageToast.Show(Common.CfgModel.Instance.GetErrMsg(recv.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
            }
            // The new multiple is written and broadcast for every reply, whatever Tag and Type
            // hold.
            Singleton<SOLMEREN.UserInfo.UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple = recv.NewMultiple;
            //更改个人界面倍数
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserMaxCannonMultipleChange, recv.NewMultiple);
        }


        void MultipleVipUp(byte[] _msgData)
        {
            // The message is kept in ForgeModel; VIP is updated every time, but the multiple only
            // once the more-info data exists.
            Singleton<ForgeModel>.Instance.multipleVipUpdata = SocketManager.ProtoBuf_Deserialize<Msg.MultipleVipUp>(_msgData);
            Singleton<UserInfoModel>.Instance.UserInfo.Vip = Singleton<ForgeModel>.Instance.multipleVipUpdata.NewVip;
            if (Singleton<SOLMEREN.UserInfo.UserInfoMoreModel>.Instance.UserMoreInfo != null)
                Singleton<SOLMEREN.UserInfo.UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple = Singleton<ForgeModel>.Instance.multipleVipUpdata.NewMul;
            // The event carries NewMul even when the multiple could not be stored above.
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserMaxCannonMultipleChange, Singleton<ForgeModel>.Instance.multipleVipUpdata.NewMul);
            // Opening the panel retries every second until the more-info data exists.
            Singleton<ForgeController>.Instance.ShowMultipleVipUpPanel();
        }
    }
}
