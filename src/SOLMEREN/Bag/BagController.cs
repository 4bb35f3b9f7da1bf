/*
 * Opens the bag and give panels and handles the server replies for opening items, giving items and
 * giving by nickname. On success (Tag == 1), each reply handler re-requests bag, user and extra
 * user info. It also registers a "Refresh" config keyed on the matching reply ids with a callback
 * that closes the item confirmation, then shows either a toast or the reward popup. On failure it
 * only shows the configured error message. The panel fields are cleared by the cancel methods.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Friend;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using UnityEngine;
using Msg;

namespace SOLMEREN.Bag
{
    public class BagController : Singleton<BagController>
    {
        public Window_BagPanel bagPanel = null;
        public Window_SongPanel SongPanel = null;
        public DateTime beforDT;

        public void ShowBag()
        {
            // Records the time just before PushPanel so that the log line reports how long opening
            // the bag took, in seconds.
            beforDT = DateTime.Now;
            bagPanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.BagPanel, true, true) as Window_BagPanel;
            YLog.Log("初始化！总共花费" + DateTime.Now.Subtract(beforDT).TotalSeconds + "秒");
        }
        public void ShowSongPanel(int userId, String nickName, int itemId = 0)
        {
            // Asks the server for the bag before the give panel opens, so the panel can use fresh
            // item counts once the reply arrives.
            Singleton<BagNet>.Instance.Send_GetUserBagReq();
            SongPanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.SongConformPanel, true, true) as Window_SongPanel;
            SongPanel.show(userId, nickName,itemId);
        }
        public void CancelBagPanel()
        {
            bagPanel = null;
        }

        public void SongNickCallBack(GiveItemByNickRep data)
        {
            // Tag 1 marks success; any other value only shows the error text built from MsgId and
            // MsgParam.
            if (data.Tag == 1)
            {
                Singleton<BagNet>.Instance.Send_GetUserBagReq();
                Singleton<UserInfoNet>.Instance.Send();
                Singleton<UserInfoNet>.Instance.SendMoreInfo();
                // Lists the reply ids that match the three requests sent just above, and the
                // Refresh callback is tied to these ids.
                List<Msg.PCK> listFresh = new List<Msg.PCK> { Msg.PCK.GetUserInfoRepId, Msg.PCK.GetUserMoreInfoRepId, Msg.PCK.GetUserBagRepId };
                Singleton<DragonBall>.Instance.AddConfig("Refresh", listFresh, () => {
                    Singleton<UserInfoController>.Instance.CloseItemConform();
                });
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgId, data.MsgParam));
                // After a successful give by nickname, the recipient's id and nickname are passed
                // to the friend controller.
                Singleton<FriendAndChatController>.Instance.BagSongAddFriend(data.GiveUserID, data.GiveUserNick); 
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgId, data.MsgParam));
            }
        }
        public void CancelSongPanel()
        {
            SongPanel = null;
        }

        public void RefreshBag()
        {
            // Does nothing while the bag panel is closed, meaning bagPanel is null after
            // CancelBagPanel or before ShowBag.
            if (bagPanel != null)
            {
                bagPanel.Refresh();
            }
        }
        
        public void UseCallBack(OpenItemRep data)
        {
            if (data.Tag == 1)
            {
                Singleton<BagNet>.Instance.Send_GetUserBagReq();
                Singleton<UserInfoNet>.Instance.Send();
                Singleton<UserInfoNet>.Instance.SendMoreInfo();
                
                List <Msg.PCK> listFresh = new List<Msg.PCK> {Msg.PCK.GetUserInfoRepId, Msg.PCK.GetUserMoreInfoRepId, Msg.PCK.GetUserBagRepId};
                Singleton<DragonBall>.Instance.AddConfig("Refresh", listFresh, () =>
                {
                    Singleton<UserInfoController>.Instance.CloseItemConform();
                });
                // On success the rewards returned by the server go to OpenGift with a fixed set of
                // display options and the label "领 取".
                OpenGift.Show(data.RewardList, default(Vector3), OpenGift.TitleType.normol, string.Empty, 0, null, "领 取", false, 0, true, false);
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgId));
            }
              
        }
        public void SongCallBack(GiveItemRep data)
        {
            if (data.Tag == 1)
            {
                Singleton<BagNet>.Instance.Send_GetUserBagReq();
                Singleton<UserInfoNet>.Instance.Send();
                Singleton<UserInfoNet>.Instance.SendMoreInfo();

                List <Msg.PCK> listFresh = new List<Msg.PCK> {Msg.PCK.GetUserInfoRepId, Msg.PCK.GetUserMoreInfoRepId, Msg.PCK.GetUserBagRepId};
                Singleton<DragonBall>.Instance.AddConfig("Refresh", listFresh,()=>{
                    Singleton<UserInfoController>.Instance.CloseItemConform();
                });
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgId,data.MsgParam));
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(data.MsgId,data.MsgParam));
            }

        }
    }
}
