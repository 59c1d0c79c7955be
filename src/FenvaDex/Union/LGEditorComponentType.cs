/*
 * Editor component categories with fixed integer values 0 to 8, so stored numbers keep their
 * meaning.
 */
namespace FenvaDex.Union
{
    /// <summary>
    /// 编辑器组件类型
    /// </summary>
    public enum LGEditorComponentType
    {
        Core = 0,
        AdParams = 1,
        AdNet = 2,
        Account = 3,
        Push = 4,
        DevKit = 5,
        GamePlatform = 6,
        Build = 7,
        BuildPush = 8,
    }
}
