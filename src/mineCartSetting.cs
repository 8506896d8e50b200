/*
 * Minecart tuning: how many cells it passes in one round, stored as a float.
 */
using UnityEngine;

[System.Serializable]
public class mineCartSetting
{
    [Tooltip("一回合內能走多少格")] public float howManyTimePassSingleBox;
}
