// Stands in for the Unity engine: UnityEngine.Time on the frame clock.
namespace UnityEngine
{
    public static class Time
    {
        static double now, fixedNow;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static int frameCount { get; private set; }

        internal static void BeginFrame()
        {
            frameCount++;
            deltaTime = Engine.FrameTime;
            now += Engine.FrameTime;
        }

        internal static bool NextFixedStep()
        {
            if (fixedDeltaTime <= 0f || fixedNow + fixedDeltaTime > now + 1e-4)
            {
                return false;
            }
            fixedNow += fixedDeltaTime;
            deltaTime = fixedDeltaTime;
            return true;
        }

        internal static void EndFixed() { deltaTime = Engine.FrameTime; }

        // Whether the clock has reached t (t taken from time), allowing for float rounding.
        internal static bool Reached(float t) { return now + 1e-4 >= t; }
    }
}
