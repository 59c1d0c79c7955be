/*
 * Inspector-set audio assets: one GameObject prefab reference and ten AudioClip fields, one per
 * sound, read by the code that plays them.
 */
using UnityEngine;
/// <summary>
/// 播放列表
/// </summary>
[System.Serializable]
public struct AudioList
{
    public GameObject AudioPrefab;
    public AudioClip WuBaoHuZhaoCheliang;
    public AudioClip BaoHuZhaoCheLiang;
    public AudioClip WeiGuiCheLiangDianJi;
    public AudioClip Buff;
    public AudioClip UIClick;
    public AudioClip LJFChuFa;
    public AudioClip ZLPChuFa;
    public AudioClip ZYZCChuFa;
    public AudioClip JiuHuChe;
    public AudioClip JingChe;
}
