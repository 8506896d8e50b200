/*
 * Shared gameplay enums: achievement identifiers, map box tags, causes of death and special map
 * modes.
 */
using UnityEngine;

public enum AchievementName
{
    EliminateLimit,
    roundNumber,
    round15,
    catchLittleThings,
    getInGoal,
    arrowKill,
    damagedShooter,
    EliminateAll
}

public enum boxTag
{
    simple,
    test,
    portal,
    key,
    elevator,
    Fill,
    turnDir,
    dynamicFill,
    dynamicOnceFill,
    heightChangeMark,
    arrowShooter,
    fallenDown,
    centre
}

public enum dieReason
{
    kill,
    fall,
    boom
}

public enum specialMapSettingEnum
{
    normal,
    interactiveRotation,
    gear,
    highLow,
    mirror
}
