/*
 * Holds the friendly-match panels and routes work between them, FriendlyMatchNet and the model.
 * Send_ methods forward room requests to FriendlyMatchNet, and when responses come back through
 * FriendlyMatchModel, the Show and Proc methods pass them to the matching panel. Most of these do
 * nothing when that panel reference is null. ShowFriendlyMatchPanel creates the main panel, and
 * ReSet tears it down and clears the sub-panel references.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.UserInfo;
using SOLMEREN.GameBuyu.Model;
using UnityEngine;
using System;

namespace SOLMEREN.FriendlyMatch
{
    public class FriendlyMatchController : Singleton<FriendlyMatchController>
    {

        private FriendlyMatchPanel friendlyMatchPanelInstance;
        public TeamInfoPanel TeamInfoPanelInstance;
        public RoomConfigPanel RoomConfigPanelInstance;
        public RoomSearchInfoPanel RoomSearchInfoPanelInstance;
        public FMClearingPanel mFMClearingPanel;

        public FriendlyMatchPanel FriendlyMatchPanelInstance{
            get { return friendlyMatchPanelInstance; }
            set { friendlyMatchPanelInstance = value; }
        }

        public void ReSet()
        {
            // ReSet reads the main panel without a null check, so a panel must exist; it destroys
            // that panel's object, clears the other references and leaves mFMClearingPanel as it
            // is.
            UnityEngine.Object.Destroy(friendlyMatchPanelInstance.gameObject);
            friendlyMatchPanelInstance = null;
            TeamInfoPanelInstance = null;
            RoomConfigPanelInstance = null;
            RoomSearchInfoPanelInstance = null;
        }

        public void ShowFriendlyMatchPanel(){
            // PushPanel's result is cast to FriendlyMatchPanel, then Init runs through
            // SetActivityUI.
            friendlyMatchPanelInstance = (FriendlyMatchPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.FriendlyMatchPanel);
			SetActivityUI ();
        }

        public void SetActivityUI()
        {
            if(friendlyMatchPanelInstance != null){
                friendlyMatchPanelInstance.Init();
            }
        }

        public void ShowRoomSearchInfoPanel()
        {
            if (friendlyMatchPanelInstance != null)
            {
                friendlyMatchPanelInstance.ShowRoomSearchInfoPanel();
            }
        }

        public void ShowTeamInfoPanel(){
            // The config and search panels are checked with Unity's object truth test, then
            // destroyed and cleared before the team panel is shown.
            if (RoomConfigPanelInstance)
            {
                UnityEngine.Object.Destroy(RoomConfigPanelInstance.gameObject);
                RoomConfigPanelInstance = null;
            }

            if (RoomSearchInfoPanelInstance)
            {
                UnityEngine.Object.Destroy(RoomSearchInfoPanelInstance.gameObject);
                RoomSearchInfoPanelInstance = null;
            }

            if (friendlyMatchPanelInstance != null)
            {
                friendlyMatchPanelInstance.ShowTeamInfoPanel();
            }
        }

        public void OwnerSelfExitRoomSuccess()
        {
            if (TeamInfoPanelInstance != null)
            {
                TeamInfoPanelInstance.OwnerSelfExitRoomSuccess();
            }
        }

        public void Send_RoomSearchReq(int roomID){
            FriendlyMatchNet.Instance.Send_RoomSearchReq(roomID);
        }

        public void Send_RoomCreateReq(Msg.YouYiSaiCreateRoomReq roomCreateInfo)
        {
            FriendlyMatchNet.Instance.Send_RoomCreateReq(roomCreateInfo);

        }

        public void Send_RoomEnterReq(int roomID)
        {
            FriendlyMatchNet.Instance.Send_RoomEnterReq(roomID);
        }

        public void ProcRoomInfoUpdate(Msg.YouYiSaiRoomInfoUpd YouYiSaiRoomInfoUpd)
        {
            if (TeamInfoPanelInstance != null)
            {
                TeamInfoPanelInstance.ProcRoomInfoUpdate(YouYiSaiRoomInfoUpd);
            }
        }

        public void Send_RoomExitReq(int roomID)
        {
            FriendlyMatchNet.Instance.Send_RoomExitReq(roomID);
        }

        public void Send_OwnerStartGameReq(int roomID){
            FriendlyMatchNet.Instance.Send_OwnerStartGameReq(roomID);
        }
        //显示结算页面
        public void ShowFMClearingPanel(Msg.YouYiSaiEndReport youYiSaiEndReport)
        {
            // Tag 1 opens the result panel and fills it when PushPanel returns one; any other tag
            // shows the message from MsgId and MsgParam and sends a request to leave the table.
            if (youYiSaiEndReport.Tag == 1)
            {
                //弹出结算界面
                mFMClearingPanel = (FMClearingPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.FMClearingPanel, true, true);
                if (mFMClearingPanel)
                {
                    mFMClearingPanel.SetData(youYiSaiEndReport);
                }
            }
            else
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(youYiSaiEndReport.MsgId, youYiSaiEndReport.MsgParam), MessageToast.speed.normal 
                       );
                GamePuTongController.Instance.SendLeaveTabel();
            }
            
        }
    }

}
