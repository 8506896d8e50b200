/*
 * Serializable block record pairing a parent transform with height flags and child blocks, plus
 * hidden angle, roll, index and height offset values.
 */
using UnityEngine;
[System.Serializable]
public class blockDataClass  {
    public Transform parent;
    public bool[] heightData;
    public Transform[] childBlock;
    [HideInInspector]
    public double onStartAngles;
    [HideInInspector]
    public double nowAngles;
    [HideInInspector]
    public int Roll;
    [HideInInspector]
    public int Index;
    [HideInInspector]
    public int heightOffset;
 
    

}
