/*
 * Numbers info, member and cangku as 1 to 3, so 0 has no name.
 */
namespace Demo.Common.Guild
{
    public enum eGuildType
    {
        info = 1,
        member,
        cangku
    }
}
