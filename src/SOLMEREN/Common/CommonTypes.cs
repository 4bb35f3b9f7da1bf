/*
 * Shared value types and enums with no behavior; the interop import is used only by PaySign, to
 * set how its string is laid out when marshaled.
 */
using System.Runtime.InteropServices;

namespace SOLMEREN.Common
{
    public struct CommonItemNum
    {
        public int itemId;

        public long itemNum;
    }

    /// <summary>
    /// Plain numbered values, not bit flags: OnlyGuest | OnlyAccount is 0 | 1 = 1, which is
    /// OnlyAccount rather than Guest_Account (3).
    /// </summary>
    public enum LoginModelType
    {
        OnlyGuest = 0,
        OnlyAccount = 1,
        OnlyThird = 2,
        Guest_Account = 3,
        Guest_Third = 4,
        Account_Third = 5,
        WX = 6,
        Guest_WX = 7,
        Account_WX = 8,
        Guest_Account_Third = 9,
        Tencent = 10,
        FastOrAccount = 11
    }

    public enum PayChannelType
    {
        google = 50
    }

    public struct PaySign
    {
        public int channel_type;

        public uint UserID;

        public int BuyThingsID;

        public int BuyNum;

        public int CpsID;

        public int lenChannelUID;

        /// <summary>
        /// When marshaled, the string becomes an inline fixed buffer of 512 characters and longer
        /// values are truncated to fit; lenChannelUID is a separate int that nothing here keeps in
        /// step with channelUID.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 512)]
        public string channelUID;
    }

    public enum RegisterModel
    {
        FastNick = 0,
        FastPhone = 1,
        FastNick_FastPhone = 2,
        ComplexNick = 3,
        ComplexPhone = 4,
        ComplexNick_ComplexPhone = 5
    }

    public struct ResultResponse
    {
        public bool isSuccessed;

        public string reason;

        public int reasonCode;
    }
}
