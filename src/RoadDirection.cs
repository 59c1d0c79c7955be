/// <summary>
/// 道路方向
/// </summary>
public enum RoadDirection
{
    /// <summary>
    /// Left is 0 and Right is 1, as in CarDirection.
    /// </summary>
    Left,Right
}
/// <summary>
/// 道路类型
/// </summary>
public enum Road_Type
{
    /// <summary>
    /// EmergencyRoad is 0 and NormalRoad is 1.
    /// </summary>
    EmergencyRoad,
    NormalRoad
}
