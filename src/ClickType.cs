/// <summary>
/// 点击类型
/// </summary>
public enum ClickType
{
    /// <summary>
    /// Click is 0 and Drag is 1.
    /// </summary>
    Click,
    Drag
}
