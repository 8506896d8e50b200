/*
 * Holds the shared state of one puzzle level and answers queries about it, on a board whose cells
 * are addressed by Roll, Index and Height. Index wraps around within a Roll, and moving In or Out
 * changes the Roll. init pulls level conditions from mapdata, runs the seeker scans and swaps each
 * found box's generic boxClass for a typed component. After that, the position, object and path
 * lists for NPCs, minecarts and arrows are read in parallel by index. getPath and moveConverter
 * turn a start cell and a slide direction into a list of cells. The Inquire and check methods test
 * cells against each block's heightData and the object position lists, and compare step,
 * marked-cell and key counters with levelConditionInit to decide a win.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class gameModel : SingletonMonoBehavior<gameModel>
{
    /// <summary>
    /// Copied from mapdata in init. It supplies the target step and marked counts, their overflow
    /// margins, the use flags, availableRounds and markedBoxSet that the check methods and getPath
    /// read.
    /// </summary>
    public levelConditionInit levelConditionInit;
    public levelAchievementInit levelAchievementInit;
    /// <summary>
    /// Rebuilt by initAchievementsToUsableData with one entry per achievement enum of the level;
    /// InquireAchievements sets the isDone flags and countDownTotalWonAchievements counts them.
    /// </summary>
    public List<achievements> ListAchievements;

    /// <summary>
    /// Set to the cell one above the start box found by the seeker, or to mapV3Pos.nullNumber when
    /// the seeker returns the default position.
    /// </summary>
    public mapV3Pos playerSpawnPos;
    /// <summary>
    /// Cell the player occupies, one Height above the box under its feet. updatePlayerPos validates
    /// changes and changeBoxHeight shifts it when the box under the player moves.
    /// </summary>
    public mapV3Pos playerCurPos;
    /// <summary>
    /// Runs a fresh raycast through circleSlide on every read, so read it once per frame and keep
    /// the result rather than reading it repeatedly.
    /// </summary>
    public mapV3Pos MouseHitWhatMapV3Pos { get { return getPlayerMouseHitWhatMapV3Pos(); } }
    public GameObject player;
    /// <summary>
    /// requestKeys equals the number of key boxes found by the seeker; checkIsPlayerGetAllKey
    /// passes once curGetKeys reaches it.
    /// </summary>
    public int requestKeys;
    public int curGetKeys;
    //step
    public int curStepCount;
    /// <summary>
    /// Starts at levelConditionInit.availableRounds in init; checkIsRoundCanBeUsed fails at zero or
    /// below, and getUsedRounds reports how many were spent.
    /// </summary>
    public int RoundsLeft;
    public int stepToUi;
    public int markedToUi;
    public bool useStep;
    public bool useMarked;

    /// <summary>
    /// EliminateNumber and rounds are compared with levelAchievementInit limits in
    /// InquireAchievements.
    /// </summary>
    public int EliminateNumber;
    public int rounds;
    public TimeSpan TimePass;
    /// <summary>
    /// Accumulated every frame by countingTime; TimePass is only recomputed from it when
    /// updatePassTime runs.
    /// </summary>
    float passedSeconds;

    [HideInInspector]
    public mapV3Pos playerLastPosition;
    /// <summary>
    /// Cells already walked on. addMarkedPosList refuses duplicates, so Count is the number of
    /// distinct marked cells used by the marked-count checks and getPath.
    /// </summary>
    public List<mapV3Pos> markedPosList;
    [HideInInspector]
    public bool thisMoveInPortal;

    public List<UnityEngine.GameObject> pathShowUpParticleList = new List<UnityEngine.GameObject>();

    /// <summary>
    /// Each PointSeekerData list holds box positions and pairs by index with the seekerFinded list
    /// of components on those boxes. updateSeekerDataToMap fills both from the seeker.
    /// </summary>
    [HideInInspector]
    public List<mapV3Pos> testPointSeekerData;
    [HideInInspector]
    public List<testBox> seekerFindedTestBoxsData;
    [HideInInspector]
    public List<mapV3Pos> portalPointSeekerData;
    [HideInInspector]
    public List<portalBox> seekerFindedPortalBoxsData;
    public List<mapV3Pos> keyPointSeekerData;
    public List<keyBox> seekerFindedkeyBoxsData;
    [HideInInspector]
    public List<mapV3Pos> elevatorPointSeekerData;
    [HideInInspector]
    public List<elevatorBox> seekerFindedElevatorBoxsData;
    [HideInInspector]
    public List<mapV3Pos> FillPointSeekerData;
    [HideInInspector]
    public List<FillBox> seekerFindedFillBoxsData;
    [HideInInspector]
    public List<mapV3Pos> turnDirPointSeekerData;
    [HideInInspector]
    public List<turnDirBox> seekerFindedTurnDirBoxsData;
    [HideInInspector]
    public List<mapV3Pos> dynamicFillPointSeekerData;
    [HideInInspector]
    public List<dynamicFillBox> seekerFindedDynamicFillBoxsData;
    [HideInInspector]
    public List<mapV3Pos> dynamicOnceFillPointSeekerData;
    [HideInInspector]
    public List<dynamicOnceFillBox> seekerFindeddynamicOnceFillBoxsData;
    [HideInInspector]
    public List<mapV3Pos> fallenDownPointSeekerData;
    [HideInInspector]
    public List<fallenDownBox> seekerFindedfallenDownBoxsData;
    /// <summary>
    /// Entries are rewritten in place by changeHeightChangeMarkListData when such a box changes
    /// height, keeping Roll and Index.
    /// </summary>
    public List<mapV3Pos> heightChangeMarkPointSeekerData;
    public List<heightChangeMarkBox> seekerFindedHeightChangeMarkBoxsData;
    /// <summary>
    /// Index-aligned with npcObjectsData and npcPathList. UnregisterNpc writes default(mapV3Pos)
    /// into a slot instead of removing it, and updateAllNpcPath skips such slots.
    /// </summary>
    public List<mapV3Pos> npcPointSeekerData;
    /// <summary>
    /// Pagan NPC, arrow shooter and minecart positions all make InquireThisBlockCanSpawnSomething
    /// return false for that cell.
    /// </summary>
    public List<mapV3Pos> npcPaganPointSeekerData;
    public List<mapV3Pos> arrowShooterPointSeekerData;
    public List<arrowShooterBox> seekerFindedArrowShooterBoxsData;
    public List<mapV3Pos> minercartPointSeekerData;

    [System.Serializable]
    public class PathList
    {
        public List<mapV3Pos> Path;
    }

    /// <summary>
    /// Each path list is indexed like its matching object list (minecartPathList with
    /// minercartObjectsData, and so on). The first entry of a path is the object's current cell.
    /// </summary>
    public List<PathList> minecartPathList = new List<PathList>();
    public List<PathList> npcPathList = new List<PathList>();
    public List<PathList> npcPaganPathList = new List<PathList>();
    public List<PathList> arrowPathList = new List<PathList>();
    public List<Transform> minercartObjectsData;
    public List<Transform> npcObjectsData;
    public List<Transform> npcPaganObjectsData;
    public List<Transform> arrowObjectsData;

    /// <summary>
    /// First entry is the player's starting cell. The NPC cut methods trim NPC paths to this Count,
    /// and the pathfinding variant subtracts playerMovement's walkingIndex from it.
    /// </summary>
    public List<mapV3Pos> playerPath;

    public GameResult gameResult = GameResult.gameing;
    public GameStatus gameStatus = GameStatus.Initialize;
    public playerSelectStatusEnum playerSelectStatus;

    public mapV3Pos hitboxMapV3Pos;

    /// <summary>
    /// getPath reads this through levelConditionInit.markedBoxSet; under removeIndex, stepping on
    /// an already marked cell lowers the predicted marked count.
    /// </summary>
    public enum markedBoxSetting
    {
        normal,
        removeIndex,
        delObject
    }

    public enum GameResult
    {
        gameing,
        gameWin,
        gameLose,
    }
    public enum GameStatus
    {
        Initialize,
        playerRound,
        playerMoving,
        playerCanelMove,
        Gameover,
        story
    }
    public enum playerSelectStatusEnum
    {
        normal,
        inSelectedRotateCircle,
        inPathSelect,
    }

    /// <summary>
    /// Order matters: levelConditionInit must be set before ResetRoundLeft and the UI copies read
    /// it, and updateRequestKeys counts keyPointSeekerData, so it must follow
    /// updateSeekerDataToMap.
    /// </summary>
    public void init()
    {
        levelConditionInit = mapdata.instance.levelConditionInit;
        levelAchievementInit = mapdata.instance.levelAchievementInit;
        initAchievementsToUsableData();
        ResetRoundLeft();
        updateStartPoint();
        updateSeekerDataToMap();
        updateRequestKeys();

        // UI values are plain copies taken once here, so later changes to levelConditionInit do
        // not reach them until init runs again.
        stepToUi = levelConditionInit.targetStepCount;
        markedToUi = levelConditionInit.targetMarkedPosCount;
        useStep = levelConditionInit.useStepCount;
        useMarked = levelConditionInit.useMarkedCount;
    }

    /// <summary>
    /// Creates a fresh achievements object for each enum value listed by the level, in the same
    /// order; a value listed twice yields two entries.
    /// </summary>
    public void initAchievementsToUsableData()
    {
        ListAchievements = new List<achievements>();
        foreach (var item in levelAchievementInit.achievements)
        {
            achievements newItem = new achievements();
            newItem.achievementEnum = item;
            ListAchievements.Add(newItem);
        }
    }

    /// <summary>
    /// Meant to be called once per frame; countingTime adds Time.deltaTime, so calling it more
    /// often would make the clock run faster.
    /// </summary>
    public void gameModelUpdate()
    {
        mouseHisMapV3PosFunction();
        countingTime();
    }

    public void countingTime()
    {
        passedSeconds += Time.deltaTime;
    }

    /// <summary>
    /// Refreshes TimePass from the accumulated seconds and returns the new value through the
    /// assignment expression.
    /// </summary>
    public TimeSpan updatePassTime()
    {
        return TimePass = TimeSpan.FromSeconds(passedSeconds);
    }

    /// <summary>
    /// Prints minutes, seconds and milliseconds with at least two digits each; for example 75.25
    /// seconds gives "TIME : 01:15:250", because Milliseconds is 250 and D2 only pads, it does not
    /// cut.
    /// </summary>
    public string printOutTimeString()
    {
        updatePassTime();
        return "TIME : " + string.Format("{0:D2}:{1:D2}:{2:D2}", TimePass.Minutes, TimePass.Seconds, TimePass.Milliseconds);
    }

    void mouseHisMapV3PosFunction()
    {
    }

    /// <summary>
    /// Trims every live NPC path to the player's path length, so NPCs take no more steps than the
    /// player. With playerPath.Count 4 and an NPC path of 7, the last 3 entries are removed; paths
    /// already shorter than the player's are left alone.
    /// </summary>
    public void cutAllNpcPathLenght()
    {
        print("cutAllNpcPathLenght");
        for (int i = 0; i < npcObjectsData.Count; i++)
        {
            if (npcObjectsData[i] == null)
            { continue; }
            if (playerPath.Count > npcPathList[i].Path.Count)
            { continue; }
            npcPathList[i].Path.RemoveRange(playerPath.Count, npcPathList[i].Path.Count - playerPath.Count);
            print(i + " " + npcPathList[i].Path.Count);
        }



    }
    /// <summary>
    /// Same trimming, but to the player's remaining steps. With playerPath.Count 6 and walkingIndex
    /// 2, each longer NPC path keeps its first 4 entries.
    /// </summary>
    public void cutAllNpcPathLenghtPathfinding()
    {
        for (int i = 0; i < npcObjectsData.Count; i++)
        {
            if (npcObjectsData[i] == null)
            { continue; }
            if (playerPath.Count - playerMovement.instance.walkingIndex > npcPathList[i].Path.Count)
            { continue; }
            npcPathList[i].Path.RemoveRange(playerPath.Count - playerMovement.instance.walkingIndex, npcPathList[i].Path.Count - playerPath.Count + playerMovement.instance.walkingIndex);
        }
    }

    void ResetRoundLeft()
    {
        RoundsLeft = levelConditionInit.availableRounds;
    }

    /// <summary>
    /// Returns the neighbouring cell in direction dir, or mapV3Pos.nullNumber when the step leaves
    /// the board inward or outward. Height is never changed. In and Out rescale Index between Rolls
    /// of different block counts and correct for each Roll's rotatedAngles, so the result is the
    /// block that currently lines up with the start block.
    /// </summary>
    public mapV3Pos moveConverter(mapV3Pos orlPos, genericMovement.Direction dir)
    {
        mapV3Pos convertedPos = orlPos;
        switch (dir)
        {
            case genericMovement.Direction.In:
                // Stepping In from startRollNumber or any lower Roll would enter the core Rolls,
                // so the result is nullNumber.
                if (convertedPos.Roll - 1 <= mapdata.instance.startRollNumber - 1)
                {
                    convertedPos = mapV3Pos.nullNumber;
                }
                else
                {
                    // Block-count ratio of this Roll to the inner one, computed with integer
                    // division. For example, 16 blocks outside and 8 inside gives 2; Index 5
                    // becomes 2.5, an outer rotatedAngles of 2 adds 1, an inner rotatedAngles of 0
                    // subtracts nothing, and the cast below truncates 3.5 to Index 3.
                    float posSeekerOffset = mapdata.instance.allBlockList[convertedPos.Roll].blockList.Count / mapdata.instance.allBlockList[convertedPos.Roll - 1].blockList.Count;
                    float convertedPosIndexTemp = convertedPos.Index / posSeekerOffset;
                    convertedPosIndexTemp += mapdata.instance.allBlockList[convertedPos.Roll].rotatedAngles / posSeekerOffset - mapdata.instance.allBlockList[convertedPos.Roll - 1].rotatedAngles;
                    // Wraps the shifted index back into the inner Roll's range; the next check
                    // adds one full Roll when rotation pushed it below zero.
                    if (convertedPosIndexTemp >= mapdata.instance.allBlockList[convertedPos.Roll - 1].blockList.Count)
                    { convertedPosIndexTemp %= mapdata.instance.allBlockList[convertedPos.Roll - 1].blockList.Count; }
                    if (convertedPosIndexTemp < 0)
                    { convertedPosIndexTemp += mapdata.instance.allBlockList[convertedPos.Roll - 1].blockList.Count; }

                    convertedPos.Index = (int)convertedPosIndexTemp;
                    convertedPos.Roll = convertedPos.Roll - 1;
                }
                break;
            case genericMovement.Direction.Out:
                // Stepping Out from a core Roll places the cell on startRollNumber with the same
                // Index, with no rescaling.
                if (convertedPos.Roll + 1 < mapdata.instance.startRollNumber)
                {
                    convertedPos.Roll = mapdata.instance.startRollNumber;
                }
                else if (convertedPos.Roll + 1 >= mapdata.instance.allBlockList.Count)
                {
                    // There is no Roll beyond the outermost one, so the step fails with
                    // nullNumber.
                    convertedPos = mapV3Pos.nullNumber;
                }
                else
                {
                    // Inverse of the In case. With 8 blocks inside and 16 outside, the ratio is 2;
                    // Index 3 becomes 6, an inner rotatedAngles of 1 adds 2, and an outer
                    // rotatedAngles of 3 subtracts 3, giving Index 5.
                    float posSeekerOffset = mapdata.instance.allBlockList[convertedPos.Roll + 1].blockList.Count / mapdata.instance.allBlockList[convertedPos.Roll].blockList.Count;
                    float convertedPosIndexTemp = convertedPos.Index * posSeekerOffset;
                    convertedPosIndexTemp += mapdata.instance.allBlockList[convertedPos.Roll].rotatedAngles * posSeekerOffset - mapdata.instance.allBlockList[convertedPos.Roll + 1].rotatedAngles;
                    if (convertedPosIndexTemp >= mapdata.instance.allBlockList[convertedPos.Roll + 1].blockList.Count)
                    { convertedPosIndexTemp %= mapdata.instance.allBlockList[convertedPos.Roll + 1].blockList.Count; }
                    if (convertedPosIndexTemp < 0)
                    { convertedPosIndexTemp += mapdata.instance.allBlockList[convertedPos.Roll + 1].blockList.Count; }


                    convertedPos.Index = (int)convertedPosIndexTemp;
                    convertedPos.Roll = convertedPos.Roll + 1;
                }
                break;
            // Left increases Index and wraps past the end; with 16 blocks, Index 15 becomes 0.
            case genericMovement.Direction.Left:
                if (convertedPos.Index + 1 >= mapdata.instance.allBlockList[convertedPos.Roll].blockList.Count)
                {
                    convertedPos.Index = 0;
                }
                else
                {
                    convertedPos.Index = convertedPos.Index + 1;
                }
                break;
            // Right decreases Index and wraps below zero; with 16 blocks, Index 0 becomes 15.
            case genericMovement.Direction.Right:
                if (convertedPos.Index - 1 < 0)
                {
                    convertedPos.Index = mapdata.instance.allBlockList[convertedPos.Roll].blockList.Count - 1;
                }
                else
                {
                    convertedPos.Index = convertedPos.Index - 1;
                }
                break;
            default:
                break;
        }
        return convertedPos;
    }
    /// <summary>
    /// Opposite direction, used to turn the player or NPCs around. Any other value, including none,
    /// maps to none.
    /// </summary>
    public genericMovement.Direction reverser(genericMovement.Direction direction)
    {
        switch (direction)
        {
            case genericMovement.Direction.In: return genericMovement.Direction.Out;
            case genericMovement.Direction.Out: return genericMovement.Direction.In;
            case genericMovement.Direction.Left: return genericMovement.Direction.Right;
            case genericMovement.Direction.Right: return genericMovement.Direction.Left;
            default: return genericMovement.Direction.none;
        }
    }

    /// <summary>
    /// Only an object standing directly on the box (one Height above it) moves, to one above the
    /// new height; any other position is returned unchanged.
    /// </summary>
    mapV3Pos changeObjectHeightOnChangedHeightBox(mapV3Pos boxPos, int newHeight, mapV3Pos objectPos)
    {
        if (new mapV3Pos(boxPos.Roll, boxPos.Index, boxPos.Height + 1) == objectPos)
        {
            return new mapV3Pos(boxPos.Roll, boxPos.Index, newHeight + 1);
        }
        else { return objectPos; }

    }

    /// <summary>
    /// Moves a box to newHeight within the same block. It first lifts or lowers the player, NPC and
    /// minecart positions that stand on it, then moves the childBlock transform reference and the
    /// heightData occupancy flags to the new slot.
    /// </summary>
    public void changeBoxHeight(mapV3Pos boxPos, int newHeight)
    {
        playerCurPos = changeObjectHeightOnChangedHeightBox(boxPos, newHeight, playerCurPos);

        for (int i = 0; i < npcPointSeekerData.Count; i++)
        {
            mapV3Pos tempObjectPos = npcPointSeekerData[i];
            npcPointSeekerData[i] = changeObjectHeightOnChangedHeightBox(boxPos, newHeight, tempObjectPos);
        }
        for (int i = 0; i < minercartPointSeekerData.Count; i++)
        {
            mapV3Pos tempObjectPos = minercartPointSeekerData[i];
            minercartPointSeekerData[i] = changeObjectHeightOnChangedHeightBox(boxPos, newHeight, tempObjectPos);
        }

        // The transform is held aside before its old slot is cleared, so setting the old slot to
        // null cannot lose it even when newHeight equals the old height.
        Transform temp = mapdata.instance.allBlockList[boxPos.Roll].blockList[boxPos.Index].childBlock[boxPos.Height];

        mapdata.instance.allBlockList[boxPos.Roll].blockList[boxPos.Index].childBlock[boxPos.Height] = null;
        mapdata.instance.allBlockList[boxPos.Roll].blockList[boxPos.Index].childBlock[newHeight] = temp;
        mapdata.instance.allBlockList[boxPos.Roll].blockList[boxPos.Index].heightData[boxPos.Height] = false;
        mapdata.instance.allBlockList[boxPos.Roll].blockList[boxPos.Index].heightData[newHeight] = true;
    }

    /// <summary>
    /// Keeps Roll and Index and replaces only Height, so the elevator's entry stays at the same
    /// index as its component in seekerFindedElevatorBoxsData.
    /// </summary>
    public void changeElevatorListData(int index, int newHeight)
    {
        elevatorPointSeekerData[index] = new mapV3Pos(elevatorPointSeekerData[index].Roll, elevatorPointSeekerData[index].Index, newHeight);
    }

    public void changeHeightChangeMarkListData(int index, int newHeight)
    {
        heightChangeMarkPointSeekerData[index] = new mapV3Pos(heightChangeMarkPointSeekerData[index].Roll, heightChangeMarkPointSeekerData[index].Index, newHeight);
    }

    /// <summary>
    /// Adds the cell only when it is not already marked, so the list never holds duplicates.
    /// </summary>
    public void addMarkedPosList(mapV3Pos mapV3Pos)
    {
        if (!checkIsNotYetWalkedThisBox(mapV3Pos)) { return; };
        markedPosList.Add(mapV3Pos);
    }
    /// <summary>
    /// Returns early when the cell is not marked; otherwise List.Remove drops its single entry.
    /// </summary>
    public void removeMarkedPosList(mapV3Pos mapV3Pos)
    {
        if (checkIsNotYetWalkedThisBox(mapV3Pos)) { return; };
        markedPosList.Remove(mapV3Pos);
    }

    /// <summary>
    /// Maps circleSlide's rotation index to 1, 2 or 3 by taking it modulo 4 and turning 0 into 2.
    /// For example 4 gives 2, 5 gives 1, 6 gives 2 and 7 gives 3.
    /// </summary>
    public int getSlideAnglesHeightValue(float angle)
    {
        int maybeMagic = circleSlide.instance.findRotatedAnglesTwo(angle);
        int orlMagic = maybeMagic % 4;
        int magic = orlMagic;
        if (orlMagic == 0)
        {
            magic = 2;
        }
        return magic;
    }
    /// <summary>
    /// The cast applies to angle before the division, so the angle is truncated first. 30 gives 0
    /// (true), 50 gives 1 (false) and 100 gives 2 (true).
    /// </summary>
    public bool getSlideAnglesHeightValueTwo(float angle)
    {
        int oddOrEven = (int)angle / 45;
        return oddOrEven % 2 == 0;
    }

    /// <summary>
    /// cur is the selected loop's current local Y rotation; before is built from circleSlide's
    /// saved rotation count times that loop's onStartAngles, plus half of onStartAngles.
    /// </summary>
    public void getRotatedCircleData(out float cur, out float before)
    {
        cur = mapdata.instance.allBlockList[circleSlide.instance.selectedLoop].roll.localRotation.eulerAngles.y;
        before = circleSlide.instance.saveRotatedAngles * mapdata.instance.allBlockList[circleSlide.instance.selectedLoop].onStartAngles + mapdata.instance.allBlockList[circleSlide.instance.selectedLoop].onStartAngles / 2;
    }

    /// <summary>
    /// Integer ratio of a Roll's block count to that of startRollNumber; for 32 and 16 blocks the
    /// result is 2.
    /// </summary>
    public float getRoundsSizeRatio(int targetRounds)
    {
        int orl = getRoundsSize(mapdata.instance.startRollNumber);
        int target = getRoundsSize(targetRounds);
        return target / orl;
    }

    public int getRoundsSize(int targetRounds)
    {
        return mapdata.instance.allBlockList[targetRounds].blockList.Count;
    }

    public float getRoundsSizeDisantce(int targetRounds)
    {
        return mapdata.instance.RoundsSizeDisantceList[targetRounds];
    }

    /// <summary>
    /// Same ratio using the distances in mapdata.RoundsSizeDisantceList, in floating point; 6.0
    /// against 3.0 gives 2.
    /// </summary>
    public float getRoundsSizeDisantceRatio(int targetRounds)
    {
        float orl = getRoundsSizeDisantce(mapdata.instance.startRollNumber);
        float target = getRoundsSizeDisantce(targetRounds);
        return target / orl;
    }

    /// <summary>
    /// True for even Roll numbers, for example 0, 2 and 4.
    /// </summary>
    public bool getIsThisRoundsAreEvenNumber(int targetRounds)
    {
        if (targetRounds % 2 == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Parent of the first block of Roll 0; findBoxTransformSearchUp returns the same transform for
    /// a collider tagged Core.
    /// </summary>
    public Transform getMapCenter()
    {
        return mapdata.instance.allBlockList[0].blockList[0].parent;
    }

    public bool getIsSelectedRoundsAreEvenNumber()
    {
        return getIsThisRoundsAreEvenNumber(circleSlide.instance.selectedLoop);
    }

    /// <summary>
    /// A Core hit maps to the cell one below mapdata.centreHeight at Roll 0, Index 0. A box hit is
    /// converted through findBoxData, and a miss or any other tag gives nullNumber.
    /// </summary>
    public mapV3Pos getPlayerMouseHitWhatMapV3Pos()
    {
        Collider findedCollider = circleSlide.instance.mouseRayCostFindBox();
        if (findedCollider && findedCollider.tag == "Core")
        {
            return new mapV3Pos(0, 0, mapdata.instance.centreHeight - 1);
        }
        else if (findedCollider && findedCollider.tag == "box")
        {
            return findBoxData(findedCollider);
        }
        else
        {
            return mapV3Pos.nullNumber;
        }
    }
    /// <summary>
    /// Targets the cell one above the clicked box, because a walkable position is the space on top
    /// of a box.
    /// </summary>
    public void bakePlayerPathFindingPath(mapV3Pos bakeCenter)
    {
        playerPath = bakePathFindingPath(playerCurPos, new mapV3Pos(bakeCenter.Roll, bakeCenter.Index, bakeCenter.Height + 1));
    }

    /// <summary>
    /// Bakes a path from the NPC's current cell to the player's current cell.
    /// </summary>
    List<mapV3Pos> bakeNpcPathFindingPath(int index, mapV3Pos bakeCenterTargetPoint)
    {
        return (bakePathFindingPath(getNpcCurPos(index), playerCurPos));
    }

    /// <summary>
    /// Reads the position from the NPC's npcMovement component, so the slot must hold a live NPC.
    /// </summary>
    mapV3Pos getNpcCurPos(int index)
    {
        return npcObjectsData[index].GetComponent<npcMovement>().curMapV3Pos;
    }
    /// <summary>
    /// A new pathfinding instance is made for every request.
    /// </summary>
    List<mapV3Pos> bakePathFindingPath(mapV3Pos startPoint, mapV3Pos bakeCenterTargetPoint)
    {
        pathfinding pathfinding = new pathfinding();
        return pathfinding.StartBakeAllFloorToMapV3Pos(startPoint, bakeCenterTargetPoint);
    }
    /// <summary>
    /// Clears the slot instead of removing it, so every later NPC keeps its index across
    /// npcPathList, npcObjectsData and npcPointSeekerData.
    /// </summary>
    public void UnregisterNpc(int index)
    {
        npcPathList[index] = new PathList();
        npcObjectsData[index] = null;
        npcPointSeekerData[index] = default(mapV3Pos);
    }

    /// <summary>
    /// With 10 available rounds and 7 left, 3 have been used.
    /// </summary>
    public int getUsedRounds()
    {
        return levelConditionInit.availableRounds - RoundsLeft;
    }

    /// <summary>
    /// Grid distance that adds the Roll difference, the shorter way around the Index ring, and the
    /// Height difference. Indexes are first shifted by each Roll's rotatedAngles and wrapped once
    /// at 16.
    /// </summary>
    public int getMapv3Pos3dDisantce(mapV3Pos from, mapV3Pos to)
    {
        var fromIndex = from.Index + mapdata.instance.allBlockList[from.Roll].rotatedAngles;
        var toIndex = to.Index + mapdata.instance.allBlockList[to.Roll].rotatedAngles;
        // For example, Index 14 with rotatedAngles 3 becomes 17 and then 1.
        if (fromIndex >= 16) { fromIndex -= 16; }
        if (toIndex >= 16) { toIndex -= 16; }
        mapV3Pos StartPos = new mapV3Pos(from.Roll, fromIndex, from.Height);
        mapV3Pos EndPos = new mapV3Pos(to.Roll, toIndex, to.Height);

        int quad = Mathf.Abs(StartPos.Index - EndPos.Index);
        // Takes the shorter way around, so Indexes 1 and 15 are 2 apart, not 14.
        if (quad >= 8) { quad = 16 - quad; }
        int orl = Mathf.Abs(StartPos.Roll - EndPos.Roll) + quad + Mathf.Abs(StartPos.Height - EndPos.Height);
        // Subtracts one when the start cell is above the core Rolls and above the ground; for
        // example, Roll 1 to 3, Index gap 2 and Height 1 to 1 gives 4, then 3.
        if (StartPos.Roll > 0 && StartPos.Height > 0) { orl -= 1; }
        return orl;
    }

    /// <summary>
    /// Position of the box under a standing cell, one Height lower.
    /// </summary>
    public mapV3Pos findBoxMapv3PosInFoot(mapV3Pos mapV3Pos)
    {
        mapV3Pos foot = mapV3Pos;
        foot.Height--;
        return foot;
    }

    public Transform findBoxTransformInFoot(mapV3Pos mapV3Pos)
    {
        return findBoxTransform(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height - 1);
    }

    public Transform findBoxTransform(mapV3Pos mapV3Pos)
    {
        return findBoxTransform(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height);
    }

    /// <summary>
    /// Heights below zero return null before any indexing. Otherwise the stored childBlock entry is
    /// returned, which is null where changeBoxHeight cleared a slot.
    /// </summary>
    public Transform findBoxTransform(int Roll, int index, int height)
    {
        if (height <= -1) { return null; }
        var orl = mapdata.instance.allBlockList[Roll].blockList[index].childBlock[height];
        return orl;
    }

    /// <summary>
    /// World position of a cell. Index is shifted by the Roll's rotation and wrapped once, the
    /// stored base point is taken, Height is added to its y, and x and z are rotated by the board's
    /// negative Y angle. The result is then offset by buildLocalHeight and the map position.
    /// </summary>
    public Vector3 findMapV3PosToWorldPos(mapV3Pos mapV3Pos)
    {
        var index = mapV3Pos.Index + mapdata.instance.allBlockList[mapV3Pos.Roll].rotatedAngles;
        if (index >= mapdata.instance.allBlockList[mapV3Pos.Roll].blockList.Count) { index -= mapdata.instance.allBlockList[mapV3Pos.Roll].blockList.Count; }
        var orl = mapdata.instance.boardBasePosData.roll[mapV3Pos.Roll].BaseBlockVector3[index];
        float tempelX = mapV3Pos.Height + orl.y;
        Vector2 tempelPoint2d = new Vector2(orl.x, orl.z);
        // Negated so the stored base point, taken for an unrotated board, turns with the board in
        // the same sense as its transform.
        float angles = -1 * mapdata.instance.usingBoard.transform.eulerAngles.y;
        Vector2 tempelPoint2d2 = OriginPoint2dRotation(tempelPoint2d, angles);
        orl = new Vector3(tempelPoint2d2.x, tempelX - gameController.instance.buildLocalHeight, tempelPoint2d2.y);
        orl = orl + mapdata.instance.usingMap.transform.position;

        Transform findedObject = findBoxTransform(mapV3Pos);
        if (findedObject)
        {
            heightChangeMarkBox findedObjectHeightChangeBox = findedObject.GetComponent<heightChangeMarkBox>();
            // A height-change box whose view height is exactly 0.5 raises the returned point by
            // 0.5; any other value leaves it unchanged.
            if (findedObjectHeightChangeBox && findedObjectHeightChangeBox.curLocalViewHeight == 0.5f)
            {
                orl = new Vector3(orl.x, orl.y + 0.5f, orl.z);
            }
        }


        return orl;
    }


    /// <summary>
    /// Rotates a point about the origin by rotationAngle degrees, counter-clockwise in the x-y
    /// plane; (1, 0) at 90 degrees gives about (0, 1).
    /// </summary>
    public Vector2 OriginPoint2dRotation(Vector2 oldPoint, float rotationAngle)
    {
        rotationAngle = rotationAngle * Mathf.Deg2Rad;

        return new Vector2(oldPoint.x * Mathf.Cos(rotationAngle) - oldPoint.y * Mathf.Sin(rotationAngle), oldPoint.y * Mathf.Cos(rotationAngle) + oldPoint.x * Mathf.Sin(rotationAngle));
    }

    /// <summary>
    /// Looks up the block record by Roll and Index; Height is not used.
    /// </summary>
    public blockDataClass findBlockData(SingleBlockBaseData SingleBlockBaseData)
    {
        var orl = mapdata.instance.allBlockList[SingleBlockBaseData.Roll].blockList[SingleBlockBaseData.Index];
        return orl;
    }


    public Transform findBlockTransform(SingleBlockBaseData SingleBlockBaseData)
    {
        return findBlockData(SingleBlockBaseData).parent;
    }

    public Collider findBoxCollider(Ray ray)
    {

        return findColliderBoxRaycastHit(ray).collider;
    }

    /// <summary>
    /// Collects every hit along the ray, keeps those tagged box or Core, and returns the one
    /// nearest the mouse point. An empty default RaycastHit, whose collider is null, means nothing
    /// matched.
    /// </summary>
    public RaycastHit findColliderBoxRaycastHit(Ray ray)
    {
        RaycastHit[] rayCastHitArray = Physics.RaycastAll(ray);
        if (rayCastHitArray.Length == 0) { return new RaycastHit(); }

        rayCastHitArray = getOnlyBoxCoreOnlyRayCastHitArray(rayCastHitArray);
        if (rayCastHitArray.Length == 0) { return new RaycastHit(); }

        RaycastHit hit = getSmallestDisantceRaycastHit(rayCastHitArray);

        return hit;
    }

    /// <summary>
    /// Returns the first hit tagged Player in the order Physics.RaycastAll returns them, which is
    /// not sorted by distance.
    /// </summary>
    public Collider findPlayerClickPlayerModel(Ray ray)
    {
        RaycastHit[] rayCastHitArray = Physics.RaycastAll(ray);
        if (rayCastHitArray.Length == 0) { return null; }

        foreach (var item in rayCastHitArray)
        {
            if (item.collider.gameObject.tag == "Player")
            {
                return item.collider;
            }
        }
        return null;
    }

    /// <summary>
    /// Like findColliderBoxRaycastHit, but it only accepts colliders tagged playerClickCollider and
    /// returns null when none is hit.
    /// </summary>
    public Collider findPlayerClickCollider(Ray ray)
    {
        RaycastHit[] rayCastHitArray = Physics.RaycastAll(ray);
        if (rayCastHitArray.Length == 0) { return null; }

        rayCastHitArray = getOnlyClickColliderOnlyRayCastHitArray(rayCastHitArray);
        if (rayCastHitArray.Length == 0) { return null; }

        RaycastHit hit = getSmallestDisantceRaycastHit(rayCastHitArray);

        return hit.collider;
    }

    /// <summary>
    /// Index of the smallest distance; the strict comparison keeps the earlier hit on ties. The
    /// array must not be empty, which both callers ensure before calling.
    /// </summary>
    public RaycastHit getSmallestDisantceRaycastHit(RaycastHit[] orlArray)
    {
        float[] disantceArray = getDisantceArray(orlArray);
        int who = 0;
        for (int i = 1; i < orlArray.Length; i++)
        {
            if (disantceArray[who] > disantceArray[i]) { who = i; }
        }
        return orlArray[who];
    }

    /// <summary>
    /// Returns a new array with only box and Core hits, in their original order.
    /// </summary>
    public RaycastHit[] getOnlyBoxCoreOnlyRayCastHitArray(RaycastHit[] raycastHit)
    {
        List<RaycastHit> orlArray = new List<RaycastHit>();
        foreach (var item in raycastHit)
        {
            if (item.collider.gameObject.tag == "box" || item.collider.gameObject.tag == "Core")
            {
                orlArray.Add(item);
            }
        }
        return listToArray(orlArray);
    }

    public RaycastHit[] getOnlyClickColliderOnlyRayCastHitArray(RaycastHit[] raycastHit)
    {
        List<RaycastHit> orlArray = new List<RaycastHit>();
        foreach (var item in raycastHit)
        {
            if (item.collider.gameObject.tag == "playerClickCollider")
            {
                orlArray.Add(item);
            }
        }
        return listToArray(orlArray);
    }

    /// <summary>
    /// Measures from each hit collider's transform position, not the hit point, to the mouse
    /// position converted by ScreenToWorldPoint.
    /// </summary>
    public float[] getDisantceArray(RaycastHit[] orlArray)
    {
        float[] tempelArray = new float[orlArray.Length];
        for (int i = 0; i < orlArray.Length; i++)
        {
            RaycastHit hit = orlArray[i];
            tempelArray[i] = Mathf.Abs(Vector3.Distance(hit.collider.transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition)));
        }
        return tempelArray;
    }


    /// <summary>
    /// The target is the box under lookAtPoint, at the object's own y, so the resulting rotation
    /// only turns the model around the vertical axis.
    /// </summary>
    public Quaternion getObjectModelLookAtRotation(GameObject obj, mapV3Pos lookAtPoint)
    {
        var lookAtPointBoxPos = new mapV3Pos(lookAtPoint.Roll, lookAtPoint.Index, lookAtPoint.Height - 1);
        var lookAtPoint2 = (Vector3)lookAtPointBoxPos;
        var lookAtPoint3 = new Vector3(lookAtPoint2.x, obj.transform.position.y, lookAtPoint2.z);

        return getObjectModelLookAtRotation(obj, lookAtPoint3);
    }

    public Quaternion getObjectModelLookAtRotation(GameObject obj, Vector3 lookAtPoint)
    {
        return getVector3ToVector3LookAtRotation(obj.transform.position, lookAtPoint);
    }
    /// <summary>
    /// Zeroing y keeps the rotation level; it faces from the first point toward the second.
    /// </summary>
    public Quaternion getVector3ToVector3LookAtRotation(Vector3 lookAtPointX, Vector3 lookAtPointY)
    {
        var lookPos = lookAtPointY - lookAtPointX;
        lookPos.y = 0;
        return Quaternion.LookRotation(lookPos);
    }

    public Collider findPlayerCollider(Ray ray)
    {
        return oldFindCollider(ray, "Player");
    }

    /// <summary>
    /// Returns the first hit with the given tag in RaycastAll order, or null.
    /// </summary>
    public Collider oldFindCollider(Ray ray, string tag)
    {
        RaycastHit[] hits = Physics.RaycastAll(ray);

        foreach (var item in hits)
        {
            if (item.collider.gameObject.tag == tag)
            {
                return item.collider;
            }
        }
        return null;
    }

    /// <summary>
    /// Height comes from the box transform's local y, rounded so that a fraction above 0.5 goes up:
    /// 2.6 gives 3 and 2.5 gives 2. Roll and Index come from the blockBaseData above the collider.
    /// </summary>
    public mapV3Pos findBoxData(Collider collider)
    {
        var height = findBoxTransformSearchUp(collider.gameObject.transform).localPosition.y;
        int orl = (int)height;
        var fraction = height - orl;
        if (fraction > 0.5f)
        {
            height = orl + 1;
        }
        else { height = orl; }
        SingleBlockBaseData block = findBlockBaseData(collider).singleBlockBaseData;
        return new mapV3Pos(block.Roll, block.Index, (int)height);
    }

    /// <summary>
    /// Climbs from a collider tagged box to the transform just below the first ancestor tagged
    /// block, checking up to four levels. A Core collider maps to the map centre, and any other tag
    /// returns null.
    /// </summary>
    public Transform findBoxTransformSearchUp(Transform targetTransform)
    {
        Transform whatTheFuckForIsThis = targetTransform;
        if (targetTransform.gameObject.tag == "Core")
        {
            return mapdata.instance.allBlockList[0].blockList[0].parent;
        }
        else if (targetTransform.gameObject.tag != "box")
        { return null; }

        whatTheFuckForIsThis = targetTransform.parent;
        if (whatTheFuckForIsThis.gameObject.tag == "block")
        { return targetTransform; }

        whatTheFuckForIsThis = targetTransform.parent.parent;
        if (whatTheFuckForIsThis.gameObject.tag == "block")
        { return targetTransform.parent; }

        whatTheFuckForIsThis = targetTransform.parent.parent.parent;
        if (whatTheFuckForIsThis.gameObject.tag == "block")
        { return targetTransform.parent.parent; }

        whatTheFuckForIsThis = targetTransform.parent.parent.parent.parent;
        if (whatTheFuckForIsThis.gameObject.tag == "block")
        { return targetTransform.parent.parent.parent; }

        return whatTheFuckForIsThis;
    }

    /// <summary>
    /// Returns the first direct child tagged box, or the given transform itself when no child has
    /// that tag.
    /// </summary>
    public Transform findBoxTransformMeshPackSearchDown(Transform targetPlayerBlockTransform)
    {
        Transform orl = targetPlayerBlockTransform;
        foreach (Transform item in targetPlayerBlockTransform)
        {
            if (item.gameObject.tag == "box")
            {
                orl = item;
                break;
            }
        }
        return orl;
    }

    /// <summary>
    /// Looks for blockBaseData on the parent, then the grandparent, then the great-grandparent, and
    /// returns null when none of them has it.
    /// </summary>
    public blockBaseData findBlockBaseData(Collider collider)
    {
        blockBaseData orl = collider.transform.parent.gameObject.GetComponent<blockBaseData>();
        if (orl == null)
        {
            orl = collider.transform.parent.parent.gameObject.GetComponent<blockBaseData>();
            if (orl == null)
            {
                orl = collider.transform.parent.parent.parent.gameObject.GetComponent<blockBaseData>();
            }
        }
        return orl;
    }
    /// <summary>
    /// Expects a box at the position; an empty slot or a negative Height gives a null transform and
    /// the call throws.
    /// </summary>
    public boxClass findBoxClass(mapV3Pos mapV3Pos)
    {
        return findBoxTransform(mapV3Pos).gameObject.GetComponent<boxClass>();
    }

    public boxTag findBoxTag(mapV3Pos mapV3Pos)
    {
        return findBoxTransform(mapV3Pos).gameObject.GetComponent<boxClass>().boxTag;
    }
    public boxTag findBoxTag(boxClass boxClass)
    {
        return boxClass.boxTag;
    }

    public boxClass createSimpleBox(GameObject boxObject)
    {
        return boxObject.AddComponent<boxClass>();
    }

    /// <summary>
    /// The new boxClass is added before Unity's deferred Destroy removes the old one at the end of
    /// the frame, so both exist on the object until then.
    /// </summary>
    public boxClass replaceSimpleBoxClass(boxClass boxClasss)
    {
        GameObject boxObject = boxClasss.gameObject;
        Destroy(boxClasss);
        return createSimpleBox(boxObject);
    }


    public Animator getCoreAnimator()
    {
        return mapdata.instance.usingMap.GetComponentInChildren<centreBox>().GetComponentInChildren<Animator>();
    }
    /// <summary>
    /// A default position from the seeker means no start box was found, and the spawn is marked as
    /// nullNumber.
    /// </summary>
    void updateStartPoint()
    {
        var findPoint = seeker.Seeker.StartPointSeeker();
        if (findPoint == default(mapV3Pos))
        {
            playerSpawnPos = mapV3Pos.nullNumber;
            return;
        }
        playerSpawnPos = new mapV3Pos(findPoint.Roll, findPoint.Index, findPoint.Height + 1);
    }
    void updateRequestKeys()
    {
        requestKeys = keyPointSeekerData.Count;
    }

    /// <summary>
    /// Pathfinding bakes toward hitboxMapV3Pos. The follow-mouse and pick-up modes leave playerPath
    /// as it is, and so does a slide with no detected direction. Every other mode builds the path
    /// with getPath from the player's cell.
    /// </summary>
    public void updatePlayerPath()
    {
        if (developerSetting.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.pathfinding)
        {
            bakePlayerPathFindingPath(hitboxMapV3Pos);
        }
        else if (developerSetting.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.followMouse
            || developerSetting.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.pickUpChess)
        {
        }
        else if (developerSetting.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.followMouseOnlyWalkOnce)
        {
        }
        else if (circleSlide.instance.detectDirection == genericMovement.Direction.none) { }
        else
        {
            playerPath = getPath(playerCurPos, developerSetting.instance.playerMovementSetting.movementMethod, circleSlide.instance.detectDirection);
            print(playerPath.Count);
        }
    }
    /// <summary>
    /// When an NPC stands next to the player at the same real height, only that NPC's path is
    /// rebuilt and the overlap cutting is skipped. Otherwise every live NPC with a registered
    /// position is updated and then trimmed by cutOffNpcPath.
    /// </summary>
    public void updateAllNpcPath()
    {
        int isThisPosNextToHaveEnemyIndex = InquireIsThisPosNextToHaveEnemyIndex(playerCurPos);
        if (isThisPosNextToHaveEnemyIndex != -1)
        {
            updateNpcPath(isThisPosNextToHaveEnemyIndex);
            return;
        }
        for (int i = 0; i < npcObjectsData.Count; i++)
        {
            if (!checkIsThisIndexHaveNpcData(i)) { continue; }
            if (npcPointSeekerData[i] == default(mapV3Pos))
            { continue; }
            updateNpcPath(i);
        }
        cutOffNpcPath();
    }
    /// <summary>
    /// For each ordered pair of live NPCs, the second path is cut at the first step index where
    /// both paths reach the same cell, so two NPCs do not step into one cell at the same step. For
    /// example, path1 [A,B,C,D] and path2 [E,F,C,G] match at step 2, leaving path2 as [E,F]. Step 0
    /// is skipped because it is each NPC's own start cell.
    /// </summary>
    void cutOffNpcPath()
    {
        for (int I1 = 0; I1 < npcObjectsData.Count; I1++)
        {
            if (!checkIsThisIndexHaveNpcData(I1)) { continue; }
            for (int I2 = 0; I2 < npcObjectsData.Count; I2++)
            {
                if (!checkIsThisIndexHaveNpcData(I2)) { continue; }
                if (I2 == I1) { continue; }
                List<mapV3Pos> path2 = npcPathList[I2].Path;
                List<mapV3Pos> path1 = npcPathList[I1].Path;

                int lenght = path1.Count;
                if (path2.Count < path1.Count)
                {
                    lenght = path2.Count;
                }
                for (int i = 1; i < lenght; i++)
                {
                    if (path2[i] == path1[i])
                    {
                        path2.RemoveRange(i, path2.Count - i);
                        print(path2.Count);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Destroyed or empty minecart slots are skipped, so indexes stay aligned with
    /// minecartPathList.
    /// </summary>
    public void updateAllMinecartPath()
    {
        for (int index = 0; index < minercartObjectsData.Count; index++)
        {
            if (!minercartObjectsData[index])
            { continue; }

            updateMinecartPath(index);
        }
    }
    public void updateAllArrowPath()
    {
        for (int index = 0; index < arrowObjectsData.Count; index++)
        {
            if (!checkIsThisIndexHaveArrowData(index)) { continue; }
            updateArrowPath(index);
        }
    }

    /// <summary>
    /// Rebuilds and stores one NPC's path according to the developer setting. followPlayer and the
    /// default case copy the player's movement method and slide direction, reverserPlayer uses the
    /// opposite direction, and pathfinding bakes a path to the player's cell.
    /// </summary>
    public List<mapV3Pos> updateNpcPath(int Index)
    {
        var npcMove = npcObjectsData[Index].GetComponent<npcMovement>();
        switch (developerSetting.instance.npcSetting.npcMovementMethod)
        {
            case npcSetting.npcMovementMethodEnum.followPlayer:
                return npcPathList[Index].Path = getPath(npcMove.curMapV3Pos, developerSetting.instance.playerMovementSetting.movementMethod, circleSlide.instance.detectDirection);
            case npcSetting.npcMovementMethodEnum.reverserPlayer:
                return npcPathList[Index].Path = getPath(npcMove.curMapV3Pos, developerSetting.instance.playerMovementSetting.movementMethod, reverser(circleSlide.instance.detectDirection));
            case npcSetting.npcMovementMethodEnum.pathfinding:
                return npcPathList[Index].Path = bakeNpcPathFindingPath(Index, playerCurPos);
            default:
                return npcPathList[Index].Path = getPath(npcMove.curMapV3Pos, developerSetting.instance.playerMovementSetting.movementMethod, circleSlide.instance.detectDirection);
        }
    }

    /// <summary>
    /// A minecart path holds the current cell and at most one next cell. The next cell must be free
    /// to stand on and at nearly the same real height as the current one.
    /// </summary>
    public List<mapV3Pos> updateMinecartPath(int Index)
    {
        var minecartMove = (minercartObjectsData[Index]).gameObject.GetComponent<minecartMovement>();
        minecartPathList[Index].Path = new List<mapV3Pos>();
        minecartPathList[Index].Path.Add(minecartMove.curMapV3Pos);
        var temptPos = minecartPathList[Index].Path[minecartPathList[Index].Path.Count - 1];
        mapV3Pos newTemptPos = moveConverter(temptPos, minecartMove.faceDir);
        if (
               InquireThisBlockCanSpawnSomething(newTemptPos)
               && checkTwoMapv3PosIsSameYLocalPosition(temptPos, newTemptPos)
            )
        {
            minecartPathList[Index].Path.Add(newTemptPos);
        }
        else
        {
            // When the forward cell is blocked, the minecart turns: to Left if it faced Right,
            // otherwise to Right. It then tries once more. The new faceDir stays set even if that
            // second cell is blocked too.
            if (minecartMove.faceDir != genericMovement.Direction.Right)
            {
                minecartMove.faceDir = genericMovement.Direction.Right;
            }
            else
            {
                minecartMove.faceDir = genericMovement.Direction.Left;
            }

            newTemptPos = moveConverter(temptPos, minecartMove.faceDir);
            if (InquireThisBlockCanSpawnSomething(newTemptPos)
                && checkTwoMapv3PosIsSameYLocalPosition(temptPos, newTemptPos)
            )
            {
                minecartPathList[Index].Path.Add(newTemptPos);
                return minecartPathList[Index].Path;
            }
        }
        return minecartPathList[Index].Path;
    }

    /// <summary>
    /// Arrows only travel sideways; any direction other than Right is treated as Left. The path
    /// runs through consecutive empty cells.
    /// </summary>
    public List<mapV3Pos> updateArrowPath(int Index)
    {
        var arrowMove = (arrowObjectsData[Index]).GetComponent<arrowMovement>();
        var dir = arrowMove.direction;
        if (dir == genericMovement.Direction.Right)
        {
            return arrowPathList[Index].Path = getPath(arrowMove.curMapV3Pos, playerMovementSetting.movementMethodEnum.simpleMoveOnceDir, genericMovement.Direction.Right);
        }
        else
        {
            return arrowPathList[Index].Path = getPath(arrowMove.curMapV3Pos, playerMovementSetting.movementMethodEnum.simpleMoveOnceDir, genericMovement.Direction.Left);
        }
    }

    /// <summary>
    /// Builds a path from a start cell, with at most 98 steps after the start. Each movement method
    /// decides the next cell from the slide direction and the player's faceDir. A step into the
    /// core ends the path on the centre cell if the predicted counts would win; otherwise the
    /// player turns around. This method can change playerMovement.instance.faceDir.
    /// </summary>
    public List<mapV3Pos> getPath(mapV3Pos whereMapV3Pos, playerMovementSetting.movementMethodEnum movementMethod, genericMovement.Direction direction)
    {
        List<mapV3Pos> path = new List<mapV3Pos>();
        path.Add(whereMapV3Pos);

        // Predicts how markedPosList would grow while walking. Each unmarked cell passed adds one,
        // and under removeIndex each already marked cell takes one away.
        int markedListCountOffset = 0;

        // The fixed bound ends the loop on rings with no blocking cell; only simpleMoveOnceDir and
        // sameCircleThenInside can reach it.
        for (int pathIndex = 1; pathIndex < 99; pathIndex++)
        {
            if (checkIsNotYetWalkedThisBox(path[pathIndex - 1]))
            {
                markedListCountOffset++;
            }
            else if (levelConditionInit.markedBoxSet == markedBoxSetting.removeIndex)
            {
                markedListCountOffset--;
            }
            switch (movementMethod)
            {
                // Keeps moving in the slide direction while the next cell can be stood on. Once
                // blocked, it tries a single step in faceDir, turning away from the core if
                // needed, and then stops.
                case playerMovementSetting.movementMethodEnum.sameCircleThenInside:
                    mapV3Pos tempel = moveConverter(path[pathIndex - 1], direction);
                    if (InquireThisBlockCanSpawnSomething(tempel))
                    {
                        path.Add(tempel);
                    }
                    else
                    {
                        tempel = moveConverter(path[pathIndex - 1], playerMovement.instance.faceDir);
                        // A faceDir step that would enter the core Rolls is where the win
                        // conditions are checked.
                        bool magicBooleanFromInside = InquireIsIsTouchTheMapCore(tempel);
                        if (magicBooleanFromInside)
                        {
                            // Predicted step count is the current count plus the steps already in
                            // the path; with curStepCount 7 and pathIndex 4 that is 10. If it
                            // wins, the centre cell one above centreMapV3Pos ends the path.
                            if (levelConditionInit.useStepCount && winLoseDecider(curStepCount + pathIndex - 1))
                            {
                                Debug.Log("detect!");
                                path.Add(new mapV3Pos(0, 0, mapdata.instance.centreMapV3Pos.Height + 1));
                                goto LOOPBREAK;
                            }
                            // Predicted marked count; for example, 5 marked cells and an offset of
                            // 3 passes 7.
                            if (levelConditionInit.useMarkedCount && winLoseDecider(markedPosList.Count + markedListCountOffset - 1))
                            {
                                Debug.Log(markedListCountOffset);
                                Debug.Log("detect!");
                                path.Add(new mapV3Pos(0, 0, mapdata.instance.centreMapV3Pos.Height + 1));
                                goto LOOPBREAK;
                            }
                            // Without a win the player turns around, and this change to faceDir
                            // persists after getPath returns.
                            playerMovement.instance.faceDir = reverser(playerMovement.instance.faceDir);
                            tempel = moveConverter(path[pathIndex - 1], playerMovement.instance.faceDir);
                        }
                        if (InquireThisBlockCanSpawnSomething(tempel))
                        {
                            path.Add(tempel);
                        }
                        goto LOOPBREAK;
                    }
                    break;
                // On each step a move in faceDir is tried first and ends the path if it succeeds.
                // Otherwise the path moves one cell in the slide direction and stops when that is
                // blocked.
                case playerMovementSetting.movementMethodEnum.sameInsideThenCircle:
                    tempel = moveConverter(path[pathIndex - 1], playerMovement.instance.faceDir);
                    bool magicBoolean = InquireIsIsTouchTheMapCore(tempel);
                    if (magicBoolean)
                    {
                        if (levelConditionInit.useStepCount && winLoseDecider(curStepCount + pathIndex - 1))
                        {
                            Debug.Log("detect!");
                            path.Add(new mapV3Pos(0, 0, mapdata.instance.centreMapV3Pos.Height + 1));
                            goto LOOPBREAK;
                        }
                        if (levelConditionInit.useMarkedCount && winLoseDecider(markedPosList.Count + markedListCountOffset - 1))
                        {
                            Debug.Log(markedListCountOffset);
                            Debug.Log("detect!");
                            path.Add(new mapV3Pos(0, 0, mapdata.instance.centreMapV3Pos.Height + 1));
                            goto LOOPBREAK;
                        }
                        playerMovement.instance.faceDir = reverser(playerMovement.instance.faceDir);
                        tempel = moveConverter(path[pathIndex - 1], playerMovement.instance.faceDir);
                    }

                    if (InquireThisBlockCanSpawnSomething(tempel))
                    {
                        path.Add(tempel);
                        goto LOOPBREAK;
                    }

                    tempel = moveConverter(path[pathIndex - 1], direction);
                    if (InquireThisBlockCanSpawnSomething(tempel))
                    {
                        path.Add(tempel);
                    }
                    else { goto LOOPBREAK; }
                    break;
                // At most one step: faceDir first (turning away from the core when needed), then
                // the slide direction, or no step at all.
                case playerMovementSetting.movementMethodEnum.onlyWalkOnce:
                    tempel = moveConverter(path[pathIndex - 1], playerMovement.instance.faceDir);
                    bool magicBoolean2 = InquireIsIsTouchTheMapCore(tempel);
                    if (magicBoolean2)
                    {
                        if (levelConditionInit.useStepCount && winLoseDecider(curStepCount + pathIndex - 1))
                        {
                            Debug.Log("detect!");
                            path.Add(new mapV3Pos(0, 0, mapdata.instance.centreMapV3Pos.Height + 1));
                            goto LOOPBREAK;
                        }
                        if (levelConditionInit.useMarkedCount && winLoseDecider(markedPosList.Count + markedListCountOffset - 1))
                        {
                            Debug.Log(markedListCountOffset);
                            Debug.Log("detect!");
                            path.Add(new mapV3Pos(0, 0, mapdata.instance.centreMapV3Pos.Height + 1));
                            goto LOOPBREAK;
                        }
                        playerMovement.instance.faceDir = reverser(playerMovement.instance.faceDir);
                        tempel = moveConverter(path[pathIndex - 1], playerMovement.instance.faceDir);

                    }
                    if (!InquireThisBlockCanSpawnSomething(tempel))
                    {
                        tempel = moveConverter(path[pathIndex - 1], direction);
                    }
                    if (InquireThisBlockCanSpawnSomething(tempel))
                    {
                        path.Add(tempel);
                    }
                    goto LOOPBREAK;
                // Moves in direction while the next cell is empty and above Height 0. Unlike the
                // other methods it does not require a box underneath, so it suits flying arrows.
                case playerMovementSetting.movementMethodEnum.simpleMoveOnceDir:
                    tempel = moveConverter(path[pathIndex - 1], direction);
                    if (!mapdata.instance.allBlockList[tempel.Roll].blockList[tempel.Index].heightData[tempel.Height] && tempel.Height > 0)
                    {
                        path.Add(tempel);
                    }
                    else { goto LOOPBREAK; }
                    break;
                // No steps are added; the path remains just the start cell.
                case playerMovementSetting.movementMethodEnum.pathfinding:
                    break;
            }
        }
        LOOPBREAK:
        return path;
    }

    public void updateMapHeightData()
    {
        raycastHeight.instance.updateMapHeightData();
    }

    /// <summary>
    /// Writes heightOffset on the block record that the Roll and Index of the given data point to.
    /// </summary>
    public void updateHeightOffSet(SingleBlockBaseData SingleBlockBaseData, int data)
    {
        var orl = findBlockData(SingleBlockBaseData);
        orl.heightOffset = data;
    }

    /// <summary>
    /// Reads every special box from the map through the seeker, then replaces each box's generic
    /// component with a typed one copied from the seeker's data. NPC, pagan NPC and minecart
    /// entries are positions only. The arrow shooter components are kept as the seeker returned
    /// them.
    /// </summary>
    public void updateSeekerDataToMap()
    {
        testPointSeekerData = seeker.Seeker.testPointSeeker(out seekerFindedTestBoxsData);
        portalPointSeekerData = seeker.Seeker.portalPointSeeker(out seekerFindedPortalBoxsData);
        keyPointSeekerData = seeker.Seeker.keyPointSeeker(out seekerFindedkeyBoxsData);
        elevatorPointSeekerData = seeker.Seeker.elevatorPointSeeker(out seekerFindedElevatorBoxsData);
        FillPointSeekerData = seeker.Seeker.FillPointSeeker(out seekerFindedFillBoxsData);
        turnDirPointSeekerData = seeker.Seeker.turnDirPointSeeker(out seekerFindedTurnDirBoxsData);
        dynamicFillPointSeekerData = seeker.Seeker.dynamicFillBoxPointSeeker(out seekerFindedDynamicFillBoxsData);
        dynamicOnceFillPointSeekerData = seeker.Seeker.dynamicOnceFillBoxPointSeeker(out seekerFindeddynamicOnceFillBoxsData);
        heightChangeMarkPointSeekerData = seeker.Seeker.heightChangeMarkPointSeeker(out seekerFindedHeightChangeMarkBoxsData);
        arrowShooterPointSeekerData = seeker.Seeker.arrowPointSeeker(out seekerFindedArrowShooterBoxsData);
        fallenDownPointSeekerData = seeker.Seeker.fallenDownPointSeeker(out seekerFindedfallenDownBoxsData);

        seekerFindedTestBoxsData = deepCopySeekerDataToBox(testPointSeekerData, seekerFindedTestBoxsData);
        seekerFindedPortalBoxsData = deepCopySeekerDataToBox(portalPointSeekerData, seekerFindedPortalBoxsData);
        seekerFindedkeyBoxsData = deepCopySeekerDataToBox(keyPointSeekerData, seekerFindedkeyBoxsData);
        seekerFindedElevatorBoxsData = deepCopySeekerDataToBox(elevatorPointSeekerData, seekerFindedElevatorBoxsData);
        seekerFindedFillBoxsData = deepCopySeekerDataToBox(FillPointSeekerData, seekerFindedFillBoxsData);
        seekerFindedTurnDirBoxsData = deepCopySeekerDataToBox(turnDirPointSeekerData, seekerFindedTurnDirBoxsData);
        seekerFindedDynamicFillBoxsData = deepCopySeekerDataToBox(dynamicFillPointSeekerData, seekerFindedDynamicFillBoxsData);
        seekerFindeddynamicOnceFillBoxsData = deepCopySeekerDataToBox(dynamicOnceFillPointSeekerData, seekerFindeddynamicOnceFillBoxsData);
        seekerFindedHeightChangeMarkBoxsData = deepCopySeekerDataToBox(heightChangeMarkPointSeekerData, seekerFindedHeightChangeMarkBoxsData);
        seekerFindedfallenDownBoxsData = deepCopySeekerDataToBox(fallenDownPointSeekerData, seekerFindedfallenDownBoxsData);

        npcPointSeekerData = seeker.Seeker.npcPointSeeker();
        npcPaganPointSeekerData = seeker.Seeker.npcPaganPointSeeker();
        minercartPointSeekerData = seeker.Seeker.minecartSeeker();
    }

    /// <summary>
    /// For each position, finds its box, destroys the existing boxClass, adds a new T and sets its
    /// Index to i. It then copies data from boxDataList[i] and calls init. boxDataList must have at
    /// least as many entries as list, and every position must hold a box.
    /// </summary>
    public List<T> deepCopySeekerDataToBox<T>(List<mapV3Pos> list, List<T> boxDataList) where T : boxClass
    {
        List<T> seekerFindedBoxsData = new List<T>();
        for (int i = 0; i < list.Count; i++)
        {
            Transform targetBox = findBoxTransform(list[i]);
            boxClass targetSimpleBox = targetBox.gameObject.GetComponent<boxClass>();
            // Unity's Destroy runs after the current update, so the old component still exists
            // during this loop.
            Destroy(targetSimpleBox);
            T seekerFindedBoxData = targetBox.gameObject.AddComponent<T>();
            seekerFindedBoxsData.Add(seekerFindedBoxData);
            seekerFindedBoxData.Index = i;
            seekerFindedBoxData.DeepCopy<T>(boxDataList[i]);
            seekerFindedBoxData.init();
        }
        return seekerFindedBoxsData;
    }

    /// <summary>
    /// Rejects any cell that cannot be stood on, unless it is the centre cell one above
    /// centreMapV3Pos. A rejected cell logs an error and leaves playerCurPos unchanged.
    /// </summary>
    public void updatePlayerPos(mapV3Pos mapV3Pos)
    {
        if (!InquireThisBlockCanSpawnSomething(mapV3Pos) && mapV3Pos != new mapV3Pos(0, 0, mapdata.instance.centreMapV3Pos.Height + 1))
        {
            Debug.LogError("updatePosError!");
            return;
        }
        playerCurPos = mapV3Pos;
    }

    public void UnregisterPlayerCharacter()
    {
        playerCurPos = default(mapV3Pos);
        player = null;
    }
    /// <summary>
    /// Clears only the occupancy flag; the childBlock transform reference stays in place.
    /// </summary>
    public void UnregisterBlock(mapV3Pos mapV3Pos)
    {
        mapdata.instance.allBlockList[mapV3Pos.Roll].blockList[mapV3Pos.Index].heightData[mapV3Pos.Height] = false;

    }

    /// <summary>
    /// The index found in npcPointSeekerData selects from npcObjectsData, so the two lists must
    /// stay in the same order.
    /// </summary>
    public Transform checkIsThisPosHitWhoNpcTarget(mapV3Pos mapV3Pos)
    {

        var orl = checkIsThisPosHitWhoNpcTargetIndex(mapV3Pos);
        if (orl <= -1)
        { return null; }
        return npcObjectsData[orl];

    }
    /// <summary>
    /// The index found in arrowShooterPointSeekerData is used directly in arrowObjectsData, so the
    /// two lists must stay in the same order.
    /// </summary>
    public Transform checkIsThisPosHitWhoArrowShooterTarget(mapV3Pos mapV3Pos)
    {

        var orl = checkIsThisPosHitWhoArrowShooterTargetIndex(mapV3Pos);
        if (orl <= -1)
        { return null; }
        return arrowObjectsData[orl];

    }

    public int checkIsThisPosHitWhoArrowShooterTargetIndex(mapV3Pos mapV3Pos)
    {
        return checkThisPosHitWhatListIndex(mapV3Pos, arrowShooterPointSeekerData);
    }

    public int checkIsThisPosHitWhoNpcTargetIndex(mapV3Pos mapV3Pos)
    {
        return checkThisPosHitWhatListIndex(mapV3Pos, npcPointSeekerData);
    }

    /// <summary>
    /// Index of the first equal position, or -1 when none matches or the list is empty.
    /// </summary>
    public int checkThisPosHitWhatListIndex(mapV3Pos mapV3Pos, List<mapV3Pos> objectMapv3PosList)
    {
        int index = 0;
        foreach (var item in objectMapv3PosList)
        {
            if (item == mapV3Pos)
            {
                return index;
            }
            index++;
        }
        return -1;
    }

    public bool checkIsPlayerExist()
    {
        if (player != null) { return true; }
        return false;
    }

    /// <summary>
    /// True when the cell is not in markedPosList; an empty list makes every cell count as not yet
    /// walked.
    /// </summary>
    public bool checkIsNotYetWalkedThisBox(mapV3Pos mapV3Pos)
    {
        foreach (var item in markedPosList)
        {
            if (item == mapV3Pos) { return false; }
        }
        return true;
    }
    public bool checkIsRoundCanBeUsed()
    {
        if (RoundsLeft <= 0) { return false; }
        return true;
    }

    /// <summary>
    /// Within the condition means at least targetStepCount steps and, when overflow ends the game,
    /// no more than target plus stepCountLevelCondition. For target 10 and condition 2, 9 fails, 10
    /// to 12 pass, and 13 fails only when useOverFlowGameOver is set.
    /// </summary>
    public bool checkIsStepCountStillInLevelCondition()
    {
        if (
            (levelConditionInit.useOverFlowGameOver && checkIsStepCountOverFlow()) || levelConditionInit.targetStepCount > curStepCount
        )
        { return false; }
        return true;
    }
    public bool checkIsStepCountStillInLevelCondition(int specifyNumer)
    {
        if (
            (levelConditionInit.useOverFlowGameOver && checkIsStepCountOverFlow(specifyNumer)) || levelConditionInit.targetStepCount > specifyNumer
        )
        { return false; }
        return true;
    }
    /// <summary>
    /// Overflow means the count exceeds target plus margin; for target 10 and margin 2, 13
    /// overflows and 12 does not.
    /// </summary>
    public bool checkIsStepCountOverFlow()
    {
        if ((levelConditionInit.targetStepCount + levelConditionInit.stepCountLevelCondition - curStepCount) < 0) { return true; }
        return false;
    }
    public bool checkIsStepCountOverFlow(int specifyNumer)
    {
        if ((levelConditionInit.targetStepCount + levelConditionInit.stepCountLevelCondition - specifyNumer) < 0) { return true; }
        return false;
    }

    /// <summary>
    /// Same rule as the step check, using markedPosList.Count against targetMarkedPosCount and
    /// MarkedPosCountLevelCondition.
    /// </summary>
    public bool checkIsMarkedPosCountStillInLevelCondition()
    {
        if (
            (levelConditionInit.useOverFlowGameOver && checkIstargetMarkedPosCountOverFlow()) || levelConditionInit.targetMarkedPosCount > markedPosList.Count
        )
        { return false; }
        return true;
    }
    public bool checkIsMarkedPosCountStillInLevelCondition(int specifyNumer)
    {
        if (
            (levelConditionInit.useOverFlowGameOver && checkIstargetMarkedPosCountOverFlow(specifyNumer)) || levelConditionInit.targetMarkedPosCount > specifyNumer
        )
        { return false; }
        return true;
    }
    public bool checkIstargetMarkedPosCountOverFlow()
    {
        if ((levelConditionInit.targetMarkedPosCount + levelConditionInit.MarkedPosCountLevelCondition - markedPosList.Count) < 0) { return true; }
        print("fiu?");
        return false;
    }
    public bool checkIstargetMarkedPosCountOverFlow(int specifyNumer)
    {
        if ((levelConditionInit.targetMarkedPosCount + levelConditionInit.MarkedPosCountLevelCondition - specifyNumer) < 0) { return true; }
        return false;
    }
    /// <summary>
    /// Tests Left, Right and the In or Out cell, whichever matches faceDir; any faceDir other than
    /// In tests Out. It returns true only when all three are blocked.
    /// </summary>
    public bool checkIsPlayerNoWayToGo()
    {
        bool noWayToGo = false;
        var left = moveConverter(playerCurPos, genericMovement.Direction.Left);
        var right = moveConverter(playerCurPos, genericMovement.Direction.Right);
        mapV3Pos faceDir = new mapV3Pos();

        if (playerMovement.instance.faceDir == genericMovement.Direction.In)
        {
            faceDir = moveConverter(playerCurPos, genericMovement.Direction.In);
        }
        else
        {
            faceDir = moveConverter(playerCurPos, genericMovement.Direction.Out);
        }
        if (!InquireThisBlockCanSpawnSomething(left)
            && !InquireThisBlockCanSpawnSomething(right)
            && !InquireThisBlockCanSpawnSomething(faceDir))
        {
            noWayToGo = true;
            return noWayToGo;
        }
        else
        {
            return noWayToGo;
        }
    }
    /// <summary>
    /// Passes once collected keys reach the required count; a level with no keys passes
    /// immediately.
    /// </summary>
    public bool checkIsPlayerGetAllKey()
    {
        if (requestKeys <= curGetKeys)
        { return true; }
        return false;
    }
    /// <summary>
    /// Empty slots are skipped; any NPC whose npcMovement has onMoving set makes this return false.
    /// </summary>
    public bool checkIsAllNpcNotMoving()
    {
        foreach (Transform item in npcObjectsData)
        {
            if (item == null)
            {
                print("item is null");
                continue;
            }
            if (item.GetComponent<npcMovement>().onMoving == true)
            {
                print("something moving" + (string)item.GetComponent<npcMovement>().curMapV3Pos);
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// A minecart counts as idle only while autoMoveLock is set.
    /// </summary>
    public bool checkIsAllMinecartNotMoving()
    {
        foreach (Transform item in minercartObjectsData)
        {
            if (item == null)
            {
                print("item is null");
                continue;
            }
            if (!item.GetComponent<minecartMovement>().autoMoveLock) { return false; }
        }
        return true;
    }
    /// <summary>
    /// Any shooter with haveShoot set counts as still active.
    /// </summary>
    public bool checkIsAllShooterNotMoving()
    {
        foreach (arrowShooterBox item in seekerFindedArrowShooterBoxsData)
        {
            if (item == null) { continue; }
            if (item.haveShoot)
            {
                return false;
            }
        }
        return true;
    }
    public bool checkIsAllArrowNotMoving()
    {
        foreach (Transform item in arrowObjectsData)
        {
            if (item == null) { continue; }
            var arrowMove = item.GetComponent<arrowMovement>();
            if (!arrowMove.autoMoveLock) { return false; }
        }
        return true;
    }

    /// <summary>
    /// Uses Unity's object-to-bool conversion, so a destroyed or empty slot gives false.
    /// </summary>
    public bool checkIsThisIndexHaveNpcData(int index)
    {
        return npcObjectsData[index];
    }
    public bool checkIsThisIndexHaveArrowData(int index)
    {
        return arrowObjectsData[index];
    }

    /// <summary>
    /// Heights within 0.25 count as level; 1.0 and 1.2 match, while 1.0 and 1.5 do not.
    /// </summary>
    public bool checkTwoMapv3PosIsSameYLocalPosition(mapV3Pos a, mapV3Pos b)
    {
        var aYheight = getBoxRealHeight(a);
        var bYheight = getBoxRealHeight(b);
        var heightGap = Mathf.Abs(aYheight - bYheight);
        if (heightGap <= 0.25f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Visible height of the box under a standing cell. A height-change box uses initHeight plus
    /// curLocalViewHeight, the centre box adds back buildLocalHeight, and any other box uses its
    /// local y. The cell's Height must be at least 1, with a box under it.
    /// </summary>
    public float getBoxRealHeight(mapV3Pos boxPos)
    {
        Transform findBox = findBoxTransformInFoot(boxPos);
        boxClass[] boxClasses = findBox.gameObject.GetComponents<boxClass>();
        foreach (boxClass item in boxClasses)
        {
            if (item && item.boxTag == boxTag.heightChangeMark)
            {
                return item.GetComponent<heightChangeMarkBox>().initHeight + item.GetComponent<heightChangeMarkBox>().curLocalViewHeight;
            }
        }
        //the centre is placed at centreHeight - buildLocalHeight (initCentre)
        if (findBox.GetComponent<centreBox>())
        {
            return findBox.localPosition.y + gameController.instance.buildLocalHeight;
        }
        return findBox.localPosition.y;
    }

    /// <summary>
    /// True for the modes where a slide direction drives movement; modes not listed, such as
    /// simpleMoveOnceDir, also return true through the default case.
    /// </summary>
    public bool checkIsPlayerMovingMethodActiveBySlide()
    {
        switch (developerSetting.instance.playerMovementSetting.movementMethod)
        {
            case playerMovementSetting.movementMethodEnum.sameCircleThenInside:
                return true;
            case playerMovementSetting.movementMethodEnum.sameInsideThenCircle:
                return true;
            case playerMovementSetting.movementMethodEnum.onlyWalkOnce:
                return true;
            case playerMovementSetting.movementMethodEnum.pathfinding:
                return false;
            case playerMovementSetting.movementMethodEnum.followMouse:
                return false;
            case playerMovementSetting.movementMethodEnum.followMouseOnlyWalkOnce:
                return false;
            case playerMovementSetting.movementMethodEnum.pickUpChess:
                return false;

            default:
                return true;
        }
    }

    /// <summary>
    /// True when the cell is on the board and occupied by a box.
    /// </summary>
    public bool InquireThisBlockIsExist(mapV3Pos mapV3Pos)
    {
        bool magic = true;
        if (!InquireIsThisBlockInSize(mapV3Pos))
        {
            magic = false;
            return magic;
        }
        if (!(mapdata.instance.allBlockList[mapV3Pos.Roll].blockList[mapV3Pos.Index].heightData[mapV3Pos.Height]))
        {
            magic = false;
            return magic;
        }
        return magic;
    }

    /// <summary>
    /// A cell can be stood on when it lies on the board above Height 0, is empty, and has a box
    /// directly below. It must also not be the position of an arrow shooter, minecart or pagan NPC.
    /// </summary>
    public bool InquireThisBlockCanSpawnSomething(mapV3Pos mapV3Pos)
    {
        if (!InquireIsThisBlockInSize(mapV3Pos))
        {
            return false;
        }
        if (mapV3Pos.Height <= 0)
        { return false; }
        if (mapdata.instance.allBlockList[mapV3Pos.Roll].blockList[mapV3Pos.Index].heightData[mapV3Pos.Height])
        {
            return false;
        }
        if (!mapdata.instance.allBlockList[mapV3Pos.Roll].blockList[mapV3Pos.Index].heightData[mapV3Pos.Height - 1])
        {
            return false;
        }

        foreach (mapV3Pos item in arrowShooterPointSeekerData)
        {
            if (mapV3Pos == item)
            {
                return false;
            }
        }
        foreach (mapV3Pos item in minercartPointSeekerData)
        {
            if (mapV3Pos == item)
            {
                return false;
            }
        }
        foreach (mapV3Pos item in npcPaganPointSeekerData)
        {
            if (mapV3Pos == item)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Sets each achievement's isDone from the current counters. EliminateLimit and roundNumber
    /// pass when the count is at most the limit, round15 needs fewer than 15 rounds, and
    /// EliminateAll needs every NPC slot empty or destroyed. getInGoal is only ever set to true
    /// here, and three cases leave isDone untouched.
    /// </summary>
    public void InquireAchievements()
    {
        foreach (achievements item in ListAchievements)
        {
            switch (item.achievementEnum)
            {
                case AchievementName.EliminateLimit:
                    if (levelAchievementInit.EliminateLimit < EliminateNumber)
                    {
                        item.isDone = false;
                    }
                    else
                    {
                        item.isDone = true;
                    }
                    break;
                case AchievementName.roundNumber:
                    if (levelAchievementInit.roundNumber < rounds)
                    {
                        item.isDone = false;
                    }
                    else
                    {
                        item.isDone = true;
                    }
                    break;
                case AchievementName.round15:
                    if (rounds < 15)
                    {
                        item.isDone = true;
                    }
                    else
                    {
                        item.isDone = false;
                    }
                    break;
                case AchievementName.catchLittleThings:
                    break;
                case AchievementName.getInGoal:
                    if (gameResult == GameResult.gameWin)
                    {
                        item.isDone = true;
                    }
                    break;
                case AchievementName.arrowKill:
                    break;
                case AchievementName.damagedShooter:
                    break;
                case AchievementName.EliminateAll:
                    // TrueForAll is true on an empty list, so a level without NPCs counts as all
                    // eliminated.
                    if (npcObjectsData.TrueForAll(npc => !npc))
                    {
                        item.isDone = true;
                    }
                    else
                    {
                        item.isDone = false;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    public int countDownTotalWonAchievements()
    {
        int orl = 0;
        foreach (achievements item in ListAchievements)
        {
            if (item.isDone == true)
            {
                orl += 1;
            }
        }
        return orl;
    }

    /// <summary>
    /// Compares against each live NPC's current position from npcMovement rather than the seeker
    /// list.
    /// </summary>
    public bool InquireThisBoxHaveNpc(mapV3Pos mapV3Pos)
    {
        foreach (Transform item in npcObjectsData)
        {
            if (item == null) { continue; }
            mapV3Pos npcPos = item.GetComponent<npcMovement>().curMapV3Pos;
            if (mapV3Pos == npcPos) { return true; }
        }
        return false;
    }
    /// <summary>
    /// Rejects core Rolls and any Roll, Index or Height at or past the end of its array.
    /// </summary>
    public bool InquireIsThisBlockInSize(mapV3Pos mapV3Pos)
    {
        bool magic = true;
        if (InquireIsIsTouchTheMapCore(mapV3Pos))
        {
            magic = false;
            return magic;
        }
        if (mapdata.instance.allBlockList.Count <= mapV3Pos.Roll)
        {
            magic = false;
            return magic;
        }
        if ((mapdata.instance.allBlockList[mapV3Pos.Roll].blockList.Count) <= mapV3Pos.Index)
        {
            magic = false;
            return magic;
        }
        if (mapdata.instance.allBlockList[mapV3Pos.Roll].blockList[mapV3Pos.Index].heightData.Length <= mapV3Pos.Height)
        {
            magic = false;
            return magic;
        }
        return magic;
    }
    /// <summary>
    /// Every Roll below startRollNumber belongs to the core.
    /// </summary>
    public bool InquireIsIsTouchTheMapCore(mapV3Pos mapV3Pos)
    {
        bool magic = false;
        if (mapdata.instance.startRollNumber > mapV3Pos.Roll)
        {
            magic = true;
            return magic;
        }
        return magic;
    }
    /// <summary>
    /// Compares with the player's foot level, the box Height one below playerCurPos, so a box flush
    /// with the floor the player stands on matches.
    /// </summary>
    public bool InquireIsThisPosHeightEqualsPlayerHeight(mapV3Pos mapV3Pos)
    {
        return mapV3Pos.Height == playerCurPos.Height - 1;
    }
    /// <summary>
    /// True when none of the four neighbours from moveConverter can be stood on.
    /// </summary>
    public bool InquireIsThisPosSurroundingByWall(mapV3Pos center)
    {
        mapV3Pos[] mapV3PosArrays = new mapV3Pos[4];

        mapV3PosArrays[0] = moveConverter(center, genericMovement.Direction.Left);
        mapV3PosArrays[1] = moveConverter(center, genericMovement.Direction.Right);
        mapV3PosArrays[2] = moveConverter(center, genericMovement.Direction.In);
        mapV3PosArrays[3] = moveConverter(center, genericMovement.Direction.Out);
        for (int i = 0; i < mapV3PosArrays.Length; i++)
        {
            if (InquireThisBlockCanSpawnSomething(mapV3PosArrays[i]))
            {
                return false;
            }
        }
        return true;
    }


    /// <summary>
    /// Checks the four neighbours from moveConverter; In or Out steps that leave the board give
    /// nullNumber and match nothing else.
    /// </summary>
    public bool InquireIsThisPosNextToHaveThisMapv3Pos(mapV3Pos center, mapV3Pos inquireTargetMapv3Pos)
    {
        mapV3Pos[] mapV3PosArrays = new mapV3Pos[4];

        mapV3PosArrays[0] = moveConverter(center, genericMovement.Direction.Left);
        mapV3PosArrays[1] = moveConverter(center, genericMovement.Direction.Right);
        mapV3PosArrays[2] = moveConverter(center, genericMovement.Direction.In);
        mapV3PosArrays[3] = moveConverter(center, genericMovement.Direction.Out);
        for (int i = 0; i < mapV3PosArrays.Length; i++)
        {
            if (mapV3PosArrays[i] == inquireTargetMapv3Pos)
            {
                return true;
            }
        }
        return false;
    }

    public bool InquireIsThisPosNextToHavePlayer(mapV3Pos center)
    {
        return InquireIsThisPosNextToHaveThisMapv3Pos(center, playerCurPos);
    }

    /// <summary>
    /// Only valid when an adjacent NPC exists; an index of -1 makes the list access throw.
    /// </summary>
    public mapV3Pos InquireIsThisPosNextToHaveEnemy(mapV3Pos center)
    {
        return npcPointSeekerData[InquireIsThisPosNextToHaveEnemyIndex(center)];
    }

    /// <summary>
    /// First NPC that is a direct neighbour of center and stands at nearly the same real height, or
    /// -1 when there is none.
    /// </summary>
    public int InquireIsThisPosNextToHaveEnemyIndex(mapV3Pos center)
    {
        int magic = -1;
        for (int i = 0; i < npcPointSeekerData.Count; i++)
        {
            mapV3Pos tempel = npcPointSeekerData[i];
            if (InquireIsThisPosNextToHaveThisMapv3Pos(center, tempel) && checkTwoMapv3PosIsSameYLocalPosition(center, tempel))
            {
                magic = i;
                break;
            }
        }
        return magic;
    }

    /// <summary>
    /// Valid loops run from 1 to the last Roll; Roll 0 cannot be selected.
    /// </summary>
    public bool checkSelectedLoop(int loopsNo)
    {
        if (loopsNo >= mapdata.instance.allBlockList.Count || loopsNo < 1)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// A win needs every key and, for each enabled condition, the current step or marked count
    /// within the level's limits.
    /// </summary>
    public bool winLoseDecider()
    {
        if (!checkIsPlayerGetAllKey())
        {
            return false;
        }
        if (levelConditionInit.useStepCount && !gameModel.instance.checkIsStepCountStillInLevelCondition())
        {
            print("useStepCount");
            return false;
        }
        if (levelConditionInit.useMarkedCount && !gameModel.instance.checkIsMarkedPosCountStillInLevelCondition())
        {
            print("useMarkedCount");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Compares with Equals, so a null item in the list would throw.
    /// </summary>
    public bool InquireThisListAlreadyHaveThisItem<T>(List<T> list, T item)
    {
        foreach (T itema in list)
        {
            if (itema.Equals(item))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Same checks as the parameterless overload, but the one prediction is tested against both the
    /// step and the marked limits; getPath passes each predicted count separately.
    /// </summary>
    bool winLoseDecider(int specifyNumer)
    {
        if (!checkIsPlayerGetAllKey())
        {
            print("checkIsPlayerGetAllKey");
            return false;
        }
        if (levelConditionInit.useStepCount && !checkIsStepCountStillInLevelCondition(specifyNumer))
        {
            print("useStepCount");
            return false;
        }
        if (levelConditionInit.useMarkedCount && !checkIsMarkedPosCountStillInLevelCondition(specifyNumer))
        {
            print("useMarkedCount");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Scans from the outermost Roll inward and returns the first that still holds any box, or -1
    /// when the board is empty.
    /// </summary>
    public int checkThisMapBiggestRollHaveBlock()
    {
        for (int index = mapdata.instance.allBlockList.Count - 1; index >= 0; index--)
        {
            if (!checkThisRollHaveNothingBlock(index))
            {
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// True when no height flag in any block of that Roll is set.
    /// </summary>
    public bool checkThisRollHaveNothingBlock(int index)
    {
        allblockListClass rollData = mapdata.instance.allBlockList[index];
        foreach (blockDataClass item in rollData.blockList)
        {
            foreach (bool hasBlock in item.heightData)
            {
                if (hasBlock)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Copies into a new array of the same length, so later changes to the list do not affect it.
    /// </summary>
    public T[] listToArray<T>(List<T> list)
    {
        T[] arrays = new T[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            arrays[i] = list[i];
        }
        return arrays;
    }
    /// <summary>
    /// Copies into a new list, so the source array stays independent of it.
    /// </summary>
    public List<T> arrayToList<T>(T[] array)
    {
        List<T> List = new List<T>();
        for (int i = 0; i < array.Length; i++)
        {
            List.Add(array[i]);
        }
        return List;
    }
}
