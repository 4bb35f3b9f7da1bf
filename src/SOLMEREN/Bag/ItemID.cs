/*
 * Holds item id constants and tests whether an id is one of the four ids 304–307; zuanshi (2) is
 * not among them.
 */
namespace SOLMEREN.Bag
{
    public class ItemID
    {

        public const int qingtong = 304;
        public const int baiyin = 305;
        public const int huangjin = 306;
        public const int baijin = 307;
        public const int zuanshi = 2;


        /// <summary>
        /// Returns true only for qingtong, baiyin, huangjin or baijin; any other id, including
        /// zuanshi, gives false.
        /// </summary>
        public static bool isDaoDan(int itemId)
        {
            if (qingtong == itemId || baiyin == itemId || huangjin == itemId || baijin == itemId)
            {
                return true;
            }
            return false;
        }
    }
}
