namespace SOLMEREN.Login
{
    /// <summary>LoginReq channel of a third-party login.</summary>
    public enum E_THIRD_CHANNEL
    {
        WEIXIN = 1,
        WEIXIN_UNION = 2
    }
}
