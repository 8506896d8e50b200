/*
 * Sets four Vector3 holders to fixed coordinates at startup and logs them. numberClass is a class,
 * so initVectorFunction writes through the object it is passed, and displayString sees the new
 * values.
 */
using UnityEngine;

public class test : MonoBehaviour
{

    numberClass playerVector = new numberClass();
    numberClass aVector = new numberClass();
    numberClass bVector = new numberClass();
    numberClass cVector = new numberClass();
    // Use this for initialization
    void Start ()
    {
        playerFunction(1, 3, 3);
        initVectorFunction(aVector ,1, 3, 3);
        initVectorFunction(bVector ,2, 3, 3);
        initVectorFunction(cVector ,4, 3, 3);

        displayString();
        
    }

    void playerFunction(int x, int y, int z)
    {
        initVectorFunction(playerVector, x, y, z);
    }

    /// <summary>
    /// Assigns to a field of the referenced instance, which the caller shares. A struct parameter
    /// would receive only a copy.
    /// </summary>
    void initVectorFunction(numberClass numberClass, int x, int y, int z)
    {
        numberClass.Vector3 = new Vector3(x, y, z);
    }

    void displayString()
    {
        Debug.Log("playerVector" + playerVector.Vector3);
        Debug.Log("aVector" + aVector.Vector3);
        Debug.Log("bVector" + bVector.Vector3);
        Debug.Log("cVector" + cVector.Vector3);
    }
}

class numberClass
{
    public int number;
    public Vector3 Vector3 = new Vector3();

}
