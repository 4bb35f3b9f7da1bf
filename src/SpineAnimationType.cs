/// <summary>
/// 炮台动画类型
/// </summary>
public enum SpineAnimationType
{
    /// <summary>
    /// 待机
    /// </summary>
    Idel,
    /// <summary>
    /// 开炮
    /// </summary>
    KaiPao
}
