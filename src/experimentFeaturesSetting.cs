/*
 * Switches for the input driver and an experimental method selector, plus the heights of a
 * picked-up piece and of a piece over a valid drop point.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class experimentFeaturesSetting {
    public driverSettingEnum driverSetting;

    public experimentFeaturesEnum experimentFeatures;

    [Tooltip("拿起棋子模型高度設定")] public float[] pickUpHeight;

    [Tooltip("當玩家滑鼠坐標命中可放下的地方時棋子模型的固定高度設定")] public float whenPlayerHitDropDownPointChessHeight;


    public enum driverSettingEnum {
        auto,
        pcInputOnly,
        androidInputOnly,
    }


    public enum experimentFeaturesEnum {
        method1,
        method2,
        method3
    }
}
