/*
 * Collects a real name and an ID card number, checks the number with CalcUtil.CheckIDCard, and
 * then sends both in an IdCardVerifyReq through UserInfoNet.
 */
using UnityEngine;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Common;

namespace SOLMEREN
{
    namespace UserInfo
    {
        public class RealNamePlane : BasePanel
        {
            public GameObject zhezhao;
            public GameObject BtnClose;
            public GameObject BtnOk;
            public UILabel Info;
            public UIInput InputRealName;
            public UIInput InputIdCardNum;
            public void Start()
            {
                UIEventListener.Get(BtnClose).onClick = OnClose;
                UIEventListener.Get(BtnOk).onClick = OnSend;
            }

            /// <summary>
            /// When qiangZhi is true the close button is hidden, leaving OK as the only button
            /// wired here.
            /// </summary>
            public void SetInfo(bool qiangZhi)
            {
                Info.text = Singleton<CfgModel>.Instance.GetErrMsg(13000001);
                BtnClose.SetActive(!qiangZhi);
            }

            private void OnSend(GameObject go)
            {
                // A failed check shows error 13000022 and returns before anything is sent; the
                // name field is not checked.
                if (!CalcUtil.CheckIDCard(InputIdCardNum.value))
                {
                    MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(13000022), MessageToast.speed.normal, "FFFFFF");
                    return;
                }
                OnSendGift(null);
                ClickMonitor.recordClick(ClickMonitorType.realName_close);

            }

            /// <summary>
            /// Sends whatever the two inputs hold at the moment of the call.
            /// </summary>
            public void OnSendGift(GameObject go)
            {
                Msg.IdCardVerifyReq req = new Msg.IdCardVerifyReq();
                req.IdCard = InputIdCardNum.value;
                req.Name = InputRealName.value;
                Singleton<UserInfoNet>.Instance.SendIdCard(req);
            }

            public void OnClose(GameObject go)
            {
                UIManager.GetInstance.CloseWin(this);
                ClickMonitor.recordClick(ClickMonitorType.realName_close);
            }

            public override void OnExit()
            {
                Singleton<UserInfoController>.Instance.CancelRealNamePanel();
            }
        }
    }
}
