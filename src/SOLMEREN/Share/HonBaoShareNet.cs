/*
 * Sends share and invite requests over the socket and handles their replies. HonBaoShareNet
 * registers its reply handlers with MessageCenter when its singleton is first built. It also asks
 * for reward status each time the UserEnter event fires. Each reward reply either opens the gift
 * popup or toasts a config error text, then queues a UI refresh and resends the share-status,
 * user-info, more-info and bag requests. Reward state is kept in HongBaoShareModel.isShow and
 * announced through the ShareReadDotStatusChange event.
 */
using SOLMEREN;
using SOLMEREN.Common;
using Msg;
using System.Collections.Generic;
using SOLMEREN.Share;

namespace SOLMEREN.Share
{
    /// <summary>
    /// Handlers are added in the constructor, so they are only live once
    /// Singleton&lt;HonBaoShareNet&gt;.Instance has been touched for the first time.
    /// </summary>
    public class HonBaoShareNet :Singleton<HonBaoShareNet>
    {
        public HonBaoShareNet ()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ShareStatusRepId, new Callback_NetMessage_Handle(CallBackShareStatusRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetDailyShareRewardRepId, new Callback_NetMessage_Handle(CallBackShareReward));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.SetShareParentRepId, new Callback_NetMessage_Handle(CallBackSetShareParentRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetFriendRewardRepId, new Callback_NetMessage_Handle(CallBackGetFriendRewardRep));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ShareUpdateId, new Callback_NetMessage_Handle(CallBackShareUpdate));
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetShareRewardStatusRepId, new Callback_NetMessage_Handle(CallBackShareRewardState));
            UnityEngine.Debug.LogError("register");
            // Re-requests reward status on each UserEnter event; the reply lands in
            // CallBackShareRewardState, which updates isShow and the dot event.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, delegate (object o)
            {
                SendShareState();
            });
        }

        /// <summary>
        /// The reply is handled by CallBackShareRewardState.
        /// </summary>
        public void SendShareState()
        {
            GetShareRewardStatusReq req = new GetShareRewardStatusReq();
            SocketManager.Instance.SendMsg(PCK.GetShareRewardStatusReqId, req);
        }

        /// <summary>
        /// The reply goes to CallBackShareStatusRep, which stores the status and opens a share
        /// panel, so calling this both refreshes data and shows UI.
        /// </summary>
        public void SendShare()
        {
            ShareStatusReq req = new ShareStatusReq();
            SocketManager.Instance.SendMsg(PCK.ShareStatusReqId, req);
        }

        /// <summary>
        /// type is sent as ShareId; the result comes back to CallBackShareReward.
        /// </summary>
        public void SendShareReward(int type)
        {
            GetDailyShareRewardReq req = new GetDailyShareRewardReq();
            req.ShareId = type;
            SocketManager.Instance.SendMsg(PCK.GetDailyShareRewardReqId, req);
        }

        /// <summary>
        /// Id is sent as ParentUID; the reply goes to CallBackSetShareParentRep.
        /// </summary>
        public void SendSetShareParent(int Id)
        {
            SetShareParentReq req = new SetShareParentReq();
            req.ParentUID = Id;
            SocketManager.Instance.SendMsg(PCK.SetShareParentReqId, req);
        }

        public void SendGetFriendReward()
        {
            GetFriendRewardReq req = new GetFriendRewardReq();
            SocketManager.Instance.SendMsg(PCK.GetFriendRewardReqId, req);
        }

        void CallBackShareStatusRep(byte[] _msgData)
        {
            ShareStatusRep rep = SocketManager.ProtoBuf_Deserialize<ShareStatusRep>(_msgData);
            Singleton<HongBaoShareModel>.Instance.ShareStatusData = rep;
            // Strict comparison against OldUserId picks the panel: with OldUserId 5000, user 4200
            // gets ShowOldPanel, while user 5000 or above gets ShowPanel.
            if (Singleton<UserInfo.UserInfoModel>.Instance.Id < rep.OldUserId)
            {
                Singleton<HongBaoShareController>.Instance.ShowOldPanel();
            }
            else
            {
                    Singleton<HongBaoShareController>.Instance.ShowPanel();
            }
            // Adds an Invite_PuGuangTimes entry with an empty payload on every status reply,
            // whichever panel was opened.
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Invite_PuGuangTimes, string.Empty);
        }

        void CallBackShareReward(byte[] _msgData)
        {
            GetDailyShareRewardRep rep = SocketManager.ProtoBuf_Deserialize<GetDailyShareRewardRep>(_msgData);
            // Tag 1 is treated as success and opens the gift popup; any other value toasts the
            // error text built from MsgID and MsgParam. The refresh steps below run in both cases.
            if (rep.Tag == 1)
            {
                OpenGift.Show(rep.RewardList, default(UnityEngine.Vector3), OpenGift.TitleType.normol, "", 0, null, "领 取");
            }
            else
            {
                SOLMEREN.Common.View.MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg((int)rep.MsgID, rep.MsgParam), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
            }
            // The four reply ids match by name the four requests sent below. AddConfig receives
            // them before those requests go out, together with a callback that calls
            // ShareController.RefreshUI.
            List<Msg.PCK> messageList = new List<Msg.PCK>
            {
                Msg.PCK.GetUserInfoRepId,
                Msg.PCK.GetUserMoreInfoRepId,
                Msg.PCK.GetUserBagRepId,
                Msg.PCK.ShareStatusRepId
            };
            SOLMEREN.Lib.DragonBall dragonBall = Singleton<SOLMEREN.Lib.DragonBall>.Instance;
            dragonBall.AddConfig("Refresh", messageList, () =>
            {
                Singleton<ShareController>.Instance.RefreshUI();
            });
            // This reply also goes through CallBackShareStatusRep, which opens a share panel again
            // after the claim.
            this.SendShare();
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.SendMoreInfo();
            Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
        }

        /// <summary>
        /// Same flow as CallBackShareReward, except that MsgID is passed without a cast and
        /// OpenGift gets extra arguments after the button text.
        /// </summary>
        void CallBackSetShareParentRep(byte[] _data)
        {
            SetShareParentRep rep = SocketManager.ProtoBuf_Deserialize<SetShareParentRep>(_data);
            if (rep.Tag == 1)
            {
                OpenGift.Show(rep.RewardList, default(UnityEngine.Vector3), OpenGift.TitleType.normol, "", 0, null, "领取", false, 0, true, true);
            }
            else
            {
                SOLMEREN.Common.View.MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
            }


            List<Msg.PCK> messageList = new List<Msg.PCK>
            {
                Msg.PCK.GetUserInfoRepId,
                Msg.PCK.GetUserMoreInfoRepId,
                Msg.PCK.GetUserBagRepId,
                Msg.PCK.ShareStatusRepId
            };
            SOLMEREN.Lib.DragonBall dragonBall = Singleton<SOLMEREN.Lib.DragonBall>.Instance;
            dragonBall.AddConfig("Refresh", messageList, () =>
            {
                Singleton<ShareController>.Instance.RefreshUI();
            });
            this.SendShare();
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.SendMoreInfo();
            Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
        }

        void CallBackShareUpdate(byte[] _data)
        {
            // The payload is deserialized but never read; any update turns isShow on and posts 1.
            Msg.ShareUpdate rep = SocketManager.ProtoBuf_Deserialize<ShareUpdate>(_data);
            UnityEngine.Debug.LogError("shareupdate");
            Singleton<SOLMEREN.Share.HongBaoShareModel>.Instance.isShow = true;
            MessageCenter.Instance.PostEvent(eGameLogicEventType.ShareReadDotStatusChange, SOLMEREN.Share.HongBaoShareModel.Instance.isShow ? 1 : 0);
        }

        void CallBackShareRewardState(byte[] _data)
        {
            var rep = SocketManager.ProtoBuf_Deserialize<GetShareRewardStatusRep>(_data);
            // isShow is true only when HasReward is above zero, but the event carries the raw
            // value: HasReward 3 posts 3, and HasReward 0 posts 0 and clears isShow.
            Singleton<SOLMEREN.Share.HongBaoShareModel>.Instance.isShow = rep.HasReward > 0 ? true : false;
            MessageCenter.Instance.PostEvent(eGameLogicEventType.ShareReadDotStatusChange, (int)rep.HasReward);
        }

        /// <summary>
        /// Unlike the other reward handlers, a failed reply here shows no toast.
        /// </summary>
        void CallBackGetFriendRewardRep(byte[] _data)
        {
            Msg.GetFriendRewardRep rep = SocketManager.ProtoBuf_Deserialize<GetFriendRewardRep>(_data);
            if (rep.Tag == 1)
            {
                OpenGift.Show(rep.RewardList, default(UnityEngine.Vector3), OpenGift.TitleType.normol, "", 0, null, "领 取");
                List<Msg.PCK> messageList = new List<Msg.PCK>
            {
                Msg.PCK.GetUserInfoRepId,
                Msg.PCK.GetUserMoreInfoRepId,
                Msg.PCK.GetUserBagRepId,
                Msg.PCK.ShareStatusRepId
            };
                SOLMEREN.Lib.DragonBall dragonBall = Singleton<SOLMEREN.Lib.DragonBall>.Instance;
                dragonBall.AddConfig("Refresh", messageList, () =>
                {
                    Singleton<ShareController>.Instance.RefreshUI();
                });
                this.SendShare();
                // isShow is cleared and 0 is posted right after the gift popup, ahead of the
                // refresh requests, so the dot goes off as soon as the reward is granted.
                Singleton<SOLMEREN.Share.HongBaoShareModel>.Instance.isShow = false;
                MessageCenter.Instance.PostEvent(eGameLogicEventType.ShareReadDotStatusChange, SOLMEREN.Share.HongBaoShareModel.Instance.isShow ? 1 : 0);
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.SendMoreInfo();
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
            }
            else
            {
                // On failure the panel is touched only if it exists: ChildNum is written to the
                // FriendNum label and MoreRewards is made visible.
                if (Singleton<SOLMEREN.Share.ShareController>.Instance.sharePanel != null)
                {
                    Singleton<SOLMEREN.Share.ShareController>.Instance.sharePanel.FriendNum.GetComponent<UILabel>().text = rep.ChildNum.ToString();
                    Singleton<SOLMEREN.Share.ShareController>.Instance.sharePanel.MoreRewards.SetActive(true);
                }
            }
        }
    }


    /// <summary>
    /// Same requests and reply shapes as HonBaoShareNet, but results are stored in ShareModel and
    /// shown through ShareController. Its constructor adds no observers.
    /// </summary>
    public class ShareNet : Singleton<ShareNet>
    {
        public ShareNet()
        {

        }

        public void SendShare()
        {
            ShareStatusReq req = new ShareStatusReq();
            SocketManager.Instance.SendMsg(PCK.ShareStatusReqId, req);
        }

        /// <summary>
        /// Sets no ShareId, so the request goes out with that field unset.
        /// </summary>
        public void SendShareReward()
        {
            GetDailyShareRewardReq req = new GetDailyShareRewardReq();
            SocketManager.Instance.SendMsg(PCK.GetDailyShareRewardReqId, req);
        }

        public void SendSetShareParent(int Id)
        {
            SetShareParentReq req = new SetShareParentReq();
            req.ParentUID = Id;
            SocketManager.Instance.SendMsg(PCK.SetShareParentReqId, req);
        }

        public void SendGetFriendReward()
        {
            GetFriendRewardReq req = new GetFriendRewardReq();
            SocketManager.Instance.SendMsg(PCK.GetFriendRewardReqId, req);
        }

        void CallBackShareStatusRep(byte[] _msgData)
        {
            ShareStatusRep rep = SocketManager.ProtoBuf_Deserialize<ShareStatusRep>(_msgData);
            // Unlike HonBaoShareNet, there is no OldUserId check and no tracking entry: every
            // status reply opens ShareController's panel.
            Singleton<ShareModel>.Instance.ShareStatusData = rep;
            Singleton<ShareController>.Instance.ShowPanel();
        }

        /// <summary>
        /// Tag 1 opens the gift popup and any other tag toasts the error text; the refresh config
        /// and the four requests follow either way.
        /// </summary>
        void CallBackShareReward(byte[] _msgData)
        {
            GetDailyShareRewardRep rep = SocketManager.ProtoBuf_Deserialize<GetDailyShareRewardRep>(_msgData);
            if (rep.Tag == 1)
            {
                OpenGift.Show(rep.RewardList, default(UnityEngine.Vector3), OpenGift.TitleType.normol, "", 0, null, "领 取");
            }
            else
            {
                SOLMEREN.Common.View.MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg((int)rep.MsgID, rep.MsgParam), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
            }
            List<Msg.PCK> messageList = new List<Msg.PCK>
            {
                Msg.PCK.GetUserInfoRepId,
                Msg.PCK.GetUserMoreInfoRepId,
                Msg.PCK.GetUserBagRepId,
                Msg.PCK.ShareStatusRepId
            };
            SOLMEREN.Lib.DragonBall dragonBall = Singleton<SOLMEREN.Lib.DragonBall>.Instance;
            dragonBall.AddConfig("Refresh", messageList, () =>
            {
                Singleton<ShareController>.Instance.RefreshUI();
            });
            // The share-status reply feeds ShareModel and reopens ShareController's panel when
            // handled here.
            this.SendShare();
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.SendMoreInfo();
            Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
        }

        /// <summary>
        /// Matches CallBackShareReward step for step, including the refresh config and the four
        /// follow-up requests.
        /// </summary>
        void CallBackSetShareParentRep(byte[] _data)
        {
            SetShareParentRep rep = SocketManager.ProtoBuf_Deserialize<SetShareParentRep>(_data);
            if (rep.Tag == 1)
            {
                OpenGift.Show(rep.RewardList, default(UnityEngine.Vector3), OpenGift.TitleType.normol, "", 0, null, "领 取");
            }
            else
            {
                SOLMEREN.Common.View.MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
            }


            List<Msg.PCK> messageList = new List<Msg.PCK>
            {
                Msg.PCK.GetUserInfoRepId,
                Msg.PCK.GetUserMoreInfoRepId,
                Msg.PCK.GetUserBagRepId,
                Msg.PCK.ShareStatusRepId
            };
            SOLMEREN.Lib.DragonBall dragonBall = Singleton<SOLMEREN.Lib.DragonBall>.Instance;
            dragonBall.AddConfig("Refresh", messageList, () =>
            {
                Singleton<ShareController>.Instance.RefreshUI();
            });
            this.SendShare();
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
            Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.SendMoreInfo();
            Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
        }

        void CallBackGetFriendRewardRep(byte[] _data)
        {
            Msg.GetFriendRewardRep rep = SocketManager.ProtoBuf_Deserialize<GetFriendRewardRep>(_data);
            // Unlike HonBaoShareNet's version, success here does not clear isShow or post
            // ShareReadDotStatusChange.
            if (rep.Tag == 1)
            {
                OpenGift.Show(rep.RewardList, default(UnityEngine.Vector3), OpenGift.TitleType.normol, "", 0, null, "领 取");
                List<Msg.PCK> messageList = new List<Msg.PCK>
            {
                Msg.PCK.GetUserInfoRepId,
                Msg.PCK.GetUserMoreInfoRepId,
                Msg.PCK.GetUserBagRepId,
                Msg.PCK.ShareStatusRepId
            };
                SOLMEREN.Lib.DragonBall dragonBall = Singleton<SOLMEREN.Lib.DragonBall>.Instance;
                dragonBall.AddConfig("Refresh", messageList, () =>
                {
                    Singleton<ShareController>.Instance.RefreshUI();
                });
                this.SendShare();
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.SendMoreInfo();
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
            }
            else
            {
                // On failure, ChildNum goes to the FriendNum label and MoreRewards is made
                // visible, but only when sharePanel is not null.
                if (Singleton<ShareController>.Instance.sharePanel != null)
                {
                    Singleton<SOLMEREN.Share.ShareController>.Instance.sharePanel.FriendNum.GetComponent<UILabel>().text = rep.ChildNum.ToString();
                    Singleton<SOLMEREN.Share.ShareController>.Instance.sharePanel.MoreRewards.SetActive(true);
                }
            }
        }
    }
}
