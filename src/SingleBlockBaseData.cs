/*
 * Serializable roll and index pair, used elsewhere as list coordinates for a block.
 */
using System;
using UnityEngine;

[Serializable]
public struct SingleBlockBaseData
{
    public int Roll;
    public int Index;
    public SingleBlockBaseData(int roll,int index)
    {
        this.Roll = roll;
        this.Index = index;
    }
}
