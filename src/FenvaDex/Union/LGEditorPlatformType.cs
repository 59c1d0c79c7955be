/*
 * Editor target platforms with fixed integer values 0 to 2.
 */
namespace FenvaDex.Union
{
    /// <summary>
    /// 编辑器平台类型
    /// </summary>
    public enum LGEditorPlatformType
    {
        Android = 0,
        iOS = 1,
        Editor = 2,
    }
}
