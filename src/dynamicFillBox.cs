/*
 * Fill box variant with a switch flag, tagged dynamicFill on init.
 */
using UnityEngine;

public class dynamicFillBox : dynamicOnceFillBox
{
    public bool isSwitchOn = true;

    public override void init()
    {
        boxTag = boxTag.dynamicFill;
    }
}
