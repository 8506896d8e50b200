/*
 * Portal box tagged portal on init; DeepCopy copies only setNumber.
 */
using UnityEngine;

public class portalBox : boxClass
{
    public int setNumber;

    public override void init()
    {
        boxTag = boxTag.portal;
    }

    public override void DeepCopy<T>(T boxChildClass)
    {
        var output = boxChildClass as portalBox;
        setNumber = output.setNumber;
    }
}
