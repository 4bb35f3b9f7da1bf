/*
 * MonthCardItem and WeekCardItem have identical fields but are distinct types, so neither converts
 * to the other implicitly.
 */
namespace SOLMEREN.MonthCard
{
    public struct MonthCardItem
    {
        public int itemId;

        public int itemNum;
    }

    public struct WeekCardItem
    {
        public int itemId;

        public int itemNum;
    }
}
