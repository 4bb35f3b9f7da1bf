/*
 * Login credentials as raw byte buffers. With no StructLayout attribute it uses default sequential
 * layout, 4 + 4 + 60 + 64 = 132 bytes.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    //登录信息 
    public struct LoginInfo
    {
        public int LenAccount;                                                  //+原大厅登录数据包，增加长度
        public int LenPsw;                                                      //+原大厅登录数据包，增加长度
        /// <summary>
        /// A fixed 60-byte field that follows both length ints in the layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] bUserName;                                                  //登录用户名
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] bPassword;                                                  //登录密码
    }
}
