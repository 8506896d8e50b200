/*
 * Each frame, while the lerp helper reports it is running, this moves the object from startPoint
 * toward endPoint along curve over 2 seconds. It also prints counter every frame.
 */
using UnityEngine;

public class TESTLERP : SingletonMonoBehavior<TESTLERP>
{

    public Vector3 startPoint;
    public Vector3 endPoint;
    public AnimationCurve curve;
    public int counter;
    testVector3Lerp vector3Lerp = new testVector3Lerp();
    // Use this for initialization
    void Start ()
    {
        vector3Lerp.startLerp(startPoint, endPoint, curve, 2f,null,Start);
    }
    // Update is called once per frame
    void Update ()
    {
		if(vector3Lerp.isLerping)
            transform.position = vector3Lerp.update();

        print(counter);
	}
}
