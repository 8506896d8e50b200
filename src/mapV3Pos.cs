/*
 * A map cell position made of three integers. It converts implicitly to a readable string, or to a
 * world position through the gameModel singleton, and compares member by member.
 */
using System;
using UnityEngine;

[Serializable]
public struct mapV3Pos {
    public int Roll;
    public int Index;
    public int Height;

    public mapV3Pos(int roll,int block,int height){
        Roll = roll;
        Index = block;
        Height = height;
    }

    public mapV3Pos(SingleBlockBaseData rollBlock, int height)
    {
        Roll = rollBlock.Roll;
        Index = rollBlock.Index;
        Height = height;

    }

    /// <summary>
    /// The value (-1, -1, -1) marks "no position". Comparing with == against it is true only when
    /// all three fields are -1.
    /// </summary>
    public static mapV3Pos nullNumber
    {
        get
        {
            return new mapV3Pos(-1, -1, -1);
        }
    }

    public static implicit operator string(mapV3Pos mapV3Pos)
    {
        return "(Roll:" + mapV3Pos.Roll + " Index:" + mapV3Pos.Index + " Height:" + mapV3Pos.Height +")";
    }

    /// <summary>
    /// The gameModel singleton must exist whenever a mapV3Pos is used where a Vector3 is expected.
    /// </summary>
    public static implicit operator Vector3(mapV3Pos mapV3Pos)
    {
        return SingletonMonoBehavior<gameModel>.instance.findMapV3PosToWorldPos(mapV3Pos);
    }

    public static bool operator == (mapV3Pos a, mapV3Pos b)
    {
        return (a.Roll == b.Roll) && (a.Index == b.Index) && (a.Height == b.Height);

    }

    public static bool operator != (mapV3Pos a, mapV3Pos b)
    {
        return (a.Roll != b.Roll) || (a.Index != b.Index) || (a.Height != b.Height);

    }
}
