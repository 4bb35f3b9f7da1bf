/*
 * Notice panel that fills two labels from CfgModel messages, one fixed and one built from the
 * FcmMsg stored in UserInfoModel, and lets the user close it or open the real-name panel.
 */
using UnityEngine;
using SOLMEREN.Common.View;
using SOLMEREN.Common;

namespace SOLMEREN.UserInfo
{
    public class FcmPlane : BasePanel
    {
        public GameObject zhezhao;
        public GameObject BtnClose;
        public GameObject BtnOk;
        public GameObject BtnApprove;
        public UILabel Info;
        public UILabel Times;
        // Use this for initialization
        public void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
            // Close and OK both run OnClose, so both record the same close click.
            UIEventListener.Get(BtnOk).onClick = OnClose;
            UIEventListener.Get(BtnApprove).onClick = OnApprove;
        }



        /// <summary>
        /// Expects UserInfoModel.FcmMsg to be set already, since its MsgId and MsgParam are read
        /// directly; UserInfoNet.FcmRep stores it before calling ShowFcm.
        /// </summary>
        public void SetInfo()
        {
            Msg.ReportFcmMsg fcmMsg = Singleton<UserInfoModel>.Instance.FcmMsg;
            GalveDor.TextAddFunc.SetText(Info, Singleton<CfgModel>.Instance.GetErrMsg(13000001));
            GalveDor.TextAddFunc.SetText(Times, Singleton<CfgModel>.Instance.GetErrMsg(fcmMsg.MsgId, fcmMsg.MsgParam));
        }

        void OnApprove(GameObject go)
        {
            // Opens the real-name panel with false, the same value GameSenceRealName passes, and
            // keeps this panel open.
            Singleton<UserInfoController>.Instance.ShowRealName(false);
            ClickMonitor.recordClick(ClickMonitorType.FangChenMi_confirm_auto);
        }

        public void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
            ClickMonitor.recordClick(ClickMonitorType.FangChenMi_close_auto);
        }

        public override void OnExit()
        {
            Singleton<UserInfoController>.Instance.CancelFcmPanel();
        }
    }
}
