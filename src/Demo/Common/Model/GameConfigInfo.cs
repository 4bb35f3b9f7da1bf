/*
 * Holds the per-game-type settings kept in GameConfig.GameConfigMap. GameConfig fills every field
 * except null1 and null2.
 */
namespace Demo.Common.Model
{
    public class GameConfigInfo
    {
        public int gameType;
        public long needGold;
        public long SignupGold;
        public int userCount;
        public int NeedMinCannonMultiple;
        public int NeedMaxCannonMultiple;
        public int NeedVipLevel;
        public long SignUpZuanShi;
        public long null1;
        public long null2;
    }
}
