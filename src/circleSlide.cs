/*
 * Turns the rings and the board of a map in response to mouse or touch input. circleUpdate runs
 * the per-frame flow. It picks an input driver: a second touch or the middle mouse button turns
 * the whole board through rotationBoard. The main pointer, read from mousePosData, is sorted by
 * inputmovementFunciton into a tap, a press on the player, or a drag past a distance threshold. A
 * drag grabs the ring under the pointer (mouseFirstHold, initDragRoll), turns it each frame by the
 * pointer's angle around the screen centre (mouseHold), and on release snaps it to its grid and
 * stores its step index in mapdata (mouseFinishHold). Fields such as selectedLoop (-1 when no ring
 * is held), detectDirection and the grab-time angles carry state between these stages, and
 * gameController is told about each one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from SingletonMonoBehavior, the same base this class uses to reach mapdata, gameModel,
/// uiView and the other controllers.
/// </summary>
public class circleSlide : SingletonMonoBehavior<circleSlide>
{
    public int maxRollNumber;
    /// <summary>
    /// Set by changeRotationParts during a drag and reset to none in initDragRoll. While it is
    /// none, mouseFinishHold skips the snap and heightChangeMarkBoxControll reports zero progress.
    /// </summary>
    public genericMovement.Direction detectDirection = genericMovement.Direction.none;
    public blockBaseData selectedBlockData;//獲取選取圓環所有資料
    public mapV3Pos hitColliderMapV3Pos;
    /// <summary>
    /// Step index (rotatedAngles) of the held ring, copied when a drag starts and again on release.
    /// </summary>
    public int saveRotatedAngles;
    /// <summary>
    /// Both frame fields hold onClickAnglesData minus a pointer angle. Their difference in
    /// changeRotationParts is the pointer's angular move since the previous drag update.
    /// </summary>
    float nowFrameOffsetMouseAngles;//當前點滑鼠與中心點的角度
    float lastFrameOffsetMouseAngles;//上一幀的角度

    /// <summary>
    /// Grab-time baselines set in initDragRoll: mouseHold adds the pointer's angular change since
    /// then to the ring yaw stored in onClickRollAnglesData.
    /// </summary>
    float onClickAnglesData;//滑鼠點擊位置角度數值
    float onClickRollAnglesData;//點擊圓當下的角度數值
    /// <summary>
    /// Set when the pointer reaches a screen edge mid-drag. It blocks further rotation in mouseHold
    /// until mouseFinishHold clears it.
    /// </summary>
    bool _alreadyCanelMove = false;
    /// <summary>
    /// Recomputed every frame by freezeSlidecircleSystem. While true, mouseHold stops writing the
    /// ring's rotation unless the game is in playerCanelMove.
    /// </summary>
    public bool needFreeze = false;

    /// <summary>
    /// Pointer position at press time, and later at each drag update. Its distance to the current
    /// pointer decides when a press counts as a drag.
    /// </summary>
    Vector2 clickHitMousePosition;//獲取因為點擊滑鼠的位置
    Vector2 offsetMousePosition = default(Vector2);
    /// <summary>
    /// Live view of mapdata's ring list, indexed by ring number such as selectedLoop.
    /// </summary>
    private List<allblockListClass> allBlockList => SingletonMonoBehavior<mapdata>.instance.allBlockList;
    /// <summary>
    /// isPressing spans touch down to touch up. isHodling becomes true once the press is a drag or
    /// started on the player.
    /// </summary>
    public bool isPressing;
    public bool isHodling;
    float distance;

    /// <summary>
    /// Index into allBlockList of the ring being dragged, or -1 after release. Snapping, board-time
    /// reset and height updates act only when it is 2 or more.
    /// </summary>
    public int selectedLoop = 1;

    /// <summary>
    /// Last yaw computed for the dragged ring. freezeSlidecircleSystem keeps reading it after
    /// release.
    /// </summary>
    public float localRotation;

    /// <summary>
    /// Last 6-degree bucket seen by rotateCircleSoundCounter, shared by ring and board rotation.
    /// </summary>
    int orlval = 0;
    public Transform cameraMon
    {
        get
        {
            return SingletonMonoBehavior<mapdata>.instance.mapCamera;
        }
    }
    /// <summary>
    /// Fraction of the current 45-degree step, written by heightChangeMarkBoxControll.
    /// </summary>
    public float slideProgress;

    /// <summary>
    /// When false, mouseFirstHold never grabs a ring.
    /// </summary>
    public bool playerCanSlideCircle = true;
    public bool alreadyCanelMove { get { return _alreadyCanelMove; } set { _alreadyCanelMove = value; } }

    /// <summary>
    /// Ring yaw moved back by 11.25 degrees and wrapped into 0 to 360, written by
    /// getGeneralFixedLocalRotation.
    /// </summary>
    public float fixedLocalRotation;//固定當前在旋轉外的圓數值

    public enum selectStatusEnum
    {
        notSelected,
        selected,
    }

    /// <summary>
    /// mouseHold turns a ring only while this is selected.
    /// </summary>
    public selectStatusEnum selectStatus;

    public int onClickRollAnglesIndex = 0;

    /// <summary>
    /// Caches the largest ring index that has blocks, then snaps every ring so that each ring's
    /// rotatedAngles matches its starting yaw.
    /// </summary>
    public void init()
    {
        maxRollNumber = SingletonMonoBehavior<gameModel>.instance.checkThisMapBiggestRollHaveBlock();
        reProofreadMapAngles(SingletonMonoBehavior<mapdata>.instance.allBlockList);
    }

    /// <summary>
    /// Only the second finger (index 1) drives the board. Began maps to down, Moved or Stationary
    /// to hold, and Ended or Canceled to up. With fewer than two touches the all-false call ends
    /// any board turn in rotationBoard.
    /// </summary>
    public void touchTest()
    {
        if (Input.touchCount >= 2)
        {
            Touch curTouch = Input.touches[1];
            bool isdown = false;
            bool isHODL = false;
            bool isUp = false;
            switch (curTouch.phase)
            {
                case TouchPhase.Began:
                    isdown = true;
                    break;
                case TouchPhase.Moved:
                    isHODL = true;
                    break;
                case TouchPhase.Stationary:
                    isHODL = true;
                    break;
                case TouchPhase.Ended:
                    isUp = true;
                    break;
                case TouchPhase.Canceled:
                    isUp = true;
                    break;
                default:
                    break;
            }
            rotationBoard(isdown, isHODL, isUp, curTouch.position);
        }
        else
        {
            rotationBoard(false, false, false, new Vector2(0f, 0f));
        }
    }

    /// <summary>
    /// Example: with freezeDetectRange 4, a ring freezes when |localRotation % 22.5| lies in [2,
    /// 6). So 50 gives 5 and freezes, while 40 gives 17.5 and does not. A frozen ring of index 2 or
    /// more is snapped and its step index refreshed.
    /// </summary>
    void freezeSlidecircleSystem()
    {
        float offsetMouseAngles = findMouseOffsetAngles(clickHitMousePosition);
        float localRotationDividesFreezeRange = Mathf.Abs(this.localRotation % 22.5f);
        if (localRotationDividesFreezeRange >= SingletonMonoBehavior<developerSetting>.instance.circleSetting.freezeDetectRange / 2f &&
            localRotationDividesFreezeRange < SingletonMonoBehavior<developerSetting>.instance.circleSetting.freezeDetectRange / 2f + SingletonMonoBehavior<developerSetting>.instance.circleSetting.freezeDetectRange)
        {
            needFreeze = true;
        }
        else
        {
            needFreeze = false;
        }
        if (needFreeze == true && selectedLoop >= 2)
        {
            proofreadmovedRoll(selectedLoop);
            updateRollRotateAnglesData(selectedLoop);
        }
    }
    /// <summary>
    /// Menus, dialogue and story mode block all input. Board rotation and the freeze check run
    /// before the game-state test, so they also work while the player moves.
    /// </summary>
    public void circleUpdate()
    {
        if (SingletonMonoBehavior<uiView>.instance.isTalkIn ||
            SingletonMonoBehavior<uiView>.instance.isOpenAchievementMenu ||
            SingletonMonoBehavior<uiView>.instance.isOpenSettingMenu || //設定與成就選單開啟時
            SingletonMonoBehavior<gameModel>.instance.gameStatus == gameModel.GameStatus.story)
        {
            return;
        }
        // auto and androidInputOnly both use touch. pcInputOnly uses the middle mouse button (2)
        // at the shared pointer position.
        switch (SingletonMonoBehavior<developerSetting>.instance.experimentFeaturesSetting.driverSetting)
        {
            case experimentFeaturesSetting.driverSettingEnum.auto:
                touchTest();
                break;
            case experimentFeaturesSetting.driverSettingEnum.pcInputOnly:
                rotationBoard(Input.GetMouseButtonDown(2), mouseHold(2), Input.GetMouseButtonUp(2), mousePosData.PlayerClickPosition);
                break;
            case experimentFeaturesSetting.driverSettingEnum.androidInputOnly:
                touchTest();
                break;
        }
        freezeSlidecircleSystem();


        if (SingletonMonoBehavior<gameModel>.instance.gameStatus == gameModel.GameStatus.playerMoving ||
            SingletonMonoBehavior<gameModel>.instance.gameStatus == gameModel.GameStatus.Gameover ||
            SingletonMonoBehavior<gameModel>.instance.gameResult != gameModel.GameResult.gameing)
        {
            return;
        }
        // While the board is being turned, or a move is being cancelled, taps and ring drags are
        // ignored.
        if (inRotateBoard == false &&
            SingletonMonoBehavior<gameModel>.instance.gameStatus != gameModel.GameStatus.playerCanelMove &&
            SingletonMonoBehavior<gameModel>.instance.gameStatus != gameModel.GameStatus.playerMoving)
        {
            inputmovementFunciton();
        }
    }
    float slideDetectedRange => SingletonMonoBehavior<developerSetting>.instance.circleSetting.HODLdetectRange;
    /// <summary>
    /// Sorts the main pointer into press, release and drag each frame, and sends each to the
    /// matching handler.
    /// </summary>
    void inputmovementFunciton()//玩家輸入偵測
    {
        if (mousePosData.playerTouchDown)
        {
            isPressing = true;
            isHodling = false;
            distance = 0;
            clickHitMousePosition = mousePosData.PlayerClickPosition;


            Collider hitPlayer = mouseRayCostFindPlayerClickPlayerModelCollider();
            Collider hitBox = mouseRayCostFindBox();
            if (SingletonMonoBehavior<gameModel>.instance.playerSelectStatus != gameModel.playerSelectStatusEnum.inPathSelect)
            {
                // A press on the player model, or on the box under the player's feet, counts as
                // clicking the player's square. It starts a hold at once, and the return skips the
                // release and drag checks this frame.
                if (hitPlayer != null || (hitBox != null && SingletonMonoBehavior<gameModel>.instance.findBoxData(hitBox) == SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(SingletonMonoBehavior<gameModel>.instance.playerCurPos)))
                {
                    SingletonMonoBehavior<gameController>.instance.ONPlayerClick(SingletonMonoBehavior<gameModel>.instance.playerCurPos);
                    isHodling = true;
                    mouseFirstHold();
                    return;
                }
            }
        }

        // On release the side UI closes. A press that never became a hold is a tap; otherwise the
        // drag ends.
        if (mousePosData.playerTouchUp)
        {
            isPressing = false;
            SingletonMonoBehavior<uiModel>.instance.disappearLeft();//左邊關閉
            SingletonMonoBehavior<uiModel>.instance.disappearRight();//右邊關閉
            if (isHodling == false)
            {
                mousePress();
            }
            else
            {
                isHodling = false;
                mouseFinishHold();
            }

        }

        // Example: with HODLdetectRange 20, moving 25 px from the press point calls mouseFirstHold
        // on that frame and mouseHold afterwards. mouseHold moves the reference point to the
        // pointer, so the ring updates only when the pointer has moved at least the range since
        // the last update.
        if (isPressing == true)
        {
            //停留點到滑鼠停止點的距離
            distance = Vector2.Distance(clickHitMousePosition, mousePosData.PlayerClickPosition);
            //點下去後移動超過範圍
            if (distance >= slideDetectedRange)
            {
                //下一個Update就開始轉
                if (isHodling == false)
                {
                    isHodling = true;
                    mouseFirstHold();
                }


                else if (isHodling == true)
                {
                    mouseHold();
                }
            }
        }




    }
    /// <summary>
    /// A tap raycasts click colliders and forwards the hit collider's clickMapV3Pos to
    /// gameController, except during path selection.
    /// </summary>
    void mousePress()
    {
        Collider hitCollider = mouseRayCostFindPlayerClickCollider();
        if (SingletonMonoBehavior<gameModel>.instance.playerSelectStatus != gameModel.playerSelectStatusEnum.inPathSelect && hitCollider)
        {
            SingletonMonoBehavior<gameController>.instance.ONPlayerClick(hitCollider.gameObject.GetComponent<playerClickCollider>().clickMapV3Pos);
        }
    }

    /// <summary>
    /// 當玩家按下去開始拖曳
    /// </summary>
    void mouseFirstHold()
    {
        // Starts a drag on the ring under the pointer, unless sliding is locked or a path is being
        // selected.
        Collider hitBox = null;
        //鎖定方塊滑輪
        if (playerCanSlideCircle == false)
        {
            return;
        }

        if (SingletonMonoBehavior<gameModel>.instance.playerSelectStatus == gameModel.playerSelectStatusEnum.inPathSelect)
        {
            return;
        }
        hitBox = mouseRayCostFindBox();



        // With no box hit, selectedLoop keeps its earlier value, usually -1 after a release, and
        // mouseHold does nothing.
        if (hitBox != null)
        {
            selectedBlockData = SingletonMonoBehavior<gameModel>.instance.findBlockBaseData(hitBox);
            hitColliderMapV3Pos = SingletonMonoBehavior<gameModel>.instance.findBoxData(hitBox);
            //鎖定方塊滑輪
            if (SingletonMonoBehavior<gameModel>.instance.gameStatus != gameModel.GameStatus.playerMoving &&
            SingletonMonoBehavior<gameModel>.instance.checkSelectedLoop(selectedBlockData.singleBlockBaseData.Roll))
            {
                // Once gameModel accepts the ring, its index and step are stored and initDragRoll
                // records the grab baselines.
                selectedLoop = selectedBlockData.singleBlockBaseData.Roll;
                saveRotatedAngles = SingletonMonoBehavior<mapdata>.instance.allBlockList[selectedLoop].rotatedAngles;
                initDragRoll();
                return;
            }
        }

    }

    /// <summary>
    /// 拖曳中的動作
    /// </summary>
    void mouseHold()
    {
        // In pickUpChess mode during path selection, dragging moves the player's chess piece
        // instead of a ring.
        if (SingletonMonoBehavior<developerSetting>.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.pickUpChess &&
       SingletonMonoBehavior<gameModel>.instance.playerSelectStatus == gameModel.playerSelectStatusEnum.inPathSelect)
        {
            SingletonMonoBehavior<gameController>.instance.ONPlayerPickingPlayerChess();
            return;
        }

        // Ring rotation needs the player's round, no cancel, a selected state and a held ring.
        if (_alreadyCanelMove == false &&
            SingletonMonoBehavior<gameModel>.instance.gameStatus == gameModel.GameStatus.playerRound &&
            SingletonMonoBehavior<gameModel>.instance.playerSelectStatus != gameModel.playerSelectStatusEnum.inPathSelect &&
            _alreadyCanelMove == false && selectStatus == selectStatusEnum.selected && selectedLoop != -1)
        {
            SingletonMonoBehavior<gameController>.instance.ONPlayerPickUpRoll();
            // May raise the cancel flag and reset the press state on this call; rotation still
            // goes ahead for this frame.
            canelMovementDetectFunction();
            SingletonMonoBehavior<uiView>.instance.cancelTheLeft();
            SingletonMonoBehavior<uiView>.instance.cancelTheRight();
            clickHitMousePosition = mousePosData.PlayerClickPosition;
            // Offsets are taken from the screen centre (integer half width and height), the same
            // origin findMouseOffsetAngles uses.
            offsetMousePosition = new Vector2(
            clickHitMousePosition.x - UnityEngine.Screen.width / 2,
            clickHitMousePosition.y - UnityEngine.Screen.height / 2);

            float mouseAngles = findDegree(offsetMousePosition);
            // changeRotationParts compares this value with last frame's value, stored right after
            // it.
            nowFrameOffsetMouseAngles = onClickAnglesData - mouseAngles;

            //在此之前資料皆是上一幀，進行資料決策後來到當前影格
            changeRotationParts();
            //更新上一個影格的角度
            lastFrameOffsetMouseAngles = onClickAnglesData - mouseAngles;
            //每次更新這次點擊位置與中心點形成角度與點擊圓時的差異值，反應到圓的角度
            localRotation = SingletonMonoBehavior<developerSetting>.instance.circleSetting.dragCircleRotationPower * (mouseAngles - onClickAnglesData) + onClickRollAnglesData;

            // localRotation above equals power × (pointer angle − grab angle) + ring yaw at grab.
            // Example: power 1, grab at pointer 90° with the ring at 30°, pointer now at 120°,
            // gives 60°.
            rotateCircleSoundCounter(localRotation);
            // A frozen ring keeps its snapped rotation; cancel mode still follows the pointer.
            if (needFreeze == false || SingletonMonoBehavior<gameModel>.instance.gameStatus == gameModel.GameStatus.playerCanelMove)
            {
                allBlockList[selectedLoop].roll.localRotation = Quaternion.Euler(0f, localRotation, 0f);
            }
            // Height marks are indexed one below the ring number.
            heightChangeMarkBoxControll(selectedLoop - 1);
        }

    }
    /// <summary>
    /// Truncates to 6-degree buckets: 11 gives 1 and 12 gives 2, so crossing 12 plays one gear
    /// sound. Values from -5 to 5 all fall in bucket 0.
    /// </summary>
    public void rotateCircleSoundCounter(float angles)
    {
        int angleStep = (int)(angles / 6);
        if (angleStep != orlval)
        {
            orlval = angleStep;
            SingletonMonoBehavior<audioEffectScript>.instance.gearRunning();
        }
    }
    /// <summary>
    /// Ends a drag. It refreshes height marks, handles a chess drop in path mode, then snaps the
    /// ring and notifies only if a direction was seen. It clears selectedLoop on each path except a
    /// selectedLoop of -1.
    /// </summary>
    void mouseFinishHold()
    {
        if (selectedLoop >= 2)
        {
            saveRotatedAngles = SingletonMonoBehavior<mapdata>.instance.allBlockList[selectedLoop].rotatedAngles;
            heightChangeMarkBoxControll(selectedLoop - 1);
            SingletonMonoBehavior<gameController>.instance.singleRollHeightBoxEndViewChange(selectedLoop - 1);
        }

        //開啟尋路後如果滑輪已經因為 ONPath被執行收到回調，會來到inPathSelect
        if (SingletonMonoBehavior<developerSetting>.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.pickUpChess &&
       SingletonMonoBehavior<gameModel>.instance.playerSelectStatus == gameModel.playerSelectStatusEnum.inPathSelect)
        {
            SingletonMonoBehavior<gameController>.instance.ONPlayerDropDownPlayerChess();
            selectedLoop = -1;
            return;
        }
        // Clearing the cancel flag here lets the next drag rotate again.
        _alreadyCanelMove = false;

        if (SingletonMonoBehavior<gameModel>.instance.gameStatus != gameModel.GameStatus.playerRound)
        {
            selectedLoop = -1; //放開滑鼠
            return;
        }

        if (_alreadyCanelMove == false)
        {
            if (selectedLoop == -1)
            {
                return;
            }
            // A drag too small to set a direction leaves the ring and its step index unsnapped.
            if (detectDirection != genericMovement.Direction.none)
            {
                proofreadmovedRoll(selectedLoop);
                updateRollRotateAnglesData(selectedLoop);
                SingletonMonoBehavior<gameView>.instance.updatePlayerModelPosParent();
                if (SingletonMonoBehavior<bottomAniController>.instance)
                {
                    SingletonMonoBehavior<bottomAniController>.instance.GearAniAction();
                }
                SingletonMonoBehavior<gameController>.instance.ONPlayerDropDownRoll();
            }

        }
        // Re-parents the player model after any change and releases the ring.
        SingletonMonoBehavior<gameView>.instance.updatePlayerModelPosParent();
        selectedLoop = -1; //放開滑鼠
    }

    #region 方塊
    /// <summary>
    /// Reads the ring at the field selectedLoop, not at any parameter.
    /// </summary>
    public float getFixedLocalRotation()
    {
        return getGeneralFixedLocalRotation(allBlockList[selectedLoop].roll.localRotation.eulerAngles.y);

    }
    public float getGeneralFixedLocalRotation(float eulerAnglesY)
    {


        // Example: a yaw of 5 gives -6.25, which wraps to 353.75.
        fixedLocalRotation = eulerAnglesY - 11.25f; //緩衝角度
        if (fixedLocalRotation < 0)
        {
            fixedLocalRotation += 360f;
        }
        return fixedLocalRotation;
    }
    float lastAngle;
    /// <summary>
    /// The parameter shadows the field. getFixedLocalRotation and getLastAngles still read the ring
    /// at the field selectedLoop.
    /// </summary>
    public void heightChangeMarkBoxControll(int selectedLoop)
    {
        //此方塊差異角度初始 45 單位角度 22.5f
        float angleDifferent = 22.5f * 2; //正角度
        //如果該圈有掛旗子的標籤的情況下，滑輪角度必須-25度
        for (int i = 0; i < SingletonMonoBehavior<gameModel>.instance.seekerFindedHeightChangeMarkBoxsData.Count; i++)
        {
            // Each height-change mark whose Roll equals the parameter lowers fixedLocalRotation by
            // 25.
            if (SingletonMonoBehavior<gameModel>.instance.heightChangeMarkPointSeekerData[i].Roll != selectedLoop)
            {
                continue;
            }
            fixedLocalRotation -= 25f;
        }

        float endAngle = 0;
        // Rewrites fixedLocalRotation from the ring's current yaw.
        getFixedLocalRotation();
        // getLastAngles floors to a multiple of twice onStartAngles. With 22.5 and an input of 60,
        // it returns 60 − 15 = 45.
        lastAngle = getLastAngles(fixedLocalRotation);
        //如果修正度數為負度數就+360 起始角度
        if (fixedLocalRotation < 0)
        {
            lastAngle += 360 - 45;
            endAngle = 360f; //負角度
        }
        // The target is one 45-degree step ahead: Left adds it and Right subtracts it.
        switch (detectDirection)
        {
            case genericMovement.Direction.Left:
                endAngle = lastAngle + angleDifferent;
                break;
            case genericMovement.Direction.Right:
                endAngle = lastAngle - angleDifferent;
                break;
        }

        // Example: fixed 60, last 45, Left gives an end of 90, so progress is (60 − 45) / 45 =
        // 0.333.
        slideProgress = Mathf.Abs(findSlideProgress(lastAngle, endAngle, fixedLocalRotation)); //反向制 擲於0到1
        // When gameModel reports false for this angle, progress is flipped to |p − 1|, so 0.333
        // becomes 0.667.
        if (SingletonMonoBehavior<gameModel>.instance.getSlideAnglesHeightValueTwo(fixedLocalRotation) == false)
        {
            slideProgress -= 1;
            slideProgress = Mathf.Abs(slideProgress); //反向制 擲於0到1
        }

        // With no direction, progress is forced to 0, overriding whatever the default endAngle
        // produced.
        if (detectDirection == genericMovement.Direction.none)
        {
            slideProgress = 0;
        }
    }

    /// <summary>
    /// Works out to (curAngle − startAngle) / (endAngle − startAngle), the fraction of the way from
    /// start to end.
    /// </summary>
    float findSlideProgress(float startAngle, float endAngle, float curAngle)
    {
        return (curAngle - startAngle) / ((endAngle - startAngle) / 100f) / 100f;
    }
    #endregion


    /// <summary>
    /// Hitting a screen edge mid-drag cancels the move, tells gameController which ring, and resets
    /// press state so the release is not handled as a hold.
    /// </summary>
    void canelMovementDetectFunction()
    {
        if (CheckMouseOverscreenArea())
        {
            _alreadyCanelMove = true;
            SingletonMonoBehavior<gameController>.instance.ONPlayerCanelTheMove(selectedLoop);
            isPressing = false;
            isHodling = false;
            distance = 0;
            SingletonMonoBehavior<uiModel>.instance.disIngLeft();//左邊關閉
            SingletonMonoBehavior<uiModel>.instance.disIngRight();//右邊關閉
            return;
        }

    }

    /// <summary>
    /// Example: on a 1920-pixel-wide screen, x of 50 or less, or 1870 or more, counts as over the
    /// edge.
    /// </summary>
    bool CheckMouseOverscreenArea()
    {
        int checkOffsetPosX = 50;
        int leftEdge = 0 + checkOffsetPosX;
        int rightEdge = UnityEngine.Screen.width - checkOffsetPosX;

        float mousePosX = mousePosData.PlayerClickPosition.x;
        bool isOverEdge = mousePosX <= leftEdge || mousePosX >= rightEdge;
        return isOverEdge;
    }
    /// <summary>
    /// 開關左轉UI
    /// </summary>
    public bool triggerTheRotationCancelLeft()
    {
        // Integer sixth of the width: 1920 gives 320, so x of 320 or less triggers, except during
        // a cancelled move.
        int CancelRangeLeft = UnityEngine.Screen.width / 6; //滑圓左側的解除判定值
        int leftEdge = 0 + CancelRangeLeft;
        float mousePosX = mousePosData.PlayerClickPosition.x;
        if (mousePosX <= leftEdge && SingletonMonoBehavior<gameModel>.instance.gameStatus != gameModel.GameStatus.playerCanelMove)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 開關右轉UI
    /// </summary>
    public bool triggerTheRotationCancelRight()
    {
        // 1920 gives 1600, so x of 1600 or more triggers, except during a cancelled move.
        int CancelRangeRight = UnityEngine.Screen.width / 6; //滑圓右側的解除判定值
        int rightEdge = UnityEngine.Screen.width - CancelRangeRight; //滑圓右側的解除判定值
        float mousePosX = mousePosData.PlayerClickPosition.x;
        if (mousePosX >= rightEdge && SingletonMonoBehavior<gameModel>.instance.gameStatus != gameModel.GameStatus.playerCanelMove)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The three raycast helpers return null without a main camera. Otherwise they pass the pointer
    /// ray to gameModel's matching finder.
    /// </summary>
    public Collider mouseRayCostFindBox()
    {
        //Main相機為空，則不進行後續指令
        if (Camera.main == null)
        {
            return null;
        }
        //取得相機與玩家點擊位置的射線
        Ray ray = Camera.main.ScreenPointToRay(mousePosData.PlayerClickPosition);
        return SingletonMonoBehavior<gameModel>.instance.findBoxCollider(ray);
    }

    public Collider mouseRayCostFindPlayerClickCollider()
    {
        //Main相機為空，則不進行後續指令
        if (Camera.main == null)
        {
            return null;
        }
        //取得相機與玩家點擊位置的射線
        Ray ray = Camera.main.ScreenPointToRay(mousePosData.PlayerClickPosition);
        return SingletonMonoBehavior<gameModel>.instance.findPlayerClickCollider(ray);
    }
    public Collider mouseRayCostFindPlayerClickPlayerModelCollider()
    {
        //Main相機為空，則不進行後續指令
        if (Camera.main == null)
        {
            return null;
        }
        //取得相機與玩家點擊位置的射線
        Ray ray = Camera.main.ScreenPointToRay(mousePosData.PlayerClickPosition);
        return SingletonMonoBehavior<gameModel>.instance.findPlayerClickPlayerModel(ray);
    }
    /// <summary>
    /// 找到滑鼠自定義中心點為遠點的角度
    /// </summary>
    /// <param name="clickHitMousePosition"></param>
    /// <returns></returns>
    public float findMouseOffsetAngles(Vector2 clickHitMousePosition)
    {
        //算出滑鼠的座標與原點偏移多少(為Vector2向量，以滑動點為原點)
        offsetMousePosition = new Vector2(
        clickHitMousePosition.x - UnityEngine.Screen.width / 2,
        clickHitMousePosition.y - UnityEngine.Screen.height / 2);

        //算出向量夾角
        return findDegree(offsetMousePosition);
    }

    /// <summary>
    /// Only during the player's round. It records the pointer angle, ring step and ring yaw as
    /// baselines and clears direction and frame angles, so the first mouseHold starts from zero
    /// change.
    /// </summary>
    void initDragRoll()
    {
        if (SingletonMonoBehavior<gameModel>.instance.gameStatus == gameModel.GameStatus.playerRound)
        {
            float startMouseAngles = findMouseOffsetAngles(clickHitMousePosition);
            onClickRollAnglesIndex = allBlockList[selectedLoop].rotatedAngles;
            onClickAnglesData = startMouseAngles;
            onClickRollAnglesData = allBlockList[selectedLoop].roll.localRotation.eulerAngles.y;
            detectDirection = genericMovement.Direction.none;
            nowFrameOffsetMouseAngles = 0;

            lastFrameOffsetMouseAngles = 0;
            SingletonMonoBehavior<gameController>.instance.ONPlayerSelectTheCircle();

        }
    }

    /// <summary>
    /// 變更旋轉方向
    /// </summary>
    void changeRotationParts()
    {

        // Pathfinding mode never sets a direction.
        if (SingletonMonoBehavior<developerSetting>.instance.playerMovementSetting.movementMethod == playerMovementSetting.movementMethodEnum.pathfinding)
        {
            return;
        }
        // The difference equals the pointer's angle change. Example: with misjudgment 0.5, a move
        // from 100° to 101° gives 1 (Left), and 101° to 100° gives −1 (Right). The event fires
        // only when the direction changes.
        if (lastFrameOffsetMouseAngles - nowFrameOffsetMouseAngles > SingletonMonoBehavior<developerSetting>.instance.circleSetting.misjudgment)
        {
            if (detectDirection != genericMovement.Direction.Left)
            {
                detectDirection = genericMovement.Direction.Left;
                SingletonMonoBehavior<gameController>.instance.ONPlayerChangeRotation();
            }
        }
        else if (lastFrameOffsetMouseAngles - nowFrameOffsetMouseAngles < -SingletonMonoBehavior<developerSetting>.instance.circleSetting.misjudgment)
        {
            if (detectDirection != genericMovement.Direction.Right)
            {
                detectDirection = genericMovement.Direction.Right;
                SingletonMonoBehavior<gameController>.instance.ONPlayerChangeRotation();
            }
        }
    }
    /// <summary>
    /// 滑鼠持續點擊回傳
    /// </summary>
    /// <param name="mouseButton">滑鼠0為左鍵，1右鍵，2中鍵</param>
    /// <returns></returns>
    bool mouseHold(int mouseButton)
    {
        // True for each frame the button is held, including its down frame.
        if (Input.GetMouseButton(mouseButton))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the ring's step index and logs a one-step slide only when the index changed, so
    /// repeated calls on an unchanged ring stay silent.
    /// </summary>
    public void updateRollRotateAnglesData(int selectedLoop)
    {
        int rotateAngles = findRotatedAngles(selectedLoop);
        if (SingletonMonoBehavior<mapdata>.instance.allBlockList[selectedLoop].rotatedAngles == rotateAngles)
        {
            return;
        }
        else
        {
            SingletonMonoBehavior<mapdata>.instance.allBlockList[selectedLoop].rotatedAngles = rotateAngles;
            //寫進Log:向右滑動或向左滑動一格
            SingletonMonoBehavior<gameController>.instance.ONPlayerSlideGridDistance();
            return;
        }
    }

    public int findRotatedAngles(int selectedLoop)
    {
        // Truncated steps: a yaw of 67.5 with onStartAngles 22.5 gives 3, and 66 gives 2.
        return (int)(SingletonMonoBehavior<mapdata>.instance.allBlockList[selectedLoop].roll.localRotation.eulerAngles.y / SingletonMonoBehavior<mapdata>.instance.allBlockList[selectedLoop].onStartAngles);
    }
    public int findRotatedAnglesTwo(float angles)
    {
        // Divides by the step of the ring at the field selectedLoop.
        return (int)(angles / SingletonMonoBehavior<mapdata>.instance.allBlockList[selectedLoop].onStartAngles);
    }

    #region 旋轉地板


    /// <summary>
    /// True from a board press until a frame with neither press nor hold. While true, circleUpdate
    /// skips ring input.
    /// </summary>
    bool inRotateBoard = false;
    float onRightClickAnglesData;
    float onRightClickBoardAnglesData;
    float boardAngles;
    /// <summary>
    /// With no board loaded, it returns without touching inRotateBoard.
    /// </summary>
    void rotationBoard(bool isdown, bool isHODL, bool isUp, Vector3 pos)
    {
        //檢測地板是否為空
        if (SingletonMonoBehavior<mapdata>.instance.usingBoard == null)
        {
            return;
        }
        Vector3 clickHitMousePosition;
        if (isdown)
        {
            inRotateBoard = true;
            clickHitMousePosition = pos;
            onRightClickAnglesData = findMouseOffsetAngles(clickHitMousePosition);
            //地板角度
            onRightClickBoardAnglesData = SingletonMonoBehavior<mapdata>.instance.usingBoard.transform.rotation.eulerAngles.y;
            // A held ring is set to the gear angle gameModel supplies and its height view
            // refreshed before the board turns.
            if (selectedLoop >= 2)
            {
                float startForGearAngles = 0f;
                float outputGearAngles = 0f;
                SingletonMonoBehavior<gameModel>.instance.getRotatedCircleData(out startForGearAngles, out outputGearAngles);
                SingletonMonoBehavior<mapdata>.instance.allBlockList[selectedLoop].roll.localRotation = Quaternion.Euler(0f, outputGearAngles, 0f);
                SingletonMonoBehavior<gameController>.instance.singleRollHeightBoxEndViewChange(selectedLoop - 1);
            }

            SingletonMonoBehavior<gameController>.instance.ONPlayerStartRotateBoard();
            return;
        }
        if (isHODL)
        {
            clickHitMousePosition = pos;
            float anglesData = findMouseOffsetAngles(clickHitMousePosition);
            //宣告為 //滑鼠起始點角度數.x - 滑鼠點擊持續角度數.x + 玩家點擊當下板子的角度
            boardAngles = anglesData - onRightClickAnglesData + onRightClickBoardAnglesData;
            // Example: grab at 30° with the board at 90°, pointer now at 75°, gives a board yaw of
            // 135°.
            SingletonMonoBehavior<mapdata>.instance.usingBoard.transform.rotation = Quaternion.Euler(0, boardAngles, 0);
            rotateCircleSoundCounter(boardAngles);
            return;
        }
        // Any frame without press or hold ends the board turn; release also notifies
        // gameController.
        inRotateBoard = false;
        if (isUp)
        {
            SingletonMonoBehavior<gameController>.instance.ONPlayerEndRotateBoard();
            return;
        }
    }

    /// <summary>
    /// 尋找角度
    /// </summary>
    /// <param name="v2">從(0,0)到Vector2的向量夾角度數</param>
    /// <returns></returns>
    float findDegree(Vector2 v2)
    {
        //通過反正切求得弧度
        float deg = Mathf.Atan2(v2.x, v2.y) / Mathf.PI * 180;
        //當結果是為似乎小於0 要+360
        if (deg < 0)
        {
            // Atan2(x, y) measures clockwise from screen up: (0,1) is 0, (1,0) is 90, (0,−1) is
            // 180, and (−1,0) is −90, shifted to 270, so results lie in [0, 360).
            deg += 360;
        }
        return deg;
    }
    # endregion
    #region 方塊的修正與校正
    /// <summary>
    /// 校正地板
    /// </summary>
    /// <param name="rollList"></param>
    public void reProofreadMapAngles(List<allblockListClass> rollList)
    {
        //算這個ROLL有沒有值
        for (int i = SingletonMonoBehavior<MapGenScript>.instance.whichRollStartHaveBlock; i < rollList.Count; i++)
        {
            // Starting at the first ring with blocks, each ring is snapped and its step stored,
            // stopping at the first ring without a transform.
            if (allBlockList[i].roll == null)
            {
                //算到空為止
                break;
            }
            proofreadmovedRoll(i);
            updateRollRotateAnglesData(i);
        }
    }

    /// <summary>
    /// 校正過後的地板角度 故意下去偏正圓角度
    /// </summary>
    /// <param name="selectedLoop"></param>
    /// <returns></returns>
    private float getProofreadmovedRoll(int selectedLoop)
    {
        //初始資料
        float nowAngle = allBlockList[selectedLoop].roll.localRotation.eulerAngles.y;
        // halfTheAngle is the ring's onStartAngles value.
        float halfTheAngle = SingletonMonoBehavior<mapdata>.instance.allBlockList[selectedLoop].onStartAngles;
        float fixProgressAnglesData = 0f;
        // Example with 22.5: a yaw of 50 has remainder 5, passes the test, and becomes 50 − 5 +
        // 11.25 = 56.25, so the ring rests midway between multiples of halfTheAngle.
        if (nowAngle % halfTheAngle + halfTheAngle / 2f >= halfTheAngle / 2f)
        {
            fixProgressAnglesData = nowAngle - nowAngle % halfTheAngle + halfTheAngle / 2f;
        }
        else
        {
            fixProgressAnglesData = nowAngle - nowAngle % halfTheAngle - halfTheAngle / 2f;
        }
        return fixProgressAnglesData;
    }

    /// <summary>
    /// 以滑輪返回正方體角度,等於 22.5f
    /// </summary>
    /// <param name="LocalRotation"></param>
    /// <returns></returns>
    float getLastAngles(float LocalRotation)
    {
        //滑輪角度 (22.5f / 2f = 11.25f)
        float halfTheAngle = SingletonMonoBehavior<mapdata>.instance.allBlockList[selectedLoop].onStartAngles;
        //轉(22.5f * 2f = 45f)
        return LocalRotation - (LocalRotation % (halfTheAngle * 2f));//滑輪LocalRotation - (LocalRotation % 45f)
    }

    /// <summary>
    /// 放開手微調旋轉的環角度至正方形
    /// </summary>
    private void proofreadmovedRoll(int seletedRoll)
    {
        // Applies the snapped yaw to the ring's transform. Callers then recompute the step index
        // from it.
        SingletonMonoBehavior<mapdata>.instance.allBlockList[seletedRoll].roll.localRotation = Quaternion.Euler(0f, getProofreadmovedRoll(seletedRoll), 0f);
    }
    #endregion
}
