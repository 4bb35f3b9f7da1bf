/*
 * Declares an enum with no members, so its default value 0 has no name.
 */
namespace Demo.Common.Model
{
    public enum JingJiChangType
    {
    }
}
