/*
 * Keeps every table player by id and maps seat numbers to on-screen positions relative to the
 * local player's seat.
 */
using System.Collections.Generic;
using SOLMEREN.Lib;

namespace Demo.Buyu.Model
{
	class UserData
	{
		public static Dictionary<uint, User> UserMap = new Dictionary<uint, User>();

		// 以自己的座位为基准，每个座位在屏幕上的位置
		public static Dictionary<int, int[]> UserPit = new Dictionary<int, int[]>
		{
			{ 0, new int[] { 0, 1, 2, 3 } },
			{ 1, new int[] { 1, 0, 3, 2 } },
			{ 2, new int[] { 2, 3, 0, 1 } },
			{ 3, new int[] { 3, 2, 1, 0 } },
		};

		private static int roleSeat = 0;

		public UserData()
		{
		}

		public static void Remove(uint playerId)
		{
			if (UserMap.ContainsKey(playerId))
			{
				UserMap.Remove(playerId);
			}
		}

		public static void setRoleSeat(int seat)
		{
			roleSeat = seat;
		}

		public static int getUserPit(int userSeat)
		{
			// Rows are the local seat and columns the other player's seat, so the local seat
			// always maps to 0. For example, local seat 2 and player seat 0 give 2. A seat outside
			// 0 to 3, or an unknown local seat, is logged and gives 0.
			if (UserPit.ContainsKey(roleSeat) && userSeat < UserPit[roleSeat].Length && userSeat >= 0)
			{
				return UserPit[roleSeat][userSeat];
			}
			YLog.Error(" BUG!!!!!!!!!! === GetUserPit bug ");
			YLog.Error(" getUserPit === " + userSeat);
			return 0;
		}
	}
}
