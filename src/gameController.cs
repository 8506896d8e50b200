/*
 * Runs the turn-based flow of a level played on concentric rotating rings of boxes. Player input
 * events (picking up and dropping the piece, choosing a path, turning a ring) lead into a chain of
 * phase callbacks: player move, NPCs, shooters, arrows, minecarts, then ONRoundEnd, which checks
 * the lose rules and opens the next round through ONRoundStart. Game state lives mostly in
 * gameModel, gameView draws it, and specialLevelDirector receives hook calls at fixed points.
 * Movers report back through the ONSome...Finished methods, and each of these waits until every
 * mover of its kind has stopped before the chain moves on. Per-frame work, including the
 * piece-drop lerps, is added to and removed from one multicast delegate, so registration order is
 * the order these handlers run in each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Like the other managers this code reaches through .instance, it derives from a generic singleton
/// base parameterised with its own type.
/// </summary>
public class gameController : SingletonMonoBehavior<gameController> {
    /********
     * 遊戲主程式,用來管理所有遊戲流程
     */
    public delegate void updateDelegate();
    /// <summary>
    /// Multicast handler list that Update invokes once per frame; null means nothing runs. Handlers
    /// are appended with +=, so one added twice runs twice per frame, which is why
    /// ONCharacterHitKeyBox removes centerLookAtPlayer before adding it again.
    /// </summary>
    private updateDelegate updateDg;
    /// <summary>
    /// Box the path was last computed for; pathMouseHitBoxFunction compares the hovered box with
    /// it, so the path is recomputed only when the hover moves to a different box.
    /// </summary>
    private mapV3Pos pathCalculatedMapV3Pos;

    /// <summary>
    /// Hooks queued to run once at the next ONRoundStart and then cleared. A key pickup queues the
    /// director's key hook here, so it fires when the following round opens rather than in the
    /// middle of the move.
    /// </summary>
    private updateDelegate directorDelayer;
    //set while this round's arrows fly: only the first arrow that finds them all ended ends the round
    private bool arrowsInRound;

    /// <summary>
    /// Drives the piece back to its original box after a rejected drop. Each drop direction has its
    /// own lerp instance and its own update handler, so the two never share an end position.
    /// </summary>
    private dropDownChessLerp dropDownChessLerp = new dropDownChessLerp();
    /// <summary>
    /// Drives the piece down onto the chosen cell after a valid drop and calls ONPlayerChessLanded
    /// when it finishes.
    /// </summary>
    private dropDownRightChessLerp dropDownRightChessLerp = new dropDownRightChessLerp();

    //記錄類型
    [HideInInspector]
    public Collider playerMouseHitCollider;
    [HideInInspector]
    public bool isFailDropDownPlayerChess;
    /// <summary>
    /// Click collider whose in-place particle is currently shown. It is kept so the particle can be
    /// switched off when the mouse moves to another collider or to none, and it supplies the target
    /// cell when the piece is dropped.
    /// </summary>
    private playerClickCollider PreviousPlayerClickCollider;

    /// <summary>
    /// World Y at which initMap places the next map. ONFallUpProgressEnd sets it to 50, and any
    /// value above 0 makes initMap splice the camera, centre and gear objects carried over from the
    /// previous map into the new one.
    /// </summary>
    public int buildLocalHeight = 0;

    /// <summary>
    /// Centre object detached from the old map in ONFallUpProgressEnd, so that destroying that map
    /// leaves it alive; initMap reparents it into the new map.
    /// </summary>
    public GameObject saveBuildCentre;
    /// <summary>
    /// Bottom gear object carried across maps the same way as saveBuildCentre.
    /// </summary>
    public GameObject saveBottomGear;
     public float saveCentreAniFrame;

    //wrong input detected variable
    private int differentHeightWrongCounter = 0;
    /// <summary>
    /// Counts FailedArriveCentre mistakes, with the same picture-then-text hint rule.
    /// </summary>
    private int FailedArriveCentreHeightWrongCounter = 0;

    /// <summary>
    /// Kinds of rejected piece drops that ONWrongInputDetected reacts to with hints and alerts.
    /// </summary>
    public enum wrongInputReasonEnum
    {
        differentHeight,FailedArriveCentre
    }

    /// <summary>
    /// Builds the per-frame handler list. Each call appends every handler again, so a second call
    /// would make each one run twice per frame.
    /// </summary>
    public void init()
    {
        initUpdataDelegate();
    }

    //刷新地圖
    public void initMap()
    {
        // Stays null when no level index is saved.
        GameObject map = null;
        // Leaves every scene other than the one named "gameScene" untouched.
        if (SceneManager.GetActiveScene().name != "gameScene")
        {
            return;
        }
        // The level index comes from the save data; a negative value means no level is set, so
        // nothing is instantiated.
        int currentLevelIndex = playerSetting.instance.playerSaveGameData.currentLevel;
        if (currentLevelIndex <= -1)
        {
            print("no map detected");
        }
        else
        {
            // The two-argument Vector3 constructor sets z to 0, so the map is placed at (0,
            // buildLocalHeight, 0).
            map = Instantiate(mapDataBase.instance.getMap(currentLevelIndex), new Vector3(0, buildLocalHeight), Quaternion.identity);
        }
        // A height above 0 means this map arrives through the fall-up transition. The new map's
        // own camera, centre box and bottom gear are destroyed, and the main camera and the
        // carried-over centre and gear objects take their places under the same parents.
        if (buildLocalHeight > 0)
        {
            // Remembers the slot that held the new map's camera before that camera is destroyed,
            // so the main camera can be placed in the same slot.
            Transform save = map.GetComponentInChildren<Camera>().gameObject.transform.parent;
            Destroy(map.GetComponentInChildren<Camera>().gameObject);
            Camera.main.gameObject.transform.parent = save;
            Transform saveBuild = map.GetComponentInChildren<centreBox>().transform.parent;
            if (gameModel.instance.checkIsPlayerGetAllKey())//如果碰過書本的盒子是他的動畫輪盤播放過的狀態，產生出來時才會把他動畫重置
            {
                saveBuild.GetComponentInChildren<Animator>().SetTrigger("reset");
            }
            Destroy(map.GetComponentInChildren<centreBox>().transform.gameObject);
            // The carried-over centre takes the place of the destroyed one under the same parent.
            saveBuildCentre.transform.parent = saveBuild;
            // The slot is the bottomAniController's grandparent, because its parent is the gear
            // object being replaced. This matches ONFallUpProgressEnd, which detaches that parent
            // as saveBottomGear.
            save = map.GetComponentInChildren<bottomAniController>().transform.parent.parent;
            Destroy(map.GetComponentInChildren<bottomAniController>().transform.parent.gameObject);
            saveBottomGear.transform.parent = save;

        }
    }

    // Update is called once per frame
    void Update() {
        // The list can be null before init or after ONFallUpProgressEnd clears it.
        if (updateDg != null) {
            updateDg();
        }
    }

    /*************************************
     * 初始狀態方法 
     ************************************/
    private void initUpdataDelegate()
    {
        // Model, ring and view updates are registered first, so every frame they run before the
        // input handlers added below.
        updateDg += gameModel.instance.gameModelUpdate;
        updateDg += circleSlide.instance.circleUpdate;
        updateDg += gameView.instance.gameViewUpdate;
        // The keyboard cheats are only registered in development builds.
        if (Debug.isDebugBuild)
        {
            updateDg += keyboardTestFunction;
        }
        updateDg += updateTestOnlyFunction;
        updateDg += pathMouseHitBoxFunction;
        updateDg += meshEditor;
        // The gear animators are optional per map; the implicit bool on a Unity object is false
        // when it is missing or destroyed.
        if (bottomAniController.instance)
        {
            updateDg += bottomAniController.instance.GearAniAction;
        }
        if (gearPlaneAniController.instance)
        {
            updateDg += gearPlaneAniController.instance.GearAniAction;
            updateDg += gearPlaneAniController.instance.GearBoardAction;
        }
    }

    /// <summary>
    /// 變換角色死亡
    /// </summary>
    /// <param name="dieReason">原因</param>
    public void setPlayerDie(dieReason dieReason)
    {
        // Only the animation depends on the reason. Every reason, including unlisted ones, ends in
        // ONPlayerLose.
        switch (dieReason)
        {
            case global::dieReason.kill:
                gameModel.instance.player.GetComponentInChildren<playerAnimatorScript>().setDead();
                break;
            case global::dieReason.fall:
                gameModel.instance.player.GetComponentInChildren<playerAnimatorScript>().animator.SetTrigger("isDeadByFallen");
                // Passes the player's current height to the animator together with the fall
                // trigger.
                gameModel.instance.player.GetComponentInChildren<playerAnimatorScript>().animator.SetInteger("height", gameModel.instance.playerCurPos.Height);
                break;
            case global::dieReason.boom:
                gameModel.instance.player.GetComponentInChildren<playerAnimatorScript>().animator.SetTrigger("isDeadByBoom");
                break;
            default:
                break;
        }
        ONPlayerLose();
    }

    /// <summary>
    /// 變換Npc死亡
    /// </summary>
    /// <param name="dieReason">原因</param>
    public void setNpcDie(dieReason dieReason, int NpcIndex)
    {
        // Same per-reason animation choice as setPlayerDie, read from the NPC slot at NpcIndex.
        // The animation is triggered before removeNpc unregisters that slot.
        switch (dieReason)
        {
            case global::dieReason.kill:
                gameModel.instance.npcObjectsData[NpcIndex].gameObject.GetComponentInChildren<npcAnimatorScript>().setDead();
                break;
            case global::dieReason.fall:
                gameModel.instance.npcObjectsData[NpcIndex].gameObject.GetComponentInChildren<npcAnimatorScript>().animator.SetTrigger("isDeadByFallen");
                gameModel.instance.npcObjectsData[NpcIndex].gameObject.GetComponentInChildren<npcAnimatorScript>().animator.SetInteger("height", gameModel.instance.npcPointSeekerData[NpcIndex].Height);
                break;
            case global::dieReason.boom:
                gameModel.instance.npcObjectsData[NpcIndex].gameObject.GetComponentInChildren<npcAnimatorScript>().animator.SetTrigger("isDeadByBoom");
                break;
            default:
                break;
        }
        // Every reason, including unlisted ones, removes the NPC and counts it as eliminated.
        removeNpc(NpcIndex);
    }


    /// <summary>
    /// 變換Shooter死亡
    /// </summary>
    public void setShooterDie(int shooterIndex)
    {
        // Only triggers the animation; removing the shooter is left to removeArrowShooter.
        gameModel.instance.seekerFindedArrowShooterBoxsData[shooterIndex].gameObject.GetComponentInChildren<shooterAnimatorScript>().animator.SetTrigger("boom");
    }

    /// <summary>
    /// Handlers run in the order they are registered, after all those added in initUpdataDelegate.
    /// </summary>
    public void registerUpdateDg(updateDelegate updateFunction) {
        updateDg += updateFunction;
    }

    /// <summary>
    /// Removing a handler that is not in the list leaves the list unchanged, and removing the last
    /// one makes the list null, a case Update checks for.
    /// </summary>
    public void UnregisterUpdateDg(updateDelegate updateFunction) {
        updateDg -= updateFunction;
    }

    /// <summary>
    /// Development-only keys. Input.inputString is case-sensitive, so the upper-case cases need
    /// Shift held.
    /// </summary>
    private void keyboardTestFunction()
    {
        if (Input.anyKeyDown)
        {
            switch (Input.inputString)
            {
                // Wipes the save, marks everything complete, sets the start animation scene as the
                // next scene to pass, and starts the loading fade.
                case "z":
                    saveLoadManager.clearSave();
                    playerSetting.instance.playerSaveGameData.needPassSceneIndex = "Start_animation";
                    GlobalCanvasController.instance.doLoadingFadeIn();
                    playerSetting.instance.cheatAllCompletedSave();
                    break;
                // Wipes the save and resets player settings to a fresh state before the same
                // loading fade.
                case "x":
                    saveLoadManager.clearSave();
                    playerSetting.instance.init();
                    playerSetting.instance.playerSaveGameData.needPassSceneIndex = "Start_animation";
                    GlobalCanvasController.instance.doLoadingFadeIn();
                    break;
                case "c":
                    uiView.instance.talkTextAniIn();
                    break;
                case "H":
                    gameView.instance.falldownOrFallUp = !gameView.instance.falldownOrFallUp;
                    gameView.instance.StartCoroutine(gameView.instance.startInitializeFallDownCounter());
                    break;
                case "q":
                    print(tipsTextController.instance.getTips());
                    break;
                // Deletes the box under the mouse through removeBlock, which logs an error if no
                // box is there.
                case "L":
                    mapV3Pos hitMapV3Pos = gameModel.instance.MouseHitWhatMapV3Pos;
                    print((string)hitMapV3Pos);
                    removeBlock(hitMapV3Pos);
                    break;
                case "O":
                    uiView.instance.triggerDifferentHeightPicFadeIn();
                    break;
                case "P":
                    uiView.instance.triggerDifferentHeightPicFadeOut();
                    break;
                case "f":
                    gameView.instance.resetFallUp();
                    break;
                case "l":
                    audioEffectScript.instance.groundDownDeep();
                    break;
                default:
                    break;
            }
        }
    }

    private void meshEditor()
    {
        // Does nothing unless editor mode is on. B re-meshes the whole map at random, and N
        // toggles whether the number keys are active.
        if (!developerSetting.instance.meshEditorSetting.inEditorMode)
        {
            return;
        }
        mapV3Pos hitMapV3Pos = gameModel.instance.MouseHitWhatMapV3Pos;
        switch (Input.inputString)
        {
            case "B":
                randomEditorMapMesh();
                break;
            case "N":
                developerSetting.instance.meshEditorSetting.editing = !developerSetting.instance.meshEditorSetting.editing;
                if (developerSetting.instance.meshEditorSetting.editing)
                {
                    print("editingMeshModeIsOn");
                }
                else
                {
                    print("editingMeshModeIsOff");
                }
                break;
        }
        // The number keys below act only while editing is toggled on.
        if (!developerSetting.instance.meshEditorSetting.editing)
        {
            return;
        }
        //數字鍵1~9選擇要換的模型
        for (KeyCode key = KeyCode.Alpha1; key <= KeyCode.Alpha9; key++)
        {
            if (Input.GetKeyDown(key))
            {
                // KeyCode values Alpha1..Alpha9 are consecutive, so subtracting gives a zero-based
                // mesh index; for example Alpha3 gives index 2.
                int meshIndex = key - KeyCode.Alpha1;
                print(meshIndex);
                gameView.instance.ReCreateMesh(hitMapV3Pos, meshIndex);
                // Only the first number key pressed in this frame is applied.
                break;
            }
        }
    }

    private void randomEditorMapMesh()
    {
        // Each ring (roll) gets its own mesh set.
        for (int roll = 0; roll < mapdata.instance.allBlockList.Count; roll++)
        {
            randomEditorRollMesh(roll);
        }
    }

    private void randomEditorRollMesh(int roll)
    {
        // A null list means there is no mesh set for this ring, and the ring is skipped.
        List<GameObject> meshList = boxMeshBase.instance.getMeshlList(roll, false);
        if (meshList == null)
        {
            return;
        }
        for (int index = 0; index < mapdata.instance.allBlockList[roll].blockList.Count; index++)
        {
            // Height starts at 1, so slot 0 of each column is never re-meshed, and empty slots are
            // skipped.
            for (int height = 1; height < mapdata.instance.allBlockList[roll].blockList[index].childBlock.Length; height++)
            {
                if (mapdata.instance.allBlockList[roll].blockList[index].childBlock[height] == null)
                {
                    continue;
                }
                gameView.instance.randomReCrateMesh(new mapV3Pos(roll, index, height));
            }
        }
    }

    private void updateTestOnlyFunction()
    {
    }

    private void pathMouseHitBoxFunction()
    {
        // On mouse release during path selection, the path is committed only when it holds more
        // than the start cell and the released box is at the player's height; otherwise selection
        // is cancelled. In both cases the path is repainted and nothing else runs this frame.
        if (Input.GetMouseButtonUp(0) && gameModel.instance.playerSelectStatus == gameModel.playerSelectStatusEnum.inPathSelect)
        {
            if (gameModel.instance.playerPath.Count > 1 && gameModel.instance.InquireIsThisPosHeightEqualsPlayerHeight(gameModel.instance.hitboxMapV3Pos))
            {
                ONPlayerDecideToMove();
            }
            else
            {
                resetStatusToNormal();
            }
            gameView.instance.repaintPath();
            return;
        }
        mapV3Pos hitMapV3Pos = gameModel.instance.MouseHitWhatMapV3Pos;
        // nullNumber means the ray hit no box. Outside path selection, hovering does nothing.
        if (hitMapV3Pos == mapV3Pos.nullNumber || gameModel.instance.playerSelectStatus != gameModel.playerSelectStatusEnum.inPathSelect)
        {
            return;
        }
        // The path is recomputed only when the hovered box changes, not every frame.
        if (pathCalculatedMapV3Pos == hitMapV3Pos)
        {
            return;
        }
        OnMouseChangedHitBox(hitMapV3Pos, pathCalculatedMapV3Pos);
        pathCalculatedMapV3Pos = hitMapV3Pos;
    }

    /**********************
     * 主函式
     * 下面管理角色跟盒子的管理
     *********************/
    /// <summary>
    /// 删除対象
    /// </summary>
    public void removePlayer() {
        //先刪感官上的物件(要在遊戲物件表之前刪掉)
        Destroy(playerMovement.instance);
        // The view is cleared before the model unregisters the player, as the existing comment
        // requires.
        gameView.instance.removePlayer();
        gameModel.instance.UnregisterPlayerCharacter();
        // Counts every player or NPC removed through these methods.
        gameModel.instance.EliminateNumber++;
    }

    public void removeNpc(int index)
    {
        // View first, then model, the same order removePlayer uses.
        gameView.instance.removeNpc(index);
        gameModel.instance.UnregisterNpc(index);
        gameModel.instance.EliminateNumber++;
    }

    public void removeArrow(int index)
    {
        // The slot is set to null rather than removed, so the indices of the other arrows stay
        // valid; its path is replaced with a fresh PathList.
        Destroy(gameModel.instance.arrowObjectsData[index].gameObject);
        gameModel.instance.arrowObjectsData[index] = null;
        gameModel.instance.arrowPathList[index] = new gameModel.PathList();
    }

    public void removeArrowShooter(int index)
    {
        // Same index-keeping rule as removeArrow: the slot is nulled and its position reset to a
        // default mapV3Pos.
        Destroy(gameModel.instance.seekerFindedArrowShooterBoxsData[index].gameObject);
        gameModel.instance.seekerFindedArrowShooterBoxsData[index] = null;
        gameModel.instance.arrowShooterPointSeekerData[index] = new mapV3Pos();
    }


    //刪除方塊
    public void removeBlock(mapV3Pos mapV3Pos) {
        // A missing box logs an error and is otherwise ignored.
        if (gameModel.instance.InquireThisBlockIsExist(mapV3Pos) == false)
        {
            Debug.LogError("doesnt exist");
            return;//防呆測試
        }
        // The model is removed from the view before the model data is unregistered.
        gameView.instance.deleteBlockModel(mapV3Pos);
        gameModel.instance.UnregisterBlock(mapV3Pos);
    }

    public void removePlayerPath()
    {
        gameView.instance.repaintPath();
    }

    private void removeNpcIfIsSurroundingByWall()
    {
        // Runs only when the surroundKill setting is on, at the moment the player commits a move.
        // Empty NPC slots are skipped.
        for (int i = 0; i < gameModel.instance.npcObjectsData.Count; i++)
        {
            if (!gameModel.instance.checkIsThisIndexHaveNpcData(i))
            {
                continue;
            }
            if (gameModel.instance.InquireIsThisPosSurroundingByWall(gameModel.instance.npcObjectsData[i].gameObject.GetComponent<npcMovement>().curMapV3Pos))
            {
                removeNpc(i);
            }
        }
    }

    public void ONCharacterChangePos() {
        // playerLastPosition holds the cell being entered. Its foot box is the box one level below
        // it.
        mapV3Pos saveLastPosition = gameModel.instance.playerLastPosition;
        // The step count rises on every cell entered, portal jumps included.
        gameModel.instance.curStepCount++;
        Transform boxTrans = gameModel.instance.findBoxTransformInFoot(saveLastPosition);
        // For example, entering cell (2, 5, 3) gives foot box (2, 5, 2).
        mapV3Pos saveFootBox = new mapV3Pos(saveLastPosition.Roll, saveLastPosition.Index, saveLastPosition.Height - 1);
        // A box walked on for the first time is marked, painted if coloring is enabled, and gets a
        // point-in particle.
        if (gameModel.instance.checkIsNotYetWalkedThisBox(saveFootBox))
        {
            if (developerSetting.instance.playerMovementSetting.drawWalkEDColor)
            {
                gameView.instance.paintBox(saveFootBox , developerSetting.instance.colorDisplaySetting.markBoxColor);
            }
            gameModel.instance.addMarkedPosList(saveFootBox);
            gameView.instance.spawnParticle(saveFootBox, gameView.particleChooseEnum.point_in);
        }
        else
        {
            // Walking onto an already marked box matters only in removeIndex mode, where the box
            // is unmarked and its normal color restored.
            switch (gameModel.instance.levelConditionInit.markedBoxSet)
            {
                case gameModel.markedBoxSetting.normal:
                    break;
                case gameModel.markedBoxSetting.removeIndex:
                    gameView.instance.spawnParticle(saveFootBox, gameView.particleChooseEnum.point_out);
                    //把重複走過的用來顯示顏色資料恢復成一般顏色
                    gameView.instance.resetBoxColorToCorrectColor(saveFootBox);
                    //移除顏色
                    gameModel.instance.removeMarkedPosList(saveFootBox);
                    break;
                default:
                    break;
            }
        }
        //角色目前位置
        gameModel.instance.updatePlayerPos(saveLastPosition);
        gameView.instance.updatePlayerModelPosParent();

        // ONCharacterHitPortalBox sets this flag and calls this method again for the destination,
        // so the destination portal does not fire and send the player straight back.
        // ONPlayerChessLanded clears the flag.
        if (!gameModel.instance.thisMoveInPortal) {
            // Every boxClass component on the foot box and its children fires its own handler, so
            // a box carrying several components triggers each of them.
            boxClass[] bcArray = boxTrans.gameObject.GetComponentsInChildren<boxClass>();
            foreach (boxClass bc in bcArray)
            {
                switch (bc.boxTag)
                {
                    case boxTag.simple:
                        ONCharacterHitSimpleBox();
                        break;
                    case boxTag.test:
                        ONCharacterHitTestBox();
                        break;
                    case boxTag.portal:
                        ONCharacterHitPortalBox();
                        break;
                    case boxTag.key:
                        ONCharacterHitKeyBox(boxTrans.gameObject.GetComponent<keyBox>());
                        break;
                    case boxTag.elevator:
                        ONCharacterHitElevatorBox();
                        break;
                    case boxTag.Fill:
                        ONCharacterHitFillBox(boxTrans.gameObject.GetComponent<FillBox>());
                        break;
                    case boxTag.dynamicFill:
                        ONCharacterHitDynamicFillBox(boxTrans.gameObject.GetComponent<dynamicFillBox>());
                        break;
                    case boxTag.turnDir:
                        ONCharacterHitTurnDirBox();
                        break;
                    case boxTag.dynamicOnceFill:
                        ONCharacterHitDynamicOnceFillBox(boxTrans.gameObject.GetComponent<dynamicOnceFillBox>());
                        break;
                    case boxTag.fallenDown:
                        ONCharacterHitFallenDownBox(boxTrans.gameObject.GetComponent<fallenDownBox>());
                        break;
                    default:
                        break;
                }
            }
        }
        // A default-constructed position is skipped.
        if (gameModel.instance.playerCurPos != new mapV3Pos())
        {
            // In delObject mode, walking removes the box under the previous path cell.
            if (gameModel.instance.levelConditionInit.markedBoxSet == gameModel.markedBoxSetting.delObject)
            {
                // For example, with walkingIndex 3 the box under playerPath[2] is removed, one
                // level below that path entry.
                if (playerMovement.instance.walkingIndex >= 1)
                {
                    mapV3Pos bePast = gameModel.instance.playerPath[playerMovement.instance.walkingIndex - 1];
                    bePast.Height--;
                    removeBlock(bePast);
                }
            }
        }
        gameView.instance.spawnPlayerWalkParticle();
    }


    public void ONPlayerStartRotateBoard()
    {
        specialLevelDirector.instance.ONPlayerStartRotateBoard();
    }

    public void ONPlayerEndRotateBoard()
    {
        specialLevelDirector.instance.ONPlayerEndRotateBoard();
    }

    /// <summary>
    /// Plain boxes have no effect on entry.
    /// </summary>
    public void ONCharacterHitSimpleBox() { }

    public void ONCharacterHitTestBox()
    {
        removePlayer();
    }

    /// <summary>
    /// Jumps to another portal with the same setNumber as the portal under the player. The portal
    /// being stood on is skipped, and only the first match is used.
    /// </summary>
    public void ONCharacterHitPortalBox()
    {
        for (int i = 0; i < gameModel.instance.portalPointSeekerData.Count; i++)
        {
            if (gameModel.instance.portalPointSeekerData[i] == gameModel.instance.findBoxMapv3PosInFoot(gameModel.instance.playerCurPos))
            { continue; }//踩到自己不算
            portalBox otherPortal = gameModel.instance.findBoxClass(gameModel.instance.findBoxMapv3PosInFoot(gameModel.instance.playerCurPos)) as portalBox;
            if (gameModel.instance.seekerFindedPortalBoxsData[i].setNumber == otherPortal.setNumber)
            {
                // The player arrives on the cell one level above the destination portal box.
                gameModel.instance.playerLastPosition = new mapV3Pos(
                    gameModel.instance.portalPointSeekerData[i].Roll, 
                    gameModel.instance.portalPointSeekerData[i].Index,
                    gameModel.instance.portalPointSeekerData[i].Height + 1);
                gameModel.instance.thisMoveInPortal = true;
                ONCharacterChangePos();
                gameView.instance.updatePlayerModelPosParent();//把角色模型放到新的位置
                return;
            }
        }
    }
    
    public void ONCharacterHitKeyBox(keyBox Box)
    {
        // Adds one to the collected key count, then plays the pickup effect and sound.
        gameModel.instance.curGetKeys++;
        Box.MeshTransform.gameObject.GetComponentInChildren<keyAnimatorEvent>().Box = Box;
        Box.MeshTransform.gameObject.GetComponentInChildren<keyAnimatorEvent>().getEffect.SetActive(true);
        // Removing before adding keeps centerLookAtPlayer registered exactly once, however many
        // keys are collected.
        updateDg -= gameView.instance.centerLookAtPlayer;
        updateDg += gameView.instance.centerLookAtPlayer;
        Box.MeshTransform.gameObject.GetComponentInChildren<Animator>().SetTrigger("getKey");
        audioEffectScript.instance.bookGet();
        // The director hook is deferred and runs at the next ONRoundStart.
        directorDelayer += specialLevelDirector.instance.ONCharacterHitKeyBox;
    }

    public void ONCharacterHitElevatorBox()
    {
    }

    public void ONCharacterHitFillBox(FillBox Box)
    {
        mapV3Pos centerMapV3Pos = gameModel.instance.playerCurPos;
        // Gets the cells reached from the player's position; the box under each one is marked if
        // it has not been walked on yet.
        List<mapV3Pos> fillList = Box.BakeAllFloor(centerMapV3Pos);
        foreach (mapV3Pos fillV3Pos in fillList)
        {
            mapV3Pos boxV3pos = gameModel.instance.findBoxMapv3PosInFoot(fillV3Pos);
            //還沒有踩過才加 還沒踩過才塗塗色
            if (gameModel.instance.checkIsNotYetWalkedThisBox(boxV3pos))
            {
                gameModel.instance.addMarkedPosList(boxV3pos);
                if (developerSetting.instance.playerMovementSetting.drawWalkEDColor)
                {
                    gameView.instance.paintBox(boxV3pos, developerSetting.instance.colorDisplaySetting.markBoxColor);
                }
            }
        }
        // The fill's visuals are removed and its box class replaced with a simple one, so a fill
        // box works only once.
        gameView.instance.removeFill(Box);
        gameModel.instance.replaceSimpleBoxClass(Box);
    }

    public void ONCharacterHitDynamicFillBox(dynamicFillBox Box)
    {
        mapV3Pos centerMapV3Pos = gameModel.instance.playerCurPos;
        // Bakes only when stepped on while switched off. Once on, allDynamicFillAction re-bakes it
        // after every ring slide.
        if (!Box.isSwitchOn)
        {
            bakeAndMarkedDynamicFill(Box, centerMapV3Pos);
        }
        Box.isSwitchOn = true;
    }

    public void ONCharacterHitDynamicOnceFillBox(dynamicOnceFillBox Box)
    {
        mapV3Pos centerMapV3Pos = gameModel.instance.playerCurPos;
        // No switch here: the fill is baked each time the box is stepped on, and it is not
        // re-baked after slides. A dynamicFillBox is also accepted by this helper.
        bakeAndMarkedDynamicFill(Box, centerMapV3Pos);
    }

    public void ONCharacterHitFallenDownBox(fallenDownBox Box)
    {
        // The counter is raised before action runs, so action sees the count that includes this
        // step. NPCs reach this through ONSomeNpcFinishedTheMove.
        Box.stepCounter++;
        Box.action();
    }

    public void ONCharacterHitTurnDirBox()
    {
        mapV3Pos centerMapV3Pos = gameModel.instance.playerCurPos;
        Transform boxMesh = gameModel.instance.findBoxTransformInFoot(centerMapV3Pos);
        turnDirBox Box = boxMesh.gameObject.GetComponent<turnDirBox>();
        // Reverses facing and then turns the box into a simple box, so it works only once.
        playerMovement.instance.changeCharacterFaceDir();
        gameView.instance.removeTurnDir(Box);
        gameModel.instance.replaceSimpleBoxClass(Box);
    }

    /// <summary>
    /// set while walk action
    /// </summary>
    public void ONPlayerDecideToMove()
    {
        // Without a player, nothing happens.
        if (!gameModel.instance.checkIsPlayerExist())
        {
            return;
        }

        if (developerSetting.instance.npcSetting.surroundKill)
        {
            removeNpcIfIsSurroundingByWall();
        }
        // Path-hint particles are destroyed and their list replaced with a new empty one.
        gameView.instance.removePathShowPacticle();
        gameModel.instance.pathShowUpParticleList = new List<GameObject>();
        gameView.instance.endShowPathParticle();
        // Setting playerMoving blocks ONPlayerClick, which only starts a selection during
        // playerRound.
        gameModel.instance.gameStatus = gameModel.GameStatus.playerMoving;
        audioEffectScript.instance.walkingSound(); 
        // Selection state goes back to normal before movement starts.
        resetStatusToNormal();
        // One round is used each time a move is committed.
        gameModel.instance.RoundsLeft--;//先紀錄再重置會比較好
        if (developerSetting.instance.pathParticleSetting.showPathColor)
        {
            gameView.instance.repaintPath();
        }

        if (developerSetting.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.pickUpChess)
        {
            // In pickUpChess mode, a piece dropped on the cell above the centre, (0, 0,
            // centreHeight + 1), resolves the core win or lose before auto-movement starts.
            if (gameModel.instance.playerCurPos == new mapV3Pos(0, 0, mapdata.instance.centreHeight + 1))
            {
                ONPlayerHitTheMapCore();
            }
        }

        //角色自動移動
        playerMovement.instance.startAutoMovement(genericMovement.moveType.normal);
    }

    public void ONPlayerDropDownRoll()
    {
        gameView.instance.removePathShowPacticle();
        gameModel.instance.pathShowUpParticleList = new List<GameObject>();
        // If the released ring's rotated angle equals the angle it had when clicked, there was no
        // net turn: only the path hints are shown and no round is played.
        if (mapdata.instance.allBlockList[circleSlide.instance.selectedLoop].rotatedAngles
            == circleSlide.instance.onClickRollAnglesIndex)
        {
            gameView.instance.spawnPathShowUpAroundPlayer();
            return;
        }
        if (gameModel.instance.checkIsPlayerMovingMethodActiveBySlide())
        {
            // Movement methods that are triggered by sliding start the player's move here.
            ONPlayerDecideToMove();
        }
        gameModel.instance.gameStatus = gameModel.GameStatus.playerMoving;
        // A real turn sets playerMoving and runs the rest of the round's phases right away.
        ONPlayerFinishedRoundAction();
        audioEffectScript.instance.gearRunning();
        specialLevelDirector.instance.ONPlayerDropDownRoll();
        
    }

    public void resetStatusToNormal() {
        // Also used as the completion callback of the return lerp in
        // startResetPlayerModelToOrlPosBox.
        gameModel.instance.playerSelectStatus = gameModel.playerSelectStatusEnum.normal;
        circleSlide.instance.selectStatus = circleSlide.selectStatusEnum.notSelected;
    }

    public void ONPlayerSlideGridDistance() {
        // Called for each grid step of a ring slide. selectedLoop is one-based here, so
        // subtracting 1 gives the roll index whose height-mark boxes are recalibrated.
        calibrationChangedHeightBox(circleSlide.instance.selectedLoop - 1);
        gameView.instance.AffectedGearSpawnPacticle();
        gameView.instance.removePathShowPacticle();
        gameModel.instance.pathShowUpParticleList = new List<GameObject>();
        gameView.instance.spawnPathShowUpAroundPlayer();
        // The path is recomputed only for the straight-line movement methods, and only while it is
        // the player's round, the move has not been cancelled and a slide direction is known.
        if (!circleSlide.instance.alreadyCanelMove
            && gameModel.instance.gameStatus == gameModel.GameStatus.playerRound
            && developerSetting.instance.playerMovementSetting.movementMethod != playerMovementSetting.movementMethodEnum.followMouse 
            && developerSetting.instance.playerMovementSetting.movementMethod != playerMovementSetting.movementMethodEnum.pathfinding
            && developerSetting.instance.playerMovementSetting.movementMethod != playerMovementSetting.movementMethodEnum.pickUpChess
            && circleSlide.instance.detectDirection != genericMovement.Direction.none)
        {
            paintAndUpdatePath();
        }
        // Switched-on dynamic fills are re-baked after every grid step.
        allDynamicFillAction();
        audioEffectScript.instance.gearCar();
    }

    /// <summary>
    /// Character button click
    /// </summary>
    public void ONPlayerPickingPlayerChess()
    {
        playerMouseHitCollider = circleSlide.instance.mouseRayCostFindPlayerClickCollider();
        gameModel.instance.player.transform.rotation = gameModel.instance.getObjectModelLookAtRotation(gameModel.instance.player, Camera.main.transform.position);
        if (playerMouseHitCollider)
        {
            if (PreviousPlayerClickCollider)
            {
                    // The old highlight is turned off only when the hovered collider changes, so
                    // staying on the same one does not make it flicker.
                    if (PreviousPlayerClickCollider != playerMouseHitCollider.gameObject.GetComponent<playerClickCollider>())
                    {
                        PreviousPlayerClickCollider.showUpInPlaceClickPacticle(false);
                    }
            }
            PreviousPlayerClickCollider = playerMouseHitCollider.gameObject.GetComponent<playerClickCollider>();
            gameModel.instance.player.transform.rotation = gameModel.instance.getObjectModelLookAtRotation(gameModel.instance.player, PreviousPlayerClickCollider.clickMapV3Pos);
            PreviousPlayerClickCollider.showUpInPlaceClickPacticle(true);
        }
        else if (PreviousPlayerClickCollider)
        {
            PreviousPlayerClickCollider.showUpInPlaceClickPacticle(false);
        }
    }
    /// <summary>
    /// 放下角色時進行的動作
    /// </summary>
    public void ONPlayerDropDownPlayerChess()
    {
        // The piece stops following the mouse from this point.
        UnregisterUpdateDg(gameView.instance.updatePlayerModelToMouse2DPos);
        Collider clickHitCollider = circleSlide.instance.mouseRayCostFindPlayerClickCollider();
        // A valid drop needs a collider under the mouse now and a remembered one. The target cell
        // comes from the remembered collider, the last one highlighted, not from the current hit.
        if (clickHitCollider && PreviousPlayerClickCollider)
        {
            mapV3Pos dropDownBoxPos = PreviousPlayerClickCollider.clickMapV3Pos;
            // Both points are flattened to y = 0, so the piece only turns horizontally to face the
            // target.
            gameModel.instance.player.transform.rotation = gameModel.instance.getVector3ToVector3LookAtRotation(new Vector3(((Vector3)gameModel.instance.playerLastPosition).x, 0, ((Vector3)gameModel.instance.playerLastPosition).z), new Vector3(((Vector3)dropDownBoxPos).x, 0, ((Vector3)dropDownBoxPos).z));
            gameModel.instance.playerLastPosition = dropDownBoxPos;
            gameModel.instance.player.GetComponentInChildren<playerAnimatorScript>().setfallDown();
            Vector3 startLerp = gameModel.instance.player.transform.position;
            Vector3 endLerp = gameModel.instance.playerLastPosition;//角色懸空一個方塊
            // The end point is one unit lower than the converted target position, matching the
            // existing comment.
            endLerp.y--;
            // When the drop finishes, ONPlayerChessLanded runs.
            dropDownRightChessLerp.startLerp(startLerp, endLerp, developerSetting.instance.playerMovementSetting.chessDropDownCurve , developerSetting.instance.playerMovementSetting.chessDropDownTime , null,ONPlayerChessLanded);
            // The lerp only moves while this handler is registered; it unregisters itself when
            // finished.
            registerUpdateDg(dropDownRightChessLerpUpdate);
            audioEffectScript.instance.chessDown_middle();
        }
        else
        {
            // A rejected drop plays the wrong-move sound, works out a hint from the box under the
            // mouse, and always ends by returning the piece.
            audioEffectScript.instance.moveWrong();
            Collider boxHitCollider = circleSlide.instance.mouseRayCostFindBox();
            if (boxHitCollider)
            {
                //用滑鼠點到的盒子的位置
                mapV3Pos dropDownBoxPos = gameModel.instance.findBoxData(boxHitCollider);
                // The height check runs only when the clicked box's roll and index, taken at the
                // player's height, are next to the player.
                if (gameModel.instance.InquireIsThisPosNextToHavePlayer(new mapV3Pos(dropDownBoxPos.Roll, dropDownBoxPos.Index, gameModel.instance.playerCurPos.Height)))
                {
                    //目前角色所在盒子
                    mapV3Pos CharPosition = gameModel.instance.findBoxMapv3PosInFoot(gameModel.instance.playerCurPos);
                    float foodBoxHeight = dropDownBoxPos.Height;
                    Transform dropDownBoxTrans = gameModel.instance.findBoxTransform(dropDownBoxPos);
                    //判斷是地坦還是中央擋層
                    if (!dropDownBoxTrans && boxHitCollider.gameObject.transform.parent.gameObject.GetComponent<gearUpAnimtorScript>())
                    {
                        // No box at the clicked position, together with a gearUpAnimtorScript on
                        // the collider's parent, means the hit was the central layer, so the box
                        // one level up is used instead.
                        dropDownBoxPos = new mapV3Pos(dropDownBoxPos.Roll, dropDownBoxPos.Index, dropDownBoxPos.Height + 1);
                        dropDownBoxTrans = gameModel.instance.findBoxTransform(dropDownBoxPos);
                    }
                    boxClass[] boxClassArray = dropDownBoxTrans.gameObject.GetComponents<boxClass>();
                    foreach (boxClass bc in boxClassArray)
                    {
                        if (bc && bc.boxTag == boxTag.heightChangeMark)
                        {
                            // Adds the mark's visible offset (0, 0.5 or 1 from
                            // calibrationChangedHeightBox); for example, a box at height 2 with an
                            // offset of 0.5 is compared as 2.5.
                            foodBoxHeight += bc.GetComponent<heightChangeMarkBox>().curLocalViewHeight;
                        }
                    }
                    //角色所在高度是用來判斷有沒有踩著奇怪地方
                    if (foodBoxHeight != gameModel.instance.getBoxRealHeight(gameModel.instance.playerCurPos))
                    {
                        ONWrongInputDetected(wrongInputReasonEnum.differentHeight, dropDownBoxPos);
                    }
                }
                //判斷是不是中心點
                if (dropDownBoxPos == new mapV3Pos(0, 0, dropDownBoxPos.Height))
                {
                    // The centre column (0, 0) clicked from any roll other than 2 is reported as a
                    // failed arrival at the centre.
                    if (gameModel.instance.playerCurPos.Roll != 2) {
                        ONWrongInputDetected(wrongInputReasonEnum.FailedArriveCentre, dropDownBoxPos);
                    }
                }
            }
            startResetPlayerModelToOrlPosBox();
        }
    }

    /// <summary>
    /// 角色落在放下的格子上: the piece stands on that cell (a step of its own, not a portal's) and its move runs
    /// </summary>
    public void ONPlayerChessLanded()
    {
        // The landing is a step of its own, so the landing box's triggers fire.
        gameModel.instance.thisMoveInPortal = false;
        ONCharacterChangePos();
        // Entering the cell can end the game; in that case the move does not start.
        if (gameModel.instance.gameStatus != gameModel.GameStatus.Gameover)
        {
            ONPlayerDecideToMove();
        }
    }

    public void startResetPlayerModelToOrlPosBox()
    {
        // Stays true until the player next clicks their own cell.
        isFailDropDownPlayerChess = true;
        Vector3 startLerp = gameModel.instance.player.transform.position;
        Vector3 endLerp = gameModel.instance.playerLastPosition;
        // The piece returns to the x and z of its last position, at the Y recorded when it was
        // picked up.
        endLerp = new Vector3(endLerp.x, gameView.instance.playerOrlV3PosY, endLerp.z);
        //計算一下目前螢幕上的距離
        Vector3 screenPos1 = Camera.main.WorldToScreenPoint(startLerp);
        Vector3 screenPos2 = Camera.main.WorldToScreenPoint(endLerp);
        // The return animation is chosen by on-screen distance: within
        // chessReturnHighNormalDisantce the normal fall plays, farther away the high fall.
        float distance = Vector2.Distance(screenPos1, screenPos2);
        if (distance <= developerSetting.instance.playerMovementSetting.chessReturnHighNormalDisantce)
        {
            gameModel.instance.player.GetComponentInChildren<playerAnimatorScript>().setfallDown();
        }
        else
        {
            gameModel.instance.player.GetComponentInChildren<playerAnimatorScript>().setfallDownHigh();
        }
        // When the return finishes, resetStatusToNormal clears both selection states.
        dropDownChessLerp.startLerp(startLerp, endLerp, developerSetting.instance.playerMovementSetting.chessReturnCurve, developerSetting.instance.playerMovementSetting.chessReturnTime , null, resetStatusToNormal);
        registerUpdateDg(dropDownChessLerpUpdate);
        audioEffectScript.instance.charFallDown();
    }

    public void dropDownChessLerpUpdate()
    {
        // The target is rebuilt every frame from playerLastPosition, so the piece follows any
        // change to that position during the lerp.
        Vector3 newEndVar = gameModel.instance.playerLastPosition;
        newEndVar = new Vector3(newEndVar.x, gameView.instance.playerOrlV3PosY, newEndVar.z);
        dropDownChessLerp.endVar = newEndVar;
        // The final position is written before the handler unregisters itself.
        gameModel.instance.player.transform.position = dropDownChessLerp.update();
        if (!dropDownChessLerp.isLerping) UnregisterUpdateDg(dropDownChessLerpUpdate);
    }

    public void dropDownRightChessLerpUpdate()
    {
        // Same per-frame retargeting as dropDownChessLerpUpdate, aimed one unit below the cell's
        // converted position.
        Vector3 newEndVar = gameModel.instance.playerLastPosition;
        newEndVar.y--;
        dropDownRightChessLerp.endVar = newEndVar;
        gameModel.instance.player.transform.position = dropDownRightChessLerp.update();
        if (!dropDownRightChessLerp.isLerping) UnregisterUpdateDg(dropDownRightChessLerpUpdate);
    }

    public void ONPlayerClick(mapV3Pos mapV3Pos)
    {
        // Without a spawn position, clicks are ignored.
        if(gameModel.instance.playerSpawnPos == mapV3Pos.nullNumber)
        {
            return;
        }
        //在主角身上(按鈕) 當局結束後放開控制限制(如果不加這限制 傳送就會當機)
        if (mapV3Pos == gameModel.instance.playerCurPos
            && gameModel.instance.gameStatus == gameModel.GameStatus.playerRound)//現在這行寫的是一個判定是否角色目前不是死亡狀態，單純再細分會更難理解
        {
            // Clicking the player's own cell during playerRound starts a selection and clears the
            // failed-drop flag.
            isFailDropDownPlayerChess = false;
            ONPlayerClickPlayerModel();
        }
        //直線走路
        if (developerSetting.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.followMouseOnlyWalkOnce)
        {
            // Walk-once mode seeds the path with the current cell and tries the clicked cell as
            // the single step. On success the move starts; otherwise the path is cleared.
            gameModel.instance.playerPath.Add(gameModel.instance.playerCurPos);
            if (playerPathAddThisMapv3Pos(mapV3Pos))
            {
                ONPlayerDecideToMove();
            }
            else
            {
                gameModel.instance.playerPath = new List<mapV3Pos>();
            }
        }
    }
    /// <summary>
    /// Whe player is which in click area
    /// </summary>
    public void ONPlayerClickPlayerModel()
    {
        // Selection starts in every movement method; what happens next depends on the method.
        gameModel.instance.playerSelectStatus = gameModel.playerSelectStatusEnum.inPathSelect;
        //根據當前設置顯示不同走路方式
        if (developerSetting.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.pickUpChess)
        {
            // The piece follows the mouse each frame, and its starting Y (the world Y of its foot
            // box) and rotation are stored for a possible return.
            registerUpdateDg(gameView.instance.updatePlayerModelToMouse2DPos);
            gameModel.instance.player.GetComponentInChildren<playerAnimatorScript>().setTake();
            gameView.instance.playerOrlV3PosY = gameModel.instance.findMapV3PosToWorldPos(
                gameModel.instance.findBoxMapv3PosInFoot(gameModel.instance.playerCurPos)).y;
            gameView.instance.playerOrlRotation = gameModel.instance.player.transform.rotation;
        }
        if (developerSetting.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.followMouse)
        {
            // followMouse seeds the path with the current cell, so hovered cells can be appended
            // to it.
            gameModel.instance.playerPath.Add(gameModel.instance.playerCurPos);
            gameView.instance.startShowPathParticle();
        }
        specialLevelDirector.instance.ONPlayerClickPlayerModel();
    }

    public void OnMouseChangedHitBox(mapV3Pos now, mapV3Pos old) {
        gameModel.instance.hitboxMapV3Pos = now;
        // Hovering names a box, so the candidate cell is one level above it. When it is appended,
        // the player turns toward playerPath[1], the first step.
        if (developerSetting.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.followMouse
            && playerPathAddThisMapv3Pos(new mapV3Pos(now.Roll, now.Index, now.Height + 1)))
        {
            playerMovement.instance.startFaceAt(gameModel.instance.playerPath[1]);
        }
        // The path is refreshed on every hover change, whatever the movement method.
        paintAndUpdatePath();
    }

    //這裡參用ONPlayerClick
    public bool playerPathAddThisMapv3Pos(mapV3Pos mapV3Pos)
    {
        // Appends only cells on the player's level. The path must already hold at least one entry,
        // because the last entry is read for the adjacency check.
        if (gameModel.instance.checkTwoMapv3PosIsSameYLocalPosition(gameModel.instance.playerCurPos, mapV3Pos))
        {
            // A cell is appended when it is not already in the path, is next to the path's last
            // cell, and can hold something.
            if (!gameModel.instance.InquireThisListAlreadyHaveThisItem<mapV3Pos>(
                    gameModel.instance.playerPath, mapV3Pos) &&
                gameModel.instance.InquireIsThisPosNextToHaveThisMapv3Pos(
                    gameModel.instance.playerPath[gameModel.instance.playerPath.Count - 1], mapV3Pos) &&
                gameModel.instance.InquireThisBlockCanSpawnSomething(mapV3Pos)
            )
            {
                gameModel.instance.playerPath.Add(mapV3Pos);
                return true;
            }

            //中軸的方塊也選
            if (gameModel.instance.playerCurPos.Roll == mapdata.instance.startRollNumber && gameModel.instance.playerCurPos.Height == mapdata.instance.centreHeight)
            {
                // When the player stands on the start roll at centre height, the cell above the
                // centre box is also accepted.
                if (mapV3Pos == new mapV3Pos(0, 0, mapdata.instance.centreMapV3Pos.Height + 1))
                {
                    gameModel.instance.playerPath.Add(mapV3Pos);
                    return true;
                }
            }
        }
        // The path is left unchanged on refusal.
        return false;
    }

    /// <summary>
    /// 所謂直線走路的繪畫與更新路徑
    /// </summary>
    private void paintAndUpdatePath()
    {
        // With path coloring on, only the player's path is cleared, recomputed and painted. With
        // it off, the player, NPC and arrow paths are all recomputed without drawing.
        if (developerSetting.instance.pathParticleSetting.showPathColor)
        {
            gameView.instance.repaintPath();
            gameModel.instance.updatePlayerPath();
            gameView.instance.paintPath();
        }
        else
        {
            gameModel.instance.updatePlayerPath();
            gameModel.instance.updateAllNpcPath();
            gameModel.instance.updateAllArrowPath();
        }
    }
    #region 更新開始

    private void allShooterAction()
    {
        for (int i = 0; i < gameModel.instance.seekerFindedArrowShooterBoxsData.Count; i++)
        {
            arrowShooterBox gb = gameModel.instance.seekerFindedArrowShooterBoxsData[i];
            // Removed shooters leave null slots, which are skipped.
            if (gb == null )
            {
                continue;
            }
            gb.shooterActionProgress();
        }
    }
    private void allElevatorAction()
    {
        for (int i = 0; i < gameModel.instance.seekerFindedElevatorBoxsData.Count; i++)
        {
            elevatorBox gb = gameModel.instance.seekerFindedElevatorBoxsData[i];
            // An elevator moves when the used round count is a multiple of its PerRoundMove; with
            // 3 it moves on rounds 3, 6, 9 and so on. PerRoundMove must not be 0, because integer
            // modulo by zero throws.
            if (gameModel.instance.getUsedRounds() % gb.PerRoundMove == 0)
            {
                //改變curLocal
                gb.curFloor = gb.getNextFloor();
                changeElevatorBoxHeight(i, gb.curFloor);
            }
        }
    }
    public void changeElevatorBoxHeight(int index,int height)
    {
        //換位置
        mapV3Pos bx = gameModel.instance.elevatorPointSeekerData[index];
        // The view moves first, then the model's box height and elevator record are updated.
        changeBoxHeight(bx, height);
        gameModel.instance.changeElevatorListData(index, height);
    }

    /// <summary>
    /// 把方塊作高度設定
    /// </summary>
    /// <param name="mapV3Pos"></param>
    /// <param name="height"></param>
    public void changeBoxHeight(mapV3Pos mapV3Pos , int height )
    {
        // View first, then model data.
        gameView.instance.changeBoxHeight(mapV3Pos, height);
        gameModel.instance.changeBoxHeight(mapV3Pos, height);
    }

    private void singleRollHeightBoxStartViewChange(int roll)
    {
        // Starts the visual lerp of every height-mark box on the given roll.
        for (int i = 0; i < gameModel.instance.seekerFindedHeightChangeMarkBoxsData.Count; i++)
        {
            if (gameModel.instance.heightChangeMarkPointSeekerData[i].Roll != roll)
            {
                continue;
            }
            gameModel.instance.seekerFindedHeightChangeMarkBoxsData[i].startLerp();
        }
    }

    public void singleRollHeightBoxEndViewChange(int roll)
    {
        for (int i = 0; i < gameModel.instance.seekerFindedHeightChangeMarkBoxsData.Count; i++)
        {
            if (gameModel.instance.heightChangeMarkPointSeekerData[i].Roll != roll)
            {
                continue;
            }
            // After the lerps end, heights are snapped to their final values.
            gameModel.instance.seekerFindedHeightChangeMarkBoxsData[i].endLerp();
        }
        calibrationChangedHeightBox(roll);
    }

    /// <summary>
    /// 校正轉輪後，所有的高低差方塊
    /// </summary>
    /// <param name="roll"></param>
    private void calibrationChangedHeightBox(int roll)
    {
        // Also passes the selected ring's roll, selectedLoop - 1, to circleSlide's own mark-box
        // handling.
        circleSlide.instance.heightChangeMarkBoxControll(circleSlide.instance.selectedLoop - 1);
        for (int i = 0; i < gameModel.instance.seekerFindedHeightChangeMarkBoxsData.Count; i++)
        {
            if (gameModel.instance.heightChangeMarkPointSeekerData[i].Roll != roll)
            {
                continue;
            }
            heightChangeMarkBox gb = gameModel.instance.seekerFindedHeightChangeMarkBoxsData[i];
            // Slide progress is snapped to three positions. At 0.75 or more the view offset is 1
            // and the height initHeight + 1; from 0.25 up to 0.75 it is 0.5 and initHeight; below
            // 0.25 it is 0 and height 0. For example, 0.6 gives 0.5 and initHeight.
            float newDigit = circleSlide.instance.slideProgress;
            int newLocalHeight = 0;
            if (newDigit >= 0.75f)
            {
                newLocalHeight = gb.initHeight + 1;
                newDigit = 1;
            }
            else if (newDigit >= 0.25f)
            {
                newLocalHeight = gb.initHeight;
                newDigit = 0.5f;
            }
            else
            {
                newDigit = 0;
            }
            gb.curLocalViewHeight = newDigit;
            // Only the model height changes here; the view offset is kept in curLocalViewHeight.
            gameModel.instance.changeBoxHeight(gameModel.instance.heightChangeMarkPointSeekerData[i], newLocalHeight);
            gameModel.instance.changeHeightChangeMarkListData(i, newLocalHeight);
        }
    }

    private void allDynamicFillAction()
    {
        for (int i = 0; i < gameModel.instance.seekerFindedDynamicFillBoxsData.Count; i++)
        {
            singleDynamicFillAction(i);
        }
    }

    private void singleDynamicFillAction(int index)
    { 
        dynamicFillBox fillBox = gameModel.instance.seekerFindedDynamicFillBoxsData[index];
        // Only switched-on boxes are re-baked. The centre is the cell above the box; for example,
        // a box at (1, 4, 2) bakes around (1, 4, 3).
        if (fillBox.isSwitchOn)
        {
            mapV3Pos centerMapV3Pos = gameModel.instance.dynamicFillPointSeekerData[index];
            centerMapV3Pos.Height++;
            // The previous fill is unmarked before re-baking, so cells that are no longer reached
            // lose their mark.
            if (fillBox.fillList.Count > 0)
            {
                removeDynamicFillLinked(fillBox);
            }
            bakeAndMarkedDynamicFill(fillBox, centerMapV3Pos);
        }
    }
    private void removeDynamicFillLinked(dynamicFillBox dynamicFillBox)
    {
        // Unmarks and recolors every cell of the last fill, including any the player also walked
        // on.
        foreach (mapV3Pos fillMapV3Pos in dynamicFillBox.fillList)
        {
            mapV3Pos boxMapV3Pos = gameModel.instance.findBoxMapv3PosInFoot(fillMapV3Pos);
            gameModel.instance.removeMarkedPosList(boxMapV3Pos);
            gameView.instance.resetBoxColorToCorrectColor(boxMapV3Pos);

        }
    }

    private void bakeAndMarkedDynamicFill(dynamicOnceFillBox dynamicFillBox, mapV3Pos center)
    {
        // The baked list is stored on the box so the next re-bake knows which cells to unmark.
        dynamicFillBox.fillList = dynamicFillBox.BakeAllFloor(center);
        foreach (mapV3Pos fillMapV3Pos in dynamicFillBox.fillList)
        {
            mapV3Pos boxMapV3Pos = gameModel.instance.findBoxMapv3PosInFoot(fillMapV3Pos);
            if (gameModel.instance.checkIsNotYetWalkedThisBox(boxMapV3Pos))
            {
                gameModel.instance.addMarkedPosList(boxMapV3Pos);
                if (developerSetting.instance.playerMovementSetting.drawWalkEDColor)
                {
                    gameView.instance.paintBox(boxMapV3Pos,
                        developerSetting.instance.colorDisplaySetting.markBoxColor);
                }
            }
        }
    }

    /// <summary>
    /// 所有NPC行為
    /// </summary>
    private void allNpcAction()
    {
        //用來判斷是否沒有有效的運動
        bool isNotHaveValidMovement = false;
        //檢查：存在的，路徑大於1，偵測距離內且在同一個高度

        for (int i = 0; i < gameModel.instance.npcObjectsData.Count; i++)
        {
            // An NPC counts as not moving if its slot is empty, its path has only one cell, it is
            // beyond detectPlayerRange, or it is on another level; otherwise it starts moving.
            if (!gameModel.instance.checkIsThisIndexHaveNpcData(i))
            {
                isNotHaveValidMovement = true;
            }
            else if (gameModel.instance.npcPathList[i].Path.Count <= 1)
            {
                isNotHaveValidMovement = true;
            }
            else if (gameModel.instance.getMapv3Pos3dDisantce
                (gameModel.instance.npcObjectsData[i].GetComponent<npcMovement>().curMapV3Pos , gameModel.instance.playerCurPos) 
                > developerSetting.instance.npcSetting.detectPlayerRange)
            {
                isNotHaveValidMovement = true;
            }
            //不是在同一個高度
            else if (!gameModel.instance.checkTwoMapv3PosIsSameYLocalPosition(
                gameModel.instance.playerCurPos, gameModel.instance.npcObjectsData[i].GetComponent<npcMovement>().curMapV3Pos))
            {
                isNotHaveValidMovement = true;
            }
            else
            {
                gameModel.instance.npcObjectsData[i].gameObject.GetComponent<npcMovement>().startAutoMovement(genericMovement.moveType.normal);
            }
        }
        // Any non-mover triggers a check with index -1, which skips the landing-box checks. That
        // check advances the round only if no NPC is moving; otherwise the last NPC to finish
        // advances it.
        if (isNotHaveValidMovement)
        {
            ONSomeNpcFinishedTheMove(-1);
        }
    }

    private void allMinecartAction()
    {
        //用來判斷是否沒有有效的運動
        bool isNotHaveValidMovement = false;
        // The cart sound plays once per round when there are any cart slots.
        if (gameModel.instance.minercartObjectsData.Count > 0)
        {
            audioEffectScript.instance.ironCar();
        }

        for (int i = 0; i < gameModel.instance.minercartObjectsData.Count; i++)
        {
            // A destroyed or empty slot compares equal to false and is skipped.
            if ( gameModel.instance.minercartObjectsData[i] == false ) { continue; }
            if (gameModel.instance.minecartPathList[i].Path.Count <= 1)
            {
                isNotHaveValidMovement = true;
            }
            else
            {
                gameModel.instance.minercartObjectsData[i].gameObject.GetComponent<minecartMovement>().startAutoMovement(genericMovement.moveType.normal);
            }
        }
        if (isNotHaveValidMovement)
        {
            // As with NPCs, the check advances the round only when no cart is still moving.
            ONSomeMinecartFinishedTheMove();
        }
    }

    private void allItemAction()
    {

    }

    private void allArrowAction()
    {
        for (int i = 0; i < gameModel.instance.arrowObjectsData.Count ; i++)
        {
            if (!gameModel.instance.checkIsThisIndexHaveArrowData(i)) 
            {  continue; }
            // Arrows with no path cells are skipped.
            if (gameModel.instance.arrowPathList[i].Path.Count <= 0)
            {
                continue;
            }
            gameModel.instance.arrowObjectsData[i].gameObject.GetComponent<arrowMovement>().startAutoMovement(genericMovement.moveType.normal);
        }
    }
#endregion

    #region 遊戲流程紀錄

    /// <summary>
    /// 用來觸發 正式選那個圓盤要被轉動
    /// Trigger When the wheel is chosen
    /// 被circleSlide 類別 選取時觸發
    /// </summary>
    public void ONPlayerSelectTheCircle() {
        // Marks the ring as selected and starts the height-mark lerps on its roll, since
        // selectedLoop is one-based.
        circleSlide.instance.selectStatus = circleSlide.selectStatusEnum.selected;
        gameModel.instance.playerSelectStatus = gameModel.playerSelectStatusEnum.inSelectedRotateCircle;
        singleRollHeightBoxStartViewChange(circleSlide.instance.selectedLoop -1);
        specialLevelDirector.instance.ONPlayerSelectTheCircle();
    }


    /// <summary>
    /// 改變為選中圓盤
    /// </summary>
    public void ONPlayerChangeRotation() {
        // For slide-triggered movement, the path particles restart and the path is recomputed for
        // the new ring angle.
        if (gameModel.instance.checkIsPlayerMovingMethodActiveBySlide())
        {
            gameView.instance.endShowPathParticle();
            gameView.instance.startShowPathParticle();
            paintAndUpdatePath();
        }
    }

    /// <summary>
    /// 玩家鬆開 正選取時
    /// </summary>
    public void ONPlayerPickUpRoll() {
    }

    public void ONPlayerCanelTheMove(int curSelected) {
        gameView.instance.endShowPathParticle();
        resetStatusToNormal();
        removePlayerPath();

        float startRotationY = 0;
        float endRotationY = 0;

        // Reverses the slide direction for the rewind; any direction other than Left, including
        // none, becomes Left.
        if (circleSlide.instance.detectDirection == genericMovement.Direction.Left)
        {
            circleSlide.instance.detectDirection = genericMovement.Direction.Right;
        }
        else
        {
            circleSlide.instance.detectDirection = genericMovement.Direction.Left;
        }
        // The ring goes back either by an animated rewind or by snapping its local Y rotation to
        // endRotationY.
        gameModel.instance.getRotatedCircleData(out startRotationY, out endRotationY);
        if (developerSetting.instance.circleSetting.isLerpCanelMove)
        {
            gameView.instance.startRewindCircle(startRotationY, endRotationY, curSelected);
        }
        else
        {
            mapdata.instance.allBlockList[curSelected].roll.localRotation = Quaternion.Euler(0, endRotationY, 0);
        }
    }
    #endregion

    

    /// <summary>
    /// 玩家路徑走完後觸發
    /// triggered when the curRoute ended
    /// </summary>
    public void ONPlayerFinishedMove() {
        // The finished path is cleared before the rest of the round's phases run.
        gameModel.instance.playerPath = new List<mapV3Pos>();
        gameView.instance.updatePlayerModelPosParent();

        ONPlayerFinishedRoundAction();
    }

    public void ONSomeNpcFinishedTheMove(int index)
    {
        //進行檢查
        if (!gameModel.instance.checkIsAllNpcNotMoving())
        {
            return;
        }
        // With a real index, the box under that NPC is checked. Only the first boxClass on it is
        // read, and a fallenDown box counts the NPC's step.
        if (index >= 0) {
            Transform trans = gameModel.instance.npcObjectsData[index];
            mapV3Pos npcMapV3Pos = gameModel.instance.npcPointSeekerData[index];
            Transform box = gameModel.instance.findBoxTransformInFoot(npcMapV3Pos);
            gameView.instance.spawnNpcWalkParticle(index);
            boxTag curTag = box.gameObject.GetComponent<boxClass>().boxTag;
            switch (curTag)
            {
                case boxTag.fallenDown:
                    ONCharacterHitFallenDownBox(box.gameObject.GetComponent<fallenDownBox>());
                    break;
                default:
                    break;
            }
        }
    
        ONALLNpcFinishedRoundAction();
    }

    public void ONSomeArrowFinishedRoundAction()
    {
        if (!gameModel.instance.checkIsAllArrowNotMoving() || !arrowsInRound)
        {
            return;
        }
        arrowsInRound = false;
        ONALLArrowFinishedRoundAction();
    }

    public void ONSomeMinecartFinishedTheMove()
    {
        // Advances only once every minecart has stopped.
        if (!gameModel.instance.checkIsAllMinecartNotMoving())
        {
            return;
        }

        ONALLMinecartFinishedRoundAction();
    }

    /// <summary>
    /// 當玩家完成移動後的回合動作
    /// 被 角色走完路觸發
    /// </summary>
    public void ONPlayerFinishedRoundAction()
    {
        // Once the game is over, the remaining phases are skipped and the round ends.
        if (gameModel.instance.gameStatus == gameModel.GameStatus.Gameover)
        {
            ONRoundEnd();
            return;
        }
        // Counts slots, including emptied ones.
        if (gameModel.instance.npcObjectsData.Count >= 1)
        {
            gameModel.instance.updateAllNpcPath();
            allNpcAction();
        }
        else
        {
            ONALLNpcFinishedRoundAction();
        }
    }

    /// <summary>
    /// 所有NPC完成後
    /// </summary>
    public void ONALLNpcFinishedRoundAction()
    {
        ONALLCharFinishedRoundAction();
    }

    /// <summary>
    /// 所有遊戲中走路角色
    /// </summary>
    public void ONALLCharFinishedRoundAction()
    {
        // If every shooter is still when this runs, the round moves to the arrows; otherwise
        // nothing here moves it on.
        allShooterAction();
        if (gameModel.instance.checkIsAllShooterNotMoving())
        {
            ONALLShooterFinishRoundAction();
        }
    }
    public void ONALLShooterFinishRoundAction()
    {
        // The first live arrow found updates every arrow path, sets arrowsInRound and launches all
        // arrows at once. With no live arrows, the round goes straight on to the minecarts.
        foreach (Transform arrowObj in gameModel.instance.arrowObjectsData)
        {
            if (arrowObj != null)
            {
                gameModel.instance.updateAllArrowPath();
                arrowsInRound = true;
                allArrowAction();
                return;
            }
        }
        ONALLArrowFinishedRoundAction();
    }

    public void ONALLArrowFinishedRoundAction()
    {
        // Counts slots, so emptied slots still send the round through allMinecartAction.
        if (gameModel.instance.minercartObjectsData.Count >= 1)
        {
            gameModel.instance.updateAllMinecartPath();
            allMinecartAction();
        }
        else
        {
            ONALLMinecartFinishedRoundAction();
        }
    }

    public void ONALLMinecartFinishedRoundAction()
    {
        ONRoundEnd();
    }

    public void ONRoundEnd()
    {
        // A win ends the flow here without opening another round.
        if (gameModel.instance.gameResult == gameModel.GameResult.gameWin)
        {
            return;
        }
        // Lose rules are checked in order: rounds used up, then step overflow, then marked-box
        // overflow. Each overflow rule applies only when useOverFlowGameOver is also set.
        if (gameModel.instance.levelConditionInit.useRounds 
            && !gameModel.instance.checkIsRoundCanBeUsed())
        {
            ONPlayerLose();
            return;
        }
        if ( gameModel.instance.levelConditionInit.useStepCount &&
            gameModel.instance.levelConditionInit.useOverFlowGameOver &&
            gameModel.instance.checkIsStepCountOverFlow())
        {
            ONPlayerLose();
            return;
        }
        if (gameModel.instance.levelConditionInit.useMarkedCount &&
            gameModel.instance.levelConditionInit.useOverFlowGameOver &&
            gameModel.instance.checkIstargetMarkedPosCountOverFlow())
        {
            ONPlayerLose();
            return;
        }
        //centerBox 輪盤都到最外成了還在往外退出去不了
        if (playerMovement.instance.faceDir == genericMovement.Direction.Out)
        {
            // Facing Out on the outermost roll (the last index of allBlockList) turns the player
            // to face In.
            if (gameModel.instance.playerCurPos.Roll == mapdata.instance.allBlockList.Count - 1)
            {
                playerMovement.instance.faceDir = genericMovement.Direction.In;
            }
        }
        //判斷有無路可行
        if (gameModel.instance.checkIsPlayerNoWayToGo())
        {
            playerMovement.instance.changeCharacterFaceDir();
        }
        // The next round opens only if the game is neither over nor lost.
        if (gameModel.instance.gameStatus != gameModel.GameStatus.Gameover)
        {
            if (gameModel.instance.gameResult != gameModel.GameResult.gameLose)
            {
                gameModel.instance.gameStatus = gameModel.GameStatus.playerRound;
                ONRoundStart();
            }
        }
    }

    public void ONRoundStart()
    {
        // Rounds are counted before the elevators act, so elevators see the new count.
        gameModel.instance.rounds++;
        allElevatorAction();
        gameModel.instance.InquireAchievements();
        gameView.instance.playPointerAniAndChangeRotation();
        audioEffectScript.instance.pointSound();
        gameView.instance.spawnPathShowUpAroundPlayer();
        // The director's round hook runs after any hooks queued earlier, such as the key pickup,
        // and the queue is cleared after one run.
        directorDelayer += specialLevelDirector.instance.ONRoundStart;
        if (directorDelayer != null)
        {
            directorDelayer();
            directorDelayer = null;
        }
    }

    
    public void ONGameStart()
    {
        // Without the initial fall-down, the player's round opens right away.
        if (!developerSetting.instance.InitializeFallDownSetting.isNeedInitializeFallDown)
        {
            gameModel.instance.gameStatus = gameModel.GameStatus.playerRound;
            gameView.instance.spawnPathShowUpAroundPlayer();
            resetStatusToNormal();
        }

        // If the win check already passes at start, the core's open animation is triggered.
        if (gameModel.instance.winLoseDecider())
        {
            gameModel.instance.getCoreAnimator().SetTrigger("open");
        }
        specialLevelDirector.instance.ONGameStart();
    }
    /// <summary>
    /// 中央故意做的會引發角色移動到軸心
    /// </summary>
    public void ONPlayerHitTheMapCore()
    {
        if (gameModel.instance.winLoseDecider())
        {
            // On a win, the camera stops tracking the player, the board turns to face the camera
            // horizontally (keeping its own Y) and the player faces the camera.
            updateDg -= gameView.instance.centerLookAtPlayer;
            //播放要勝利時的動畫
            GameObject gameBoard = mapdata.instance.allBlockList[0].blockList[0].parent.gameObject;
            Quaternion targetRotation = gameModel.instance.getObjectModelLookAtRotation(gameBoard, new Vector3(Camera.main.gameObject.transform.position.x, gameBoard.transform.position.y, Camera.main.gameObject.transform.position.z));
            gameBoard.transform.rotation = targetRotation;
            gameModel.instance.player.transform.rotation = gameModel.instance.getVector3ToVector3LookAtRotation(gameModel.instance.player.transform.position, Camera.main.transform.position);

            ONPlayerWin();
            specialLevelDirector.instance.ONPlayerHitTheMapCore();
        }
        else
        {
            // Without a win: a deadly end loses; otherwise the player turns around.
            if (gameModel.instance.levelConditionInit.useDeadlyEnd)
            {
                ONPlayerLose();
                return;
            }
            playerMovement.instance.changeCharacterFaceDir();
        }

    }

    /// <summary>
    /// 當玩家贏時
    /// </summary>
    public void ONPlayerWin()
    {
        // Setting Gameover and the win result first makes ONRoundEnd return and stops
        // ONPlayerChessLanded from starting another move.
        gameModel.instance.gameStatus = gameModel.GameStatus.Gameover;
        gameModel.instance.gameResult = gameModel.GameResult.gameWin;
        gameModel.instance.InquireAchievements();
        gameModel.instance.printOutTimeString();
        playerSetting.instance.recordTime();
        playerSetting.instance.recordLeastRound();
        playerSetting.instance.recordAchievement();
        uiAchievementScript.instance.achievementLock();
        audioEffectScript.instance.win();
        uiView.instance.winMenuDrop.SetActive(true);
        uiView.instance.winStatus();
        // The finished level is recorded before the move to the next one, and the save is written
        // last.
        toNextLevelScript.instance.lastTimeLevelIndex = playerSetting.instance.playerSaveGameData.currentLevel;
        toNextLevelScript.instance.goToTheNextLevel();
        playerSetting.instance.savePlayerData();
    }

    IEnumerator waiter(float second)
    {
        yield return new WaitForSeconds(second);
    }


    /// <summary>
    /// 輸的時候觸發
    /// </summary>
    public void ONPlayerLose() {
        // The lose page fade runs as a coroutine started on this component.
        audioEffectScript.instance.fail();
        gameModel.instance.gameStatus = gameModel.GameStatus.Gameover;
        gameModel.instance.gameResult = gameModel.GameResult.gameLose;
        StartCoroutine(uiModel.instance.fadeToLosePage());
    }

    public void ONFallUpProgressEnd()
    {
        //進行讀取到該新的場景
        updateDg = null;
        specialLevelDirector.instance.eventProgressIndex = 0;
        gameModel.instance.curStepCount = 0;
        gameModel.instance.rounds = 0;
        gameModel.instance.markedPosList.Clear();
        // The camera is detached so it survives when the map is destroyed.
        Camera.main.gameObject.transform.parent = null;
        gameModel.instance.player = null;
        // The centre and the gear object (the parent of bottomAniController) are detached for the
        // same reason, and initMap reuses them.
        saveBuildCentre = mapdata.instance.usingBoard.GetComponentInChildren<centreBox>().gameObject;
        saveBuildCentre.transform.parent = null;
        saveBottomGear = mapdata.instance.usingMap.GetComponentInChildren<bottomAniController>().transform.parent.gameObject;
        saveBottomGear.transform.parent = null;
        Destroy(mapdata.instance.usingMap);
        gameView.instance.falldownOrFallUp = true;
        // A height above 0 is what makes initMap splice the kept objects into the next map.
        buildLocalHeight = 50;
        startLoadingManager.instance.Start();
    }

    public void ONFallDownProgressEnd()
    {
        // Map height data is refreshed before the path hints are shown again.
        raycastHeight.instance.updateMapHeightData();
        gameView.instance.spawnPathShowUpAroundPlayer();
        specialLevelDirector.instance.ONFallDownProgressEnd();
    }

    public void ONWrongInputDetected(wrongInputReasonEnum wrongInputReason,mapV3Pos wrongInputMapV3Pos)
    {
        switch (wrongInputReason)
        {
            case wrongInputReasonEnum.differentHeight:
                //提醒動畫
                differentHeightWrongCounter++;
                // The first mistake shows the picture hint; the second and later ones show the
                // text hint.
                if (differentHeightWrongCounter > 1)
                {
                    uiView.instance.triggerDifferentHeightTextFadeIn();
                }
                else
                {
                    uiView.instance.triggerDifferentHeightPicFadeIn();
                }
                // When the clicked box is higher than the player, the can't-walk alert goes on the
                // clicked box and the cube alert on the player's foot box; otherwise the two are
                // swapped.
                if (wrongInputMapV3Pos.Height > gameModel.instance.playerCurPos.Height)
                {
                    //角色那面閃
                    gameView.instance.spawnAlertCantwalk(wrongInputMapV3Pos);
                    //方塊那面閃
                    gameView.instance.spawnAlertCube(
                        gameModel.instance.findBoxMapv3PosInFoot(gameModel.instance.playerCurPos));
                }
                else
                {
                    //角色那面閃
                    gameView.instance.spawnAlertCantwalk(
                        gameModel.instance.findBoxMapv3PosInFoot(gameModel.instance.playerCurPos));
                    //方塊那面閃
                    gameView.instance.spawnAlertCube(wrongInputMapV3Pos);
                }
                break;

            case wrongInputReasonEnum.FailedArriveCentre:
                FailedArriveCentreHeightWrongCounter++;
                // Same first-picture, later-text rule for the centre hint.
                if(FailedArriveCentreHeightWrongCounter > 1)
                {
                    uiView.instance.triggerInCircleTextFadeIn();
                }
                else
                {
                    uiView.instance.triggerInCirclePicFadeIn();
                }
                break;
            default:
                break;
        }
    }
}
