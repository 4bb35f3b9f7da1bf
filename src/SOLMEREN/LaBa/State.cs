/*
 * Values rise in the order of the names; nothing here enforces which state may follow which.
 */
namespace SOLMEREN.LaBa
{
    public enum State
    {
        Idle = 0,
        SpinStarting = 1,
        Spinning = 2,
        SpinStopping = 3,
        Result = 4
    }
}
