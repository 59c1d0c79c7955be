/// <summary>
/// 音乐播放类型
/// </summary>
public enum AudioType
{
    /// <summary>
    /// BGAudio is 0; GameAudio is 1 by implicit numbering.
    /// </summary>
    BGAudio = 0,
    GameAudio,
}
