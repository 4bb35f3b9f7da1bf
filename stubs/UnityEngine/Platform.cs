// Stands in for the Unity engine: device and platform services (Android bridge, SystemInfo, Cursor, Profiler); no device exists here.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    // No Android runtime exists: calls do nothing; an object result is another such blank object, any other result its default.
    public class AndroidJavaObject
    {
        readonly string className;

        internal AndroidJavaObject(string className) { this.className = className; }

        static T Result<T>(string className) { return typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject(className) : default(T); }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return Result<T>(className); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(className); }
        public T GetStatic<T>(string fieldName) { return Result<T>(className); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class SystemInfo
    {
        // A fixed identifier derived from the machine name.
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}

namespace UnityEngine.Profiling
{
    public static class Profiler
    {
        public static long GetTotalAllocatedMemory() { return GC.GetTotalMemory(false); }
        public static long GetTotalReservedMemory() { return GC.GetGCMemoryInfo().TotalCommittedBytes; }
        public static long GetTotalUnusedReservedMemory() { return Math.Max(0L, GetTotalReservedMemory() - GetTotalAllocatedMemory()); }
        public static long GetMonoHeapSize() { return GetTotalReservedMemory(); }
        public static long GetMonoUsedSize() { return GetTotalAllocatedMemory(); }
    }
}
