/*
 * Item and count pair with the same fields as GoodsItem, yet a separate type, so neither converts
 * to the other implicitly.
 */
namespace SOLMEREN.LuckyBag
{
    public struct LuckyBagItem
    {
        public int itemId;

        public int itemNum;
    }
}
