/*
 * Holds static game-wide settings, such as seat count and base score, and a card status
 * enumeration.
 */
namespace Demo.Buyu.Model
{
	class GameCommon
	{
		public static long baseMultiple;
		public static int[] betArray;
		public static int[] BulletTypeArray;

		public static int MaxUserNumber = 4;
		public static long FieldBaseScore = 1;
		public static int MaxNormalFishCount = 14;

		public GameCommon()
		{
		}

		public enum PaiStatus
		{
			PAI_HAVE_NOT = 0,
			PAI_COVERED = 1,
			PAI_CAN_SHOW = 2,
			PAI_SHOWED = 3,
		}
	}
}
