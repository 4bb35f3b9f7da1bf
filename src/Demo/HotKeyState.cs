/*
 * Two hot-key states, Free and window, with values 0 and 1.
 */
namespace Demo
{
    public enum HotKeyState
    {
        Free,
        window
    }
}
