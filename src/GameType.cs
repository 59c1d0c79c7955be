/// <summary>
/// 游戏类型
/// </summary>
public enum GameType
{
    /// <summary>
    /// Implicit order 0–2; appending keeps stored values valid.
    /// </summary>
    GameStart,
    BossLevel,
    GameEnd
}
