/*
 * Holds one compile-time int constant, usable in switch labels.
 */
namespace Demo.Lib
{
    public struct Valide
    {
        public const int TAG_PACKHEAD = 0x0001E240;
    }
}
