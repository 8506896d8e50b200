/*
 * Serializable group pairing a roll Transform with its blocks and hidden rotation bookkeeping.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
[System.Serializable]
public class allblockListClass
{
    public Transform roll;
    [HideInInspector] public int rotatedAngles;
    [HideInInspector] public float onStartAngles;
    public List<blockDataClass> blockList;
}
