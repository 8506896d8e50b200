/*
 * Key box tagged key on init; DeepCopy copies only the mesh transform.
 */
using UnityEngine;

public class keyBox : boxClass
{
    public override void init()
    {
        boxTag = boxTag.key;
    }

    public override void DeepCopy<T>(T boxChildClass)
    {
        var output = boxChildClass as keyBox;
        MeshTransform = output.MeshTransform;
    }
}
