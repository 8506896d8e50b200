/*
 * Enemy tuning: a movement mode of followPlayer, reverserPlayer or pathfinding, surround-kill,
 * permission to kill the player, detection range and moves per round.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class npcSetting {
    [Tooltip("敵人移動方式")]public npcMovementMethodEnum npcMovementMethod;

    [Tooltip("被方格包圍時可以把敵人殺死")] public bool surroundKill;

    [Tooltip("能否殺死玩家")] public bool canKillPlayer;

    [Tooltip("發現玩家範圍")] public int detectPlayerRange;

    [Tooltip("需要多少回合才能行動")] public int howManyStepAllowMoveInOneRound;

    public enum npcMovementMethodEnum {
        followPlayer,
        reverserPlayer,
        pathfinding
    }
}
