/*
 * Mutable item and count pair; itemNum is an int, so a long from CommonItemNum needs an explicit
 * cast that can overflow.
 */
namespace SOLMEREN.HappyPlayBuyBags
{
    public struct GoodsItem
    {
        public int itemId;

        public int itemNum;
    }
}
