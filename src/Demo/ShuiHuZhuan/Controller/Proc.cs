/*
 * Routes incoming packets for this game to handler methods, keyed by their secondary command. Init
 * empties ProcMap and registers every handler. Handle reads the command from each NetPackage and
 * calls the matching handler with the content bytes and length. Commands with no entry are dropped
 * without notice, so Init must run before any reply can be processed. Each handler decodes a
 * struct with NetUtil.BytesToStruct and writes it into shared state: User.Role,
 * ShuiHuZhuanController.Instance, DiceGame.Instance or BonusLightPanel.instance. Some handlers
 * also send the next request through RequestSender. On entry, a successful server-select reply
 * sends the enter-table request, and a successful enter-table reply loads the SmallGame scene.
 */
using UnityEngine;
using Demo.Common.View;
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.ShuiHuZhuan.View;
using Demo.Lib;
using Demo.ShuiHuZhuan.Network;
using ProtoMsg = Demo.ShuiHuZhuan.Network;
using Demo.ShuiHuZhuan.Model;
namespace Demo.ShuiHuZhuan.Controller
{
    public class Proc : ProcSmallGame
    {
        /// <summary>
        /// Holds the one shared handler object. GetOne creates it on first use.
        /// </summary>
        public static Proc instance = null;
        public Proc()
            : base()
        {

        }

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
            // Clearing first removes any entry registered before this call. Assigning through the
            // indexer below overwrites an existing key instead of throwing on a duplicate.
            ProcMap.Clear();
            AddCommonProcMethods();
            AddCoreProcMethods();
        }

        public override void Handle(Lib.NetPackage np)
        {
            // The key is the secondary command. It must equal the MessageType value cast to uint
            // used during registration.
            uint cmd = np.GetSecCmd();
            if (ProcMap.ContainsKey(cmd))
            {
                ProcMap[cmd](np.GetContent(), np.GetContentLength());
            }
        }
        //--------------逻辑处理--------------
        private void AddCommonProcMethods()
        {
            // These are session, table and user-info messages. AddCoreProcMethods below adds the
            // handlers for this game's own rounds.
            ProcMap[(uint)ProtoMsg.MessageType.SELECT_GAME_SERVER_RESPONSE] = Proc_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[(uint)ProtoMsg.MessageType.REPORT_RECOVER_GAME_SCENE] = Proc_REPORT_RECOVER_GAME_SCENE;
            ProcMap[(uint)ProtoMsg.MessageType.ENTER_GAME_TABLE_RESPONSE] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[(uint)ProtoMsg.MessageType.LEAVE_GAME_TABLE_RESPONSE] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[(uint)ProtoMsg.MessageType.REPORT_USER_LEAVE_TABLE] = Proc_REPORT_USER_LEAVE_TABLE;
            ProcMap[(uint)ProtoMsg.MessageType.LEAVE_GAME_SERVER_RESPONSE] = Proc_LEAVE_GAME_SERVER_RESPONSE;
            ProcMap[(uint)ProtoMsg.MessageType.GET_XYX_USER_INFO_RESPONSE] = Proc_GET_XYX_USER_INFO_RESPONSE;
            ProcMap[(uint)ProtoMsg.MessageType.REPORT_XYX_USER_INFO] = Proc_REPORT_XYX_USER_INFO;
            ProcMap[(uint)ProtoMsg.MessageType.REPORT_USER_INFO] = Proc_REPORT_USER_INFO;
        }

        private void AddCoreProcMethods()
        {
            // These handle slot spins, collecting winnings, the dice bet and the bonus round.
            ProcMap[(uint)ProtoMsg.MessageType.SHZ_LINE_LIST_RESPONSE] = Proc_SHZ_LINE_LIST_RESPONSE;
            ProcMap[(uint)ProtoMsg.MessageType.START_SHZ_RESPONSE] = Proc_START_SHZ_RESPONSE;
            ProcMap[(uint)ProtoMsg.MessageType.GAIN_GOLD_RESPONSE] = Proc_GAIN_GOLD_RESPONSE;

            ProcMap[(uint)ProtoMsg.MessageType.SHAIZI_YAZHU_RESPONSE] = Proc_SHAIZI_YAZHU_RESPONSE;
            ProcMap[(uint)ProtoMsg.MessageType.MALI_RESPONSE] = Proc_MALI_RESPONSE;

        }
        //--------------逻辑处理--------------
        private void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            Demo.Common.Network.ResultResponse resultResponse = Lib.NetUtil.BytesToStruct<Demo.Common.Network.ResultResponse>(response);
            // The waiting window is closed before the result is checked, so it goes away on both
            // failure and success.
            Window_Waiting.Close();
            if (!resultResponse.isSuccessed)
            {
                // On failure the loading window is closed (arguments passed as given) and the
                // reason is shown. The enter-table request is not sent.
                Window_Loading.OnClose(0f, 75);
                MessageBox.ShowResultReasonCode(resultResponse, "进入游戏失败");
                return;
            }
            // The reply to this request comes back through Proc_ENTER_GAME_TABLE_RESPONSE.
            RequestSender.Instance.Send_ENTER_GAME_TABLE_REQUEST();

        }

        private void Proc_REPORT_RECOVER_GAME_SCENE(byte[] response, int length)
        {
            Window_Waiting.Close();
            // A recovered session loads the SmallGame scene and then asks for this game's user
            // info. That reply is handled by Proc_GET_XYX_USER_INFO_RESPONSE.
            SceneManager.GetOne().LoadScene("SmallGame", true);
            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
        }

        private void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            Demo.Common.Network.ResultResponse resultResponse = Lib.NetUtil.BytesToStruct<Demo.Common.Network.ResultResponse>(response);
            if (!resultResponse.isSuccessed)
            {
                Demo.Common.View.MessageBox.ShowResultReasonCode(resultResponse, "进入游戏失败");
                return;
            }
            // The scene is loaded only when the server accepts the table entry.
            SceneManager.GetOne().LoadScene("SmallGame", true);
        }
        private void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            Demo.Common.Network.ResultResponse resultResponse = Lib.NetUtil.BytesToStruct<Demo.Common.Network.ResultResponse>(response);
            if (!resultResponse.isSuccessed)
            {
                Demo.Common.View.MessageToast.Show(resultResponse.reason, MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            // On success the controller singleton is cleared, the common user info is
            // re-requested, and the main scene opens on the small-game panel.
            ShuiHuZhuanController.Instance = null;
            Demo.Common.Network.PackSender.GetUserInfo(true);
            SceneManager.GetOne().LoadMainScene(ShowPanel.ShowPanel_SmallGame, false);
        }

        private void Proc_REPORT_USER_LEAVE_TABLE(byte[] response, int length)
        {
            Demo.Common.Network.PackSender.GetUserInfo(true);

            // The current game type and id are reset to NULL and 0 after a user-info refresh has
            // been requested.
            Demo.Common.Model.Game.GetOne().SetGameType(Demo.Common.Model.GameType.NULL);
            Demo.Common.Model.Game.GetOne().SetGameId(0);
        }

        private void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            Demo.Common.Network.ResultResponse resultResponse = Lib.NetUtil.BytesToStruct<Demo.Common.Network.ResultResponse>(response);
        }


        private void Proc_GET_XYX_USER_INFO_RESPONSE(byte[] response, int length)
        {
            // This handler and the REPORT handler below decode the same XYXUserInfo struct. Both
            // go through User.Role.SetUserInfo and then redraw the panel, which dereferences
            // ShuiHuZhuanController.Instance.
            XYXUserInfo userInfo = Lib.NetUtil.BytesToStruct<XYXUserInfo>(response);
            User.Role.SetUserInfo(userInfo);
            ShuiHuZhuanController.Instance.panelUI.UpdateUserInfo();
        }

        private void Proc_REPORT_XYX_USER_INFO(byte[] response, int length)
        {
            XYXUserInfo userInfo = Lib.NetUtil.BytesToStruct<XYXUserInfo>(response);
            User.Role.SetUserInfo(userInfo);
            ShuiHuZhuanController.Instance.panelUI.UpdateUserInfo();
        }

        private void Proc_REPORT_USER_INFO(byte[] response, int length)
        {
            Demo.Common.Network.UserCommonInfo userCommonInfo = Lib.NetUtil.BytesToStruct<Common.Network.UserCommonInfo>(response);
            // Reports about other users are ignored. Only the local user's id and gold are
            // updated.
            if (userCommonInfo.userId == User.Role.Id)
            {
                User.Role.SetUserInfo(userCommonInfo);
                ShuiHuZhuanController.Instance.panelUI.UpdateUserInfo();
            }
        }

        private void Proc_SHZ_LINE_LIST_RESPONSE(byte[] response, int length)
        {
            List<SingleLine> temp = new List<SingleLine>();
            // Consecutive SingleLine records are decoded starting at byte offset 0, and the list
            // is handed to the controller.
            temp = Lib.NetUtil.BytesToStructs<SingleLine>(response, 0, typeof(SingleLine));
            ShuiHuZhuanController.Instance.SetLineData(temp);
        }

        private void Proc_START_SHZ_RESPONSE(byte[] response, int length)
        {
            SHZResult result = Lib.NetUtil.BytesToStruct<SHZResult>(response);
            // The spin reply sets the icon layout, the next scene and the win amount on the
            // controller.
            ShuiHuZhuanController.Instance.SetPosData(result.GameIcon);
            ShuiHuZhuanController.Instance.nextScene = result.NextScene;
            ShuiHuZhuanController.Instance.winGold = result.winGold;
            // With nothing won the round is marked done at once. Otherwise OnceWorkDone stays
            // false (Send_START_SHZ_REQUEST cleared it) until Proc_GAIN_GOLD_RESPONSE sets it.
            if (result.winGold <= 0)
            {
                ShuiHuZhuanController.Instance.OnceWorkDone = true;
            }
            // The UI moves to the CanStop state whether or not anything was won.
            ShuiHuZhuanController.Instance.panelUI.ChangeUIState(MainUIPanel.UIState.CanStop);
        }

        private void Proc_GAIN_GOLD_RESPONSE(byte[] response, int length)
        {
            GainGold gainGolds = Lib.NetUtil.BytesToStruct<GainGold>(response);
            // Gold is replaced with the server's total rather than increased by a delta. The round
            // is then marked done.
            User.Role.Gold = gainGolds.userGold;
            ShuiHuZhuanController.Instance.panelUI.UpdateUserInfo();
            ShuiHuZhuanController.Instance.OnceWorkDone = true;
        }

        private void Proc_SHAIZI_YAZHU_RESPONSE(byte[] response, int length)
        {
            UserShaiZiResult shaiZiResut = Lib.NetUtil.BytesToStruct<UserShaiZiResult>(response);
            // The result is stored on DiceGame before Kai is called.
            DiceGame.Instance.resultData = shaiZiResut;
            DiceGame.Instance.Kai();
        }

        private void Proc_MALI_RESPONSE(byte[] response, int length)
        {
            UserMaLiResult maliResut = Lib.NetUtil.BytesToStruct<UserMaLiResult>(response);

            // Gold is updated from the reply before the bonus panel is shown.
            User.Role.Gold = maliResut.userGold;

            // maliResult must be assigned before Show, because Show and every later bonus step
            // read it.
            BonusLightPanel.instance.maliResult = maliResut;
            BonusLightPanel.instance.Show();
        }

    }
}
