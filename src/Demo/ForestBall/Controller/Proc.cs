/*
 * Routes incoming network packets for the ForestBall mini-game to handler methods through ProcMap,
 * keyed by secondary command. Init must run first: it clears ProcMap, then registers the shared
 * mini-game commands followed by the ForestBall-specific ones. Handle looks up each packet's
 * command and passes its content bytes to the matching handler. Each handler decodes structs with
 * NetUtil and drives ForestBallController, its panels or the scene manager. The flow runs from
 * entering the server and table, through betting, results and settlement, to leaving the table.
 */
using System;
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.ForestBall.Network;
using Demo.Common.View;
using UnityEngine;
using Demo.Buyu.Network;
using Demo.ForestBall.View;

namespace Demo.ForestBall.Controller
{
    public class Proc : ProcSmallGame
    {
        #region 构造函数
        public Proc() : base()
        {
        }
        #endregion
        public static Proc instance = null;
        /// <summary>
        /// Lazily creates one shared instance on first access.
        /// </summary>
        public static Proc GetOne()
        {
            if (instance == null)
            {
                instance = new Proc();
            }
            return instance;
        }

        /// <summary>
        /// 初始化方法
        /// </summary>
        public void Init()
        {
            ///移除所有协议
            ProcMap.Clear();
            AddCommonProcMethods();

            // Registered after the common set, so a command number present in both enums would end
            // up mapped to the core handler.
            AddCoreProcMethods();
        }

        public override void Handle(Lib.NetPackage np)
        {
            uint key = np.GetSecCmd();
            if (ProcMap.ContainsKey(key))
            {
                // Packets with unregistered commands are dropped silently. Handlers receive the
                // content bytes and length, but those shown here decode from offset 0 and ignore
                // the length.
                ProcMap[key].Invoke(np.GetContent(), np.GetContentLength());
            }
        }

        void AddCommonProcMethods()
        {
            ProcMap[(uint)SmallGameClientCmd.CMD_RPT_ENTER] = Proc_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[(uint)SmallGameClientCmd.CMD_RPT_RECOVER_GAME_SCENE] = Proc_REPORT_RECOVER_GAME_SCENE;
            ProcMap[(uint)SmallGameClientCmd.CMD_RPT_ENTER_GAME_TABLE] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[(uint)SmallGameClientCmd.CMD_RPT_LEAVE_GAME] = Proc_LEAVE_GAME_TABLE_RESPONSE;  //离开游戏房间
            ProcMap[(uint)SmallGameClientCmd.CMD_RPT_CLIENT_EXIT] = Proc_LEAVE_GAME_SERVER_RESPONSE; //离开游戏
            ProcMap[(uint)SmallGameClientCmd.CMD_RPT_XYX_USER_INFO] = Proc_GET_XYX_USER_INFO_RESPONSE;
            ProcMap[(uint)SmallGameClientCmd.CMD_RPT_REPORT_XYX_USER_INFO] = Proc_REPORT_XYX_USER_INFO;
            ProcMap[(uint)SmallGameClientCmd.CMD_RPT_USER_INFO] = Proc_REPORT_USER_INFO;
        }
        #region 核心协议方法
        void AddCoreProcMethods()
        {
            ProcMap[(uint)SLWHServerCmd.CMD_RPT_INIT_GAMEDATA] = Proc_GET_INIT_GAMEDATE_REP;
            ProcMap[(uint)SLWHServerCmd.CMD_RPT_START_BET] = Proc_REPORT_STRAT_BET;
            ProcMap[(uint)SLWHServerCmd.CMD_RPT_SEND_RESULT] = Proc_REPORT_SEND_RESULT;
            ProcMap[(uint)SLWHServerCmd.CMD_RPT_COUNT_RESULT] = Proc_REPROT_COUNT_RESULT;
            ProcMap[(uint)SLWHServerCmd.CMD_RPT_RESPONSE_BET] = Proc_BET_RESPONSE;
            ProcMap[(uint)SLWHServerCmd.CMD_RPT_GET_ALL_BET_GOLD_ARRAY] = Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE;
            ProcMap[(uint)SLWHServerCmd.CMD_RPT_GET_GAME_PEOPLE_COUNT] = Proc_GET_GAME_PEOPLE_COUNT_RESPONSE;
            ProcMap[(uint)SLWHServerCmd.CMD_RPT_GET_GAME_RECORD] = Proc_GET_GAME_RECORD_RESPONSE;
        }
        #endregion

        #region 通用协议处理方法
        void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse rp = NetUtil.BytesToStruct<ResultResponse>(response);
            Window_Waiting.Close();
            if (rp.isSuccessed)
            {
                // A successful server entry immediately requests the game table. Its reply is
                // handled by Proc_ENTER_GAME_TABLE_RESPONSE.
                Network.RequestSender.Instance.Send_ENTER_GAME_TABLE_REQUEST();
            }
            else
            {
                // On failure the loading window is closed before the reason dialog is shown.
                Window_Loading.OnClose(0, 75);
                MessageBox.ShowResultReasonCode(rp, "进入游戏失败");
            }
        }

        void Proc_REPORT_RECOVER_GAME_SCENE(byte[] response, int length)
        {
            Window_Waiting.Close();
            SceneManager.GetOne().LoadScene("SmallGame");
        }

        void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse rp = NetUtil.BytesToStruct<ResultResponse>(response);
            if (rp.isSuccessed)
            {
                SceneManager.GetOne().LoadScene("SmallGame");
            }
            else
            {
                MessageBox.ShowResultReasonCode(rp, "进入游戏失败");
            }
        }

        void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse rp = NetUtil.BytesToStruct<ResultResponse>(response);
            if (!rp.isSuccessed)
            {
                MessageToast.Show(rp.reason, MessageToast.speed.normal);
            }
            else
            {
                // Clearing the controller singleton makes the next GetOne build a fresh controller
                // for a later session.
                ForestBallController.instance = null;
                Demo.Common.Network.PackSender.GetUserInfo();
                Demo.Lib.SceneManager.GetOne().LoadMainScene(Common.View.ShowPanel.ShowPanel_SmallGame, false);

            }
            // Game type and id are reset whether or not the leave succeeded.
            Game.GetOne().SetGameType(GameType.NULL);
            Game.GetOne().SetGameId(0);
        }

        void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse rp = NetUtil.BytesToStruct<ResultResponse>(response);
        }

        void Proc_GET_XYX_USER_INFO_RESPONSE(byte[] response, int length)
        {
            XYXUserInfo rp = NetUtil.BytesToStruct<XYXUserInfo>(response);
            Model.User.Role.SetUserInfo(rp);
            ForestBallController.GetOne().RefreUserInfo();
        }

        void Proc_REPORT_XYX_USER_INFO(byte[] response, int length)
        {
        }
        #endregion

        #region 核心协议处理方法
        void Proc_GET_INIT_GAMEDATE_REP(byte[] response, int length)
        {
            // Decodes a sequence of GameData from offset 0. Entries sharing a dateType overwrite
            // earlier ones, so the last value in the packet wins.
            List<GameData> gameData = NetUtil.BytesToStructs<GameData>(response, 0, typeof(GameData));
            for (int i = 0; i < gameData.Count; i++)
            {
                ForestBallController.dicGameData[gameData[i].dateType] = gameData[i].data;
            }
            // The data dictionary is filled before EnterTable so the controller can read it.
            ForestBallController.GetOne().EnterTable();
        }

        void Proc_REPORT_STRAT_BET(byte[] response, int length)
        {
            // Same merge as the init packet, but it refreshes the shared dictionary before the
            // betting round starts.
            List<GameData> gameData = NetUtil.BytesToStructs<GameData>(response, 0, typeof(GameData));
            for (int i = 0; i < gameData.Count; i++)
            {
                ForestBallController.dicGameData[gameData[i].dateType] = gameData[i].data;
            }
            ForestBallController.GetOne().StartBet();
        }

        void Proc_REPORT_SEND_RESULT(byte[] response, int length)
        {
            List<GameResult> gameResult = NetUtil.BytesToStructs<GameResult>(response, 0, typeof(GameResult));
            // Results are stored before the rotation starts, because the rotation reads them. The
            // current bet is then copied.
            ForestBallController.GetOne().SetResultData(gameResult);
            ForestBallController.GetOne().ShowRotateByResult();
            ForestBallController.GetOne().betPanel.CopyThisBet();
        }

        void Proc_REPROT_COUNT_RESULT(byte[] response, int length)
        {
            List<GameUserResult> gameUserResult = NetUtil.BytesToStructs<GameUserResult>(response, 0, typeof(GameUserResult));
            // Panel data is set before the panel is shown.
            ForestBallController.GetOne().resultPanel.SetData(gameUserResult);
            ForestBallController.GetOne().ShowResultPanel();
        }

        void Proc_BET_RESPONSE(byte[] response, int length)
        {
            SLWHUserBet userBet = NetUtil.BytesToStruct<SLWHUserBet>(response);
            // Updates the table display for the bet first, then adds the amount to the bet panel's
            // running bet.
            ForestBallController.GetOne().OnUserBeted(userBet.colorType, userBet.animalType, userBet.betGold);
            ForestBallController.GetOne().betPanel.AddValueToThisBet(userBet);
        }

        void Proc_GET_ALL_BET_GOLD_ARRAY_RESPONSE(byte[] response, int length)
        {
            List<SLWHUserBet> slwhBets = NetUtil.BytesToStructs<SLWHUserBet>(response, 0, typeof(SLWHUserBet));
            ForestBallController.GetOne().betPanel.setAllBetGolds(slwhBets);
        }

        void Proc_GET_GAME_PEOPLE_COUNT_RESPONSE(byte[] response, int length)
        {
            // The payload is a single Int32 player count.
            int num = NetUtil.BytesToStruct<Int32>(response);
            ForestBallController.GetOne().funcMenuPanel.SetUserNum(num);
        }

        void Proc_GET_GAME_RECORD_RESPONSE(byte[] response, int length)
        {
            List<GameResultLog> logs = NetUtil.BytesToStructs<GameResultLog>(response, 0, typeof(GameResultLog));
            ForestBallController.GetOne().recordPanel.SetData(logs);
            ForestBallController.GetOne().recordPanel.StartShowRecord();
        }

        void Proc_REPORT_USER_INFO(byte[] response, int length)
        {
            UserCommonInfo userinfo = NetUtil.BytesToStruct<UserCommonInfo>(response);
            // Reports for other users are ignored. Only the local role's info is updated and
            // refreshed.
            if (userinfo.userId == ForestBall.Model.User.Role.Id)
            {
                ForestBall.Model.User.Role.SetUserInfo(userinfo);
                ForestBallController.GetOne().RefreUserInfo();
            }
        }
        #endregion
    }
}
