/*
 * Drives a minecart along its path from gameModel's minecartPathList, keeping the cart's box in
 * minercartPointSeekerData, both picked by index. At the start of each box step it commits the new
 * box, kills a player or NPC in the way, marks a key box under the cart as crushed and spawns a
 * move particle. Each frame it moves the model to lerpV3, and when the walk stops it reparents the
 * model and notifies gameController.
 */
using UnityEngine;
using System.Collections.Generic;

public class minecartMovement : genericMovement
{
    /// <summary>
    /// Selects this cart's entries in gameModel's minecart path, position and object lists.
    /// </summary>
    public int index;

    /// <summary>
    /// Key currently under the cart; it is released at the start of the next step.
    /// </summary>
    keyAnimatorEvent crushKey;

    public override mapV3Pos curMapV3Pos
    {
        get { return SingletonMonoBehavior<gameModel>.instance.minercartPointSeekerData[index]; }
        set { SingletonMonoBehavior<gameModel>.instance.minercartPointSeekerData[index] = value; }
    }

    public override List<mapV3Pos> MovePath
    {
        get { return SingletonMonoBehavior<gameModel>.instance.minecartPathList[index].Path; }
    }

    /// <summary>
    /// A fixed time per box from mineCartSetting, so revisePassTime and the move type play no part
    /// for carts.
    /// </summary>
    public override float moveSpeed { get { return SingletonMonoBehavior<developerSetting>.instance.mineCartSetting.howManyTimePassSingleBox; } }

    public override void updateData()
    {
    }

    public override void OnStartMoving()
    {

    }

    /// <summary>
    /// curMapV3Pos moves to NextPos here, before the lerp, so it already names the box being
    /// entered while the model is still moving.
    /// </summary>
    public override void OnObjectReadyMoveToNextTarget()
    {
        if (crushKey)
        {
            crushKey.isInCrush(false);
            crushKey = null;
        }

        if (SingletonMonoBehavior<gameModel>.instance.playerCurPos == NextPos)
        {
            OnHitPlayer();
        }
        // The NPC check reads MovePath[1], not NextPos; only a result above -1 counts as a hit.
        int hitNpcIndex = SingletonMonoBehavior<gameModel>.instance.checkIsThisPosHitWhoNpcTargetIndex(MovePath[1]);
        if (hitNpcIndex > -1)
        {
            OnHitNpc(hitNpcIndex);
        }

        curMapV3Pos = NextPos;
        SingletonMonoBehavior<gameView>.instance.updateObjectModelPosParent(SingletonMonoBehavior<gameModel>.instance.minercartObjectsData[this.index],
              SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(curMapV3Pos));

        if (GetComponentInChildren<Animator>())
        {
            if (faceDir == Direction.Left)
            {
                GetComponentInChildren<Animator>().SetTrigger("walkFront");
            }
            else
            {
                GetComponentInChildren<Animator>().SetTrigger("walkBackward");
            }
        }

        // If several key boxes sit on NextPos, only the last one found stays in crushKey.
        boxClass[] boxes = SingletonMonoBehavior<gameModel>.instance.findBoxTransformInFoot(NextPos).gameObject.GetComponentsInChildren<boxClass>();
        foreach (boxClass box in boxes)
        {
            switch (box.boxTag)
            {
                case boxTag.key:
                    crushKey = box.gameObject.GetComponentInChildren<keyAnimatorEvent>();
                    crushKey.isInCrush(true);
                    break;
                default: continue;
            }
        }

        /// particle
        GameObject moveEffect = SingletonMonoBehavior<gameView>.instance.generalParticle(NextPos, SingletonMonoBehavior<gameView>.instance.minecartMoveEffect);
        moveEffect.transform.rotation = SingletonMonoBehavior<gameModel>.instance.getObjectModelLookAtRotation(moveEffect,
           SingletonMonoBehavior<gameModel>.instance.moveConverter(NextPos, SingletonMonoBehavior<gameModel>.instance.reverser(faceDir)));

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
    }

    /// <summary>
    /// Reparents the cart model to its final box and tells gameController that this cart's move has
    /// ended.
    /// </summary>
    public override void OnFinishMovement()
    {
        SingletonMonoBehavior<gameView>.instance.updateObjectModelPosParent(SingletonMonoBehavior<gameModel>.instance.minercartObjectsData[this.index],
            SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(curMapV3Pos));

        SingletonMonoBehavior<gameController>.instance.ONSomeMinecartFinishedTheMove();
    }

    public void OnHitPlayer()
    {
        print("OnHitPlayer");
        SingletonMonoBehavior<gameController>.instance.setPlayerDie(dieReason.kill);
    }

    public void OnHitNpc(int NpcIndex)
    {
        OnAttackNpc(NpcIndex);
    }

    public void OnAttackNpc(int index)
    {
        SingletonMonoBehavior<gameController>.instance.setNpcDie(dieReason.kill, index);
    }

    /// <summary>
    /// Removes the update delegate so gameController no longer calls into a destroyed cart.
    /// </summary>
    private void OnDestroy()
    {
        stopDelegateAndCoroutines();

    }
}
