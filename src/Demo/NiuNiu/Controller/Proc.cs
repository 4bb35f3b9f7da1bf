/*
 * Routes NiuNiu server messages to handlers by secondary command id. Init clears the shared
 * ProcMap and registers the common session handlers and the core round handlers; Handle then looks
 * up each incoming package's secondary command and calls the matching handler with the raw
 * content, dropping unknown commands silently. Handlers decode the bytes into structs through
 * NetUtil and push the result into User.Role and the panels held by NiuNiuController.instance.
 * Entry is chained: a successful server selection sends the table request, and a successful table
 * entry loads the SmallGame scene.
 */
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;
using Demo.NiuNiu.View;
using System.Collections.Generic;

namespace Demo.NiuNiu.Controller
{
    /// <summary>
    /// 服务端响应处理器
    /// </summary>
    public class Proc : ProcSmallGame
    {
        /// <summary>
        /// Created on the first GetOne call and reused afterwards.
        /// </summary>
        public static Proc instance = null;

        public static Proc GetOne()
        {
            if (instance == null)
                instance = new Proc();
            return instance;
        }
        /// <summary>
        /// Clearing first drops any handlers registered earlier, so repeated Init calls leave
        /// exactly the two groups registered below.
        /// </summary>
        public void Init()
        {
            ProcMap.Clear();
            AddCommonProcMethods();

            AddCoreProcMethods();
        }

        //注册服务器响应
        public override void Handle(NetPackage np)
        {
            // The length argument is passed along, but the handlers below decode from the array
            // alone.
            uint temp = np.GetSecCmd();
            if (ProcMap.ContainsKey(temp))
            {
                ProcMap[temp](np.GetContent(), np.GetContentLength());
            }
        }

        private void AddCommonProcMethods()
        {
            // Indexer assignment rather than Add, so registering a command twice replaces the
            // earlier handler instead of throwing.
            ProcMap[(uint)MessageType.SELECT_GAME_SERVER_RESPONSE] = Proc_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[(uint)MessageType.REPORT_RECOVER_GAME_SCENE] = Proc_REPORT_RECOVER_GAME_SCENE;
            ProcMap[(uint)MessageType.ENTER_GAME_TABLE_RESPONSE] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[(uint)MessageType.LEAVE_GAME_TABLE_RESPONSE] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[(uint)MessageType.LEAVE_GAME_SERVER_RESPONSE] = Proc_LEAVE_GAME_SERVER_RESPONSE;
            ProcMap[(uint)MessageType.GET_XYX_USER_INFO_RESPONSE] = Proc_GET_XYX_USER_INFO_RESPONSE;//这两个是游戏进入时，接收的用户信息，有具体信息
            ProcMap[(uint)MessageType.REPORT_XYX_USER_INFO] = Proc_REPORT_XYX_USER_INFO;//这两个是游戏进入时，接收的用户信息，有具体信息
            ProcMap[(uint)MessageType.REPORT_USER_INFO] = Proc_REPORT_USER_INFO;//大furong小furong等，除了游戏外其他场景的用户信息通知，userInfo只有UserId
        }
        private void AddCoreProcMethods()
        {
            ProcMap[(uint)MessageType.REPORT_STRAT_BET] = Proc_REPORT_STRAT_BET;//通知开始下注。
            ProcMap[(uint)MessageType.REPORT_SEND_POKER_ARRAY] = Proc_REPORT_SEND_POKER_ARRAY;//牛牛发牌通知。
            ProcMap[(uint)MessageType.REPORT_SELF_POKER_RESULT_ARRAY] = Proc_REPORT_SELF_POKER_RESULT_ARRAY;//牛牛发牌后对每个闲家的押注胜负情况。
            ProcMap[(uint)MessageType.REPROT_COUNT_RESULT] = Proc_REPROT_COUNT_RESULT;//牛牛开奖输赢。
            ProcMap[(uint)MessageType.BET_RESPONSE] = Proc_BET_RESPONSE;//下注结果。
            ProcMap[(uint)MessageType.GET_ALL_BET_GOLD_ARRAY_RESPONSE] = Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE;//当前各个座位的下注情况
            ProcMap[(uint)MessageType.GET_GAME_PEOPLE_COUNT_RESPONSE] = Proc_GET_GAME_PEOPLE_COUNT_RESPONSE;//当前游戏人数
            ProcMap[(uint)MessageType.GET_GAME_RECORD_RESPONSE] = Proc_GET_GAME_RECORD_RESPONSE;

        }

        #region 通用服务端响应
        /// <summary>
        /// On failure it closes the waiting and loading windows and shows the reason code. On
        /// success it asks for a table, and the answer is handled by
        /// Proc_ENTER_GAME_TABLE_RESPONSE.
        /// </summary>
        private void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse tempResponse = NetUtil.BytesToStruct<ResultResponse>(response);

            if (!tempResponse.isSuccessed)
            {
                Window_Waiting.Close();
                Window_Loading.OnClose();
                MessageBox.ShowResultReasonCode(tempResponse, "进入游戏失败");
            }
            else
            {
                RequestSender.Instance.Send_ENTER_GAME_TABLE_REQUEST();
            }
        }

        /// <summary>
        /// Recovering a running game skips the table request: the scene is loaded directly, and
        /// user info is requested, which arrives in Proc_GET_XYX_USER_INFO_RESPONSE.
        /// </summary>
        private void Proc_REPORT_RECOVER_GAME_SCENE(byte[] response, int length)
        {
            Window_Waiting.Close();
            Demo.Lib.SceneManager.GetOne().LoadScene("SmallGame", true);//进桌------场景间跳转
            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
        }

        //进桌
        private void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            // Failure only shows the reason code; unlike the server-selection failure, it does not
            // close the waiting or loading windows.
            ResultResponse tempResponse = NetUtil.BytesToStruct<ResultResponse>(response);
            if (!tempResponse.isSuccessed)
            {
                MessageBox.ShowResultReasonCode(tempResponse, "进入游戏失败");
            }
            else
            {
                Demo.Lib.SceneManager.GetOne().LoadScene("SmallGame", true);
            }
        }



        /// <summary>
        /// On success, user info is requested through PackSender, the main scene loads with the
        /// small-game panel, and the game type and id are reset so no game stays selected. On
        /// failure, the raw reason is shown as a toast.
        /// </summary>
        private void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse tempResponse = NetUtil.BytesToStruct<ResultResponse>(response);

            if (!tempResponse.isSuccessed)
            {
                MessageToast.Show(tempResponse.reason, MessageToast.speed.normal);
            }
            else
            {
                PackSender.GetUserInfo(true);

                Demo.Lib.SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_SmallGame, false);//离开游戏大桌----场景间跳转
                Game.GetOne().SetGameType(GameType.NULL);
                Game.GetOne().SetGameId(0);

            }
        }

        private void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse tempResponse = NetUtil.BytesToStruct<ResultResponse>(response);
        }
        #endregion

        #region 游戏服务端相应
        /// <summary>
        /// 收到用户信息和游戏规则信息
        /// </summary>
        /// <param name="response"></param>
        /// <param name="length"></param>
        private void Proc_GET_XYX_USER_INFO_RESPONSE(byte[] response, int length)//游戏场景初始调用
        {
            XYXUserInfo tempXYXUserInfoRsp = NetUtil.BytesToStruct<XYXUserInfo>(response);
            User.Role.SetUserInfo(tempXYXUserInfoRsp);
            NiuNiuController.instance.otherUIPanelGO.setUserInfo();
        }
        /// <summary>
        /// Same handling as the response above, for the pushed report form of the message: decode
        /// XYXUserInfo, store it in User.Role and redraw the user info.
        /// </summary>
        private void Proc_REPORT_XYX_USER_INFO(byte[] response, int length)
        {
            XYXUserInfo tempXYXUserInfoRsp = NetUtil.BytesToStruct<XYXUserInfo>(response);
            User.Role.SetUserInfo(tempXYXUserInfoRsp);
            NiuNiuController.instance.otherUIPanelGO.setUserInfo();
        }
        private void Proc_REPORT_STRAT_BET(byte[] response, int length)
        {
            DebugLog.Info("通知开始下注");
            NiuNiuController.instance.showBeginBet();
        }
        private void Proc_REPORT_SEND_POKER_ARRAY(byte[] response, int length)
        {
            DebugLog.Info("通知发牌");
            // The whole content is decoded from offset 0 into a list of SysUserPokers, which the
            // controller uses to start the deal.
            List<SysUserPokers> tempPokers = NetUtil.BytesToStructs<SysUserPokers>(response, 0, typeof(SysUserPokers));
            NiuNiuController.instance.showBeginSendPoker(tempPokers);

        }
        private void Proc_REPORT_SELF_POKER_RESULT_ARRAY(byte[] response, int length)
        {
            DebugLog.Info("牛牛发牌后对每个闲家的押注胜负情况");
            // Both the seat panel and the gold panel receive this result list.
            List<SelfBetResult> tempSelfResultArray = NetUtil.BytesToStructs<SelfBetResult>(response, 0, typeof(SelfBetResult));
            NiuNiuController.instance.sitePanelGO.setSelfResultArray(tempSelfResultArray);
            NiuNiuController.instance.goldPanelGO.SelfResultData = tempSelfResultArray;
        }
        private void Proc_REPROT_COUNT_RESULT(byte[] response, int length)
        {
            DebugLog.Info("通知结果");
            // The result data and the new balance are stored before showResult is called. Setting
            // User.Role.Gold writes through to the common user model.
            GameWinLostResult tempWinLostResult = NetUtil.BytesToStruct<GameWinLostResult>(response);
            NiuNiuController.instance.ResultPanelGO.setData(tempWinLostResult);
            User.Role.Gold = tempWinLostResult.myGold;
            NiuNiuController.instance.otherUIPanelGO.setUserInfo();
            NiuNiuController.instance.showResult();
        }

        private void Proc_BET_RESPONSE(byte[] response, int length)
        {
            DebugLog.Info("押注结果_座位");
            // The reply uses NNUserBet, the same struct Send_BET_REQUEST fills, and goes to the
            // seat panel as the player's own bet.
            NNUserBet tempUserBet = NetUtil.BytesToStruct<NNUserBet>(response);
            NiuNiuController.instance.sitePanelGO.setMyBetGolds(tempUserBet);
        }
        private void Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE(byte[] response, int length)
        {
            DebugLog.Info("收到当前押注金额");
            List<SysUserBet> tempUserBetArray = NetUtil.BytesToStructs<SysUserBet>(response, 0, typeof(SysUserBet));
            NiuNiuController.instance.sitePanelGO.setAllBetGolds(tempUserBetArray);
        }
        private void Proc_GET_GAME_PEOPLE_COUNT_RESPONSE(byte[] response, int length)
        {
            // The content is read as a single int.
            int peopleNum = NetUtil.BytesToStruct<int>(response);
            DebugLog.Info("收到当前房间人数");
            NiuNiuController.instance.otherUIPanelGO.setUserNum(peopleNum);
        }
        private void Proc_GET_GAME_RECORD_RESPONSE(byte[] response, int length)
        {
            DebugLog.Info("收到游戏记录");
            List<GameWinLostRecord> tempRecord = NetUtil.BytesToStructs<GameWinLostRecord>(response, 0, typeof(GameWinLostRecord));
            NiuNiuController.instance.ZouShiPanelGO.setData(tempRecord);
        }
        /// <summary>
        /// 用户信息变化通知，只处理自己的。
        /// </summary>
        /// <param name="response"></param>
        /// <param name="length"></param>
        private void Proc_REPORT_USER_INFO(byte[] response, int length)
        {
            // Reports about other users are ignored. A matching id updates only Id and Gold on
            // User.Role.
            UserCommonInfo tempUserInfoRsp = NetUtil.BytesToStruct<UserCommonInfo>(response);
            if (tempUserInfoRsp.userId == User.Role.Id)
            {
                User.Role.SetUserInfo(tempUserInfoRsp);
                NiuNiuController.instance.otherUIPanelGO.setUserInfo();
            }
        }
        #endregion
    }
}
