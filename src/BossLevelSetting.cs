/*
 * Serializable boss-stage settings edited in the inspector: the countdown, whether a boss car
 * getting through fails the level, spawn timing and chance, the boss car prefabs and the clicks
 * required.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Boss关卡数据设定
/// </summary>
[System.Serializable]
public struct BossLevelSetting
{
    [Header("Boss关卡倒计时时间")]
    public float boosDownTime;
    [Header("Boss车辆通过是否失败")]
    public bool boosIsClose;
    [Header("Boss车辆通过时间")]
    public float createCarTime;
    [Header("Boss车辆是否产生间隔时间")]
    public float createCarInterval;
    [Header("Boss车辆产生几率")]
    public float createCarChance;
    [Header("Boss车辆")]
    public List<GameObject> bossCarParfab;
    [Header("Boss车辆点击次数")]
    public int bossCarClickIndex;
}
