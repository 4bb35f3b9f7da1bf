/*
 * Guild request and reply payloads, laid out sequentially with Pack = 1, so fields marshal in
 * declaration order without padding. Each string is a 30-character UTF-16 buffer of 60 bytes that
 * keeps at most 29 characters plus the terminating null. Each bool without MarshalAs takes 4
 * bytes.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Guild
{
    /// <summary>
    /// Three 4-byte fields, counting the bool: 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GuildConfigRep
    {
        public bool showIcon;
        public int showGuildMul;
        public int cangkuVip;
    }

    /// <summary>
    /// Four ints, then nick at offset 16: 76 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GuildApplyListRep
    {
        public uint applyId;
        public int headImg;
        public int vipLevel;
        public int mul;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    /// <summary>
    /// isOnline takes 4 bytes, which puts nick at offset 20 and makes the struct 80 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GuildMemberRep
    {
        public uint userId;
        public int honor;
        public bool isOnline;
        public int headImg;
        public int vipLevel;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct AllowApplyUpdReq
    {
        public bool allowApply;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ApplyMulUpdReq
    {
        public int applyMul;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GuildApplyReq
    {
        public int guildId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GuildGotoHellReq
    {
        public uint userId;
    }

    /// <summary>
    /// The only field is nick, so a name longer than 29 characters is cut short in the marshalled
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GuildInviteReq
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string nick;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GuildProcApplyReq
    {
        public int optType;
        public uint applyId;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GuildSearchReq
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string guildName;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct XuanyanUpdReq
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string xuanyan;
    }
}
