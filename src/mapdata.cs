/*
 * Holds the data of the map in use for other scripts. Init finds the single "Map"-tagged object,
 * copies settings and the block list from its mapEditorData and removes MapGenScript from this
 * object. It then builds the height data and per-roll distances. allBlockList and boardBasePosData
 * are the same objects the map's component holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class mapdata : SingletonMonoBehavior<mapdata>
{
    public GameObject usingMap;     //記錄現使用地圖資訊以利讀取所需資料
    public GameObject usingBoard;
    public List<float> RoundsSizeDisantceList;  //計算每圈的圓心半徑
    public Transform mapCamera;     //記錄地圖相機
    public int startRollNumber;     //記錄轉盤從哪圈開始
    public List<allblockListClass> allBlockList;
    /// <summary>
    /// Builds a new value on every read, with centreHeight as its third component.
    /// </summary>
    public mapV3Pos centreMapV3Pos => new mapV3Pos(0, 0, centreHeight);
    public boardBasePosData boardBasePosData;
    public levelConditionInit levelConditionInit;
    public levelAchievementInit levelAchievementInit;
    public int centrePrefabsIndex;      //到生成時忘記背後邏輯，只能先純手動，請注意修改時要生成兩次
    public int centreHeight;    //到生成時忘記背後邏輯，只能先純手動，請注意修改時要生成兩次
    public int stageIndex;      //關卡是屬於遊戲中哪一個stage

    /// <summary>
    /// Stops right after loading when no map was found, leaving the height and distance data
    /// unbuilt.
    /// </summary>
    public void Init()
    {
        loadMapSetting();                 //讀取地圖prefab設定
        if (!usingMap)
        {
            return;
        }
        setupMapHeightData();          //設置地圖地板資訊(藥物需要這個所以不能拿掉)
        initRoundsSizeDisantceList();
    }

    /// <summary>
    /// Appends one value per roll, so the list index matches the roll number. Rolls before
    /// startRollNumber get zeros, and each later roll gets the distance between its first two block
    /// holders. Existing entries are not cleared. The loop stops at the first roll without a
    /// transform, and each measured roll needs at least two blocks.
    /// </summary>
    public List<float> initRoundsSizeDisantceList()
    {
        for (int i = 0; i < startRollNumber; i++)
        {
            RoundsSizeDisantceList.Add(0);
        }

        for (int rolls = startRollNumber; rolls < allBlockList.Count; rolls++)
        {
            if (!allBlockList[rolls].roll)
            {
                break;
            }
            float mapRadius = Vector3.Distance(allBlockList[rolls].blockList[1].parent.position, allBlockList[rolls].blockList[0].parent.position);
            RoundsSizeDisantceList.Add(mapRadius);
        }
        return RoundsSizeDisantceList;
    }

    void loopTheMapData()
    {
        for (int i = 0; i < allBlockList.Count; i++)
        {
            Debug.Log("roll : " + i);
            for (int j = 0; j < allBlockList[i].blockList.Count; j++)
            {
                Debug.Log("roll : " + i + "  index : " + j);
            }
        }
    }

    /// <summary>
    /// 初始化玩家能移動的格子
    /// </summary>
    void setupMapHeightData()
    {
        if (usingMap == null)
        {
            return;
        }
        SingletonMonoBehavior<gameModel>.instance.updateMapHeightData();
    }

    /// <summary>
    /// Does nothing when zero or several objects carry the "Map" tag.
    /// </summary>
    void loadMapSetting()
    {
        GameObject[] maps = GameObject.FindGameObjectsWithTag("Map");
        if (maps.Length != 1)
        {
            return;
        }
        usingMap = maps[0];
        usingBoard = GameObject.FindGameObjectWithTag("board");
        mapEditorData med = usingMap.GetComponent<mapEditorData>();
        levelConditionInit = med.levelConditionInit;
        levelAchievementInit = med.levelAchievementInit;
        allBlockList = med.blockList;
        boardBasePosData = med.boardBasePosData;
        startRollNumber = med.startRollNumber;
        centrePrefabsIndex = med.centrePrefabsIndex;
        centreHeight = med.centreHeight;
        stageIndex = med.mapStageIndex;

        // The same transform MapGenScript stores: the parent of the Camera component.
        mapCamera = usingMap.GetComponentInChildren<Camera>().transform.parent.gameObject.transform;

        //在本層中關閉自動生成地圖
        Destroy(gameObject.GetComponent<MapGenScript>());
    }
}
