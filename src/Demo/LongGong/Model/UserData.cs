/*
 * Holds the static user map and a table from the local player's seat to the screen slot of every
 * seat, so the local player always maps to slot 0.
 */
using System.Collections.Generic;
using SOLMEREN.Lib;

namespace Demo.LongGong.Model
{
    internal class UserData
    {
		public static Dictionary<uint, User> UserMap;

		public static Dictionary<int, int[] > UserPit;

		private static int roleSeat;

		public UserData()
		{
		}

		static UserData()
		{
			UserMap = new Dictionary<uint, User>();

			// Row index is the local player's seat. Example: local seat 1 and user seat 2 give
			// UserPit[1][2] = 3, and every row has 0 at its own index.
			Dictionary<int, int[]> temp = new Dictionary<int, int[]>();
			temp.Add(0, new int[] { 0,1,2,3 });
			temp.Add(1, new int[] { 1,0,3,2 });
			temp.Add(2, new int[] { 2,3,0,1 });
			temp.Add(3, new int[] { 3,2,1,0 });
			UserPit = temp;
			roleSeat = 0;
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

		/// <summary>
		/// Seats outside 0–3, or an unknown role seat, are logged and mapped to slot 0.
		/// </summary>
		public static int getUserPit(int userSeat)
		{
			if (UserPit.ContainsKey(roleSeat)&& userSeat < UserPit[roleSeat].Length && userSeat >=0)
			{
				return UserPit[roleSeat][userSeat];
			}
			YLog.Error(" BUG!!!!!!!!!! === GetUserPit bug ");
			YLog.Error(" getUserPit === " + userSeat);
            return 0;
		}
	}
}
