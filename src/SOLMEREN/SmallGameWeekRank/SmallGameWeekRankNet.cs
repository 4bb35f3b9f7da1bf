/*
 * Network side of the week rank. The constructor registers both reply handlers, so replies are
 * handled only once the singleton exists. Requests are sent with just their packet id. Each reply
 * is deserialized with protobuf and passed to SmallGameWeekRankModel.
 */
using SOLMEREN.Common;

namespace SOLMEREN.SmallGameWeekRank
{
	public class SmallGameWeekRankNet : Singleton<SmallGameWeekRankNet>
	{
		public SmallGameWeekRankNet()
		{
			MessageCenter.Instance.addObsever(Msg.PCK.SmallGameWeekInfoRepId, CallBack_ProtoBuff_SmallGameWeekInfoRepId);
			MessageCenter.Instance.addObsever(Msg.PCK.SmallGameWeekStatusRepId, CallBack_ProtoBuff_SmallGameWeekStatusRepId);
		}

		public void Send_GetSmallGameWeekInfoReq()
		{
			SocketManager.Instance.SendMsg(Msg.PCK.SmallGameWeekInfoReqId);
		}

		private void CallBack_ProtoBuff_SmallGameWeekInfoRepId(byte[] _msgData) {
			Msg.SmallGameWeekInfoRep _msgContent = SocketManager.ProtoBuf_Deserialize<Msg.SmallGameWeekInfoRep>(_msgData);
			Singleton<SmallGameWeekRankModel>.Instance.ProcSmallGameWeekInfoRepId(_msgContent);
		}

		public void Send_GetSmallGameWeekStatusReqId()
		{
			SocketManager.Instance.SendMsg(Msg.PCK.SmallGameWeekStatusReqId);
		}

		private void CallBack_ProtoBuff_SmallGameWeekStatusRepId(byte[] _msgData) {
			Msg.SmallGameWeekStatusRep _msgContent = SocketManager.ProtoBuf_Deserialize<Msg.SmallGameWeekStatusRep>(_msgData);
			Singleton<SmallGameWeekRankModel>.Instance.ProcSmallGameWeekStatusRepId(_msgContent);
		}
	}
}
