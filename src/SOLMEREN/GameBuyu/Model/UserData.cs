/*
 * Keeps the table's players by id and maps each seat to a screen place relative to the local
 * player's seat, which setRoleSeat stores and getUserPit reads.
 */
using System.Collections.Generic;

namespace SOLMEREN.GameBuyu.Model
{
    /// <summary>The players at the table by id, and where each seat shows on this player's screen.</summary>
    public class UserData
    {
        public static Dictionary<uint, User> UserMap = new Dictionary<uint, User>();

        /// <summary>For each own seat, the screen place of seats 0 to 3.</summary>
        public static Dictionary<int, int[]> UserPit = new Dictionary<int, int[]>
        {
            { 0, new int[] { 0, 1, 2, 3 } },
            { 1, new int[] { 1, 0, 3, 2 } },
            { 2, new int[] { 2, 3, 0, 1 } },
            { 3, new int[] { 3, 2, 1, 0 } },
        };

        private static int roleSeat;

        public static void setRoleSeat(int seat)
        {
            roleSeat = seat;
        }

        public static int getUserPit(int userSeat)
        {
            // Role seat 1 and seat 2 give place 3; a seat outside 0 to 3, or a role seat missing
            // from UserPit, gives 0. Until setRoleSeat runs the role seat is 0, so every seat maps
            // to itself.
            if (UserPit.ContainsKey(roleSeat) && userSeat >= 0 && userSeat < UserPit[roleSeat].Length)
            {
                return UserPit[roleSeat][userSeat];
            }
            return 0;
        }

        public static void Remove(uint userId)
        {
            UserMap.Remove(userId);
        }

        public static User getUserById(uint id)
        {
            User user;
            // Leaves user null when the id is absent.
            UserMap.TryGetValue(id, out user);
            return user;
        }

        public static void setLockFish(int userId, int fishId)
        {
            User user = getUserById((uint)userId);
            if (user != null)
            {
                user.lockFishId = fishId;
                // A fish id of 0 or below clears the lock; an unknown user is ignored.
                user.IsLocked = fishId > 0;
            }
        }
    }
}
