/*
 * Network layer for the user's profile. The constructor registers reply handlers for user info,
 * extra info, avatar, fcm, ID card, level-up, money, switch and small-game status. On UserEnter it
 * sends the first requests. Each handler deserializes its protobuf payload through SocketManager
 * and writes the result into a model singleton such as UserInfoModel, UserInfoMoreModel or
 * SwitchStatusModel, then posts MessageCenter events or calls UserInfoController. Send requests
 * both user info and system config; the avatar, ID-card, level-up and system-time replies call it
 * again, and follow-up tasks are registered with DragonBall against GetUserInfoRepId.
 */
using System;
using SOLMEREN.GameBuyu;
using UnityEngine;
using SOLMEREN.Common.View;
using SOLMEREN.Lobby;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;
using SdkConnect;
using Msg;
using SOLMEREN.Lib;
using SOLMEREN.SevenDays;
using SOLMEREN.TomorrowGift;
using System.Collections.Generic;
using SOLMEREN.Bag;
namespace SOLMEREN.UserInfo
{

    public class UserInfoNet : Singleton<UserInfoNet>
    {

        /// <summary>
        /// Guards the XinShouChang prompt in GetUserMoreInfoRep_F: it is cleared when the prompt
        /// opens and set back in the prompt's confirm callback, so only one prompt is open at a
        /// time.
        /// </summary>
        public bool IsFire_CurMultiple30=true;

        /// <summary>
        /// Every handler is registered here, and none is removed anywhere in this class.
        /// </summary>
        public UserInfoNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetSystemConfigRepId, new Callback_NetMessage_Handle(GameSystemConfigRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetUserInfoRepId, new Callback_NetMessage_Handle(UserInfoRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetUserMoreInfoRepId, new Callback_NetMessage_Handle(GetUserMoreInfoRep_F));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.UpdAvatarRepId, new Callback_NetMessage_Handle(AvatarRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportFcmMsgId, new Callback_NetMessage_Handle(FcmRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.IdCardVerifyRepId, new Callback_NetMessage_Handle(IdCardVerifyRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportUserLevelUpId, new Callback_NetMessage_Handle(ReportUserLevelUp));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetSystemTimeRepId, new Callback_NetMessage_Handle(UpdateInfo));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetUserMoneyRepId, new Callback_NetMessage_Handle(CallBack_GetUserMoneyRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.CpsSendItemRepId, new Callback_NetMessage_Handle(GetSendItemRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ButtonIdstatusNewRepId, new Callback_NetMessage_Handle(GetVipSwitchStatus));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetSmallGameDetailStatusRepId, new Callback_NetMessage_Handle(GetSmallGameStatus));
            // Any mall purchase reply closes the item confirm view through UserInfoController.
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.BuyMallGoodsRepId, (_data) =>
            {
                Singleton<UserInfoController>.Instance.CloseItemConform();
            });
            // On UserEnter, fires the four first requests, registers DragonBall tasks keyed on
            // reply ids and clears SkillModel.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (o) =>
            {
                Send();
                SendMoreInfo();
                SendSmallGameStatus();
                SendCpsSendReq();
                // Only when the SDK reports CPS id 211 is a task added that calls the Android
                // activity's verified method, and that task calls it only while RealNameStates is
                // false.
                if (UNITY2SDK.instance.GetCpsID() == 211)
                {
                    Singleton<DragonBall>.Instance.AddConfig("防沉迷开关", (new List<Msg.PCK>(){ Msg.PCK.ButtonIdstatusNewRepId }), () =>
                    {
                        if (!Singleton<UserInfoModel>.Instance.RealNameStates)
                        {
                            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                            jo.Call("verified");
                        }
                    });
                }
                // GetVipSwitchStatus compares each button's NeedVip with UserInfo.Vip, which
                // SetUserInfo fills from the user-info reply, so the switch request is keyed to
                // that reply id.
                Singleton<DragonBall>.Instance.AddConfig("开关", (new List<Msg.PCK>()
            {
                Msg.PCK.GetUserInfoRepId
            }), () =>
                {
                    SendVipSwitchStatus();
                });
                Singleton<SkillModel>.Instance.clear();
            });
            // UserInfoController refreshes its UI on every UserInfoChange event, which
            // GetSmallGameStatus and GetVipSwitchStatus post.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, Singleton<UserInfoController>.Instance.RefreshUserinfoUI);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportPublicChangeId, new Callback_NetMessage_Handle(CallBack_ReportPublicChangeId));

        }

        private void GetSendItemRep(byte[] _data)
        {
            CpsSendItemRep rep = SocketManager.ProtoBuf_Deserialize<CpsSendItemRep>(_data);
            // Only CanSendItem 1 enables item sending and updates the VIP limit; any other value
            // disables it and leaves the previous limit in place.
            if (rep.CanSendItem == 1)
            {
                Singleton<UserInfoModel>.Instance.SendItemReqStates = true;
                Singleton<UserInfoModel>.Instance.SendVipLimit = rep.SendItemVipLimit;
                return;
            }
            Singleton<UserInfoModel>.Instance.SendItemReqStates = false;
        }

        private void GetSmallGameStatus(byte[] _data)
        {
            GetSmallGameDetailStatusRep rep = SocketManager.ProtoBuf_Deserialize<GetSmallGameDetailStatusRep>(_data);
            for (int i = 0; i < rep.ButtonIDs.Count; i++)
            {
                // Each button id is cast to SmallGameType, and Status 1 means enabled while any
                // other value means disabled.
                Singleton<SwitchStatusModel>.Instance.SetSmallGameStatu((SmallGameType)rep.ButtonIDs[i].ButtonID, rep.ButtonIDs[i].Status == 1);
            }
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserInfoChange);
        }

        /// <summary>
        /// A system-time reply triggers a full refresh: user info, system config, extra info, plus
        /// the tomorrow-gift and seven-days requests.
        /// </summary>
        void UpdateInfo(byte[] _data)
        {
            Send();
            SendMoreInfo();
            Singleton<TomorrowGiftNet>.Instance.SendTomorrow();
            Singleton<SevenDaysNet>.Instance.SendSevenDays();
        }

        private void GetUserMoreInfoRep_F(byte[] _data)
        {
            UserMoreInfoRep rep = SocketManager.ProtoBuf_Deserialize<UserMoreInfoRep>(_data);
            Singleton<UserInfoMoreModel>.Instance.UserMoreInfo = rep;
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ForgePaoStatusChange);
            Singleton<ShoppingMallModel>.Instance.SetMallDoubleGold(rep.MallDoubleGold);
            // Role.MaxCannonMul is copied from CurMultiple only when Cannon.GetUserPao returns
            // true for the user's id.
            if (SOLMEREN.GameBuyu.Cannon.GetUserPao((uint)Singleton<UserInfoModel>.Instance.Id))
            {
                SOLMEREN.GameBuyu.Model.User.Role.MaxCannonMul = Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple;
            }
            if (Game.GetOne().GetGameType() == GameType.XinShouChang)
            {
                // In XinShouChang, reaching CurMultiple 30 shows a prompt once. Its confirm exits
                // the round if a Scene exists, refreshes user info and bag, posts
                // SelectServerEnterScene and asks for game server 2.
                if (rep.CurMultiple >= 30 && IsFire_CurMultiple30)
                {
                    IsFire_CurMultiple30 = false;
                    MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(17000021), MessageBox.ButtonType.Confirm, MessageBox.Skin.Normal, string.Empty, null, null, string.Empty, null, null, "确定", delegate (GameObject go)
                    {
                        if (Scene.GetOne())
                        {
                            Director.ExitRoundGame();
                        }
                        UserInfoNet.Instance.Send();
                        Singleton<BagNet>.Instance.Send_GetUserBagReq();
                        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SelectServerEnterScene, null);
                        Singleton<GamePuTongController>.Instance.SendSelectGameSvr(2, false);
                        IsFire_CurMultiple30 = true;
                    });
                }
            }
        }

        /// <summary>
        /// Sends two requests together, user info and system config, whose replies go to
        /// UserInfoRep and GameSystemConfigRep.
        /// </summary>
        public void Send()
        {
            UserInfoReq req = new UserInfoReq();
            SocketManager.Instance.SendMsg(Msg.PCK.GetUserInfoReqId, req);

            GetSystemConfigReq getSystemConfigReq = new GetSystemConfigReq();
            SocketManager.Instance.SendMsg(Msg.PCK.GetSystemConfigReqId, getSystemConfigReq);
        }

        public void SendMoreInfo()
        {
            UserMoreInfoReq req = new UserMoreInfoReq();
            SocketManager.Instance.SendMsg(Msg.PCK.GetUserMoreInfoReqId, req);
        }

        public void SendCpsSendReq()
        {
            CpsSendItemReq req = new CpsSendItemReq();
            SocketManager.Instance.SendMsg(Msg.PCK.CpsSendItemReqId, req);
        }

        public void SendVipSwitchStatus()
        {
            // Sends the request id with no message body, unlike the other senders here.
            SocketManager.Instance.SendMsg(Msg.PCK.ButtonIdstatusNewReqId);
        }

        public void GetVipSwitchStatus(byte[] _msgData)
        {
            ButtonIDStatusNewRep rep= SocketManager.ProtoBuf_Deserialize<ButtonIDStatusNewRep>(_msgData);
            for (int i = 0; i < rep.ButtonIDs.Count; i++)
            {
                // A switch is on only if Status is 1 and the user's Vip is at least NeedVip; Vip 2
                // with NeedVip 3 gives off even when Status is 1.
                Singleton<SwitchStatusModel>.Instance.SetSwitchStatu((SwitchType)rep.ButtonIDs[i].ButtonID, rep.ButtonIDs[i].Status == 1 && !(Singleton<UserInfoModel>.Instance.UserInfo.Vip < rep.ButtonIDs[i].NeedVip));
            }
            if ((bool)Singleton<LobbyController>.Instance.panel)
            {
                Singleton<LobbyController>.Instance.panel.SetUI();
            }
            // Set after the model is filled and the lobby panel refreshed, and before both events
            // are posted.
            Singleton<SwitchStatusModel>.Instance.IsSwitchDataReceive=true;
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserSwitchStatusByVip);
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserInfoChange);
        }

        public void SendSmallGameStatus()
        {
            GetSmallGameDetailStatusReq req = new GetSmallGameDetailStatusReq();
            SocketManager.Instance.SendMsg(Msg.PCK.GetSmallGameDetailStatusReqId, req);
        }

        void UserInfoRep(byte[] _msgData)
        {
            UserInfoRep rep = SocketManager.ProtoBuf_Deserialize<UserInfoRep>(_msgData);
            Singleton<UserInfoModel>.Instance.Id = SocketManager.Instance.GetUserId();
            Singleton<UserInfoModel>.Instance.SetUserInfo(rep);
            // The real-name panel is forced open only after a WX login, when mWxRealNameIsShiMing
            // is 1 and RealNameStates is false.
            if (Singleton<SOLMEREN.Login.LoginNet>.Instance.lastLoginIsWX && Lib.Define.mWxRealNameIsShiMing == 1 && !Singleton<UserInfoModel>.Instance.RealNameStates)
            {
                Singleton<UserInfoController>.Instance.ShowRealName(true);
            }
        }

        private void GameSystemConfigRep(byte[] _msgData)
        {
            GetSystemConfigRep rep = SocketManager.ProtoBuf_Deserialize<GetSystemConfigRep>(_msgData);
            Friend.FriendAndChatModel.NewKeFuUrl = rep.CustomerUrl;
            Friend.FriendAndChatModel.KeFuPhone = rep.CustomerPhoneNum;
        }

        /// <summary>
        /// Called by ChangeAvatar.selectAvatar; the server's answer is handled in AvatarRep.
        /// </summary>
        public void SendAvatarId(int AvatarId)
        {
            UpdAvatarReq req = new UpdAvatarReq();
            req.AvaterId = AvatarId;
            SocketManager.Instance.SendMsg(Msg.PCK.UpdAvatarReqId, req);
        }

        public void SendIdCard(IdCardVerifyReq data)
        {
            SocketManager.Instance.SendMsg(Msg.PCK.IdCardVerifyReqId, data);
        }

        void AvatarRep(byte[] _msgData)
        {
            UpdAvatarRep rep = SocketManager.ProtoBuf_Deserialize<UpdAvatarRep>(_msgData);
            // Tag 1 means success: show the message, re-request user info and register
            // ChangeUserAvatar against the user-info reply. Any other tag only shows the message.
            if (rep.Tag == 1)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgId));
                Send();
                List<PCK> pckType = new List<PCK>() { PCK.GetUserInfoRepId };
                SOLMEREN.Lib.DragonBall.DragonBallTask act = () =>
                {
                    Singleton<UserInfoController>.Instance.ChangeUserAvatar();

                };
                Singleton<DragonBall>.Instance.AddConfig("AvatarRefresh", pckType, act);
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgId));
            }
        }

        void FcmRep(byte[] _msgData)
        {
            ReportFcmMsg rep = SocketManager.ProtoBuf_Deserialize<ReportFcmMsg>(_msgData);
            Singleton<UserInfoModel>.Instance.FcmMsg = rep;
            // Rate is cast to float and stored as FcmReward, which GameSenceRealName compares with
            // 0 and 1; every report also resets FcmStates to false.
            Singleton<UserInfoModel>.Instance.FcmReward = (float)rep.Rate;
            Singleton<UserInfoModel>.Instance.FcmStates = false;
            // A MsgId of 0 stores the report without opening the panel.
            if (rep.MsgId != 0)
            {
                Singleton<UserInfoController>.Instance.ShowFcm();
            }
        }

        void IdCardVerifyRep(byte[] _msgData)
        {
            IdCardVerifyRep rep = SocketManager.ProtoBuf_Deserialize<IdCardVerifyRep>(_msgData);
            // On success FcmStates follows IsAdult, where 1 gives true and anything else false.
            // CloseFcm is registered under the same AvatarRefresh name that AvatarRep uses.
            if (rep.Tag == 1)
            {
                if (rep.IsAdult == 1)
                {
                    Singleton<UserInfoModel>.Instance.FcmStates = true;
                }
                else
                {
                    Singleton<UserInfoModel>.Instance.FcmStates = false;
                }
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID));
                Send();
                List<PCK> pckType = new List<PCK>() { PCK.GetUserInfoRepId };
                SOLMEREN.Lib.DragonBall.DragonBallTask act = () =>
                {
                    Singleton<UserInfoController>.Instance.CloseFcm();
                };
                Singleton<DragonBall>.Instance.AddConfig("AvatarRefresh", pckType, act);
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID));
            }

        }

        void ReportUserLevelUp(byte[] _msgData)
        {

            ReportUserLevelUp rep = SocketManager.ProtoBuf_Deserialize<ReportUserLevelUp>(_msgData);
            // Shows the level-up rewards with a CfgModel title and the reported level, passing a
            // delegate that calls Send to refresh user info.
            OpenGift.Show(
                rep.RewardList, Vector3.zero, OpenGift.TitleType.LevelUp, Singleton<CfgModel>.Instance.GetErrMsg(13000014), 0, new DelayedTask.DelayedTaskDelegate(delegate
                {
                    Send();
                }), "领取", false, rep.Level);
        }

        /// <summary>
        /// type is passed straight into the request, and the reply goes to
        /// UserInfoController.CallBackGetUserMoney.
        /// </summary>
        public void GetUserMoneyReq(int type)
        {
            GetMoneyReq req = new GetMoneyReq();
            req.Type = type;
            SocketManager.Instance.SendMsg(PCK.GetUserMoneyReqId, req);
        }

        public void CallBack_GetUserMoneyRep(byte[] _msgData)
        {
            GetMoneyRep rep = SocketManager.ProtoBuf_Deserialize<GetMoneyRep>(_msgData);
            Singleton<UserInfoController>.Instance.CallBackGetUserMoney(rep);
        }

        public void CallBack_ReportPublicChangeId(byte[] _msgData)
        {
            ReportPublicChange rep = SocketManager.ProtoBuf_Deserialize<ReportPublicChange>(_msgData);
            // PublicType is turned into a string and parsed with Enum.Parse, which accepts any
            // numeric string even if no named member has that value. The result is marked true in
            // UserInfoModel, and TaskController rechecks its tasks.
            PublicChangeType publictype = (PublicChangeType)Enum.Parse(typeof(PublicChangeType), rep.PublicType + "");
            Singleton<UserInfoModel>.Instance.setPublicChangStatus(publictype, true);
            Singleton<TaskController>.Instance.checkTaskDataChange();
        }
    }
}
