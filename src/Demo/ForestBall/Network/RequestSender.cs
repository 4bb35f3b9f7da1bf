/*
 * Turns game actions into network requests. Each public method picks a MessageType, fills a
 * message object if the request carries data, and passes both to NetUtil.SendGameRequest through
 * the two private helpers. Callers reach it through the lazily created Instance. The class holds
 * no other state, so its methods can be called in any order, and responses are not handled here.
 */
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common;

namespace Demo.ForestBall.Network
{
    public class RequestSender
    {
        private static RequestSender _instance = null;
        /// <summary>
        /// The MessageType is cast to uint and sent as the secondary command together with the
        /// payload.
        /// </summary>
        private static void SendGameRequest<T>(MessageType secCmd, T msg)
        {
            NetUtil.SendGameRequest((uint)secCmd, msg);
        }

        private static void SendGameRequest(MessageType secCmd)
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

       
        //获取初始化数据
        public void Send_GET_INIT_GAMEDATE_REQ()
        {
            SendGameRequest(MessageType.GET_INIT_GAMEDATE_REQ);

        }

        //获取小游戏人数
        public void Send_GET_GAME_PEOPLE_COUNT_REQUEST()
        {
            SendGameRequest(MessageType.GET_GAME_PEOPLE_COUNT_REQUEST);
        }

        //下注
        public void Send_BET_REQUEST(int color, int animal, long betGold)
        {
            // BetItemInfo passes its cell's color and type here. A colorType of 9 is the value
            // BetBigPanel treats as the zxh group.
            SLWHUserBet msg = new SLWHUserBet();
            msg.colorType = color;
            msg.animalType = animal;
            msg.betGold = betGold;

            SendGameRequest(MessageType.BET_REQUEST, msg);
        }


        //进入牌桌
        public void Send_ENTER_GAME_TABLE_REQUEST()
        {
            GameTableRequest msg = new GameTableRequest();
            msg.seatId = -1;
            msg.tableId = -1;
            SendGameRequest(MessageType.ENTER_GAME_TABLE_REQUEST, msg);
           
        }

        //获取小游戏用户信息
        public void Send_GET_XYX_USER_INFO_REQUEST()
        {
            SendGameRequest(MessageType.GET_XYX_USER_INFO_REQUEST);
           
        }
    
        //所有人下注金额
        public void Send_GET_ALL_BET_GOLD_ARRAY_REQUEST()
        {
            SendGameRequest(MessageType.GET_ALL_BET_GOLD_ARRAY_REQUEST);
        }

        public void Send_LEAVE_GAME_TABLE_REQUEST()
        {
            SendGameRequest(MessageType.LEAVE_GAME_TABLE_REQUEST);
        }

        public void Send_GET_GAME_RECORD_REQUEST()
        {
            SendGameRequest(MessageType.GET_GAME_RECORD_REQUEST);
        }
    }
}
