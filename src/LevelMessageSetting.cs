/*
 * Serializable data shapes for the game: the save record, the per-level configuration edited in
 * the inspector, and the prefab lists that configuration points to. The level config nests the
 * boss settings and the car prefab lists for each type, so one inspector entry describes a whole
 * level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps a GameObject list in a struct so that it can itself be an element of a serialized list,
/// which Unity does not serialize as a bare nested List.
/// </summary>
[Serializable]
public struct Paricles
{
    public List<GameObject> gameObjects;
}
/// <summary>
/// 存档数据
/// </summary>
[Serializable]
public struct LoadSaveData
{
    public int Joint;
    public int LJFLevel;
    public int BHZLevel;
    public int ZLPLevel;
    public int ZYZCLevel;
    public float SettingMainAduio;
    public float SettingGameAudio;
    public int LevelID;
    public int CurrentMaxID;
}
/// <summary>
/// 关卡配置表
/// </summary>
[Serializable]
public struct LevelMessageSetting
{
    [Header("初始通过时间")]
    public float throughTime;
    [Header("每隔多少秒判断一次车辆产生")]
    public float instanceCarTime;
    /// <summary>
    /// Following its header, a roll below this value produces a violation car. With 0.3, rolls of
    /// 0.12 and 0.29 give violation cars, while 0.31 and 0.8 give normal cars.
    /// </summary>
    [Header("每隔0.5秒违规概率 0-1之前 小于设定数值为违规，大于为正常 : 左侧车道")]
    public float ViolationSprobaBilityLeft;
    /// <summary>
    /// Its header makes this apply only when no violation car was chosen. Read that way, the
    /// official-car chance per check is (1 − violation) × this value; for example, 0.3 and 0.5 give
    /// 0.35.
    /// </summary>
    [Header("每隔0.5秒不产生违规车辆时 产生官方概率 0-1 左 小于为生成 大于为不生成")]
    public float officialProbabilityLeft;
    [Header("需要点击违规车辆的次数")]
    public int carIndex;
    [Header("关卡倒计时时长")]
    public float downTime;
    [Header("3个背景场地ID")]
    public List<int> bgId;
    [Header("点击或拖拽车辆类型概率设置 左")]
    public ClickSettingData clickSettingDataLeft;
    public float x1;
    public float x2;
    /// <summary>
    /// Only 0 and 1 are described; other integers have no stated meaning.
    /// </summary>
    [Header("0 代表违规车辆通过结束 1 代表通过不结束")]
    public int closeOrOpen;
    [Header("放置所需要的普通车辆预制体")]
    public NormalCarType_Level normalCarType_Level;
    [Header("放置所需要的违规车辆预制体")]
    public ViolationsCar_Level violationsCar_Level;
    [Header("放置所需要的官方车辆预制体")]
    public OfficialCar_Level officialCar_Level;
    [Header("关卡特效对象")]
    public GameObject levelEffectObject;
    [Header("是否打开进入boss阶段开关")]
    public bool isOpenBoss;
    [Header("Boss关卡数据设定")]
    public BossLevelSetting bossLevelSetting;
}
/// <summary>
/// 放置所需要的NormalCarType预制体
/// </summary>
[Serializable]
public struct NormalCarType_Level
{
    public List<GameObject> NormalCarArray;
}
/// <summary>
/// 放置所需要的ViolationsCarType预制体
/// </summary>
[Serializable]
public struct ViolationsCar_Level
{
    public List<GameObject> ClickOneProbability_Array ;
    public List<GameObject> ClickTwoProbability_Array;
    public List<GameObject> ClickThreeProbability_Array;
    public List<GameObject> ClickFourProbability_Array;
    public List<GameObject> ClickFiveProbability_Array;
    public List<GameObject> DragSixProbability_Array;
    public List<GameObject> DragSevenProbability_Array;
}
/// <summary>
/// 放置所需要的OfficialCarType预制体
/// </summary>
[Serializable]
public struct OfficialCar_Level
{
    public List<GameObject> OfficialCarArray;
}
