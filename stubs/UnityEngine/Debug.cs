// Stands in for the Unity engine: UnityEngine.Debug (writes to standard error; GAME_LOG=quiet silences Log and LogWarning).
using System;

namespace UnityEngine
{
    /// <summary>
    /// LogError and LogException print even when quiet; Unity's own Debug reads no environment
    /// variable.
    /// </summary>
    public static class Debug
    {
        static readonly bool quiet = Environment.GetEnvironmentVariable("GAME_LOG") == "quiet";

        static void Write(string prefix, object message, bool always)
        {
            if (always || !quiet)
            {
                Console.Error.WriteLine(prefix + (message ?? "Null"));
            }
        }

        public static void Log(object message) { Write("[Log] ", message, false); }
        public static void LogWarning(object message) { Write("[Warning] ", message, false); }
        public static void LogError(object message) { Write("[Error] ", message, true); }
        public static void LogException(Exception exception) { Write("[Exception] ", exception, true); }
    }
}
