namespace Demo.Common.Network
{
    //登录信息 
    public struct LogInfo
    {
        /// <summary>
        /// Plain managed strings with no fixed size, so this type has no fixed marshalled layout.
        /// </summary>
        public string userName;    //用户名
        public string password;    //密码
    }
}
