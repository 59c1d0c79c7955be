/*
 * Holds one level's settings as plain serializable fields, filled by ExcelRead.ReadGoodsExcel from
 * the spreadsheet column shown in the comment above each group; uint fields read blank,
 * non-numeric or negative cells as 0.
 */
using UnityEngine;
using System;

[Serializable]
public class Goods
{

    // 0   1       2 3 4      5      6
    public uint LevelID;
    public float ThroughTime;
    public float InstanceCarTime;

    public float ViolationSprobaBilityLeft;
    public float OfficialProbabilityLeft;

    public uint CarIndex;
    public uint DownTime;
    // 7      8    9 
    public uint Element0;
    public uint Element1;
    public uint Element2;

    // 10    11   12    13     14        15     16
    public float ClickOneProbability;
    public float ClickTwoProbability;
    public float ClickThreeProbability;
    public float ClickFourProbability;
    public float ClickFiveProbability;
    public float DragSixProbability;
    public float DragSevenProbability;

    //17 18
    public float X1;
    public float X2;

    // 19  20 21  22
    public uint CloseOrOpen;
    public uint LevelEffectID;
    public uint IsOpenBoss;
    public float BossDownTime;

    /// <summary>
    /// Read from column 23, which the index comment above does not list.
    /// </summary>
    public uint BossIsClose;

    // 24  25  26
    public uint CreateCarTime;
    public float CreateCarInterval;
    public float CreateCarChance;


    //27 ,28,29,30
    public uint boss1ID;
    public uint boss2ID;
    public uint boss3ID;
    public uint BossCarClickIndex;




}
