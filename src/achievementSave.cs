/*
 * Serializable holder for a list of achievement star Animators.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class achievementSave{

    public List<Animator> AchievementSaveList;
}
