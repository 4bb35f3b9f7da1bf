/*
 * Registration record laid out for byte-level marshalling, with fields in declared order, 1-byte
 * packing and two-byte characters. Two ints, twelve fixed-width strings totalling 435 characters
 * (870 bytes) and two Int16 values give a marshalled size of 882 bytes, so any change to a field's
 * type, order or SizeConst shifts every later offset.
 */
using System;
using System.Runtime.InteropServices;

namespace SOLMEREN.Register
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct SRegUser
    {
        public int RegType;

        public int cpsID;
        /// <summary>
        /// Each ByValTStr size counts its terminating null, so marshalling keeps at most 31
        /// characters here and cuts off anything longer; the same holds for every string field, one
        /// below its SizeConst.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string cIMEI;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string cAndroidVer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string cPhone_model;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)] public string userName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)] public string password;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string cVerifyCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)] public string cVerifyKey;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string nickName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)] public string phoneNum;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)] public string cRealName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string ShenFenZheng;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)] public string cParentName;

        public Int16 versionNo;
        public Int16 versionNoLittle;
    }


}
