/// <summary>
/// 技能作用对象
/// </summary>
public enum SkillAttackType
{
    /// <summary>
    /// 单体
    /// </summary>
    Single = 1,
    /// <summary>
    /// 群体/区域
    /// </summary>
    Group = 2
}
