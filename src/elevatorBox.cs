/*
 * Elevator box whose curFloor is an index into stopFloor. getNextFloor and getPreviousFloor step
 * that index by one and wrap around at both ends. DeepCopy copies the move count and the index,
 * and shares the same stopFloor array object.
 */
using UnityEngine;

//電梯的數字其實是list的index
public class elevatorBox : boxClass
{
    public int curFloor;

    [SerializeField]
    int perRoundMove;
    public int PerRoundMove
    {
        get { return perRoundMove; }
    }
    [SerializeField]
    int[] stopFloor = new int[2];
    public int[] StopFloor//毎層のStop sign 
    {
        get { return stopFloor; }
    }

    public override void init()
    {
        boxTag = boxTag.elevator;
    }

    public override void DeepCopy<T>(T boxChildClass)
    {
        var output = boxChildClass as elevatorBox;
        perRoundMove = output.perRoundMove;
        curFloor = output.curFloor;
        stopFloor = output.stopFloor;
    }

    public int getNextFloor()
    {
        var output = curFloor + 1;
        // With two stops, a curFloor of 1 gives 0 as the next floor.
        if (output >= stopFloor.Length) output = 0;
        return output;
    }
    public int getPreviousFloor()
    {
        var output = curFloor - 1;
        // With two stops, a curFloor of 0 gives 1 as the previous floor.
        if (output < 0) output = stopFloor.Length - 1;
        return output;
    }
}
