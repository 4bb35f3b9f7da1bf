/*
 * A yes/no flag where No is 0 and Yes is 1, so a default value reads as No.
 */
namespace SOLMEREN.FirstBuySpecial
{
    public enum eHasYNFlag
    {
        No = 0,
        Yes = 1
    }
}
