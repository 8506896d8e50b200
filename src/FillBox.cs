/*
 * Collects, by breadth-first flood fill, every position reachable from a start through In, Out,
 * Left and Right moves where gameModel says a block can spawn something. BakeAllFloor resets the
 * shared checker list and seeds the first frontier with the start. Recursive then expands one
 * frontier level at a time through getNeighbor. getNeighbor appends each new position to checker
 * and also returns it as part of the next frontier. InquireAlreadyCheck scans checker so no
 * position is visited twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class FillBox : boxClass
{
    List<mapV3Pos> checker = new List<mapV3Pos>();

    public override void init()
    {
        boxTag = boxTag.Fill;
    }

    public override void DeepCopy<T>(T boxChildClass)
    {
        // Copies only the mesh transform; the checker list is not carried over.
        var output = boxChildClass as FillBox;
        MeshTransform = output.MeshTransform;
    }

    /// <summary>
    /// 取得這個block,不同層的block
    /// 這是全部block,不只是同層的
    /// </summary>
    /// <param name="bakeCenter"></param>
    /// <returns></returns>
    public List<mapV3Pos> BakeAllFloor(mapV3Pos bakeCenter)
    {
        // A fresh list on each call keeps positions from an earlier bake from blocking this one.
        // The start itself is not added here, so it appears in the result only if some neighbour
        // leads back to it.
        checker = new List<mapV3Pos>();
        var loopInput = new List<mapV3Pos>();

        loopInput.Add(bakeCenter);
        Recursive(loopInput);
        return this.checker;
    }

    //遞迴 把鄰居的鄰居都找到
    List<mapV3Pos> Recursive(List<mapV3Pos> loopArray)
    {
        //告示終結
        if (loopArray.Count <= 0) return null;

        List<mapV3Pos> recursiveArray = new List<mapV3Pos>();
        foreach (var item in loopArray)
        {
            // A position equal to a default-constructed mapV3Pos is not expanded.
            if (item == new mapV3Pos()) continue;
            print(recursiveArray.Count);
            recursiveArray.AddRange(getNeighbor(item));
        }

        // Recursion ends once a level finds no new positions, so its depth equals the number of
        // levels. The final return value is null, and the caller reads checker instead.
        return Recursive(recursiveArray);
    }

    /// <summary>
    /// 這是在請求鄰居
    /// </summary>
    /// <param name="objectPos"></param>
    /// <returns></returns>
    public List<mapV3Pos> getNeighbor(mapV3Pos objectPos)
    {
        List<mapV3Pos> ouputArray = new List<mapV3Pos>();

        mapV3Pos[] neighbor = new mapV3Pos[4];
        neighbor[0] = SingletonMonoBehavior<gameModel>.instance.moveConverter(objectPos, genericMovement.Direction.In);
        neighbor[1] = SingletonMonoBehavior<gameModel>.instance.moveConverter(objectPos, genericMovement.Direction.Out);
        neighbor[2] = SingletonMonoBehavior<gameModel>.instance.moveConverter(objectPos, genericMovement.Direction.Left);
        neighbor[3] = SingletonMonoBehavior<gameModel>.instance.moveConverter(objectPos, genericMovement.Direction.Right);

        for (int i = 0; i < neighbor.Length; i++)
        {
            var item = neighbor[i];
            
            //測試是否該block不可產生!!
            if (!SingletonMonoBehavior<gameModel>.instance.InquireThisBlockCanSpawnSomething(item)) continue;
            //測試block是否以 bake
            if (InquireAlreadyCheck(item)) continue;

            // Marking the position here, before the next neighbour is tested, stops a position
            // reached twice in the same level from being added twice.
            checker.Add(item);
            ouputArray.Add(item);

        }
        return ouputArray;
    }

    public bool InquireAlreadyCheck(mapV3Pos mapV3Pos)
    {
        // This is a linear scan, so the whole bake grows roughly with the square of the region
        // size.
        foreach (var item in checker)
        {
            if (mapV3Pos == item) return true;
        }
        return false;
    }
}
