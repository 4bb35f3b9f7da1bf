/*
 * Mutable value record of integer counters and a charge amount; chargeRMB is a float, so
 * fractional amounts are stored only approximately.
 */
namespace SOLMEREN.Activity
{
    public struct ZaDanUserInfo
    {
        public int activityType;

        public int id;

        public int goldNum;

        public int silverNum;

        public int rewardGetSilverStatus;

        public float chargeRMB;
    }
}
