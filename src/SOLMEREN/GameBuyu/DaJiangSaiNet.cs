/*
 * Handles the prize race messages, with all five reply handlers registered in the constructor. The
 * start push is stored in DaJiangSaiUserModel and passed to the scene when one exists. A
 * successful reset changes that same stored object in place and passes it to the scene again. The
 * end push and the reset-info reply each store their data in the model, then push their panel. The
 * start-info reply reaches only an open DaJiangSaiPanel and is dropped otherwise.
 */
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;

namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// The prize race: its start info for the race panel (20025), score resets (51006/51008) and
    /// the race start and end pushes (51000/51001).
    /// </summary>
    public class DaJiangSaiNet : Singleton<DaJiangSaiNet>
    {
        public DaJiangSaiNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BigRaceStartInfoRepId, CallBack_BigRaceStartInfoRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BigRaceGameStartInfoId, BigRaceGameStartInfo_F);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BigRaceGameEndInfoId, BigRaceGameEndInfo_F);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BigRaceResetInfoRepId, CallBack_BigRaceResetInfoRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BigRaceUserResetRepId, CallBack_BigRaceUserResetRep);
        }

        public void SendBigRaceStartInfoReq()
        {
            SocketManager.Instance.SendMsg(PCK.BigRaceStartInfoReqId, new BigRaceStartInfoReq());
        }

        private void CallBack_BigRaceStartInfoRep(byte[] data)
        {
            BigRaceStartInfoRep rep = SocketManager.ProtoBuf_Deserialize<BigRaceStartInfoRep>(data);
            // With no race panel open, the reply is dropped and nothing is stored.
            if (DaJiangSaiPanel.Instance != null)
            {
                DaJiangSaiPanel.Instance.ShowInfo(rep);
            }
        }

        private void BigRaceGameStartInfo_F(byte[] data)
        {
            BigRaceGameStartInfo info = SocketManager.ProtoBuf_Deserialize<BigRaceGameStartInfo>(data);
            // Stored before the scene check, so a later reset reply can update it even if no scene
            // existed when it arrived.
            DaJiangSaiUserModel.Instance.DaJiaSaiUserInfo = info;
            if (BuyuDaJiangSaiScene.Instance != null)
            {
                BuyuDaJiangSaiScene.Instance.SetSelfInfo(info);
            }
        }

        private void BigRaceGameEndInfo_F(byte[] data)
        {
            DaJiangSaiUserModel.Instance.DaJiaSaiRewardInfo = SocketManager.ProtoBuf_Deserialize<BigRaceGameEndInfo>(data);
            // The reward is stored before the panel is pushed, so it is in the model when the
            // panel opens.
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DaJiangSaiRewardPanel, true, false);
        }

        public void Send_BigRaceResetInfoReq_ID()
        {
            SocketManager.Instance.SendMsg(PCK.BigRaceResetInfoReqId, new BigRaceResetInfoReq());
        }

        private void CallBack_BigRaceResetInfoRep(byte[] data)
        {
            DaJiangSaiUserModel.Instance.DaJiangSaiResetInfo = SocketManager.ProtoBuf_Deserialize<BigRaceResetInfoRep>(data);
            // The reset info is stored first, and the pushed panel is kept in the model.
            DaJiangSaiUserModel.Instance.resetDaJiangSaiPanel = (ResetDaJiangSaiPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ResetDaJiangSaiPanel, true, false);
        }

        /// <summary>isAll 1 resets every reset count, 0 only the current score.</summary>
        public void Send_BigRaceUserResetReq_ID(int isAll)
        {
            BigRaceUserResetReq req = new BigRaceUserResetReq();
            // Passed through unchecked, so values other than 0 or 1 go to the server as they are.
            req.ResetFullCount = isAll;
            SocketManager.Instance.SendMsg(PCK.BigRaceUserResetReqId, req);
        }

        private void CallBack_BigRaceUserResetRep(byte[] data)
        {
            BigRaceUserResetRep rep = SocketManager.ProtoBuf_Deserialize<BigRaceUserResetRep>(data);
            if (rep.Tag == 1)
            {
                // This is the same object the start push stored, so the fields below change the
                // model's copy.
                BigRaceGameStartInfo info = DaJiangSaiUserModel.Instance.DaJiaSaiUserInfo;
                if (info != null)
                {
                    // For example, Score 0 and BulletNum 300 set CurScore to 0 and RemainBullet to
                    // 300.
                    info.CurScore = rep.Score;
                    info.RemainBullet = rep.BulletNum;
                    if (BuyuDaJiangSaiScene.Instance != null)
                    {
                        BuyuDaJiangSaiScene.Instance.SetSelfInfo(info);
                    }
                }
                // Sent on every successful reset, including when no start info was stored.
                UserInfoNet.Instance.Send();
            }
            else
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal);
            }
        }
    }
}
