/*
 * Mutable rank entry; UserId is unsigned while Score and Rank are signed ints.
 */
namespace SOLMEREN.FriendlyMatch
{
    public struct FriendyMatchRank
    {
        public uint UserId;

        public int Score;

        public string Name;

        public int Rank;
    }
}
