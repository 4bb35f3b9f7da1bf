/*
 * Activity panel that sends an entered code to the server. The send button reads the input, skips
 * blank text, and routes the send through a message box whose callback is UserOperation.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;
using System;
using GalveDor;
using UnityEngine;

namespace SOLMEREN.Activity
{
    public class DuiHuanMaPanel : ActivityBasePanel
    {
        private string cdkey;
        public UIPanel ActivityWindowPanel;
        public GameObject inputExchangeKey;
        public GameObject sendKeyBtn;

        void Start()
        {
            UIEventListener.Get(sendKeyBtn).onClick = OnSendKey;
        }

        public override void setContent()
        {
        }

        /// <summary>
        /// Depth is reset only when the panel was shown. DoItemAim raises it to two below
        /// ActivitiesPanelDepth.
        /// </summary>
        public override void Hide()
        {
            if (isShow)
            {
                isShow = false;
                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }
        public override void DoItemAim()
        {
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
        }

        private void OnSendKey(GameObject go)
        {
            // Kept in a field because UserOperation runs later from the message-box callback. The
            // untrimmed value is what gets sent.
            cdkey = inputExchangeKey.GetComponent<UIInput>().value;
            if (cdkey.Trim().Equals(string.Empty))
            {
                return;
            }

            Singleton<UserInfoController>.Instance.ShowFcmMessageBox(UserOperation, null);
            ClickMonitor.recordClick(ClickMonitorType.Activity_duiHuanMa);
        }

        public void UserOperation(GameObject o)
        {
            Singleton<ActivityNet>.Instance.Send_Activity_Report_CDKey(this.activityId, cdkey);
        }
    }
}
