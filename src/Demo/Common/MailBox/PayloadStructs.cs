/*
 * Fixed-layout mail records. When marshaled, fields sit in declaration order with no padding, each
 * bool takes four bytes, and each string is a 30-character UTF-16 buffer holding at most 29
 * characters.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.MailBox
{
    /// <summary>
    /// Marshals to 204 bytes: 24 for the two ints, the long and the two bools, then three 60-byte
    /// strings.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct MailList
    {
        public int ID;
        public int type;
        public long createTime;
        public bool userRead;
        public bool userReceived;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string title;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string contentText;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string itemList;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct GetMailRep
    {
        public int id;
        public bool result;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string reason;
    }
}
