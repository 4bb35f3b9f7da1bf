/*
 * Sends LongGong requests to the game server through NetUtil, turning each MessageType into the
 * uint second command.
 */
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.LongGong.Network
{
    /// <summary>
    /// The shared instance is created on first access through Instance.
    /// </summary>
    public class RequestSender
    {
        public RequestSender()
        {
        }

        private void SendGameRequest<T>(MessageType secCmd, T msg)
        {
            NetUtil.SendGameRequest<T>((uint)secCmd, msg);
        }

        private void SendGameRequest(MessageType secCmd)
        {
            NetUtil.SendGameRequest((uint)secCmd);
        }

        private static RequestSender _instance = null;

        public static RequestSender Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new RequestSender();
                }
                return _instance;
            }
        }

        /// <summary>
        /// A seat and table of -1 leave the choice to the server; the reply arrives as
        /// ENTER_GAME_TABLE_RESPONSE.
        /// </summary>
        public void Send_ENTER_GAME_TABLE_REQUEST()
        {
            GameTableRequest req = new GameTableRequest();
            req.seatId = -1;
            req.tableId = -1;
            SendGameRequest<GameTableRequest>(MessageType.ENTER_GAME_TABLE_REQUEST, req);
        }

		public void leaveGameFieldReq()
		{
			SendGameRequest(MessageType.LEAVE_GAME_TABLE_REQUEST);
		}

		public void Send_LEAVE_GAME_SERVER_REQUEST()
        {
            SendGameRequest(MessageType.LEAVE_GAME_SERVER_REQUEST);
        }

        public void Send_GET_XYX_USER_INFO_REQUEST()
        {
            SendGameRequest(MessageType.GET_XYX_USER_INFO_REQUEST);
        }

        public void Send_GET_USER_COMMON_INFO_REQUEST()
        {
            SendGameRequest(MessageType.GET_USER_COMMON_INFO_REQUEST);
        }

        /// <summary>
        /// Daodan use and skill use send the same LongGongItemInfo payload and differ only in
        /// command; itemCount defaults to 1.
        /// </summary>
        public void Send_USE_DAODAN_REQUEST(int itemId, int itemCount = 1)
        {
            LongGongItemInfo req = new LongGongItemInfo();
            req.itemId = itemId;
            req.itemCount = itemCount;
            SendGameRequest<LongGongItemInfo>(MessageType.USE_DAODAN_REQUEST, req);
        }


        public void Send_USE_SKILL_REQUEST(int itemId, int itemCount = 1)
        {
            LongGongItemInfo req = new LongGongItemInfo();
            req.itemId = itemId;
            req.itemCount = itemCount;
            SendGameRequest<LongGongItemInfo>(MessageType.USE_SKILL_REQUEST, req);
        }
        
    }
}
