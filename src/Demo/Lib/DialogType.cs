/*
 * Dialog kind constants; single is 1.
 */
namespace Demo.Lib
{
    public class DialogType
    {
        public const int single = 1;
    }
}
