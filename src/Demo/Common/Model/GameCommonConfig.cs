/*
 * Holds the game-wide config that arrives as a JSON string and answers typed lookups from it.
 * SetConfigJson parses the text with LitJson and, only when "success" is 1, replaces the shared
 * data node and updates smallGameSwitch. The getters then read fixed nested paths from that node.
 */
namespace Demo.Common.Model
{
    using LitJson;
    using SOLMEREN.Lib;
    using System;
    using System.Runtime.CompilerServices;

    internal class GameCommonConfig
    {
        private static string gameConfigJson = string.Empty;
        private static JsonData gameConfigJsonData = new JsonData();
        public static bool smallGameSwitch = false;

        public static int GetGlobalChatNeedZuanShi(int vipLv = 0)
        {
            // The path is globalChat, then "vip" plus the level, then needZuanshi; for example,
            // vipLv 2 reads the "vip2" entry. A missing key or a non-numeric value throws, since
            // these getters have no guard.
            return int.Parse(gameConfigJsonData["globalChat"]["vip" + vipLv]["needZuanshi"].ToString());
        }

        public static int GetLonggongDJKeepTime(int vipLv = 0)
        {
            return int.Parse(gameConfigJsonData["longgongDjTimes"]["vip" + vipLv]["keepTime"].ToString());
        }

        public static int GetLonggongDJTimes(int vipLv = 0)
        {
            return int.Parse(gameConfigJsonData["longgongDjTimes"]["vip" + vipLv]["times"].ToString());
        }

        public static int GetLonggongJBKeepTime(int vipLv = 0)
        {
            return int.Parse(gameConfigJsonData["longgongJbTimes"]["vip" + vipLv]["keepTime"].ToString());
        }

        public static int GetLonggongJBTimes(int vipLv = 0)
        {
            return int.Parse(gameConfigJsonData["longgongJbTimes"]["vip" + vipLv]["times"].ToString());
        }

        /// <summary>
        /// Any lookup or parse failure is swallowed, and the fields filled so far are returned;
        /// unset fields keep their defaults of false and 0.
        /// </summary>
        public static SmallGameDisplay GetSmallGameDisplayByGameType(int gameType)
        {
            SmallGameDisplay display = new SmallGameDisplay();
            try
            {
                display.display = gameConfigJsonData["smallGameDisplay"][gameType.ToString()]["display"].ToString() == "1";
                display.vipLevel = int.Parse(gameConfigJsonData["smallGameDisplay"][gameType.ToString()]["vipLevel"].ToString());
                display.curMultiple = int.Parse(gameConfigJsonData["smallGameDisplay"][gameType.ToString()]["curMultiple"].ToString());
            }
            catch (Exception)
            {
            }
            return display;
        }

        public static bool GetWeiFuTongLive()
        {
            // True only when wxPayChange parses to 0.
            return (int.Parse(gameConfigJsonData["wxPayChange"].ToString()) == 0);
        }

        public static void SetConfigJson(string jsonStr)
        {
            gameConfigJson = jsonStr;
            JsonData data = JsonMapper.ToObject(gameConfigJson);
            // For any other success value, the previous data and smallGameSwitch stay in place and
            // only an error is logged.
            if ((int) data["success"] == 1)
            {
                gameConfigJsonData = data["data"];
                smallGameSwitch = int.Parse(gameConfigJsonData["smallGameSwitch"].ToString()) == 1;
            }
            else
                YLog.Error(" 配置数据错误  ");
        }

        public struct SmallGameDisplay
        {
            public bool display;
            public int vipLevel;
            public int curMultiple;
        }
    }
}
