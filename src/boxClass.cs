/*
 * Base component for the box kinds: a mesh transform, a kind tag and an index, plus virtual init
 * and DeepCopy hooks.
 */
using UnityEngine;

public class boxClass : MonoBehaviour
{
    public Transform MeshTransform;

    [HideInInspector]
    public boxTag boxTag;

    int _index;
    public int Index
    {
        get { return _index; }
        set { _index = value; }
    }

    public virtual void init() { }

    public virtual void DeepCopy<T>(T boxChildClass) where T : boxClass { }
}
