/*
 * Message box kind constants; B1 is 1.
 */
namespace Demo.PaTa.View
{
    public class MessageBoxType
    {
        public const int B1 = 1;
    }
}
