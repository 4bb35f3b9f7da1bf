/*
 * Routes server packets for the fishing game to handlers by their secondary command number. Init
 * clears ProcMap and fills it with one game-mode table chosen from the current game type, then
 * adds the shared in-game table, so Init must run before Handle receives packets for a new
 * session. Handle looks up the packet's secondary command and passes the raw content bytes and
 * their length to the matching handler. Each handler decodes a struct with NetUtil and pushes the
 * result into user records, cannon views, fish objects or panels. Handlers cooperate through
 * shared state such as the race-state fields of the in-game panels, the lock fields on User and
 * the static Pk2DanTou table map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using DevelopEngine;
using Demo.Buyu.Model;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Buyu.Network;
using Demo.Buyu.View;
using Demo.Buyu.Logic;
using Demo.Lib;
using NetUtil = Demo.Lib.NetUtil;
using DebugLog = Demo.Lib.DebugLog;
using Demo.Buyu.view;
using UnityEngine;
using Demo.Common.Controller;
using DaJiangState = SOLMEREN.DaJiangState;

namespace Demo.Buyu.Controller
{
    /// <summary>
    /// Every handler is a private method with the ProcFunction shape of content bytes plus content
    /// length; most ignore the length and decode from the start of the buffer.
    /// </summary>
    public class Proc : ProcGameBuYu
    {
        /// <summary>
        /// Created lazily by GetOne on first call; later calls return the same object. The field is
        /// public, so a value assigned from outside is what GetOne returns.
        /// </summary>
        public static Proc instance = null;
        public static Proc GetOne()
        {
            if (instance == null)
            {
                instance = new Proc();
            }
            return instance;
        }
        /// <summary>
        /// When either flag is set, a self-leave report in a normal room still exits the round but
        /// skips COMMON_FUNCTION_ReportUserLeaveTableSelf.
        /// </summary>
        public static bool autoJumpTo30 = false;
        public static bool autoJumpTo300 = false;
        private static GameServerClose.OnBackDelegate adb;
        public Proc()
        {
        }

        /// <summary>
        /// Builds the dispatch table for the current game type and must run before packets of the
        /// new mode arrive.
        /// </summary>
        public void Init()
        {
            // Clearing first keeps handlers of a previous mode from staying under keys the new
            // table leaves unset; for example, common mode registers 111, the race table does not.
            // The game type is compared as an integer against three thresholds in turn, and only
            // the first passing branch runs, so a type that would pass several tests gets only the
            // earliest table.
            ProcMap.Clear();
            // 不同游戏的回包处理器不一样
            if ((int)Game.GetOne().GetGameType() >= (int)GameType.Pk2DanTou_1)
            {
                AddPk2DanTouProcMethods();
            }
            else if ((int)Game.GetOne().GetGameType() >= (int)GameType.DaJiang)
            {
                AddDaJiangProcMethods();
            }
            else if ((int)Game.GetOne().GetGameType() >= (int)GameType.DuiKang_1)
            {
                AddRaceProcMethods();
            }
            else
            {
                AddCommonProcMethods();
            }
            // The core table is added after the mode table. None of its keys appears in any mode
            // table, so neither table replaces entries of the other.
            AddCoreProcMethods();
        }
        /// <summary>
        /// A secondary command with no registered handler is dropped silently.
        /// </summary>
        public override void Handle(NetPackage np)
        {

            uint secCmd = np.GetSecCmd();
            if (ProcMap.ContainsKey(secCmd))
            {
                // The handler receives only the content part of the package, not the full package,
                // together with its length.
                ProcMap[secCmd](np.GetContent(), np.GetContentLength());
            }
        }
        /// <summary>
        /// The same number means a different message in each mode table: 6 is the enter-table
        /// response here but the reward list in the race table. Keys 7 and 21 share the enter-table
        /// report handler.
        /// </summary>
        private void AddCommonProcMethods()
        {
            // 普通捕鱼的回包处理
            ProcMap[0] = new ProcFunction(Proc_SELECT_GAME_SERVER_RESPONSE);
            ProcMap[4] = new ProcFunction(Proc_GET_TABLE_INFO_ARRAY_RESPONSE);
            ProcMap[6] = new ProcFunction(Proc_ENTER_GAME_TABLE_RESPONSE);
            ProcMap[10] = new ProcFunction(Proc_REPORT_USER_LEAVE_TABLE);
            ProcMap[9] = new ProcFunction(Proc_LEAVE_GAME_TABLE_RESPONSE);
            ProcMap[7] = new ProcFunction(Proc_REPORT_USER_ENTER_TABLE);
            ProcMap[2] = new ProcFunction(Proc_LEAVE_GAME_SERVER_RESPONSE);
            ProcMap[11] = new ProcFunction(Proc_REPORT_USER_INFO);
            ProcMap[111] = new ProcFunction(Proc_SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE);
            ProcMap[113] = new ProcFunction(Proc_GM_KICK_ENTER_GAME_RESPONSE);
            ProcMap[13] = new ProcFunction(GET_TABLE_LOCK_STATE_ARRAY_RESPONSE);
            ProcMap[14] = new ProcFunction(REPORT_TABLE_LOCK_STATE_ARRAY);
            ProcMap[16] = new ProcFunction(SEND_TABLE_START_LOCK_RESPONSE);
            ProcMap[18] = new ProcFunction(CREATE_TABLE_PASSWORD_RESPONSE);
            ProcMap[20] = new ProcFunction(ENTER_GAME_TABLE_WITH_PASS_RESPONSE);
            ProcMap[21] = new ProcFunction(Proc_REPORT_USER_ENTER_TABLE);
        }



        /// <summary>
        /// Decodes the whole payload from offset 0 as a list of TableLockState records and hands it
        /// to the boss transition panel in one call.
        /// </summary>
        private void GET_TABLE_LOCK_STATE_ARRAY_RESPONSE(byte[] response, int length)
        {

            List<TableLockState> listTableLockStates = NetUtil.BytesToStructs<TableLockState>(response, 0, typeof(TableLockState));

            BossZhuanChangePanel.GetOne().SetTableListPwd(listTableLockStates);

        }
        /// <summary>
        /// Single-record counterpart of the list response above: one TableLockState goes to
        /// SetTableListPwdOne.
        /// </summary>
        private void REPORT_TABLE_LOCK_STATE_ARRAY(byte[] response, int length)
        {

            TableLockState tableLockState = NetUtil.BytesToStruct<TableLockState>(response);

            BossZhuanChangePanel.GetOne().SetTableListPwdOne(tableLockState);

        }
        /// <summary>
        /// This response and the two below decode a ResultResponse and leave both success and
        /// failure handling to the panel method they call.
        /// </summary>
        private void SEND_TABLE_START_LOCK_RESPONSE(byte[] response, int length)
        {
            ResultResponse resultRespon = NetUtil.BytesToStruct<ResultResponse>(response);

            BossZhuanChangePanel.GetOne().sendTableLockResponse(resultRespon);

        }
        private void CREATE_TABLE_PASSWORD_RESPONSE(byte[] response, int length)
        {

            ResultResponse resultRespon = NetUtil.BytesToStruct<ResultResponse>(response);

            BossZhuanChangePanel.GetOne().CreatePwdResponse(resultRespon);
        }


        private void ENTER_GAME_TABLE_WITH_PASS_RESPONSE(byte[] response, int length)
        {
            ResultResponse resultRespon = NetUtil.BytesToStruct<ResultResponse>(response);

            BossZhuanChangePanel.GetOne().enterRoomResponse(resultRespon);
        }

        /// <summary>
        /// In the race table the enter-table response sits at 15 rather than 6, and user info
        /// arrives at 25.
        /// </summary>
        private void AddRaceProcMethods()
        {
            ProcMap[0] = new ProcFunction(Proc_Race_SELECT_GAME_SERVER_RESPONSE);
            ProcMap[15] = new ProcFunction(Proc_ENTER_GAME_TABLE_RESPONSE);
            ProcMap[19] = new ProcFunction(Proc_REPORT_USER_LEAVE_TABLE_RACE);
            ProcMap[18] = new ProcFunction(Proc_LEAVE_GAME_TABLE_RESPONSE);
            ProcMap[16] = new ProcFunction(Proc_REPORT_USER_ENTER_TABLE);
            ProcMap[2] = new ProcFunction(Proc_LEAVE_GAME_SERVER_RESPONSE);
            ProcMap[25] = new ProcFunction(Proc_REPORT_USER_INFO);
            ProcMap[4] = new ProcFunction(Proc_GET_RACE_INFO_RESPONSE);
            ProcMap[6] = new ProcFunction(Proc_GET_RACE_REWARD_ARRAY_RESPONSE);
            ProcMap[7] = new ProcFunction(Proc_REPORT_CUR_RACE_PEOPLE_NUM);
            ProcMap[9] = new ProcFunction(Proc_SIGNUP_RACE_RESPONSE);
            ProcMap[11] = new ProcFunction(Proc_QUIT_RACE_RESPONSE);
            ProcMap[12] = new ProcFunction(Proc_REPORT_USER_RACE_START);
            ProcMap[13] = new ProcFunction(Proc_REPORT_USER_RACE_END);
            ProcMap[21] = new ProcFunction(Proc_GET_RACE_LEAVE_TIME_RESPONSE);
            ProcMap[23] = new ProcFunction(Proc_GET_RACE_RANK_ARRAY_RESPONSE);
            ProcMap[24] = new ProcFunction(Proc_REPORT_RACE_RESULT);

        }

        /// <summary>
        /// DaJiang reuses the common select-server handler but has its own leave report, which
        /// checks the race state. Key 243 marks the race as over.
        /// </summary>
        private void AddDaJiangProcMethods()
        {
            ProcMap[0] = new ProcFunction(Proc_SELECT_GAME_SERVER_RESPONSE);
            ProcMap[4] = new ProcFunction(Proc_ENTER_GAME_TABLE_RESPONSE);
            ProcMap[8] = new ProcFunction(Proc_DaJiang_REPORT_USER_LEAVE_TABLE);
            ProcMap[7] = new ProcFunction(Proc_LEAVE_GAME_TABLE_RESPONSE);
            ProcMap[2] = new ProcFunction(Proc_LEAVE_GAME_SERVER_RESPONSE);
            ProcMap[9] = new ProcFunction(Proc_REPORT_USER_INFO);
            ProcMap[243] = new ProcFunction(Proc_REPORT_RACE_OVER);
            ProcMap[111] = new ProcFunction(Proc_SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE);
            ProcMap[113] = new ProcFunction(Proc_GM_KICK_ENTER_GAME_RESPONSE);
        }
        /// <summary>
        /// Key 16 reuses the shared enter-table response, which picks the scene from the game type.
        /// Key 31 reuses the user info handler used by the other tables.
        /// </summary>
        private void AddPk2DanTouProcMethods()
        {
            ProcMap[0] = new ProcFunction(Proc_Pk2DanTou_SELECT_GAME_SERVER_RESPONSE);
            ProcMap[4] = new ProcFunction(Proc_Pk2DanTou_GET_RACE_INFO_RESPONSE);
            ProcMap[6] = new ProcFunction(Proc_Pk2DanTou_GET_RACE_REWARD_ARRAY_RESPONSE);
            ProcMap[10] = new ProcFunction(Proc_Pk2DanTou_ENTER_RACE_TABLE_RESPONSE);
            ProcMap[11] = new ProcFunction(Proc_Pk2DanTou_REPORT_USER_ENTER_RACE_TABLE);
            ProcMap[13] = new ProcFunction(Proc_Pk2DanTou_LEAVE_RACE_TABLE_RESPONSE);
            ProcMap[14] = new ProcFunction(Proc_Pk2DanTou_REPORT_USER_LEAVE_RACE_TABLE);
            ProcMap[16] = new ProcFunction(Proc_ENTER_GAME_TABLE_RESPONSE);
            ProcMap[17] = new ProcFunction(Proc_REPORT_USER_ENTER_TABLE);
            ProcMap[20] = new ProcFunction(Proc_Pk2DanTou_REPORT_USER_LEAVE_TABLE);
            ProcMap[19] = new ProcFunction(Proc_LEAVE_GAME_TABLE_RESPONSE);
            ProcMap[2] = new ProcFunction(Proc_LEAVE_GAME_SERVER_RESPONSE);
            ProcMap[8] = new ProcFunction(Proc_Pk2DanTou_GET_TABLE_INFO_ARRAY_RESPONSE);
            ProcMap[22] = new ProcFunction(Proc_READY_RESPONSE);
            ProcMap[23] = new ProcFunction(Proc_REPORT_USER_READY);
            ProcMap[24] = new ProcFunction(Proc_REPORT_RACE_START);
            ProcMap[25] = new ProcFunction(Proc_Pk2DanTou_REPORT_RACE_END);
            ProcMap[27] = new ProcFunction(Proc_Pk2DanTou_GET_RACE_LEAVE_TIME_RESPONSE);
            ProcMap[29] = new ProcFunction(Proc_Pk2DanTou_GET_RACE_RANK_ARRAY_RESPONSE);
            ProcMap[30] = new ProcFunction(Proc_Pk2DanTou_REPORT_RACE_RESULT);
            ProcMap[31] = new ProcFunction(Proc_REPORT_USER_INFO);
        }
        /// <summary>
        /// Key 200 acts as a marker for the whole block: if it is already present, nothing is
        /// added. Every key uses Add except 500, which goes through the indexer and so replaces any
        /// existing entry.
        /// </summary>
        private void AddCoreProcMethods()
        {
            // 重连可能会重复加入
            if (!ProcMap.ContainsKey(200))
            {
                // 初始化用户进出游戏指令处理函数
                ProcMap.Add(200, new ProcFunction(ProcDeskUserList));
                ProcMap.Add(201, new ProcFunction(ProcNewComer));
                ProcMap.Add(207, new ProcFunction(Proc_REPORT_SEND_FISH));
                ProcMap.Add(205, new ProcFunction(Proc_REPORT_NEED_TIME_CHECK));
                ProcMap.Add(202, new ProcFunction(Proc_REPORT_CANNON_TYPE_ARRAY));
                ProcMap.Add(204, new ProcFunction(Proc_TIME_CHECK_RESPONSE));
                ProcMap[500] = new ProcFunction(Proc_REPORT_USER_INFO);

                ProcMap.Add(209, new ProcFunction(Proc_CHANGE_CANNON_RESPONSE));
                ProcMap.Add(210, new ProcFunction(Proc_REPORT_USER_CANNON_TYPE));
                ProcMap.Add(212, new ProcFunction(Proc_CHANGE_CANNONBULLET_RESPONSE));
                ProcMap.Add(213, new ProcFunction(Proc_REPORT_USER_CANNONBULLET_TYPE));
                ProcMap.Add(215, new ProcFunction(Proc_FIRE_FAIL_RESPONSE));
                ProcMap.Add(206, new ProcFunction(Proc_REPORT_CHANGE_SCENE));
                ProcMap.Add(216, new ProcFunction(Proc_REPORT_SEND_BULLET));
                ProcMap.Add(217, new ProcFunction(Proc_REPORT_BULLET_COLLISION));
                ProcMap.Add(218, new ProcFunction(Proc_REPORT_FISH_COLLISION));
                ProcMap.Add(219, new ProcFunction(Proc_REPORT_CATCH_FISH_GROUP));
                ProcMap.Add(220, new ProcFunction(Proc_REPORT_ENERGY_CANNON));

                ProcMap.Add(222, new ProcFunction(Proc_LOCK_FISH_RESPONSE));
                ProcMap.Add(224, new ProcFunction(Proc_UNLOCK_FISH_RESPONSE));
                ProcMap.Add(225, new ProcFunction(Proc_REPORT_FISH_APPEAR));
                ProcMap.Add(226, new ProcFunction(Proc_REPORT_LOCK_SCREEN));
                ProcMap.Add(228, new ProcFunction(Proc_USE_LOCK_ITEM_RESPONSE));
                ProcMap.Add(229, new ProcFunction(Proc_REPORT_USE_LOCK_ITEM));
                ProcMap.Add(231, new ProcFunction(Proc_USE_FREEZE_ITEM_RESPONSE));
                ProcMap.Add(232, new ProcFunction(Proc_REPORT_USE_FREEZE_ITEM));
                ProcMap.Add(234, new ProcFunction(Proc_USE_BOMB_ITEM_RESPONSE));
                ProcMap.Add(235, new ProcFunction(Proc_REPORT_USE_BOMB_ITEM));
                ProcMap.Add(237, new ProcFunction(Proc_USE_CALLFISH_ITEM_RESPONSE));
                ProcMap.Add(238, new ProcFunction(Proc_REPORT_USE_CALLFISH_ITEM));
                ProcMap.Add(239, new ProcFunction(Proc_REPORT_SKILL_CATCH_FISH_LIST));
                ProcMap.Add(245, new ProcFunction(Proc_USE_DANTOU_ITME_RESPONSE));
                ProcMap.Add(248, new ProcFunction(Proc_USE_DANTOU_CATCH_FISH_RESPONSE));
                ProcMap.Add(246, new ProcFunction(Proc_REPORT_USE_DANTOU_ITEM));

                ProcMap.Add(259, new ProcFunction(Proc_CLIENT_KILL_FISH_RESPONSE));
                ProcMap.Add(276, new ProcFunction(Proc_CLIENT_KILL_BOSS_RESPONSE));
                ProcMap.Add(260, new ProcFunction(Proc_REPORT_USER_CHOUJIANG));
                ProcMap.Add(249, new ProcFunction(Proc_REPORT_BOSS_SHIRENYU_APPEAR));
                ProcMap.Add(250, new ProcFunction(Proc_REPORT_CHANGE_FISH));
                ProcMap.Add(252, new ProcFunction(Proc_REPORT_BOSS_SHIRENYU_DISAPPEAR));
                ProcMap.Add(267, new ProcFunction(Proc_REPORT_XIAO_SHIRENYU_DISAPPEAR));
                ProcMap.Add(251, new ProcFunction(Proc_REPORT_JINSHIRENYU_ADDGOLD));
                ProcMap.Add(253, new ProcFunction(Proc_REPORT_START_CALLSRY));
                ProcMap.Add(254, new ProcFunction(Proc_REPORT_END_CALLSRY));
                ProcMap.Add(256, new ProcFunction(Proc_USE_CALLSRY_ITEM_RESPONSE));
                ProcMap.Add(257, new ProcFunction(Proc_REPORT_USE_CALLSRY_ITEM));

                ProcMap.Add(278, new ProcFunction(Proc_EXCHANGE_LONGjING_RESPONSE));
                ProcMap.Add(280, new ProcFunction(Proc_GET_BOSS_LEAVE_TIME_RESPONSE));
                ProcMap.Add(282, new ProcFunction(Proc_EXCHANGE_DANTOU_FROM_LONGJING_RESPONSE));

                //世界boss的协议
                ProcMap.Add(601, new ProcFunction(Proc_WorldBossComeNotifyRep));
                ProcMap.Add(603, new ProcFunction(Proc_WorldBossComeRep));
                ProcMap.Add(604, new ProcFunction(Proc_ReportWorldBossHP));
                ProcMap.Add(605, new ProcFunction(Proc_ReportWorldBossLeave));
                ProcMap.Add(606, new ProcFunction(Proc_ReportFinalCount));
                ProcMap.Add(607, new ProcFunction(Proc_ReportHitHP));


                ProcMap.Add(261, new ProcFunction(Proc_REPORT_USER_SKIN_ARRAY));
                ProcMap.Add(262, new ProcFunction(Proc_REPORT_GAME_ALL_USERS_SKIN_ARRAY));
                ProcMap.Add(263, new ProcFunction(Proc_REPORT_ENTER_GAME_USER_SKIN));

                ProcMap.Add(265, new ProcFunction(Proc_CHANGE_CANNON_SKIN_RESPONSE));
                ProcMap.Add(266, new ProcFunction(Proc_REPORT_USER_CANNON_SKIN));
        
                ProcMap.Add(502, new ProcFunction(REPORT_USER_COMMON_INFO));
                ProcMap.Add(268, new ProcFunction(Proc_CMD_XUANSHANG_MULTI_START));//开始连线
                ProcMap.Add(270, new ProcFunction(Proc_CMD_XUANSHANG_MULTI_UPDATE));//进度更新
                ProcMap.Add(269, new ProcFunction(Proc_CMD_XUANSHANG_MULTI_END));//连线结束

            }
        }

        /// <summary>
        /// Updates gold, shell and the cannon display of a user known locally.
        /// </summary>
        private void Proc_REPORT_USER_INFO(byte[] response, int length)
        {

            UserCommonInfo cmd = NetUtil.BytesToStruct<UserCommonInfo>(response);

            // A null from GetInstance with false means the user is not known here, and the packet
            // is then ignored.
            User user = User.GetInstance(cmd.userId,false);
            
            if(user!=null){
                user.Gold = cmd.gold;
                user.BaseInfo.shell = cmd.shell;

                Pao.GetUserPao(user.Id).UpdateScore(cmd.gold);
                // Reads as self || (!DaJiang && !DuiKang). In DaJiang and DuiKang the diamond slot
                // of other players' cannons shows bullets left (see Proc_REPORT_SEND_BULLET), so
                // in those modes the shell value reaches only the local player's own cannon.
                if (user.Id == UserInfo.Role.Id||!Game.GetOne().isPlayingDaJiangType()&&!Game.GetOne().isPlayingDuiKangType())
                {
                   Pao.GetUserPao(user.Id).UpdateDiamond(cmd.shell);        
                }
            }
        }

        /// <summary>
        /// Same flow and same diamond rule as Proc_REPORT_USER_INFO, but it decodes
        /// UserRunTimeInfo, whose diamond field is zuanShi.
        /// </summary>
        private void REPORT_USER_COMMON_INFO(byte[] response, int length)
        {



            UserRunTimeInfo cmd = NetUtil.BytesToStruct<UserRunTimeInfo>(response);

            User user = User.GetInstance(cmd.userId, false);

            if (user != null)
            {
                user.Gold = cmd.gold;
                user.BaseInfo.shell = cmd.zuanShi;

                Pao.GetUserPao(user.Id).UpdateScore(cmd.gold);
                if (user.Id == UserInfo.Role.Id || !Game.GetOne().isPlayingDaJiangType() && !Game.GetOne().isPlayingDuiKangType())
                {
                    Pao.GetUserPao(user.Id).UpdateDiamond(cmd.zuanShi);
                }
            }
        }


        /// <summary>
        /// Marks the DaJiang race finished before leaving the game server. A self-leave report
        /// arriving afterwards is then ignored by Proc_DaJiang_REPORT_USER_LEAVE_TABLE instead of
        /// loading the main scene. Final race info is requested last.
        /// </summary>
        private void Proc_REPORT_RACE_OVER(byte[] response, int length)
        {
            DaJiangInGamePanel.GetOne().raceState = DaJiangState.finished;
            RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            PackSender.Send_CMD_BIGRACE_FINISHINFO_REQ();
        }
        /// <summary>
        /// The cannon and bullet change requests go out before the result is decoded, so they are
        /// sent whether or not entry succeeded. JuLong and BingJing modes send no cannon change,
        /// and the skin handlers return early in the same modes.
        /// </summary>
        protected void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            if(!Game.GetOne().isPlayingJuLong()&&!Game.GetOne().isPlayingBingJing()){
                RequestSender.Send_CHANGE_CANNON_REQUEST(UserCannons.getMaxLevelCannonId());        
            }
            RequestSender.Send_CHANGE_CANNONBULLET_MAX_REQUEST();
            ResultResponse resultRespon = NetUtil.BytesToStruct<ResultResponse>(response);
            // The base handler runs for both outcomes; only the scene load and the close callback
            // depend on isSuccessed.
            base.Proc_ENTER_GAME_TABLE_RESPONSE(response, length);
            if (resultRespon.isSuccessed)
            {
                // Modes are checked in the order DaJiang, DuiKang, JuLong or BingJing, then normal
                // room, and the first match names the scene to load.
                if (Game.GetOne().isPlayingDaJiangType())
                {  //比赛场：大奖赛
                    Lib.SceneManager.GetOne().LoadScene("BuyuDaJiang");
                }
                else if (Game.GetOne().isPlayingDuiKangType())
                {   //比赛场：对抗赛
                    Lib.SceneManager.GetOne().LoadScene("BuyuRace");
                }
                else if(Game.GetOne().isPlayingJuLong()||Game.GetOne().isPlayingBingJing())
                {   //矩龙
                    Lib.SceneManager.GetOne().LoadScene("BuyuPet");
                }
                else
                {   //普通房
                    Lib.SceneManager.GetOne().LoadScene("Buyu");
                }
                // After a successful entry, a game server close exits the round through
                // Director.ExitRoundGame. The DaJiang, race and Pk2DanTou self-leave handlers set
                // this callback back to null.
                GameServerClose.OnGameServerCloseCallback = Director.ExitRoundGame;
            }
            else
            {
                // On failure no scene is loaded; the loading window is closed with arguments 0 and
                // 75.
                Window_Loading.OnClose(0,75);
            }
        }
        private void Proc_GET_TABLE_INFO_ARRAY_RESPONSE(byte[] response, int length)
        {
            // Each byte of the payload is one table id. The panel is only updated if it exists.
            List<byte> tableIdList = NetUtil.BytesToStructs<byte>(response, 0, typeof(byte));
            if (BossZhuanChangePanel.GetOne() != null)
            {
                BossZhuanChangePanel.GetOne().SetTableList(tableIdList);
            }
        }
        // 用户进入游戏
        private void ProcDeskUserList(byte[] response, int length)
        {
            // The payload is the full roster of the desk, so the local user map is emptied and
            // rebuilt from it before Director.Start. Each listed user gets a VIP arrival banner
            // queued on GlobalTaskQueue with argument 3, not shown at once.
            UserData.UserMap.Clear();
            List<UserGameInfo> userInfoArray = NetUtil.BytesToStructs<UserGameInfo>(response, 0, typeof(UserGameInfo));
            foreach (UserGameInfo userInfo in userInfoArray)
            {
                User user = User.GetInstance(userInfo.userId, true);
                user.SetUserInfo(userInfo);
                Lib.GlobalTaskQueue.AddTask(()=>TopVipComing.Show(userInfo.vipLevel, userInfo.nick, userInfo.userId), 3);
				
            }

            Director.Start();

        }
        // 新玩家进入游戏
        private void ProcNewComer(byte[] response, int length)
        {
            // Only other players are expected here; a record carrying the local player's id throws
            // before the user map is touched.
            UserGameInfo userInfo = NetUtil.BytesToStruct<UserGameInfo>(response);
            if (userInfo.userId == UserInfo.Role.Id)
            {
                throw new Exception(" 服务端发错包 新来用户是自己  ");
            }
            User user = User.GetInstance(userInfo.userId, true);
            user.SetUserInfo(userInfo);
            // Unlike the roster handler, the seats are redrawn and the banner is shown
            // immediately.
            Director.RefreshUserPitModel();
            TopVipComing.Show(userInfo.vipLevel, userInfo.nick, userInfo.userId);
        }
        /// <summary>
        /// Handles leave reports in normal rooms. Both branches act only while a fishing round is
        /// running, so a report arriving outside a round changes nothing.
        /// </summary>
        private void Proc_REPORT_USER_LEAVE_TABLE(byte[] response, int length)
        {

            UserMessage cmd = NetUtil.BytesToStruct<UserMessage>(response);
            DebugLog.Info("其他人离开游戏 " + cmd.userId);
            if (cmd.userId == UserInfo.Role.Id)
            {
                if (Main.IsBuyuGaming())
                {
                    Director.ExitRoundGame();
                    // With an auto-jump flag set, the round is still exited but the common
                    // self-leave follow-up is skipped.
                    if(!autoJumpTo30&&!autoJumpTo300)
                        COMMON_FUNCTION_ReportUserLeaveTableSelf();
                }
            }
            else
            {
                if (Main.IsBuyuGaming())
                {
                    // For another player, the player's JixieXiao entries, bullets and user record
                    // are cleared before seats are redrawn, so nothing stays on screen with the
                    // removed owner.
                    JixieXiao.ClearByUser(cmd.userId);
                    Bullet.KillByOwnerId(cmd.userId);
                    UserData.Remove(cmd.userId);
                    Director.RefreshUserPitModel();
                }
            }
        }
        /// <summary>
        /// Unlike the normal-room version, a self-leave here clears the close callback and loads
        /// the main scene. It only does so while the race state is not finished, which
        /// Proc_REPORT_RACE_OVER sets before leaving the server.
        /// </summary>
        private void Proc_DaJiang_REPORT_USER_LEAVE_TABLE(byte[] response, int length)
        {

            UserMessage cmd = NetUtil.BytesToStruct<UserMessage>(response);
            DebugLog.Info("其他人离开游戏 " + cmd.userId);
            if (cmd.userId == UserInfo.Role.Id)
            {
                if (DaJiangInGamePanel.GetOne().raceState != DaJiangState.finished)
                {
                    if (Main.IsBuyuGaming())
                    {
                        Director.ExitRoundGame();
                        GameServerClose.OnGameServerCloseCallback = null;
                        Lib.SceneManager.GetOne().LoadMainScene();
                    }
                }
            }
            else
            {
                if (Main.IsBuyuGaming())
                {
                    Bullet.KillByOwnerId(cmd.userId);
                    UserData.Remove(cmd.userId);
                    Director.RefreshUserPitModel();
                }
            }
        }
        // 发鱼
        void Proc_REPORT_SEND_FISH(byte[] response, int length)
        {
            // Creates fish sent by the server and raises boss warnings.
            CMDSSendFish cmd = NetUtil.BytesToStruct<CMDSSendFish>(response);
            // During the newbie guide, fish types 200 and above are dropped before any banner or
            // fish is made.
            if(NewbieGuide.GetNewbieState()&&cmd.type>=200)
                return;
            List<FishPathPoint> path = FishPath.getPath(cmd.pathId);
            // Types 401 to 403 queue a warning banner on GlobalTaskQueue with argument 5 rather
            // than showing it at once.
            if (cmd.type == 402 || cmd.type == 401 || cmd.type == 403)
            {
                Lib.GlobalTaskQueue.AddTask(delegate() { BossLaiXi.Show((FishType)cmd.type, false); }, 5);
            }
            // Types 404 to 406 request the boss leave time and show the banner immediately with
            // true. The answer comes back at key 280 and feeds BossCountDownPanel.
            if (cmd.type == 404 || cmd.type == 405 || cmd.type == 406)
            {
                RequestSender.Send_GET_BOSS_LEAVE_TIME_REQUEST();
                BossLaiXi.Show((FishType)cmd.type, true);
            }

            // 机械boss
            if (cmd.type == 450)
            {
                // Type 450 also opens the boss panel with the fish's time value.
                JiXieBossPanel.GetOne().JixieBossShow(cmd.time);
            }

            // Every fish that passed the newbie filter is created, boss types included. The path
            // is looked up by pathId and the three offsets become a Vector3.
            FishBase.Create(cmd.id, cmd.type, cmd.time, path, new Vector3(cmd.pathOffsetX, cmd.pathOffsetY, cmd.pathOffsetZ), cmd.pathDelay, cmd.item, cmd.pathType, cmd.pathId);
        }
          // 服务器周期性更新各种炮的枚举类型
        void Proc_REPORT_CANNON_TYPE_ARRAY(byte[] response, int length)
        {
            // Stores the cannon type list and the field base score in GameCommon, then backdates
            // the last wave time.
            EnterGameConfig cmd = NetUtil.BytesToStruct<EnterGameConfig>(response);
            GameCommon.BulletTypeArray = cmd.cannons;
            GameCommon.FieldBaseScore = cmd.baseGold;
            // A negative elapsed time is replaced by 7 seconds.
            if(cmd.wavePastTime<0)
                cmd.wavePastTime = 7;                      //设置默认的超时时间
            // Seconds are multiplied by TimeSpan.TicksPerSecond (10,000,000). With 7 that gives
            // 70,000,000 ticks, and lastWaveTime is placed that far before the local clock, as if
            // the wave had started 7 seconds ago.
            WaterWave.lastWaveTime = ServerTime.GetOne().GetLocalTimeTick() - (long)(cmd.wavePastTime * TimeSpan.TicksPerSecond);
        }
        /// <summary>
        /// The server asks for a time check. The reply arrives at key 204 and
        /// Proc_TIME_CHECK_RESPONSE passes it to ServerTime.TimeSycn.
        /// </summary>
        void Proc_REPORT_NEED_TIME_CHECK(byte[] response, int length)
        {
            RequestSender.Send_TIME_CHECK_REQUEST();
        }
        void Proc_TIME_CHECK_RESPONSE(byte[] response, int length)
        {
            CMDSTimeCheck cmd = NetUtil.BytesToStruct<CMDSTimeCheck>(response);
            ServerTime.TimeSycn(cmd);
        }
       

        /// <summary>
        /// Has no body; the visible cannon change comes through the report at key 210.
        /// </summary>
        void Proc_CHANGE_CANNON_RESPONSE(byte[] response, int length)
        {
        }
        /// <summary>
        /// Writes the cannon id both to the user model and to the cannon view, then redraws the
        /// cannon sprite with argument 0.
        /// </summary>
        void Proc_REPORT_USER_CANNON_TYPE(byte[] response, int length)
        {
            CMDSChangeCannon cmd = NetUtil.BytesToStruct<CMDSChangeCannon>(response);
            User.GetInstance(cmd.userId, false).CurrCannonId = cmd.cannonId;//切换炮台

            Pao.GetUserPao(cmd.userId).SetCannonId(cmd.cannonId).ChangePaoSprite(0);


        }


        void Proc_CHANGE_CANNONBULLET_RESPONSE(byte[] response, int length)
        {
        }
        /// <summary>
        /// For any user, the model's bullet type, the cannon's bet score and its sprite are
        /// updated. Lock tips and power warnings are shown only for the local player.
        /// </summary>
        void Proc_REPORT_USER_CANNONBULLET_TYPE(byte[] response, int length)
        {

            CMDSChangeCannonBullet cmd = NetUtil.BytesToStruct<CMDSChangeCannonBullet>(response);
            User.GetInstance(cmd.userId, false).CurrBulletType = cmd.bulletType;

            Pao.GetUserPao(cmd.userId).UpdateBulletTypeScore(cmd.bulletType);
            Pao.GetUserPao(cmd.userId).ChangePaoSprite(0);

            if (cmd.userId == User.Role.Id)
            {
                // Each report for the local player leaves the unlock tip panel matching isLock:
                // shown when set, closed otherwise.
                if (cmd.isLock)
                    UnlockCannonTipsPanel.Show();
                else
                    UnlockCannonTipsPanel.Close();
            }

            // Bullet types above 9 show the power tip, with false in DuiKang and true in
            // Pk2DanTou. For example, type 10 in DuiKang gives Show(false), while type 9 gives
            // nothing.
            if (cmd.userId == User.Role.Id && Game.GetOne().isPlayingDuiKangType() && cmd.bulletType > 9)
            {
                WidgetPaoUpTips.Show(false);   //由于对抗赛机炮伤害太高，所以添加提示框
            }

            if ( cmd.userId == User.Role.Id && Game.GetOne().isPlayingPk2DanTouType() && cmd.bulletType > 9)
            {
                WidgetPaoUpTips.Show(true);   //由于对抗赛机炮伤害太高，所以添加提示框
            }

        }
        /// <summary>
        /// Any fire failure opens Window_JiuJiJin.LowMoney; the response body is not decoded.
        /// </summary>
        void Proc_FIRE_FAIL_RESPONSE(byte[] response, int length)
        {
            DebugLog.Info("开炮失败 ");
            Window_JiuJiJin.LowMoney();
        }
        private void Proc_REPORT_SEND_BULLET(byte[] response, int length)
        {
            // For any shooter, the bet score, current bullet type and gold are updated first.
            CMDSSendBullet cmd = NetUtil.BytesToStruct<CMDSSendBullet>(response);

            SOLMEREN.Lib.YLog.Error(new object[] { " Proc_REPORT_SEND_BULLET  " +cmd.userId});
            
            //跟新炮弹花费
            Pao.GetUserPao(cmd.userId).UpdateBulletTypeScore(cmd.bulletType);
            User.GetInstance(cmd.userId, false).CurrBulletType = cmd.bulletType;

            User.GetInstance(cmd.userId, false).Gold = cmd.userScore;

            // Only other players' bullets are queued on their cannon for display; the local
            // player's bullets are not queued here.
            if (cmd.userId != User.Role.Id)
            {
                Pao.GetUserPao(cmd.userId).AddWaitingBullet(cmd);
                //比赛场更新积分
                if(Game.GetOne().isPlayingDaJiangType())
                {
                    // In DaJiang the score slot shows race points (userJifen) instead of gold. In
                    // DaJiang and DuiKang the diamond slot shows bullets left.
                    Pao.GetUserPao(cmd.userId).UpdateScore(cmd.userJifen);
                }
                else
                {
                    Pao.GetUserPao(cmd.userId).UpdateScore(cmd.userScore);
                }        

                //比赛场 更新剩余子弹信息
                if (Game.GetOne().isPlayingDaJiangType() || Game.GetOne().isPlayingDuiKangType())
                {
                    Pao.GetUserPao(cmd.userId).UpdateDiamond(cmd.leaveBulletCount);   
                }

            }
            else
            {
                //更新对抗赛剩余子弹的数量
                if (RacePanel.GetOne())
                {
                    // For the local player, whichever race panels exist are updated; if both
                    // exist, both get the bullet count.
                    RacePanel.GetOne().SetCurrBulletNum(cmd.leaveBulletCount);
                }

                //更新大奖赛剩余子弹的数量
                if (DaJiangInGamePanel.GetOne())
                {
                    // The own cannon's diamond slot is reset to the user's stored Diamond value
                    // before the DaJiang panel gets bullets left and the score.
                    Pao.GetUserPao(cmd.userId).UpdateDiamond((int)User.GetInstance(cmd.userId, false).Diamond);
                    DaJiangInGamePanel.GetOne().SetCurrBulletNum(cmd.leaveBulletCount);
                    DaJiangInGamePanel.GetOne().SetCurrentScore(cmd.userJifen);
                }
            }
            
            
            
        }
        private void Proc_REPORT_BULLET_COLLISION(byte[] response, int length)
        {
        }
        private void Proc_REPORT_FISH_COLLISION(byte[] response, int length)
        {
        }
        /// <summary>
        /// Applies a group catch: kills fish, sets the shooter's score and adjusts the local
        /// player's gold display.
        /// </summary>
        private void Proc_REPORT_CATCH_FISH_GROUP(byte[] response, int length)
        {
            CMDSCatchFishGroup cmd = NetUtil.BytesToStruct<CMDSCatchFishGroup>(response);
            // Gold is summed only for fish still present locally; ids not found are skipped.
            // Catches of 100 and 200 give 300.
            long totalCoin = 0;
            //寻找monobehaviour
            for (int i = 0; i < cmd.count; ++i)
            {
                FishBase fish = FishBase.GetOne(cmd.fishes[i].fishId);
                if (fish != null)
                {
                    totalCoin += cmd.fishes[i].catchGold;
                    fish.FishDead(cmd.fishes[i], cmd.userId);

                    // Once a fish reports a DanTou death, the total becomes that fish's DanTou
                    // gold and the loop stops, so later entries are neither counted nor killed.
                    // With 100, 200 and then a DanTou fish reporting 5000, totalCoin ends at 5000.
                    if(fish.GetIsDantouDead())
                    {  
                        //身上已经计算个数了，只有首领才会带个ui
                        totalCoin = fish.GetDantouDeadGold();
                        break;
                    }
                }
            }

            // The server score is applied for any user, whether or not any fish was found.
            User.GetInstance(cmd.userId, false).Gold = cmd.userScore;
            if (cmd.userId == User.Role.Id)
            {
                // For the local player, OutsideGold rises by the caught amount now, and a task
                // queued with argument 3 takes the same amount off again, so the increase is
                // temporary.
                User.GetInstance(cmd.userId, false).BaseInfo.OutsideGold += totalCoin;
                Lib.GlobalTaskQueue.AddTask(delegate()
                {
                    UserInfo.Role.OutsideGold -= totalCoin;
                }, 3);
            }

            if (cmd.userId == User.Role.Id)
            {
                UserInfo.Role.shell = cmd.userDiamond;
            }
            //在大奖赛，对抗赛中将钻石池转换为剩余子弹数量
            if (!Game.GetOne().isPlayingDaJiangType() && !Game.GetOne().isPlayingDuiKangType())
            {
                // Outside DaJiang and DuiKang the diamond slot shows userDiamond; in those modes
                // it keeps showing bullets left.
                Pao.GetUserPao(cmd.userId).UpdateDiamond(cmd.userDiamond);
            }



        }

        /// <summary>
        /// Coroutine that waits two seconds of scaled Unity time, then sets the cannon's gain
        /// display. It runs only when started through a MonoBehaviour's StartCoroutine.
        /// </summary>
        IEnumerator lateSetGain(Pao pao, long totalCoin)
        {
            yield return new WaitForSeconds(2);
            pao.SetGainCoin(totalCoin);
        }


        /// <summary>
        /// A scene change shows the fish tide banner and switches the water scene; the payload is
        /// not decoded.
        /// </summary>
        private void Proc_REPORT_CHANGE_SCENE(byte[] response, int length)
        {
            YuChaoLaiLin.Show();
            WaterWave.ChangeScene();
        }

        private void Proc_REPORT_ENERGY_CANNON(byte[] response, int length)
        {
            ReportChangeEnergyCannon cmd = NetUtil.BytesToStruct<ReportChangeEnergyCannon>(response);
            // Only the value 1 turns the energy cannon on; any other value turns it off. The
            // berserk mark is shown or removed only for the local player.
            bool isEnergeCannon = (cmd.energyCannon == 1 ? true : false);
            Pao.GetUserPao(cmd.userId).SetEnergyCannon(isEnergeCannon);
            if (cmd.userId == User.Role.Id)
            {
                if (isEnergeCannon)
                {
                    KuangBaoZi.Show();
                }
                else
                {
                    KuangBaoZi.Destroy();
                }
            }
        }
        void Proc_LOCK_FISH_RESPONSE(byte[] response, int length)
        {
            // Records a fish lock for a user and shows the aim.
            LockFish cmd = NetUtil.BytesToStruct<LockFish>(response);
            // A fishId of -1 means a lock without a target: no aim is shown, and the local player
            // gets the unlock tip with true. Otherwise the aim is attached and the id is kept in
            // cacheLockFishId.
            if (cmd.fishId== -1)
            {
                if (cmd.userId == UserInfo.Role.Id) { GameTipsPanel.Show((int)GameTipsPanel.TipsType.UnLock, 20, true); }
            }
            else
            {
                Aim.Show((int)cmd.fishId, cmd.userId);
                if (cmd.userId == UserInfo.Role.Id)
                {
                    GameTipsPanel.Show((int)GameTipsPanel.TipsType.UnLock, 20);
                }
                User.GetInstance(cmd.userId, false).cacheLockFishId=cmd.fishId;
            }

            // lockType 103 and 104 set two separate big-lock flags on both the user and the
            // cannon; UnlockFish clears both.
            if(cmd.lockType == 103)
            {
                User.GetInstance(cmd.userId, false).isBigLocked = true;
                Pao.GetUserPao(cmd.userId).SetBigLock(true);
            }
            else if(cmd.lockType == 104)
            {
                User.GetInstance(cmd.userId, false).isBigLocked2 = true;
                Pao.GetUserPao(cmd.userId).SetBigLock2(true);
            }


            // Both cases end in the locked state. With fishId -1, lockFishId becomes -1, the same
            // target-less lock that Proc_USE_LOCK_ITEM_RESPONSE sets when no cached fish exists.
            User.GetInstance(cmd.userId, false).IsLocked = true;
            User.GetInstance(cmd.userId, false).lockFishId = (int)cmd.fishId;

        }
        void Proc_UNLOCK_FISH_RESPONSE(byte[] response, int length)
        {
            LockFish cmd = NetUtil.BytesToStruct<LockFish>(response);
            UnlockFish(cmd.userId);
        }
        /// <summary>
        /// Reverses every field Proc_LOCK_FISH_RESPONSE can set: the lock flag, the target id (back
        /// to -1), the aim and both big-lock flags on user and cannon. It is public, unlike the
        /// packet handlers.
        /// </summary>
        public void UnlockFish(uint userId)
        {
            User.GetInstance(userId,false).IsLocked = false;
            User.GetInstance(userId, false).lockFishId = -1;
            Aim.HideAim(userId, true);
            if (userId == UserInfo.Role.Id) { GameTipsPanel.Show((int)GameTipsPanel.TipsType.UnLock, 1, false); }

            User.GetInstance(userId, false).isBigLocked = false;
            User.GetInstance(userId, false).isBigLocked2 = false;
            Pao.GetUserPao(userId).SetBigLock(false);
            Pao.GetUserPao(userId).SetBigLock2(false);
        }
        void Proc_REPORT_FISH_APPEAR(byte[] response, int length)
        {

            FishAppear cmd = NetUtil.BytesToStruct<FishAppear>(response);
            // GetOne is called only for its side effect of showing the notice; its return value is
            // dropped.
            FishNotice.GetOne(cmd.fishType, cmd.fishMsg);
        }
        void Proc_REPORT_LOCK_SCREEN(byte[] response, int length)
        {
            CMDSLockScreen cmd = NetUtil.BytesToStruct<CMDSLockScreen>(response);
            // isLock freezes or unfreezes all fish. The freeze effect appears only when locking;
            // unlocking shows nothing extra.
            FishBase.FreezeAllFishes(cmd.isLock);
            if (cmd.isLock)
            {
                BingDong.Show();
            }
        }

        // 比赛场：对抗赛 
        void Proc_Race_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            // Loads fish paths, then requests a time check, race info and the reward list. Their
            // replies arrive at keys 204, 4 and 6.
            DebugLog.Info("=========Proc_Race_SELECT_GAME_SERVER_RESPONSE=============");
            FishPath.LoadPathData();
            RequestSender.Send_TIME_CHECK_REQUEST();
            //去请求赛程信息
            RequestSender.Send_GET_RACE_INFO_REQUEST();

            //去请求奖励信息
            RequestSender.Send_GET_RACE_REWARD_ARRAY_REQUEST();

            // A reconnect consumes the isChongLian flag and leaves the waiting and loading windows
            // alone; a first connect closes them.
            if (UserInfo.isChongLian)
            {
                UserInfo.isChongLian = false;
            }
            else
            {
                Window_Waiting.Close();
                Window_Loading.OnClose(0,75);
            }
        }

        void Proc_GET_RACE_INFO_RESPONSE(byte[] response, int length)
        {
            // The race info is always stored in BaoMingPanel.CurrentRaceInfo. Outside a round the
            // signup panel refreshes; during a round the race panel, if present, refreshes its
            // bullet info.
            SManRenRaceInfo cmd = NetUtil.BytesToStruct<SManRenRaceInfo>(response);

            DebugLog.Info("=比赛信息-------回包");
            DebugLog.Info("=比赛信息-------回包" + cmd.signUpGold);
            DebugLog.Info("=比赛信息-------回包" + cmd.name);
            DebugLog.Info("=比赛信息-------回包" + cmd.peopleNum);
            DebugLog.Info("=比赛信息-------回包" + cmd.limitBulletCount);
            BaoMingPanel.CurrentRaceInfo = cmd;



            if (!Main.IsBuyuGaming())
            {
                //更新信息
                BaoMingPanel.GetOne().UpdateRaceInfo();
            }
            else if(RacePanel.GetOne()!=null)
            {
                //更新信息
                RacePanel.GetOne().UpdateBulletNumInfo();
            }
            

        }

        void Proc_GET_RACE_REWARD_ARRAY_RESPONSE(byte[] response, int length)
        {
            // The reward list is stored even during a round, but the signup panel is refreshed
            // only outside one.
            List<SRaceReward> listRewardsIntro = NetUtil.BytesToStructs<SRaceReward>(response, 0, typeof(SRaceReward));
            BaoMingPanel.rewardList = listRewardsIntro;

            if (!Main.IsBuyuGaming())
            {
                //更新信息
                BaoMingPanel.GetOne().UpdateAward();
            }
        }

        void Proc_REPORT_CUR_RACE_PEOPLE_NUM(byte[] response, int length)
        {
            // The payload is a single int, handed to the waiting panel if it is open.
            int curNum = NetUtil.BytesToStruct<int>(response);

            BaoMingWatingPanel mwath = BaoMingWatingPanel.GetOne();
            if (mwath != null)
            {
                mwath.SetCurrentUser(curNum);
            }
        }

        void Proc_SIGNUP_RACE_RESPONSE(byte[] response, int length)
        {
            // On success the signup panel, if open, switches to signed up. A failure shows the
            // server reason in a toast even when the panel is closed.
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            DebugLog.Info("报名-回包" + cmd.isSuccessed);
            if (cmd.isSuccessed)
            {
                if(BaoMingPanel.GetOne()!=null)
                    BaoMingPanel.GetOne().SetStateSignedUp();
            }
            else
            {
                MessageToast.Show("报名失败 : " + cmd.reason);
            }
        }

        void Proc_QUIT_RACE_RESPONSE(byte[] response, int length)
        {
            // A failure is not shown to the player; only success changes the panel.
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            DebugLog.Info("退赛-回包" + cmd.isSuccessed);
            if (cmd.isSuccessed)
            {
                if (BaoMingPanel.GetOne()!=null)
                    BaoMingPanel.GetOne().SetStateQuited();
            }
        }

        /// <summary>
        /// Race start and end are registered at keys 12 and 13 but have no handling.
        /// </summary>
        void Proc_REPORT_USER_RACE_START(byte[] response, int length)
        {

        }
        void Proc_REPORT_USER_RACE_END(byte[] response, int length)
        {

        }

        void Proc_GET_RACE_LEAVE_TIME_RESPONSE(byte[] response, int length)
        {
            // The seconds are cast to int before reaching the rank panel, which is updated only
            // when open.
            SLeaveTime cmd = NetUtil.BytesToStruct<SLeaveTime>(response);
            RankListPanel rk = RankListPanel.GetOne();
            if (rk != null)
            {
                rk.SetRemainTime((int) cmd.seconds);
            }
            DebugLog.Info("-==" + "时间更新收包 " + cmd.seconds);

        }

        void Proc_GET_RACE_RANK_ARRAY_RESPONSE(byte[] response, int length)
        {
            // Every rank entry is logged before the list goes to the rank panel.
            List<SRaceRank> listRank = NetUtil.BytesToStructs<SRaceRank>(response, 0, typeof(SRaceRank));
            foreach (SRaceRank one in listRank)
            {
                DebugLog.Info("=============  cmd.nick " + one.nick);
                DebugLog.Info("=============  cmd.leaveBulletCount " + one.leaveBulletCount);
                DebugLog.Info("=============  cmd.raceGold " + one.raceGold);
            }
            RankListPanel rk = RankListPanel.GetOne();
            if (rk != null)
            {
                rk.SetRankList(listRank);
            }

        }

        void Proc_REPORT_RACE_RESULT(byte[] response, int length)
        {
            //赛程结束了
            List<SReportRaceResult> listRaceResult = NetUtil.BytesToStructs<SReportRaceResult>(response, 0, typeof(SReportRaceResult));
            // The result is shown only when the list is non-empty and its first entry has a
            // positive rank and user id. The race is then marked finished before the award view
            // opens.
            if (listRaceResult.Count > 0)
            {
                if (listRaceResult[0].rank > 0)
                {
                    if (listRaceResult[0].userId > 0)
                    {
                        RacePanel.GetOne().raceState = RaceState.finished;
                        RacePanel.GetOne().raceAward.Show(listRaceResult);
                    }
                }
            }
        }
        /// <summary>
        /// A race self-leave exits the round and clears the close callback, but unlike DaJiang it
        /// does not load the main scene.
        /// </summary>
        void Proc_REPORT_USER_LEAVE_TABLE_RACE(byte[] response, int length)
        {
            DebugLog.Info("====Proc_REPORT_USER_LEAVE_TABLE_RACE ");

            UserMessage cmd = NetUtil.BytesToStruct<UserMessage>(response);
            if (cmd.userId == UserInfo.Role.Id)
            {
                if (Main.IsBuyuGaming())
                {
                    Director.ExitRoundGame();
                    GameServerClose.OnGameServerCloseCallback = null;
                }
            }
            else
            {
                if (Main.IsBuyuGaming())
                {
                    UserData.Remove(cmd.userId);
                    Director.RefreshUserPitModel();
                    Bullet.KillByOwnerId(cmd.userId);
                }
            }
        }

        void Proc_USE_LOCK_ITEM_RESPONSE(byte[] response, int length)
        {
            // The bag is refreshed before the result check, so item counts update on failure too.
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            if (cmd.isSuccessed==false) { MessageToast.Show(cmd.reason); return; }

            //如果有要锁定的鱼，那么锁定
            if (FishBase.fishMap.ContainsKey(User.Role.cacheLockFishId))
            {
                // If the last fish the player locked (cacheLockFishId) still exists, a new lock
                // request is sent and the lock state arrives later through key 222. Otherwise the
                // player is locked at once with no target, lockFishId -1.
                RequestSender.Send_LOCK_FISH_REQUEST(User.Role.cacheLockFishId);
            }
            else//没有要锁定的鱼，那么直接锁定
            {
                GameTipsPanel.Show((int)GameTipsPanel.TipsType.UnLock, 1, true);
                User.Role.IsLocked = true;
                User.Role.lockFishId = -1;
            }
        }

        void Proc_REPORT_USE_LOCK_ITEM(byte[] response, int length)
        {
            DebugLog.Info("=-------Proc_REPORT_USE_LOCK_ITEM");
        }

        /// <summary>
        /// Like the lock item, the freeze, bomb and call-fish item responses refresh the bag first
        /// and show the server reason on failure.
        /// </summary>
        void Proc_USE_FREEZE_ITEM_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            DebugLog.Info("=-------Proc_USE_FREEZE_ITEM_RESPONSE");
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            if (cmd.isSuccessed == false) { MessageToast.Show(cmd.reason); return; }
        }

        void Proc_REPORT_USE_FREEZE_ITEM(byte[] response, int length)
        {
            DebugLog.Info("=-------Proc_REPORT_USE_FREEZE_ITEM");
        }

        void Proc_USE_BOMB_ITEM_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            DebugLog.Info("=-------Proc_USE_BOMB_ITEM_RESPONSE炸弹");
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            if (cmd.isSuccessed == false) { MessageToast.Show(cmd.reason); return; }
        }

        /// <summary>
        /// The payload is not decoded; the explosion is shown at a fixed point.
        /// </summary>
        void Proc_REPORT_USE_BOMB_ITEM(byte[] response, int length)
        {
            DebugLog.Info("=-------Proc_REPORT_USE_BOMB_ITEM   炸弹");

            //测试，先固定爆炸点
            HeDan.Show(new Vector3(960, 540));
        }

        void Proc_USE_CALLFISH_ITEM_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
			DebugLog.Info("=-------Proc_USE_CALLFISH_ITEM_RESPONSE回音螺");
			PackSender.Send_CMD_GET_BAGITEM_REQ();
            if (cmd.isSuccessed == false) { MessageToast.Show(cmd.reason); return; }
        }

        void Proc_REPORT_USE_CALLFISH_ITEM(byte[] response, int length)
        {
            UserMessage cmd = NetUtil.BytesToStruct<UserMessage>(response);

            // Records who used the call-fish item in FishBase.lastCallFishUserId; the report at
            // key 257 writes the same field.
            FishBase.lastCallFishUserId = cmd.userId;
            DebugLog.Info("=-------Proc_REPORT_USE_CALLFISH_ITEM  回音螺");
        }

        void Proc_REPORT_SKILL_CATCH_FISH_LIST(byte[] response, int length)
        {

            // Kills a group of fish for a skill, picking the death effect by type.
            SkillCatchFishList cmd = NetUtil.BytesToStruct<SkillCatchFishList>(response);
           
            FishBase mainFish = FishBase.GetOne(cmd.fishId);
            // Except for type 1, a missing main fish ends the handler. So types 2, 3 and 4 reach
            // the code below with mainFish set, while type 1 may go on with mainFish null and ends
            // in the bomb branch.
            if (cmd.type != 1 && mainFish == null)
            {
                return; //地图重切了
            }
            if (mainFish != null)
            {
                // The main fish gets zero extra death delay and the total gold, and its iTween
                // component is removed.
                mainFish.AddDeadDelayTime(0);
                DebugLog.Info("==========mainfish 总钱数==========" + cmd.totalGold);
                mainFish.SetMainFishTotalGold(cmd.totalGold);                //暂时先用这个鱼的引用显示特效
                // 停止主鱼的运动
                UnityEngine.Object.Destroy(mainFish.GetComponent("iTween"));
            }
            DebugLog.Info("=-------Proc_REPORT_SKILL_CATCH_FISH_LIST  死一群鱼 " + cmd.type + " " + cmd.fishId + " " + cmd.totalGold);

            // Types 2 and 3 mark each caught fish for the electric death, stop it and collect its
            // local position; ids not found locally are skipped. The lightning chain runs from the
            // main fish to those positions.
            if (cmd.type == 2 || cmd.type ==3)
            {
                List<Vector3> linkedFish = new List<Vector3>();
                //死亡全屏特效  //排除主鱼
                foreach (int id in cmd.catchFishes)
                {
                    FishBase fish = FishBase.GetOne(id);
                    if (fish != null)
                    {
                        fish.SetDianManDead(true);
                        UnityEngine.Object.Destroy(fish.GetComponent("iTween"));

                        linkedFish.Add(fish.transform.localPosition);
                    }
                }
                if (cmd.type == 2)
                {
                    ShanDianLian.ShowMulti(mainFish.transform.localPosition, linkedFish.ToArray());
                }
                else
                {
                    ShanDianLian.ShowMulti(mainFish.transform.localPosition, linkedFish.ToArray());
                }
            }
            else if(cmd.type == 4)
            {
                // Type 4 acts on the main fish only: a DanTou death with totalGold and dantouMul,
                // plus one second of extra death delay.
                FishBase fish = FishBase.GetOne(cmd.fishId);
                if (fish != null)
                {
                    fish.SetDanTouDead(true,cmd.totalGold,cmd.dantouMul);
                    fish.AddDeadDelayTime(1f);
                    UnityEngine.Object.Destroy(fish.GetComponent("iTween"));
                }
            }
            else
            {
                //对于炸弹直接将鱼置为炸弹死亡
                foreach (int id in cmd.catchFishes)
                {
                    // Any other type, 1 included, gives each listed fish a bomb death with one
                    // second of delay and stops its iTween motion.
                    FishBase fish = FishBase.GetOne(id);
                    if (fish != null)
                    {
                        fish.SetZhaDanDead(true);
                        fish.AddDeadDelayTime(1f);
                        UnityEngine.Object.Destroy(fish.GetComponent("iTween"));

                    }
                }
            }
        }

        void Proc_USE_DANTOU_ITME_RESPONSE(byte[] response, int length)
        {
            //设置 全屏上方提示
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            // On failure the readied DanTou type is reset to 0. On success the DanTou tip is shown
            // with true and the cannon glow is turned on; Proc_USE_DANTOU_CATCH_FISH_RESPONSE
            // turns it off again.
            if (cmd.isSuccessed == false)
            {
                MessageToast.Show(cmd.reason);
                //去掉ui 中弹头贴图
                User.Role.readyDanTouType = 0;
            }
            else
            {
                GameTipsPanel.Show((int)GameTipsPanel.TipsType.DanTou, 100, true);
                //改变 炮的渲染大小
                Pao.GetRolePao().ShowJuGuangFx(true);
            }
            DebugLog.Info("=-------Proc_USE_DANTOU_ITME_RESPONSE  弹头");
        }

        void Proc_USE_DANTOU_CATCH_FISH_RESPONSE(byte[] response, int length)
        {
            DebugLog.Info("=-------Proc_USE_DANTOU_CATCH_FISH_RESPONSE  弹头");
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            // Failure leaves readyDanTouType and the glow unchanged. Success clears both and
            // refreshes the bag.
            if (cmd.isSuccessed == false)
            {
                MessageToast.Show("请点击黄金鱼使用");
            }
            else
            {
                //消除全屏上方提示
                GameTipsPanel.Show((int)GameTipsPanel.TipsType.DanTou, 100);
                //去掉ui 中弹头贴图
                User.Role.readyDanTouType = 0;
                //改变 炮的渲染大小
                Pao.GetRolePao().ShowJuGuangFx(false);
                //刷新背包
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
        }

        void Proc_REPORT_USE_DANTOU_ITEM(byte[] response, int length)
        {
            // Looks up the target fish by id and starts the DanTou effect on its game object for
            // the user and DanTou type given.
            DanTouCatchFish cmd = NetUtil.BytesToStruct<DanTouCatchFish>(response);
            DanTou.Show(FishBase.GetOne(cmd.fishId).gameObject, cmd.userId, cmd.dantouType);

            DebugLog.Info("=-------Proc_REPORT_USE_DANTOU_ITEM  弹头");
        }

        void Proc_REPORT_BOSS_SHIRENYU_APPEAR(byte[] response, int length)
        {
            // Boss arrival calls FishBase.Kuaidianpao, clears every bullet and resets the panel's
            // zhongtujinchang flag before the banner.
            FishBase.Kuaidianpao();
            Bullet.ClearAll();
            //机械boss特有的提示
            JiXieBossPanel.GetOne().zhongtujinchang = false;
            //机械boss来袭
            BossLaiXi.Show(FishType.Fish_JixieBoss, true);
        }

        void Proc_REPORT_CHANGE_FISH(byte[] response, int length)
        {
            // Shows the lost gold as a negative number, requests fresh user info, then casts the
            // fish with that id to JixieXiao and makes it bigger.
            ChangeFish cmd = NetUtil.BytesToStruct<ChangeFish>(response);
            MissDongHua.Show(cmd.userId, "-" + cmd.lostGold, 1f, 1);
            //重置金钱
            PackSender.GetUserInfo(true);
            //通知鱼, 变身
            ((JixieXiao)FishBase.GetOne(cmd.fishId)).ChangeBigger();

        }

        //机械boss死亡
        void Proc_REPORT_BOSS_SHIRENYU_DISAPPEAR(byte[] response, int length)
        {
            // The two disappear reports each call one panel method and decode nothing.
            JiXieBossPanel.GetOne().JixieBossHide();
        }
        //消失小的
        void Proc_REPORT_XIAO_SHIRENYU_DISAPPEAR(byte[] response, int length)
        {

            JiXieBossPanel.GetOne().JixieXiaoDisapear();
        }

        void Proc_REPORT_JINSHIRENYU_ADDGOLD(byte[] response, int length)
        {
            // Each record shows +gold and a coin flight from that user's cannon top to its coin
            // position. User info is requested once, after the loop.
            List<FishAddGold> listFishAddGold = NetUtil.BytesToStructs<FishAddGold>(response, 0, typeof(FishAddGold));
            foreach (FishAddGold one in listFishAddGold)
            {
                MissDongHua.Show(one.userId, "+" + one.gold, 2f, 0);
                JinbiFrame.showCoin(Pao.GetUserPao(one.userId).GetPaoUpPos(), Pao.GetUserPao(one.userId).GetCoinPositon(), 4, true, true);
            }
            //重置金钱
            PackSender.GetUserInfo(true);


        }

        //开始召唤鱼，显示使用技能时，技能和召唤时间
        void Proc_REPORT_START_CALLSRY(byte[] response, int length)
        {
            // CanCallBoss is switched on here and off in Proc_REPORT_END_CALLSRY, in both cases
            // only when the boss panel exists.
            if (JiXieBossPanel.GetOne() != null)
            {
                JiXieBossPanel.GetOne().CanCallBoss = true;
            }
        }

        //结束召唤鱼，隐藏使用技能时，技能和召唤时间
        void Proc_REPORT_END_CALLSRY(byte[] response, int length)
        {

            if (JiXieBossPanel.GetOne() != null)
            {
                JiXieBossPanel.GetOne().CanCallBoss = false;
            }

        }

        /// <summary>
        /// Only refreshes the bag; the result is not decoded.
        /// </summary>
        void Proc_USE_CALLSRY_ITEM_RESPONSE(byte[] response, int length)
        {

            PackSender.Send_CMD_GET_BAGITEM_REQ();
           
        }

        //有人使用了召唤螺
        void Proc_REPORT_USE_CALLSRY_ITEM(byte[] response, int length)
        {
            // Stores the caller in lastCallFishUserId, as the call-fish report does, then shows
            // the lamp effect for that user.
            UserMessage cmd = NetUtil.BytesToStruct<UserMessage>(response);
            FishBase.lastCallFishUserId = cmd.userId;
            ShenDengSRY.Show(cmd.userId);
           
        }
        void Proc_CLIENT_KILL_FISH_RESPONSE(byte[] response, int length)
        {
            // The payload is one long score, passed to step 6 of the newbie guide.
            long i64fullscore = NetUtil.BytesToStruct<long>(response);
            NewbieGuide.Step6(i64fullscore);
        }

        void Proc_CLIENT_KILL_BOSS_RESPONSE(byte[] response, int length)
        {
            // Flies coins from the origin to the local cannon, shows the score over it and
            // completes the boss guide step.
            long i64fullscore = NetUtil.BytesToStruct<long>(response);
            JinbiFrame.showCoin(Vector3.zero, Pao.GetRolePao().transform.localPosition, 5, true, true);
            ScorePanel.GetOne(UserInfo.Role.Id, Pao.GetRolePao().GetPaoUpPos(), i64fullscore, "奖金鲨鱼", 1);
            Window_BeginnerGuide.GetOne().OnFinishBossDaoDanGuide();
        }
        void Proc_REPORT_USER_CHOUJIANG(byte[] response, int length)
        {
            CaijinChoujiang_OtherUser cmd = NetUtil.BytesToStruct<CaijinChoujiang_OtherUser>(response);
            // Shows other players' lottery draws only; the local player's own draw is ignored
            // here.
            if (cmd.userId != User.Role.Id)
            {
                ChouJiangZhong.Show(cmd);
            }
        }
        void Proc_EXCHANGE_LONGjING_RESPONSE(byte[] response, int length)
        {
            // A negative value means the exchange failed. Otherwise the same long sets both
            // MoJingNum and the local player's Gold, then the bag is refreshed.
            long i64FenShu = NetUtil.BytesToStruct<long>(response);
            if (i64FenShu < 0)
            {
                MessageToast.Show("兑换失败！");
                return;
            }
            Singleton<MoJingModel>.Instance.MoJingNum = i64FenShu;
            User.Role.Gold = i64FenShu;
            MessageToast.Show("兑换成功！");
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }
        void Proc_EXCHANGE_DANTOU_FROM_LONGJING_RESPONSE(byte[] response, int length)
        {
            // Same rules as the exchange above, and afterwards it resets the start button of the
            // BingJing transform window if that window is open.
            long i64FenShu = NetUtil.BytesToStruct<long>(response);
            if (i64FenShu < 0)
            {
                MessageToast.Show("兑换失败！");
                return;
            }
            Singleton<MoJingModel>.Instance.MoJingNum = i64FenShu;
            User.Role.Gold = i64FenShu;
            MessageToast.Show("兑换成功！");
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            if (Window_BingJingTransform.GetOne() != null)
            {
                Window_BingJingTransform.GetOne().SetBtuStart(null);
            }
        }

        //有世界boss来袭
        void Proc_WorldBossComeNotifyRep(byte[] response, int length)
        {
            // Hands the notice to WordBossMessage, then copies isHasBoss into the static
            // mIsHasBoss flag.
            WorldBossComeNotify cmd = NetUtil.BytesToStruct<WorldBossComeNotify>(response);
            MonoSingleton<WordBossMessage>.Instance.WorldBossComeNotify(cmd);
            WordBossMessage.mIsHasBoss = cmd.isHasBoss;
        }

        //世界boss来了
        void Proc_WorldBossComeRep(byte[] response, int length)
        {
            WorldBossCome cmd = NetUtil.BytesToStruct<WorldBossCome>(response);
            // The flag is set before the come and reward panel calls.
            WordBossMessage.mIsHasBoss = true;
            MonoSingleton<WordBossMessage>.Instance.WorldBossCome(cmd);
            MonoSingleton<WordBossMessage>.Instance.ShowRenYuWangHouPanel(cmd.rewardRate);
        }

        //返回 世界boss血量
        void Proc_ReportWorldBossHP(byte[] response, int length)
        {
            ReportWorldBossHP cmd = NetUtil.BytesToStruct<ReportWorldBossHP>(response);
            // curHP is cast to long for the blood bar.
            MonoSingleton<WordBossMessage>.Instance.SetXueTiaoNum((long)cmd.curHP);
        }

        //返回 世界boss死了
        void Proc_ReportWorldBossLeave(byte[] response, int length)
        {
            ReportWorldBossLeave cmd = NetUtil.BytesToStruct<ReportWorldBossLeave>(response);

            // Type 5 leaves mIsHasBoss as it was and every other type clears it; WorldBossLeave
            // receives the packet in all cases.
            if(cmd.type!=5)
            {
                WordBossMessage.mIsHasBoss = false;
            }

            MonoSingleton<WordBossMessage>.Instance.WorldBossLeave(cmd);
        }

        //返回 刷新排行榜
        void Proc_ReportFinalCount(byte[] response, int length)
        {
            // Replaces the rank list as a whole.
            List<WorldBossRankInfo> Info = NetUtil.BytesToStructs<WorldBossRankInfo>(response, 0, typeof(WorldBossRankInfo));
            MonoSingleton<WordBossMessage>.Instance.rank = Info;
        }

        //返回 世界boss受伤
        void Proc_ReportHitHP(byte[] response, int length)
        {
            ReportHitHP cmd = NetUtil.BytesToStruct<ReportHitHP>(response);
            MonoSingleton<WordBossMessage>.Instance.PoDunReward(cmd.rewardGold, cmd.userID);
        }
        //返回 世界boss离开时间
        void Proc_GET_BOSS_LEAVE_TIME_RESPONSE(byte[] response, int length)
        {
            // The payload is a single float, passed on only when the countdown panel exists.
            float cmd = NetUtil.BytesToStruct<float>(response);
            if(BossCountDownPanel.GetOne())
            {
                BossCountDownPanel.GetOne().SetEndTime(cmd);
            }
        }

        void Proc_REPORT_USER_SKIN_ARRAY(byte[] response, int length)
        {
            // JuLong and BingJing modes ignore every skin packet, matching
            // Proc_ENTER_GAME_TABLE_RESPONSE, which sends no cannon change in those modes.
            // Otherwise the skin list is stored and, if the change panel is open, it is shown on
            // the skin tab.
            if(Game.GetOne().isPlayingJuLong()||Game.GetOne().isPlayingBingJing()){
                return;
            }
            List<UserSkin> cmd = NetUtil.BytesToStructs<UserSkin>(response, 0, typeof(UserSkin));
            UserCannons.SetSkinList(cmd);
            if (PaoChange.GetOne() != null)
            {
                PaoChange.Show(PaoChange.PaoType.skinPao);
            }

        }


        void Proc_REPORT_GAME_ALL_USERS_SKIN_ARRAY(byte[] response, int length)
        {
            if(Game.GetOne().isPlayingJuLong()||Game.GetOne().isPlayingBingJing()){
                return;
            }
            // Each record sets that user's cannon skin and redraws the sprite with argument 0.
            List<UserSkin> cmd = NetUtil.BytesToStructs<UserSkin>(response, 0, typeof(UserSkin));
            foreach (UserSkin temp in cmd)
            {
                Pao.GetUserPao(temp.userId).SetSkinId(temp.skinId).ChangePaoSprite(0);
            }
        }

        /// <summary>
        /// Enter and change reports both apply a single UserSkin record to that user's cannon.
        /// </summary>
        void Proc_REPORT_ENTER_GAME_USER_SKIN(byte[] response, int length)
        {
            if(Game.GetOne().isPlayingJuLong()||Game.GetOne().isPlayingBingJing()){
                return;
            }
            UserSkin cmd = NetUtil.BytesToStruct<UserSkin>(response);
            Pao.GetUserPao(cmd.userId).SetSkinId(cmd.skinId).ChangePaoSprite(0);
        }

        void Proc_REPORT_USER_CANNON_SKIN(byte[] response, int length)
        {
            if(Game.GetOne().isPlayingJuLong()||Game.GetOne().isPlayingBingJing()){
                return;
            }
            UserSkin cmd = NetUtil.BytesToStruct<UserSkin>(response);
            Pao.GetUserPao(cmd.userId).SetSkinId(cmd.skinId).ChangePaoSprite(0);
        }

        void Proc_CHANGE_CANNON_SKIN_RESPONSE(byte[] response, int length)
        {
            if(Game.GetOne().isPlayingJuLong()||Game.GetOne().isPlayingBingJing()){
                return;
            }
            // Only a failure produces output: a toast with the server reason.
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            if (cmd.isSuccessed == false) { MessageToast.Show(cmd.reason); return; }
        }
        /// <summary>
        /// Start, update and end of the multi-player bounty are passed straight to
        /// Window_TaskXuanShang.
        /// </summary>
        void Proc_CMD_XUANSHANG_MULTI_START(byte[] response, int length)
        {
            XuanshangConfigStart cmd = NetUtil.BytesToStruct<XuanshangConfigStart>(response);
            Window_TaskXuanShang.show(cmd);
        }

        void Proc_CMD_XUANSHANG_MULTI_UPDATE(byte[] response, int length)
        {
            XuanshangUpdate cmd = NetUtil.BytesToStruct<XuanshangUpdate>(response);
            Window_TaskXuanShang.setTaskInfo(cmd);
        }

        void Proc_CMD_XUANSHANG_MULTI_END(byte[] response, int length)
        {
            XuanshangEnd cmd = NetUtil.BytesToStruct<XuanshangEnd>(response);
            Window_TaskXuanShang.someoneDone(cmd);
        }

        //------------------------------------------以下是弹头竞技场--------------------------------//

        // 比赛场：弹头特训 
        void Proc_Pk2DanTou_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            //去请求赛程信息
            RequestSender.Pk2Dantou_Send_GET_RACE_INFO_REQUEST();
            // Together with the race info request before it and the reward request after, these
            // replies arrive at keys 4, 8 and 6 of the Pk2DanTou table.
            RequestSender.Pk2Dantou_Send_GET_TABLE_INFO_ARRAY_REQUEST();
            //去请求奖励信息
            RequestSender.Pk2Dantou_Send_GET_RACE_REWARD_ARRAY_REQUEST();
            FishPath.LoadPathData();
            RequestSender.Send_TIME_CHECK_REQUEST();
            // Same reconnect rule as the race version: a reconnect clears the flag, a first
            // connect closes the waiting and loading windows.
            if (UserInfo.isChongLian)
            {
                UserInfo.isChongLian = false;

            }
            else
            {
                Window_Waiting.Close();
                Window_Loading.OnClose(0,75);         //这里是匹配成功
            }
        }

        void Proc_Pk2DanTou_GET_RACE_INFO_RESPONSE(byte[] response, int length)
        {
            // Total bullets and time are stored statically on Pk2DanTouInGamePanel. The lobby
            // panel, if open, gets maxTableId and the opening times.
            RaceInfo cmd = NetUtil.BytesToStruct<RaceInfo>(response);
            Pk2DanTouInGamePanel.TotalBulletNum = cmd.bulletCount;
            Pk2DanTouInGamePanel.TotalTime = cmd.totalTime;
            if (Pk2DanTouPanel.GetOne() != null)
            {
                Pk2DanTouPanel.GetOne().SetEmptyTable(cmd.maxTableId);
                Pk2DanTouPanel.GetOne().SetOpeningTime(cmd.startTime, cmd.endTime);
            }
        }

        void Proc_Pk2DanTou_GET_RACE_REWARD_ARRAY_RESPONSE(byte[] response, int length)
        {
            // The reward list is stored statically before the open panel, if any, is given it.
            Pk2DanTouPanel.RewardList = NetUtil.BytesToStructs<RaceReward>(response, 0, typeof(RaceReward));
            if (Pk2DanTouPanel.GetOne() != null)
            {
                Pk2DanTouPanel.GetOne().SetReward(Pk2DanTouPanel.RewardList);
            }
        }

        void Proc_Pk2DanTou_GET_TABLE_INFO_ARRAY_RESPONSE(byte[] response, int length)
        {
            // The table user map is rebuilt from the full list, then the open panel redraws.
            List<InTableUser> inTableUserList = NetUtil.BytesToStructs<InTableUser>(response, 0, typeof(InTableUser));
            Pk2DanTouPanel.SetTableUserMap(inTableUserList);

            if (Pk2DanTouPanel.GetOne() != null)
            {
                Pk2DanTouPanel.GetOne().UpdateTableUserList();
            }

        }

        void Proc_Pk2DanTou_ENTER_RACE_TABLE_RESPONSE(byte[] response, int length)
        {
            // Only failure is handled here; the seat itself appears through the report at key 11.
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            if (cmd.isSuccessed == false)
            {
                MessageToast.Show(cmd.reason);
            }
        }

        void Proc_Pk2DanTou_REPORT_USER_ENTER_RACE_TABLE(byte[] response, int length)
        {
            InTableUser cmd = NetUtil.BytesToStruct<InTableUser>(response);

            // The map is updated before the panel, so when the entrant is the local player, the
            // membership check already finds them. Table info opens when the entrant sits at the
            // local player's table, for example both at table 3.
            Pk2DanTouPanel.UpdateTableUserMap(cmd);
            if (Pk2DanTouPanel.GetOne())
            {
                Pk2DanTouPanel.GetOne().SetTableUser(cmd);
                if (Pk2DanTouPanel.TableUserMap.ContainsKey(UserInfo.Role.Id))
                {
                    if (cmd.tableId == Pk2DanTouPanel.TableUserMap[UserInfo.Role.Id].tableId)
                    {
                        Pk2DanTouPanel.GetOne().ShowTableInfo(cmd.tableId);
                    }
                }
            }
        }

        void Proc_Pk2DanTou_LEAVE_RACE_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            if (cmd.isSuccessed == false)
            {
                MessageToast.Show("暂时不能离开");
            }
        }

        void Proc_Pk2DanTou_REPORT_USER_LEAVE_RACE_TABLE(byte[] response, int length)
        {
            InTableUser cmd = NetUtil.BytesToStruct<InTableUser>(response);
            // Unknown users are ignored. The stored entry replaces the decoded one, so removal and
            // seat clearing use the table recorded at entry.
            if (Pk2DanTouPanel.TableUserMap.ContainsKey(cmd.userId) == false)
            {
                return;
            }

            cmd = Pk2DanTouPanel.TableUserMap[cmd.userId];

            Pk2DanTouPanel.RemoveTableUserMap(cmd);

            if (Pk2DanTouPanel.GetOne())
            {
                Pk2DanTouPanel.GetOne().EmptyTableUser(cmd);
                if (cmd.userId == UserInfo.Role.Id)
                {
                    Pk2DanTouPanel.GetOne().LeaveTable();
                }
            }


        }

        /// <summary>
        /// Only a failed ready is reported to the player.
        /// </summary>
        void Proc_READY_RESPONSE(byte[] response, int length)
        {
            ResultResponse cmd = NetUtil.BytesToStruct<ResultResponse>(response);
            if (cmd.isSuccessed == false)
            {
                MessageToast.Show("没有准备成功");
            }
        }

        void Proc_REPORT_USER_READY(byte[] response, int length)
        {
            UserReadyStatus cmd = NetUtil.BytesToStruct<UserReadyStatus>(response);

            // Copies the new status into the stored entry for that user and writes it back with
            // UpdateTableUserMap before the panel refreshes.
            InTableUser user = Pk2DanTouPanel.TableUserMap[cmd.userId];

            user.status = cmd.status;

            Pk2DanTouPanel.UpdateTableUserMap(user);

            if (Pk2DanTouPanel.GetOne() != null)
            {
                Pk2DanTouPanel.GetOne().UpdateTableUser(user);
                Pk2DanTouPanel.GetOne().UpdateInTableUser(user);
            }
        }

        /// <summary>
        /// Race start at key 24 has no handling.
        /// </summary>
        void Proc_REPORT_RACE_START(byte[] response, int length)
        {
        }

        void Proc_Pk2DanTou_REPORT_RACE_END(byte[] response, int length)
        {
            // Sets the finished state that Proc_Pk2DanTou_REPORT_USER_LEAVE_TABLE checks, so a
            // later self-leave no longer turns into a main-scene load.
            if (Pk2DanTouInGamePanel.GetOne() != null)
            {
                Pk2DanTouInGamePanel.GetOne().raceState = Pk2DanTouState.finished;
            }
        }

        void Proc_Pk2DanTou_REPORT_USER_LEAVE_TABLE(byte[] response, int length)
        {
            UserMessage cmd = NetUtil.BytesToStruct<UserMessage>(response);
            DebugLog.Info("其他人离开游戏 " + cmd.userId);
            if (cmd.userId == UserInfo.Role.Id)
            {
                // Same rules as the DaJiang leave handler, using the race state of the Pk2DanTou
                // in-game panel.
                if (Pk2DanTouInGamePanel.GetOne().raceState != Pk2DanTouState.finished)
                {
                    if (Main.IsBuyuGaming())
                    {
                        Director.ExitRoundGame();
                        GameServerClose.OnGameServerCloseCallback = null;
                        Lib.SceneManager.GetOne().LoadMainScene();
                    }
                }
            }
            else
            {
                if (Main.IsBuyuGaming())
                {
                    Bullet.KillByOwnerId(cmd.userId);
                    UserData.Remove(cmd.userId);
                    Director.RefreshUserPitModel();
                }
            }
        }

        void Proc_Pk2DanTou_GET_RACE_RANK_ARRAY_RESPONSE(byte[] response, int length)
        {
            // The rank list goes to the rank panel only when it is open.
            List<SRaceRank> inTableUserList = NetUtil.BytesToStructs<SRaceRank>(response, 0, typeof(SRaceRank));
            Pk2DanTouRankListPanel rk = Pk2DanTouRankListPanel.GetOne();
            if (rk != null)
            {
                rk.SetRankList(inTableUserList);
            }
        }

        void Proc_Pk2DanTou_GET_RACE_LEAVE_TIME_RESPONSE(byte[] response, int length)
        {
            // The remaining seconds are cast to int before the open rank panel shows them.
            SLeaveTime cmd = NetUtil.BytesToStruct<SLeaveTime>(response);
            Pk2DanTouRankListPanel rk = Pk2DanTouRankListPanel.GetOne();
            if (rk != null)
            {
                rk.SetRemainTime((int)cmd.seconds);
            }
        }

        void Proc_Pk2DanTou_REPORT_RACE_RESULT(byte[] response, int length)
        {
            List<SReportRaceResult> listRaceResult = NetUtil.BytesToStructs<SReportRaceResult>(response, 0, typeof(SReportRaceResult));
        }
    }
}
