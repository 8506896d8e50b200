/*
 * Plain box that only tags itself simple on init.
 */
using UnityEngine;

public class simpleBox : boxClass
{
    public override void init()
    {
        boxTag=boxTag.simple;
    }
}
