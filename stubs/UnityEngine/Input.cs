// Stands in for the Unity engine: UnityEngine.Input and KeyCode, fed by Engine.PressKey and Engine.PressPointer.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, Space = 32,
        C = 99, E = 101, Q = 113, R = 114, T = 116, W = 119, Y = 121,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F5 = 286,
        Mouse0 = 323
    }

    public static class Input
    {
        static readonly List<KeyCode> queued = new List<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Vector3 pointer;

        internal static void Press(KeyCode key) { lock (queued) queued.Add(key); }

        // The pointer goes down at the screen point in this frame and up in the next.
        internal static void PressPointer(Vector3 at)
        {
            pointer = at;
            down.Add(KeyCode.Mouse0);
        }

        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            lock (queued)
            {
                down.UnionWith(queued);
                queued.Clear();
            }
            up.ExceptWith(down);
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get { return pointer; } }
        /// <summary>
        /// Always 0 in this stub, whereas Unity reports the touches of the current frame.
        /// </summary>
        public static int touchCount { get { return 0; } }
    }
}
