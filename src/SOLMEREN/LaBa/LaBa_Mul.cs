/*
 * Plain data pair: an icon id and how many of that icon there are.
 */
namespace SOLMEREN.LaBa
{
    public class LaBa_Mul
    {
        public int IconID;
        public int IconNum;
    }
}
