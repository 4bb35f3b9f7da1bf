/*
 * Fixed-layout title and group-buy records, laid out in field order with no padding. When
 * marshaled, bools take four bytes and rewardList is a 30-character UTF-16 inline buffer.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Model
{
    /// <summary>
    /// Marshals to 12 bytes, with limitTime at offset 4 because Pack = 1 drops the padding a long
    /// would otherwise get.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct UserTitleInfo
    {
        public int titleId;
        public long limitTime;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GroupBuyConfig
    {
        public int id;
        public int GBPerson;
        public int needYuanBao;
        public bool isGet;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string rewardList;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GroupBuyInfo
    {
    }
}
