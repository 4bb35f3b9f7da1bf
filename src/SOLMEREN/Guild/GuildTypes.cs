/*
 * Both enums number from 1, so a default value of 0 matches no named member of either.
 */
namespace SOLMEREN.Guild
{
    public enum RuleType
    {
        guild = 1,
        task = 2,
        upLevel = 3,
        mall = 4,
        safe = 5
    }

    public enum currentType
    {
        Info = 1,
        Member = 2,
        CangKu = 3,
        Room = 4,
        Task = 5,
        Mall = 6,
        BaoXianGui = 7
    }
}
