/*
 * Serializable timing and display options for path particles, edited in the Inspector through
 * developerSetting.
 */
using UnityEngine;
using System;

[Serializable]
public class pathParticleSetting {
    
    [Tooltip("每隔幾多秒生成1粒")]
    public float SpawnTime;
    
    [Tooltip("路徑粒子經過1個格子需要多少時間")]
    public float SpeedTime;

    [Tooltip("粒子移除停留時間")]
    public float destoryDelayTime;

    [Tooltip("設定要不要顯示路徑顏色")]
    public bool showPathColor;
}
