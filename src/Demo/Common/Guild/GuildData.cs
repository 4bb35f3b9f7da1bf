/*
 * Defines fixed-layout guild records (search and rank results, a create request and full guild
 * info) that Marshal can turn into raw bytes and back. Sequential layout with Pack = 1 places each
 * field right after the one before it, with no padding, so field order alone sets the byte
 * offsets. With CharSet.Unicode, each ByValTStr string takes SizeConst UTF-16 units of two bytes
 * each, and one of those units is kept for the terminating null.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace Demo.Common.Guild
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GuildSearchRep
    {
        /// <summary>
        /// Comes first, so guildName starts at byte offset 4 and ends at offset 44, since its 20
        /// units take 40 bytes.
        /// </summary>
        public int guildId;									//所属公会
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string guildName;							//公会名称
        public int guildIcon;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string leaderNick;
        public int playerNum;
        public int maxNum;
        /// <summary>
        /// By default a bool field marshals as a 4-byte BOOL, not as one byte, which shifts every
        /// later offset.
        /// </summary>
        public bool allowApply;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string xuanyan;//宣言
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GuildCreateReq
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string guildName;							//公会名称
        public int guildIcon;
        public int flagId;
        public bool allowApply;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string xuanyan;//宣言
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GuildRankRep
    {
        public int guildId;	//所属公会
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string guildName;	//公会名称
        public int guildIcon;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string leaderNick;
        public int playerNum;
        public int maxNum;
        public bool allowApply;	//是否人工审核
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string xuanyan;//宣言
    };

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct GuildInfoRep
    {
        public int guildId;	//所属公会ID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string guildName;	//公会名称
        /// <summary>
        /// It is unsigned while guildId is signed; both are 4 bytes, but values above int.MaxValue
        /// read differently.
        /// </summary>
        public uint    leaderUserId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string leaderNick;
        public int playerNum;
        public int maxNum;
        public int guildIcon;
        public int flagId;
        public bool allowApply;	//是否人工审核
        public int applyMul;
        public int applyVip;
        /// <summary>
        /// With SizeConst 100, at most 99 characters fit; longer text is cut when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string xuanyan;//宣言
    
    };
}
