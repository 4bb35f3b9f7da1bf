/*
 * Explicit numbers keep each member's value fixed, whatever the declaration order.
 */
namespace SOLMEREN.Login
{
    /// <summary>Values of LoginController.guestThirdLoginType.</summary>
    public enum ThirdLoginType
    {
        ThirdLogIn = 0,
        GuestLogIn = 1,
        GuestThirdLogIn = 2
    }
}
