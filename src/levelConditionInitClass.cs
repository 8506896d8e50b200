/*
 * Serializable data classes, edited in the Inspector, that set up a level's achievements and its
 * win or lose conditions. mapEditorData stores one of each on a map prefab, and mapdata copies
 * them when the map loads. The boolean flags choose which conditions are judged; the int fields
 * give targets and the allowed deviation above and below them.
 */
using System.Collections.Generic;
using UnityEngine;

//關卡成就
[System.Serializable]
public class levelAchievementInit
{
    public List<AchievementName> achievements;     //成就種類
    public int EliminateLimit;
    public int roundNumber;
}

[System.Serializable]
public class achievements    //成就宣告
{
    public AchievementName achievementEnum; //成就種類
    public bool isDone;                     //成就有沒有被解開
}




//關卡條件
[System.Serializable]
public class levelConditionInit
{
    /// <summary>
    /// The two Header attributes stack as two headings above useStepCount in the Inspector.
    /// </summary>
    [Header("設定使用哪種勝出/失敗條件判定")]

    [Header("放置鑰匙進關卡即代表使用鑰匙設定")]

    [Tooltip("使用步數作判定")]
    public bool useStepCount;

    [Tooltip("使用已探索過方格作判定")]
    public bool useMarkedCount;           //使用已探索過方格作判定

    [Tooltip("使用可用圈數作判定")]
    public bool useRounds;

    [Tooltip("使用即死中心點判定")]
    public bool useDeadlyEnd;

    [Header("設定勝出/失敗條件判定詳情")]
    [Tooltip("Arbitary text message")]
    public int Level;                   //關卡號碼
    [Tooltip("可用圈數")]
    public int availableRounds;         //可用圈數
    [Tooltip("地圖地形特色設定")]
    public specialMapSettingEnum specialMapSetting;//地圖地形特色設定
    [Tooltip("目標步數")]
    public int targetStepCount;         //目標步數

    [Tooltip("目標步數上下誤差")]
    public int stepCountLevelCondition; //目標步數上下誤差

    [Tooltip("目標已探索過方格")]
    public int targetMarkedPosCount;    //目標已探索過方格

    [Tooltip("目標已探索過方格上下誤差")]
    public int MarkedPosCountLevelCondition;    //目標已探索過方格上下誤差

    [Tooltip("設定可用圈數模式")]
    public gameModel.markedBoxSetting markedBoxSet;    //可用圈數模式


    /// <summary>
    /// New instances start with this turned on.
    /// </summary>
    public bool useOverFlowGameOver = true;    //是否開啟超過圈數及格數gameover
}
