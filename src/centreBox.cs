/*
 * Centre box that tags itself centre on init and exposes a step point.
 */
using UnityEngine;

public class centreBox : boxClass
{
    public Transform stepPoint;

    public override void init()
    {
        boxTag = boxTag.centre;
    }
}
