/*
 * Inspector values for a two-phase car scale animation, from the start scale up to the peak and
 * then down to the end scale, with a duration for each phase.
 */
using System;
using UnityEngine;
/// <summary>
/// 车辆动画
/// </summary>
[Serializable]
public struct CarAnimationSetting
{
    [Header("0.9-1.1 花费所需时间")]
    public float time;
    [Header("1.1-1 花费所需时间")]
    public float twotime;
   [Header("起始缩放值")]
   public float startscale;
   [Header("最大缩放值")]
   public float Maxscale;   
   [Header("最终缩放值")]
    public float endscale;
}
