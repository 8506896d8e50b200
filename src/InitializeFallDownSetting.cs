/*
 * Inspector tuning for the drop-in sequence after a scene loads: whether it runs, delays before it
 * starts and between rings, pieces and player, and drop height and duration, each with a random
 * spread, plus the fall curve.
 */
using System;
using UnityEngine;

[System.Serializable]
public class InitializeFallDownSetting
{
    [Tooltip("啟用")]
    public bool isNeedInitializeFallDown;

    [Tooltip("在載入場景後要等幾秒後才開始進行丟落程序")]
    public float waitHowManySecondToEnterFallDownProgress;

    [Tooltip("要等幾秒後才會把該圈落下")]
    public float fallDownHowManyEachRollNeedSecondWait;

    public float chessThingFallDownSecondWait;

    public float playerChessFallDownsecondWait;

    [Tooltip("高度多少")]
    public float height = 15;
    
    [Tooltip("高度的隨機要素")]
    public float heightRandomValue = 7;

    [Tooltip("由高點丟落至棋盤所需的時間")]
    public float Second;

    [Tooltip("由高點丟落至棋盤所需的時間的隨機要素")]
    public float SecondRandomValue;

    public float playerDropDownDisantce;

    [Tooltip("曲線值")]
    public AnimationCurve initializeFallDownCurve;
}
