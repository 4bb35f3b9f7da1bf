namespace SOLMEREN.Friend
{
    /// <summary>FriendsActionReq.Type: 1 apply, 2 accept, 3 refuse, 4 remove, 5 block, 6 unblock.</summary>
    public enum FriendActionType
    {
        passFriends = 2,
        refusedAdd = 3,
        removeFriend = 4,
        deleteBlackList = 6
    }

    public static class FriendsAction
    {
        public const int FriendsAction_Add = 1;
    }
}
