/// <summary>
/// 技能类型
/// </summary>
public enum SkillType
{
    /// <summary>
    /// 绿军帽
    /// </summary>
    LJF,
    /// <summary>
    /// 包呼啸车辆
    /// </summary>
    BHZ,
    /// <summary>
    /// 炸裂弹
    /// </summary>
    ZLP,
    /// <summary>
    /// 疯狂追踪弹
    /// </summary>
    ZYZC
}
