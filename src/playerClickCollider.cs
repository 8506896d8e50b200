/*
 * Click marker that swaps which of two particle objects sits at its local origin. The in-place one
 * goes there while the pointer is over this collider, and the normal one otherwise. The unused
 * object is parked 100 units up.
 */
using UnityEngine;

public class playerClickCollider : MonoBehaviour
{
    public mapV3Pos clickMapV3Pos;

    public GameObject normalClickGO;

    public GameObject inPlaceClickGO;

    Vector3 outV3 = new Vector3(0,100,0);
 
    public void showUpInPlaceClickPacticle(bool isMouseInThisCollider)
    {
        if (isMouseInThisCollider)
        {
            normalClickGO.transform.localPosition = outV3;
            inPlaceClickGO.transform.localPosition = new Vector3();
        }
        else
        {
            normalClickGO.transform.localPosition = new Vector3();
            inPlaceClickGO.transform.localPosition = outV3;
        }
    }
}
