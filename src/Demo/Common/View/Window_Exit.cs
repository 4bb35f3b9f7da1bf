/*
 * Shows the exit confirmation dialog, picking its message from the player's state: whether a game
 * was played, days since registration, pending free gold and gold balance. The dialog's buttons
 * lead either to a full return to the hall with the connection closed, or to an SDK logout. A
 * static flag allows one dialog from show at a time, and every button callback clears it. showQuit
 * offers a plain quit prompt and neither reads nor sets that flag.
 */
using UnityEngine;

namespace Demo.Common.View
{
    using Demo.Common.Model;
    using Demo.Common.Network;
    using System.Collections.Generic;

    public class Window_Exit : MonoBehaviour
    {
        /// <summary>
        /// Set when show opens a dialog and cleared by every button callback; while it is true,
        /// show opens nothing.
        /// </summary>
        public static bool instance;
        public GameObject ButtonFinish;
        public GameObject Buttonzhezhao;
        public GameObject ButtonCancel;
        /// <summary>
        /// Decides the never-played layout in show.
        /// </summary>
        public static bool playedGame;
        /// <summary>
        /// Reset to true by OnFinish when the player leaves to the hall.
        /// </summary>
        public static bool canCancel = true;

        private void Start()
        {
            // Cancel only clears the flag, while Finish runs the full return-to-hall reset.
            UIEventListener.Get(ButtonCancel).onClick = OnClose;
            UIEventListener.Get(ButtonFinish).onClick = OnFinish;
            SoundCommon.PlayUiCloseOpen();
        }

        public static void show()
        {
            string str;
            // 3 marks the normal layout; 2 marks the never-played case, where the buttons are
            // wired differently below.
            int btnNum = 3;
            // The branches are tested in order, so the first matching state wins; e.g. a player
            // who has played, is on day 3 since registration and has zero gold gets the
            // registration-day message, not the gold one.
            if (!playedGame)
            {
                btnNum = 2;
                str = "你还没有玩过游戏，是否进入房间进行游戏？";
            }
            else if ((Window_TomorrowReward.getDaysFromReg() > 0) && (Window_TomorrowReward.getDaysFromReg() < 7))
            {
                str = "明天还有超级大礼赠送，等你来哦~";
            }
            else if (Window_JiuJiJin.hasJiuJiJinWaiting && (Window_JiuJiJin.RemainSec == 0L) && (UserInfo.Role.Gold <= 0L))
            {
                str = "你可以领免费金币啦，你真想退出？赶快领取，再大战三百回合！";
            }
            else if (Window_JiuJiJin.hasJiuJiJinWaiting && (Window_JiuJiJin.RemainSec > 0L) && (UserInfo.Role.Gold <= 0L))
            {
                str = "马上就有免费金币领取了哦！看你想走，彩金鱼都在偷着乐呢！你真的想走吗？";
            }
            else if (!Window_JiuJiJin.hasJiuJiJinWaiting && (UserInfo.Role.Gold == 0L))
            {
                str = "金币打完了，明天还有免费金币可以领！记得早点回来，渔友们都会想你的！";
            }
            else
            {
                str = "你真的打算要走吗？";
            }
            if (!instance)
            {
                // When an SDK logout is required but no window is wanted, logout runs at once and
                // the flag stays false.
                if (SdkConnect.SdkLogin.needSdkLogout())
                {
                    if (SdkConnect.SdkLogin.needLogoutWindow())
                    {
                        instance = true;
                        // In the never-played layout the first button runs the logout path and the
                        // second starts a game; otherwise the first only closes and the second
                        // logs out.
                        if (btnNum == 2)
                        {
                            MessageBox.Show("提示", str, 3, "取消", OnFinishSdk, null, "确定", GoToGame, null, string.Empty);
                        }
                        else
                        {
                            MessageBox.Show("提示", str, 3, "取消", OnClose, null, "确定", OnFinishSdk, null, string.Empty);
                        }
                    }
                    else
                    {
                        SdkConnect.SdkLogin.doLogout(null);
                    }
                }
                else
                {
                    instance = true;
                    // Same layout rule as the SDK branch, but the finishing button runs OnFinish
                    // instead of an SDK logout.
                    if (btnNum == 2)
                    {
                        MessageBox.Show("提示", str, 3, "取消", OnFinish, null, "确定", GoToGame, null, string.Empty);
                    }
                    else
                    {
                        MessageBox.Show("提示", str, 3, "取消", OnClose, null, "确定", OnFinish, null, string.Empty);
                    }
                }
            }
        }

        public static void showQuit()
        {
            bool flag = SdkConnect.SdkLogin.needSdkLogout();
            if (flag)
            {
                if (SdkConnect.SdkLogin.needLogoutWindow())
                {
                    MessageBox.Show("提示", "确定要退出游戏么?", 3, "取消", null, null, "确认", OnFinishSdk, null, string.Empty);
                }
                else
                {
                    SdkConnect.SdkLogin.doLogout(null);
                }
            }
            else
            {
                MessageBox.Show("提示", "确定要退出游戏么?", 3, "取消", null, null, "确认", Main.ApplicationQuit, null, string.Empty);
            }
        }

        public static void OnClose(GameObject button)
        {
            instance = false;
        }

        /// <summary>
        /// Returns the player to the "main" scene and resets session state: hall panel choice,
        /// dragon balls, max cannon multiple, seven-day configs, the playing flag, the socket and
        /// the guild apply notice.
        /// </summary>
        public static void OnFinish(GameObject button)
        {
            instance = false;
            Demo.Lib.SceneManager.GetOne().LoadScene("main", true);
            HallController.needShowPanel = ShowPanel.ShowPanel_Guest;
            canCancel = true;
            DragonBall_Old.clearBall();
            UserInfo.MyCurrentMaxPaoBeishu = 0;
            Window_TomorrowReward.setConfig(default(HappySevenDays));
            Demo.Lib.GlobalSocket.isNormalPlaying = false;
            // The socket is closed only when it reports a connection.
            if (Demo.Lib.GlobalSocket.GetInstance(false).isSocketConnect())
            {
                Demo.Lib.GlobalSocket.GetInstance(false).close();
            }
            Window_NoviceSevenDayPanel.setData(new List<Task7days>());
            (DevelopEngine.MonoSingleton<Demo.Common.Guild.GuildModel>.Instance as Demo.Common.Guild.GuildModel).HasNewApply = false;
        }
        public static void OnFinishSdk(GameObject button)
        {
            instance = false;
            SdkConnect.SdkLogin.doLogout(null);
        }
        /// <summary>
        /// Clears the flag before starting a game from the dialog button.
        /// </summary>
        public static void GoToGame(GameObject button)
        {
            instance = false;
            FunctionMenu.onStartGame(button);
        }
    }
}
