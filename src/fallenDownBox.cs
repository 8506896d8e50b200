/*
 * Collapsing floor box driven by stepCounter, which each action call reads but does not change.
 * Every call plays the collapse sound. At step 1 it spawns a particle at its own map position and
 * sets the mesh animator speed to 1. At step 2 it spawns another particle, triggers the down
 * animation and kills whoever stands on it. The player is checked first, and the NPCs are checked
 * only when the player is not there.
 */
using UnityEngine;

public class fallenDownBox : boxClass
{
    public int stepCounter;
    public override void init()
    {
        boxTag = boxTag.fallenDown;
        // The mesh is taken from the first child that has a MeshRenderer.
        MeshTransform = gameObject.GetComponentInChildren<MeshRenderer>().gameObject.transform;
    }

    public override void DeepCopy<T>(T boxChildClass)
    {
        var output = boxChildClass as fallenDownBox;
        MeshTransform = output.MeshTransform;
    }

    public void action()
    {
        SingletonMonoBehavior<audioEffectScript>.instance.groundCollase();
        if (stepCounter == 1)
        {
            // The map position comes from the parent's roll and index, with the box's local y
            // truncated to an int as the height.
            var block = transform.parent.GetComponent<blockBaseData>().singleBlockBaseData;
            SingletonMonoBehavior<gameView>.instance.spawnFallenDownParticle(new mapV3Pos(block.Roll,block.Index,(int)transform.localPosition.y));
            MeshTransform.GetComponent<Animator>().speed = 1;
        }
        else if (stepCounter == 2)
        {
           
            var block = transform.parent.GetComponent<blockBaseData>().singleBlockBaseData;
            var fallDownMapV3Pos = new mapV3Pos(block.Roll, block.Index, (int)transform.localPosition.y);
            SingletonMonoBehavior<gameView>.instance.spawnFallenDownParticle(fallDownMapV3Pos );
            MeshTransform.GetComponent<Animator>().SetTrigger("down");

            //player
            if (SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(SingletonMonoBehavior<gameModel>.instance.playerCurPos) == fallDownMapV3Pos)
            {
                // The player is moved under the board before being marked dead by falling.
                SingletonMonoBehavior<gameModel>.instance.player.transform.parent = SingletonMonoBehavior<mapdata>.instance.usingBoard.transform;
                SingletonMonoBehavior<gameController>.instance.setPlayerDie(dieReason.fall);
            }
            else
            {
                // NPC positions and objects are paired by index across npcPointSeekerData and
                // npcObjectsData, so both lists must stay aligned.
                for (int i = 0; i < SingletonMonoBehavior<gameModel>.instance.npcPointSeekerData.Count; i++)
                {
                    var npcPos = SingletonMonoBehavior<gameModel>.instance.npcPointSeekerData[i];
                    var npcTransform = SingletonMonoBehavior<gameModel>.instance.npcObjectsData[i];
                    if (SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(npcPos) == fallDownMapV3Pos)
                    {
                        // The NPC is moved to the scene root before it is marked dead.
                        npcTransform.parent =null;
                        SingletonMonoBehavior<gameController>.instance.setNpcDie(dieReason.fall, i);
                    }

                }
            }
        }


    }
}
