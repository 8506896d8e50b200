/*
 * Test box holding a string, tagged test on init; DeepCopy copies only that string.
 */
using UnityEngine;

public class testBox : boxClass
{
    public string testString = string.Empty;
    public override void init()
    {
        boxTag=boxTag.test;
    }

    public override void DeepCopy<T>(T boxChildClass)
    {
        var output = boxChildClass as testBox;
        testString = output.testString;
    }
}
