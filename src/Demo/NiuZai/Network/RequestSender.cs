/*
 * Builds and sends this game's client requests to the server. Each public method picks a
 * MessageType and, where the request carries data, fills a message object. The two private helpers
 * convert the type to uint and hand it to NetUtil, with or without a payload. Callers reach it
 * through the lazily created Instance.
 */
using Demo.Common.Network;
using Demo.Lib;
using LitJson;
using ProtoBuf;
using UnityEngine;

namespace Demo.NiuZai.Network
{
    public class RequestSender
    {
        public RequestSender()
        {
        }

        private static void SendGameRequest<T>(MessageType secCmd, T msg)
        {
            NetUtil.SendGameRequest<T>((uint)secCmd, msg);
        }
        private static void SendGameRequest(MessageType secCmd)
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

        public void Send_ENTER_GAME_TABLE_REQUEST()
        {
            GameTableRequest req = new GameTableRequest();
            req.seatId = -1;
            req.tableId = -1;
            SendGameRequest<GameTableRequest>(MessageType.ENTER_GAME_TABLE_REQUEST, req);
        }

        /// <summary>
        /// Leaves the table, unlike Send_LEAVE_GAME_SERVER_REQUEST; FunctionMenuPanel's exit button
        /// uses this one.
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


        //下注
        public void Send_BET_REQUEST(long goldNum, int siteNum)
        {
            UserBet req = new UserBet();
            // The 1-based site number travels in the userId field. BetPanel.onBet supplies values
            // 1 to 8, and BetPanel.SetAllBetGold reads bet entries back through the same field as
            // a site number.
            req.userId = siteNum;
            req.betGold = goldNum;
            SendGameRequest<UserBet>(MessageType.BET_REQUEST, req);
        }

        //所有押注情况
        public void Send_GET_ALL_BET_GOLD_ARRAY_REQUEST()
        {
            // ClockPanel sends this each time its displayed second changes, so bet totals refresh
            // throughout the countdown.
            SendGameRequest(MessageType.GET_ALL_BET_GOLD_ARRAY_REQUEST);
        }

        //获取游戏人数
        public void Send_GET_GAME_PEOPLE_COUNT_REQUEST(){
            SendGameRequest(MessageType.GET_GAME_PEOPLE_COUNT_REQUEST);
        }

        //获取路单趋势
        public void Send_GET_GAME_RECORD_REQUEST(){
            SendGameRequest(MessageType.GET_GAME_RECORD_REQUEST);
        }

    }
}
