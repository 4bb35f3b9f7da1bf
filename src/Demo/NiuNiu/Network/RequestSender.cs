/*
 * Builds NiuNiu game requests and sends them through NetUtil, each tagged with its MessageType
 * cast to uint as the secondary command. Some requests carry a struct body and the rest send only
 * the command. Replies come back through Proc's handler map, and one shared instance is created
 * lazily by Instance.
 */
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using Demo.NiuNiu.Controller;

namespace Demo.NiuNiu.Network
{
    /// <summary>
    ///向服务器端请求数据 
    /// 注：此类是SmallGame包中的请求发送类，通用的请求，要调用父类的方法来发送
    /// </summary>
    public class RequestSender
    {
        private static RequestSender _instance = null;

        public RequestSender() { }

        /// <summary>
        /// This generic overload sends msg as the request body; the overload below sends the
        /// command with no body.
        /// </summary>
        private void SendGameRequest<T>(MessageType secCmd, T msg)
        {
            NetUtil.SendGameRequest<T>((uint)secCmd, msg);
        }

        private void SendGameRequest(MessageType secCmd)
        {
            NetUtil.SendGameRequest((uint)secCmd);
        }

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

        //选座click
        public void Send_ENTER_GAME_TABLE_REQUEST()
        {
            // No seat or table is chosen on the client: both fields are sent as -1. The reply is
            // handled by Proc_ENTER_GAME_TABLE_RESPONSE.
            GameTableRequest msg = new GameTableRequest()
            {
                seatId = -1,
                tableId = -1
            };

            SendGameRequest(MessageType.ENTER_GAME_TABLE_REQUEST, msg);
        }

        /// <summary>
        /// On success, the reply handler in Proc loads the main scene and resets the game type and
        /// id.
        /// </summary>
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

        public void Send_GET_ALL_BET_GOLD_ARRAY_REQUEST()
        {
            SendGameRequest(MessageType.GET_ALL_BET_GOLD_ARRAY_REQUEST);
        }

        public void Send_GET_GAME_PEOPLE_COUNT_REQUEST()
        {
            SendGameRequest(MessageType.GET_GAME_PEOPLE_COUNT_REQUEST);
        }
        public void Send_GET_GAME_RECORD_REQUEST()
        {
            SendGameRequest(MessageType.GET_GAME_RECORD_REQUEST);
        }

        /// <summary>
        /// siteNum is carried in the userId field and goldNum in betGold. The reply is decoded as
        /// NNUserBet in Proc_BET_RESPONSE.
        /// </summary>
        public void Send_BET_REQUEST(long goldNum, int siteNum)
        {
            NNUserBet tempUserBet = new NNUserBet
            {
                userId = siteNum,
                betGold = goldNum
            };

            SendGameRequest(MessageType.BET_REQUEST, tempUserBet);
        }
    }
}
