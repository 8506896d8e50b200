/*
 * Moves a game object one map box at a time along a path, with subclasses supplying the position
 * store, the path and reactions through virtual hooks. startAutoMovement registers
 * autoMovementUpdate as a gameController per-frame delegate. On each frame where CDLock is clear,
 * it starts autoMovementEnumerator, which advances walkingIndex and picks NextPos before its first
 * yield, waits moveSpeed seconds, then clears CDLock so the next frame begins the next box. In
 * between, autoMovement lerps lerpV3 and slerps the rotation toward NextPos. stopAutoMovement
 * unregisters the delegate, stops coroutines and resets the walk state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class genericMovement : MonoBehaviour
{
    playerMovementSetting playerMovementSetting { get {return SingletonMonoBehavior<developerSetting>.instance.playerMovementSetting; } }
    public GameObject moveObject;
    /// <summary>
    /// Seconds spent crossing one box. Both the rate of lerpTime and the coroutine wait use it, so
    /// the lerp reaches 1 just as the step's wait ends.
    /// </summary>
    public virtual float moveSpeed { get { return revisePassTime(); } }
    public virtual mapV3Pos curMapV3Pos { get; set; }
    /// <summary>
    /// True while a box step's coroutine is running. autoMovement starts a new step only while it
    /// is false, and autoMovementEnumerator clears it after its wait.
    /// </summary>
    public bool CDLock;

    /// <summary>
    /// True while movement is stopped. autoMovement checks it after the step's first part and again
    /// after the ready hook, so a stop from either one ends the frame's step setup.
    /// </summary>
    public bool autoMoveLock = true;
    public mapV3Pos NextPos;
    private bool isWalkInside;

    private float lerpTime;
    /// <summary>
    /// Index into MovePath of the box being entered. At 0 no step has started, and getWhereNTo then
    /// leaves where and to unchanged.
    /// </summary>
    public int walkingIndex;
    public Vector3 lerpV3 = new Vector3();

    private Quaternion whereRotate;
    private Quaternion targetRotate;

    /// <summary>
    /// Set by the game-over branch of mechanismPath so the step that switched to walkToEndPoint
    /// leaves CDLock false; autoMovement then clears it.
    /// </summary>
    private bool spec;

    public enum Direction
    {
        In,
        Out,
        Left,
        Right,
        none,
    }
    public Direction faceDir;
    private Direction direction;

    public enum moveType
    {
        normal,
        walkToEndPoint,
    }
    private moveType _moveType;

    private void autoMovementUpdate()
    {
        updateData();
        autoMovement();
    }

    public void init()
    {
        moveObject = SingletonMonoBehavior<gameModel>.instance.player;
    }

    /// <summary>
    /// update each frame from autoMovementUpdate.
    /// HOW TO USE ?
    ///  SingletonMonoBehavior<gameController>.instance.registerUpdateDg(autoMovementUpdate);
    /// </summary>
    public virtual void updateData()
    {
    }

    /// <summary>
    /// use startAutoMovement(moveType _moveType)
    /// player will move to next location
    /// </summary>
    public virtual void OnStartMoving()
    {
    }

    public virtual void OnObjectReadyMoveToNextTarget()
    {
    }

    public virtual void OnObjectReadyMoveToCore()
    {
    }

    /// <summary>
    /// this function will call when
    /// player just move a little bit distance(a little more than 0),but OnMoveToNextPos is player finish a box distance move
    /// 1. functions extend this Class will call this function in while call autoMovement() function.
    /// 2. this function are inside the autoMovement function so that executive will each frame.
    /// 3. when functions use autoMovementUpdate() function. it will inside gameController Update().
    /// </summary>
    public virtual void OnObjectMoving()
    {
    }

    public virtual void OnObjectHitTheMapCore()
    {
    }

    /// <summary>
    /// This function is called when the player finishes moving to NextPos.
    /// 1.functions extend this Class will call this function is call autoMovement() function.
    /// 2. SingletonMonoBehavior<gameModel>.instance.playerLastPosition = NextPos;
    /// 3. SingletonMonoBehavior<gameController>.instance.ONCharacterChangePos();
    /// </summary>
    public virtual void OnMoveToNextPos()
    {
    }

    public virtual void OnNextPathBoxHaveAProblem()
    {
    }

    public virtual void OnFinishMovement()
    {
        moveObject.transform.rotation = SingletonMonoBehavior<gameModel>.instance.getObjectModelLookAtRotation(moveObject, to);
    }

    public virtual void OnStartFaceAt()
    {

    }

    public virtual void OnFinishFaceAt()
    {

    }

    /// <summary>
    /// make this not null !!!
    /// </summary>
    public virtual List<mapV3Pos> MovePath { get { return new List<mapV3Pos>(); } }

    /// <summary>
    /// inwalking tell player is walking and run same time.
    /// </summary>
    public virtual void inWalking()
    {

    }

    private Vector3 where;
    private Vector3 to;

    /// <summary>
    /// Derives the lerp endpoints: where is the previous path point and to is NextPos one Height
    /// lower, both at the object's current y. A fresh random x and z offset within
    /// littleRandomValue is drawn on every call, and autoMovement calls this every frame.
    /// </summary>
    private void getWhereNTo()
    {
        if (walkingIndex == 0 || MovePath == null)
        {
            return;
        }

        where = MovePath[walkingIndex - 1];
        where.y = moveObject.transform.position.y;

        mapV3Pos NownextPos = new mapV3Pos(NextPos.Roll, NextPos.Index, NextPos.Height - 1);
        to = NownextPos;
        to = new Vector3(to.x, moveObject.transform.position.y, to.z);
        float offsetX = littleRandomOffset(playerMovementSetting.littleRandomValue);
        float offsetZ = littleRandomOffset(playerMovementSetting.littleRandomValue);
        combineWhereTo(ref to, offsetX, offsetZ, 0f);
    }

    private float littleRandomOffset(float randomRange)
    {
        return Random.Range(-randomRange, randomRange);
    }

    /// <summary>
    /// Chooses the seconds per box by move type. For normal without the fixer, speed 5 gives 5 / 10
    /// = 0.5 s. With the fixer, a distance ratio of 2 for the current Roll and speed 4 also give 2
    /// / 4 = 0.5 s.
    /// </summary>
    private float revisePassTime()
    {
        switch (_moveType)
        {
            case moveType.normal:
                if (playerMovementSetting.activeSpeedFixer)
                {
                    return SingletonMonoBehavior<gameModel>.instance.getRoundsSizeDisantceRatio(curMapV3Pos.Roll) / playerMovementSetting.speed;
                }
                else
                {
                    return playerMovementSetting.speed / 10;
                }
            case moveType.walkToEndPoint:
                return playerMovementSetting.speed / 10;
            default:
                return SingletonMonoBehavior<gameModel>.instance.getRoundsSizeDisantceRatio(curMapV3Pos.Roll) / playerMovementSetting.speed;
        }
    }

    /// <summary>
    /// StartCoroutine runs autoMovementEnumerator up to its first yield at once. So by the checks
    /// below, mechanismPath has already updated walkingIndex, NextPos and the rotations, or has
    /// stopped the walk.
    /// </summary>
    private void autoMovement()
    {
        if (!CDLock)
        {
            mapV3Pos nextBoxTransformPos = SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(curMapV3Pos);
            lerpV3 = nextBoxTransformPos;
            StartCoroutine(autoMovementEnumerator());
            if (autoMoveLock)
            {
                return;
            }

            switch (_moveType)
            {
                case moveType.normal:
                    OnObjectReadyMoveToNextTarget();
                    break;

                case moveType.walkToEndPoint:
                    OnObjectReadyMoveToCore();
                    break;
            }

            // The ready hooks may call stopAutoMovement themselves; this check catches that before
            // CDLock is set.
            if (autoMoveLock)
            {
                return;
            }

            if (!spec)
            {
                CDLock = true;
            }
            else
            {
                spec = false;
            }
        }

        getWhereNTo();

        // lerpTime reaches 1 after moveSpeed seconds. Vector3.Lerp and Quaternion.Slerp clamp
        // beyond that, holding the object at to until the step's tail resets lerpTime.
        lerpTime += Time.deltaTime / moveSpeed;
        runningTime -= Time.deltaTime;
        lerpV3 = Vector3.Lerp(where, to, lerpTime);

        if (moveObject)
        {
            moveObject.transform.rotation = Quaternion.Slerp(whereRotate, targetRotate, lerpTime);
        }

        inWalking();

        OnObjectMoving();
    }

    public float runningTime;

    /// <summary>
    /// Right after startAutoMovement this is 200, since runningTime starts at twice moveSpeed.
    /// </summary>
    private float getProgress()
    {
        return (runningTime / moveSpeed) * 100;
    }

    /// <summary>
    /// Past the end of MovePath the walk stops with OnFinishMovement. A point equal to the map core
    /// fires OnObjectHitTheMapCore and, on game over, restarts the walk as walkToEndPoint toward
    /// the core. Otherwise NextPos takes the point, and the endpoints and both rotations are set
    /// for the step.
    /// </summary>
    private void mechanismPath()
    {
        walkingIndex++;
        // With 3 points, steps enter indices 1 and 2; the third call reaches 3 and stops.
        if (walkingIndex >= MovePath.Count)
        {
            stopAutoMovement(moveType.normal);
            return;
        }

        // A path point at Roll 0, Index 0, one Height above centreMapV3Pos is treated as the map
        // core.
        if (MovePath[walkingIndex] == new mapV3Pos(0, 0, SingletonMonoBehavior<mapdata>.instance.centreMapV3Pos.Height + 1))
        {/// if move path point is touch inside the map instide,or we call it map core;
            OnObjectHitTheMapCore();
            if (SingletonMonoBehavior<gameModel>.instance.gameStatus == gameModel.GameStatus.Gameover)
            {
                print("diu");
                spec = true;
                stopAutoMovement(moveType.walkToEndPoint);
                NextPos = new mapV3Pos(0, 0, SingletonMonoBehavior<mapdata>.instance.centreMapV3Pos.Height + 1);
                getWhereNTo();

                whereRotate = moveObject.transform.rotation;
                targetRotate = SingletonMonoBehavior<gameModel>.instance.getObjectModelLookAtRotation(moveObject, to);

                startAutoMovement(moveType.walkToEndPoint);
            }
            return;
        }

        NextPos = MovePath[walkingIndex];
        getWhereNTo();

        whereRotate = moveObject.transform.rotation;
        targetRotate = SingletonMonoBehavior<gameModel>.instance.getObjectModelLookAtRotation(moveObject, to);

        // Minecarts don't swing through a near-reverse turn. A yaw difference from 135 up to 225
        // degrees becomes a 22.5-degree turn: current yaw 0 and target 180 give a target yaw of
        // -22.5.
        if (moveObject.GetComponent<minecartMovement>())
        {
            float turnAngle = Mathf.Abs(whereRotate.eulerAngles.y - targetRotate.eulerAngles.y);
            if (turnAngle >= 135 && turnAngle < 225)
            {
                targetRotate = Quaternion.Euler(targetRotate.eulerAngles.x, whereRotate.eulerAngles.y - 22.5f, targetRotate.eulerAngles.z);
            }
        }
    }

    IEnumerator autoMovementEnumerator()
    {
        #region NextTarget
        switch (_moveType)
        {
            case moveType.normal:
                mechanismPath();


                break;

            case moveType.walkToEndPoint:
                Vector3 objectPos = moveObject.transform.position;
                objectPos = new Vector3(objectPos.x, 0, objectPos.z);
                Vector3 centrePos = SingletonMonoBehavior<gameModel>.instance.getMapCenter().position;
                centrePos = new Vector3(centrePos.x, 0, centrePos.z);
                // Positions are compared on the x-z plane only. Within 0.1 units of the map
                // center, arrival is reported and the walk stops with OnFinishMovement.
                if (Vector3.Distance(objectPos, centrePos) <= 0.1f)
                {
                    print("distance");
                    OnMoveToNextPos();
                    stopAutoMovement(moveType.normal);
                }

                break;

        }
        #endregion

        yield return new WaitForSeconds(moveSpeed);

        #region OnMoveToNextPos
        // Runs after the wait, so OnMoveToNextPos fires once the object has had moveSpeed seconds
        // to reach the box.
        movingThisObject();
        #endregion

        if (isWalkInside)
        {
            stopAutoMovement(moveType.normal);
        }
        CDLock = false;
        lerpTime = 0;
    }

    public void startAutoMovement(moveType moveType)
    {
        if (!moveObject)
        {
            return;
        }

        _moveType = moveType;

        autoMoveLock = false;
        runningTime = moveSpeed * 2;
        if(_moveType == moveType.walkToEndPoint)
        {
            // Index 1 lets getWhereNTo read MovePath[0] as the start point, since index 0 would
            // make it return early.
            walkingIndex = 1;
        }
        SingletonMonoBehavior<gameController>.instance.registerUpdateDg(autoMovementUpdate);
        OnStartMoving();
    }

    public void stopDelegateAndCoroutines()
    {
        SingletonMonoBehavior<gameController>.instance.UnregisterUpdateDg(autoMovementUpdate);
        StopAllCoroutines();
    }

    /// <summary>
    /// inWalking runs after runningTime is zeroed, so animators see the stopped value. Only
    /// moveType.normal calls OnFinishMovement, so a stop before a walkToEndPoint restart doesn't
    /// finish the move.
    /// </summary>
    public void stopAutoMovement(moveType moveType)
    {
        stopDelegateAndCoroutines();

        NextPos = curMapV3Pos;
        isWalkInside = false;
        autoMoveLock = true;
        CDLock = false;

        lerpTime = 0;
        runningTime = 0;
        inWalking();
        walkingIndex = 0;

        switch (moveType)
        {
            case moveType.normal:
                OnFinishMovement();
                break;
        }
    }

    /// <summary>
    /// Toggles between In and Out; Left, Right and none all become In.
    /// </summary>
    public void changeCharacterFaceDir()
    {
        if (faceDir == Direction.In)
        {
            faceDir = Direction.Out;
        }
        else
        {
            faceDir = Direction.In;
        }
    }

    private void movingThisObject()
    {
        OnMoveToNextPos();
    }

    /// <summary>
    /// Returns false on the last or second-last index, or when MovePath[walkingIndex + 1] can still
    /// hold something or is the map centre. Otherwise it stops the walk (firing OnFinishMovement),
    /// lets the subclass rebuild its path and restarts with the same move type.
    /// </summary>
    private bool checkIsPathHaveProblem()
    {
        if (walkingIndex >= MovePath.Count - 1)
        {
            return false;
        }

        if (SingletonMonoBehavior<gameModel>.instance.InquireThisBlockCanSpawnSomething(MovePath[walkingIndex + 1])
          || MovePath[walkingIndex + 1] == SingletonMonoBehavior<mapdata>.instance.centreMapV3Pos)
        {
            return false;
        }

        print("have new problem");
        stopAutoMovement(moveType.normal);

        OnNextPathBoxHaveAProblem();

        startAutoMovement(_moveType);
        return true;
    }

    bool isFaceAtAlreadyOpen;

    /// <summary>
    /// A turn that is already running is stopped first, firing OnFinishFaceAt, so only one
    /// FaceAtUpdate stays registered. This writes to, whereRotate and targetRotate, which a running
    /// walk also uses.
    /// </summary>
    public void startFaceAt(mapV3Pos faceAtMapv3Pos)
    {
        if (isFaceAtAlreadyOpen)
        {
            stopFaceAt();
        }
        SingletonMonoBehavior<gameController>.instance.registerUpdateDg(FaceAtUpdate);

        isFaceAtAlreadyOpen = true;

        whereRotate = moveObject.transform.rotation;

        mapV3Pos NownextPos = new mapV3Pos(faceAtMapv3Pos.Roll, faceAtMapv3Pos.Index, faceAtMapv3Pos.Height - 1);
        to = NownextPos;
        targetRotate = SingletonMonoBehavior<gameModel>.instance.getObjectModelLookAtRotation(moveObject, new Vector3(to.x, moveObject.transform.position.y, to.z));

        OnStartFaceAt();
    }

    public void stopFaceAt()
    {
        SingletonMonoBehavior<gameController>.instance.UnregisterUpdateDg(FaceAtUpdate);

        isFaceAtAlreadyOpen = false;

        lerpTime = 0;

        OnFinishFaceAt();
    }

    /// <summary>
    /// Turns over moveSpeed seconds. Once lerpTime reaches 1, the turn unregisters itself and
    /// resets lerpTime.
    /// </summary>
    private void FaceAtUpdate()
    {
        lerpTime += Time.deltaTime / moveSpeed;
        moveObject.transform.rotation = Quaternion.Slerp(whereRotate, targetRotate, lerpTime);
        if (lerpTime >= 1)
        {
            stopFaceAt();
        }
    }
}
