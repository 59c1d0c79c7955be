/*
 * Shared inspector types: a two-value closed/open state, the six scene parent objects split into
 * left and right sides, and the three popup window roots.
 */
using UnityEngine;

/// <summary>
/// 状态类型
/// </summary>
public enum StateType
{
    /// <summary>
    /// Close is the first member, so it is the default value, 0.
    /// </summary>
    Close,
    Open
}
/// <summary>
/// UI对象父物体
/// </summary>
[System.Serializable]
public struct UIObjectParent 
{
    public GameObject LeftScenery;
    public GameObject LeftEmergencyLane; 
    public GameObject LeftNormalLanes; 
    public GameObject RightScenery; 
    public GameObject RightEmergencyLane; 
    public GameObject RightNormalLanes; 
}
/// <summary>
/// 弹窗父物体
/// </summary>
[System.Serializable]
public struct UIParent
{
    [Header("加油弹窗")]
    public GameObject JiaYouTanChuang;
    [Header("设置弹窗")]
    public GameObject SettingTanChuang;
    [Header("技能弹窗")]
    public GameObject SkillTanChuang;
}
