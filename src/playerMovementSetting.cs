/*
 * Serializable player movement tuning, edited through developerSetting. It covers speed and speed
 * correction, aim jitter, the movement mode, walked-tile colouring, and the durations and curves
 * for dropping a picked-up piece or returning it.
 */
using UnityEngine;
using System;

[Serializable]
public class playerMovementSetting {
	
	[Tooltip("啟用速度補正 可以將每格所需時間補正至一致")]
    public bool activeSpeedFixer;
	
    [Tooltip("玩家經過1個格子需要多少時間")]
    public float speed;

    [Tooltip("每個格移動過去時會走過去格的正中心，這個值會使主角移動目標偏離正中心點")]
    public float littleRandomValue;

    [Tooltip("先走同圈然後先走裡面?,移動方法")]
    public movementMethodEnum movementMethod;

    [Tooltip("啟用塗鴉已走過方格系統")]
    public bool drawWalkEDColor;

	[Tooltip("提起棋子放開移到新地點的所需時間")]
	public float chessDropDownTime;
	
	[Tooltip("提起棋子放開移到新地點的進度曲線")]
    public AnimationCurve chessDropDownCurve;

	[Tooltip("提起棋子隨意放開回歸到原來地點的所需時間")]
	public float chessReturnTime;
	
	[Tooltip("提起棋子隨意放開距離原來坐標差多少改用fallHigh動畫")]
	public float chessReturnHighNormalDisantce;
	
	[Tooltip("提起棋子隨意放開回歸到原來地點的進度曲線")]
    public AnimationCurve chessReturnCurve;

    /// <summary>
    /// Eight movement modes, one of which is chosen through movementMethod; a new mode must be
    /// added here to appear in the Inspector.
    /// </summary>
    public enum movementMethodEnum {sameCircleThenInside, sameInsideThenCircle, onlyWalkOnce, pathfinding,followMouse,followMouseOnlyWalkOnce,simpleMoveOnceDir,pickUpChess }
    
}
