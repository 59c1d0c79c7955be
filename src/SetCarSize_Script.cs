/*
 * Holds inspector-set size proportions plus lists of sprites and Paricles for a car object; it has
 * no methods.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetCarSize_Script : MonoBehaviour
{
 
    [Header("车子宽度")]
    public float SizeProportionX;
    [Header("车子高 为高除于当前值")]
    public float SizeProportionY;
    [Header("请放入需要替换的违规贴图，点击一次 替换一张")]
    public List<Sprite> sprites;
    [Header("请放入需要替换的违规特效，点击一次 播放一个数组")]
    public List<Paricles> paricles;
}
