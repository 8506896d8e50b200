/*
 * Component on a map prefab that holds the level's settings and the layout produced by
 * MapGenScript; mapdata.loadMapSetting copies these fields when the map is used in a scene. The
 * hidden fields are filled by the generator, not by hand.
 */
using System.Collections.Generic;
using UnityEngine;

public class mapEditorData : MonoBehaviour
{
    public string mapName;  //地圖名稱
    [Tooltip("Arbitary text message")]
    [Range(0, 99)]
    public int mapIndex;    //地圖指標，以方便多人模式抽取地圖
    [Range(0, 9)]
    public int mapStageIndex;   //地圖所屬stage指標
    [Tooltip("Arbitary text message")]
    public levelConditionInit levelConditionInit;   //關卡條件算法資料
    public levelAchievementInit levelAchievementInit;   //關卡獎盃判斷方式資料
    [Range(0, 99)]
    public int specialLevelIndex;
    [Range(0, 9)]
    public int centrePrefabsIndex;
    [Range(0, 9)]
    public int centreHeight;
    [HideInInspector]
    public List<allblockListClass> blockList;
    [HideInInspector]
    public int startRollNumber; //轉盤開始圈數
    [HideInInspector]
    public boardBasePosData boardBasePosData;

}
