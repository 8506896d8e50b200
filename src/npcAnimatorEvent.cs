/*
 * On attack, kills the player with reason kill, then reports this NPC's index as done moving.
 */
using UnityEngine;

public class npcAnimatorEvent : MonoBehaviour
{
    /// <summary>
    /// Identifies this NPC to gameController when its move finishes.
    /// </summary>
    public int index;

    public void Onattack()
    {
        print("Onattack");
        SingletonMonoBehavior<gameController>.instance.setPlayerDie(dieReason.kill);
        SingletonMonoBehavior<gameController>.instance.ONSomeNpcFinishedTheMove(index);
    }
}
