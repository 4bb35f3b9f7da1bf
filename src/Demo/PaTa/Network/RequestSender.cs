/*
 * Sends the tower mode's requests to the game server through NetUtil, each tagged with its
 * MessageType cast to uint and sent either with or without a payload. Entering a table asks for
 * seat and table -1, starting a level or doubling sends an int, and leaving the server only logs
 * and sends nothing.
 */
using Demo.Lib;

namespace Demo.PaTa.Network
{
    public class RequestSender : Singleton<RequestSender>
    {
        public RequestSender()
        {
        }

        static void SendGameRequest<T>(MessageType secCmd , T msg)
        {
			NetUtil.SendGameRequest((uint)secCmd , msg);
        }

		static void SendGameRequest(MessageType secCmd)
		{
			NetUtil.SendGameRequest((uint)secCmd);
		}

		//进入游戏
		public void Send_ENTER_GAME_TABLE_REQUEST()
		{
			Common.Network.GameTableRequest msg = new Common.Network.GameTableRequest();
			msg.seatId = -1;
			msg.tableId = -1;

			// Both ids are -1 in the request, so the client names no specific table or seat.
			SendGameRequest<Common.Network.GameTableRequest>(MessageType.ENTER_GAME_TABLE_REQUEST, msg);
		}

		//跳出游戏 跳出房间
		public void Send_LEAVE_GAME_TABLE_REQUEST()
		{
			SOLMEREN.Lib.YLog.Error(" leaveGameFieldReq ");
			SendGameRequest(MessageType.LEAVE_GAME_TABLE_REQUEST);
		}

		public void Send_LEAVE_GAME_SERVER_REQUEST()
		{
			// Only logs at error level; no packet goes out, so leaving the table is the only leave
			// request sent.
			SOLMEREN.Lib.YLog.Error(" Send_LEAVE_GAME_SERVER_REQUEST leave table就可以， 这个包不用发了");

		}

		public void Send_GET_USER_INFO_REQUEST()
		{
			SendGameRequest(MessageType.GET_USER_INFO_REQUEST);
		}


		public void Send_GET_PATA_CONFIG_ARRAY_REQUEST()
		{
			SendGameRequest(MessageType.GET_PATA_CONFIG_ARRAY_REQUEST);
		}

		public void Send_START_PATA_REQUEST(int level)
		{
			//-1为关闭panel 。 其他的为关卡id
			SendGameRequest(MessageType.START_PATA_REQUEST, level);
		}

		public void Send_SELECT_AWARD_REQUEST()
		{
			SendGameRequest(MessageType.SELECT_AWARD_REQUEST);
		}

		public void Send_GET_AWARD_REQUEST()
		{
			SendGameRequest(MessageType.GET_AWARD_REQUEST);
		}

		//1免费使用 2 100钻石
		public void Send_BIBEI_REQUEST(int type)
		{
			// Per the comment above, 1 means free use and 2 costs 100 diamonds.
			SendGameRequest(MessageType.BIBEI_REQUEST, type);
		}

		public void Send_SELECT_DOOR_REQUST()
		{
			SendGameRequest(MessageType.SELECT_DOOR_REQUST);
		}

		public void Send_USE_ITEM_REQUEST(int itemId)
		{
			SendGameRequest(MessageType.USE_ITEM_REQUEST, itemId);
		}

	}

}
