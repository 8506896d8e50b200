/*
 * Arrow tuning: launcher cooldown, moves per round, and whether arrows can kill the player or
 * enemies.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class arrowSetting {
    [Tooltip("自默認發射器CD時間")]public int shooterCountDown;
    
    [Tooltip("需要多少回合才能行動")]public int howManyStepAllowMoveInOneRound;

    [Tooltip("能否殺死玩家")] public bool canKillPlayer;

    [Tooltip("能否殺死敵人")] public bool canKillNpc;
}
