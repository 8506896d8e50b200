/*
 * Moves one arrow step by step along the path stored for its index in gameModel.arrowPathList and
 * resolves what it hits. genericMovement calls the override hooks. At each step the cell just
 * reached is tested against arrow shooters, then NPCs, then the player, and the arrow stops once
 * it has taken more steps than are allowed per round. When the path finishes, the last cell and
 * the cell one step further in direction are checked. Each applied hit ends in
 * arrowHitSomethingViewChange, which spawns a burst and asks gameController to remove the arrow.
 */
using System.Collections.Generic;
using UnityEngine;

public class arrowMovement : genericMovement
{
    #region define

    /// <summary>
    /// Index into gameModel's arrow path list and arrow object list.
    /// </summary>
    public int index;
    public Direction direction;

    /// <summary>
    /// Splits the base speed across the allowed steps; a base of 6 with 3 steps per round gives 2.
    /// </summary>
    public override float moveSpeed
    {
        get
        {
            return arrowSpeed();
        }
    }

    private float arrowSpeed()
    {
        return base.moveSpeed / allowMoveNUmber;
    }

    public int allowMoveNUmber
    {
        get
        {
            return SingletonMonoBehavior<developerSetting>.instance.arrowSetting.howManyStepAllowMoveInOneRound;
        }
    }


    public override List<mapV3Pos> MovePath
    {
        get
        {
            return SingletonMonoBehavior<gameModel>.instance.arrowPathList[index].Path;
        }
    }
    #endregion

    #region genericMovement

    public override void updateData()
    {
    }

    /// <summary>
    /// A path of one cell or none has nowhere to go, so movement stops at once.
    /// </summary>
    public override void OnStartMoving()
    {
        if (MovePath.Count <= 1)
        {
            stopAutoMovement(moveType.normal);
        }
    }

    public override void OnObjectReadyMoveToNextTarget()
    {
        // At the first step the arrow bursts and is removed without checking any targets.
        if(walkingIndex == 0){
            arrowHitSomethingViewChange();
            return;
        }

        // walkingIndex - 1 is the cell just reached; a result of -1 means no shooter is there.
        int shooterIndex = SingletonMonoBehavior<gameModel>.instance.checkIsThisPosHitWhoArrowShooterTargetIndex(MovePath[walkingIndex - 1]);
        if (shooterIndex > -1)
        {
            OnHitArrowShooter(shooterIndex);           //擊中目標game over
            return;
        }

        int npcIndex = SingletonMonoBehavior<gameModel>.instance.checkIsThisPosHitWhoNpcTargetIndex(MovePath[walkingIndex - 1]);
        if (npcIndex > -1)
        {
            OnHitNpc(npcIndex);        //擊中目標game over
            return;
        }

        if (MovePath[walkingIndex - 1] == SingletonMonoBehavior<gameModel>.instance.playerCurPos)
        {
            OnHitPlayer();      //擊中目標game over
            return;
        }

        // With 3 allowed steps, the arrow bursts when walkingIndex reaches 4.
        if(walkingIndex > allowMoveNUmber)
        {
            arrowHitSomethingViewChange();
            return;
        }
        // Advances the logical position, then reparents the arrow model under the new cell.
        curMapV3Pos = NextPos;
        SingletonMonoBehavior<gameView>.instance.updateObjectModelPosParent(SingletonMonoBehavior<gameModel>.instance.arrowObjectsData[index],
            SingletonMonoBehavior<gameModel>.instance.arrowObjectsData[index].gameObject.GetComponent<arrowMovement>().curMapV3Pos);
    }

    public override void OnObjectReadyMoveToCore()
    {
    }

    /// <summary>
    /// Moves the model toward lerpV3 on each call.
    /// </summary>
    public override void OnObjectMoving()
    {
        SingletonMonoBehavior<gameView>.instance.updateObjectModelPos(moveObject, lerpV3);//依照shooter速度移動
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
    /// Parents the burst to the roll of the path's first cell, so it turns with that ring.
    /// </summary>
    void spawnParticle()    //生成粒子特效
    {
        SingletonMonoBehavior<audioEffectScript>.instance.bomb();
        GameObject goo = Instantiate(SingletonMonoBehavior<gameView>.instance.arrowBulletBurst, transform.position, Quaternion.identity);
        mapV3Pos v3Pos = MovePath[0];
        goo.transform.parent = SingletonMonoBehavior<mapdata>.instance.allBlockList[v3Pos.Roll].roll;
    }

    public override void OnFinishMovement()
    {
        print("OnFinishMovement");
        if (MovePath[MovePath.Count - 1] == SingletonMonoBehavior<gameModel>.instance.playerCurPos)
        {
            OnHitPlayer();                  //擊中目標game over
            return;
        }

        // Looks one cell beyond the path's end in the arrow's direction; a height change box there
        // counts as a wall.
        Transform frontBox = SingletonMonoBehavior<gameModel>.instance.findBoxTransform(SingletonMonoBehavior<gameModel>.instance.moveConverter(MovePath[MovePath.Count - 1], direction));
        if (frontBox && frontBox.GetComponent<heightChangeMarkBox>())        //檢查是否搬到前方是非地板的方塊
        {
            arrowHitSomethingViewChange();
            return;
        }

        var idx = SingletonMonoBehavior<gameModel>.instance.checkIsThisPosHitWhoArrowShooterTargetIndex(SingletonMonoBehavior<gameModel>.instance.moveConverter(MovePath[MovePath.Count - 1], direction)); //檢查是否攻擊到shooter
        if (idx > -1)
        {
            OnHitArrowShooter(idx);           //擊中目標game over
            return;
        }

        arrowHitSomethingViewChange();
    }

    void arrowHitSomethingViewChange(){
        spawnParticle();    //生成粒子特效
        SingletonMonoBehavior<gameController>.instance.removeArrow(index);
    }

    /// <summary>
    /// Each OnHit method returns without any effect when the matching developer setting is off;
    /// shooter and NPC hits both use canKillNpc.
    /// </summary>
    public void OnHitArrowShooter(int arrowShooteriNDEX)
    {
        if(!SingletonMonoBehavior<developerSetting>.instance.arrowSetting.canKillNpc){
            return;
        }
        print("hithit");
        OnAttackArrowShooter(arrowShooteriNDEX);
        arrowHitSomethingViewChange();
    }

    public void OnHitNpc(int NpcIndex)
    {
        if(!SingletonMonoBehavior<developerSetting>.instance.arrowSetting.canKillNpc){
            return;
        }
        OnAttackNpc(NpcIndex);
        arrowHitSomethingViewChange();
    }

    public void OnHitPlayer()
    {
        if(!SingletonMonoBehavior<developerSetting>.instance.arrowSetting.canKillPlayer){
            return;
        }
        // Turns the arrow to face the player before the kill.
        startFaceAt(SingletonMonoBehavior<gameModel>.instance.playerCurPos);
        OnattackPlayer();
        arrowHitSomethingViewChange();
        print("player was killed by arrow" + index);
    }
    #endregion

    /// <summary>
    /// Kills the shooter and clears its seeker entries, setting the box data to null and the point
    /// to a default position.
    /// </summary>
    public void OnAttackArrowShooter(int index)
    {
        SingletonMonoBehavior<gameController>.instance.setShooterDie(index);
        //場上單位死亡要做的事情，移除感測器，移除各種場上資料，隱藏模型
        SingletonMonoBehavior<gameModel>.instance.seekerFindedArrowShooterBoxsData[index] = null;
        SingletonMonoBehavior<gameModel>.instance.arrowShooterPointSeekerData[index] = new mapV3Pos();
    }
    /// <summary>
    /// Rotates the NPC to face the cell one step against the arrow's direction, the side the arrow
    /// came from, then kills it with the boom reason.
    /// </summary>
    public void OnAttackNpc(int index)
    {
        print(direction);
        SingletonMonoBehavior<gameModel>.instance.npcObjectsData[index].transform.rotation = SingletonMonoBehavior<gameModel>.instance.getObjectModelLookAtRotation(
                                                                    SingletonMonoBehavior<gameModel>.instance.npcObjectsData[index].gameObject,
                                                                    SingletonMonoBehavior<gameModel>.instance.moveConverter(
                                                                    SingletonMonoBehavior<gameModel>.instance.npcPointSeekerData[index], SingletonMonoBehavior<gameModel>.instance.reverser(direction)));
        SingletonMonoBehavior<gameController>.instance.setNpcDie(dieReason.boom, index);
    }
    public void OnattackPlayer()        //NPC/Shooter攻擊玩家
    {
        SingletonMonoBehavior<gameModel>.instance.player.transform.rotation = SingletonMonoBehavior<gameModel>.instance.getObjectModelLookAtRotation(
                                                        SingletonMonoBehavior<gameModel>.instance.player,
                                                        SingletonMonoBehavior<gameModel>.instance.moveConverter(
                                                        SingletonMonoBehavior<gameModel>.instance.playerCurPos, SingletonMonoBehavior<gameModel>.instance.reverser(direction)));
        SingletonMonoBehavior<gameController>.instance.setPlayerDie(dieReason.boom);
    }

    /// <summary>
    /// Runs when the arrow object is destroyed: it lets gameController count this arrow's round as
    /// finished, then stops remaining delegates, coroutines and facing.
    /// </summary>
    private void OnDestroy()
    {
        SingletonMonoBehavior<gameController>.instance.ONSomeArrowFinishedRoundAction();
        stopDelegateAndCoroutines();
        stopFaceAt();
    }

}
