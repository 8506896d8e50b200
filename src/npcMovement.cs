/*
 * Moves an NPC along its path from gameModel's npcPathList, storing its box in npcPointSeekerData
 * by index. Before each box step it stops if the NPC is beside the player, has used its allowed
 * steps or would touch the map core; otherwise it commits the new box. onMoving marks a walk in
 * progress, and OnFinishMovement reports the end to gameController unless an attack is under way.
 */
using UnityEngine;
using System.Collections.Generic;

public class npcMovement : genericMovement
{
    public bool onMoving;
    public int index;

    private bool inAttack = false;

    public override mapV3Pos curMapV3Pos
    {
        get { return SingletonMonoBehavior<gameModel>.instance.npcPointSeekerData[index]; }
        set { SingletonMonoBehavior<gameModel>.instance.npcPointSeekerData[index] = value; }
    }
    /// <summary>
    /// walkingIndex is incremented before each ready check. With a setting of 3, steps at indices
    /// 1, 2 and 3 go ahead and the fourth stops the walk: three boxes per round.
    /// </summary>
    public int allowMoveNUmber { get { return SingletonMonoBehavior<developerSetting>.instance.npcSetting.howManyStepAllowMoveInOneRound; } }
    public override List<mapV3Pos> MovePath
    {
        get { return SingletonMonoBehavior<gameModel>.instance.npcPathList[index].Path; }
    }

    public override void updateData()
    {
    }

    public override void OnStartMoving()
    {
        onMoving = true;
    }

    /// <summary>
    /// A stopAutoMovement call here sets autoMoveLock, so the base class returns before setting
    /// CDLock.
    /// </summary>
    public override void OnObjectReadyMoveToNextTarget()
    {
        if (SingletonMonoBehavior<gameModel>.instance.InquireIsThisPosNextToHavePlayer(curMapV3Pos))
        {
            OnHitPlayer();
            stopAutoMovement(moveType.normal);
            return;
        }
        if (walkingIndex > allowMoveNUmber)
        {
            stopAutoMovement(moveType.normal);
            return;
        }
        if (SingletonMonoBehavior<gameModel>.instance.InquireIsIsTouchTheMapCore(NextPos))
        {
            stopAutoMovement(moveType.normal);
            return;
        }

        curMapV3Pos = NextPos;
        SingletonMonoBehavior<gameModel>.instance.npcPointSeekerData[index] = curMapV3Pos;
        SingletonMonoBehavior<gameView>.instance.updateObjectModelPosParent(SingletonMonoBehavior<gameModel>.instance.npcObjectsData[this.index],
            SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(curMapV3Pos));
    }

    public override void OnObjectReadyMoveToCore()
    {

    }

    public override void OnObjectMoving()
    {
        SingletonMonoBehavior<gameView>.instance.updateObjectModelPos(moveObject, lerpV3);
    }

    public override void OnObjectHitTheMapCore()
    {
    }

    public override void OnMoveToNextPos()
    {

    }

    public override void OnNextPathBoxHaveAProblem()
    {
        SingletonMonoBehavior<gameModel>.instance.updateNpcPath(index);
    }

    public override void OnFinishMovement()
    {
        SingletonMonoBehavior<gameView>.instance.updateObjectModelPosParent(SingletonMonoBehavior<gameModel>.instance.npcObjectsData[this.index],
            SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(curMapV3Pos));

        // stopAutoMovement resets walkingIndex to 0 before calling this, so the NPC turns toward
        // MovePath[2] when the path has at least three points.
        if (walkingIndex + 2 < MovePath.Count)
        {
            startFaceAt(MovePath[walkingIndex + 2]);
        }

        // While inAttack is set, onMoving stays true and gameController gets no finished report
        // for this NPC.
        if (!inAttack)
        {
            onMoving = false;
            SingletonMonoBehavior<gameController>.instance.ONSomeNpcFinishedTheMove(index);
        }
    }

    public void OnHitPlayer()
    {
        // Does nothing unless npcSetting allows NPCs to kill the player.
        if (!SingletonMonoBehavior<developerSetting>.instance.npcSetting.canKillPlayer)
        {
            return;
        }
        inAttack = true;
        startFaceAt(SingletonMonoBehavior<gameModel>.instance.playerCurPos);
        moveObject.GetComponentInChildren<npcAnimatorScript>().setAnimatorTrigger("Attack");
        print("player was killed by npc" + index);
    }

    /// <summary>
    /// runningTime counts down during a walk and is 0 after stopAutoMovement; the animator script
    /// receives it as its running value.
    /// </summary>
    public override void inWalking()
    {
        moveObject.GetComponentInChildren<npcAnimatorScript>().setRunning(runningTime);
    }

    private void OnDestroy()
    {
        stopDelegateAndCoroutines();
    }
}
