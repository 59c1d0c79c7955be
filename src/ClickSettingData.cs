using System;
/// <summary>
/// 车辆点击比例
/// </summary>
[Serializable]
public struct ClickSettingData
{
    /// <summary>
    /// One weight per click or drag kind; each pairs with the list of the same name in
    /// ViolationsCar_Level.
    /// </summary>
    public float ClickOneProbability;
    public float ClickTwoProbability;
    public float ClickThreeProbability;
    public float ClickFourProbability;
    public float ClickFiveProbability;
    public float DragSixProbability;
    public float DragSevenProbability;
}
