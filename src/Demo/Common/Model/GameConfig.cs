/*
 * Keeps a static table of per-game settings keyed by the int game type, filled from two
 * server-supplied lists. SetGameLimit replaces whole entries with new GameConfigInfo objects.
 * SetGameUserCount changes only userCount on existing entries, or adds placeholder entries with
 * zero gold. Because of this, calling SetGameLimit after SetGameUserCount resets the counts of the
 * types it covers to 0.
 */
namespace Demo.Common.Model
{
    using Demo.Common.Network;
    using System.Collections.Generic;

    public class GameConfig
    {
        public static Dictionary<int, GameConfigInfo> GameConfigMap = new Dictionary<int, GameConfigInfo>();

        public static void SetGameLimit(List<GameTypeInfo> gameList)
        {
            foreach (GameTypeInfo info in gameList)
            {
                GameConfigInfo configInfo = new GameConfigInfo();
                configInfo.gameType = info.gameType;
                configInfo.needGold = info.needGold;
                configInfo.SignupGold = info.SignupGold;
                configInfo.NeedMinCannonMultiple = info.NeedMinCannonMultiple;
                configInfo.NeedMaxCannonMultiple = info.NeedMaxCannonMultiple;
                configInfo.NeedVipLevel = info.NeedVipLevel;
                configInfo.SignUpZuanShi = info.SignUpZuanShi;
                // Overwrites any earlier entry for this type, including its userCount, which
                // starts again at 0.
                GameConfigMap[info.gameType] = configInfo;
            }
        }

        public static void SetGameUserCount(List<OnLineUserCount> userCountList)
        {
            foreach (OnLineUserCount count in userCountList)
            {
                // For a known type only the count changes and the limit fields are kept. An
                // unknown type gets a new entry with zero gold requirements.
                if (GameConfigMap.ContainsKey(count.typeid))
                {
                    GameConfigMap[count.typeid].userCount = count.num;
                    continue;
                }
                GameConfigInfo info = new GameConfigInfo();
                info.userCount = count.num;
                info.gameType = count.typeid;
                info.needGold = 0L;
                info.SignupGold = 0L;
                GameConfigMap[count.typeid] = info;
            }
        }
    }
}
