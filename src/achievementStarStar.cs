/*
 * Serializable list of the star Animators shown for one level.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class achievementStarStar
{
    public List<Animator> starListPerLevel;
}
