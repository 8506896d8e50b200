/*
 * Tuning for dragging rings: rotation output ratio, a guard against misreading direction, and the
 * pixel distance before a press counts as a hold. It also sets the lerp or curve used for the
 * cancel rewind.
 */
using UnityEngine;

[System.Serializable]
public class circleSetting
{
    [Tooltip("抓住圈旋轉時的輸出比率")] public float dragCircleRotationPower;

    [Tooltip("抓住圈旋轉時防止誤判方向值")] public float misjudgment;

    [Tooltip("按著離開多少Pixel才判定為真的按著")] public float HODLdetectRange;

    [Tooltip("採用線性移動來顯示取消選圈")] public bool isLerpCanelMove;

    [Tooltip("線性移動取消選圈的速度")] public float LerpSpeed;

    [Tooltip("線性移動的歸0值")] public float interpolator;

    [Tooltip("取消選擇時的取消進度曲線")] public AnimationCurve canelRewindCurve;

    /// <summary>
    /// The Range attribute keeps the lock angle between 0 and 22.5.
    /// </summary>
    [Tooltip("鎖死卡卡卡的值 什麼角度會開始鎖死卡卡卡")]
    [Range(0, 22.5f)] public float freezeDetectRange;
}
