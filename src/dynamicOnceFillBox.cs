/*
 * Fill box variant holding an extra position list, tagged dynamicOnceFill on init.
 */
using System.Collections.Generic;
using UnityEngine;

public class dynamicOnceFillBox : FillBox
{
    public List<mapV3Pos> fillList;

    public override void init()
    {
        boxTag = boxTag.dynamicOnceFill;
    }
}
