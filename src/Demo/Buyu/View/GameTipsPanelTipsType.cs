/*
 * Nested tip kinds with explicit values; only 3 and 9 are named.
 */
namespace Demo.Buyu.View
{
    public partial class GameTipsPanel
    {
        public enum TipsType
        {
            UnLock = 3,
            DanTou = 9
        }
    }
}
