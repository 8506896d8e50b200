/*
 * Component that stores one SingleBlockBaseData value on its GameObject.
 */
using UnityEngine;

public class blockBaseData : MonoBehaviour {

    public SingleBlockBaseData singleBlockBaseData;
}
