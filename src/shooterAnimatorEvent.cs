/*
 * Handles shooter animation events. OnAttack looks up the shooter's launch point by its id,
 * records the shooter on arrowFactory, spawns an arrow at the position moveConverter gives for
 * that point and facing, and clears haveShoot; once gameModel reports all shooters idle,
 * gameController ends the round. OnDie destroys the shooter's object.
 */
using UnityEngine;

public class shooterAnimatorEvent : MonoBehaviour {

    public arrowShooterBox arrowShooterBox;

    //shooter animation event
    public void OnAttack()
    {
        mapV3Pos launchPos=SingletonMonoBehavior<gameModel>.instance.arrowShooterPointSeekerData[arrowShooterBox.id];
        SingletonMonoBehavior<arrowFactory>.instance.shootFrom = this.arrowShooterBox;
    
        
        
        // Any facing other than Right, not only Left, takes the else branch and spawns toward
        // Left.
        if (arrowShooterBox.faceDir == genericMovement.Direction.Right)
        {
            SingletonMonoBehavior<arrowFactory>.instance.spawn(SingletonMonoBehavior<gameModel>.instance.moveConverter(launchPos, genericMovement.Direction.Right));
        }
        else
        {
           
            SingletonMonoBehavior<arrowFactory>.instance.spawn(SingletonMonoBehavior<gameModel>.instance.moveConverter(launchPos, genericMovement.Direction.Left));
        }
        arrowShooterBox.haveShoot = false;
        if(SingletonMonoBehavior<gameModel>.instance.checkIsAllShooterNotMoving())
        {
            SingletonMonoBehavior<gameController>.instance.ONALLShooterFinishRoundAction();
        }
    }
    //shooter DIE
    public void OnDie()
    {
        Destroy(arrowShooterBox.gameObject);
    }
}
