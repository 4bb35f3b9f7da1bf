/*
 * ChatType.none is 4, not 0, so an unset ChatType reads as global, while an unset FriendType reads
 * as none.
 */
namespace SOLMEREN.Friend
{
    public enum ChatType
    {
        @global = 0,
        room = 1,
        service = 2,
        friend = 3,
        none = 4
    }

    public enum FriendType
    {
        none = 0,
        friend = 1,
        request = 2,
        black = 3
    }
}
