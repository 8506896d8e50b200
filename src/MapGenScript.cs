/*
 * Builds a ring-shaped board inside a freshly instantiated empty map prefab and publishes the
 * result to the mapdata singleton. genTheMap runs every step in a fixed order. It validates the
 * settings, creates the camera and board root, and creates one transform per roll. It then fills
 * each roll with blocks from blockFactory, stores the block list on the map's mapEditorData and
 * hands the same list to mapdata, after which other singletons re-read angles and heights. The
 * per-roll block count comes from changeBlockSpawnRule, which writes thisRollHowManyBlock and may
 * advance spawnBlockTimes, so rolls are filled in ascending order. Shadow, mesh and box-type
 * helpers work on the finished data afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapGenScript : SingletonMonoBehavior<MapGenScript>
{
    /// <summary>
    /// Root of the map under construction; it stays set between calls, so genTheMap only
    /// instantiates a new one when this is null.
    /// </summary>
    GameObject emptyMap;
    GameObject spawnInThisObject;
    /// <summary>
    /// Working list with one entry per roll index; outputGenData hands it to mapdata and nulls this
    /// field, so resetMapData has to recreate it before the next build.
    /// </summary>
    List<allblockListClass> allBlockList = new List<allblockListClass>();
    public GameObject shadow;

    public int centreMeshIndex;      //中心mesh prefab指標

    /// <summary>
    /// Number of rolls to create; checkData requires at least 2 and no more than the floor mesh
    /// list holds.
    /// </summary>
    public int roll;              //圈數
    /// <summary>
    /// Roll index from which blocks are laid out around the ring at increasing angles; rolls
    /// between 0 and this index get blocks that all sit at angle 0.
    /// </summary>
    public int whichRollStartHaveBlock;
    public int howManyBlockHaveInRollWhoStartHaveBlock;
    public int centrePrefabsIndex;
    public int centreHeight;
    [Range(0, 4)] public int spawnBlockRule;
    /// <summary>
    /// Radial spacing between rolls; roll i's blocks are placed at i * rollDisantce + rollDisantce
    /// / 2, so a spacing of 2 gives 1, 3, 5 and so on.
    /// </summary>
    public float rollDisantce = 2f;
    GameObject boardObject;
    /// <summary>
    /// Kept as a float so it can take the result of Mathf.Pow directly.
    /// </summary>
    float thisRollHowManyBlock;       //記錄這輪將生成多少環節
    float thisRollPerAngles;          //記錄這輪每個環節間的角度(轉盤角度差)
    int spawnBlockTimes;             //計算總生成次數，並依照規則將在N時變更轉盤環節數
    public void init()
    {
    }

    /// <summary>
    /// Loads the empty map prefab from Resources and instantiates it at the world origin; genTheMap
    /// calls this only when no map root exists yet.
    /// </summary>
    public void SpawnEmptyMap()
    {
        emptyMap = Resources.Load("Prefabs/map/emptyMapObject/map (empty)") as GameObject;
        spawnInThisObject = Instantiate(emptyMap, new Vector3(0, 0, 0), Quaternion.identity);
    }

    /// <summary>
    /// For each roll in mapdata, records every block holder's position as an offset from the map
    /// root into the map's mapEditorData, so positions can be restored relative to the map. It
    /// reads mapdata.allBlockList, so it has to run after outputGenData.
    /// </summary>
    public void recordBaseVector3()
    {
        for (int rolls = 0; rolls < SingletonMonoBehavior<mapdata>.instance.allBlockList.Count; rolls++)
        {
            spawnInThisObject.GetComponent<mapEditorData>().boardBasePosData.roll.Add(new boardBasePosBlockData());
            spawnInThisObject.GetComponent<mapEditorData>().boardBasePosData.roll[rolls].BaseBlockVector3 = new List<Vector3>();
            for (int blocks = 0; blocks < SingletonMonoBehavior<mapdata>.instance.allBlockList[rolls].blockList.Count; blocks++)
            {
                // A block whose first child slot is empty gets a zero vector appended instead of
                // an offset.
                if (!SingletonMonoBehavior<mapdata>.instance.allBlockList[rolls].blockList[blocks].childBlock[0])
                {
                    SingletonMonoBehavior<mapdata>.instance.boardBasePosData.roll[rolls].BaseBlockVector3.Add(new Vector3());
                    continue;
                }
                print("i" + rolls + "  j" + blocks + "  " + SingletonMonoBehavior<mapdata>.instance.allBlockList[rolls].blockList[blocks].parent.position);
                // The offset is the block parent's world position minus the map root's position; a
                // holder at (3,0,4) under a root at the origin gives (3,0,4).
                Vector3 offset = SingletonMonoBehavior<mapdata>.instance.allBlockList[rolls].blockList[blocks].parent.position - spawnInThisObject.transform.position;
                spawnInThisObject.GetComponent<mapEditorData>().boardBasePosData.roll[rolls].BaseBlockVector3.Add(offset);
                // Points mapdata at the same boardBasePosData object the component holds, so both
                // see later additions.
                SingletonMonoBehavior<mapdata>.instance.boardBasePosData = spawnInThisObject.GetComponent<mapEditorData>().boardBasePosData;
            }
        }
    }
    public void genTheMap()
    {
        // Makes sure a map root exists before checkData, which fails on a null root.
        if (spawnInThisObject == null)
        {
            SpawnEmptyMap();
        }
        if (!checkData())       //資料齊全才能生成地圖
        {
            Debug.LogError("spawnERROR plz CheckInputData");
            return;
        }

        init();

        // The "Map" tag is what mapdata.loadMapSetting searches for when a scene loads.
        spawnInThisObject.tag = "Map";

        SingletonMonoBehavior<mapdata>.instance.usingMap = spawnInThisObject;
        //紀錄過關條件(目前只支援單一地圖產生一個過關條件)
        SingletonMonoBehavior<mapdata>.instance.levelConditionInit = spawnInThisObject.GetComponent<mapEditorData>().levelConditionInit;

        spawnInThisObject.GetComponent<mapEditorData>().centreHeight = centreHeight;
        spawnInThisObject.GetComponent<mapEditorData>().centrePrefabsIndex = centrePrefabsIndex;

        // This has to come before spawnRoll, because a previous build left allBlockList null.
        resetMapData();

        spawnCamera();           //生成地圖所需相機及sett
        // Stores the transform one level above the Camera component, the same transform
        // loadMapSetting looks up later.
        SingletonMonoBehavior<mapdata>.instance.mapCamera = spawnInThisObject.GetComponentInChildren<Camera>().transform.parent.gameObject.transform;        //記錄地圖上的相機transform
        spawnBlock();           //生成地圖所需環節相關資訊
        spawnRoll();
        spawnBlockInRoll();

        // Runs before outputGenData, so mapEditorData.blockList and mapdata.allBlockList end up
        // referencing the same list.
        recordMapDetail();

        spawnInThisObject.name = "map (a new one plz rename)";

        outputGenData();

        // This and the following calls read mapdata.allBlockList, so they depend on outputGenData
        // having run first.
        SingletonMonoBehavior<circleSlide>.instance.reProofreadMapAngles(SingletonMonoBehavior<mapdata>.instance.allBlockList);

        SingletonMonoBehavior<raycastHeight>.instance.updateMapHeightData();

        recordBaseVector3();

        Debug.Log("genComplete!");
        Debug.LogError("把地圖制作成prefab就好離開");
    }

    /// <summary>
    /// Validates the generation settings; each failure logs and returns false. For example, roll =
    /// 5 with four floor meshes fails the second check.
    /// </summary>
    bool checkData()
    {
        if (roll <= 1)
        {
            Debug.LogError("roll less more 2");
            return false;
        }

        if (roll > SingletonMonoBehavior<boxMeshBase>.instance.rollFloorMeshlList.Count)
        {
            Debug.LogError("rollMeshList is Too small, must be more than " + (roll));
            return false;
        }

        if (howManyBlockHaveInRollWhoStartHaveBlock <= 1)
        {
            Debug.LogError("howManyBlockHaveInSecondRoll less more 2");
            return false;
        }

        if (spawnInThisObject == null)
        {
            Debug.LogError("spawnInThisObject are null");
            return false;
        }

        foreach (GameObject item in SingletonMonoBehavior<boxMeshBase>.instance.rollFloorMeshlList)
        {
            if (item == null)
            {
                Debug.LogError("rollMeshList Have null value plz check it");
            }
        }

        return true;
    }

    /// <summary>
    /// Writes the generation results onto the map's mapEditorData, adding the component when it is
    /// missing; mapIndex is reset to 0.
    /// </summary>
    void recordMapDetail()
    {
        mapEditorData med = spawnInThisObject.GetComponent<mapEditorData>();
        if (med == null)
        {
            med = spawnInThisObject.AddComponent<mapEditorData>();
        }
        med.mapIndex = 0;
        med.blockList = allBlockList;
        med.startRollNumber = whichRollStartHaveBlock;
    }

    /// <summary>
    /// Instantiates the camera prefab chosen by roll count as a child of the map root at the local
    /// origin. The index is roll - 1, so 3 rolls use entry 2. It returns null without spawning when
    /// that entry is empty.
    /// </summary>
    GameObject spawnCamera()
    {
        GameObject CameraPrefab = SingletonMonoBehavior<boxMeshBase>.instance.cameraPrefabList[roll - 1];
        if (!CameraPrefab)      //檢查相機是否查找
        {
            return null;
        }
        CameraPrefab = Instantiate(CameraPrefab, spawnInThisObject.transform);
        CameraPrefab.transform.localPosition = new Vector3();
        CameraPrefab.transform.localRotation = Quaternion.identity;
        return CameraPrefab;
    }

    /// <summary>
    /// Creates the "boardMap" container tagged "board", which loadMapSetting finds by that tag.
    /// </summary>
    void spawnBlock()
    {
        boardObject = new GameObject();
        boardObject.transform.parent = spawnInThisObject.transform;
        boardObject.transform.localPosition = new Vector3();
        boardObject.name = "boardMap";
        boardObject.tag = "board";
    }

    /// <summary>
    /// Creates one empty transform per roll under the board, all centred on it, plus an
    /// allblockListClass entry whose roll points at it; the list index equals the roll number.
    /// </summary>
    void spawnRoll()
    {
        for (int i = 0; i < roll; i++)
        {
            GameObject rollGameobj = new GameObject();
            rollGameobj.transform.parent = boardObject.transform;
            rollGameobj.transform.localPosition = new Vector3();
            rollGameobj.name = "roll No." + i;
            allBlockList.Add(new allblockListClass());
            allBlockList[i].roll = rollGameobj.transform;
        }
    }

    /// <summary>
    /// Fills every roll's blockList. Roll 0 holds a single block spawned directly on its roll
    /// transform at distance 0. Rolls before whichRollStartHaveBlock get unrotated "comdom" holders
    /// with angle 0 passed to the factory, plus a "fakeObject" under each holder's first child.
    /// From whichRollStartHaveBlock on, each holder is rotated about Y by an angle that grows by
    /// 360 / count, so 8 blocks give 0, 45, 90 and so on up to 315.
    /// </summary>
    void spawnBlockInRoll()
    {
        Debug.Log(allBlockList.Count);
        allBlockList[0].blockList = new List<blockDataClass>();
        allBlockList[0].blockList.Add(SingletonMonoBehavior<blockFactory>.instance.spawn(allBlockList[0].roll, 0, 0, 0, 0));
        for (int i = 1; i < whichRollStartHaveBlock; i++)
        {
            changeBlockSpawnRule(spawnBlockRule, i);
            // The count comes from the rule just applied; the integer 360 divided by the float
            // count gives a float step.
            thisRollPerAngles = 360 / thisRollHowManyBlock;
            float angles = 0;
            allBlockList[i].blockList = new List<blockDataClass>();
            for (int j = 0; j < thisRollHowManyBlock; j++)
            {
                GameObject comdom = new GameObject();
                comdom.name = "comdom " + j;
                comdom.transform.parent = allBlockList[i].roll;
                comdom.transform.localPosition = new Vector3(0, 0, 0);
                allBlockList[i].blockList.Add(SingletonMonoBehavior<blockFactory>.instance.spawn(comdom.transform,
                                                                                                  (i * rollDisantce) + (rollDisantce / 2),
                                                                                                  i,
                                                                                                  j,
                                                                                                  angles));
                GameObject box = new GameObject();
                box.name = "fakeObject " + j;
                box.transform.parent = comdom.transform.GetChild(0);
            }
        }
        for (int i = whichRollStartHaveBlock; i < roll; i++)
        {
            changeBlockSpawnRule(spawnBlockRule, i);
            thisRollPerAngles = 360 / thisRollHowManyBlock;
            float angles = 0;
            allBlockList[i].blockList = new List<blockDataClass>();
            for (int j = 0; j < thisRollHowManyBlock; j++)
            {
                if (j == 1)
                {
                    // onStartAngles records the second block's angle, which is one step, for
                    // example 45 when there are 8 blocks.
                    allBlockList[i].onStartAngles = angles;
                }
                GameObject comdom = new GameObject();
                comdom.name = "comdom " + j;
                comdom.transform.parent = allBlockList[i].roll;
                // The holder is rotated before its local position is set, and the factory receives
                // the same angle.
                comdom.transform.rotation = Quaternion.Euler(0, angles, 0);
                comdom.transform.localPosition = new Vector3(0, 0, 0);
                allBlockList[i].blockList.Add(SingletonMonoBehavior<blockFactory>.instance.spawn(comdom.transform,
                                                                                                  (i * rollDisantce) + (rollDisantce / 2),
                                                                                                  i,
                                                                                                  j,
                                                                                                  angles));
                angles += thisRollPerAngles;
            }
        }
    }

    /// <summary>
    /// Sets thisRollHowManyBlock for the given roll; the parameter shadows the roll count field. On
    /// rolls where a rule assigns nothing, the previous roll's count is reused.
    /// </summary>
    void changeBlockSpawnRule(int rule, int roll)
    {
        switch (rule)
        {
            case 0:
                // Doubles on each roll: a base of 4 gives 4, 8 and 16 for rolls 1, 2 and 3.
                thisRollHowManyBlock = howManyBlockHaveInRollWhoStartHaveBlock * Mathf.Pow(2, roll - 1);
                break;
            case 1:
                // With the counter starting at 0, roll 1 gives the base, roll 2 gives twice the
                // base, roll 3 keeps that value and roll 4 gives four times the base.
                if (roll == 1)
                {
                    spawnBlockTimes++;
                    thisRollHowManyBlock = howManyBlockHaveInRollWhoStartHaveBlock * Mathf.Pow(2, spawnBlockTimes - 1);
                    break;
                }
                if (roll % 2 == 0)
                {
                    spawnBlockTimes++;
                    thisRollHowManyBlock = howManyBlockHaveInRollWhoStartHaveBlock * Mathf.Pow(2, spawnBlockTimes - 1);
                }
                break;
            case 2:
                //圓形結構無實現rule2
                break;
            case 3:
                // The same count on every roll.
                thisRollHowManyBlock = howManyBlockHaveInRollWhoStartHaveBlock;
                break;
            case 4:
                // Roll 1 is fixed at 16. After that the count changes only on rolls 2, 6, 10 and
                // so on, to base times counter: a base of 8 gives 8 at roll 2 and 16 at roll 6.
                if (roll == 1)
                {
                    thisRollHowManyBlock = 16;
                    break;
                }
                if ((roll + 2) % 4 == 0)
                {
                    spawnBlockTimes++;
                    thisRollHowManyBlock = howManyBlockHaveInRollWhoStartHaveBlock * spawnBlockTimes;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Replaces the list rather than clearing it, since mapdata may still hold the previous one.
    /// </summary>
    void resetMapData()
    {
        allBlockList = new List<allblockListClass>();
    }

    /// <summary>
    /// Removes the mesh components from go; Unity's Destroy takes effect at the end of the frame.
    /// </summary>
    public void delMesh(GameObject go)
    {
        Destroy(go.GetComponent<MeshFilter>());
        Destroy(go.GetComponent<MeshRenderer>());
    }

    /// <summary>
    /// Instantiates the floor mesh prefab at index number as a child of where, at its local origin;
    /// a null slot makes this do nothing.
    /// </summary>
    public void createRightMesh(int number, GameObject where)
    {
        if (SingletonMonoBehavior<boxMeshBase>.instance.rollFloorMeshlList[number] == null)
        {
            return;
        }
        GameObject floorBoardOBJ = Instantiate(SingletonMonoBehavior<boxMeshBase>.instance.rollFloorMeshlList[number], where.transform);
        floorBoardOBJ.transform.localPosition = new Vector3();
    }


    /// <summary>
    /// Adds a boxClass with the simple tag to every "box"-tagged object that lacks one; objects
    /// that already have a boxClass keep theirs.
    /// </summary>
    void initAllBoxType()
    {
        GameObject[] boxs = GameObject.FindGameObjectsWithTag("box");
        foreach (GameObject item in boxs)
        {
            if (item.GetComponent<boxClass>() != null)
            {
                continue;
            }
            addBoxType(item);
        }
    }

    void addBoxType(GameObject go)
    {
        boxClass box = go.AddComponent<boxClass>();
        box.boxTag = boxTag.simple;
    }

    public void outputGenData()
    {
        SingletonMonoBehavior<mapdata>.instance.allBlockList = allBlockList; allBlockList = null;
    }

    /// <summary>
    /// Places shadows for rolls 2 and up; rolls 0 and 1 get none.
    /// </summary>
    public void spawnAllshadow()
    {
        for (int rolls = 2; rolls < SingletonMonoBehavior<mapdata>.instance.allBlockList.Count; rolls++)
        {
            spawnSingleRollShadow(rolls);
        }
    }

    /// <summary>
    /// Returns when roll is past the end of the list. Otherwise it puts a shadow 0.5 below every
    /// non-empty child slot of every block in that roll, parented so the shadow follows the slot.
    /// </summary>
    public void spawnSingleRollShadow(int roll)
    {
        if(SingletonMonoBehavior<mapdata>.instance.allBlockList.Count <= roll){
            return;
        }
        for (int blocks = 0; blocks < SingletonMonoBehavior<mapdata>.instance.allBlockList[roll].blockList.Count; blocks++)
        {
            blockDataClass bdc = SingletonMonoBehavior<mapdata>.instance.allBlockList[roll].blockList[blocks];
            for (int childBlocks = 0; childBlocks < bdc.childBlock.Length; childBlocks++)
            {
                Transform t = bdc.childBlock[childBlocks];
                if (!t)
                {
                    continue;
                }

                GameObject go = Instantiate(shadow, t);
                go.transform.localPosition = new Vector3(0, -0.5f, 0);
            }
        }
    }
}
