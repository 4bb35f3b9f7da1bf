/*
 * Two formatted classes rather than structs: WorldBossRankInfo marshals as one four-byte int, and
 * WorldBossInfo declares no fields.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public class WorldBossRankInfo
    {
        public int rank;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public class WorldBossInfo
    {
    }
}
