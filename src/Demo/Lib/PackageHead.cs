/*
 * Frame header of eight uints with no padding, 32 bytes in all. RecvPool takes Len as the number
 * of body bytes that follow the header.
 */
using System.Runtime.InteropServices;

namespace Demo.Lib
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PackageHead
    {
        public uint Cmd;
        public uint SecondCmd;
        public uint Len;
        public uint dwTagIsPackHead;
        public uint dwReserved1;
        public uint dwReserved2;
        public uint dwReserved3;
        public uint dwReserved4;
    }
}
