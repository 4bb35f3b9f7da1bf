/*
 * Builds the client's requests for this game and sends them through Lib.NetUtil.SendGameRequest,
 * with the MessageType cast to uint as the secondary command. It is a lazily created singleton.
 * Replies arrive in Proc under the matching response command. Requests with no body use the
 * overload without a message.
 */
using Demo.Common.Network;
using Demo.ShuiHuZhuan.View;

namespace Demo.ShuiHuZhuan.Network
{
    public class RequestSender
    {
        public RequestSender()
        {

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
        private static void SendGameRequest<T>(MessageType secCmd, T msg)
        {
            Lib.NetUtil.SendGameRequest<T>((uint)secCmd, msg);
        }
        private static void SendGameRequest(MessageType secCmd)
        {
            Lib.NetUtil.SendGameRequest((uint)secCmd);
        }
        public void Send_ENTER_GAME_TABLE_REQUEST()
        {
            GameTableRequest msg = new GameTableRequest();
            // Seat and table are both sent as -1, not picked by the client.
            msg.seatId = -1;
            msg.tableId = -1;
            SendGameRequest<GameTableRequest>(MessageType.ENTER_GAME_TABLE_REQUEST, msg);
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

        public void Send_START_SHZ_REQUEST(long goldNum)
        {
            // OnceWorkDone is cleared before the spin is sent. Proc sets it true again when the
            // reply shows no win, or after the gold-collect reply.
            ShuiHuZhuanController.Instance.OnceWorkDone = false;
            UserSHZBet bet = new UserSHZBet();
            bet.betGold = goldNum;
            SendGameRequest<UserSHZBet>(MessageType.START_SHZ_REQUEST, bet);
        }

        public void Send_GAIN_GOLD_REQUEST()
        {
            SendGameRequest(MessageType.GAIN_GOLD_REQUEST);
        }

        public void Send_SHAIZI_YAZHU_REQUEST(SzTypeEnum type)
        {
            UserSHAIZIBet bet = new UserSHAIZIBet();
            // The bet side is sent as the enum's int value.
            bet.betType = (int)type;
            SendGameRequest<UserSHAIZIBet>(MessageType.SHAIZI_YAZHU_REQUEST, bet);
        }

        public void Send_MALI_REQUEST()
        {
            SendGameRequest(MessageType.MALI_REQUEST);
        }
	
    }
}
