/// <summary>
/// 道具类型
/// </summary>
public enum PropsType
{
    /// <summary>
    /// Covers three of the four SkillType members; ZYZC has no prop.
    /// </summary>
    LJF,
    BHZ,
    ZLP,
}
/// <summary>
/// buff脚本
/// </summary>
[System.Serializable]
public struct BuffScript
{
    public PropsUI_Script LJFBuff_Script;
    public PropsUI_Script BHZ_Script;
    public PropsUI_Script ZLP_Script;
}
