namespace Demo.RealNameVerify
{
    public enum RealNameVerifyState
    {
        /// <summary>
        /// 未验证
        /// </summary>
        NotVerify = 0,
        /// <summary>
        /// 验证成功
        /// </summary>
        Verifyed = 1,
        /// <summary>
        /// 验证中
        /// </summary>
        Verifying = 2,
        /// <summary>
        /// 隐藏
        /// </summary>
        NotShow = 100
    }
}
