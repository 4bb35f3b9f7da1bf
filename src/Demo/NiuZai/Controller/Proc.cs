/*
 * Decodes NiuZai game packets and forwards them to the game's controller and panels. Init
 * registers handlers in ProcMap under each packet's secondary command code, and Handle looks up a
 * packet's code and calls the handler with the content bytes and length. Entering a game chains
 * across replies: a successful server selection sends the table request, and a successful table
 * reply loads the SmallGame scene. Leaving the table reloads the main scene and resets the current
 * game type and id.
 */
using Demo.Lib;
using Demo.Common.View;
using Demo.NiuZai.Network;
using SubCode = Demo.NiuZai.Network.MessageType;
using Demo.NiuZai.Model;
using Demo.Common.Network;
using Demo.NiuZai.View;
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Common.Model;

namespace Demo.NiuZai.Controller
{
    public class Proc : ProcSmallGame
    {
        public static Proc instance = null;

        public Proc()
            : base()
        {

        }

        /// <summary>
        /// Creates the shared instance on the first call; Init still has to run before Handle can
        /// dispatch anything.
        /// </summary>
        public static Proc GetOne()
        {
            if (instance == null)
            {
                instance = new Proc();
            }
            return instance;
        }

        public void Init()
        {
            // Clearing first means repeated Init calls rebuild the map instead of adding codes on
            // top of old entries.
            ProcMap.Clear();
            AddCommonProcMethods();
            AddCoreProcMethods();
        }

        // 游戏指令处理
        public override void Handle(NetPackage np)
        {
            // Packets whose code has no handler are dropped without notice.
            uint code = np.GetSecCmd();
            if (ProcMap.ContainsKey(code))
                ProcMap[code].Invoke(np.GetContent(), np.GetContentLength());
        }

        // 游戏平台通用指令
        private void AddCommonProcMethods()
        {
            ProcMap.Add((uint)SubCode.SELECT_GAME_SERVER_RESPONSE, Proc_SELECT_GAME_SERVER_RESPONSE);
            ProcMap.Add((uint)SubCode.REPORT_RECOVER_GAME_SCENE, Proc_REPORT_RECOVER_GAME_SCENE);
            ProcMap.Add((uint)SubCode.ENTER_GAME_TABLE_RESPONSE, Proc_ENTER_GAME_TABLE_RESPONSE);
            ProcMap.Add((uint)SubCode.LEAVE_GAME_TABLE_RESPONSE, Proc_LEAVE_GAME_TABLE_RESPONSE);
            ProcMap.Add((uint)SubCode.LEAVE_GAME_SERVER_RESPONSE, Proc_LEAVE_GAME_SERVER_RESPONSE);
            ProcMap.Add((uint)SubCode.GET_XYX_USER_INFO_RESPONSE, Proc_GET_XYX_USER_INFO_RESPONSE);
            ProcMap.Add((uint)SubCode.REPORT_XYX_USER_INFO, Proc_REPORT_XYX_USER_INFO);
            ProcMap.Add((uint)SubCode.REPORT_USER_INFO, Proc_REPORT_USER_INFO);
        }

        // 游戏的核心指令
        private void AddCoreProcMethods()
        {
            ProcMap.Add((uint)SubCode.REPORT_SEND_POKER_FIRST, Proc_REPORT_SEND_POKER_FIRST);
            // The send_all_card code is routed to the start-bet handler, which reads no payload.
            ProcMap.Add((uint)SubCode.send_all_card, Proc_REPORT_STRAT_BET);
            ProcMap.Add((uint)SubCode.REPROT_COUNT_RESULT, Proc_REPROT_COUNT_RESULT);
            ProcMap.Add((uint)SubCode.BET_RESPONSE, Proc_BET_RESPONSE);
            ProcMap.Add((uint)SubCode.GET_ALL_BET_GOLD_ARRAY_RESPONSE, Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE);
            ProcMap.Add((uint)SubCode.GET_GAME_PEOPLE_COUNT_RESPONSE, Proc_GET_GAME_PEOPLE_COUNT_RESPONSE);
            ProcMap.Add((uint)SubCode.GET_GAME_RECORD_RESPONSE, Proc_GET_GAME_RECORD_RESPONSE);
        }

        private void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = NetUtil.BytesToStruct<ResultResponse>(response);
            // The waiting window closes on both outcomes; only failure also closes the loading
            // window before showing the message box.
            Window_Waiting.Close();
            if (!resp.isSuccessed)
            {
                Window_Loading.OnClose(0f, 75);
                MessageBox.ShowResultReasonCode(resp, "进入游戏失败");
            }
            else
            {
                // 进入游戏桌
                RequestSender.Instance.Send_ENTER_GAME_TABLE_REQUEST();
            }
        }

        private void Proc_REPORT_RECOVER_GAME_SCENE(byte[] response, int length)
        {
            Window_Waiting.Close();
            // 加载新场景后继续恢复
            SceneManager.GetOne().LoadScene("SmallGame", true);
            // The reply to this request is handled by Proc_GET_XYX_USER_INFO_RESPONSE, which
            // refreshes the user panel.
            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
        }

        private void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = NetUtil.BytesToStruct<ResultResponse>(response);
            if (!resp.isSuccessed)
                MessageBox.ShowResultReasonCode(resp, "进入游戏失败");
            else
            {
                // 加载游戏场景
                SceneManager.GetOne().LoadScene("SmallGame", true);
            }
        }

        private void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = NetUtil.BytesToStruct<ResultResponse>(response);
            if (!resp.isSuccessed)
            {
                // A failed leave only shows the reason; no scene change is requested.
                MessageToast.Show(resp.reason, MessageToast.speed.normal, "[73BDEE]");
            }
            else
            {
                // 请求用户最新数据信息
                PackSender.GetUserInfo(true);

                // 加载游戏大厅场景
                SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_SmallGame, false);
                // Game type and id are reset after the main scene load is requested.
                Game.GetOne().SetGameType(GameType.NULL);
                Game.GetOne().SetGameId(0);
            }
        }

        private void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse resp = NetUtil.BytesToStruct<ResultResponse>(response);
        }

        private void Proc_GET_XYX_USER_INFO_RESPONSE(byte[] response, int length)
        {
            XYXUserInfo xyxUserInfo = NetUtil.BytesToStruct<XYXUserInfo>(response);
            // Requested and pushed user info take the same path: update the stored role, then
            // redraw the user panel.
            Model.User.Role.SetUserInfo(xyxUserInfo);
            NiuZaiController.GetOne().panelUserInfo.refreshUserInfo();
        }

        private void Proc_REPORT_XYX_USER_INFO(byte[] response, int length)
        {
            XYXUserInfo xyxUserInfo = NetUtil.BytesToStruct<XYXUserInfo>(response);
            Model.User.Role.SetUserInfo(xyxUserInfo);
            NiuZaiController.GetOne().panelUserInfo.refreshUserInfo();
        }

        private void Proc_REPORT_SEND_POKER_FIRST(byte[] response, int length)
        {
            // The payload is a single int, passed on as the dealer.
            int dealer = NetUtil.BytesToStruct<int>(response);
            NiuZaiController.GetOne().ReportFirstPoker(dealer);
        }

        private void Proc_REPORT_STRAT_BET(byte[] response, int length)
        {
            NiuZaiController.GetOne().ReportStartBet();
        }

        private void Proc_REPROT_COUNT_RESULT(byte[] response, int length)
        {
            NiuzaiCountResult niuzairesults = NetUtil.BytesToStruct<NiuzaiCountResult>(response);
            NiuZaiController.GetOne().ReportCountResult(niuzairesults);
        }

        private void Proc_BET_RESPONSE(byte[] response, int length)
        {
            UserBet userBet = NetUtil.BytesToStruct<UserBet>(response);
            // Only the gold amount and the betting userId reach the controller.
            NiuZaiController.GetOne().OnUserBeted(userBet.betGold, userBet.userId);
        }

        private void Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE(byte[] response, int length)
        {
            // The payload is decoded as a run of UserBet records and handed to the bet panel as
            // one list.
            List<UserBet> allBets = NetUtil.BytesToStructs<UserBet>(response, 0, typeof(UserBet));
            NiuZaiController.GetOne().panelBet.SetAllBetGold(allBets);
        }

        private void Proc_GET_GAME_PEOPLE_COUNT_RESPONSE(byte[] response, int length)
        {
            int count = NetUtil.BytesToStruct<int>(response);
            NiuZaiController.GetOne().panelUserInfo.setUserCount(count);
        }

        private void Proc_GET_GAME_RECORD_RESPONSE(byte[] response, int length)
        {
            // The trend record arrives as a plain list of ints.
            List<int> niuzaiTrends = NetUtil.BytesToStructs<int>(response, 0, typeof(int));
            NiuZaiController.GetOne().panelTrend.refreshTrend(niuzaiTrends);
        }

        private void Proc_REPORT_USER_INFO(byte[] response, int length)
        {
            UserCommonInfo _status = NetUtil.BytesToStruct<UserCommonInfo>(response);
            // Reports about other users are ignored; only the local role's data is updated.
            if (_status.userId == Model.User.Role.Id)
            {
                Model.User.Role.SetUserInfo(_status);
                NiuZaiController.GetOne().panelUserInfo.refreshUserInfo();
            }
        }
    }
}
