/// <summary>
/// 车辆类型
/// </summary>
public enum CarType
{
    /// <summary>
    /// Implicit values 0–3; serialized by index, so append new types at the end.
    /// </summary>
    NormalCar,
    ViolationsCar,
    OfficialCar,
    BossCar,
}
