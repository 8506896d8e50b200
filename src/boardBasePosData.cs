/*
 * Serializable nesting of positions: a list of entries, each holding its own list of Vector3 base
 * block points.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class boardBasePosData  {
    public List<boardBasePosBlockData> roll;
    

}
[System.Serializable]
public class boardBasePosBlockData
{
    public List<Vector3> BaseBlockVector3;
    
}
