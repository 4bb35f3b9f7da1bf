/*
 * Requests the daily gift-pack status from the server when the user enters and whenever a
 * system-time reply arrives. Each status reply's purchased list goes to DailyLiBaoModel. The
 * handlers are registered in the constructor, so they are active once the singleton instance is
 * first created.
 */
using Msg;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;


namespace SOLMEREN.DailyLiBao
{
    public class DailyLiBaoNet : Singleton<DailyLiBaoNet>
    {
        public DailyLiBaoNet()
        {
            MessageCenter.Instance.addObsever(PCK.DailyLibaoStatusRepId, CallBack_ProtoBuff_DailyLibaoStatusRep);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, o => { SendDailyLiBaoStatusReq(); });
            MessageCenter.Instance.addObsever(PCK.GetSystemTimeRepId, GetSystemTimeRep);
        }

        private void GetSystemTimeRep(byte[] _msgData)
        {
            SendDailyLiBaoStatusReq();
        }

        public void SendDailyLiBaoStatusReq()
        {
            SocketManager.Instance.SendMsg(PCK.DailyLibaoStatusReqId);
        }

        private void CallBack_ProtoBuff_DailyLibaoStatusRep(byte[] _data)
        {
            DailyLibaoStatusRep message = SocketManager.ProtoBuf_Deserialize<DailyLibaoStatusRep>(_data);
            Singleton<DailyLiBaoModel>.Instance.RemoveAlreadyBuyFromLB(message.AlreadyBuy);    
        }
    }
}
