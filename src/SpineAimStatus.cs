/// <summary>
/// 瞄准线状态
/// </summary>
public enum SpineAimStatus
{
    /// <summary>
    /// NULL is 0 and therefore the default state of a fresh field. The three real states start at
    /// 1.
    /// </summary>
    NULL,
    /// <summary>
    /// 普通
    /// </summary>
    PUTONG,
    /// <summary>
    /// 锁定
    /// </summary>
    SUODING,
    /// <summary>
    /// 狂暴
    /// </summary>
    KUANGBAO
}
