/*
 * Waits for a set of server replies after login, then shows at most a limited number of popups.
 * setBall records each distinct reply command value in the shared Balls list and re-runs
 * checkBall. checkBall fires only when LoginSuccess.LoginAtLastTime is set and all eight required
 * replies have arrived; it then asks the main panel to push. showPush picks the first eligible
 * popup in a fixed priority order, and isPushing and pushNum gate any further showings.
 */
namespace Demo.Common.Model
{
    using Demo.Common.Controller;
    using Demo.Common.Network;
    using Demo.Common.View;
    using Demo.Lib;
    using System;
    using System.Collections.Generic;

    internal class DragonBall_Old
    {
        private static List<Message_First_CMD> Balls = new List<Message_First_CMD>();
        public static bool isPushing = false;
        /// <summary>
        /// With the limit at 1, showPush acts only while pushNum is 0; nothing here resets pushNum
        /// or isPushing.
        /// </summary>
        private static int pushNumLimit = 1;
        public static int pushNum = 0;

        public static bool checkBall()
        {
            if ((LoginSuccess.LoginAtLastTime && hasBall(Message_First_CMD.CMD_MALL_GETLIST_REP)) && (hasBall(Message_First_CMD.CMD_VIP_CONFIG_REP) && hasBall(Message_First_CMD.CMD_GET_ITEMINFO_NEWEST_REP)) && (((hasBall(Message_First_CMD.CMD_USEROTHERINFO_GET_REP) && hasBall(Message_First_CMD.CMD_GET_SELF_INFO_REP)) && hasBall(Message_First_CMD.CMD_SIGNUP_USERDETAIL_REP)) && (hasBall(Message_First_CMD.CMD_DAILY_TEHUI_STATUS_REP) && hasBall(Message_First_CMD.CMD_GAME_COMMON_CONFIG_REP))))
            {
                // Clearing the flag makes the push fire once per login, even though every later
                // setBall call re-runs this check.
                LoginSuccess.LoginAtLastTime = false;
                Window_MainPanel.showPush(true);
                return true;
            }
            return false;
        }

        public static void clearBall()
        {
            Balls.Clear();
        }

        private static bool hasBall(Message_First_CMD Ball)
        {
            return (Balls.IndexOf(Ball) != -1);
        }

        public static void setBall(Message_First_CMD Ball)
        {
            if (!hasBall(Ball))
            {
                Balls.Add(Ball);
                checkBall();
            }
        }

        public static void showPush()
        {
            if ((Window_MainPanel.instance != null) && (!isPushing && (pushNumLimit > pushNum)))
            {
                // SYSTIME is used as ticks, and its date is compared with the last sign-in date;
                // the LocalStorage keys below use the device's local date instead.
                DateTime time = new DateTime(Handle_CMD_SYSTIME_GET_REP.SYSTIME);
                string str4 = "UserVIP_" + UserInfo.Role.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
                string str5 = "UserNoviceSevenDay_" + UserInfo.Role.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
                string str6 = "Activities_" + UserInfo.Role.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
                // Only the first match shows: beginner guide, then sign-in when the server date is
                // after the last sign, then the seven-day panel, the VIP description, and the
                // activity panel, each of the last three once per role per day.
                if (Window_FirstLoginReward.getCanOpenBeginnersGuide())
                {
                    Window_FirstLoginReward.show();
                    isPushing = true;
                    pushNum++;
                }
                else if (time.Date > Window_SignInPanel.lastSign.Date)
                {
                    Window_SignInPanel.Show();
                    isPushing = true;
                    pushNum++;
                }
                else if (Window_NoviceSevenDayPanel.isOpen && !LocalStorage.HasKey(str5))
                {
                    LocalStorage.SetInt(str5, 1);
                    Window_NoviceSevenDayPanel.Show(false);
                    isPushing = true;
                    pushNum++;
                }
                else if (!LocalStorage.HasKey(str4))
                {
                    LocalStorage.SetInt(str4, 1);
                    Window_VipDescription.show();
                    isPushing = true;
                    pushNum++;
                }
                else if (!LocalStorage.HasKey(str6))
                {
                    LocalStorage.SetInt(str6, 1);
                    Singleton<SOLMEREN.Activity.ActivityController>.Instance.DoOpenActivityPanel(0);
                    isPushing = true;
                    pushNum++;
                }
                // Runs whatever popup was shown, sending the free-gold request at most once per
                // role per local day.
                string str7 = "UserVIPDayFreeGold_" + UserInfo.Role.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
                if (!LocalStorage.HasKey(str7))
                {
                    LocalStorage.SetInt(str7, 1);
                    PackSender.Send_CMD_VIP_DAYFREEGOLD_REQ();
                }
            }
        }
    }
}
