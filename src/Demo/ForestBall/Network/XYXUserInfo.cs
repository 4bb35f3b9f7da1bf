/*
 * Sequential, byte-packed layout for marshalling the user record; nick marshals as a fixed buffer
 * of 30 Unicode characters.
 */
using System.Runtime.InteropServices;

namespace Demo.ForestBall.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XYXUserInfo
    {
        public uint userId { get; set; }

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
        public uint headImg;
        public long gold;
    }
}
