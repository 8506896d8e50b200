/*
 * Turn-direction box tagged turnDir on init; DeepCopy copies only the mesh transform.
 */
using UnityEngine;

public class turnDirBox : boxClass
{
    public override void init()
    {
        boxTag = boxTag.turnDir;
    }

    public override void DeepCopy<T>(T boxChildClass)
    {
        var output = boxChildClass as turnDirBox;
        MeshTransform = output.MeshTransform;
    }
}
