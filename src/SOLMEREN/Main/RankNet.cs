/*
 * Network side of the ranking feature. The constructor subscribes the reply handlers to
 * MessageCenter, so nothing is received until the singleton instance exists. Ranking replies are
 * stored in RankModel, and fish gold replies go to RankController.
 */
using Msg;

namespace SOLMEREN.Main
{
	public class RankNet : Singleton<RankNet>
	{
		public void Send_GetRankingListReq()
		{
			SocketManager.Instance.SendMsg(PCK.GetRankingListReqId);
		}

		public void CallBack_GetRankingListRep(byte[] _msgData)
		{
			GetRankingListRep data = SocketManager.ProtoBuf_Deserialize<GetRankingListRep>(_msgData);
			// The buyu list is stored first, then the level list, then the user's own entries.
			Singleton<RankModel>.Instance.SetBuyuRankData(data);
			Singleton<RankModel>.Instance.SetLevelRankData(data);
			Singleton<RankModel>.Instance.SetUserInfoRank(data);
		}

		public void Send_UserFishGoldReq()
		{
			SocketManager.Instance.SendMsg(PCK.UserFishGoldReqId);
		}

		public void CallBack_UserFishGoldRep(byte[] _msgData)
		{
			UserFishGoldRep data = SocketManager.ProtoBuf_Deserialize<UserFishGoldRep>(_msgData);
			Singleton<RankController>.Instance.BackUserFishGold(data);
		}

		public void Back_ReportRanking_id(byte[] _msgData)
		{
			// A ReportRanking message just asks for the full list again.
			Send_GetRankingListReq();
		}

		public RankNet()
		{
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetRankingListRepId, CallBack_GetRankingListRep);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ReportRankingId, Back_ReportRanking_id);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.UserFishGoldRepId, CallBack_UserFishGoldRep);
			// Each UserEnter event triggers a fresh ranking request.
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, delegate
			{
				Send_GetRankingListReq();
			});
		}
	}
}
