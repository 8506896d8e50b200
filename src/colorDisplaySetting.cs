/*
 * Serializable colour group, edited in the Inspector through developerSetting, for tile and path
 * colours and a no-paint switch.
 */
using UnityEngine;
using System;
    
[Serializable]
public class colorDisplaySetting {
    public bool doNotPaint;
	
	[Tooltip("已探索方格顏色")]
    public Color markBoxColor;

    [Tooltip("傳送門方格顏色")]
    public Color portalBoxColor;

    [Tooltip("電梯方格顏色")]
    public Color elevatorBoxColor;

    [Tooltip("路徑顏色")]
    public Color pathColor;
}
