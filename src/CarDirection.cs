/// <summary>
/// 车辆方向
/// </summary>
public enum CarDirection
{
    /// <summary>
    /// Implicit values 0 and 1; reordering changes serialized data.
    /// </summary>
    Left,
    Right
}
