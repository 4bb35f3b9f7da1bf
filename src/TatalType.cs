/// <summary>
/// 场景当前状态
/// </summary>
public enum TatalType
{
    /// <summary>
    /// 未知
    /// </summary>
    None,
    /// <summary>
    /// 经典场-水果机
    /// </summary>
    JinDian,
    /// <summary>
    /// 狩猎场-老虎机
    /// </summary>
    ShouLing
}
