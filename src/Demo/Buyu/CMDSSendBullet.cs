/*
 * Packed bullet record: fields marshal in declaration order without padding, so reordering them
 * changes the byte layout.
 */
using System.Runtime.InteropServices;

namespace Demo.Buyu
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct CMDSSendBullet
    {
        public uint userId;
        public int bulletType;
        public int leaveBulletCount;
        public long userScore;
        public long userJifen;
        public long time;
    }
}
